// Stand-in for the robot driver's method steps (DriverLib.MethodColleciton.StepA): each step runs
// on the simulated machine.
using DriverLib.Engine;

namespace DriverLib.MethodColleciton
{
    public static class StepA
    {
        public static HxResult LoadTips(LoadTipsMParamWH param) => MethodAction.Instance.LoadTip(param);
        public static HxResult Ultrasonic(UltrasonicMParam param) => MethodAction.Instance.Ultrasonic(param);
        public static HxResult Choice(ChoiceMParamWH param) => MethodAction.Instance.Choice(param);
        public static HxResult UnloadTips(UnloadTipsMParamWH param) => MethodAction.Instance.UnloadTip(param);
    }
}
