// Stand-in for the robot driver's configured axis names (DriverLibrary.ConfigurationName): the
// names the simulated machine keeps its axes under (a channel's tip up/down axis is its Z axis).
namespace DriverLibrary
{
    public static class ConfigurationName
    {
        public const string AxisX = "X";
        public const string AxisY1_2 = "Y1";
        public const string AxisY2_2 = "Y2";
        public const string AxisZ2_2 = "Z2";
        public const string AxisS1_2 = "S1";
        public const string AxisS2_2 = "S2";
        public const string AxisGrabUD_2 = "GrabUD";
        public const string AxisGrabFB_2 = "GrabFB";
        public const string AxisGrab_2 = "Grab";
        public const string AxisGrabRotate_2 = "GrabRotate";
        public const string AxisTipUD_1 = "Z1";
        public const string AxisTipUD_2 = "Z2";
        public const string AxisTipUD_3 = "Z3";
        public const string AxisTipUD_4 = "Z4";
        public const string AxisTipUD_5 = "Z5";
        public const string AxisTipUD_6 = "Z6";
        public const string AxisTipUD_7 = "Z7";
        public const string AxisTipUD_8 = "Z8";
        public const string AxisTipLR_1 = "TipLR1";
        public const string AxisTipLR_2 = "TipLR2";
        public const string AxisTipLR_3 = "TipLR3";
        public const string AxisTipLR_4 = "TipLR4";
        public const string AxisTipLR_5 = "TipLR5";
        public const string AxisTipLR_6 = "TipLR6";
        public const string AxisTipLR_7 = "TipLR7";
        public const string AxisTipLR_8 = "TipLR8";
    }
}
