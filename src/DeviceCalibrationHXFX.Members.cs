using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DriverLib.Engine;
using DriverLibrary;
using DriverTest.UIView.Common;
using Alvator.HXStandard;
using DriverManager;
using HxFxLib;
using Newtonsoft.Json;

namespace DriverTest.UIView
{
    /// <summary>
    /// The fields and helpers of the HXFX screen that its pieces use and none declares.
    /// </summary>
    public partial class DeviceCalibrationHXFX
    {
        /// <summary>The platform's device settings (plate positions and axis names).</summary>
        public DevicesSettings DevSet;

        /// <summary>The platform control, seen through Ctrl.</summary>
        private object _CtrlInterface = ControlInterface.GetInstance().Interface;

        /// <summary>The verification rows shown in listviewPlate.</summary>
        public ObservableCollection<PlateWorkStatus> ListPlateResult = new ObservableCollection<PlateWorkStatus>();

        public List<string> ListBebelish = new List<string>();

        public string ResultByTen;

        /// <summary>The gripper heads: grip and rotation axes of head 1 and head 2.</summary>
        private GrabHead head1Grab = new GrabHead(14, 15);
        private GrabHead head2Grab = new GrabHead(16, 17);

        /// <summary>Set while a command waits for the machine's feedback; an alarm releases the wait.</summary>
        private bool IsWaitFeedBack;
        private AutoResetEvent m_are_HX = new AutoResetEvent(false);

        private bool _axisIsMoveX2;
        private bool _axisIsMoveY1;
        private bool _axisIsMoveY2;
        private bool _axisIsMoveZ1;
        private bool _axisIsMoveZ2;
        private bool _axisIsMoveS1;
        private bool _axisIsMoveS2;
        private bool _axisIsMoveGrab;
        private bool _axisIsMoveGrab2;
        private bool _axisIsMoveGrabUD;
        private bool _axisIsMoveGrabUD2;
        private bool _axisIsMoveGrabFB;
        private bool _axisIsMoveGrabFB2;
        private bool _axisIsMoveGrabRotate;
        private bool _axisIsMoveGrabRotate2;
        private bool _axisIsMovePump1;
        private bool _axisIsMovePump2;
        private bool _axisIsMovePump3;
        private bool _axisIsMovePump4;

        /// <summary>The selected channel, counted from 1 (0 when the head has no channel).</summary>
        private int selectedChannel;

        /// <summary>The position file of the station type.</summary>
        private string positionConfigPath;

        /// <summary>The items of the channel, head and arm lists.</summary>
        private List<string> channelItems = new List<string>();
        private List<string> headItems = new List<string>();
        private List<string> armItems = new List<string>();

        /// <summary>The items of the tip test list, in the order of TipTestType.</summary>
        private List<string> tipTestTypeNames = new List<string>(Enum.GetNames(typeof(TipTestType)));

        /// <summary>Set to stop the status poll.</summary>
        private bool stopStatusPoll;

        /// <summary>Set while the load, choice and unload cycle runs.</summary>
        private bool isTipCycleRunning;

        /// <summary>The parameter sets of the transfer, tip, coating and choice tests.</summary>
        private GripTransportMParam GripTransportMParam = new GripTransportMParam();
        private GripTransportMParam AGripParam1 = new GripTransportMParam();
        private GripTransportMParam AGripParam2 = new GripTransportMParam();
        private GripTransportMParam AGripParam3 = new GripTransportMParam();
        private GripTransportMParam AGripParam4 = new GripTransportMParam();
        private GripTransportMParam SafePose = new GripTransportMParam();
        private GripTransportMParam GripArgsParam = new GripTransportMParam();
        private LoadTipsMParamWH LoadX = new LoadTipsMParamWH();
        private LoadTipsMParamWH Rot2_1Param = new LoadTipsMParamWH();
        private LoadTipsMParamWH Rot3_1Param = new LoadTipsMParamWH();
        private UnloadTipsMParamWH UnloadX = new UnloadTipsMParamWH();
        private UnloadTipsMParamWH Rot2_2Param = new UnloadTipsMParamWH();
        private UnloadTipsMParamWH Rot3_2Param = new UnloadTipsMParamWH();
        private CoatingMParamWH Coating = new CoatingMParamWH();
        private ChoiceMParamWH ChoiceParam = new ChoiceMParamWH();

        /// <summary>The active gripper head's axes, the aging run, the axis a stop halts and the gripper move distances.</summary>
        private DeviceService DevService = new DeviceService();
        private TemplateHelper templateHelper = new TemplateHelper();
        private HXAxis StopMoveAxis = new HXAxis("GrabUD");
        /// <summary>The common-function panel, under the name the machine pages give it.</summary>
        private CommonFunctionPanel PnlCommonFunction_HX => PnlCommonFunction;

        private float XMoveDistance;
        private float YMoveDistance;
        private float ZMoveDistance;

        /// <summary>Set while the gripper timer cycle runs.</summary>
        private bool isGripperTesting;

        /// <summary>Set while an action debug runs.</summary>
        private bool isActionDebugging;

        /// <summary>The axis sets of arm A and arm B.</summary>
        private AxisSet AXIsNameSetA => idAxis.GetAxisSet(1);
        private AxisSet AXIsNameSetB => idAxis.GetAxisSet(2);

        /// <summary>Moves the axis numbered axisIndex of the device to the position.</summary>
        private bool MoveOneAxis(AxesComp device, int axisIndex, float position) => device.MoveAxisByNo(axisIndex, position);

        /// <summary>The axis's position in the platform's coordinates.</summary>
        private float ToHXFXCoordinate(HXAxis axis) => axis.CurPos;

        /// <summary>Sets the device's output; true when it holds.</summary>
        private bool DXChangeStatus(AxesComp device, string output, bool on) => device.SetOutput(output, on);

        /// <summary>Moves the arm to the point, X and Y first, then Z.</summary>
        private bool MoveToPos(AxisSet armSet, float x, float y, float z)
        {
            return MoveOneAxis(idAxis, armSet.XIndex, x) && MoveOneAxis(idAxis, armSet.YIndex, y) && MoveOneAxis(idAxis, armSet.ZIndex, z);
        }

        /// <summary>The tip position's id, a replacing id (-1: none), the region prefix, the extra motor, and the busy popup.</summary>
        private int id;
        private int idnew = -1;
        private string Tip = "Tip";
        private bool EnableTMotor;
        private bool IsBoolPopup;

        /// <summary>The MAC address of each ADP device, by id.</summary>
        private List<DeviceMacCoord> ListCoord_Mac = new List<DeviceMacCoord>();

        /// <summary>The heads of the tip station, the coating offset and range, and the coating position's row and column.</summary>
        private HXDevHeads DevHeads = new HXDevHeads();
        private Point3D point3D = new Point3D();
        private float coatingVal;
        private int k;
        private int l;

        /// <summary>Moves head 4's Z to the value given.</summary>
        private bool SetHeadValue(float value) => idAxis.MoveTo(idAxis.GetAxisSet(4).Z, value, (int)MethodAction.Instance.GlobalSpeed, true);

        /// <summary>Set while a grab job runs.</summary>
        private bool isGrabbing;

        /// <summary>Set while an XYZ move runs.</summary>
        private bool isMoving;

        private HXHeadManager hXHeadManager = new HXHeadManager();

        /// <summary>The single-axis motion helper.</summary>
        private MotionHelper V1yhPb51D2 = new MotionHelper();

        /// <summary>The axis sets of the heads, by head number.</summary>
        private AxesComp.AxisSetTable axisSets => idAxis.DeviceEnable;

        /// <summary>The poll loop of a load: it runs until the screen is unloaded, and a later load starts it again.</summary>
        private void BackgroundWork()
        {
            stopStatusPoll = false;
            updateMsg();
        }

        /// <summary>Shows the polled positions in the position boxes.</summary>
        private void ShowCurrentPositions()
        {
            tbXCurPos.Text = AxisPosX.ToString("F2");
            tbYCurPos.Text = AxisPosY1.ToString("F2");
            tbZCurPos.Text = AxisPosZ1.ToString("F2");
            tbDCurPos.Text = AxisPosS1.ToString("F2");
            tbGrabCurPos.Text = AxisPosGrab.ToString("F2");
            tbGrabYCurPos.Text = AxisPosGrabFB.ToString("F2");
            tbGrabZCurPos.Text = AxisPosGrabUD.ToString("F2");
            tbGrabRCurPos.Text = AxisPosGrabRotate.ToString("F2");
        }

        /// <summary>Polls an axis of the first gripper: its rotation axis or its grab axis.</summary>
        private void updateGrips1Axis(HXAxis e)
        {
            if (e.Type == HXAxisType.RAxis)
            {
                AxisIsMoveGrabRotate = e.IsPositiveMoving || e.IsNegativeMoving;
                AxisPosGrabRotate = e.PositionFb;
            }
            else if (e.Name == "Grab")
            {
                AxisIsMoveGrab = e.IsPositiveMoving || e.IsNegativeMoving;
                AxisPosGrab = e.PositionFb;
            }
        }

        /// <summary>Polls an axis of the second gripper: its rotation axis or its grab axis.</summary>
        private void updateGrips2Axis(HXAxis e)
        {
            if (e.Type == HXAxisType.RAxis)
            {
                AxisIsMoveGrabRotate2 = e.IsPositiveMoving || e.IsNegativeMoving;
                AxisPosGrabRotate2 = e.PositionFb;
            }
            else if (e.Name == "Grab")
            {
                AxisIsMoveGrab2 = e.IsPositiveMoving || e.IsNegativeMoving;
                AxisPosGrab2 = e.PositionFb;
            }
        }

        /// <summary>A signal of the driver: the screen shows the polled positions again.</summary>
        private void HandleDriverSignalByMethaction(object sender, SignalChangedEventArgs e)
        {
            Dispatcher.Invoke(ShowCurrentPositions);
        }

        /// <summary>A double click on a plate selects it and loads its points.</summary>
        private void S_AttachProperty(object sender, MouseButtonEventArgs e)
        {
            listviewPlate.SelectedItem = ((ListViewItem)sender).Content;
            LoadMovePositions();
        }

        /// <summary>Whether the coordinate set is the selected plate's, the one the teach writes.</summary>
        private bool MatchesSelectedPlate(PositionCoord coord) => coord.PlateName == listviewPlate.SelectedItem.ToString();

        private string GetXAxisName(AxisSet axisSet) => axisSet.XAxis;

        /// <summary>The gripper's Y (front-back) and Z (up-down) axes, which its step jog moves and its read-out shows.</summary>
        private string GetYAxisType(AxisSet axisSet) => axisSet.AxisGrabFB.Name;

        private string GetZAxisType(AxisSet axisSet) => axisSet.AxisGrabUD.Name;

        private string GetGrabAxisType(AxisSet axisSet) => axisSet.GripAxis;

        private string GetGrabRAxisType(AxisSet axisSet) => axisSet.AxisGrabRotate;

        private bool MoveXAxis(AxisSet axisSet, float target) => idAxis.MoveTo(GetXAxisName(axisSet), target, (int)MethodAction.Instance.GlobalSpeed, true);

        private bool MoveYAxis(AxisSet axisSet, float target) => idAxis.MoveTo(GetYAxisType(axisSet), target, (int)MethodAction.Instance.GlobalSpeed, true);

        private bool MoveZAxis(AxisSet axisSet, float target) => idAxis.MoveTo(GetZAxisType(axisSet), target, (int)MethodAction.Instance.GlobalSpeed, true);

        private bool MoveGrabAxis(AxisSet axisSet, float target) => grips1.MoveTo(GetGrabAxisType(axisSet), target, (int)MethodAction.Instance.GlobalSpeed, true);

        private bool MoveGrabRAxis(AxisSet axisSet, float target) => grips1.MoveTo(GetGrabRAxisType(axisSet), target, (int)MethodAction.Instance.GlobalSpeed, true);

        /// <summary>Moves the head's X, Y and Z axes to the point.</summary>
        private bool MoveToPosition(AxisSet axisSet, float x, float y, float z)
        {
            return idAxis.MoveTo(axisSet.X, x, (int)MethodAction.Instance.GlobalSpeed, true)
                && idAxis.MoveTo(axisSet.Y, y, (int)MethodAction.Instance.GlobalSpeed, true)
                && idAxis.MoveTo(axisSet.Z, z, (int)MethodAction.Instance.GlobalSpeed, true);
        }

        /// <summary>Moves the gripper head's X, front-back and up-down axes to the point.</summary>
        private bool MoveToPositionExtended(AxisSet axisSet, float x, float y, float z)
        {
            return idAxis.MoveTo(axisSet.X, x, (int)MethodAction.Instance.GlobalSpeed, true)
                && idAxis.MoveTo(axisSet.AxisGrabFB, y, (int)MethodAction.Instance.GlobalSpeed, true)
                && idAxis.MoveTo(axisSet.AxisGrabUD, z, (int)MethodAction.Instance.GlobalSpeed, true);
        }

        /// <summary>Starts the gripper timer cycle, or stops the one running.</summary>
        private void GripperTimerCycle_Click(object sender, RoutedEventArgs e) => Timers(true);

        /// <summary>Starts the workflow run of the selected tip test, or stops the one running.</summary>
        private async void Workflow_Click(object sender, RoutedEventArgs e) => await StartWorkflow();

        /// <summary>Runs a composite movement of the machine to its end.</summary>
        private Task<bool> run(Movement movement) => movement.Run();

        /// <summary>Jogs a head axis by its step box (X or S) in the direction given (1 or -1).</summary>
        private void move(short axisNo, int direction)
        {
            TextBox stepBox = axisNo == AxesComp.IDAxisHead1S || axisNo == AxesComp.IDAxisHead2S ? tbSJogMoveStep : tbXJogMoveStep;
            if (!float.TryParse(stepBox.Text, out float step)) return;
            idAxis.JogMove(axisNo, direction > 0 ? 1 : 0, step, 0, ActivityConst.MovementSpeedLeftRightTranslation);
        }

        /// <summary>Jogs the gripper X axis by the gripper step in the direction given (1 or -1).</summary>
        private void moveX(short axisNo, int direction)
        {
            if (!float.TryParse(tbGrabJogMoveStep.Text, out float step)) return;
            idAxis.JogMove(axisNo, direction > 0 ? 1 : 0, step, 0, ActivityConst.MovementSpeedGripperHorizontal);
            AxisPosGrab = idAxis.GetPos(axisNo);
        }

        /// <summary>Turns the channel rotation axis by the rotation step in the direction given (1 or -1).</summary>
        private void moveXRotate(short axisNo, int direction)
        {
            if (!float.TryParse(tbGrabRJogMoveStep.Text, out float step)) return;
            idAxis.JogMove(axisNo, direction > 0 ? 1 : 0, step, 0, ActivityConst.MovementSpeedGripperHorizontal);
            AxisPosGrabRotate = idAxis.GetPos(axisNo);
        }

        /// <summary>Reads both heads' X positions again, for the held grab.</summary>
        private void CompareAxisXPosition()
        {
            AxisPosX = idAxis.GetPos(AxesComp.IDAxisHead1X);
            AxisPosX2 = idAxis.GetPos(AxesComp.IDAxisHead2X);
        }

        /// <summary>Reads the gripper X position again, for the held grab.</summary>
        private void CompareAxisGrabXPosition()
        {
            AxisPosGrab = idAxis.GetPos(AxesComp.IDAxisGrab);
        }

        /// <summary>The plate names, as saved to plate.json.</summary>
        private string GetJsonString() => JsonConvert.SerializeObject(plateCollection, Formatting.Indented);

        /// <summary>A message with a title, shown over the screen.</summary>
        private Task ShowMessageAsync(string title, string message)
        {
            MessageBox.Show(message, title);
            return Task.CompletedTask;
        }
    }

    public partial class DeviceCalibrationHXFX
    {
        /// <summary>The grab of a gripper head: open first if asked, move X, front-back, up-down and rotation, then grip.</summary>
        partial class GrabJob
        {
            public void RunForHead4() => Run(Owner.grips1);

            public void RunForHead5() => Run(Owner.grips2);

            private void Run(GrippersComp grippers)
            {
                int speed = (int)MethodAction.Instance.GlobalSpeed;
                bool ok = true;
                if (IsLoosenFirst)
                {
                    ok &= grippers.Open();
                }
                ok &= Owner.idAxis.MoveTo(Axes.X, XPos, speed, true);
                ok &= grippers.MoveTo(Axes.AxisGrabFB, GrabYPos, speed, true);
                ok &= grippers.MoveTo(Axes.AxisGrabUD, GrabZPos, speed, true);
                ok &= grippers.MoveTo(Axes.AxisGrabRotate, GrabRPos, speed, true);
                ok &= grippers.MoveTo(Axes.GripAxis, GrabPos, speed, true);
                Succeeded = ok;
            }
        }
    }

    /// <summary>An ADP device's id and its MAC address.</summary>
    public class DeviceMacCoord
    {
        public string Id { get; set; }
        public string DeviceMac { get; set; }
    }

    /// <summary>A number box; its value is read as a number (0 when the text is none).</summary>
    public class RealValueBox : TextBox
    {
        public double GetRealValue() => double.TryParse(Text, out double value) ? value : 0d;
    }

    /// <summary>The three alarm icons of the screen's reconnect area.</summary>
    public class ReconnectIcons : StackPanel
    {
        public ReconnectIcons()
        {
            Orientation = Orientation.Horizontal;
            Children.Add(imgIcon_HX_1);
            Children.Add(imgIcon_HX_2);
            Children.Add(imgIcon_HX_3);
        }

        public TextBlock imgIcon_HX_1 { get; } = new TextBlock { Text = "!", Visibility = Visibility.Collapsed };
        public TextBlock imgIcon_HX_2 { get; } = new TextBlock { Text = "!", Visibility = Visibility.Collapsed };
        public TextBlock imgIcon_HX_3 { get; } = new TextBlock { Text = "!", Visibility = Visibility.Collapsed };
    }
}
