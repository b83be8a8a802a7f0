// Stand-in for the robot driver's device objects (DriverLib.Engine.DeviceManager): the simulated
// machine's grip, aspirate, load, unload and gripper-rotation calibration actions, reached
// through the static _DeviceManager, and its tip commands; the liquid-handling platform's device
// settings.
using System.Threading.Tasks;

namespace DriverLib.Engine
{
    public class DeviceManager
    {
        public static DeviceManager _DeviceManager { get; } = new DeviceManager();

        public GripObject GripObject { get; } = new GripObject();
        public AspirateObject AspirateObject { get; } = new AspirateObject();
        public LoadObject LoadObject { get; } = new LoadObject();
        public UnloadObject UnloadObject { get; } = new UnloadObject();
        public GripRotCaliObject GripRotCaliObject { get; } = new GripRotCaliObject();

        public static DeviceManager GetInstance() => _DeviceManager;

        public Task<HxResult> DoLoadTips(LoadTipsMParamWH param) => Task.FromResult(MethodAction.Instance.LoadTip(param));

        public Task<HxResult> DoChioce(ChoiceMParamWH param) => Task.FromResult(MethodAction.Instance.Choice(param));

        public Task<HxResult> DoUnLoadTips(UnloadTipsMParamWH param) => Task.FromResult(MethodAction.Instance.UnloadTip(param));

        private HxFxLib.DevicesSettings devsSettings = new HxFxLib.DevicesSettings();

        /// <summary>The liquid-handling platform's device settings (plate positions and axis names).</summary>
        public ref HxFxLib.DevicesSettings DevsSettings => ref devsSettings;

        public static DeviceManager getInstance() => _DeviceManager;
    }

    public class GripObject
    {
        public HxResult GripTransportAction(GripTransportMParam param)
        {
            return HxResult.Passed();
        }
    }

    public class AspirateObject
    {
        public HxResult AspirateAction(AspirateMParamWH param, bool wait)
        {
            return HxResult.Passed();
        }
    }

    public class LoadObject
    {
        public HxResult modelPutPlateAction(LoadTipsMParamWH param, int model)
        {
            return HxResult.Passed();
        }
    }

    public class UnloadObject
    {
        public HxResult modelGetTipAction(UnloadTipsMParamWH param)
        {
            return HxResult.Passed();
        }

        public HxResult modelPushTipAction(UnloadTipsMParamWH param)
        {
            return HxResult.Passed();
        }
    }

    /// <summary>The gripper-rotation calibration's four missions.</summary>
    public class GripRotCaliObject
    {
        public HxResult CallM0Mission()
        {
            return HxResult.Passed();
        }

        public HxResult CallM1Mission()
        {
            return HxResult.Passed();
        }

        public HxResult CallM2Mission()
        {
            return HxResult.Passed();
        }

        public HxResult CallM3Mission()
        {
            return HxResult.Passed();
        }
    }
}
