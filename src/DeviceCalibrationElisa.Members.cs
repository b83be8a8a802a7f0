using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverTest.UIView.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace DriverTest.UIView
{
    /// <summary>
    /// The fields and helpers the pieces of this screen call and no piece declares.
    /// </summary>
    public partial class DeviceCalibrationElisa : UserControl
    {
        /// <summary>The file that holds the taught positions, set when the screen loads.</summary>
        private string positionFilePath;

        /// <summary>Head, arm and channel choices, filled when the screen loads.</summary>
        private List<string> headItems;
        private List<string> armItems;
        private List<string> channelItems;

        /// <summary>Jog step lengths; each converts to a whole number.</summary>
        private List<string> jogStepItems = new List<string> { "1", "5", "10", "50", "100" };

        /// <summary>Tip test types; the index of an entry is its type number.</summary>
        private List<string> tipTestTypeItems = Enumerable.Range(0, 11).Select(i => i.ToString()).ToList();

        private bool isGrabbing;
        private bool IsMove;
        private bool IsGripperCycling;
        private bool IsTesting;
        private bool isAuto;
        private bool flag;

        /// <summary>The pump bus of the horizontal jog buttons.</summary>
        private DriverManager.HXGripper_HC.HCMotorDriverBus PtIeU7DmPv = new DriverManager.HXGripper_HC.HCMotorDriverBus();

        #region 装载吸头参数
        public int channelConunt { get; set; } = 1;
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float[] zAxisVal { get; set; } = new float[] { 0f };
        public int[] channelId { get; set; } = new int[] { 1 };
        public float basezAxisVal { get; set; }
        public float currentLengthOfTip { get; set; }
        public float xLengthOfGap { get; set; }
        public float yLengthOfGap { get; set; }
        public float objectCenterXVal { get; set; }
        public float objectCenterYVal { get; set; }
        public int objectDivideRowCount { get; set; } = 1;
        public int objectDivideColumnCount { get; set; } = 1;
        public float objectDividePointA1ToA2Val { get; set; }
        public float objectDividePointA1ToB1Val { get; set; }
        public float objectDividePointA1ToWideVal { get; set; }
        public float objectDividePointA1ToLongVal { get; set; }
        public float[] objectDividePointXVal { get; set; } = new float[0];
        public float[] objectDividePointYVal { get; set; } = new float[0];
        #endregion

        #region 抓手和自旋转
        private PubMaterEngine PubMaterEngine = new PubMaterEngine();
        private JoRotateGripper JoRotateGripper = new JoRotateGripper();
        public PositionCoord ArmCoordinateBean { get; set; } = new PositionCoord();
        public float TestRotateX { get; set; }
        public float TestRotateY { get; set; }
        public float RotateZrest { get; set; }
        public float CloseGripperPosition { get; set; }
        public int TestTipIndex { get; set; }
        public float? GripperZSet { get; set; }
        public float GripperZSafeX { get; set; }
        public float GripperZSafeY { get; set; }
        public float GripperZVesselX { get; set; }
        public float GripperZVesselY { get; set; }
        public short TotScanCount { get; set; }
        public string TotNullLiqFaluId { get; set; } = string.Empty;
        public (float H160X, float H160Y) J160TestRotateOffset { get; set; }
        public (float H370X, float H370Y) J370TestRotateOffset { get; set; }
        private object cache_value_Widget = new DriverManager.Struct.ManualControl.ManualControl();
        #endregion

        #region 脱枪头
        private ChannelPumpDriver driverChannelPump = new ChannelPumpDriver();
        private DriverEnvironmentLog driverEnviroment = new DriverEnvironmentLog();
        public string TipMessage { get; set; }
        #endregion

        /// <summary>Raises closeEvent for the host to close the screen.</summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            closeEvent?.Invoke(this, EventArgs.Empty);
        }

        private void btnConnect_Click(object sender, RoutedEventArgs e)
        {
            MethodAction.Instance.Initialize();
            tbConnectStatus.Text = MethodAction.Instance.ToString();
        }

        /// <summary>Set while the poll loop runs.</summary>
        private int pollRunning;

        /// <summary>
        /// Runs the poll loop, one at a time: a reload while it runs starts no second loop, and a
        /// reload after a stop (teach stop, unload) starts it again.
        /// </summary>
        private void RunPollLoop()
        {
            if (Interlocked.Exchange(ref pollRunning, 1) == 1)
                return;
            updateEnd = false;
            try
            {
                AxisStateUpdate();
            }
            finally
            {
                pollRunning = 0;
            }
        }

        /// <summary>Stops the poll loop when the application closes.</summary>
        private void Dispatcher_ShutdownStarted(object sender, EventArgs e)
        {
            updateEnd = true;
        }

        /// <summary>Shows the polled axis positions and moving flags.</summary>
        private void ChangeView()
        {
            tbXCurPos.Text = AxisPosX.ToString();
            tbYCurPos.Text = AxisPosY1.ToString();
            tbZCurPos.Text = AxisPosZ1.ToString();
            tbDCurPos.Text = AxisPosS1.ToString();
            tbXMoveStatus.Text = AxisIsMoveX.ToString();
            tbYMoveStatus.Text = AxisIsMoveY1.ToString();
            tbZMoveStatus.Text = AxisIsMoveZ1.ToString();
            tbDMoveStatus.Text = AxisIsMoveS1.ToString();
            tbGrabYCurPos.Text = AxisPosGrabFB.ToString();
            tbGrabZCurPos.Text = AxisPosGrabUD.ToString();
            tbGrabRCurPos.Text = AxisPosGrabRotate.ToString();
            tbGrabCurPos.Text = AxisPosGrab.ToString();
            tbGrabYMoveStatus.Text = AxisIsMoveGrabFB.ToString();
            tbGrabZMoveStatus.Text = AxisIsMoveGrabUD.ToString();
            tbGrabRMoveStatus.Text = AxisIsMoveGrabRotate.ToString();
            tbGrabMoveStatus.Text = AxisIsMoveGrab.ToString();
        }

        private void Log(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }

        /// <summary>Shows a message from any thread.</summary>
        private void MessageBoxInvoke(string message)
        {
            Dispatcher.Invoke(() => MessageBox.Show(message));
        }

        private void InvokeUI(Action action)
        {
            Dispatcher.Invoke(action);
        }

        private void InvokeUI(Func<Task> action)
        {
            Dispatcher.Invoke(action);
        }

        /// <summary>Stops the alarm refresh of the machine: the poll loop ends.</summary>
        private void StopAlarmTimer(MethodAction action)
        {
            updateEnd = true;
        }

        /// <summary>Turns the position display on or off and shows the positions at once.</summary>
        private void MethodShowData(MethodAction action, bool isShow)
        {
            m_bIsRefresh = isShow;
            ChangeView();
        }

        private void MethodSet(MethodAction action, float speed)
        {
            action.GlobalSpeed = speed;
        }

        /// <summary>The stored position of the plate selected in the list (positions from 1).</summary>
        private bool IsSelectedPlate(PositionCoord coord)
        {
            return coord.PositionId == listviewPlate.SelectedIndex + 1;
        }

        /// <summary>Teaching is offered only for a plate that has stored points.</summary>
        private void CheckSampleSetInPlate()
        {
            bool hasPoints = hBQvkww0Rf.Any(IsSelectedPlate);
            idBtnTeach.IsEnabled = hasPoints;
            idBtnEdit.IsEnabled = hasPoints;
        }

        #region 吸头命令
        private string SelectedTipChannel => nqvvPl6rFe.GetAxisSet(1).AxisChoiceChannelS[currentAxesIndex - 1];

        /// <summary>Mounts a tip on the selected channel.</summary>
        private bool TipCommandA()
        {
            return YIRvVobfIP.MountTip(SelectedTipChannel);
        }

        /// <summary>Checks that the selected channel holds a tip.</summary>
        private bool TipCommandB()
        {
            bool mounted = false;
            return YIRvVobfIP.CheckTipMound(SelectedTipChannel, ref mounted) && mounted;
        }

        /// <summary>Drops the tip of the selected channel.</summary>
        private bool TipCommandC()
        {
            return YIRvVobfIP.DropTip(SelectedTipChannel);
        }

        /// <summary>Checks the tips of the first arm.</summary>
        private bool TipCommandD()
        {
            bool hasTip = false;
            CheckTips(ref hasTip, new int[YIRvVobfIP.TipsAll.Count]);
            return hasTip;
        }
        #endregion

        private HxResult GripTransportM(GripTransportMParam param)
        {
            return MethodAction.Instance.GripTransport(param);
        }

        private HxResult LoadTips(LoadTipsMParamWH param)
        {
            return MethodAction.Instance.LoadTip(param);
        }

        private HxResult ChioceTips(ChoiceMParamWH param)
        {
            return MethodAction.Instance.Choice(param);
        }

        private HxResult UnloadTips(UnloadTipsMParamWH param)
        {
            return MethodAction.Instance.UnloadTip(param);
        }

        /// <summary>Turns the gripper to r, then grabs at x, y, z with the grip at grab.</summary>
        private bool GripperGrab(AxisSet axisSet, float x, float y, float z, float r, float grab, bool isLoosenFirst)
        {
            return grippersComp.MoveAbs(axisSet.AxisGrabRotate, r, 100, true, 60)
                && GrabAt(axisSet, isLoosenFirst, grippersComp.GetAxisByType(axisSet.AxisGrab).FsLimit, x, y, z, grab);
        }

        /// <summary>Moves the head over x, y, lowers the channel to z and puts its plunger at d.</summary>
        private bool acceptPositonscorrectiveValue(AxisSet axisSet, int channelIndex, float x, float y, float z, float d)
        {
            return nqvvPl6rFe.MoveToXY(axisSet.AxisX, axisSet.AxisY, x, y, 100, true)
                && MoveChannelZ(axisSet, channelIndex, z)
                && nqvvPl6rFe.MoveAbs(axisSet.PAxis, d, 100, true, 60);
        }

        #region 联动机械臂
        /// <summary>The gripper bus drives the machine's shared axes, so its axis is the arm driver's.</summary>
        private HXAxis GetGripperAxis(string name) => nqvvPl6rFe.AxisSafeFind(name);
        private HXAxis GetArmAxis(string name) => nqvvPl6rFe.GetAxis(name);
        private bool IsAbsoluteAxis(HXAxis axis) => axis.Type == HXAxisType.Absolute;
        private bool IsArmAbsoluteAxis(HXAxis axis) => IsAbsoluteAxis(axis);
        private bool IsArmRAxis(HXAxis axis) => axis.Type == HXAxisType.RAxis;
        private bool IsArmZAxis(HXAxis axis) => axis.Name == nqvvPl6rFe.GetAxisSet(1).Z;
        private float READ_RESTORE_POS(HXAxis axis) => axis.ResetPos;

        private bool HomeAxisSetAxes() => nqvvPl6rFe.GetAxisSet(1).AxisNames.All(name => nqvvPl6rFe.MoveTo(name, 0f, 100, true));
        private bool HomeArmAxes() => nqvvPl6rFe.GetAxisSet(2).AxisNames.All(name => nqvvPl6rFe.MoveTo(name, 0f, 100, true));
        /// <summary>The point typed for the move-to job (X, Y, Z, R), which the move helpers below take.</summary>
        private Point3D moveTarget = new Point3D(0f, 0f, 0f, 0f);
        private bool MoveAxisSetXY() => nqvvPl6rFe.MoveToXY(nqvvPl6rFe.GetAxisSet(1).AxisX, nqvvPl6rFe.GetAxisSet(1).AxisY, moveTarget.X, moveTarget.Y, 100, true);
        private bool MoveAxisSetZ(int channelIndex) => nqvvPl6rFe.MoveTo(nqvvPl6rFe.GetAxisSet(1).ZAxisNames[channelIndex], moveTarget.Z, 100, true);
        private bool MoveAxisSetZSafe(float safeZ) => nqvvPl6rFe.MoveTo(nqvvPl6rFe.GetAxisSet(1).Z, safeZ, 100, true);
        private bool MoveArmROrigin() => nqvvPl6rFe.MoveTo(nqvvPl6rFe.GetAxisSet(2).R, 0f, 100, true);
        private bool CloseArmGripper() => grippersComp.MoveAbs(nqvvPl6rFe.GetAxisSet(2).Gripper, 0f, 100, 0f, 60);
        private bool CloseArmGripperAtTarget() => nqvvPl6rFe.MoveToXY(nqvvPl6rFe.GetAxisSet(2).AxisX, nqvvPl6rFe.GetAxisSet(2).AxisY, moveTarget.X, moveTarget.Y, 100, true)
            && nqvvPl6rFe.MoveTo(nqvvPl6rFe.GetAxisSet(2).R, moveTarget.R, 100, true) && nqvvPl6rFe.MoveTo(nqvvPl6rFe.GetAxisSet(2).Z, moveTarget.Z, 100, true) && CloseArmGripper();
        private bool MoveArmRHome() => nqvvPl6rFe.MoveTo(nqvvPl6rFe.GetAxisSet(2).R, nqvvPl6rFe.GetAxis(nqvvPl6rFe.GetAxisSet(2).R).ResetPos, 100, true);
        private bool ExecuteArmGripper() => grippersComp.MoveAbs(nqvvPl6rFe.GetAxisSet(2).Gripper, nqvvPl6rFe.GetAxisSet(2).Gripper.MaxStroke, 100, 0f, 60);
        private bool RestoreArmR(float position) => nqvvPl6rFe.MoveTo(nqvvPl6rFe.GetAxisSet(2).R, position, 100, true);
        private bool MoveArmZ(float position) => nqvvPl6rFe.MoveTo(nqvvPl6rFe.GetAxisSet(2).Z, position, 100, true);
        #endregion

        #region 吸头自动校准
        /// <summary>Whether a channel of the first head holds a tip; each channel's state (1 = tip) comes back in tipStates.</summary>
        private bool TipWHUnloadMCheck(out int[] tipStates, bool wait)
        {
            string[] channels = nqvvPl6rFe.GetAxisSet(1).Channels;
            tipStates = new int[channels.Length];
            bool hasTip = false;
            for (int i = 0; i < channels.Length; i++)
            {
                bool mounted = false;
                YIRvVobfIP.CheckTipMound(channels[i], wait, ref mounted);
                tipStates[i] = mounted ? 1 : 0;
                hasTip |= mounted;
            }
            return hasTip;
        }

        private Task ResetMethod()
        {
            return Task.Run(RunHome);
        }

        /// <summary>The tube automation answers when a channel is connected.</summary>
        private bool ChAutoTrackbox()
        {
            return driverChannelPump.MContext.ChannelDiscoveryMgr.DiscoverConnectedChannels().Count > 0;
        }

        /// <summary>The drop of the unload module for each connected channel.</summary>
        private float[] InitTipBaseParam()
        {
            return new float[driverChannelPump.MContext.ChannelDiscoveryMgr.ConnectedChannelIdArray.Length];
        }

        /// <summary>Shows the text of a message key (the key itself when no resource holds it).</summary>
        private void TipLog(string key)
        {
            TipMessage = Application.Current.TryFindResource(key) as string ?? key;
            Log(TipMessage);
        }
        #endregion

        /// <summary>The code the reader scanned for the given sample.</summary>
        private string CodeScanningDevice(string sampleId)
        {
            return PubMaterEngine.ScanCode(sampleId);
        }

        /// <summary>
        /// A Z step of the head's tips to one target: the whole head, or (through the channel
        /// context) the selected channel only. SafeInfo receives the safety check's message.
        /// </summary>
        private class MoveUpContext
        {
            public DeviceCalibrationElisa Owner;
            public AxisSet HeadAxes;
            public float Target;
            public bool SafeResult;
            public string SafeInfo;

            public void Move()
            {
                Owner.YIRvVobfIP.MoveAbsZ(HeadAxes.AxisTips, Enumerable.Repeat(Target, HeadAxes.AxisTips.Length).ToArray(), 100);
            }
        }

        private class MoveDownContext : MoveUpContext
        {
        }

        private class MoveUpChannelContext
        {
            public MoveUpContext Parent;
            public int ChannelIndex;

            public void Move()
            {
                Parent.Owner.YIRvVobfIP.MoveAbsZ(Parent.HeadAxes.AxisTips[ChannelIndex], Parent.Target, 100);
            }
        }

        private class MoveDownChannelContext : MoveUpChannelContext
        {
        }

        /// <summary>Turns the gripper to the typed rotation; the result stays in Succeeded.</summary>
        private sealed class RotateGripperJob
        {
            public float TargetRotation;
            public DeviceCalibrationElisa Owner;
            public bool Succeeded;

            internal bool Rotate()
            {
                Succeeded = Owner.grippersComp.MoveAbs(Owner.grippersComp.GetAxisSet(1).AxisGrabRotate, TargetRotation, 100, 0f, 60);
                return Succeeded;
            }
        }

        /// <summary>Gripper Z to X3Y15 before an automatic compensation.</summary>
        private void GripperZAutoCompensate()
        {
            OriginX1Y1GripperZ();
        }
    }
}
