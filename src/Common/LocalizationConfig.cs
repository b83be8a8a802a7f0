namespace DriverTest.UIView.Common
{
    /// <summary>
    /// Texts of the calibration screens (no file holds them: each reads "Message " and its
    /// name), and the names of a plate's taught points.
    /// </summary>
    public static class LocalizationConfig
    {
        public const string WarningArmSelection = "Message WarningArmSelection";
        public const string WarningManuallyPositioningSelection = "Message WarningManuallyPositioningSelection";
        public const string ConfirmSavePosition = "Message ConfirmSavePosition";
        public const string Tips = "Message Tips";
        public const string SaveSuccess = "Message SaveSuccess";
        public const string SaveFailed = "Message SaveFailed";

        public const string Inside = "Inside";
        public const string OutSide = "OutSide";
        public const string OutSideNotStain = "OutSideNotStain";
        public const string InsideNotStain = "InsideNotStain";
    }
}
