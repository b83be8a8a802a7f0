using DriverLib.Engine;

namespace DriverTest.UIView.DriverHelper
{
    /// <summary>
    /// The device commands of the tip station (distance measure, load tip, choice, unload tip):
    /// each runs on the driver engine and returns its result.
    /// </summary>
    public class DirverController
    {
        public static DirverController Instance { get; } = new DirverController();

        public DirverDevice Device { get; } = new DirverDevice();
    }

    public class DirverDevice
    {
        public HxResult DistanceMeasure(UltrasonicMParam parameters) => Run(parameters);

        public HxResult LoadTip(LoadTipsMParamWH parameters) => Run(parameters);

        public HxResult Choice(ChoiceMParamWH parameters) => Run(parameters);

        public HxResult UnloadTip(UnloadTipsMParamWH parameters) => Run(parameters);

        private static HxResult Run(object parameters)
        {
            HxResult result = new HxResult();
            DriverLib.Engine.MethodAction.Instance.Run(parameters, result);
            return result;
        }
    }
}
