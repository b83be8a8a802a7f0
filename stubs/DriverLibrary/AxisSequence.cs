// Stand-in for the robot driver's move sequence (DriverLibrary): axes and their targets, moved in
// order.
namespace DriverLibrary
{
    public class AxisSequence
    {
        public HXAxis[] Axes { get; set; } = new HXAxis[0];
        public float[] Targets { get; set; } = new float[0];
    }
}
