namespace DriverTest.UIView
{
    /// <summary>
    /// The Lite200 screen's resource texts. No file holds them, so each reads "Message " and its name.
    /// </summary>
    public static class ResText
    {
        public static string Warning => "Message " + nameof(Warning);
        public static string UnloadFail => "Message " + nameof(UnloadFail);
        public static string UltrasonicFail => "Message " + nameof(UltrasonicFail);
        public static string ChoiceFail => "Message " + nameof(ChoiceFail);
    }
}
