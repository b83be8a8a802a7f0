using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PropertyChanged;

namespace DriverTest.UIView
{

    //AddINotifyPropertyChangedInterface 为第三方通知

    [AddINotifyPropertyChangedInterface]
    public partial class DeviceCalibrationSH : UserControl
    {
        /// <summary>
        /// Every control field starts with its own instance, so none of them is null when
        /// AttachEventHandlers runs. The handlers below are attached to whichever instance each
        /// field holds at that moment.
        /// </summary>
        internal Button btnClose = new Button();
        internal Button idBtnMethodTest = new Button();
        internal CheckBox chkDebugMode = new CheckBox();
        internal TextBox tbGlobalSpeed = new TextBox();
        internal Button btnSetGlobalSpeed = new Button();
        internal Button btnConnect = new Button();
        internal TextBox tbConnectStatus = new TextBox();
        internal ListView listviewPlate = new ListView();
        internal ComboBox idArmComboBox = new ComboBox();
        internal TextBox tbPlate = new TextBox();
        internal CheckBox chkIsGrabHold = new CheckBox();
        internal ComboBox cmbLabwareName = new ComboBox();
        internal RadioButton rbPos1 = new RadioButton();
        internal TextBox tbXMovePos1 = new TextBox();
        internal TextBox tbYMovePos1 = new TextBox();
        internal TextBox tbZMovePos1 = new TextBox();
        internal TextBox tbRMovePos1 = new TextBox();
        internal RadioButton rbPos2 = new RadioButton();
        internal TextBox tbXMovePos2 = new TextBox();
        internal TextBox tbYMovePos2 = new TextBox();
        internal TextBox tbZMovePos2 = new TextBox();
        internal TextBox tbRMovePos2 = new TextBox();
        internal RadioButton rbPos3 = new RadioButton();
        internal TextBox tbXMovePos3 = new TextBox();
        internal TextBox tbYMovePos3 = new TextBox();
        internal TextBox tbZMovePos3 = new TextBox();
        internal TextBox tbRMovePos3 = new TextBox();
        internal RadioButton rbPos4 = new RadioButton();
        internal TextBox tbXMovePos4 = new TextBox();
        internal TextBox tbYMovePos4 = new TextBox();
        internal TextBox tbZMovePos4 = new TextBox();
        internal TextBox tbRMovePos4 = new TextBox();
        internal Button idBtnMoveTo = new Button();
        internal Button idBtnEdit = new Button();
        internal Button idBtnTeach = new Button();
        internal Button idBtnCalculate = new Button();
        internal CheckBox chkPitchCheckAndApply = new CheckBox();
        internal Button idBtnCheckAndApply = new Button();
        internal ComboBox head = new ComboBox();
        internal ComboBox channel = new ComboBox();
        internal TextBox tbXCurPos = new TextBox();
        internal TextBox tbYCurPos = new TextBox();
        internal TextBox tbZCurPos = new TextBox();
        internal TextBox tbDCurPos = new TextBox();
        internal TextBlock tbXMoveStatus = new TextBlock();
        internal TextBox tbXDestPos = new TextBox();
        internal TextBlock tbYMoveStatus = new TextBlock();
        internal TextBox tbYDestPos = new TextBox();
        internal TextBlock tbZMoveStatus = new TextBlock();
        internal TextBox tbZDestPos = new TextBox();
        internal TextBlock tbDMoveStatus = new TextBlock();
        internal TextBox tbDDestPos = new TextBox();
        internal Button idBtnZUp = new Button();
        internal Button idBtnUpRight = new Button();
        internal Button idBtnAspirate = new Button();
        internal Button idBtnDispense = new Button();
        internal Button idBtnTipEmpty = new Button();
        internal Button idBtnCheckTip = new Button();
        internal Button idBtnDropDiti = new Button();
        internal Button idBtnXLeft = new Button();
        internal Button idBtnXRight = new Button();
        internal Button idBtnLeftDown = new Button();
        internal Button idBtnZDown = new Button();
        internal ComboBox JogMoveStep = new ComboBox();
        internal CheckBox chkLiquidVolume = new CheckBox();
        internal TextBox txtLiquidVolume = new TextBox();
        internal ComboBox TipTestType = new ComboBox();
        internal Button idBtnXYZMove = new Button();
        internal Button idBtnXYZPause = new Button();
        internal Button idBtnXYZStop = new Button();
        internal Button idBtnXYZHome = new Button();
        internal Button idBtnTest = new Button();
        internal Button idBtnTestTips = new Button();
        internal Grid gridgripperView = new Grid();
        internal TextBox tbGrabYCurPos = new TextBox();
        internal TextBox tbGrabZCurPos = new TextBox();
        internal TextBox tbGrabRCurPos = new TextBox();
        internal TextBox tbGrabCurPos = new TextBox();
        internal TextBlock tbGrabYMoveStatus = new TextBlock();
        internal TextBlock tbGrabZMoveStatus = new TextBlock();
        internal TextBlock tbGrabRMoveStatus = new TextBlock();
        internal TextBlock tbGrabMoveStatus = new TextBlock();
        internal TextBox tbGrabYDestPos = new TextBox();
        internal TextBox tbGrabZDestPos = new TextBox();
        internal TextBox tbGrabRDestPos = new TextBox();
        internal TextBox tbGrabDestPos = new TextBox();
        internal CheckBox chkIsLoosenFirst = new CheckBox();
        internal Grid gridgripperOperate = new Grid();
        internal Button idBtnGrabUp = new Button();
        internal Button idBtnGrabBack = new Button();
        internal Button idBtnGrabClose = new Button();
        internal Button idBtnGrabOpen = new Button();
        internal Button idBtnGrabCWRotate = new Button();
        internal Button idBtnGrabCCWRotate = new Button();
        internal Button idBtnGrabForward = new Button();
        internal Button idBtnGrabDown = new Button();
        internal Button idBtnGrabMove = new Button();
        internal Button idBtnGrabPause = new Button();
        internal Button idBtnGrabStop = new Button();
        internal Button idBtnTest_Home = new Button();
        internal Button idBtnTest_SetSpeed = new Button();
        internal Button idBtnTest_Move = new Button();
        internal Button idBtnTest_Stop = new Button();
        internal Button idBtnTestGripper = new Button();
        internal Button idBtnRepeatMove = new Button();
        internal Button idBtnTestChoice = new Button();
        internal Button idBtnTestLiqDet = new Button();
        internal Button idBtnTestTip = new Button();
        internal Button idBtnTestGrabRotateHome = new Button();
        internal Button idBtnTestGrabRotateMove = new Button();
        internal Button idBtnTestGrabGripMove = new Button();
        internal TextBox tbGripperCount = new TextBox();

        /// <summary>
        /// Hooks every control event once. Calling it a second time would subscribe each handler
        /// again, so every click, press or selection would run its handler twice. It is kept apart
        /// from Loaded because WPF can raise Loaded and Unloaded more than once for the same
        /// control, for example when it is taken out of the visual tree and put back.
        /// </summary>
        private void AttachEventHandlers()
        {
            // Loaded and Unloaded come as a pair; anything started in the Loaded handler is
            // expected to be stopped in the Unloaded handler, since the control can be loaded
            // again later.
            Loaded += new RoutedEventHandler(DeviceCalibrationSH_Loaded);
            Unloaded += new RoutedEventHandler(DeviceCalibrationSH_Unloaded);

            btnClose.Click += new RoutedEventHandler(BtnClose_Click);
            idBtnMethodTest.Click += new RoutedEventHandler(IdBtnMethodTest_Click);
            // Checked and Unchecked are separate events, so both must be hooked for debug mode to
            // follow the box in both directions.
            chkDebugMode.Checked += new RoutedEventHandler(ChkDebugMode_Checked);
            chkDebugMode.Unchecked += new RoutedEventHandler(ChkDebugMode_Unchecked);
            btnSetGlobalSpeed.Click += new RoutedEventHandler(BtnSetGlobalSpeed_Click);
            btnConnect.Click += new RoutedEventHandler(BtnConnect_Click);
            // SelectionChanged also fires when the selection is cleared, so its handlers can see
            // an empty selection as well as a new item.
            listviewPlate.SelectionChanged += new SelectionChangedEventHandler(ListviewPlate_SelectionChanged);
            idArmComboBox.SelectionChanged += new SelectionChangedEventHandler(IdArmComboBox_SelectionChanged);

            idBtnMoveTo.Click += new RoutedEventHandler(IdBtnMoveTo_Click);
            idBtnEdit.Click += new RoutedEventHandler(IdBtnEdit_Click);
            idBtnTeach.Click += new RoutedEventHandler(IdBtnTeach_Click);
            idBtnCalculate.Click += new RoutedEventHandler(IdBtnCalculate_Click);
            idBtnCheckAndApply.Click += new RoutedEventHandler(IdBtnCheckAndApply_Click);
            head.SelectionChanged += new SelectionChangedEventHandler(Head_SelectionChanged);
            channel.SelectionChanged += new SelectionChangedEventHandler(Channel_SelectionChanged);

            // Jog buttons use the tunnelling Preview mouse events rather than Click. Button
            // handles MouseLeftButtonDown itself, so only the Preview events reliably report both
            // the press and the release, and together they give hold-to-move behaviour. Every jog
            // button shares the same two handlers, so those handlers must use the sender to tell
            // which direction was pressed.
            idBtnZUp.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonDown);
            idBtnZUp.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonUp);
            idBtnUpRight.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonDown);
            idBtnUpRight.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonUp);
            // Aspirate is wired to both the jog press and release handlers and to Click. With the
            // default release click mode, one press runs the down handler, then the up handler,
            // and then Click last, so the click handler runs after the jog release has been
            // handled.
            idBtnAspirate.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonDown);
            idBtnAspirate.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonUp);
            idBtnAspirate.Click += new RoutedEventHandler(IdBtnAspirate_Click);
            // Dispense uses the same three-event wiring as Aspirate, with the same order on each
            // press: press, release, then Click.
            idBtnDispense.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonDown);
            idBtnDispense.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonUp);
            idBtnDispense.Click += new RoutedEventHandler(IdBtnDispense_Click);
            // Tip-empty, tip-check and tip-drop act once per click and have no press-and-hold
            // behaviour.
            idBtnTipEmpty.Click += new RoutedEventHandler(IdBtnTipEmpty_Click);
            idBtnCheckTip.Click += new RoutedEventHandler(IdBtnCheckTip_Click);
            idBtnDropDiti.Click += new RoutedEventHandler(IdBtnDropDiti_Click);
            idBtnXLeft.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonDown);
            idBtnXLeft.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonUp);
            idBtnXRight.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonDown);
            idBtnXRight.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonUp);
            idBtnLeftDown.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonDown);
            idBtnLeftDown.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonUp);
            idBtnZDown.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonDown);
            idBtnZDown.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonUp);

            // Move, pause, stop and home for the pipetting arm are single-click actions, separate
            // from the hold-to-jog buttons above.
            idBtnXYZMove.Click += new RoutedEventHandler(IdBtnXYZMove_Click);
            idBtnXYZPause.Click += new RoutedEventHandler(IdBtnXYZPause_Click);
            idBtnXYZStop.Click += new RoutedEventHandler(IdBtnXYZStop_Click);
            idBtnXYZHome.Click += new RoutedEventHandler(IdBtnXYZHome_Click);
            idBtnTest.Click += new RoutedEventHandler(IdBtnTest_Click);
            idBtnTestTips.Click += new RoutedEventHandler(IdBtnTestTips_Click);

            // Gripper jog buttons follow the same pattern as the arm jog buttons, but they use
            // their own pair of handlers, so gripper motion is kept apart from arm motion. The
            // shared handlers again tell the direction or action from the sender.
            idBtnGrabUp.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonDown);
            idBtnGrabUp.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonUp);
            idBtnGrabBack.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonDown);
            idBtnGrabBack.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonUp);
            idBtnGrabClose.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonDown);
            idBtnGrabClose.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonUp);
            idBtnGrabOpen.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonDown);
            idBtnGrabOpen.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonUp);
            idBtnGrabCWRotate.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonDown);
            idBtnGrabCWRotate.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonUp);
            idBtnGrabCCWRotate.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonDown);
            idBtnGrabCCWRotate.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonUp);
            idBtnGrabForward.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonDown);
            idBtnGrabForward.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonUp);
            idBtnGrabDown.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonDown);
            idBtnGrabDown.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonUp);
            // Gripper move, pause and stop are single-click actions that pair with the gripper jog
            // buttons above.
            idBtnGrabMove.Click += new RoutedEventHandler(IdBtnGrabMove_Click);
            idBtnGrabPause.Click += new RoutedEventHandler(IdBtnGrabPause_Click);
            idBtnGrabStop.Click += new RoutedEventHandler(IdBtnGrabStop_Click);

            // These test buttons each have their own click handler, and none of them uses the
            // press-and-release wiring.
            idBtnTest_Home.Click += new RoutedEventHandler(IdBtnTest_Home_Click);
            idBtnTest_SetSpeed.Click += new RoutedEventHandler(IdBtnTest_SetSpeed_Click);
            idBtnTest_Move.Click += new RoutedEventHandler(IdBtnTest_Move_Click);
            idBtnTest_Stop.Click += new RoutedEventHandler(IdBtnTest_Stop_Click);
            idBtnTestGripper.Click += new RoutedEventHandler(IdBtnTestGripper_Click);
            idBtnRepeatMove.Click += new RoutedEventHandler(IdBtnRepeatMove_Click);
            idBtnTestChoice.Click += new RoutedEventHandler(IdBtnTestChoice_Click);
            idBtnTestLiqDet.Click += new RoutedEventHandler(IdBtnTestLiqDet_Click);
            idBtnTestTip.Click += new RoutedEventHandler(IdBtnTestTip_Click);
            idBtnTestGrabRotateHome.Click += new RoutedEventHandler(IdBtnTestGrabRotateHome_Click);
            idBtnTestGrabRotateMove.Click += new RoutedEventHandler(IdBtnTestGrabRotateMove_Click);
            idBtnTestGrabGripMove.Click += new RoutedEventHandler(IdBtnTestGrabGripMove_Click);
        }
    }
}
