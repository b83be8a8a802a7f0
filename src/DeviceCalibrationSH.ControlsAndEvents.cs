/*
 * Declares the controls of the DeviceCalibrationSH user control as internal fields and wires their
 * events to handler methods of the same partial class in AttachEventHandlers. Each field gets a
 * new instance at construction. Lifetime events, connection and selection controls, position
 * teaching, the press-and-hold jog buttons, XYZ motion and gripper tests are all routed from here
 * to handlers defined elsewhere in the class. Jog buttons use the tunnelling mouse-down and
 * mouse-up events instead of Click, so a motion starts on press and is cancelled on release. Every
 * subscription uses +=, so AttachEventHandlers must run once per instance, or each handler fires
 * as many times as it was attached.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PropertyChanged;

namespace DriverTest.UIView
{

    //AddINotifyPropertyChangedInterface 为第三方通知

    public partial class DeviceCalibrationSH : UserControl
    {
        /// <summary>
        /// Each field is initialized inline, and field initializers run before any constructor
        /// body, so no control is null when AttachEventHandlers subscribes to it.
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
        /// <summary>
        /// Four teach positions follow, each a radio button plus X, Y, Z and R text boxes, all
        /// named with the same numeric suffix from 1 to 4.
        /// </summary>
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
        /// <summary>
        /// Current-position readouts for the X, Y, Z and D axes.
        /// </summary>
        internal TextBox tbXCurPos = new TextBox();
        internal TextBox tbYCurPos = new TextBox();
        internal TextBox tbZCurPos = new TextBox();
        internal TextBox tbDCurPos = new TextBox();
        /// <summary>
        /// For each of X, Y, Z and D in turn, a TextBlock shows the move status and the TextBox
        /// after it holds the destination.
        /// </summary>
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
        /// <summary>
        /// The gripper fields after this grid repeat the axis pattern for grab Y, Z, R and the grip
        /// itself: a current-position TextBox, a status TextBlock and a destination TextBox each.
        /// </summary>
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
        /// The lambda subscriptions below keep no delegate reference, so they cannot be detached
        /// later with -=. Calling this method a second time would attach every handler again.
        /// </summary>
        private void AttachEventHandlers()
        {
            // Both Loaded handlers are on the same event and are invoked in subscription order, so
            // openWindow is called before UserControl_Loaded. Swapping these two lines swaps that
            // order.
            Loaded += new RoutedEventHandler(openWindow);
            Loaded += new RoutedEventHandler(UserControl_Loaded);
            Unloaded += new RoutedEventHandler(UserControl_Unloaded);

            btnClose.Click += new RoutedEventHandler(BtnClose_Click);
            idBtnMethodTest.Click += new RoutedEventHandler(StrengthtensionConfig_Button_Click);
            btnConnect.Click += new RoutedEventHandler(BtnConnect_Click);
            listviewPlate.SelectionChanged += new SelectionChangedEventHandler(listviewPlate_SelectionChanged);
            idArmComboBox.SelectionChanged += new SelectionChangedEventHandler(ArmIdComboBox_SelectionChanged);

            // The lambda drops sender and the event arguments and calls AsyncDeviceCalibration
            // with no parameters. A returned value, if any, is not awaited or used by the handler.
            idBtnMoveTo.Click += (sender, e) => AsyncDeviceCalibration();
            idBtnEdit.Click += new RoutedEventHandler(SavePos_Click);
            idBtnTeach.Click += new RoutedEventHandler(FeedPos_Click1);
            idBtnCalculate.Click += new RoutedEventHandler(GoStartR2Calibration);
            idBtnCheckAndApply.Click += new RoutedEventHandler(platebtnSetP_Click);
            head.SelectionChanged += new SelectionChangedEventHandler(head_SelectionChanged);

            // Press-and-hold jog: pressing raises the tunnelling PreviewMouseLeftButtonDown, which
            // calls Run_Click, and releasing raises PreviewMouseLeftButtonUp, which calls
            // _CancelMove. Preview events are used because Button itself handles the plain
            // left-button events to produce Click. Every jog button shares this same pair of
            // handlers, so the sender argument is what tells them apart.
            idBtnZUp.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(Run_Click);
            idBtnZUp.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(_CancelMove);
            idBtnUpRight.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(Run_Click);
            idBtnUpRight.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(_CancelMove);
            idBtnAspirate.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(Run_Click);
            idBtnAspirate.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(_CancelMove);
            // Aspirate also has a Click handler. On release, the preview mouse-up reaches
            // _CancelMove first, during the tunnelling phase. Click is raised afterwards by the
            // button's own mouse-up handling and calls BtnAspirate_Click, unless a preview handler
            // marked the event handled.
            idBtnAspirate.Click += new RoutedEventHandler(BtnAspirate_Click);
            // Dispense uses the same three handlers as Aspirate, in the same order: Run_Click on
            // press, then _CancelMove on release, then BtnDispense_Click through Click.
            idBtnDispense.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(Run_Click);
            idBtnDispense.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(_CancelMove);
            idBtnDispense.Click += new RoutedEventHandler(BtnDispense_Click);
            // Tip-check acts once per click and has no press-and-hold behaviour.
            idBtnCheckTip.Click += new RoutedEventHandler(BtnCheckTip_Click);
            idBtnXLeft.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(Run_Click);
            idBtnXLeft.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(_CancelMove);
            idBtnXRight.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(Run_Click);
            idBtnXRight.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(_CancelMove);
            idBtnLeftDown.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(Run_Click);
            idBtnLeftDown.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(_CancelMove);
            idBtnZDown.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(Run_Click);
            idBtnZDown.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(_CancelMove);

            // Move, pause and stop for XYZ are plain Click handlers that act once on release, not
            // while the button is held.
            idBtnXYZMove.Click += new RoutedEventHandler(BtnNodeMove_Click);
            idBtnXYZPause.Click += new RoutedEventHandler(BtnXYZPause_Click);
            idBtnXYZStop.Click += new RoutedEventHandler(BtnXYZStop_Click);
            // Home ignores the event arguments and calls XYZHome with no parameters.
            idBtnXYZHome.Click += (sender, e) => XYZHome();
            idBtnTestTips.Click += new RoutedEventHandler(Btn_TipTest_Click);

            // Gripper move is a single-click action.
            idBtnGrabMove.Click += (sender, e) => btnMoveToDest_Click();

            // As with the other lambdas, whatever OnRunAsync returns is discarded, so a returned
            // Task, if any, is not awaited by this handler.
            idBtnTestGripper.Click += (sender, e) => OnRunAsync();
            // Each of the three gripper test buttons, rotate home, rotate move and grip move, gets
            // its own named handler, so each test can be changed without touching the others.
            idBtnTestGrabRotateHome.Click += new RoutedEventHandler(BtnTestGrabRotateHome_Click);
            idBtnTestGrabRotateMove.Click += new RoutedEventHandler(BtnTestGrabRotateMove_Click);
            idBtnTestGrabGripMove.Click += new RoutedEventHandler(BtnTestGrabGripMove_Click);
        }
    }
}
