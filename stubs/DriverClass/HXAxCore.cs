// Stand-in for the host application's axis core (DriverClass.HXAxCore) and its configuration
// graph: the current axis set and arm settings over the simulated machine's axes, the machine's
// axes and grippers components, the tip models, and the calibration store that keeps the points
// written to it.
using System.Collections.Generic;
using System.Windows;
using DriverLibrary;
using DriverManager;

namespace DriverClass
{
    public static class HXAxCore
    {
        public static AxesComp _axesComp => global::DriverManager.DriverLibrary.ComponentsManager.Instance.ComponentDic["Axes"] as AxesComp;
        public static GrippersComp _gripCompx5 => global::DriverManager.DriverLibrary.ComponentsManager.Instance.ComponentDic["Grippers"] as GrippersComp;
        public static AxCoreConfig _config { get; } = new AxCoreConfig();
        public static AppConfig _appConfig { get; } = new AppConfig();
        public static AppHelper _appHelper { get; } = new AppHelper();
        public static TipsInfo _currentTipsInfo { get; } = new TipsInfo();
        public static AxisPositionCalibration _deviceCalibration { get; } = new AxisPositionCalibration();

        /// <summary>The tip model of a tip type, or null when the type is none of the known ones.</summary>
        public static ModelTipsInfo ModelTipsInfoGet(string tipType)
        {
            return string.IsNullOrEmpty(tipType) ? null : new ModelTipsInfo { TipType4 = "T_" + tipType + "_000000" };
        }

        /// <summary>Loads (unloads) tips of the model on the arm's channel: the channel holds a tip from then on (or not).</summary>
        public static bool LoadTipsInDeviceTeach(bool isWait, int armId, int channel, string model, string tipTypes, object param)
        {
            TipsComp.Mount("Tip" + channel, true);
            return true;
        }

        public static bool UnLoadTipsInDeviceTeach(bool isWait, int armId, int channel, string model, string tipTypes, object param, string mode)
        {
            TipsComp.Mount("Tip" + channel, false);
            return true;
        }
    }

    public class AxCoreConfig
    {
        public AxCoreAxisSet CurrentAxisSet { get; } = new AxCoreAxisSet();
        public List<ArmChangeConfig> Arms { get; } = new List<ArmChangeConfig> { new ArmChangeConfig() };
    }

    /// <summary>The axes of the current arm, the machine's own axes by role.</summary>
    public class AxCoreAxisSet
    {
        public HXAxis AxisGrabUD => HXAxCore._axesComp.AxisSafeFind("GrabUD");
        public HXAxis AxisGrabFB => HXAxCore._axesComp.AxisSafeFind("GrabFB");
        public HXAxis AxisChoiceChannelZ => HXAxCore._axesComp.AxisSafeFind("ChoiceChannelZ1");
        public HXAxis AxisChoiceChannelS => HXAxCore._axesComp.AxisSafeFind("ChoiceChannelS1");
        public GripperAxis Gripper { get; } = new GripperAxis();
        /// <summary>The tip types, comma separated.</summary>
        public string TipType { get; set; } = "";
    }

    /// <summary>The gripper as an axis, with its taught positions and speeds.</summary>
    public class GripperAxis : HXAxis
    {
        public GripperAxis() : base("Grab") { }

        public float YieldStartAxisxPos { get; set; }
        public float YieldAxisYMovetoPos { get; set; }
        public float YieldAxisGrabRotatetoPos { get; set; }
        public float StationChannelX4 { get; set; }
        public float TransVel { get; set; } = 100f;
        public float RotateSafePosition { get; set; }
        public float StoratgeEffectorRev { get; set; }
    }

    /// <summary>Where an arm changes its gun: the point's name and its X, Y and Z.</summary>
    public class ArmChangeConfig
    {
        public string ShortChangeTarget { get; set; } = "ShortChange";
        public float ShortChangeX { get; set; }
        public float ShortChangeY { get; set; }
        public float ShortChangeZ { get; set; }
    }

    public class AppConfig
    {
        public string 机械类型 { get; set; } = "";
    }

    public class AppHelper
    {
        public bool IsCursorOn() => false;
        public int IsOpenWareHouse() => 0;
        public int IsOpenAirClean() => 0;
    }

    public class TipsInfo
    {
        public int Volume { get; set; }
    }

    public class ModelTipsInfo
    {
        public string TipType4 { get; set; }
    }

    /// <summary>Takes the gripper and tip points written to it, and keeps the tip offset.</summary>
    public class AxisPositionCalibration
    {
        public Point XOffset { get; set; }

        public bool CalibrationAxisPosition(Dictionary<int, Point3D> points, int speed, int acceleration, int mode, float guide1, float guide2) => true;

        public bool UnLoadTipPosition(Dictionary<int, Point3D> points, int speed, int acceleration, int mode, float guide1, float guide2) => true;
    }

    public static class PlatformChange
    {
        /// <summary>The text of a key; the simulated platform has no translations, so it is the key.</summary>
        public static string StringTranslation(string key) => key;
    }

    public static class TimeTools
    {
        public static long GetTimeMilliSeconds() => System.Environment.TickCount64;
    }

    /// <summary>Keeps the node values written to each settings file.</summary>
    public class XmlHelper
    {
        public static Dictionary<string, string> Nodes { get; } = new Dictionary<string, string>();

        public void WriteXmlFileNode(string path, string root, string node, string value)
        {
            lock (Nodes)
                Nodes[path + "/" + root + "/" + node] = value;
        }
    }

    public static class WMPVoiceHelper
    {
        /// <summary>Speaks a prompt; the stand-in writes it to the debug output.</summary>
        public static void PlayVoiceTips(string text)
        {
            System.Diagnostics.Debug.WriteLine(text);
        }
    }

    public enum WMStatusTypeEnum
    {
        DontWatch,
        SingleStep,
    }
}
