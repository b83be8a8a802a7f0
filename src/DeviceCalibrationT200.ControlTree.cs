/*
 * Builds the T200 calibration screen in code. Each control is created through
 * ViewBuilder.AddElement inside one WrapPanel, which sits in a ScrollViewer. The control is kept
 * in its field, and a handler from another part of the class is attached to it. Jog buttons share
 * one preview handler and differ only by Tag. Four StackPanel parameter pages are built apart from
 * the root, and the buttons that open them are added to the root.
 */
namespace DriverTest.UIView
{
    using System.Windows;
    using System.Windows.Controls;
    using static DriverTest.UIView.ViewBuilder;
    public partial class DeviceCalibrationT200 : UserControl
    {
        /// <summary>
        /// Fields are assigned only by InitializeComponent, which must run before any handler or
        /// code touching them.
        /// </summary>
        internal Button btnClose;
        /// <summary>
        /// Its Click runs btnMethod_Click.
        /// </summary>
        internal Button idBtnMethodTest;
        /// <summary>
        /// Each change of state runs one handler: Checked runs OnDirectiveOn and Unchecked runs
        /// OnDirectiveOff.
        /// </summary>
        internal CheckBox chkDebugMode;
        /// <summary>
        /// Gets no handler of its own.
        /// </summary>
        internal TextBox tbGlobalSpeed;
        internal Button btnSetGlobalSpeed;
        internal Button btnConnect;
        internal TextBox tbConnectStatus;
        /// <summary>
        /// SelectionChanged is wired to listviewPlate_SelectionChanged.
        /// </summary>
        internal ListView listviewPlate;
        internal ComboBox idArmComboBox;
        internal TextBox tbPlate;
        internal CheckBox chkIsGrabHold;
        internal ComboBox cmbLabwareName;
        /// <summary>
        /// First of four position rows. Each row is a radio button followed by X, Y, Z and R text
        /// boxes, added in that order, so the WrapPanel shows them row after row.
        /// </summary>
        internal RadioButton rbPos1;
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
        /// <summary>
        /// Its Click runs CalibrationMove, but idBtnEdit runs BtnMove_Click and idBtnTeach runs
        /// BtnSave_Click, so read the handler, not the field name, to learn what a button does.
        /// </summary>
        internal Button idBtnMoveTo;
        internal Button idBtnEdit;
        internal Button idBtnTeach;
        internal Button idBtnCalculate;
        internal CheckBox chkPitchCheckAndApply;
        internal Button idBtnCheckAndApply;
        /// <summary>
        /// Unlike channel below, it gets no SelectionChanged handler.
        /// </summary>
        internal ComboBox head;
        internal ComboBox channel;
        internal TextBox tbXCurPos;
        internal TextBox tbYCurPos;
        internal TextBox tbZCurPos;
        internal TextBox tbDCurPos;
        internal TextBlock tbXMoveStatus;
        internal TextBox tbXDestPos;
        internal TextBlock tbYMoveStatus;
        internal TextBox tbYDestPos;
        internal TextBlock tbZMoveStatus;
        internal TextBox tbZDestPos;
        internal TextBlock tbDMoveStatus;
        internal TextBox tbDDestPos;
        /// <summary>
        /// All jog buttons share JogButton_PreviewMouseLeftButtonDown, so the Tag string, such as
        /// "{PLUNGERZ-UP}{PRESS}", is the only thing that tells them apart there.
        /// </summary>
        internal Button idBtnZUp;
        internal Button idBtnUpRight;
        /// <summary>
        /// Has both a preview handler and Click. The preview handler runs as the button is pressed,
        /// and Click runs only when it is released over the button.
        /// </summary>
        internal Button idBtnAspirate;
        internal Button idBtnDispense;
        internal Button idBtnTipEmpty;
        internal Button idBtnCheckTip;
        internal Button idBtnDropDiti;
        internal Button idBtnXLeft;
        internal Button idBtnXRight;
        internal Button idBtnLeftDown;
        internal Button idBtnZDown;
        /// <summary>
        /// No items are set here.
        /// </summary>
        internal ComboBox JogMoveStep;
        internal CheckBox chkLiquidVolume;
        internal TextBox txtLiquidVolume;
        internal ComboBox TipTestType;
        internal Button idBtnXYZMove;
        /// <summary>
        /// Its caption is replaced with "ANGLE", and its Click runs OnTiltClick.
        /// </summary>
        internal Button idBtnXYZPause;
        internal Button idBtnXYZStop;
        internal Button idBtnXYZHome;
        internal Button idBtnTest;
        internal Button idBtnTestTips;
        /// <summary>
        /// Holds a WrapPanel made in InitializeComponent, and the gripper position and status
        /// fields are added to that panel rather than to the root.
        /// </summary>
        internal Grid gridgripperView;
        internal TextBox tbGrabYCurPos;
        internal TextBox tbGrabZCurPos;
        internal TextBox tbGrabRCurPos;
        internal TextBox tbGrabCurPos;
        internal TextBlock tbGrabYMoveStatus;
        internal TextBlock tbGrabZMoveStatus;
        internal TextBlock tbGrabRMoveStatus;
        internal TextBlock tbGrabMoveStatus;
        internal TextBox tbGrabYDestPos;
        internal TextBox tbGrabZDestPos;
        internal TextBox tbGrabRDestPos;
        internal TextBox tbGrabDestPos;
        internal CheckBox chkIsLoosenFirst;
        /// <summary>
        /// Same pattern as gridgripperView. The grab jog buttons inside share
        /// GrabButton_PreviewMouseLeftButtonDown and take their Tags from xn871n4ee9CGiylQ8oD
        /// called with a number.
        /// </summary>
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
        /// Added empty; nothing is put in it here.
        /// </summary>
        internal WrapPanel MachineConstPanel;
        internal HXPropertyGrid PgEdit;
        internal Button btnGoS;
        internal Button btnGoW;
        internal TextBox tbAdspPos_X;
        internal TextBox tbAdspPos_Y;
        internal TextBox tbUnloadTipsPos_X;
        internal TextBox tbUnloadTipsPos_Y;
        /// <summary>
        /// Made with a new StackPanel and a Name, never added to the root, so it is not shown on
        /// the screen and only its cmd_ button is.
        /// </summary>
        internal StackPanel 子页面3;
        internal StackPanel 子页面5;
        internal StackPanel 子页面8;
        internal StackPanel 子页面9;
        /// <summary>
        /// Nested in 子页面3. The two elements added to it are not kept in fields and can be reached
        /// only through its children.
        /// </summary>
        internal StackPanel 加载吸头;
        internal StackPanel 夹具架;
        internal NumericInput 超声;
        internal NumericInput 超声_序;
        internal NumericInput 超声_种;
        internal NumericInput 吸头探针推进深度;
        internal NumericInput 吸头出现查找;
        internal NumericInput 吸头_序;
        internal NumericInput 吸头_序_1;
        internal NumericInput 检查夹枪_时;
        internal NumericInput 检查夹枪_时_1;
        internal NumericInput 检查夹枪_时_2;
        internal NumericInput 检查夹枪_次;
        internal NumericInput 检查夹枪_次_1;
        internal NumericInput 抓手晃动_次;
        internal NumericInput 抓手晃动_次_1;
        internal NumericInput 抓手晃动_次_2;
        internal NumericInput 抓手晃动方向;
        internal NumericInput 抓手晃动方向_1;
        internal NumericInput 抓手晃动方向_2;
        internal NumericInput 掉枪位置偏移_1;
        internal NumericInput 夹具架_列;
        internal NumericInput 夹具架_行;
        /// <summary>
        /// The only BoxPositionInput kept in a field; the others made with AddElement are held only
        /// by their panels.
        /// </summary>
        internal BoxPositionInput 废枪头盒子开盖;
        internal MaterialList 物料_列表;
        /// <summary>
        /// Items are the ints 0 to 4 and SelectedIndex is 0, so SelectedItem starts as the int 0,
        /// not a string.
        /// </summary>
        internal ComboBox cmbTestStep;

        /// <summary>
        /// Builds the control tree in code instead of from markup: every field is created, named
        /// and wired here, so a field left out stays null and its handler is never attached. Jog
        /// buttons get preview mouse down and up handlers rather than Click, so motion can follow
        /// the press and the release; aspirate and dispense get both kinds.
        /// </summary>
        private void InitializeComponent()
        {
            var root = new WrapPanel();
            Content = new ScrollViewer { Content = root };

            Unloaded += UserControl_Unloaded;

            btnClose = AddElement<Button>(root, "btnClose");
            btnClose.Click += CalibrationClose_Click;

            idBtnMethodTest = AddElement<Button>(root, "idBtnMethodTest");
            idBtnMethodTest.Click += btnMethod_Click;

            chkDebugMode = AddElement<CheckBox>(root, "chkDebugMode");
            chkDebugMode.Checked += OnDirectiveOn;
            chkDebugMode.Unchecked += OnDirectiveOff;

            tbGlobalSpeed = AddElement<TextBox>(root, "tbGlobalSpeed");

            btnSetGlobalSpeed = AddElement<Button>(root, "btnSetGlobalSpeed");
            btnSetGlobalSpeed.Click += ApplySpeed_Click;

            btnConnect = AddElement<Button>(root, "btnConnect");
            btnConnect.Click += Enable_Click;

            tbConnectStatus = AddElement<TextBox>(root, "tbConnectStatus");

            listviewPlate = AddElement<ListView>(root, "listviewPlate");
            listviewPlate.SelectionChanged += listviewPlate_SelectionChanged;

            idArmComboBox = AddElement<ComboBox>(root, "idArmComboBox");
            idArmComboBox.SelectionChanged += IdArmComboBox_SelectionChanged;

            tbPlate = AddElement<TextBox>(root, "tbPlate");
            chkIsGrabHold = AddElement<CheckBox>(root, "chkIsGrabHold");
            cmbLabwareName = AddElement<ComboBox>(root, "cmbLabwareName");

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

            idBtnMoveTo = AddElement<Button>(root, "idBtnMoveTo");
            idBtnMoveTo.Click += CalibrationMove;

            idBtnEdit = AddElement<Button>(root, "idBtnEdit");
            idBtnEdit.Click += BtnMove_Click;

            idBtnTeach = AddElement<Button>(root, "idBtnTeach");
            idBtnTeach.Click += BtnSave_Click;

            idBtnCalculate = AddElement<Button>(root, "idBtnCalculate");
            idBtnCalculate.Click += BtnDispenseSample_Click;

            chkPitchCheckAndApply = AddElement<CheckBox>(root, "chkPitchCheckAndApply");

            idBtnCheckAndApply = AddElement<Button>(root, "idBtnCheckAndApply");
            idBtnCheckAndApply.Click += CalibrateButton_Click;

            head = AddElement<ComboBox>(root, "head");

            channel = AddElement<ComboBox>(root, "channel");
            channel.SelectionChanged += channel_SelectionChanged;

            tbXCurPos = AddElement<TextBox>(root, "tbXCurPos");
            tbYCurPos = AddElement<TextBox>(root, "tbYCurPos");
            tbZCurPos = AddElement<TextBox>(root, "tbZCurPos");
            tbDCurPos = AddElement<TextBox>(root, "tbDCurPos");
            tbXMoveStatus = AddElement<TextBlock>(root, "tbXMoveStatus");
            tbXDestPos = AddElement<TextBox>(root, "tbXDestPos");
            tbYMoveStatus = AddElement<TextBlock>(root, "tbYMoveStatus");
            tbYDestPos = AddElement<TextBox>(root, "tbYDestPos");
            tbZMoveStatus = AddElement<TextBlock>(root, "tbZMoveStatus");
            tbZDestPos = AddElement<TextBox>(root, "tbZDestPos");
            tbDMoveStatus = AddElement<TextBlock>(root, "tbDMoveStatus");
            tbDDestPos = AddElement<TextBox>(root, "tbDDestPos");

            idBtnZUp = AddElement<Button>(root, "idBtnZUp");
            idBtnZUp.Tag = "{PLUNGERZ-UP}{PRESS}";
            idBtnZUp.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;

            idBtnUpRight = AddElement<Button>(root, "idBtnUpRight");
            idBtnUpRight.Tag = "{ELEVATOR-UP}{PRESS}";
            idBtnUpRight.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;

            idBtnAspirate = AddElement<Button>(root, "idBtnAspirate");
            idBtnAspirate.Tag = "{VALVE-EAST}{PRESS}";
            idBtnAspirate.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnAspirate.Click += OnAspirateClick;

            idBtnDispense = AddElement<Button>(root, "idBtnDispense");
            idBtnDispense.Tag = "{VALVE-WEST}{PRESS}";
            idBtnDispense.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnDispense.Click += OnDispenseClick;

            idBtnTipEmpty = AddElement<Button>(root, "idBtnTipEmpty");
            idBtnTipEmpty.Click += OnUnloadClick;

            idBtnCheckTip = AddElement<Button>(root, "idBtnCheckTip");
            idBtnCheckTip.Click += btnCheckTip_Click;

            idBtnDropDiti = AddElement<Button>(root, "idBtnDropDiti");
            idBtnDropDiti.Click += PTButton_OnClick;

            idBtnXLeft = AddElement<Button>(root, "idBtnXLeft");
            idBtnXLeft.Tag = "{PUMPS-WEST}{PRESS}";
            idBtnXLeft.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;

            idBtnXRight = AddElement<Button>(root, "idBtnXRight");
            idBtnXRight.Tag = "{PUMPS-EAST}{PRESS}";
            idBtnXRight.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;

            idBtnLeftDown = AddElement<Button>(root, "idBtnLeftDown");
            idBtnLeftDown.Tag = "{ELEVATOR-DOWN}{PRESS}";
            idBtnLeftDown.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;

            idBtnZDown = AddElement<Button>(root, "idBtnZDown");
            idBtnZDown.Tag = "{PLUNGERZ-DOWN}{PRESS}";
            idBtnZDown.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;

            JogMoveStep = AddElement<ComboBox>(root, "JogMoveStep");
            chkLiquidVolume = AddElement<CheckBox>(root, "chkLiquidVolume");
            txtLiquidVolume = AddElement<TextBox>(root, "txtLiquidVolume");
            TipTestType = AddElement<ComboBox>(root, "TipTestType");

            idBtnXYZMove = AddElement<Button>(root, "idBtnXYZMove");
            idBtnXYZMove.Click += E_btnMove;

            idBtnXYZPause = AddElement<Button>(root, "idBtnXYZPause");
            idBtnXYZPause.Content = "ANGLE";
            idBtnXYZPause.Click += OnTiltClick;

            idBtnXYZStop = AddElement<Button>(root, "idBtnXYZStop");
            idBtnXYZStop.Click += OnAbortClick;

            idBtnXYZHome = AddElement<Button>(root, "idBtnXYZHome");
            idBtnXYZHome.Click += btnReset_Click;

            idBtnTest = AddElement<Button>(root, "idBtnTest");
            idBtnTest.Click += idBtnTest_Click;

            idBtnTestTips = AddElement<Button>(root, "idBtnTestTips");
            idBtnTestTips.Click += TCT200TipCheck;

            gridgripperView = AddElement<Grid>(root, "gridgripperView");
            var gripperViewPanel = new WrapPanel();
            gridgripperView.Children.Add(gripperViewPanel);

            tbGrabYCurPos = AddElement<TextBox>(gripperViewPanel, "tbGrabYCurPos");
            tbGrabZCurPos = AddElement<TextBox>(gripperViewPanel, "tbGrabZCurPos");
            tbGrabRCurPos = AddElement<TextBox>(gripperViewPanel, "tbGrabRCurPos");
            tbGrabCurPos = AddElement<TextBox>(gripperViewPanel, "tbGrabCurPos");
            tbGrabYMoveStatus = AddElement<TextBlock>(gripperViewPanel, "tbGrabYMoveStatus");
            tbGrabZMoveStatus = AddElement<TextBlock>(gripperViewPanel, "tbGrabZMoveStatus");
            tbGrabRMoveStatus = AddElement<TextBlock>(gripperViewPanel, "tbGrabRMoveStatus");
            tbGrabMoveStatus = AddElement<TextBlock>(gripperViewPanel, "tbGrabMoveStatus");
            tbGrabYDestPos = AddElement<TextBox>(gripperViewPanel, "tbGrabYDestPos");
            tbGrabZDestPos = AddElement<TextBox>(gripperViewPanel, "tbGrabZDestPos");
            tbGrabRDestPos = AddElement<TextBox>(gripperViewPanel, "tbGrabRDestPos");
            tbGrabDestPos = AddElement<TextBox>(gripperViewPanel, "tbGrabDestPos");
            chkIsLoosenFirst = AddElement<CheckBox>(gripperViewPanel, "chkIsLoosenFirst");

            gridgripperOperate = AddElement<Grid>(root, "gridgripperOperate");
            var gripperOperatePanel = new WrapPanel();
            gridgripperOperate.Children.Add(gripperOperatePanel);

            idBtnGrabUp = AddElement<Button>(gripperOperatePanel, "idBtnGrabUp");
            idBtnGrabUp.Tag = xn871n4ee9CGiylQ8oD(2006);
            idBtnGrabUp.PreviewMouseLeftButtonDown += GrabButton_PreviewMouseLeftButtonDown;

            idBtnGrabBack = AddElement<Button>(gripperOperatePanel, "idBtnGrabBack");
            idBtnGrabBack.Tag = xn871n4ee9CGiylQ8oD(2036);
            idBtnGrabBack.PreviewMouseLeftButtonDown += GrabButton_PreviewMouseLeftButtonDown;

            idBtnGrabClose = AddElement<Button>(gripperOperatePanel, "idBtnGrabClose");
            idBtnGrabClose.Tag = xn871n4ee9CGiylQ8oD(2068);
            idBtnGrabClose.PreviewMouseLeftButtonDown += GrabButton_PreviewMouseLeftButtonDown;

            idBtnGrabOpen = AddElement<Button>(gripperOperatePanel, "idBtnGrabOpen");
            idBtnGrabOpen.Tag = xn871n4ee9CGiylQ8oD(2098);
            idBtnGrabOpen.PreviewMouseLeftButtonDown += GrabButton_PreviewMouseLeftButtonDown;

            idBtnGrabCWRotate = AddElement<Button>(gripperOperatePanel, "idBtnGrabCWRotate");
            idBtnGrabCWRotate.Tag = xn871n4ee9CGiylQ8oD(1940);
            idBtnGrabCWRotate.PreviewMouseLeftButtonDown += GrabButton_PreviewMouseLeftButtonDown;

            idBtnGrabCCWRotate = AddElement<Button>(gripperOperatePanel, "idBtnGrabCCWRotate");
            idBtnGrabCCWRotate.Tag = xn871n4ee9CGiylQ8oD(1914);
            idBtnGrabCCWRotate.PreviewMouseLeftButtonDown += GrabButton_PreviewMouseLeftButtonDown;

            idBtnGrabForward = AddElement<Button>(gripperOperatePanel, "idBtnGrabForward");
            idBtnGrabForward.Tag = xn871n4ee9CGiylQ8oD(2136);
            idBtnGrabForward.PreviewMouseLeftButtonDown += GrabButton_PreviewMouseLeftButtonDown;

            idBtnGrabDown = AddElement<Button>(gripperOperatePanel, "idBtnGrabDown");
            idBtnGrabDown.Tag = xn871n4ee9CGiylQ8oD(1970);
            idBtnGrabDown.PreviewMouseLeftButtonDown += GrabButton_PreviewMouseLeftButtonDown;

            idBtnGrabMove = AddElement<Button>(gripperOperatePanel, "idBtnGrabMove");
            idBtnGrabMove.Click += BtnGrabDestPos_Click;

            idBtnGrabPause = AddElement<Button>(gripperOperatePanel, "idBtnGrabPause");

            idBtnGrabStop = AddElement<Button>(gripperOperatePanel, "idBtnGrabStop");

            idBtnTest_Home = AddElement<Button>(root, "idBtnTest_Home");
            idBtnTest_Home.Click += StarT200SoriginPoint;

            idBtnTest_SetSpeed = AddElement<Button>(root, "idBtnTest_SetSpeed");

            idBtnTest_Move = AddElement<Button>(root, "idBtnTest_Move");
            idBtnTest_Move.Click += btnMovePosition_Click;

            idBtnTest_Stop = AddElement<Button>(root, "idBtnTest_Stop");
            idBtnTest_Stop.Click += AllTestStop;

            idBtnTestGripper = AddElement<Button>(root, "idBtnTestGripper");
            idBtnTestGripper.Click += MaterialCalibration_Click;

            idBtnRepeatMove = AddElement<Button>(root, "idBtnRepeatMove");

            idBtnTestChoice = AddElement<Button>(root, "idBtnTestChoice");
            idBtnTestChoice.Click += CHButtonGetTips_OnClick;

            idBtnTestLiqDet = AddElement<Button>(root, "idBtnTestLiqDet");
            idBtnTestLiqDet.Click += VerifyTipCompatibility_Click;

            idBtnTestTip = AddElement<Button>(root, "idBtnTestTip");
            idBtnTestTip.Click += PartialGripASpinTipsT200_Click;

            idBtnTestGrabRotateHome = AddElement<Button>(root, "idBtnTestGrabRotateHome");

            idBtnTestGrabRotateMove = AddElement<Button>(root, "idBtnTestGrabRotateMove");

            idBtnTestGrabGripMove = AddElement<Button>(root, "idBtnTestGrabGripMove");

            tbGripperCount = AddElement<TextBox>(root, "tbGripperCount");

            cmbTestStep = AddElement<ComboBox>(root, "cmbTestStep");
            cmbTestStep.ItemsSource = new[] { 0, 1, 2, 3, 4 };
            cmbTestStep.SelectedIndex = 0;

            AddElement<Button>(root, "btnDisable").Click += Disable_Click;
            AddElement<Button>(root, "btnGrab").Click += E_btnGrab;
            AddElement<Button>(root, "btnTiltR").Click += OnTiltRClick;
            AddElement<Button>(root, "btnClean").Click += OnCleanClick;
            AddElement<Button>(root, "btnRecovery").Click += OnRecovery;
            AddElement<Button>(root, "btnInit").Click += OnInitClick;
            AddElement<Button>(root, "btnCalibration").Click += OnCalibrationClick;
            AddElement<Button>(root, "btnOrigin").Click += OnOriginClick;
            AddElement<Button>(root, "btnSyringeAspirat").Click += btnSyringeAspirat_Click;
            AddElement<Button>(root, "btnSyringeEject").Click += btnSyringeEject_Click;
            AddElement<Button>(root, "btnChongXi").Click += btnChongXi_Click;
            AddElement<Button>(root, "btnSaveProgress").Click += SaveProgress_Click;
            AddElement<Button>(root, "btnTorqueTest").Click += TorqueTest_Click;
            AddElement<Button>(root, "btnGripperCalibration").Click += GripperCalibration_Click;
            AddElement<Button>(root, "btnSaveCalibration").Click += SaveCalibration_Click;
            AddElement<Button>(root, "btnSaveCalibrationData").Click += SaveCalibrationData_Click;
            AddElement<Button>(root, "btnSaveCalibrationDataAgain").Click += SaveCalibrationDataAgain_Click;
            AddElement<Button>(root, "btnVerifyTipSequence").Click += VerifyTipSequence_Click;
            AddElement<Button>(root, "btnVerifyHeadChangeTorque").Click += VerifyHeadChangeTorque_Click;
            AddElement<Button>(root, "btnIniTip").Click += btnIniTip_Click;
            AddElement<Button>(root, "btnEj").Click += btnEj_Click;
            AddElement<Button>(root, "btnCalibrateNozzle").Click += btnCalibrateNozzle_Click;
            AddElement<Button>(root, "btnGripInit").Click += btnGripInit_Click;
            AddElement<Button>(root, "btnGripStrenght").Click += btnGripStrenght_Click;
            AddElement<Button>(root, "btnCali").Click += btnCali_Click;
            AddElement<Button>(root, "ButtonGetTips").Click += ButtonGetTips_OnClick;
            AddElement<Button>(root, "ButtonRemoveTips").Click += ButtonRemoveTips_OnClick;
            AddElement<Button>(root, "LoadButtonGetTips").Click += LoadButtonGetTips_OnClick;
            AddElement<Button>(root, "KQTButton").Click += KQTButton_OnClick;
            AddElement<Button>(root, "BZTButton").Click += BZTButton_OnClick;
            AddElement<Button>(root, "KQTButton1").Click += KQTButton_OnClick1;
            AddElement<Button>(root, "BZTButton1").Click += BZTButton_OnClick1;
            AddElement<Button>(root, "KQTButton2").Click += KQTButton_OnClick2;
            AddElement<Button>(root, "BZTButton2").Click += BZTButton_OnClick2;
            AddElement<Button>(root, "btnGoT").Click += btnGoT_Click;
            AddElement<Button>(root, "btnUnloadCone").Click += Button_Click;
            AddElement<Button>(root, "btnLoadChoiceMParam").Click += LoadChoiceMParamCheckT200;

            // Press lifts the axis the tag names; release stops the axis the button's handler names.
            var liftTags = new[] { 1722, 1804, 1746, 1854 };
            var liftStops = new System.Windows.Input.MouseButtonEventHandler[] { btnNegative25_MouseLeftButtonUp, btnPositive25_MouseLeftButtonUp, btnNegative_MouseLeftButtonUp, btnPositive_MouseLeftButtonUp };
            var liftNames = new[] { "btnNegative25", "btnPositive25", "btnNegative", "btnPositive" };
            for (int i = 0; i < liftNames.Length; i++)
            {
                var liftButton = AddElement<Button>(root, liftNames[i]);
                liftButton.Tag = xn871n4ee9CGiylQ8oD(liftTags[i]);
                liftButton.PreviewMouseLeftButtonDown += LiftButton_PreviewMouseLeftButtonDown;
                liftButton.PreviewMouseLeftButtonUp += liftStops[i];
            }

            tbAdspPos_X = AddElement<TextBox>(root, "tbAdspPos_X");
            tbAdspPos_Y = AddElement<TextBox>(root, "tbAdspPos_Y");
            btnGoS = AddElement<Button>(root, "btnGoS");
            btnGoS.Click += btnGoS_Click;
            tbUnloadTipsPos_X = AddElement<TextBox>(root, "tbUnloadTipsPos_X");
            tbUnloadTipsPos_Y = AddElement<TextBox>(root, "tbUnloadTipsPos_Y");
            btnGoW = AddElement<Button>(root, "btnGoW");
            btnGoW.Click += btnGoW_Click;

            var aspirateParam = AddElement<RadioButton>(root, "rbAspirateParam");
            aspirateParam.Tag = "Tag2";
            aspirateParam.Checked += RadioButton_Checked;
            var dispenseParam = AddElement<RadioButton>(root, "rbDispenseParam");
            dispenseParam.Tag = "Tag4";
            dispenseParam.Checked += RadioButton_Checked;
            PgEdit = AddElement<HXPropertyGrid>(root, "PgEdit");
            MachineConstPanel = AddElement<WrapPanel>(root, "MachineConstPanel");

            // The parameter pages are shown by SamplingExpander in a dialog, so they stay out of
            // the screen's tree.
            子页面9 = new StackPanel { Name = "子页面9" };
            超声 = AddElement<NumericInput>(子页面9, "超声");
            超声_序 = AddElement<NumericInput>(子页面9, "超声_序");
            超声_种 = AddElement<NumericInput>(子页面9, "超声_种");
            AddElement<BoxPositionInput>(子页面9, "箱子类型");
            物料_列表 = AddElement<MaterialList>(子页面9, "物料_列表");
            AddElement<Button>(root, "cmd_测距").Click += cmd_测距;

            子页面3 = new StackPanel { Name = "子页面3" };
            吸头探针推进深度 = AddElement<NumericInput>(子页面3, "吸头探针推进深度");
            吸头出现查找 = AddElement<NumericInput>(子页面3, "吸头出现查找");
            吸头_序 = AddElement<NumericInput>(子页面3, "吸头_序");
            加载吸头 = AddElement<StackPanel>(子页面3, "加载吸头");
            AddElement<NumericInput>(加载吸头, "废枪头类型");
            AddElement<BoxPositionInput>(加载吸头, "枪头盒子开盖");
            检查夹枪_时 = AddElement<NumericInput>(子页面3, "检查夹枪_时");
            检查夹枪_次 = AddElement<NumericInput>(子页面3, "检查夹枪_次");
            抓手晃动_次 = AddElement<NumericInput>(子页面3, "抓手晃动_次");
            抓手晃动方向 = AddElement<NumericInput>(子页面3, "抓手晃动方向");
            AddElement<Button>(root, "cmd_加载吸头").Click += cmd_加载吸头;

            子页面5 = new StackPanel { Name = "子页面5" };
            吸头_序_1 = AddElement<NumericInput>(子页面5, "吸头_序_1");
            废枪头盒子开盖 = AddElement<BoxPositionInput>(子页面5, "废枪头盒子开盖");
            检查夹枪_时_1 = AddElement<NumericInput>(子页面5, "检查夹枪_时_1");
            检查夹枪_次_1 = AddElement<NumericInput>(子页面5, "检查夹枪_次_1");
            抓手晃动_次_1 = AddElement<NumericInput>(子页面5, "抓手晃动_次_1");
            抓手晃动方向_1 = AddElement<NumericInput>(子页面5, "抓手晃动方向_1");
            掉枪位置偏移_1 = AddElement<NumericInput>(子页面5, "掉枪位置偏移_1");
            AddElement<Button>(root, "cmd_卸载吸头").Click += cmd_卸载吸头;

            子页面8 = new StackPanel { Name = "子页面8" };
            夹具架_列 = AddElement<NumericInput>(子页面8, "夹具架_列");
            夹具架_行 = AddElement<NumericInput>(子页面8, "夹具架_行");
            夹具架 = AddElement<StackPanel>(子页面8, "夹具架");
            AddElement<BoxPositionInput>(夹具架, "架子参数");
            检查夹枪_时_2 = AddElement<NumericInput>(子页面8, "检查夹枪_时_2");
            抓手晃动_次_2 = AddElement<NumericInput>(子页面8, "抓手晃动_次_2");
            抓手晃动方向_2 = AddElement<NumericInput>(子页面8, "抓手晃动方向_2");
            AddElement<Button>(root, "cmd_夹取塔架").Click += cmd_夹取塔架;
        }
    }
}
