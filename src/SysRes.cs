namespace DriverTest.UIView
{
    /// <summary>
    /// The program's resource texts. No file holds them, so each reads "Message " and its name;
    /// a caption that must match one (the Pause button) takes it from here.
    /// </summary>
    public static class SysRes
    {
        public static string HX_Title => "Message " + nameof(HX_Title);
        public static string LX_PickTipSuccess => "Message " + nameof(LX_PickTipSuccess);
        public static string LX_PickTipInterrupt => "Message " + nameof(LX_PickTipInterrupt);
        public static string LX_PickTipFail => "Message " + nameof(LX_PickTipFail);
        public static string LX_DropTipFail => "Message " + nameof(LX_DropTipFail);
        public static string LX_JsonStrError => "Message " + nameof(LX_JsonStrError);
        public static string LX_Wisdom => "Message " + nameof(LX_Wisdom);
        public static string LX_Resume => "Message " + nameof(LX_Resume);
    }
}
