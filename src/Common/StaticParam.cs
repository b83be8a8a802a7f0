/*
 * Holds the taught axis positions of both heads in static arrays indexed by PositionName, the tip
 * rack values and the pump speed limits, plus two small conversions.
 */
namespace DriverTest.UIView.Common
{
    /// <summary>Named taught positions, indexed by (int)PositionName.</summary>
    public enum PositionName
    {
        TIP1_CHANNEL1_XY,
        TIP2_CHANNEL1_XY,
        GRIP1_XY,
        GRIP2_XY
    }

    /// <summary>
    /// The taught axis positions of both heads, their tip racks, and the pump limits.
    /// </summary>
    public static class StaticParam
    {
        /// <summary>
        /// Four slots match the four PositionName values; for example, GRIP1_XY is slot 2.
        /// </summary>
        public static float[] AxisPositionX1 = new float[4];
        public static float[] AxisPositionX2 = new float[4];
        public static float[] AxisPositionZ1 = new float[4];
        public static float[] AxisPositionZ2 = new float[4];
        public static float[] AxisPositionS1 = new float[4];
        public static float[] AxisPositionS2 = new float[4];
        public static uint[] TipRackS1 = new uint[8];
        public static uint[] TipRackS2 = new uint[8];
        public static float PUMP_VEL_START_AND_STOP = 10f;
        public static float PUMP_VEL_WORK_MIN = 10f;
        public static float PUMP_VEL_WORK_MAX = 100f;
        public static float PUMP_ACC_UPWARD = 100f;
        public static float PUMP_ACC_DROWNWARD = 100f;
    }

    public static class ConvertHelper
    {
        /// <summary>
        /// In the default unchecked context the cast keeps the low 16 bits, so 70000 becomes 4464.
        /// </summary>
        public static ushort ToUShort(int value) => (ushort)value;

        /// <summary>
        /// Parses with the current culture; text it cannot read throws.
        /// </summary>
        public static float ToSingle(string value) => float.Parse(value);
    }
}
