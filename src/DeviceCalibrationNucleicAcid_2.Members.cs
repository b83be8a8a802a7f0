using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverManager.HXGripper_HC;
using DriverTest.UIView.Common;
using Newtonsoft.Json;

namespace DriverTest.UIView
{
    /// <summary>
    /// The screen's lists, paths, flags, helpers and handlers, and the other names the screen
    /// gives its components, lists, texts and helpers.
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
        #region Other names

        /// <summary>The axes, tips and grippers components and the motor bus, under the names the screen uses.</summary>
        private AxesComp YFD9Q36vou { get => _axesComp; set => _axesComp = value; }
        private AxesComp axes { get => _axesComp; set => _axesComp = value; }
        private AxesComp axesComp => _axesComp;
        private AxesComp axisSet => _axesComp;
        private AxesComp _driver => _axesComp;
        private AxesComp tipSetting => _axesComp;
        private TipsComp gFt9smQaQn => _tipsComp;
        private TipsComp tipsComp { get => _tipsComp; set => _tipsComp = value; }
        private GrippersComp Rrl9HMbCNQ => _grippersComp;
        private GrippersComp grippersComp => _grippersComp;
        private GrippersComp gripper_comp { get => _grippersComp; set => _grippersComp = value; }
        private HCMotorDriverBus motorDriverBus => _motorDriverBus ??= new HCMotorDriverBus();
        private List<PositionCoord> CalibrationData => cok97VL9Xn;
        private string configFilePath { get => _configFilePath; set => _configFilePath = value; }
        private int channelSelectId { get => q8ODvVn8Qe; set => q8ODvVn8Qe = value; }

        private void ShowInfo(string message) => thY0oxxt0Q8Tiaew63d(message);
        private void ViewPrint(string message) => thY0oxxt0Q8Tiaew63d(message);
        private string DecodeText(int id) => DGBqYYs6S5e230bjijZ(id);
        private static bool RunTipsAxis(TipsComp tips, object tipName) => RunTipAxisToStart(tips, tipName);
        private object GetAxisItems(AxisSet set) => vbvHitxvfwJmFCjLIxd(set);
        private object GetTipNames(AxisSet set) => vbvHitxvfwJmFCjLIxd(set);
        private object GetAxisNames(AxisSet set) => GetChannelAxisNames(set);
        private static object GetAxisSet(AxesComp comp, int armNo) => comp.GetAxisSet(armNo);
        private void StopAll_Click(object sender, RoutedEventArgs e) => StopAllAxes(sender, e);
        private void ReleaseMethodAction(MethodAction action) => UnregisterSignalHandler(action);
        private void RefreshStatusLoop() => ThreadCb();
        private void OnSignalChanged(object sender, SignalChangedEventArgs e) => HandleSignalChanged(sender, e);
        private void RefreshPosition() => RefreshPlatePositions();
        private void RefreshTaughtPositions() => RefreshPlatePositions();
        private void cmbArea_SelectionChanged(object sender, SelectionChangedEventArgs e) => ComboBox_SelectionChanged(sender, e);
        private void idArmComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) => IdArmComboBox_SelectionChanged(sender, e);

        #endregion

        /// <summary>The taught positions, read from and saved to _configFilePath.</summary>
        private List<PositionCoord> cok97VL9Xn = new List<PositionCoord>();

        /// <summary>The file of the taught positions: CalibrationConfig_(model).json.</summary>
        private string _configFilePath;

        /// <summary>The selected channel, from 1.</summary>
        private int q8ODvVn8Qe = 1;

        /// <summary>Set when the screen closes: the status loop ends.</summary>
        private bool UuT9gKqpZS;

        /// <summary>Set while a continuous jog is held.</summary>
        private bool isJogging;

        private bool isTesting;
        private bool isStart;
        private bool isOffsetMoved;
        private bool isCalibrating;
        private bool isTipTestRunning;
        private bool m_IsGripCircleRunning;
        private bool annDtPQyMH;

        private List<string> headList = new List<string>();
        private List<string> armIdList = new List<string>();
        private List<string> channelList = new List<string>();
        private List<string> tipTestTypeList = new List<string>();

        /// <summary>The marks of the two teaching areas (right, then left) that the device data shows.</summary>
        private List<UIElement> signalList = new List<UIElement>();

        /// <summary>The transport commands of the machine.</summary>
        private MethodAction m_TransportM = MethodAction.Instance;

        /// <summary>The axes of the loading mechanism and of the robot that carries the plates.</summary>
        private AxesComp PCR = AxesWith("X", "Y", "Z", "R");
        private AxesComp Robot = AxesWith("X", "Z", "GanriperAngle");

        /// <summary>Shown when a tip parameter list does not hold whole groups of four.</summary>
        private string Tag_Error = "Message " + nameof(Tag_Error);

        /// <summary>The tags of the step-jog and liquid buttons.</summary>
        private const string CleanDispenseZ = nameof(CleanDispenseZ);
        private const string AspirateSample = nameof(AspirateSample);
        private const string AspirateReagent = nameof(AspirateReagent);
        private const string CleanAspirateZ = nameof(CleanAspirateZ);
        private const string EmptyAspirateZ = nameof(EmptyAspirateZ);
        private const string EmptyDispenseZ = nameof(EmptyDispenseZ);

        /// <summary>The four calibration points shown in the rows, by their hidden names.</summary>
        private static readonly int[] PointNameIds = { 1678, 1684, 1690, 1696 };

        /// <summary>The distance between two neighbouring plates.</summary>
        private const float PlatePitch = 9f;

        #region Texts and messages

        /// <summary>A hidden text by its number; no file holds the table.</summary>
        private string DGBqYYs6S5e230bjijZ(int id)
        {
            return StringTable.Instance.Get(id);
        }

        /// <summary>The same hidden texts under the name .HomingLiquidCalibration looks them up by.</summary>
        private sealed class StringTable
        {
            public static readonly StringTable Instance = new StringTable();

            public string Get(int id) => "Message " + id;
        }

        private void thY0oxxt0Q8Tiaew63d(string message)
        {
            MessageBox_HX.ShowDialog(message, "提示", EMessageBoxButton_HX.OK);
        }

        private void WriteLog(string message)
        {
            System.Diagnostics.Trace.WriteLine(message, nameof(DeviceCalibrationNucleicAcid_2));
        }

        #endregion

        #region Handlers the view wires

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            closeEvent?.Invoke(this, EventArgs.Empty);
        }

        private void btnConnect_Click(object sender, RoutedEventArgs e)
        {
            HxResult result = MethodAction.Instance.Initialize();
            _isConnected = result.Result == ResultType.Pass;
            tbConnectStatus.Text = _isConnected ? DGBqYYs6S5e230bjijZ(2910) : DGBqYYs6S5e230bjijZ(2902);
        }

        private void chkDebugMode_Checked(object sender, RoutedEventArgs e)
        {
            _isDebugMode = true;
        }

        private void chkDebugMode_Unchecked(object sender, RoutedEventArgs e)
        {
            _isDebugMode = false;
        }

        private void btnSetGlobalSpeed_Click(object sender, RoutedEventArgs e) => ApplyGlobalSpeed(sender, e);

        private void channel_SelectionChanged(object sender, SelectionChangedEventArgs e) => OnChannelSelected(sender, e);

        /// <summary>The head is read when a job runs; a change needs nothing more.</summary>
        private void head_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void idBtnMethodTest_Click(object sender, RoutedEventArgs e) => brush_Click(sender, e);

        /// <summary>
        /// Moves the selected channel to the checked row's point: the row's X, Y and Z become the
        /// XYZ move's destination, the pipette stays where it is, and the XYZ move runs.
        /// </summary>
        private void idBtnMoveTo_Click(object sender, RoutedEventArgs e)
        {
            int row = Array.FindIndex(new[] { rbPos1, rbPos2, rbPos3, rbPos4 }, rb => rb.IsChecked == true);
            if (row < 0)
            {
                return;
            }
            tbXDestPos.Text = new[] { tbXMovePos1, tbXMovePos2, tbXMovePos3, tbXMovePos4 }[row].Text;
            tbYDestPos.Text = new[] { tbYMovePos1, tbYMovePos2, tbYMovePos3, tbYMovePos4 }[row].Text;
            tbZDestPos.Text = new[] { tbZMovePos1, tbZMovePos2, tbZMovePos3, tbZMovePos4 }[row].Text;
            tbDDestPos.Text = tbDCurPos.Text;
            Btn_LiquidCalibrate_Blood_Click(sender, e);
        }

        private void idBtnEdit_Click(object sender, RoutedEventArgs e) => btnAutoMove_Click(sender, e);

        private void idBtnTeach_Click(object sender, RoutedEventArgs e) => btnGetData_Click(sender, e);

        private void idBtnCheckAndApply_Click(object sender, RoutedEventArgs e) => btnAutoMove_Copy_Click(sender, e);

        /// <summary>Works out every other plate's points from the selected (taught) plate by the plate pitch, and saves.</summary>
        private void idBtnCalculate_Click(object sender, RoutedEventArgs e)
        {
            if (listviewPlate.SelectedIndex < 0)
            {
                thY0oxxt0Q8Tiaew63d(DGBqYYs6S5e230bjijZ(2230));
                return;
            }
            PositionCoord taught = cok97VL9Xn.FirstOrDefault(IsPositionOfSelectedPlate);
            bool ok = taught != null;
            for (int plateNo = 1; ok && plateNo <= plateCollection.Count; plateNo++)
            {
                PositionCoord target = cok97VL9Xn.FirstOrDefault(c => c.PlateType == plateCollection[plateNo - 1]);
                if (target != null && target != taught)
                {
                    float offset = (plateNo - (listviewPlate.SelectedIndex + 1)) * PlatePitch;
                    foreach (KeyValuePair<string, Point3D> point in taught.Points)
                    {
                        target.Points[point.Key] = new Point3D(point.Value.X + offset, point.Value.Y, point.Value.Z, point.Value.R);
                    }
                }
            }
            thY0oxxt0Q8Tiaew63d(ok && Save() ? DGBqYYs6S5e230bjijZ(2910) : DGBqYYs6S5e230bjijZ(2902));
        }

        private void JogButton_Click(object sender, RoutedEventArgs e) => Button_Click_BracketMove(sender, e);

        private void JogButton_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) => LocationUp_MouseDown(sender, e);

        private void JogButton_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) => LocationUp_MouseUp(sender, e);

        private void GrabJogButton_Click(object sender, RoutedEventArgs e) => BtnJogMove_Click(sender, e);

        /// <summary>The gripper axes jog in steps only: a press or a release does nothing of itself.</summary>
        private void GrabJogButton_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        private void GrabJogButton_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        /// <summary>Dispenses all the liquid of the selected channel's tip.</summary>
        private void idBtnTipEmpty_Click(object sender, RoutedEventArgs e)
        {
            if (channel.SelectedIndex < 0)
            {
                thY0oxxt0Q8Tiaew63d(DGBqYYs6S5e230bjijZ(3714));
                return;
            }
            AxisSet axisSet = (AxisSet)YFD9Q36vou.GetAxisSet(head.SelectedIndex + 1);
            string tipName = ((string[])vbvHitxvfwJmFCjLIxd(axisSet))[channel.SelectedIndex];
            AlarmCodeType alarmCode = default(AlarmCodeType);
            bool ok = gFt9smQaQn.Dispense(ref alarmCode, tipName, GetLiquidVolume(GetTipLiquid((HXTip)GetTip(gFt9smQaQn, tipName))), 0f, false);
            thY0oxxt0Q8Tiaew63d(ok ? DGBqYYs6S5e230bjijZ(2910) : DGBqYYs6S5e230bjijZ(2902));
        }

        /// <summary>Drops the tip of the selected channel.</summary>
        private void idBtnDropDiti_Click(object sender, RoutedEventArgs e)
        {
            if (channel.SelectedIndex < 0)
            {
                thY0oxxt0Q8Tiaew63d(DGBqYYs6S5e230bjijZ(3714));
                return;
            }
            AxisSet axisSet = (AxisSet)YFD9Q36vou.GetAxisSet(head.SelectedIndex + 1);
            bool ok = gFt9smQaQn.UnloadTip(((string[])vbvHitxvfwJmFCjLIxd(axisSet))[channel.SelectedIndex]);
            thY0oxxt0Q8Tiaew63d(ok ? DGBqYYs6S5e230bjijZ(2910) : DGBqYYs6S5e230bjijZ(2902));
        }

        private void idBtnXYZMove_Click(object sender, RoutedEventArgs e) => Btn_LiquidCalibrate_Blood_Click(sender, e);

        private void idBtnXYZStop_Click(object sender, RoutedEventArgs e) => StopFixedAxes(sender, e);

        private void idBtnXYZHome_Click(object sender, RoutedEventArgs e) => XYZHome();

        private void idBtnTest_Click(object sender, RoutedEventArgs e) => btnTest_Click(sender, e);

        private void idBtnTestTips_Click(object sender, RoutedEventArgs e) => RunLoadTipsTest();

        private void idBtnCheckTip_Click(object sender, RoutedEventArgs e) => TipsAxis_Click(sender, e);

        private void idBtnGrabMove_Click(object sender, RoutedEventArgs e) => LtbxTest_Click(sender, e);

        private void idBtnGrabPause_Click(object sender, RoutedEventArgs e)
        {
            PauseAxes(Rrl9HMbCNQ, Rrl9HMbCNQ.Axes.Select(a => a.Name).ToArray());
        }

        private void idBtnGrabStop_Click(object sender, RoutedEventArgs e)
        {
            Rrl9HMbCNQ.StopMove(Rrl9HMbCNQ.Axes.Select(a => a.Name).ToArray());
        }

        private void idBtnTest_Home_Click(object sender, RoutedEventArgs e) => BusReturnHome(sender, e);

        /// <summary>Sets the speed of the bus axis that the bus tests move to the global speed.</summary>
        private void idBtnTest_SetSpeed_Click(object sender, RoutedEventArgs e)
        {
            motorDriverBus.DriverSetMaxSpeed(true, motorDriverBus.AxisCollect[1], (int)MethodAction.Instance.GlobalSpeed);
        }

        private void idBtnTest_Move_Click(object sender, RoutedEventArgs e) => BusMoveAbs(sender, e);

        private void idBtnTest_Stop_Click(object sender, RoutedEventArgs e)
        {
            motorDriverBus.StopMove(motorDriverBus.AxisCollect[1]);
        }

        private async void idBtnTestGripper_Click(object sender, RoutedEventArgs e) => await Gripcircle();

        private void idBtnRepeatMove_Click(object sender, RoutedEventArgs e) => BtnTestAll_Click(sender, e);

        private void idBtnTestChoice_Click(object sender, RoutedEventArgs e) => CalibratePipetteLoad(sender, e);

        private void idBtnTestLiqDet_Click(object sender, RoutedEventArgs e) => TestLiquidDetection(sender, e);

        private void idBtnTestTip_Click(object sender, RoutedEventArgs e) => CheckTipMounted(sender, e);

        private void idBtnTestGrabRotateHome_Click(object sender, RoutedEventArgs e) => BusLimitedHome(sender, e);

        private void idBtnTestGrabRotateMove_Click(object sender, RoutedEventArgs e) => BusStepForward(sender, e);

        private void idBtnTestGrabGripMove_Click(object sender, RoutedEventArgs e) => GrabMove_Click(sender, e);

        /// <summary>Stops every axis of the head, the tips and the gripper.</summary>
        private void StopAllAxes(object sender, RoutedEventArgs e)
        {
            YFD9Q36vou?.StopMove(YFD9Q36vou.Axes.Select(a => a.Name).ToArray());
            gFt9smQaQn?.StopMoveZ(gFt9smQaQn.Axes.Select(a => a.Name).ToArray());
            Rrl9HMbCNQ?.StopMove(Rrl9HMbCNQ.Axes.Select(a => a.Name).ToArray());
        }

        /// <summary>The status loop ends with the program.</summary>
        private void Dispatcher_ShutdownStarted(object sender, EventArgs e)
        {
            UuT9gKqpZS = true;
        }

        /// <summary>The host window's closing runs the screen's closing handler.</summary>
        private void HookWindowClosing()
        {
            Window window = Window.GetWindow(this);
            if (window != null)
            {
                window.Closing -= Window_Closing;
                window.Closing += Window_Closing;
            }
        }

        #endregion

        #region Status display

        /// <summary>Shows the positions and moving states that the status loop gathered.</summary>
        private void ShowAxisStatus()
        {
            tbXCurPos.Text = AxisPosX.ToString();
            tbYCurPos.Text = (head.SelectedIndex == 1 ? AxisPosY2 : AxisPosY1).ToString();
            // The channels are the heads' shared tips: the Z box shows the chosen channel's Z, which Teach stores.
            tbZCurPos.Text = AxisPosZ1.ToString();
            tbDCurPos.Text = (head.SelectedIndex == 1 ? AxisPosS2 : AxisPosS1).ToString();
            tbXMoveStatus.Text = AxisIsMoveX.ToString();
            tbYMoveStatus.Text = (head.SelectedIndex == 1 ? AxisIsMoveY2 : AxisIsMoveY1).ToString();
            tbZMoveStatus.Text = AxisIsMoveZ1.ToString();
            tbDMoveStatus.Text = (head.SelectedIndex == 1 ? AxisIsMoveS2 : AxisIsMoveS1).ToString();
            tbGrabYCurPos.Text = AxisPosGrabFB.ToString();
            tbGrabZCurPos.Text = AxisPosGrabUD.ToString();
            tbGrabRCurPos.Text = AxisPosGrabRotate.ToString();
            tbGrabCurPos.Text = AxisPosGrab.ToString();
            tbGrabYMoveStatus.Text = AxisIsMoveGrabFB.ToString();
            tbGrabZMoveStatus.Text = AxisIsMoveGrabUD.ToString();
            tbGrabRMoveStatus.Text = AxisIsMoveGrabRotate.ToString();
            tbGrabMoveStatus.Text = AxisIsMoveGrab.ToString();
        }

        private void MTt9G6TWrI(object sender, object e)
        {
            ShowAxisStatus();
        }

        #endregion

        #region Taught positions

        /// <summary>
        /// Reads the taught positions; without the file every plate of the list starts with one
        /// entry (of the first arm, its labware named as the plate) holding every point the teach
        /// jobs read at zero, and the file is written.
        /// </summary>
        private void LoadPositionConfig()
        {
            if (File.Exists(_configFilePath))
            {
                cok97VL9Xn = JsonConvert.DeserializeObject<List<PositionCoord>>(File.ReadAllText(_configFilePath)) ?? new List<PositionCoord>();
                return;
            }

            cok97VL9Xn = new List<PositionCoord>();
            foreach (string plate in plateCollection)
            {
                var coord = new PositionCoord { ID = cok97VL9Xn.Count, ArmId = 1, Name = plate, LabwareName = plate, PlateType = plate };
                foreach (string key in PointNameIds.Select(DGBqYYs6S5e230bjijZ)
                    .Concat(new[] { "D_Safe", "D_P", "D_R", "D1_Sx_M" })
                    .Concat(Enum.GetNames(typeof(CalibrationPostion))))
                {
                    coord.Points[key] = new Point3D(0f, 0f, 0f, 0f);
                }
                cok97VL9Xn.Add(coord);
            }
            Save();
        }

        /// <summary>The positions taught for the selected arm.</summary>
        private bool IsPositionOfSelectedArm(PositionCoord coord)
        {
            return coord.ArmId == idArmComboBox.SelectedIndex + 1;
        }

        /// <summary>The positions taught for the selected plate.</summary>
        private bool IsPositionOfSelectedPlate(PositionCoord coord)
        {
            return coord.PlateType == (string)listviewPlate.SelectedItem;
        }

        /// <summary>Saves the edited points; the rows keep what was entered. A failed save is reported.</summary>
        private void ApplySelectedPoint()
        {
            if (!Save())
                thY0oxxt0Q8Tiaew63d("保存失败");
        }

        /// <summary>After teaching: the taught points are saved; the rows keep what was taught. A failed save is reported.</summary>
        private void nlLLMnbMfX() => ApplySelectedPoint();

        /// <summary>
        /// Whether every entry of the plate numbered plateNo (from 1) has a taught (not zero)
        /// point; a plate that has is applied (saved).
        /// </summary>
        private bool PitchCheckAndApply(int plateNo)
        {
            if (plateNo < 1 || plateNo > plateCollection.Count)
            {
                return false;
            }
            List<PositionCoord> plate = cok97VL9Xn.FindAll(c => c.PlateType == plateCollection[plateNo - 1]);
            return plate.Count > 0 && plate.All(c => c.Points.Values.Any(pt => pt.X != 0f || pt.Y != 0f || pt.Z != 0f)) && Save();
        }

        #endregion

        #region Driver helpers

        /// <summary>The tip names of a head.</summary>
        private object vbvHitxvfwJmFCjLIxd(AxisSet axisSet)
        {
            return axisSet.Tips;
        }

        /// <summary>The channel axis names of a head.</summary>
        private object GetChannelAxisNames(AxisSet axisSet)
        {
            return axisSet.AxisNames;
        }

        /// <summary>The head's gantry axes (X, Y); and, below, its channel axes.</summary>
        private static object GetGantryAxes(AxisSet axisSet)
        {
            return new[] { axisSet.X, axisSet.Y };
        }

        private static object GetChannelAxes(AxisSet axisSet)
        {
            return axisSet.AxisNames;
        }

        private static string GetOriginalLimitSensor(AxisSet axisSet) => axisSet.OriginalLimitSensor;

        private static string GetFinalLimitSensor(AxisSet axisSet) => axisSet.FinalLimitSensor;

        private static bool PauseAxes(AxesComp comp, object names)
        {
            return comp.PauseMove((string[])names);
        }

        private static bool ContinueAxes(AxesComp comp, object names)
        {
            return comp.ContinueMove((string[])names);
        }

        private static bool SearchToLimit(AxesComp comp, string originalSensor, string finalSensor, float originalPosition, float finalPosition, int speed, bool wait)
        {
            return comp.SearchToLimitSyncSafe(originalSensor, finalSensor, originalPosition, finalPosition, speed, wait);
        }

        private static void SetAlarmCodeSearch(MethodAction action, bool on)
        {
            action.AlarmCodeSearch(on);
        }

        private static void SetGlobalSpeed(MethodAction action, float speed)
        {
            action.SetGlobalSpeed(speed);
        }

        /// <summary>Lets go of the machine's signals.</summary>
        private void UnregisterSignalHandler(MethodAction action)
        {
            action.UnRegisteSignalUpdateHandler(OnSignalChanged);
        }

        /// <summary>Runs the tip's axis to its start and back; true when it got there.</summary>
        private static bool RunTipAxisToStart(TipsComp tips, object tipName)
        {
            return tips.RunToCoordAxis(tips.GetAxis((string)tipName), 0f, true).Result == ResultType.Pass;
        }

        private void SetAxisZero(string axisName)
        {
            motorDriverBus.SetPointDefine(axisName, 0f);
        }

        private static int OneStepForwardAxis(HCMotorDriverBus bus, HXAxis axis, int speed) => bus.OneStepForwardAxis(axis, speed);

        private static int MoveAbsAxis(HCMotorDriverBus bus, HXAxis axis, float position) => bus.MoveAbsAxis(axis, position);

        private static int MoveLimitedHome(HCMotorDriverBus bus, HXAxis axis, float position, int speed) => bus.MoveLimitedHome(axis, position, speed);

        private static int ReturnHome(HCMotorDriverBus bus, HXAxis axis) => bus.ReturnHome(axis);

        /// <summary>Sets a band axis's present place as its zero, when the liquid detection runs.</summary>
        private sealed class SetAxisZeroAction
        {
            public DeviceCalibrationNucleicAcid_2 Owner;
            public string AxisName;

            public object Run()
            {
                return Owner.motorDriverBus.SetPointDefine(AxisName, 0f);
            }
        }

        private static object GetTipsAxis(TipsComp tips, object axisName) => tips.GetAxis((string)axisName);

        private static object GetAxesAxis(AxesComp axes, string axisName) => axes.GetAxis(axisName);

        private static object GetGripperAxis(GrippersComp grippers, string axisName) => grippers.GetAxis(axisName);

        /// <summary>The tip of that name (Tip1 to Tip8): the channel of its number.</summary>
        private static object GetTip(TipsComp tips, object tipName)
        {
            int channelNo = int.Parse(((string)tipName).Substring("Tip".Length));
            return tips.TipsAll[channelNo - 1];
        }

        private static float GetCurrentPosition(HXAxis axis) => axis.CurPos;

        private static float GetMinPosition(HXAxis axis) => axis.MinPosition;

        private static float GetMaxPosition(HXAxis axis) => axis.MaxPosition;

        private static bool IsXAxisInverted(MethodAction action) => action.IsXReverse;

        private static bool IsYAxisInverted(MethodAction action) => action.IsYReverse;

        /// <summary>The liquid in the tip: the volume its channel (Tip1 to Tip8) holds.</summary>
        private object GetTipLiquid(HXTip tip) => gFt9smQaQn.Volume("Tip" + (gFt9smQaQn.TipsAll.IndexOf(tip) + 1));

        private static float GetLiquidVolume(object liquid) => (float)liquid;

        private static float GetTipCapacity(HXTip tip) => tip.Pump.MaxVolume;

        private static bool GripperHome(GrippersComp grippers, string gripper, int timeout)
        {
            return grippers.GripperHomeAndWait(gripper, 0f, 100, true, timeout);
        }

        private static bool GripperMoveTo(GrippersComp grippers, string gripper, float position, int speed, float force, int timeout)
        {
            return grippers.Grip(gripper, position, speed, force, timeout);
        }

        private bool GrabRMoveSAbsoluteMove(float position) => YFD9Q36vou.MoveTo(AxisType.Axis_GrabR.ToString(), position, 100, true);

        private bool GrabZSAbsoluteMove(float position) => YFD9Q36vou.MoveTo(AxisType.Axis_GrabZ.ToString(), position, 100, true);

        private bool GantryYDisAbsoluteMove(float position) => YFD9Q36vou.MoveTo(AxisType.Axis_GrabY.ToString(), position, 100, true);

        private bool GripperSAbsoluteMove(float position) => YFD9Q36vou.MoveTo(AxisType.Axis_Gripper.ToString(), position, 100, true);

        /// <summary>
        /// Brings the channel to X, Y, then down to Z (its Z axis on the tips, as the Z jog moves it),
        /// and moves the head's pipette axis to D; true when every move got there.
        /// </summary>
        private bool LiquidCalibrate_Blood(AxisSet axisSet, int channelIndex, float x, float y, float z, float d)
        {
            return YFD9Q36vou.MoveToXY(axisSet.X, axisSet.Y, x, y, 100, true)
                && gFt9smQaQn.MoveAbsZ(axisSet.AxisNames[channelIndex], z, 100)
                && YFD9Q36vou.MoveAbsSingleSync(axisSet.P, d, 100, true, 60);
        }

        private HxResult MoveXYZHome()
        {
            return MethodAction.Instance.Home(new HomeMParam());
        }

        #endregion

        #region Loading mechanism moves

        /// <summary>A simulated axes component that has the axes named.</summary>
        private static AxesComp AxesWith(params string[] axisNames)
        {
            var comp = new AxesComp();
            foreach (string axisName in axisNames)
            {
                comp.AxisSafeFind(axisName);
            }
            return comp;
        }

        private HXAxis GetAxis(string axisName) => PCR.GetAxis(axisName);

        private bool MoveArmToSafeZ(AxisSet axisSet) => PCR.MoveAxisAbsolute(axisSet.ZAxisName, 0f, 100, true, 60);

        private bool MoveArmToSafeXY(AxisSet axisSet) => PCR.MoveToXY(axisSet.X, axisSet.Y, 0f, 0f, 100, true);

        private bool MoveArmToSafeHeight(AxisSet axisSet) => PCR.MoveAxisAbsolute(axisSet.ZAxisName, 0f, 100, true, 60);

        private bool MoveArmToX(AxisSet axisSet, float position) => PCR.MoveAxisAbsolute(axisSet.X, position, 100, true, 60);

        private bool MoveTipToPressPosition(AxisSet axisSet) => PCR.MoveAxisAbsolute(axisSet.ZAxisName, PCR.GetAxis(axisSet.ZAxisName).SafePos, 100, true, 60);

        private bool MoveToInitPosition(AxisSet axisSet) => PCR.MoveAbsSingleSync(axisSet.ToAxisNameArray(), new float[axisSet.ToAxisNameArray().Length], 100, true, 60);

        private bool MoveArmState(AxisSet axisSet) => PCR.MoveAxisAbsolute(axisSet.RAxisName, 0f, 100, true, 60);

        private bool MoveChannel(AxisSet axisSet, string axisName) => PCR.MoveAxisAbsolute(axisName, 0f, 100, true, 60);

        private bool MoveToSafePosition() => Robot.MoveAbsSingleSync(Robot.Axes.Select(a => a.Name).ToArray(), new float[Robot.Axes.Count], 100, true, 60);

        #endregion

        #region Step jogs

        /// <summary>A step jog that runs off the UI thread: one axis to its target.</summary>
        private abstract class JogTask
        {
            public DeviceCalibrationNucleicAcid_2 Owner;
            public AxisSet AxisSet;
            public float TargetPosition;
            public int ChannelIndex;

            public abstract bool Run();
        }

        /// <summary>The channel's Z axis of the tips goes down, or up, to the target.</summary>
        private class ZJogDownTask : JogTask
        {
            public override bool Run() => Owner.gFt9smQaQn.MoveAbsZ(((string[])Owner.GetChannelAxisNames(AxisSet))[ChannelIndex], TargetPosition, 100);
        }

        private class ZJogUpTask : ZJogDownTask
        {
        }

        /// <summary>The tips' Y axis goes forward, or back, to the target.</summary>
        private class YJogForwardTask : JogTask
        {
            public override bool Run() => Owner.gFt9smQaQn.MoveAbsSingleSync(AxisType.Y.ToString(), TargetPosition, 100f);
        }

        private class YJogBackwardTask : YJogForwardTask
        {
        }

        /// <summary>The X axis goes forward, or back, to the target.</summary>
        private class XJogForwardTask : JogTask
        {
            public override bool Run() => Owner.YFD9Q36vou.MoveTo(AxisType.X.ToString(), TargetPosition, 100, true);
        }

        private class XJogBackwardTask : XJogForwardTask
        {
        }

        #endregion
    }
}
