// Stand-in for the maker's UI texts and 2D-system commands (XUI): the texts are hidden strings no
// file holds ("Message " and the entry's name); the commands name the axes to fetch.
namespace XUI
{
    public static class XAML_String
    {
        public static string HomingSucess => "Message " + nameof(HomingSucess);
        public static string HomingException => "Message " + nameof(HomingException);
        public static string HomingFail => "Message " + nameof(HomingFail);
        public static string MoveSucess => "Message " + nameof(MoveSucess);
        public static string MoveException => "Message " + nameof(MoveException);
        public static string MoveFail => "Message " + nameof(MoveFail);
        public static string Information => "Message " + nameof(Information);
    }

    public enum ESys2DCmd
    {
        CYPMAG,
    }
}
