// Stand-in for the robot driver's machine-level commands (DriverLib.Engine.Machine): the
// simulated machine carries each out at once.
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
            return HxResult.Passed();
        }

        public static HxResult LoadTip(LoadTipsMParamWH param)
        {
            return HxResult.Passed();
        }

        public static HxResult UnloadTip(UnloadTipsMParamWH param)
        {
            return HxResult.Passed();
        }

        public static HxResult Choice(ChoiceMParamWH param)
        {
            return HxResult.Passed();
        }

        public static HxResult CalGrabPosition(CalGrabPositionParam param)
        {
            return HxResult.Passed();
        }
    }
}
