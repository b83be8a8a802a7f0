using System.Collections.Generic;
using DriverLib.Engine;
using DriverManager;
using DriverManager.DriverLibrary;

namespace DriverTest.OPSIM
{
    /// <summary>
    /// The link of the mRNA screen to the main control: the axes, tips and grippers components of
    /// the device, and the connection that enables its axes.
    /// </summary>
    public class OpsimUIController
    {
        private static OpsimUIController instance;

        public static OpsimUIController Instance()
        {
            return instance ??= new OpsimUIController();
        }

        public OpsimUIController()
        {
            HardwareOperate = new HardwareOperate(this);
        }

        /// <summary>True when the main control can be reached: the simulated one always can.</summary>
        public bool IsPassConnectMainControl { get; set; } = true;

        /// <summary>The number of devices (axis cards) of the main control.</summary>
        public int devCount { get; set; } = 1;

        public AxesComp AxesComp => ComponentsManager.Instance.ComponentDic["text_1566"] as AxesComp;

        public TipsComp TipsComp => ComponentsManager.Instance.ComponentDic["text_1580"] as TipsComp;

        public GrippersComp GrippersComp => ComponentsManager.Instance.ComponentDic["text_1596"] as GrippersComp;

        public HardwareOperate HardwareOperate { get; }

        public StartTestOpsim StartTestOpsim { get; } = new StartTestOpsim();
    }

    public class HardwareOperate
    {
        private readonly OpsimUIController owner;

        public HardwareOperate(OpsimUIController owner)
        {
            this.owner = owner;
        }

        public HardwareController hardware_controller { get; } = new HardwareController();

        /// <summary>Connects to the main control and enables the axes of every device.</summary>
        public bool Connect()
        {
            for (int i = 0; i < owner.devCount; i++)
            {
                hardware_controller.axes_controller.AxesHashMap[i] = new AxesState { IsEnable = true };
            }
            MethodAction.Instance.IsConnected = true;
            return true;
        }
    }

    public class HardwareController
    {
        public AxesController axes_controller { get; } = new AxesController();
    }

    public class AxesController
    {
        /// <summary>The axes state of each device, by device number.</summary>
        public Dictionary<int, AxesState> AxesHashMap { get; } = new Dictionary<int, AxesState>();

        /// <summary>The acceleration and deceleration of every axis, in percent.</summary>
        public int AxesAclDcl { get; private set; }

        public void SetAxesAclDcl(int aclDcl)
        {
            AxesAclDcl = aclDcl;
        }
    }

    public class AxesState
    {
        public bool IsEnable { get; set; }
    }

    public class StartTestOpsim
    {
        /// <summary>
        /// The test command files are read as they are stored: the text comes back unchanged.
        /// </summary>
        public string Decrypt(string text)
        {
            return text;
        }
    }

    /// <summary>The device the debug screens address, and whether they run in debug mode.</summary>
    public static class LocalDebugMode
    {
        public static int CurrentDev { get; set; }

        public static bool IsDebugMode { get; set; }
    }

    /// <summary>The log of each screen.</summary>
    public enum LogIndex
    {
        DeviceCalibrationmRNA,
    }

    /// <summary>The axis a jog moves: the head's X, Y1, Z1, S1 or one of the gripper's.</summary>
    public enum SingleSideType
    {
        X,
        Y1,
        Z1,
        S1,
        Grab,
        GrabUD,
        GrabFB,
        GrabRotate,
    }

    public enum SingleDirection
    {
        Plus,
        Minus,
    }
}
