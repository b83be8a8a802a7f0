namespace DriverTest.UIView
{
    /// <summary>
    /// The program's texts by number. The texts are not held in any file of the program, so a
    /// number gives its placeholder text.
    /// </summary>
    public static class WordAssignment
    {
        public static string TxtNFromID(int id)
        {
            return "Message " + id;
        }
    }
}
