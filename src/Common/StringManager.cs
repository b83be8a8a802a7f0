namespace DriverTest.UIView.Common
{
    /// <summary>
    /// The keys of a taught position's four points. They are the keys the teach pieces look up
    /// through the hidden string table, so every piece finds the same point.
    /// </summary>
    public static class StringManager
    {
        public static readonly string POINT_ON_KEY_STATE_P1 = lan.gY0XLtGFv0[1678];
        public static readonly string POINT_ON_KEY_STATE_Z1 = lan.gY0XLtGFv0[1684];
        public static readonly string POINT_ON_KEY_STATE_P2 = lan.gY0XLtGFv0[1690];
        public static readonly string POINT_ON_KEY_STATE_Z2 = lan.gY0XLtGFv0[1696];
    }
}
