namespace DriverTest.UIView.Common
{
    /// <summary>
    /// Tags of the jog buttons that the press and release handlers switch on.
    /// </summary>
    public static class ButtonTag
    {
        public const string btnSensorZUp = "btnSensorZUp";
        public const string btnSensorZDown = "btnSensorZDown";
    }
}
