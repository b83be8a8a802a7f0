using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverManager.HXGripper_HC;
using HY.Pipelines.Device.Model;

namespace DriverTest.UIView
{
    /// <summary>
    /// The answer of the yes/no prompt.
    /// </summary>
    public enum EMoveResult
    {
        Yes,
        No,
    }

    /// <summary>
    /// The state flags, station parameters and helpers the screen's pieces call.
    /// </summary>
    public partial class DeviceCalibrationSH : UserControl
    {
        #region 状态
        /// <summary>A move, a calibration or a test runs; each blocks a second start of its own job.</summary>
        private bool isMoving;
        private bool IsRun;
        private bool IsEnable;
        private bool isTestRunning;
        private bool isRunning;
        /// <summary>The machine was homed after the screen loaded.</summary>
        private bool InitOK;
        private string carrierPosCalibrationRetStr;
        /// <summary>The axis-set codes of the tip board and of the control board.</summary>
        private HXSet _hxSet = new HXSet();
        /// <summary>Released by the operator's answer to a Done prompt.</summary>
        private TaskCompletionSource<bool> operatorAnswer = new TaskCompletionSource<bool>();
        #endregion

        #region 工位参数
        /// <summary>The station parameters as entered in the screen's grids; a stored set replaces them.</summary>
        public LoadTipsMParamWH m_loadTipsMParamWH { get; set; } = new LoadTipsMParamWH();
        public ChoiceMParamWH m_choiceMParamWH { get; set; } = new ChoiceMParamWH();
        public UnloadTipsMParamWH m_unloadTipsMParamWH { get; set; } = new UnloadTipsMParamWH();
        public UltrasonicMParam m_ultrasonicMParam { get; set; } = new UltrasonicMParam();
        #endregion

        #region 提示
        /// <summary>The program's text of that number.</summary>
        private static string vQ9VRRNsZ0psg8E1snv(int id) => "Message " + id;

        private void DandDMessage(string message) => MessageBox_HX.ShowDialog(message);

        private void Adr0wbYs70bh9ICiDgX(string message) => DandDMessage(message);

        private void ElrevanTxtN(string message) => DandDMessage(message);

        private Task<EMoveResult> ShowRFDialog(object owner, string message, string title, EMessageBoxButton_HX buttons)
        {
            return Task.FromResult(MessageBox_HX.ShowDialog(message, title, buttons) ? EMoveResult.Yes : EMoveResult.No);
        }

        /// <summary>Shows the operator's instruction; the callback takes the answer.</summary>
        private void Done(string[] lines, Action<bool> callback)
        {
            operatorAnswer = new TaskCompletionSource<bool>();
            callback(MessageBox_HX.ShowDialog(string.Join(Environment.NewLine, lines)));
        }

        /// <summary>Waits for the answer to the last Done prompt.</summary>
        private Task Wait() => operatorAnswer.Task;

        private void MboxCallback_InstallXinZDTip(bool ok) => operatorAnswer.TrySetResult(ok);

        private void MboxCallback_Xinhui_CarrierPosCalibrating_ALL(bool ok) => operatorAnswer.TrySetResult(ok);
        #endregion

        #region 关闭
        /// <summary>The application shuts down: the screen closes as its window would.</summary>
        private void Dispatcher_ShutdownStarted(object sender, EventArgs e) => Window_Closing(sender, new CancelEventArgs());

        /// <summary>Raises closeEvent for the host to close the screen.</summary>
        private void BtnClose_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            closeEvent?.Invoke(this, EventArgs.Empty);
        }

        private void BtnConnect_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            MethodAction.Instance.Initialize();
            tbConnectStatus.Text = MethodAction.Instance.ConnectStatus;
        }
        #endregion

        #region 轴组
        private static bool EQ4q9oYZaKJfoebkE4K(AxesComp axes, string axis) => axes.Pause(axis);

        private static bool nSZBHjYaqZsXQXauHen(AxesComp axes, string axis) => axes.Resume(axis);

        private static string gSKr9IYklL8GktInjvV(AxisSet axisSet) => axisSet.X;

        private static string lYb5NSYH6sos7P7ytfj(AxisSet axisSet) => axisSet.Y;

        private static string KiidmuYO4G7gqwOglx6(AxisSet axisSet) => axisSet.Z;

        private static string JAYD5VYcjfen512Z6g6(AxisSet axisSet) => axisSet.R;

        private static string CZ8kZ4Yl9AkhDUCSAUu(AxisSet axisSet) => axisSet.AxisOf5;

        private static string YGCXZGYdcEH9fxR5fQK(AxisSet axisSet) => axisSet.AxisOf6;

        /// <summary>The tip names of the set's channels.</summary>
        private static string[] ChannelZAxes(AxisSet axisSet) => axisSet.ZAxisNames;
        #endregion

        #region 吸头与泵
        private static bool IsEmptyText(string text) => string.IsNullOrEmpty(text);

        private static float ParseFloat(string text) => float.Parse(text);

        private static bool PickTip(TipsComp tips, string tip) => tips.PickTip(tip);

        private static int RestoreZ(HCMotorDriverBus bus, HXAxis axis, int speed) => bus.Z_Restore(axis, speed);

        private static int RotateFull(HCMotorDriverBus bus, HXAxis axis, float maxSpeed) => bus.R_Full(axis, maxSpeed);

        private static int RotateTo(HCMotorDriverBus bus, HXAxis axis, float maxSpeed, int position) => bus.R_To(axis, maxSpeed, position);

        private static int PumpZReturnZero(HCMotorDriverBus bus, HXAxis axis) => bus.Pump_Z_ReturnZero(axis);
        #endregion

        #region 运动
        /// <summary>Moves one channel's Z of the set to the target.</summary>
        private bool MoveChannelZ(AxisSet axisSet, int channelIndex, float target, bool checkResult, string message)
        {
            return OqcpK8h2XZ.RunToCoordAxis(OqcpK8h2XZ.AxisSafeFind(axisSet.AxisNames[channelIndex]), target, true).ChkOK();
        }

        /// <summary>Lifts every channel Z of the set to its safe height, then moves them to the target.</summary>
        private bool LiftAndMoveZ(AxisSet axisSet, float target, bool checkResult, string message)
        {
            bool ok = true;
            foreach (HXAxis axis in axisSet.AxisNames.Select(OqcpK8h2XZ.AxisSafeFind))
            {
                ok &= OqcpK8h2XZ.RunToCoordAxis(axis, axis.SafePos, true).ChkOK();
            }
            foreach (HXAxis axis in axisSet.AxisNames.Select(OqcpK8h2XZ.AxisSafeFind))
            {
                ok &= OqcpK8h2XZ.RunToCoordAxis(axis, target, true).ChkOK();
            }
            return ok;
        }

        /// <summary>Runs the loaded method on the engine.</summary>
        private bool RunMethod()
        {
            HxResult result = new HxResult();
            MethodAction.Instance.Run(result);
            return result.Result == ResultType.Success;
        }

        private bool RunProcess1() => RunMethod();

        private bool RunProcess2() => RunMethod();

        private bool RunProcess3() => RunMethod();

        private bool RunProcess4() => RunMethod();

        /// <summary>Turns the gripper to the typed angle.</summary>
        private bool UiFuncModuleMoveGrabRDestPos(float destPos)
        {
            return qWip3wMEKt.AxisMoveAbs("GrabRotate", destPos, 100, 100f, 10);
        }

        private static bool RunBySpeed(AxesComp device, string axisName, float position, int speed, bool wait, int timeout)
        {
            return device.MoveAbsSingleSync(new[] { axisName }, new[] { position }, speed, wait, timeout);
        }

        private static bool RunBySpeedAndLag(GrippersComp device, string axisName, float position, int speed, float acceleration, int timeout)
        {
            return device.AxisMoveAbs(axisName, position, speed, acceleration, timeout);
        }

        /// <summary>Turns the rotary axes among the names to the angle.</summary>
        private bool TaskRunByDirForAng(string[] axisNames, float angle)
        {
            string[] rotary = axisNames.Where(name => aoGpYJuEsY.AxisSafeFind(name).Type == HXAxisType.RAxis).ToArray();
            return aoGpYJuEsY.MoveAbsSingleSync(rotary, rotary.Select(name => angle).ToArray(), 100, true);
        }

        /// <summary>Moves the first two axes of the names (X and Y) to the point.</summary>
        private bool TaskRunNotSafeArea(string[] axisNames, float x, float y)
        {
            return aoGpYJuEsY.MoveAbsSingleSync(axisNames.Take(2).ToArray(), new[] { x, y }, 100, true);
        }

        /// <summary>Moves the named axes to their safe positions.</summary>
        private bool TaskRunByDirForAxisName(string[] axisNames)
        {
            return aoGpYJuEsY.MoveAbsSingleSync(axisNames, axisNames.Select(name => aoGpYJuEsY.AxisSafeFind(name).SafePos).ToArray(), 100, true);
        }

        private bool TaskRunBySpeed(string[] axisNames, float position, int speed)
        {
            return aoGpYJuEsY.MoveAbsSingleSync(axisNames, axisNames.Select(name => position).ToArray(), speed, true);
        }

        /// <summary>Raises (true) or lowers the needle push cylinder.</summary>
        private bool TaskCtrlLpushCylinder(bool up)
        {
            return qWip3wMEKt.AxisMoveAbs("LpushCylinder", up ? 1f : 0f, 100, 100f, 10);
        }
        #endregion

        #region 载具校准
        /// <summary>Stores the channel's XY offset from the measured point.</summary>
        private bool dealXYR(GrippersComp grippers, float y, float x, int channelId)
        {
            DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierPosXYOffset[channelId] = new XYRObject { X = x, Y = y };
            return true;
        }

        /// <summary>Keeps the grab points of the channels as the calibration's result text.</summary>
        private void SetGripperGrabConnectionStr(Dictionary<int, Point3D> points)
        {
            carrierPosCalibrationRetStr = string.Join("; ", points.Select(p => $"{p.Key}=({p.Value.X}, {p.Value.Y}, {p.Value.Z})"));
        }
        #endregion

        /// <summary>
        /// A gripper move to the typed destination: optionally open the gripper, move X and the
        /// grab axes, then close the gripper to its target.
        /// </summary>
        private class DestMoveContext
        {
            public DeviceCalibrationSH Owner;
            public bool IsSuccess;
            public float GrabDest;
            public float XDest;
            public float GrabYDest;
            public float GrabZDest;
            public float GrabRDest;
            public AxisSet AxisSet;
            public bool IsLoosenFirst;

            public void Run()
            {
                IsSuccess = true;
                if (IsLoosenFirst)
                {
                    IsSuccess &= Owner.qWip3wMEKt.AxisMoveAbs(AxisSet.EffectorName, 0f, 100, 100f, 10);
                }
                IsSuccess &= Owner.aoGpYJuEsY.MoveAbsSingleSync(new[] { AxisSet.X, AxisSet.AxisOf6, AxisSet.CommonZAxisName, AxisSet.RZAxisName }, new[] { XDest, GrabYDest, GrabZDest, GrabRDest }, 100, true);
                IsSuccess &= Owner.qWip3wMEKt.AxisMoveAbs(AxisSet.EffectorName, GrabDest, 100, 100f, 10);
            }
        }
    }
}
