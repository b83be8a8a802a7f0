// Stand-in for the liquid-handling platform's control library (HxFxLib): the control interface
// that connects to the platform, the arm and gripper moves of the simulated platform, its device
// settings, its message hub and the plate-bed calculator. Moves put the simulated axes at their
// targets; commands succeed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace HxFxLib
{
    public class HXFXInterface
    {
        public enum UseHeadName { 分方, 加样 }

        public static class UseArmName
        {
            public const string 左采液臂 = "左采液臂";
            public const string 右采液臂 = "右采液臂";
        }

        public enum DriverType { Standard }

        public class InterfaceConfig
        {
            public UseHeadName HeadID { get; set; }
            public string UseArmName { get; set; } = HXFXInterface.UseArmName.左采液臂;
        }

        public class LiqConfig
        {
            public int driverType { get; set; }
        }

        public InterfaceConfig Config { get; } = new InterfaceConfig();

        /// <summary>The platform's arm axes (X, Y, Z, the pump S that the D read-out shows, and the second arm's S) and the gripper's (X, Y, Z, A),
        /// in the machine's one store of axes.</summary>
        private static readonly string[] armAxes = { "X", "Y1", "Z1", "S1", "S2" };
        private static readonly string[] grabAxes = { "X", "Y1", "Z1", "GrabRotate" };

        private static double PositionOf(string axis) => DriverManager.SimulatedAxes.Find(axis).CurPos;

        public void MoveAxisSingle(string arm, int axis, float position)
        {
            if (axis >= 0 && axis < armAxes.Length)
                DriverManager.SimulatedAxes.Find(armAxes[axis]).CurPos = position;
            MessageManager.getInstance().Send(MessageManager.CMD.MotionProgress);
        }

        public void MoveAxisMulti(string arm, double[] point, byte posCode, out int direction)
        {
            for (int i = 0; i < point.Length && i < armAxes.Length; i++)
                DriverManager.SimulatedAxes.Find(armAxes[i]).CurPos = (float)point[i];
            direction = 0;
            MessageManager.getInstance().Send(MessageManager.CMD.MotionProgress);
        }

        public void DeviceStop(Action<int> done) => done?.Invoke(0);

        public void DevicePause(Action<int> done) => done?.Invoke(0);

        public void PlateBedTipTest(int count, out float[,] positions) => positions = new float[count, 3];

        public void GrabRotateOpera(Action<bool> done, out bool started)
        {
            started = true;
            done?.Invoke(true);
        }

        public Task<double[]> CustomGetPosition() => Task.FromResult(armAxes.Take(4).Select(PositionOf).ToArray());

        public Task<(string Item1, double X, double Y, double Z, double A)> CustomGetGrabPosition()
            => Task.FromResult((string.Empty, PositionOf(grabAxes[0]), PositionOf(grabAxes[1]), PositionOf(grabAxes[2]), PositionOf(grabAxes[3])));

        public void GetPlateBedId(bool isLoadHead) { }

        public LiqConfig GetLiqCfg(string arm) => new LiqConfig();

        public void DITIStandardLoadCalibration(DriverType type, int index, out float[] storager, bool save) => storager = new float[4];
    }

    public class ControlStateEventArgs
    {
        public bool IsConnected { get; set; }
        public EnumControlStatus ControlStatus { get; set; }
    }

    public enum EnumControlStatus { Idle, Running, Stopping }

    public enum EnumCustomType { 机械回零 = 1 }

    public class ControlInterface
    {
        private static readonly ControlInterface instance = new ControlInterface();

        public static ControlInterface GetInstance() => instance;

        public HXFXInterface Interface { get; } = new HXFXInterface();
        public ControlStateEventArgs StateEventArgs { get; } = new ControlStateEventArgs();
        public string DeviceName { get; set; } = "HXFX";
        /// <summary>The tip type and the calibration plate the simulated platform is set up with.</summary>
        public string RawConfigGuid { get; set; } = "Tips200";
        public string RawPlateGuid { get; set; } = "Plate96";

        public void Open() => StateEventArgs.IsConnected = true;

        public void Close() => StateEventArgs.IsConnected = false;

        public void DisConnect() => StateEventArgs.IsConnected = false;

        public Task<(bool, string)> CustomCmd(int command, object[] args = null) => Task.FromResult((true, string.Empty));

        public Task<(List<bool>, List<bool>, List<bool>, List<bool>, List<bool>, List<bool>, List<double>)> GetJointState()
        {
            List<bool> flags() => Enumerable.Repeat(true, 7).ToList();
            return Task.FromResult((flags(), flags(), flags(), flags(), flags(), flags(), Enumerable.Repeat(0d, 7).ToList()));
        }

        public void ControlVisual(string camera, string view, string position) { }
    }

    public class MotionStateEventArgs
    {
        public List<bool> PositiveLimitList { get; set; }
        public List<bool> NegativeLimitList { get; set; }
        public List<bool> StallAlarmList { get; set; }
        public List<bool> MissingStepAlarmList { get; set; }
        public List<bool> FollowingAlarmList { get; set; }
        public List<bool> RunningStateList { get; set; }
        public List<double> AxisActualPositionList { get; set; }

        /// <summary>Whether each gripper axis (X, Y, Z) is free to move: running and not at a limit or alarmed.</summary>
        public static (bool? X, bool? Y, bool? Z) GetGrabAxisState(MotionStateEventArgs e, out string message)
        {
            message = string.Empty;
            bool? state(int i) => e.RunningStateList == null || e.RunningStateList.Count <= i ? (bool?)null : e.RunningStateList[i];
            return (state(4), state(5), state(6));
        }
    }

    public class DevicesSettings
    {
        public PlatePositions platePosition = new PlatePositions();
        public Dictionary<int, string> plateLabwareName = new Dictionary<int, string>();
        public string weitePlatePosition;
        public Dictionary<int, bool[]> platesHaveAlarmAxis = new Dictionary<int, bool[]>();
        public string[] zdoName = { "X", "Y", "Z", "D" };
        public string grabName;
        public string XName;
        public string YName;
        public string ZName;
    }

    /// <summary>The labware names on the plate positions; a position holds a plate when it has a name.</summary>
    public class PlatePositions
    {
        private readonly string[] names = { "Plate1", "Plate2", "HySp_DitiRack", "Plate4" };

        public string this[int index]
        {
            get => names[index];
            set => names[index] = value;
        }

        public int Length => names.Length;

        public bool Contains(int index) => index >= 0 && index < names.Length && !string.IsNullOrEmpty(names[index]);
    }

    public class MessageManager
    {
        public enum CMD { MotionProgress, RefreshGrabOperatePanel, RefreshGoodGrabButton, RefreshArmAxisPosition }

        public class MessageInfo
        {
            public CMD cmd { get; set; }
        }

        private static readonly MessageManager instance = new MessageManager();

        public static MessageManager getInstance() => instance;

        public event Action<MessageInfo> MessageEvent;

        public void Send(CMD cmd) => MessageEvent?.Invoke(new MessageInfo { cmd = cmd });
    }

    public class PlateloadingInfo
    {
        public string guid { get; set; }
        public string Name { get; set; }
        public override string ToString() => Name ?? guid;
    }

    public class SoftwareConfigHelper
    {
        private static readonly SoftwareConfigHelper instance = new SoftwareConfigHelper();

        public static SoftwareConfigHelper GetInstance() => instance;

        /// <summary>The plates the gripper can load: the simulated platform's calibration plate.</summary>
        public Dictionary<string, PlateloadingInfo> NormalGripper { get; } = new Dictionary<string, PlateloadingInfo>
        {
            { "Plate96", new PlateloadingInfo { guid = "Plate96", Name = "Plate96" } },
        };
    }

    public static class Calculater
    {
        public static PlateloadingInfo RawPlateInfo { get; set; }
        public static PlateloadingInfo StandPlateInfo { get; set; }

        public static bool PlateLoadCommand(List<PlateloadingInfo> plates, IList<string> guids, out string message)
        {
            message = string.Empty;
            return true;
        }

        public static float[,] CreatePlateBED(float[,] positions) => positions;
    }

    public static class ClibrationCalTip
    {
        public static PlateloadingInfo RawPlateInfo { get; private set; }
        public static PlateloadingInfo StandPlateInfo { get; private set; }

        public static void SetRawPlateInfo(PlateloadingInfo info) => RawPlateInfo = info;

        public static void SetStandPlateInfo(PlateloadingInfo info) => StandPlateInfo = info;
    }

    public static class _StaticConfig
    {
        public const double DeviceInvalid = -99999;
        public const string LeftHeadName = "LeftHead";
        public const string LeftHeadName2 = "LeftHead2";
    }
}
