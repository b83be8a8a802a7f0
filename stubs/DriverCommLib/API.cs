// Stand-in for the robot driver's communication library (DriverCommLib): rack and gripper moves
// and motor stops of the simulated machine, which end at once.
using System.Threading.Tasks;
using DriverLib.Engine;

namespace DriverCommLib
{
    public static class API
    {
        public static HxResult GripTransport(GripTransportMParam param) => HxResult.Passed();

        public static Task<HxResult> MoveRackTo(GripTransportMParam param) => Task.FromResult(HxResult.Passed());
    }

    public static class MotManager
    {
        public static void JogStop(int axis, int card)
        {
        }

        public static void MotorDecStop(int axis, int card)
        {
        }

        public static void ImmediateStop(int axis, int card)
        {
        }
    }
}
