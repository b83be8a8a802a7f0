// Stand-in for the robot driver's motion services (DriverLib.Engine): stored motion parameters,
// the deck layout, motion sequences and the device parameters of the simulated machine. Every
// command succeeds at once.
using System.Collections.Generic;
using System.Linq;

namespace DriverLib.Engine
{
    public static class ParamManager
    {
        /// <summary>The stored parameter set of each motion the program asks for.</summary>
        private static readonly Dictionary<string, object> motionParams = new Dictionary<string, object>
        {
            ["夹爪夹取"] = new GripTransportMParam(),
            ["肛门加载停靠"] = new LoadTipsMParamWH(),
            ["肛门对点"] = new ChoiceMParamWH(),
            ["肛门卸载"] = new UnloadTipsMParamWH(),
            ["移液吸"] = new AspirateMParamWH(),
            ["移液排"] = new AspirateMParamWH(),
            ["孵育吸"] = new AspirateMParamWH(),
        };

        public static object GetMotionParm(string name)
        {
            return motionParams.TryGetValue(name, out object param) ? param : null;
        }
    }

    public static class DrivceOperate
    {
        public static bool GripTransport(GripTransportMParam param) => true;
        public static bool LoadTips(LoadTipsMParamWH param) => MethodAction.Instance.LoadTip(param).Result == ResultType.Pass;
        public static bool Choice(ChoiceMParamWH param) => true;
        public static bool Aspiterate(AspirateMParamWH param) => MethodAction.Instance.Aspirate(param).Result == ResultType.Pass;
        public static bool UnloadTips(UnloadTipsMParamWH param) => MethodAction.Instance.UnloadTip(param).Result == ResultType.Pass;
    }

    public class LigntTubeBox
    {
        public KeyValuePair<string, string> LigntTubeGroupType { get; set; }
    }

    /// <summary>The simulated deck: one tip box, "Tips箱1", holding a row of eight tips 9 mm apart on the deck surface, and no vial rack positions.</summary>
    public static class DeckConfig
    {
        public static Dictionary<string, LigntTubeBox> DeviceLigntTubeBox { get; } = new Dictionary<string, LigntTubeBox>
        {
            ["Tips箱1"] = new LigntTubeBox { LigntTubeGroupType = new KeyValuePair<string, string>("Tips箱1", "Tips") },
        };

        public static Dictionary<string, Dictionary<int, DriverLibrary.Point3D>> ChannelTipsBox { get; } = new Dictionary<string, Dictionary<int, DriverLibrary.Point3D>>
        {
            ["Tips箱1"] = Enumerable.Range(1, 8).ToDictionary(i => i, i => new DriverLibrary.Point3D(9f * (i - 1), 0f, MethodAction.SurfaceHeight)),
        };

        public static Dictionary<int, DriverLibrary.Point3D> VailRackPos { get; } = new Dictionary<int, DriverLibrary.Point3D>();
    }

    public static class MotionProject
    {
        public static HxResult MoveToGrab() => HxResult.Passed();

        public static bool doT200localAndRelease(object owner, float grabX, float grabY, float grabZ, float grabR, float destX, DriverLibrary.AxisSet axisSet, bool isLoosenFirst) => true;
    }

    public static class CommonConst
    {
        public const string G200_GripKey = "G200_Grip";
        public const float Screws_Zero_Speed = 10f;

        /// <summary>The head that moves in X and Y: on the simulated machine, the one head the screens list.</summary>
        public const string XY = "全部";
    }

    public static class EngineInterfaceDefine
    {
        public const int CMD_COATING_MODULE = 1;
        public const int CMD_UNLOAD_TIPS_MODULE = 2;
    }

    /// <summary>The device's parameter sets; the simulated machine keeps them in memory.</summary>
    public class DeviceParamManager
    {
        public static DeviceParamManager Instance { get; } = new DeviceParamManager();

        public object ChoiceParam { get; set; } = new ChoiceMParamWH();
        public object LoadTipsParam { get; set; } = new LoadTipsMParamWH();
        public object UnloadTipsParam { get; set; } = new UnloadTipsMParamWH();
        public object UltrasonicParam { get; set; } = new UltrasonicMParam();
        public int DeviceType { get; set; }

        public void SaveParams()
        {
        }
    }

    public class MACHConfig
    {
        public static MACHConfig Instance { get; } = new MACHConfig();

        public string MachineType { get; set; }
    }
}
