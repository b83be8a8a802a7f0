// Stand-in for the robot driver's gripper transport (DriverLib.ReactiveMotion): the simulated
// gripper goes to the position, grips or releases, at once.
using DriverLib.Engine;
using DriverManager;
using DriverManager.DriverLibrary;

namespace DriverLib
{
    public static class ReactiveMotion
    {
        public static HxResult GripTransport(GripTransportMParam param)
        {
            AxesComp axes = ComponentsManager.Instance.ComponentDic["AxesPositions"] as AxesComp;
            axes.MoveTo("GripperX", param.XPosition, (int)param.Speed, true);
            axes.MoveTo("GripperY", param.YPosition, (int)param.Speed, true);
            axes.MoveTo("GripperZ", param.ZPosition + param.ZOffset, (int)param.Speed, true);
            axes.MoveTo("GripperRotate", param.RPosition, (int)param.Speed, true);
            return HxResult.Passed();
        }
    }
}
