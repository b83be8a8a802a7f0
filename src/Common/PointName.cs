namespace DriverTest.UIView.Common
{
    /// <summary>The names of a plate's four teach points.</summary>
    public static class PointName
    {
        public const string Normal_Aspirate = "P1";
        public const string Dispensing_Reagent = "P2";
        public const string Tip_Discard = "P3";
        public const string Pressure_Point = "P4";
    }
}
