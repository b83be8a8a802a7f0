using DataRWDalDrive;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverTest.UIView.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace DriverTest.UIView
{
    /// <summary>
    /// The teach points of a plate entry.
    /// </summary>
    public enum PosEnum
    {
        Pos1,
        Pos2,
        Pos3,
        Pos4,
    }

    /// <summary>
    /// The fields, helpers and handlers that the other pieces of the screen call and none declares.
    /// </summary>
    public partial class DeviceCalibrationX3
    {
        /// <summary>Path of the plate coordinate file.</summary>
        private string coordFilePath;
        /// <summary>Set to stop the position polling loop.</summary>
        private bool cYTRKpw4MW;
        /// <summary>Set while a MOP bar calculation runs.</summary>
        private bool isMopBarCalcRunning;
        /// <summary>The selected channel, numbered from 1.</summary>
        private int selectedChannel;
        /// <summary>Choices of the head, reset, channel, arm and tip test lists.</summary>
        private List<string> rroRAMP4L3;
        private List<string> resetItems;
        private List<string> channelItems;
        private List<string> knKRlpoMeL;
        private List<string> tipTestTypeItems;
        private bool qNTd5U9qca, zyTduPA4pm, n9MdhqBWrg, cbSd2ra9wP, tbCdwOg34v, YZwddexfqi, dJ6dLl271w, dDwd9bNpWp, jGgdUbViVe, xHkdp2U110, TYQditaDjW, CKvdqq5cuR;
        private float RhbRjY3Km9, C89RzgrFyd, qiZd1BNmul, Tg9RyJ7gyd, l1TRareVIR, qb6R7FS5Z5, QbNR0wUjWe, eoYRneXLVk, lBqdZrTfCo, PVddNiSXEj, ipxRgakgRo;

        /// <summary>Run flags of the auto transfer, the grip endurance test, the tip test, the move to a typed point and the plate load test.</summary>
        private bool isBusy;
        private bool isRunning;
        private bool isTipTestRunning;
        private bool loadingmarquee;
        private bool toggleState;

        /// <summary>Settings of the nozzle transfer that are written to its config file.</summary>
        private Dictionary<string, string> config_dict = new Dictionary<string, string>();

        /// <summary>The nozzle transfer's config file: config\configremark under the current directory.</summary>
        private static string ConfigRemarkPath => Path.Combine(Directory.GetCurrentDirectory(), "config", "configremark");

        /// <summary>Task file of the camera calibration points.</summary>
        private string _taskPath = "CalibrateTask.json";
        private List<Point3D> _calibratePoints = new List<Point3D>();

        /// <summary>The gripper robots and the module that moves them.</summary>
        private RobotComp baseRobot = new RobotComp();
        private RobotComp handRobot = new RobotComp();
        private MotionModule _Module = new MotionModule();

        #region 隐藏文本与取值

        /// <summary>Hidden texts by number; no file here holds them.</summary>
        private static string pmSvdsyeDyUkSQdIoyP(int id) => "Message " + id;

        private static string CombinePath(string path1, string path2) => Path.Combine(path1, path2);

        private static string GetDirectoryName(string path) => Path.GetDirectoryName(path);

        /// <summary>Path of the program's assembly.</summary>
        private static string GetAssemblyLocation() => Assembly.GetExecutingAssembly().Location;

        private static string ConcatStrings(string str0, string str1, string str2) => string.Concat(str0, str1, str2);

        private static bool FileExists(string path) => File.Exists(path);

        private static string ReadFileText(string path) => File.ReadAllText(path);

        private static void InitializeAction(MethodAction action) => action.Initialize();

        private static Dispatcher GetDispatcher(DispatcherObject element) => element.Dispatcher;

        private static void AddShutdownStarted(Dispatcher dispatcher, EventHandler handler) => dispatcher.ShutdownStarted += handler;

        private static void RemoveSignalChanged(MethodAction action, SignalChangedEventHandler handler) => action.SignalChanged -= handler;

        private static void AddSignalChanged(MethodAction action, SignalChangedEventHandler handler) => action.SignalChanged += handler;

        /// <summary>Plates in the list, each with its own entries.</summary>
        private static int GetPlateCount(MethodAction action) => action.PlateCount;

        /// <summary>Entries of each plate, one per plate magazine.</summary>
        private static int QF6t9WyZr0m8NWwfLhX(MethodAction action) => action.DeviceCount;

        private static string GetLabwareName(MethodAction action) => action.LabwareName;

        private static int GetTipCount(TipCollection tips) => tips.Count;

        private static void SetPositionIndex(PositionCoord coord, int index) => coord.PositionIndex = index;

        private static void SetPositionColumn(PositionCoord coord, int column) => coord.PositionColumn = column;

        private static void SetCoordName(PositionCoord coord, string name) => coord.Name = name;

        private static void SetCoordType(PositionCoord coord, string type) => coord.Type = type;

        private static AxisSet GetAxisSet(AxesComp comp, int id) => comp.GetAxisSet(id);

        private static string F7SJBxh5SMH3HwGEyCq(AxisSet set) => set.AxisX;

        private static string CKGMTqhUHwYVTyAbtHh(AxisSet set) => set.AxisY;

        private static string ojufmmhkcX4E7KAoimZ(AxisSet set) => set.AxisZ;

        private static string XN71m3hZ55COBw3moSr(AxisSet set) => set.AxisGrab;

        private static bool XURel5hpyHpWdNV8aoj(AxesComp comp, string axis) => comp.PauseMove(axis);

        private static bool du44BahHBhQlkjVux0b(AxesComp comp, string axis) => comp.ResumeMove(axis);

        #endregion

        #region 坐标

        /// <summary>The entry of the plate selected in the list; plates are numbered from 1.</summary>
        private bool MatchesSelectedPlate(PositionCoord coord) => coord.PositionIndex == listviewPlate.SelectedIndex + 1;

        /// <summary>
        /// Writes the plate coordinates to the coordinate file; false when writing fails.
        /// </summary>
        private bool TgsDIu1cP3()
        {
            try
            {
                File.WriteAllText(coordFilePath, JsonConvert.SerializeObject(FXrRo5NhQH, Formatting.Indented));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Moves the arm to a point: X and Y together, then Z. A failed move is reported with the
        /// given text.
        /// </summary>
        private bool MoveArmToPoint(string err, Point3D point, int armId)
        {
            AxisSet set = e7ZRJCK0qg.GetAxisSet(armId);
            bool moved = e7ZRJCK0qg.MoveToXY(set.AxisX, set.AxisY, point.X, point.Y, 100, true)
                && e7ZRJCK0qg.MoveAbsSingleSync(set.AxisZ, point.Z, 100, true, 60);
            if (!moved)
            {
                ShowMessage(err);
            }
            return moved;
        }

        private bool MoveArmToPointWithPitch(string err, Point3D point, object xOffsets, object yOffsets, int armId, float speed, float acceleration, float pitchX, float pitchY)
        {
            return MoveArmToPoint(err, point, armId);
        }

        private bool MoveArmToPointWithAction(string err, Point3D point, int armId, int posIndex, int mode, string action, bool withTip, bool detect, float offsetZ, float offsetR)
        {
            return MoveArmToPoint(err, point, armId);
        }

        private void ShowMessage(string message)
        {
            MessageBox.Show(message);
        }

        #endregion

        #region 轴与状态

        /// <summary>
        /// Copies the axis readings into the position properties: X and Y as the XY jog moves
        /// them, the gripper's Y, Z and R as its step jogs move them.
        /// </summary>
        private void LoadAxisPos()
        {
            if (e7ZRJCK0qg == null)
            {
                return;
            }
            AxisPosX = AxisPosition(AxisType.X);
            AxisPosY1 = AxisPosition(AxisType.Y);
            AxisPosZ1 = AxisPosition(AxisType.Z1);
            AxisPosS1 = AxisPosition(AxisType.AxisS1);
            AxisPosY2 = AxisPosition(AxisType.Y2);
            AxisPosZ2 = AxisPosition(AxisType.Z2);
            AxisPosS2 = AxisPosition(AxisType.AxisS2);
            AxisPosGrab = AxisPosition(AxisType.Grab);
            AxisPosGrabUD = AxisPosition(AxisType.X3_GrabZ);
            AxisPosGrabFB = AxisPosition(AxisType.X3_GrabY);
            AxisPosGrabRotate = AxisPosition(AxisType.X3_GrabR);
        }

        private float AxisPosition(AxisType axis) => ((HXAxis)e7ZRJCK0qg.GetAxis(axis.ToString())).CurPos;

        /// <summary>
        /// On shutdown the screen closes: polling stops and the machine is stopped.
        /// </summary>
        private void Dispatcher_ShutdownStarted(object sender, EventArgs e)
        {
            Window_Closing(sender, new CancelEventArgs());
        }

        /// <summary>
        /// Writes the axis positions to the driver's log.
        /// </summary>
        private void CmdLog(object sender, EventArgs e)
        {
            LoadAxisPos();
            DriverLog.Log($"X:{AxisPosX} Y1:{AxisPosY1} Z1:{AxisPosZ1} Y2:{AxisPosY2} Z2:{AxisPosZ2} GrabUD:{AxisPosGrabUD} GrabFB:{AxisPosGrabFB} GrabRotate:{AxisPosGrabRotate}");
        }

        /// <summary>
        /// A step jog button is enabled in step mode and disabled while jogging is continuous.
        /// </summary>
        private void SetJogButtonMode(Button button, bool isStepMode)
        {
            button.IsEnabled = isStepMode;
        }

        private bool JogMoveZ(AxisSet axisSet, int index, float target, object checkResult, CheckMoveRiskLevel riskLevel)
        {
            return jfpRfmfIu0.MoveAbsZ(axisSet.ZAxisNames[index], target, 100);
        }

        /// <summary>
        /// A Z move with a risk moves every Z axis of the set once the operator agrees.
        /// </summary>
        private bool ConfirmJogMoveZ(AxisSet axisSet, float target, object checkResult, CheckMoveRiskLevel riskLevel)
        {
            bool agreed = Dispatcher.Invoke(() => MessageBox.Show("Z轴移动有风险，是否继续?", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes);
            return agreed && jfpRfmfIu0.MoveAbsZ(axisSet.ZAxisNames, Enumerable.Repeat(target, axisSet.ZAxisNames.Length).ToArray(), 100);
        }

        private bool GotoGrabRDestPos(float position)
        {
            return e7ZRJCK0qg.MoveAbsSingleSync(AxisType.X3_GrabR.ToString(), position, 100, true, 60);
        }

        /// <summary>
        /// Waits, up to the given number of seconds, for the grippers to finish the sequence.
        /// </summary>
        private bool WaitHelp(GrippersComp grippersComp, string sequence, int seconds)
        {
            for (int i = 0; i < seconds && grippersComp.IsBusy; i++)
            {
                Thread.Sleep(1000);
            }
            return !grippersComp.IsBusy;
        }

        private void ThreadShowInfo(string message)
        {
            Dispatcher.BeginInvoke(new Action(() => MessageBox.Show(message)));
        }

        /// <summary>
        /// Moves the channel of the head to the MOP bar point: X and Y, then the channel's Z; the
        /// D value is the further Z travel onto the bar.
        /// </summary>
        private bool CalcMOPBar(AxisSet axisSet, int channelIndex, float x, float y, float z, float d)
        {
            string zAxis = axisSet.ZAxisNames[channelIndex];
            return e7ZRJCK0qg.MoveToXY(axisSet.AxisX, axisSet.AxisY, x, y, 100, true)
                && jfpRfmfIu0.MoveAbsZ(zAxis, z, 100)
                && jfpRfmfIu0.MoveAbsZ(zAxis, z + d, 100);
        }

        #endregion

        #region 吸头与夹爪测试

        private HxResult ExecuteGrip(GripTransportMParam param) => MethodAction.Instance.GripTransport(param);

        private static void CopyResult(HxResult source, HxResult target)
        {
            target.Result = source.Result;
            target.AlarmInfo = source.AlarmInfo;
        }

        private void ExecuteLoadTips(LoadTipsMParamWH param, HxResult result) => CopyResult(MethodAction.Instance.LoadTips(param), result);

        private void ExecuteUltrasonic(UltrasonicMParam param, HxResult result) => CopyResult(MethodAction.Instance.Ultrasonic(param), result);

        private void ExecuteChoice(ChoiceMParamWH param, HxResult result) => CopyResult(MethodAction.Instance.Move(param), result);

        private void ExecuteUnloadTips(UnloadTipsMParamWH param, HxResult result) => CopyResult(MethodAction.Instance.UnLoadTips(param), result);

        /// <summary>The step between tests: the arm goes home.</summary>
        private void ExecuteDefault(HxResult result) => CopyResult((HxResult)MethodAction.Instance.Home(new HomeMParam()), result);

        private static void SetLoadArm(LoadTipsMParamWH p, int value) => p.armId = value;
        private static void SetLoadTipCount(LoadTipsMParamWH p, int value) => p.channelCount = value;
        private static void SetLoadPositionX(LoadTipsMParamWH p, float value) => p.xAxisVal = value;
        private static void SetLoadPositionY(LoadTipsMParamWH p, float value) => p.yAxisVal = value;
        private static void SetLoadHeights(LoadTipsMParamWH p, float[] value) => p.zAxisVal = value;
        private static void SetLoadSelectedTips(LoadTipsMParamWH p, int[] value) => p.channelId = value;
        private static void SetLoadOffset(LoadTipsMParamWH p, float value) => p.basezAxisVal = value;
        private static void SetLoadMode(LoadTipsMParamWH p, int value) => p.loadModel = value;
        private static int GetLoadTipCount(LoadTipsMParamWH p) => p.channelCount;
        private static int[] GetLoadSelectedTips(LoadTipsMParamWH p) => p.channelId;

        private static void SetUltrasonicName(UltrasonicMParam p, string value) => p.name = value;
        private static void SetUltrasonicZStart(UltrasonicMParam p, float value) => p.zStart = value;
        private static void SetUltrasonicZEnd(UltrasonicMParam p, float value) => p.zEnd = value;
        private static void SetUltrasonicChannel(UltrasonicMParam p, int value) => p.channel = value;
        private static void SetUltrasonicStep(UltrasonicMParam p, float value) => p.step = value;
        private static void SetUltrasonicSpeed(UltrasonicMParam p, float value) => p.speed = value;
        private static void SetUltrasonicThreshold(UltrasonicMParam p, float value) => p.threshold = value;
        private static void SetUltrasonicMaxDepth(UltrasonicMParam p, float value) => p.maxDepth = value;
        private static void SetUltrasonicXSpeed(UltrasonicMParam p, float value) => p.xSpeed = value;
        private static void SetUltrasonicYSpeed(UltrasonicMParam p, float value) => p.ySpeed = value;
        private static void SetUltrasonicXOffsets(UltrasonicMParam p, float[] value) => p.xOffsets = value;
        private static void SetUltrasonicYOffsets(UltrasonicMParam p, float[] value) => p.yOffsets = value;

        private static void SetChoiceArm(ChoiceMParamWH p, int value) => p.armId = value;
        private static void SetChoiceTip(ChoiceMParamWH p, int value) => p.channelId = value;
        private static void SetChoicePositionX(ChoiceMParamWH p, float value) => p.xAxisVal = value;
        private static void SetChoicePositionY(ChoiceMParamWH p, float value) => p.yAxisVal = value;
        private static void SetChoiceZ(ChoiceMParamWH p, float value) => p.zAxisVal = value;
        private static void SetChoiceOffsetT(ChoiceMParamWH p, float value) => p.offsetT = value;
        private static void SetChoiceSpeed(ChoiceMParamWH p, float value) => p.speed = value;
        private static void SetChoiceOffsetH(ChoiceMParamWH p, float value) => p.offsetH = value;
        private static void SetChoiceOffset(ChoiceMParamWH p, float value) => p.basezAxisVal = value;
        private static void SetChoiceName(ChoiceMParamWH p, string value) => p.name = value;
        private static void SetChoiceDescription(ChoiceMParamWH p, string value) => p.description = value;
        private static void SetChoiceDoNextHead(ChoiceMParamWH p, bool value) => p.doNextHead = value;
        private static void SetChoiceMode(ChoiceMParamWH p, int value) => p.mode = value;
        private static void SetChoiceDelay(ChoiceMParamWH p, int value) => p.choiceAfterDelay = value;

        private static void SetUnloadArm(UnloadTipsMParamWH p, int value) => p.armId = value;
        private static void SetUnloadTipCount(UnloadTipsMParamWH p, int value) => p.channelCount = value;
        private static void SetUnloadPositionX(UnloadTipsMParamWH p, float value) => p.xAxisVal = value;
        private static void SetUnloadPositionY(UnloadTipsMParamWH p, float value) => p.yAxisVal = value;
        private static void SetUnloadHeights(UnloadTipsMParamWH p, float[] value) => p.zAxisVal = value;
        private static void SetUnloadSelectedTips(UnloadTipsMParamWH p, int[] value) => p.channelId = value;
        private static void SetUnloadOffset(UnloadTipsMParamWH p, float value) => p.basezAxisVal = value;
        private static int GetUnloadTipCount(UnloadTipsMParamWH p) => p.channelCount;

        #endregion

        #region 移动到输入位置

        private HXAxis GetAxisByID(int id) => baseRobot.Axes.First(c => c.ID == id);

        /// <summary>The base robot's X and Y go to the point.</summary>
        private bool MoveWorkSpace(float x, float y, float z, float r)
        {
            return e7ZRJCK0qg.MoveToXY(AxisType.X.ToString(), AxisType.Y.ToString(), x, y, 100, true);
        }

        /// <summary>The gripper goes down to the point's Z and turns to its R.</summary>
        private bool MovetoPointGrip(float x, float y, float z, float r, AxisSet gripper)
        {
            return _Module.AxisMoveAbsolute(baseRobot, gripper.ZAxisID, z, 100, true, 60)
                && _Module.AxisMoveAbsolute(baseRobot, gripper.RAxisID, r, 100, true, 60);
        }

        /// <summary>The gripper goes down to the point's Z, where its sensor checks for liquid.</summary>
        private bool MoveLiquidCheck(float x, float y, float z, float r, AxisSet gripper)
        {
            return _Module.AxisMoveAbsolute(baseRobot, gripper.ZAxisID, z, 100, true, 60);
        }

        /// <summary>The gripper goes back up to Z zero.</summary>
        private bool Move0(float x, float y, float z, float r, AxisSet gripper)
        {
            return _Module.AxisMoveAbsolute(baseRobot, gripper.ZAxisID, 0d, 100, true, 60);
        }

        #endregion

        /// <summary>
        /// The auto transfer: the gripper loosens first when asked, the arm goes to X, the gripper
        /// to Y, Z and R, and the gripper closes to its target.
        /// </summary>
        private sealed class TaskConfig
        {
            public DeviceCalibrationX3 Owner;
            public bool Succeeded;
            public float GripperDest;
            public float XDest;
            public float YDest;
            public float ZDest;
            public float RDest;
            public AxisSet Axes;
            public bool IsLoosenFirst;

            internal void Execute()
            {
                AxesComp axes = Owner.e7ZRJCK0qg;
                Succeeded = (!IsLoosenFirst || Owner.e12RXTCCE3.MoveAbs(Axes.AxisGrab, 0f, 100, true))
                    && axes.MoveAbsSingleSync(Axes.AxisX, XDest, 100, true, 60)
                    && axes.MoveAbsSingleSync(AxisType.X3_GrabY.ToString(), YDest, 100, true, 60)
                    && axes.MoveAbsSingleSync(AxisType.X3_GrabZ.ToString(), ZDest, 100, true, 60)
                    && axes.MoveAbsSingleSync(AxisType.X3_GrabR.ToString(), RDest, 100, true, 60)
                    && Owner.e12RXTCCE3.MoveAbs(Axes.AxisGrab, GripperDest, 100, true);
            }
        }

        #region 无参任务的按钮

        private void MoveToPoint_Click(object sender, RoutedEventArgs e) => DoMovePos1Move();

        private void AutoTechTransfer_Click(object sender, RoutedEventArgs e) => ASAutoTechTransfer_Click();

        private async void TipTest_Click(object sender, RoutedEventArgs e) => await RunTipTest();

        private async void GripTest_Click(object sender, RoutedEventArgs e) => await test();

        private void ReSet_Click(object sender, RoutedEventArgs e) => reSet();

        /// <summary>The nozzle number is the button's Tag.</summary>
        private async void GunPositioning_Click(object sender, RoutedEventArgs e) => await gunPositioning(int.Parse((string)((FrameworkElement)sender).Tag));

        #endregion
    }
}
