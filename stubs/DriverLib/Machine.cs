// Stand-in for the robot driver's machine-level commands (DriverLib.Engine.Machine): each is the
// engine's (MethodAction's) command on the one simulated machine.
namespace DriverLib.Engine
{
    public static partial class Machine
    {
        public static HxResult Calibration(MethodAction action)
        {
            return HxResult.Passed();
        }

        public static HxResult DistanceMeasure(UltrasonicMParam param)
        {
            return MethodAction.Instance.DistanceMeasure(param);
        }

        public static HxResult LoadTip(LoadTipsMParamWH param)
        {
            return MethodAction.Instance.LoadTip(param);
        }

        public static HxResult UnloadTip(UnloadTipsMParamWH param)
        {
            return MethodAction.Instance.UnloadTip(param);
        }

        public static HxResult Choice(ChoiceMParamWH param)
        {
            return MethodAction.Instance.Choice(param);
        }

        public static HxResult CalGrabPosition(CalGrabPositionParam param)
        {
            return HxResult.Passed();
        }
    }
}
