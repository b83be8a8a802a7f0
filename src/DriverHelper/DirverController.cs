using DriverLib.Engine;

namespace DriverTest.UIView.DriverHelper
{
    /// <summary>
    /// The device commands of the tip station (distance measure, load tip, choice, unload tip):
    /// each is the driver engine's command of that name, and its result comes back.
    /// </summary>
    public class DirverController
    {
        public static DirverController Instance { get; } = new DirverController();

        public DirverDevice Device { get; } = new DirverDevice();
    }

    public class DirverDevice
    {
        public HxResult DistanceMeasure(UltrasonicMParam parameters) => DriverLib.Engine.MethodAction.Instance.DistanceMeasure(parameters);

        public HxResult LoadTip(LoadTipsMParamWH parameters) => DriverLib.Engine.MethodAction.Instance.LoadTip(parameters);

        public HxResult Choice(ChoiceMParamWH parameters) => DriverLib.Engine.MethodAction.Instance.Choice(parameters);

        public HxResult UnloadTip(UnloadTipsMParamWH parameters) => DriverLib.Engine.MethodAction.Instance.UnloadTip(parameters);
    }
}
