// Stand-in for the robot driver's gripper bus (DriverManager.DriverBus): on the simulated machine
// every command succeeds.
using DriverLib.Engine;

namespace DriverManager
{
    public class DriverBus
    {
        public static DriverBus Instance { get; } = new DriverBus();

        public HxResult GripTransport(GripTransportMParam param)
        {
            return HxResult.Passed();
        }
    }
}
