namespace DriverTest.UIView.Common
{
    /// <summary>
    /// Texts of the calibration screens, and the names of a plate's taught points.
    /// </summary>
    public static class LocalizationConfig
    {
        public const string WarningArmSelection = "请先选择机械臂";
        public const string WarningManuallyPositioningSelection = "请先选择孔位";
        public const string ConfirmSavePosition = "确认保存当前位置？";
        public const string Tips = "提示";
        public const string SaveSuccess = "保存成功";
        public const string SaveFailed = "保存失败";

        public const string Inside = "Inside";
        public const string OutSide = "OutSide";
        public const string OutSideNotStain = "OutSideNotStain";
        public const string InsideNotStain = "InsideNotStain";
    }
}
