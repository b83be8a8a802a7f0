// Stand-in for the robot driver's single-command runner (DriverLib.Engine.HxActionManager) and its
// gripper register names (DriverLib.DCmd).
namespace DriverLib.Engine
{
    /// <summary>Runs single liquid-handling commands on the simulated machine.</summary>
    public class HxActionManager
    {
        public HxResult AspirateExec(AspirateMParamWH param) => HxResult.Passed();
        public HxResult UnloadTipsExec(UnloadTipsMParamWH param) => MethodAction.Instance.UnLoadTips(param);
    }
}

namespace DriverLib
{
    /// <summary>Register names of the gripper commands.</summary>
    public static class DCmd
    {
        public const string RegGripExecNozzleCode = "RegGripExecNozzle";
    }
}
