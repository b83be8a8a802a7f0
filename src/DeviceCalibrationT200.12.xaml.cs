namespace DriverTest.UIView
{
    using System.Windows;
    using System.Windows.Controls;
    using PropertyChanged;

    [AddINotifyPropertyChangedInterface]
    public partial class DeviceCalibrationT200 : UserControl
    {
        /// <summary>
        /// Fields are assigned only by InitializeComponent, which must run before any handler or
        /// code touching them.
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
        internal ComboBox cmbLabwareName;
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
        internal Button idBtnMoveTo;
        internal Button idBtnEdit;
        internal Button idBtnTeach;
        internal Button idBtnCalculate;
        internal CheckBox chkPitchCheckAndApply;
        internal Button idBtnCheckAndApply;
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
        internal ComboBox JogMoveStep;
        internal CheckBox chkLiquidVolume;
        internal TextBox txtLiquidVolume;
        internal ComboBox TipTestType;
        internal Button idBtnXYZMove;
        internal Button idBtnXYZPause;
        internal Button idBtnXYZStop;
        internal Button idBtnXYZHome;
        internal Button idBtnTest;
        internal Button idBtnTestTips;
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
        /// Builds the control tree in code instead of from markup: every field is created, named
        /// and wired here, so a field left out stays null and its handler is never attached. Jog
        /// buttons get preview mouse down and up handlers rather than Click, so motion can follow
        /// the press and the release; aspirate and dispense get both kinds.
        /// </summary>
        private void InitializeComponent()
        {
            var root = new WrapPanel();
            Content = new ScrollViewer { Content = root };

            Loaded += UserControl_Loaded;
            Unloaded += UserControl_Unloaded;

            btnClose = AddElement<Button>(root, "btnClose");
            btnClose.Click += btnClose_Click;

            idBtnMethodTest = AddElement<Button>(root, "idBtnMethodTest");
            idBtnMethodTest.Click += idBtnMethodTest_Click;

            chkDebugMode = AddElement<CheckBox>(root, "chkDebugMode");
            chkDebugMode.Checked += chkDebugMode_Checked;
            chkDebugMode.Unchecked += chkDebugMode_Unchecked;

            tbGlobalSpeed = AddElement<TextBox>(root, "tbGlobalSpeed");

            btnSetGlobalSpeed = AddElement<Button>(root, "btnSetGlobalSpeed");
            btnSetGlobalSpeed.Click += btnSetGlobalSpeed_Click;

            btnConnect = AddElement<Button>(root, "btnConnect");
            btnConnect.Click += btnConnect_Click;

            tbConnectStatus = AddElement<TextBox>(root, "tbConnectStatus");

            listviewPlate = AddElement<ListView>(root, "listviewPlate");
            listviewPlate.SelectionChanged += listviewPlate_SelectionChanged;

            idArmComboBox = AddElement<ComboBox>(root, "idArmComboBox");
            idArmComboBox.SelectionChanged += idArmComboBox_SelectionChanged;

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
            idBtnMoveTo.Click += idBtnMoveTo_Click;

            idBtnEdit = AddElement<Button>(root, "idBtnEdit");
            idBtnEdit.Click += idBtnEdit_Click;

            idBtnTeach = AddElement<Button>(root, "idBtnTeach");
            idBtnTeach.Click += idBtnTeach_Click;

            idBtnCalculate = AddElement<Button>(root, "idBtnCalculate");
            idBtnCalculate.Click += idBtnCalculate_Click;

            chkPitchCheckAndApply = AddElement<CheckBox>(root, "chkPitchCheckAndApply");

            idBtnCheckAndApply = AddElement<Button>(root, "idBtnCheckAndApply");
            idBtnCheckAndApply.Click += idBtnCheckAndApply_Click;

            head = AddElement<ComboBox>(root, "head");
            head.SelectionChanged += head_SelectionChanged;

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
            idBtnZUp.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnZUp.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;

            idBtnUpRight = AddElement<Button>(root, "idBtnUpRight");
            idBtnUpRight.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnUpRight.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;

            idBtnAspirate = AddElement<Button>(root, "idBtnAspirate");
            idBtnAspirate.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnAspirate.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnAspirate.Click += idBtnAspirate_Click;

            idBtnDispense = AddElement<Button>(root, "idBtnDispense");
            idBtnDispense.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnDispense.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnDispense.Click += idBtnDispense_Click;

            idBtnTipEmpty = AddElement<Button>(root, "idBtnTipEmpty");
            idBtnTipEmpty.Click += idBtnTipEmpty_Click;

            idBtnCheckTip = AddElement<Button>(root, "idBtnCheckTip");
            idBtnCheckTip.Click += idBtnCheckTip_Click;

            idBtnDropDiti = AddElement<Button>(root, "idBtnDropDiti");
            idBtnDropDiti.Click += idBtnDropDiti_Click;

            idBtnXLeft = AddElement<Button>(root, "idBtnXLeft");
            idBtnXLeft.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnXLeft.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;

            idBtnXRight = AddElement<Button>(root, "idBtnXRight");
            idBtnXRight.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnXRight.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;

            idBtnLeftDown = AddElement<Button>(root, "idBtnLeftDown");
            idBtnLeftDown.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnLeftDown.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;

            idBtnZDown = AddElement<Button>(root, "idBtnZDown");
            idBtnZDown.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnZDown.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;

            JogMoveStep = AddElement<ComboBox>(root, "JogMoveStep");
            chkLiquidVolume = AddElement<CheckBox>(root, "chkLiquidVolume");
            txtLiquidVolume = AddElement<TextBox>(root, "txtLiquidVolume");
            TipTestType = AddElement<ComboBox>(root, "TipTestType");

            idBtnXYZMove = AddElement<Button>(root, "idBtnXYZMove");
            idBtnXYZMove.Click += idBtnXYZMove_Click;

            idBtnXYZPause = AddElement<Button>(root, "idBtnXYZPause");
            idBtnXYZPause.Click += idBtnXYZPause_Click;

            idBtnXYZStop = AddElement<Button>(root, "idBtnXYZStop");
            idBtnXYZStop.Click += idBtnXYZStop_Click;

            idBtnXYZHome = AddElement<Button>(root, "idBtnXYZHome");
            idBtnXYZHome.Click += idBtnXYZHome_Click;

            idBtnTest = AddElement<Button>(root, "idBtnTest");
            idBtnTest.Click += idBtnTest_Click;

            idBtnTestTips = AddElement<Button>(root, "idBtnTestTips");
            idBtnTestTips.Click += idBtnTestTips_Click;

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
            idBtnGrabUp.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabUp.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;

            idBtnGrabBack = AddElement<Button>(gripperOperatePanel, "idBtnGrabBack");
            idBtnGrabBack.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabBack.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;

            idBtnGrabClose = AddElement<Button>(gripperOperatePanel, "idBtnGrabClose");
            idBtnGrabClose.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabClose.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;

            idBtnGrabOpen = AddElement<Button>(gripperOperatePanel, "idBtnGrabOpen");
            idBtnGrabOpen.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabOpen.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;

            idBtnGrabCWRotate = AddElement<Button>(gripperOperatePanel, "idBtnGrabCWRotate");
            idBtnGrabCWRotate.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabCWRotate.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;

            idBtnGrabCCWRotate = AddElement<Button>(gripperOperatePanel, "idBtnGrabCCWRotate");
            idBtnGrabCCWRotate.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabCCWRotate.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;

            idBtnGrabForward = AddElement<Button>(gripperOperatePanel, "idBtnGrabForward");
            idBtnGrabForward.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabForward.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;

            idBtnGrabDown = AddElement<Button>(gripperOperatePanel, "idBtnGrabDown");
            idBtnGrabDown.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabDown.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;

            idBtnGrabMove = AddElement<Button>(gripperOperatePanel, "idBtnGrabMove");
            idBtnGrabMove.Click += idBtnGrabMove_Click;

            idBtnGrabPause = AddElement<Button>(gripperOperatePanel, "idBtnGrabPause");
            idBtnGrabPause.Click += idBtnGrabPause_Click;

            idBtnGrabStop = AddElement<Button>(gripperOperatePanel, "idBtnGrabStop");
            idBtnGrabStop.Click += idBtnGrabStop_Click;

            idBtnTest_Home = AddElement<Button>(root, "idBtnTest_Home");
            idBtnTest_Home.Click += idBtnTest_Home_Click;

            idBtnTest_SetSpeed = AddElement<Button>(root, "idBtnTest_SetSpeed");
            idBtnTest_SetSpeed.Click += idBtnTest_SetSpeed_Click;

            idBtnTest_Move = AddElement<Button>(root, "idBtnTest_Move");
            idBtnTest_Move.Click += idBtnTest_Move_Click;

            idBtnTest_Stop = AddElement<Button>(root, "idBtnTest_Stop");
            idBtnTest_Stop.Click += idBtnTest_Stop_Click;

            idBtnTestGripper = AddElement<Button>(root, "idBtnTestGripper");
            idBtnTestGripper.Click += idBtnTestGripper_Click;

            idBtnRepeatMove = AddElement<Button>(root, "idBtnRepeatMove");
            idBtnRepeatMove.Click += idBtnRepeatMove_Click;

            idBtnTestChoice = AddElement<Button>(root, "idBtnTestChoice");
            idBtnTestChoice.Click += idBtnTestChoice_Click;

            idBtnTestLiqDet = AddElement<Button>(root, "idBtnTestLiqDet");
            idBtnTestLiqDet.Click += idBtnTestLiqDet_Click;

            idBtnTestTip = AddElement<Button>(root, "idBtnTestTip");
            idBtnTestTip.Click += idBtnTestTip_Click;

            idBtnTestGrabRotateHome = AddElement<Button>(root, "idBtnTestGrabRotateHome");
            idBtnTestGrabRotateHome.Click += idBtnTestGrabRotateHome_Click;

            idBtnTestGrabRotateMove = AddElement<Button>(root, "idBtnTestGrabRotateMove");
            idBtnTestGrabRotateMove.Click += idBtnTestGrabRotateMove_Click;

            idBtnTestGrabGripMove = AddElement<Button>(root, "idBtnTestGrabGripMove");
            idBtnTestGrabGripMove.Click += idBtnTestGrabGripMove_Click;

            tbGripperCount = AddElement<TextBox>(root, "tbGripperCount");
        }

        /// <summary>
        /// Creates an element of type T, names it, appends it to parent and returns it. Elements
        /// are added in call order, so the order of calls in InitializeComponent sets their order
        /// in the wrap panels.
        /// </summary>
        private static T AddElement<T>(Panel parent, string name) where T : FrameworkElement, new()
        {
            // Name is set only as a property; the element is not registered in a name scope, so
            // FindName will not locate it.
            var element = new T { Name = name };
            // Only content controls such as buttons, check boxes and radio buttons show their name
            // as text; text boxes, text blocks, combo boxes, lists and grids stay blank.
            if (element is ContentControl contentControl)
            {
                contentControl.Content = name;
            }

            parent.Children.Add(element);
            return element;
        }
    }
}
