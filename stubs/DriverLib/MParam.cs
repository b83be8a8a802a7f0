// Stand-in for the robot driver's station commands (DriverLib.Engine.MParam): home and tip load,
// carried out by the simulated engine.
namespace DriverLib.Engine
{
    public class MParam
    {
        public HxResult Home(HomeMParam param) => MethodAction.Instance.Home(param);

        public HxResult LoadTips(LoadTipsMParamSH param) => MethodAction.Instance.LoadTip(param);
    }
}
