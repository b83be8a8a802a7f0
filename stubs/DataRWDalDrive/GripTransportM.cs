// Stand-in for the robot driver's grip transport command (DataRWDalDrive.GripTransportM): the
// simulated gripper carries the plate to the command's point.
using DriverLib.Engine;

namespace DataRWDalDrive
{
    public static class GripTransportM
    {
        public static HxResult Execute(GripTransportMParam param) => MethodAction.Instance.Transfer(param);
    }
}
