/*
 * Builds the T200 device calibration view. The constructor fills the selection lists, sets where
 * the calibration file lives, and hooks the load and dispatcher-shutdown handlers. It then takes
 * the shared axis, tip and gripper components from the driver facade, subscribes to the mixing
 * device's tip and mix events, and loads the dispenser setup. The jog properties hold per-axis
 * positions and moving flags for binding, and the class attribute adds change notification to
 * them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using DriverManager;
using System.Windows.Controls;
using DataRWDalDrive;
using DriverLib.EventParam;
using DriverLibrary;
using DriverTest.UIView.Common;
using PropertyChanged;

namespace DriverTest.UIView
{
    [AddINotifyPropertyChangedInterface()]
    public partial class DeviceCalibrationT200 : UserControl
    {
        public event EventHandler closeEvent;

        public ObservableCollection<string> plateCollection;

        #region 连接对象 2024Y.2M.5D.

        AxesComp Axes;
        TipsComp Tips;
        GrippersComp Grippers;

        #endregion

        #region  Jog

        List<string> HeadChannelList = new List<string>();
        List<string> JogMovePar = new List<string>();
        List<string> JogMoveStepPar = new List<string>();
        List<string> JogStepPar = new List<string>();
        List<string> JogStepList = new List<string>();
        /// <summary>
        /// Unlike the other jog lists, this one starts null until something assigns it.
        /// </summary>
        List<PositionCoord> JogRunDestCoord;

        string grabCur;
        private bool _checkstopflag = true;
        private bool _stopFlag;

        #endregion

        #region Jog-Move

        /// <summary>
        /// These are public auto-properties, so the class attribute raises a change notification
        /// whenever one is set.
        /// </summary>
        public float AxisPosX { get; set; }
        public float AxisPosY1 { get; set; }
        public float AxisPosZ1 { get; set; }
        public float AxisPosS1 { get; set; }

        public float AxisPosY2 { get; set; }
        public float AxisPosZ2 { get; set; }
        public float AxisPosS2 { get; set; }

        public float AxisPosGrab { get; set; }
        public float AxisPosGrabUD { get; set; }
        public float AxisPosGrabFB { get; set; }
        public float AxisPosGrabRotate { get; set; }
        public bool AxisIsMoveX { get; set; }
        public bool AxisIsMoveY1 { get; set; }
        public bool AxisIsMoveZ1 { get; set; }
        public bool AxisIsMoveS1 { get; set; }

        public bool AxisIsMoveY2 { get; set; }
        public bool AxisIsMoveZ2 { get; set; }
        public bool AxisIsMoveS2 { get; set; }

        public bool AxisIsMoveGrab { get; set; }
        public bool AxisIsMoveGrabUD { get; set; }
        public bool AxisIsMoveGrabFB { get; set; }
        public bool AxisIsMoveGrabRotate { get; set; }

        #endregion


        private int _head = 1;
        private DriverManager.HXGripper_HC.HCMotorDriverBus dcJ4gVFHkc = new DriverManager.HXGripper_HC.HCMotorDriverBus();
        private bool ishand;//true:手动模式

        public DeviceCalibrationT200()
        {
            InitializeComponent();

            // Selection lists hold plain strings, and the head, arm and channel indices start at
            // 0.
            headItems = new List<string>() { "0", "1" };

            armItems = new List<string> { "0", "1", "2" };

            channelItems = new List<string>() { "0", "1", "2" };

            tipTestAngles = new List<string>() { "60", "0", "-60", "90", "180", "-90" };

            jogStepNames = new List<string> { "Very Low", "Low", "Medium", "High", "Very High" };

            plateCollection = new ObservableCollection<string>();

            positionList = new List<PositionCoord>();

            // The path is built from the application's base directory rather than the working
            // directory, so the file is found wherever the process starts.
            positionFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Calibration.json");

            this.Loaded += DeviceCalibration_Loaded;
            Dispatcher.ShutdownStarted += onDispatcherShutdownStarted;

            // 初始化设备连接对象
            try
            {
                // If the facade throws, the error is only logged and construction continues, so
                // any component not yet assigned stays null.
                Axes = DriveBaseFacade.Instance.Axes;
                Tips = DriveBaseFacade.Instance.Tips;
                Grippers = DriveBaseFacade.Instance.Grippers;
            }
            catch (Exception e)
            {
                LogManager.UILogPrint("DeviceTestT200", "连接设备实例失败：" + e.Message);
            }

            //默认校准模式为非手动模式
            if (chkDebugMode.IsChecked != null) ishand = (bool)chkDebugMode.IsChecked;

            // 注册事件
            HXMixSample.TipEventDelegate += OnTipEvent;
            // These are static event delegates, so they keep this instance referenced for as long
            // as it stays subscribed.
            HXMixSample.MP6000EventDelegate += OnMixEvent;
            HXMixSample.MpTipBJEventDelegate += OnTipBJEvent;
            // This writes the first entry of a static array that all instances share.
            MotorJogMoveStep.jogMove[0] = "5";
            // Checking the first radio button here makes the first position the default selection.
            rbPos1.IsChecked = true;

            // 默认模式为非手动模式, 先初始化点胶变量, 否则使用时点胶头才加载, 导致使用时等待问题
            try
            {
                // This runs last, so a failure is logged without undoing the setup done above.
                GetMicroCnSetup();
            }
            catch (Exception ex)
            {
                LogManager.UILogPrint("DeviceCalibrationT200.cs.InitializeComponent()", "", "点胶头信息获取错误: " + ex.Message.ToString());
                return;
            }
        }
    }
}
