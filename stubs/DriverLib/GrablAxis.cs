// Stand-in for the robot driver's gripper loading (DriverLib.Engine.GrablAxis): the simulated
// gripper loads at once.
namespace DriverLib.Engine
{
    public static class GrablAxis
    {
        public static HxResult LoadIn(int armId) => HxResult.Passed();
    }
}
