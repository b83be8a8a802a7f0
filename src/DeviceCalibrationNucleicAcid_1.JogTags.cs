namespace DriverTest.UIView
{
    /// <summary>
    /// The tags of the XYZ jog buttons: a press jogs the axis (list10_MouseDown), the release stops
    /// it (Head_Mouse_Up), so one tag names the button for both.
    /// </summary>
    public static class DeviceCalibrationNucleicAcid
    {
        public const string XADD = "X_Forward";
        public const string XASB = "X_Backward";
        public const string YADD = "P_Forward";
        public const string YASB = "P_Backward";
        public const string REMOVE = "Z_Up";
        public const string SEALED = "Z_Down";
    }
}
