// Stand-in for the robot driver's command parameter base (DriverLib.Engine.MParam).
namespace DriverLib.Engine
{
    /// <summary>The parameters of a machine command.</summary>
    public class MParam
    {
    

        public HxResult Home(HomeMParam param) => MethodAction.Instance.Home(param);

        public HxResult LoadTips(LoadTipsMParamSH param) => MethodAction.Instance.LoadTip(param);
    
}
}
