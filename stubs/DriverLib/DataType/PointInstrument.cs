// Stand-in for the robot driver's instrument kinds (DriverLib.DataType.PointInstrument).
namespace DriverLib.DataType
{
    public class PointInstrument
    {
        public enum RackType
        {
            RackTip,
        }
    }
}
