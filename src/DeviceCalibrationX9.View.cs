/*
 * Builds the calibration and motion test screen entirely in code. InitializeComponent creates each
 * control, stores it in its field, wires its handler and adds it to one wrap panel, and that panel
 * becomes the content of a scroll viewer. Four helpers share the work: each creates the control
 * through AddElement and then attaches only the events it is given. Loaded and Unloaded are hooked
 * first, so leaving the screen runs the same closing path as a window. Many controls have no field
 * and are found again only by their Name or Tag, so those strings must stay as they are.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX9.xaml 的交互逻辑 - 动作功能测试
    /// </summary>
    public partial class DeviceCalibrationX9 : UserControl
    {
        /// <summary>
        /// These fields are filled only by InitializeComponent and stay null until it runs.
        /// </summary>
        internal Button btnClose;
        internal Button idBtnMethodTest;
        internal CheckBox chkDebugMode;
        internal TextBox tbGlobalSpeed;
        internal Button btnSetGlobalSpeed;
        internal Button btnConnect;
        internal TextBox tbConnectStatus;
        internal ListView listviewPlate;
        internal ComboBox idArmComboBox;
        internal TextBox tbPlate;
        internal CheckBox chkIsGrabHold;
        internal TextBox tbTeachLabwareName;
        internal RadioButton rbPos1;
        /// <summary>
        /// The four position rows each pair a radio button with X, Y, Z and R boxes. They are
        /// created row by row, so each row's boxes follow its radio button in the panel.
        /// </summary>
        internal TextBox tbXMovePos1;
        internal TextBox tbYMovePos1;
        internal TextBox tbZMovePos1;
        internal TextBox tbRMovePos1;
        internal RadioButton rbPos2;
        internal TextBox tbXMovePos2;
        internal TextBox tbYMovePos2;
        internal TextBox tbZMovePos2;
        internal TextBox tbRMovePos2;
        internal RadioButton rbPos3;
        internal TextBox tbXMovePos3;
        internal TextBox tbYMovePos3;
        internal TextBox tbZMovePos3;
        internal TextBox tbRMovePos3;
        internal RadioButton rbPos4;
        internal TextBox tbXMovePos4;
        internal TextBox tbYMovePos4;
        internal TextBox tbZMovePos4;
        internal TextBox tbRMovePos4;
        internal Button idBtnMoveTo;
        internal Button idBtnEdit;
        internal Button idBtnTeach;
        internal Button idBtnCalculate;
        internal CheckBox chkPitchCheckAndApply;
        internal Button idBtnCheckAndApply;
        internal ComboBox head;
        internal ComboBox channel;
        internal CheckBox chkIsContinuouslyJog;
        internal TextBox tbXCurPos;
        internal TextBox tbYCurPos;
        internal TextBox tbZCurPos;
        internal TextBox tbDCurPos;
        internal TextBlock tbXMoveStatus;
        /// <summary>
        /// The X, Y and Z step boxes start at "1" and the tbSJogMoveStep box at "10", so a jog
        /// click has a step to read before anyone types one.
        /// </summary>
        internal TextBox tbXJogMoveStep;
        /// <summary>
        /// All four target boxes start at "0", as do the four gripper target boxes.
        /// </summary>
        internal TextBox tbXDestPos;
        internal TextBlock tbYMoveStatus;
        internal TextBox tbYJogMoveStep;
        internal TextBox tbYDestPos;
        internal TextBlock tbZMoveStatus;
        internal TextBox tbZJogMoveStep;
        internal TextBox tbZDestPos;
        internal TextBlock tbDMoveStatus;
        internal TextBox tbSJogMoveStep;
        internal TextBox tbDDestPos;
        /// <summary>
        /// These eight step jog buttons share JogButton_Click and are built with null press and
        /// release handlers. Each one is told apart only by the Tag set after creation.
        /// </summary>
        internal Button idBtnZUp;
        internal Button idBtnUpRight;
        internal Button idBtnAspirate;
        internal Button idBtnDispense;
        internal Button idBtnTipEmpty;
        internal Button idBtnCheckTip;
        internal Button idBtnDropDiti;
        internal Button idBtnXLeft;
        internal Button idBtnXRight;
        internal Button idBtnLeftDown;
        internal Button idBtnZDown;
        internal ComboBox TipTestType;
        internal Button idBtnXYZMove;
        internal Button idBtnXYZPause;
        internal Button idBtnXYZStop;
        internal Button idBtnXYZHome;
        internal Button idBtnTest;
        internal Button idBtnTestTips;
        internal CheckBox chkPitchCheckAndApply_Waste;
        internal Grid gridgripperView;
        internal TextBox tbGrabYCurPos;
        internal TextBox tbGrabZCurPos;
        internal TextBox tbGrabRCurPos;
        internal TextBox tbGrabCurPos;
        internal TextBlock tbGrabYMoveStatus;
        internal TextBlock tbGrabZMoveStatus;
        internal TextBlock tbGrabRMoveStatus;
        internal TextBlock tbGrabMoveStatus;
        internal TextBox tbGrabYJogMoveStep;
        internal TextBox tbGrabZJogMoveStep;
        internal TextBox tbGrabRJogMoveStep;
        internal TextBox tbGrabJogMoveStep;
        internal TextBox tbGrabYDestPos;
        internal TextBox tbGrabZDestPos;
        internal TextBox tbGrabRDestPos;
        internal TextBox tbGrabDestPos;
        internal CheckBox chkIsLoosenFirst;
        internal Grid gridgripperOperate;
        internal Button idBtnGrabUp;
        internal Button idBtnGrabBack;
        internal Button idBtnGrabClose;
        internal Button idBtnGrabOpen;
        internal Button idBtnGrabCWRotate;
        internal Button idBtnGrabCCWRotate;
        internal Button idBtnGrabForward;
        internal Button idBtnGrabDown;
        internal Button idBtnGrabMove;
        internal Button idBtnGrabPause;
        internal Button idBtnGrabStop;
        internal Button idBtnTest_Home;
        internal Button idBtnTest_SetSpeed;
        internal Button idBtnTest_Move;
        internal Button idBtnTest_Stop;
        internal Button idBtnTestGripper;
        internal Button idBtnRepeatMove;
        internal Button idBtnTestChoice;
        internal Button idBtnTestLiqDet;
        internal Button idBtnTestTip;
        internal Button idBtnTestGrabRotateHome;
        internal Button idBtnTestGrabRotateMove;
        internal Button idBtnTestGrabGripMove;
        internal TextBox tbGripperCount;
        /// <summary>
        /// Holds three text boxes without fields, named XMin, XMax and XCount, added as its own
        /// children rather than to the root panel. YPointValue holds the Y set in the same way.
        /// </summary>
        internal StackPanel XPointValue;
        internal StackPanel YPointValue;
        internal DeviceList DeviceList;
        internal TextBox CalibrationStartWellTB;
        internal XYZDevicePosition XYZ_X9device;
        internal GripperAxisValues ATMve_axis;
        /// <summary>
        /// Set in InitializeComponent to the range 1 to 8 with snapping to ticks. With the default
        /// tick spacing of 1, the value stays a whole number.
        /// </summary>
        internal Slider idSelect;
        internal CheckBox AutoCalibration_R;
        /// <summary>
        /// Made editable, so its text may be typed rather than only chosen from its items.
        /// </summary>
        internal ComboBox TxtChoiceCombBox1;
        internal TextBox TxtYhPosition;
        /// <summary>
        /// Holds the pick up and put down radio buttons in that order. They share one group name,
        /// so checking one clears the other, and index 0 starts checked.
        /// </summary>
        internal RadioButton[] idCalibRadios1;
        /// <summary>
        /// Its items are the integers 1, 2, 3 and 4, so SelectedItem is a boxed int, not a string.
        /// </summary>
        internal ComboBox ipCalibTransIn_Arm_Box;

        /// <summary>
        /// Builds the screen in code rather than from markup: each control is created with its
        /// field name, appended to one wrap panel in declaration order, and wired to its handler
        /// before the panel is placed in a scroll viewer. Every field is assigned here, so handlers
        /// that touch controls only work after this has run.
        /// </summary>
        public void InitializeComponent()
        {
            Loaded += UserControl_Loaded;
            // Leaving the screen stops it as closing a window would.
            Unloaded += (sender, e) => DeviceCalibrationX9_Closing(sender, new CancelEventArgs());

            var root = new WrapPanel();

            btnClose = AddButton(root, "btnClose", btnClose_Click);
            idBtnMethodTest = AddButton(root, "idBtnMethodTest", OpenMethodWindow_Click);
            chkDebugMode = AddCheckBox(root, "chkDebugMode", null, null);
            tbGlobalSpeed = AddElement<TextBox>(root, "tbGlobalSpeed");
            btnSetGlobalSpeed = AddButton(root, "btnSetGlobalSpeed", Button_Click_14);
            btnConnect = AddButton(root, "btnConnect", btnConnect_Click);
            tbConnectStatus = AddElement<TextBox>(root, "tbConnectStatus");
            listviewPlate = AddSelector<ListView>(root, "listviewPlate", idArmComboBox_SelectionChanged);
            idArmComboBox = AddSelector<ComboBox>(root, "idArmComboBox", IdArmComboBox_SelectionChanged);
            tbPlate = AddElement<TextBox>(root, "tbPlate");
            chkIsGrabHold = AddCheckBox(root, "chkIsGrabHold", null, null);
            tbTeachLabwareName = AddElement<TextBox>(root, "tbTeachLabwareName");

            rbPos1 = AddElement<RadioButton>(root, "rbPos1");
            tbXMovePos1 = AddElement<TextBox>(root, "tbXMovePos1");
            tbYMovePos1 = AddElement<TextBox>(root, "tbYMovePos1");
            tbZMovePos1 = AddElement<TextBox>(root, "tbZMovePos1");
            tbRMovePos1 = AddElement<TextBox>(root, "tbRMovePos1");
            rbPos2 = AddElement<RadioButton>(root, "rbPos2");
            tbXMovePos2 = AddElement<TextBox>(root, "tbXMovePos2");
            tbYMovePos2 = AddElement<TextBox>(root, "tbYMovePos2");
            tbZMovePos2 = AddElement<TextBox>(root, "tbZMovePos2");
            tbRMovePos2 = AddElement<TextBox>(root, "tbRMovePos2");
            rbPos3 = AddElement<RadioButton>(root, "rbPos3");
            tbXMovePos3 = AddElement<TextBox>(root, "tbXMovePos3");
            tbYMovePos3 = AddElement<TextBox>(root, "tbYMovePos3");
            tbZMovePos3 = AddElement<TextBox>(root, "tbZMovePos3");
            tbRMovePos3 = AddElement<TextBox>(root, "tbRMovePos3");
            rbPos4 = AddElement<RadioButton>(root, "rbPos4");
            tbXMovePos4 = AddElement<TextBox>(root, "tbXMovePos4");
            tbYMovePos4 = AddElement<TextBox>(root, "tbYMovePos4");
            tbZMovePos4 = AddElement<TextBox>(root, "tbZMovePos4");
            tbRMovePos4 = AddElement<TextBox>(root, "tbRMovePos4");

            idBtnMoveTo = AddButton(root, "idBtnMoveTo", BtnTeachStart_Click);
            idBtnEdit = AddButton(root, "idBtnEdit", GotoLowestLight);
            idBtnTeach = AddButton(root, "idBtnTeach", BtnMove_Click);
            idBtnCalculate = AddButton(root, "idBtnCalculate", btnCalculateAndApply_Click);
            chkPitchCheckAndApply = AddCheckBox(root, "chkPitchCheckAndApply", null, null);
            idBtnCheckAndApply = AddButton(root, "idBtnCheckAndApply", GotoLight);
            head = AddSelector<ComboBox>(root, "head", head_SelectionChanged);
            channel = AddSelector<ComboBox>(root, "channel", channel_SelectionChanged);
            chkIsContinuouslyJog = AddCheckBox(root, "chkIsContinuouslyJog", onEvtChkContinuouslyJogChecked, onEvtChkContinuouslyJogUnchecked);

            tbXCurPos = AddElement<TextBox>(root, "tbXCurPos");
            tbYCurPos = AddElement<TextBox>(root, "tbYCurPos");
            tbZCurPos = AddElement<TextBox>(root, "tbZCurPos");
            tbDCurPos = AddElement<TextBox>(root, "tbDCurPos");
            tbXMoveStatus = AddElement<TextBlock>(root, "tbXMoveStatus");
            tbXJogMoveStep = AddElement<TextBox>(root, "tbXJogMoveStep");
            tbXDestPos = AddElement<TextBox>(root, "tbXDestPos");
            tbYMoveStatus = AddElement<TextBlock>(root, "tbYMoveStatus");
            tbYJogMoveStep = AddElement<TextBox>(root, "tbYJogMoveStep");
            tbYDestPos = AddElement<TextBox>(root, "tbYDestPos");
            tbZMoveStatus = AddElement<TextBlock>(root, "tbZMoveStatus");
            tbZJogMoveStep = AddElement<TextBox>(root, "tbZJogMoveStep");
            tbZDestPos = AddElement<TextBox>(root, "tbZDestPos");
            tbDMoveStatus = AddElement<TextBlock>(root, "tbDMoveStatus");
            tbSJogMoveStep = AddElement<TextBox>(root, "tbSJogMoveStep");
            tbDDestPos = AddElement<TextBox>(root, "tbDDestPos");

            idBtnZUp = AddHoldButton(root, "idBtnZUp", null, null, JogButton_Click);
            idBtnUpRight = AddHoldButton(root, "idBtnUpRight", null, null, JogButton_Click);
            idBtnAspirate = AddHoldButton(root, "idBtnAspirate", null, null, JogButton_Click);
            idBtnDispense = AddHoldButton(root, "idBtnDispense", null, null, JogButton_Click);
            idBtnTipEmpty = AddButton(root, "idBtnTipEmpty", Button_Click_6);
            idBtnCheckTip = AddButton(root, "idBtnCheckTip", TipCheck_Click);
            idBtnDropDiti = AddButton(root, "idBtnDropDiti", null);
            idBtnXLeft = AddHoldButton(root, "idBtnXLeft", null, null, JogButton_Click);
            idBtnXRight = AddHoldButton(root, "idBtnXRight", null, null, JogButton_Click);
            idBtnLeftDown = AddHoldButton(root, "idBtnLeftDown", null, null, JogButton_Click);
            idBtnZDown = AddHoldButton(root, "idBtnZDown", null, null, JogButton_Click);
            TipTestType = AddSelector<ComboBox>(root, "TipTestType", null);

            idBtnXYZMove = AddButton(root, "idBtnXYZMove", btnMoveToX9_Click);
            idBtnXYZPause = AddButton(root, "idBtnXYZPause", idBtnXYZPause_Click);
            idBtnXYZStop = AddButton(root, "idBtnXYZStop", btn_StopJogMove_Click);
            idBtnXYZHome = AddButton(root, "idBtnXYZHome", (sender, e) => XYZAxisHome());
            idBtnTest = AddButton(root, "idBtnTest", Button_Click_4);
            idBtnTestTips = AddButton(root, "idBtnTestTips", Button_Click_5);
            chkPitchCheckAndApply_Waste = AddCheckBox(root, "chkPitchCheckAndApply_Waste", null, null);

            gridgripperView = AddElement<Grid>(root, "gridgripperView");
            tbGrabYCurPos = AddElement<TextBox>(root, "tbGrabYCurPos");
            tbGrabZCurPos = AddElement<TextBox>(root, "tbGrabZCurPos");
            tbGrabRCurPos = AddElement<TextBox>(root, "tbGrabRCurPos");
            tbGrabCurPos = AddElement<TextBox>(root, "tbGrabCurPos");
            tbGrabYMoveStatus = AddElement<TextBlock>(root, "tbGrabYMoveStatus");
            tbGrabZMoveStatus = AddElement<TextBlock>(root, "tbGrabZMoveStatus");
            tbGrabRMoveStatus = AddElement<TextBlock>(root, "tbGrabRMoveStatus");
            tbGrabMoveStatus = AddElement<TextBlock>(root, "tbGrabMoveStatus");
            tbGrabYJogMoveStep = AddElement<TextBox>(root, "tbGrabYJogMoveStep");
            tbGrabZJogMoveStep = AddElement<TextBox>(root, "tbGrabZJogMoveStep");
            tbGrabRJogMoveStep = AddElement<TextBox>(root, "tbGrabRJogMoveStep");
            tbGrabJogMoveStep = AddElement<TextBox>(root, "tbGrabJogMoveStep");
            tbGrabYDestPos = AddElement<TextBox>(root, "tbGrabYDestPos");
            tbGrabZDestPos = AddElement<TextBox>(root, "tbGrabZDestPos");
            tbGrabRDestPos = AddElement<TextBox>(root, "tbGrabRDestPos");
            tbGrabDestPos = AddElement<TextBox>(root, "tbGrabDestPos");
            chkIsLoosenFirst = AddCheckBox(root, "chkIsLoosenFirst", null, null);
            gridgripperOperate = AddElement<Grid>(root, "gridgripperOperate");

            idBtnGrabUp = AddHoldButton(root, "idBtnGrabUp", null, null, null);
            idBtnGrabBack = AddHoldButton(root, "idBtnGrabBack", null, null, null);
            idBtnGrabClose = AddHoldButton(root, "idBtnGrabClose", null, null, null);
            idBtnGrabOpen = AddHoldButton(root, "idBtnGrabOpen", null, null, null);
            idBtnGrabCWRotate = AddHoldButton(root, "idBtnGrabCWRotate", null, null, null);
            idBtnGrabCCWRotate = AddHoldButton(root, "idBtnGrabCCWRotate", null, null, null);
            idBtnGrabForward = AddHoldButton(root, "idBtnGrabForward", null, null, null);
            idBtnGrabDown = AddHoldButton(root, "idBtnGrabDown", null, null, null);
            idBtnGrabMove = AddButton(root, "idBtnGrabMove", Btn_NestPosPointToGripper_Click);
            idBtnGrabPause = AddButton(root, "idBtnGrabPause", Button_Click_2);
            idBtnGrabStop = AddButton(root, "idBtnGrabStop", Button_Click_1);

            idBtnTest_Home = AddButton(root, "idBtnTest_Home", btnCalibHome_Click);
            idBtnTest_SetSpeed = AddButton(root, "idBtnTest_SetSpeed", Button_Click_14);
            idBtnTest_Move = AddButton(root, "idBtnTest_Move", BtnGrabDevMoveTo_Click);
            idBtnTest_Stop = AddButton(root, "idBtnTest_Stop", Button_Click_1);
            idBtnTestGripper = AddButton(root, "idBtnTestGripper", GripperTest_Click);
            idBtnRepeatMove = AddButton(root, "idBtnRepeatMove", StepTest_Click);
            idBtnTestChoice = AddButton(root, "idBtnTestChoice", ChoicePoutTipCentorheadMarkTip_Click);
            idBtnTestLiqDet = AddButton(root, "idBtnTestLiqDet", Button_Click_11);
            idBtnTestTip = AddButton(root, "idBtnTestTip", null);
            idBtnTestGrabRotateHome = AddButton(root, "idBtnTestGrabRotateHome", Button_Click_7);
            idBtnTestGrabRotateMove = AddButton(root, "idBtnTestGrabRotateMove", Button_Click_9);
            idBtnTestGrabGripMove = AddButton(root, "idBtnTestGrabGripMove", Button_Click_10);
            tbGripperCount = AddElement<TextBox>(root, "tbGripperCount");

            // The step jog buttons are told apart by their Tags, the pause button by its caption and
            // its Tag.
            idBtnZUp.Tag = DecodeString(1702);
            idBtnZDown.Tag = DecodeString(1722);
            idBtnLeftDown.Tag = DecodeString(1746);
            idBtnUpRight.Tag = DecodeString(1774);
            idBtnXLeft.Tag = DecodeString(1804);
            idBtnXRight.Tag = DecodeString(1828);
            idBtnAspirate.Tag = DecodeString(1854);
            idBtnDispense.Tag = DecodeString(1884);
            idBtnXYZPause.Content = "正向点动";
            idBtnXYZPause.Tag = "Pause";

            // Steps and targets start at values a click can use.
            tbXJogMoveStep.Text = tbYJogMoveStep.Text = tbZJogMoveStep.Text = "1";
            tbSJogMoveStep.Text = "10";
            tbXDestPos.Text = tbYDestPos.Text = tbZDestPos.Text = tbDDestPos.Text = "0";
            tbGrabYDestPos.Text = tbGrabZDestPos.Text = tbGrabRDestPos.Text = tbGrabDestPos.Text = "0";

            // Continuous moves: the buttons are told apart by their Names, the X jog by its Tags.
            AddHoldButton(root, "btnCalibrationContinuousMoveZIncrease", BtnTestContinuousMove_MouseLeftButtonDown, BtnTestContinuousMove_MouseLeftButtonUp, null);
            AddHoldButton(root, "btnCalibrationContinuousMoveZDecrease", BtnTestContinuousMove_MouseLeftButtonDown, BtnTestContinuousMove_MouseLeftButtonUp, null);
            AddHoldButton(root, "btnCalibrationContinousMoveAxisZ2X", BtnTestContinuousMove_MouseLeftButtonDown, BtnTestContinuousMove_MouseLeftButtonUp, null);
            AddHoldButton(root, "btnCalibrationContinousMoveAxisZ2Y", BtnTestContinuousMove_MouseLeftButtonDown, BtnTestContinuousMove_MouseLeftButtonUp, null);
            AddHoldButton(root, "btnJogXMinus", opMove_MouseDown, opMove_MouseUp, null).Tag = "Z=-";
            AddHoldButton(root, "btnJogXPlus", opMove_MouseDown, opMove_MouseUp, null).Tag = "Z=+";
            AddButton(root, "btnUpHead", btn_UpHeh_Click);
            AddButton(root, "btnFrontMoveStep1", btnFrontMoveStep1_Click);
            AddButton(root, "btnBackMoveStep1", btnBackMoveStep1_Click);
            AddCheckBox(root, "chkSetMaster", CmdSetMaster_Checked, null);

            // Channel trigger, liquid detection of the whole head, and the pump's Z home.
            AddButton(root, "btnTriggerChannelOn", Button_Click_12);
            AddButton(root, "btnTriggerChannelOff", Button_Click_13);
            AddButton(root, "btnHeadLiquidDetection", Button_Click_15);
            AddButton(root, "btnPumpZReturnZero", Button_Click_8);
            AddButton(root, "btnGripperTransportTest", async (sender, e) => await TestStart());
            AddButton(root, "btnLeakCmdX", BtnLeakCmdX_OnClick);
            AddButton(root, "btnUltrasonic18V", Button18V_Click);

            // Auto calibration: the X and Y grids, the device, and what the devices read.
            XPointValue = AddElement<StackPanel>(root, "XPointValue");
            AddElement<TextBox>(XPointValue, "XMin");
            AddElement<TextBox>(XPointValue, "XMax");
            AddElement<TextBox>(XPointValue, "XCount");
            YPointValue = AddElement<StackPanel>(root, "YPointValue");
            AddElement<TextBox>(YPointValue, "YMin");
            AddElement<TextBox>(YPointValue, "YMax");
            AddElement<TextBox>(YPointValue, "YCount");
            DeviceList = AddElement<DeviceList>(root, "DeviceList");
            CalibrationStartWellTB = AddElement<TextBox>(root, "CalibrationStartWellTB");
            XYZ_X9device = AddElement<XYZDevicePosition>(root, "XYZ_X9device");
            ATMve_axis = AddElement<GripperAxisValues>(root, "ATMve_axis");
            idSelect = AddElement<Slider>(root, "idSelect");
            idSelect.Minimum = 1;
            idSelect.Maximum = 8;
            idSelect.IsSnapToTickEnabled = true;
            AutoCalibration_R = AddCheckBox(root, "AutoCalibration_R", null, null);
            AddButton(root, "CalibrationStartBtn", CalibrationStartBtn_Click);

            // Handler-add calibration.
            TxtChoiceCombBox1 = AddSelector<ComboBox>(root, "TxtChoiceCombBox1", null);
            TxtChoiceCombBox1.IsEditable = true;
            TxtYhPosition = AddElement<TextBox>(root, "TxtYhPosition");
            idCalibRadios1 = new[] { AddElement<RadioButton>(root, "idCalibRadios1PickUp"), AddElement<RadioButton>(root, "idCalibRadios1PutDown") };
            idCalibRadios1[0].GroupName = idCalibRadios1[1].GroupName = "idCalibRadios1";
            idCalibRadios1[0].IsChecked = true;
            AddButton(root, "btnAxisCalibLeft", btnAxisCalibLeft_Click);
            AddButton(root, "btnAxisCalibGet", btnAxisCalibGet_Click);
            AddButton(root, "btnAxisCalibSetUp", btnAxisCalibSetUp_Click);
            AddButton(root, "btnAxisCalibSetDown", btnAxisCalibSetDown_Click);
            AddButton(root, "btnAxisCalibretreat", btnAxisCalibretreat_Click);
            AddButton(root, "btnTipCalibSetUp", btnTipCalibSetUp_Click);
            AddButton(root, "btnTipCalibTip", btnTipCalibTip_Click);
            AddButton(root, "btnGrabCalib1a", btnGrabCalib1a_Click);
            AddButton(root, "btnGrabCalib1b", btnGrabCalib1b_Click);
            AddButton(root, "btnGrabCalib1c", btnGrabCalib1c_Click);

            // Handler-transfer calibration: the arm position a transfer starts from.
            ipCalibTransIn_Arm_Box = AddSelector<ComboBox>(root, "ipCalibTransIn_Arm_Box", null);
            ipCalibTransIn_Arm_Box.ItemsSource = new[] { 1, 2, 3, 4 };
            AddButton(root, "ipCalibTransIn_Btn", ipCalibTransIn_Btn_Click);
            AddButton(root, "TcsMouseOut_Btn", TcsMouseOut_Btn_Click);
            AddButton(root, "TcsMouseIn_Btn", TcsMouseIn_Btn_Click);

            Content = new ScrollViewer { Content = root };
        }

        /// <summary>
        /// The element gets its Name (and a content control its name as caption) before it joins
        /// the panel, and panels keep children in insertion order, so the layout order matches the
        /// order of calls.
        /// </summary>
        private static T AddElement<T>(Panel panel, string name) where T : FrameworkElement, new()
        {
            // Every helper below goes through this single call, so the Name set here is the one
            // that later code matches on.
            return ViewBuilder.AddElement<T>(panel, name);
        }

        /// <summary>
        /// Unlike the hold and check box helpers, this attaches the click handler without a null
        /// check, so callers always pass a handler.
        /// </summary>
        private static Button AddButton(Panel panel, string name, RoutedEventHandler click)
        {
            // Creating the button first gives it its Name before any handler is attached.
            var button = AddElement<Button>(panel, name);
            // In C#, adding a null delegate does nothing, so a null click leaves the button with
            // no click handling, as for the drop and tip test buttons.
            button.Click += click;
            return button;
        }

        /// <summary>
        /// A hold button gets press and release handlers on the preview mouse events, which fire
        /// before the button's own click handling, so a move can start on press and stop on
        /// release. The press and release handlers are always attached; the click handler is
        /// optional.
        /// </summary>
        private static Button AddHoldButton(Panel panel, string name, MouseButtonEventHandler pressed, MouseButtonEventHandler released, RoutedEventHandler click)
        {
            var button = AddElement<Button>(panel, name);
            // A null press or release handler likewise adds nothing, so the step jog and gripper
            // hold buttons built with nulls get no preview handlers.
            button.PreviewMouseLeftButtonDown += pressed;
            button.PreviewMouseLeftButtonUp += released;
            // A null click handler is skipped here, so buttons such as close, open and clockwise
            // rotate react only to press and release.
            if (click != null)
            {
                button.Click += click;
            }
            // Returning the button lets callers set a Tag on a button that has no field, as the X
            // jog pair do with "Z=-" and "Z=+".
            return button;
        }

        /// <summary>
        /// Either state handler may be null; a box passed two nulls, such as the grab hold or
        /// loosen first options, raises no events here and is only read where its state is needed.
        /// </summary>
        private static CheckBox AddCheckBox(Panel panel, string name, RoutedEventHandler onChecked, RoutedEventHandler onUnchecked)
        {
            // Built through AddElement like every other control, so its Name is set before any
            // state handler is attached.
            var checkBox = AddElement<CheckBox>(panel, name);
            if (onChecked != null)
            {
                checkBox.Checked += onChecked;
            }
            if (onUnchecked != null)
            {
                checkBox.Unchecked += onUnchecked;
            }
            // Returned so callers can keep the box in a field and read its IsChecked later.
            return checkBox;
        }

        /// <summary>
        /// The constraint to Selector lets list views and combo boxes share one helper that
        /// attaches the selection handler, which is left out when null, as for the tip test type
        /// box.
        /// </summary>
        private static T AddSelector<T>(Panel panel, string name, SelectionChangedEventHandler selectionChanged) where T : Selector, new()
        {
            // The new() constraint is what lets AddElement construct T. The caller gets back the
            // concrete type, such as ComboBox, so no cast is needed.
            var selector = AddElement<T>(panel, name);
            if (selectionChanged != null)
            {
                selector.SelectionChanged += selectionChanged;
            }
            // Returned so the caller can set further properties after wiring, such as IsEditable
            // or ItemsSource.
            return selector;
        }
    }
}
