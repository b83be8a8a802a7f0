using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using DriverLib.DriverConfig.Model;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverManager.DriverLibrary;
using DriverTest.UIView.Common;

namespace DriverTest.UIView
{
    /// <summary>
    /// The members the pieces of DeviceCalibrationX9 call and none of them declares.
    /// </summary>
    public partial class DeviceCalibrationX9
    {
        #region State

        /// <summary>The constructor's and some pieces' names of the screen's fields.</summary>
        private AxesComp wkfGRk1wBP { get => axesComp; set => axesComp = value; }
        private TipsComp mpwGdTa32Q { get => tipsComp; set => tipsComp = value; }
        private GrippersComp qncGrQKhHi { get => grippersComp; set => grippersComp = value; }
        private List<string> HeadItems { get => listDriver; set => listDriver = value; }
        private List<string> ArmItems { get => listLiquidMotor; set => listLiquidMotor = value; }
        private List<string> ChannelItems { get => listLoadMotor; set => listLoadMotor = value; }
        private List<string> Head96MotorList { get => listHead96Motor; set => listHead96Motor = value; }
        private List<string> TipTestTypes { get => listHead8Motor; set => listHead8Motor = value; }
        private List<PositionCoord> v8aGWtmx0N { get => dicOriginCoordX9; set => dicOriginCoordX9 = value; }
        private string TeachFilePath { get => strDataRootRelativePath; set => strDataRootRelativePath = value; }
        private bool nN2G6jpDkX { get => bIsContinuouslyJog; set => bIsContinuouslyJog = value; }
        private bool IsLoosenFirst { get => bIsLoosenFirst; set => bIsLoosenFirst = value; }
        private int SelectedChannel { get => armNo; set => armNo = value; }
        private bool IsHomed { get => _bHome; set => _bHome = value; }
        private DriverManager.HXGripper_HC.HCMotorDriverBus DD1GoFJRRV { get => _gripper; set => _gripper = value; }

        /// <summary>Set while a move or test started from the screen is still running.</summary>
        private bool IsBusy;
        private bool isMoving;
        private bool IsTesting;
        private bool isMarkTipRunning;

        /// <summary>
        /// The points the teach jobs read from a plate's entry of the teach file (the plate's
        /// places, its arm targets, its grip points and its base points).
        /// </summary>
        private static readonly string[] TeachPointNames =
        {
            "SitePointA", "SitePointB", "MpPreLoadPos", "RobLeftMpPostPos",
            "收回Arm1_Arm2移动至目标位置2", "收回Arm1_Arm2移动至目标位置", "Arm3移动至目标位置", "Arm4移动至目标位置",
            "预夹持点", "夹持点", "放取料点", "层",
            "起点", "基点1", "基点2", "姿态基点",
        };

        /// <summary>
        /// A zeroed teach-file entry for plate N = (row - 1) * ColumnCount + col, as the readers
        /// look it up: named pickN, Plate and PlateNo N, plate 1 of type Plate51.
        /// </summary>
        private static PositionCoord NewTeachEntry(int row, int col)
        {
            int plateNo = (row - 1) * MethodAction.Instance.ColumnCount + col;
            var point = new PositionCoord
            {
                Column = col,
                Row = row,
                Name = "pick" + plateNo.ToString(),
                Type = "Point",
                Plate = plateNo,
                PlateNo = plateNo,
                PlateType = plateNo == 1 ? "Plate51" : "Plate"
            };
            foreach (string key in TeachPointNames)
                point.Points.Add(key, new Point3D(0f, 0f, 0f, 0f));
            return point;
        }

        /// <summary>The plate number (from 1) of the selected plate, which the teach view shows.</summary>
        private int m_nPlateNo;

        /// <summary>The stored values of the calibration channels.</summary>
        private ChannelsComp channelComp = Singleton<ComponentsManager>.Instance.ComponentDic["Channels"] as ChannelsComp;

        /// <summary>The channel (edit id) of each value the handler-add calibration reads.</summary>
        private const int btsAxisCalibLeftRPos = 0;
        private const int btsAxisCalibLeftRSpeed = 1;
        private const int btsTipsCalibHeight = 2;
        private const int btnArm1Pos = 3;
        private const int btcTCalibTipsChannel = 4;
        private const int btnArmServoPos = 5;
        private const int btnGrabCalib1APos = 6;
        private const int btcGrabCalib1A = 7;
        private const int btcGrabCalib1VAxle = 8;
        private const int btcBlockCalibX = 9;
        private const int btcBlockCalibY = 10;
        private const int btcBlockCalibZ = 11;
        private const int btsBlockCalibHeight = 0;
        private const int btnGrabCalibgrab_FB_h = 1;
        private const int btnGrabCalibB1stHeight = 2;
        private const int btnGrabCalibB2ndHeight = 3;
        private const int btnGrabCalibB12Pitch = 4;
        private const int btnGrabCalibB1Speed = 5;
        private const int btnGrabCalibB2Speed = 6;
        private const int btnGrabCalibIterationTimes = 7;

        /// <summary>The device the auto calibration runs for, and what it runs with.</summary>
        private string SelecDeviceName;
        private CalibrationFlow fm = new CalibrationFlow();
        private HXAxis axis;
        private AxisSet axisSet;
        private float[] Calibration = new float[0];
        private Point3D HX2pt = new Point3D();
        /// <summary>
        /// The rack place tips are loaded from and unloaded to: the first tip of the rack, where the
        /// mark-tip chain (ChoicePoutTipCentorheadMarkTip_Click) loads and unloads.
        /// </summary>
        private float LoadTipsMParamWH_x = 600.7f;
        private float LoadTipsMParamWH_y = 419.5f;
        private float UnloadTipsMParamWHX = 600.7f;
        private float UnloadTipsMParamWHY = 419.5f;

        /// <summary>The start well, axis and transport pose of an auto calibration.</summary>
        private class CalibrationFlow
        {
            public int group;
            public string axisName;
            public GripTransportMParam transParam;
        }

        #endregion

        #region Start, refresh and messages

        /// <summary>Shows the engine's connection state once a second.</summary>
        private void InitTimer()
        {
            var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            timer.Tick += (sender, e) => tbConnectStatus.Text = MethodAction.Instance.ConnectStatus;
            timer.Start();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            closeEvent?.Invoke(this, EventArgs.Empty);
        }

        private void btnConnect_Click(object sender, RoutedEventArgs e)
        {
            MethodAction.Instance.Initialize();
            tbConnectStatus.Text = MethodAction.Instance.ConnectStatus;
        }

        /// <summary>Loads the teach file once the page has set its path.</summary>
        private async Task<bool> LoadContactSettingsAsync()
        {
            await Dispatcher.Yield();
            return LoadContactSettings();
        }

        /// <summary>Shows the positions and moving flags the status loop read.</summary>
        private void ShowAxisStatus()
        {
            tbXCurPos.Text = AxisPosX.ToString("F3");
            tbYCurPos.Text = AxisPosY1.ToString("F3");
            tbZCurPos.Text = AxisPosZ1.ToString("F3");
            tbDCurPos.Text = AxisPosS1.ToString("F3");
            tbXMoveStatus.Text = AxisIsMoveX.ToString();
            tbYMoveStatus.Text = AxisIsMoveY1.ToString();
            tbZMoveStatus.Text = AxisIsMoveZ1.ToString();
            tbDMoveStatus.Text = AxisIsMoveS1.ToString();
            tbGrabYCurPos.Text = AxisPosGrabFB.ToString("F3");
            tbGrabZCurPos.Text = AxisPosGrabUD.ToString("F3");
            tbGrabRCurPos.Text = AxisPosGrabRotate.ToString("F3");
            tbGrabCurPos.Text = AxisPosGrab.ToString("F3");
            tbGrabYMoveStatus.Text = AxisIsMoveGrabFB.ToString();
            tbGrabZMoveStatus.Text = AxisIsMoveGrabUD.ToString();
            tbGrabRMoveStatus.Text = AxisIsMoveGrabRotate.ToString();
            tbGrabMoveStatus.Text = AxisIsMoveGrab.ToString();
        }

        /// <summary>Clears the error shown in the status box.</summary>
        private void Instance_ErrorHappenedEvent(object sender, EventArgs e)
        {
            tbConnectStatus.Text = string.Empty;
        }

        /// <summary>A click on a plate's border selects that plate.</summary>
        private void SelectBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            listviewPlate.SelectedItem = ((FrameworkElement)sender).DataContext;
        }

        /// <summary>
        /// The selected head is the axis set an auto calibration works on, and its name the axis a
        /// motrix calibration moves ("X" is the X axis, as the X jog and stop read it). The arm
        /// selection and the screen's load select a head too.
        /// </summary>
        private void head_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (head.SelectedIndex < 0)
                return;
            axisSet = wkfGRk1wBP.GetAxisSet(head.SelectedIndex + 1);
            axis = GetAxis(wkfGRk1wBP, head.SelectedValue.ToString());
        }

        /// <summary>Shows the taught points of the plate just selected.</summary>
        private void OnPlateChanged()
        {
            m_nPlateNo = listviewPlate.SelectedIndex + 1;
            RefreshView();
        }

        private void know(string message)
        {
            MessageBox.Show(message);
        }

        private string Res(string key)
        {
            return DriverTest.Common.Utils.GetResString(key);
        }

        #endregion

        #region Reading the controls

        /// <summary>Hidden texts that no file holds.</summary>
        private static string DecodeString(int id)
        {
            return "Message " + id;
        }

        private static object GetSelectedItem(ComboBox comboBox) => comboBox.SelectedItem;

        private static int GetSelectedIndex(Selector selector) => selector.SelectedIndex;

        private static object GetTag(FrameworkElement element) => element.Tag;

        private static bool IsEmpty(string text) => string.IsNullOrEmpty(text);

        private static float ToSingle(string text) => Convert.ToSingle(text);

        private static float ParseSingle(string text) => float.Parse(text);

        private static void ShowMessage(string message)
        {
            MessageBox.Show(message);
        }

        #endregion

        #region Axes and tips

        private static AxisSet GetAxisSet(AxesComp axes, int armId) => axes.GetAxisSet(armId);

        private AxisSet GetAxisSet(EAxisSet axisSet) => wkfGRk1wBP.GetAxisSet((int)axisSet);

        private static string[] GetAxisNames(AxisSet axisSet) => axisSet.AxisNames;

        private static string[] GetTipNames(AxisSet axisSet) => axisSet.Tips;

        private static HXAxis GetAxis(AxesComp axes, string name) => axes.AxisSafeFind(name);

        private static HXAxis GetTipAxis(TipsComp tips, string name) => tips.AxisSafeFind(name);

        private static float GetCurrentPosition(HXAxis axis) => axis.Position;

        private static float GetMinPosition(HXAxis axis) => axis.MinPosition;

        private static float GetMaxPosition(HXAxis axis) => axis.MaxPosition;

        /// <summary>The jog direction is reversed while undo is checked.</summary>
        private static bool IsXDirectionReversed(MethodAction engine) => engine.undoIsChecked;

        private static bool IsYDirectionReversed(MethodAction engine) => engine.undoIsChecked;

        private static HXTip GetTip(TipsComp tips, string name) => tips.Tips[name];

        private static HXPump GetLiquid(HXTip tip) => tip.Pump;

        private static float GetVolume(HXPump pump) => pump.Position;

        private static float GetMaxVolume(HXTip tip) => tip.Pump.MaxVolume;

        private AxisSet selChannelAxisByEditId(int editId) => channelComp.AxisChannelS[editId];

        private static bool PauseAxis(AxesComp axes, string axis) => axes.Pause(axis);

        private static bool ResumeAxis(AxesComp axes, string axis) => axes.Resume(axis);

        /// <summary>Picks a tip on one channel.</summary>
        private static bool LoadTipOnChannel(TipsComp tips, string tip)
        {
            return MethodAction.Instance.LoadTip(new LoadTipsMParamWH { channelCount = 1, channelId = new[] { tips.TipsAll.IndexOf(tips.Tips[tip]) + 1 } }).Result == ResultType.Pass;
        }

        /// <summary>Moves two axes (or two groups of axes) together and waits for them.</summary>
        private static bool MoveAxesTogether(AxesComp axes, string axisA, string axisB, float positionA, float positionB, int speed, bool wait = true)
        {
            return axes.MoveAbsSingleSync(new[] { axisA, axisB }, new[] { positionA, positionB }, speed, wait, 60);
        }

        private static bool MoveAxesTogether(AxesComp axes, string[] axesA, string[] axesB, float positionA, float positionB, int speed, bool wait = true)
        {
            return axes.MoveAbsSingleSync(axesA.Concat(axesB).ToArray(), axesA.Select(a => positionA).Concat(axesB.Select(b => positionB)).ToArray(), speed, wait, 60);
        }

        private static Task<bool> MoveAxesAsync(DriverLib.BLL.String_2DGroup_String_Driver axes, string[] names, float[] positions)
        {
            return Task.Run(() => axes.SyncAxisSetMoveAbsSingle(names, positions, 100));
        }

        private static void TriggerChannel(MethodAction engine, bool on) => engine.TriggerChanel(on);

        private static void StopEngine(MethodAction engine) => engine.Stop();

        private static void SetGlobalSpeed(MethodAction engine, float speed) => engine.GlobalSpeedSize(speed);

        private static int ToInt32(object value) => Convert.ToInt32(value);

        private static object ToObject(string text) => text;

        #endregion

        #region Engine calls

        private static object ExecMeth<TParam>(Func<TParam, HxResult> method, TParam param)
        {
            return method(param);
        }

        private static bool FuncIfTimeoutMS(Func<bool> func, int timeoutMilliseconds)
        {
            Task<bool> task = Task.Run(func);
            return task.Wait(timeoutMilliseconds) && task.Result;
        }

        /// <summary>Waits until the condition holds, for a minute at most.</summary>
        private static void TaskWaitToCancel(Func<bool> condition)
        {
            SpinWait.SpinUntil(condition, TimeSpan.FromMinutes(1));
        }

        /// <summary>Moves arm 1's X, Y and Z to a nest point, the gripper's Y, Z and R to its pose, and grips.</summary>
        private bool NestPosPointToGripper(AxisSet armAxisSet, float x, float y, float z, float r, float grabPos, bool isLoosenFirst)
        {
            bool isSucceed = true;
            if (isLoosenFirst)
            {
                isSucceed &= qncGrQKhHi.HX_Gr_Move(AxisType.Grip.ToString(), 0f, 100, 30f, 10);
            }
            isSucceed &= wkfGRk1wBP.MoveAbsSingleSync(new[] { armAxisSet.X, ConfigurationName.AxisGrabFB_2, ConfigurationName.AxisGrabUD_2, ConfigurationName.AxisGrabRotate_2 }, new[] { x, y, z, r }, 100, true, 60);
            isSucceed &= qncGrQKhHi.HX_Gr_Move(AxisType.Grip.ToString(), grabPos, 100, 30f, 10);
            return isSucceed;
        }

        private static void HappyResult(GripTransportMParam param, ref HxResult result)
        {
            result = MethodAction.Instance.Transfer(param);
        }

        /// <summary>Liquid detection on arm 1's channels; true when the liquid is found.</summary>
        private bool Ultrasonic2V()
        {
            AlarmCodeType[] alarms = null;
            return tipsComp.SOPALiqDet(ref alarms, wkfGRk1wBP.GetAxisSet(1).NameOf5, 100, 10, false, new List<Func<object>>());
        }

        /// <summary>Sweeps arm 1's X and Y over their travel in the given number of steps; returns the error code.</summary>
        private int SweepXY(int steps, out bool passed)
        {
            AxisSet armAxisSet = wkfGRk1wBP.GetAxisSet(1);
            HXAxis xAxis = GetAxis(wkfGRk1wBP, armAxisSet.X);
            HXAxis yAxis = GetAxis(wkfGRk1wBP, armAxisSet.Y);
            passed = true;
            for (int i = 0; i <= steps; i++)
            {
                passed &= wkfGRk1wBP.MoveAbsSingleSync(new[] { armAxisSet.X, armAxisSet.Y }, new[] { xAxis.FsLimit * i / steps, yAxis.FsLimit * i / steps }, 100, true, 60);
            }
            return 0;
        }

        #endregion

        #region Auto calibration

        /// <summary>The grid of X, Y points (x0, y0, x1, y1, ...) an auto calibration visits.</summary>
        private void GenCalibration(float xMin, float xMax, int xCount, float yMin, float yMax, int yCount)
        {
            var points = new List<float>();
            float xStep = xCount > 1 ? (xMax - xMin) / (xCount - 1) : 0f;
            float yStep = yCount > 1 ? (yMax - yMin) / (yCount - 1) : 0f;
            for (int i = 0; i < xCount; i++)
            {
                for (int j = 0; j < yCount; j++)
                {
                    points.Add(xMin + i * xStep);
                    points.Add(yMin + j * yStep);
                }
            }
            Calibration = points.ToArray();
        }

        /// <summary>Moves arm 1's X and Y through the calibration grid.</summary>
        private Task ExecAutoCalibrationGrid()
        {
            AxisSet armAxisSet = wkfGRk1wBP.GetAxisSet(1);
            for (int i = 0; i + 1 < Calibration.Length; i += 2)
            {
                if (!wkfGRk1wBP.MoveAbsSingleSync(new[] { armAxisSet.X, armAxisSet.Y }, new[] { Calibration[i], Calibration[i + 1] }, 100, true, 60))
                {
                    return Task.FromException(new InvalidOperationException("Move failed"));
                }
            }
            return Task.CompletedTask;
        }

        private Task ExecAutoCalibrationSwitchX3L() => ExecAutoCalibrationGrid();

        private Task ExecAutoCalibrationSwitchX9S() => ExecAutoCalibrationGrid();

        private Task ExecAutoCalibrationStart() => ExecAutoCalibrationGrid();

        private Task ExecAutoCalibrationBegin() => ExecAutoCalibrationGrid();

        private Task ExecAutoCalibrationFBrotate() => ExecAutoCalibrationGrid();

        private Task ExecAutoCalibrationFBPress() => ExecAutoCalibrationGrid();

        private Task ExecAutoCalibrationFBGetWaste() => ExecAutoCalibrationGrid();

        private Task ExecAutoCalibrationTransportControlX9() => ExecAutoCalibrationGrid();

        private Task ExecAutoCalibrationLoadTipsWH() => ExecAutoCalibrationGrid();

        private Task ExecAutoCalibrationChoicHotWellWH() => ExecAutoCalibrationGrid();

        private Task ExecAutoCalibrationAspirateeWH() => ExecAutoCalibrationGrid();

        private Task ExecAutoCalibrationUnloadTipsWH() => ExecAutoCalibrationGrid();

        /// <summary>Moves one axis through its coordinate of the calibration points (x0, y0, x1, y1, ...): Y the odd entries, X and Z the even ones.</summary>
        private Task ExecAutoCalibrationMotrix(string axisName, float[] points)
        {
            for (int i = axisName.ToUpper() == "Y" ? 1 : 0; i < points.Length; i += 2)
            {
                wkfGRk1wBP.MoveTo(axisName, points[i], 100, true);
            }
            return Task.CompletedTask;
        }

        /// <summary>Moves arm 1's first tip axis down its travel and back.</summary>
        private Task ExecAutoCalibrationMotrixTipAxis(string axisName)
        {
            HXAxis tipAxis = GetTipAxis(tipsComp, wkfGRk1wBP.GetAxisSet(1).AxisNames[0]);
            tipsComp.MoveAbsZ(tipAxis.Name, tipAxis.FsLimit);
            tipsComp.MoveAbsZ(tipAxis.Name, 0f);
            return Task.CompletedTask;
        }

        #endregion

        #region Step jogs

        /// <summary>A step jog: moves one axis to its target.</summary>
        private abstract class AxisJog
        {
            public DeviceCalibrationX9 Owner;
            public float Target;

            public abstract bool Run();
        }

        private class XAxisMinusJog : AxisJog
        {
            public override bool Run() => Owner.wkfGRk1wBP.MoveTo(AxisType.X.ToString(), Target, 100, true);
        }

        private class XAxisPlusJog : XAxisMinusJog
        {
        }

        private class YAxisMinusJog : AxisJog
        {
            public override bool Run() => Owner.tipsComp.MoveAbsSingleSync(AxisType.Y.ToString(), Target, 100);
        }

        private class YAxisPlusJog : YAxisMinusJog
        {
        }

        /// <summary>A Z step of one channel of an arm.</summary>
        private class ZAxisMinusJog : AxisJog
        {
            public AxisSet AxisSet;
            public int TipIndex;

            public override bool Run() => Owner.tipsComp.MoveAbsZ(AxisSet.AxisNames[TipIndex], Target);
        }

        private class ZAxisPlusJog : ZAxisMinusJog
        {
        }

        #endregion
    }
}
