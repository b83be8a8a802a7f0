/*
 * Connects the named elements of the calibration view's XAML to this class. As WPF's XAML loader
 * builds the view, it calls Connect once for each numbered element, passing the id and the new
 * object. The switch stores that object in a field and subscribes its event handlers. The ids run
 * from 1 to 113 and group into areas: global speed and connection, plate and arm selection, four
 * taught positions, pipetting-arm jog and status, gripper jog and status, and a bank of test
 * buttons. Arm and gripper jog buttons share one pair of press and release handlers per group, so
 * those handlers must tell the buttons apart by sender.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using DriverLib.Engine;
using PropertyChanged;
using MahApps.Metro;
using MahApps.Metro.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationLite.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class DeviceCalibrationLite : UserControl, IComponentConnector
    {
        /// <summary>
        /// Gets its result purely from the id: each case casts target to the element type the view
        /// declares for that id, assigns it to the matching field, and attaches handlers with +=.
        /// The ids must stay in step with the XAML. If an element with another type arrives under
        /// an id, the cast throws InvalidCastException. If the ids shift, fields end up holding the
        /// wrong controls. A field stays null until its case has run, so code that reads it before
        /// its element is connected sees null.
        /// </summary>
        void IComponentConnector.Connect(int connectionId, object target)
        {
            // Only the cases that attach handlers give an element behaviour; the many cases that
            // only assign a field leave that control passive, read or written by other code
            // through the field.
            switch (connectionId)
            {
                // Id 1 is the control itself, so the cast is to DeviceCalibrationLite rather than
                // to a child element. Subscribing Loaded and Unloaded here means both handlers run
                // each time the control enters or leaves the visual tree, which can happen more
                // than once for one instance.
                case 1:
                    ((DeviceCalibrationLite)target).Loaded += new RoutedEventHandler(UserControl_Loaded);
                    ((DeviceCalibrationLite)target).Unloaded += new RoutedEventHandler(UserControl_Unloaded);
                    break;
                // The close button and the method-test button each get a single Click handler and
                // no preview handlers, unlike the jog buttons further down.
                case 2:
                    btnClose = (Button)target;
                    btnClose.Click += new RoutedEventHandler(btnClose_Click);
                    break;
                case 3:
                    idBtnMethodTest = (Button)target;
                    idBtnMethodTest.Click += new RoutedEventHandler(idBtnMethodTest_Click);
                    break;
                case 4:
                    // Checked and Unchecked go to separate handlers, so each handler fires only on
                    // its own transition. Setting IsChecked from code raises them as well, not
                    // only a user click.
                    chkDebugMode = (CheckBox)target;
                    chkDebugMode.Checked += new RoutedEventHandler(chkDebugMode_Checked);
                    chkDebugMode.Unchecked += new RoutedEventHandler(chkDebugMode_Unchecked);
                    break;
                case 5:
                    // The global speed box gets no handler; its text is reachable only through
                    // tbGlobalSpeed, while applying it is wired to btnSetGlobalSpeed at id 6.
                    tbGlobalSpeed = (TextBox)target;
                    break;
                case 6:
                    btnSetGlobalSpeed = (Button)target;
                    btnSetGlobalSpeed.Click += new RoutedEventHandler(btnSetGlobalSpeed_Click);
                    break;
                case 7:
                    btnConnect = (Button)target;
                    btnConnect.Click += new RoutedEventHandler(btnConnect_Click);
                    break;
                case 8:
                    // The connection status box is assigned but gets no events, so it only shows
                    // what other code writes into it.
                    tbConnectStatus = (TextBox)target;
                    break;
                case 9:
                    // The plate list and the arm combo box (id 10) both react through
                    // SelectionChanged, which also fires when the selection is changed in code,
                    // not only by the user.
                    listviewPlate = (ListView)target;
                    listviewPlate.SelectionChanged += new SelectionChangedEventHandler(listviewPlate_SelectionChanged);
                    break;
                case 10:
                    idArmComboBox = (ComboBox)target;
                    idArmComboBox.SelectionChanged += new SelectionChangedEventHandler(idArmComboBox_SelectionChanged);
                    break;
                case 11:
                    tbPlate = (TextBox)target;
                    break;
                case 12:
                    // The grab-hold check box and the labware combo box are only stored; their
                    // values are read elsewhere rather than raising events here.
                    chkIsGrabHold = (CheckBox)target;
                    break;
                case 13:
                    cmbLabwareName = (ComboBox)target;
                    break;
                case 14:
                    // Ids 14 to 33 form four blocks of five: a radio button, then the X, Y, Z and
                    // R text boxes of that position. For example, id 19 is rbPos2 and ids 20 to 23
                    // are tbXMovePos2 through tbRMovePos2. None of these get handlers.
                    rbPos1 = (RadioButton)target;
                    break;
                case 15:
                    tbXMovePos1 = (TextBox)target;
                    break;
                case 16:
                    tbYMovePos1 = (TextBox)target;
                    break;
                case 17:
                    tbZMovePos1 = (TextBox)target;
                    break;
                case 18:
                    tbRMovePos1 = (TextBox)target;
                    break;
                case 19:
                    rbPos2 = (RadioButton)target;
                    break;
                case 20:
                    tbXMovePos2 = (TextBox)target;
                    break;
                case 21:
                    tbYMovePos2 = (TextBox)target;
                    break;
                case 22:
                    tbZMovePos2 = (TextBox)target;
                    break;
                case 23:
                    tbRMovePos2 = (TextBox)target;
                    break;
                case 24:
                    rbPos3 = (RadioButton)target;
                    break;
                case 25:
                    tbXMovePos3 = (TextBox)target;
                    break;
                case 26:
                    tbYMovePos3 = (TextBox)target;
                    break;
                case 27:
                    tbZMovePos3 = (TextBox)target;
                    break;
                case 28:
                    tbRMovePos3 = (TextBox)target;
                    break;
                case 29:
                    rbPos4 = (RadioButton)target;
                    break;
                case 30:
                    tbXMovePos4 = (TextBox)target;
                    break;
                case 31:
                    tbYMovePos4 = (TextBox)target;
                    break;
                case 32:
                    tbZMovePos4 = (TextBox)target;
                    break;
                case 33:
                    tbRMovePos4 = (TextBox)target;
                    break;
                case 34:
                    // Move, edit, teach and calculate act on the positions above and each has its
                    // own Click handler.
                    idBtnMoveTo = (Button)target;
                    idBtnMoveTo.Click += new RoutedEventHandler(idBtnMoveTo_Click);
                    break;
                case 35:
                    idBtnEdit = (Button)target;
                    idBtnEdit.Click += new RoutedEventHandler(idBtnEdit_Click);
                    break;
                case 36:
                    idBtnTeach = (Button)target;
                    idBtnTeach.Click += new RoutedEventHandler(idBtnTeach_Click);
                    break;
                case 37:
                    idBtnCalculate = (Button)target;
                    idBtnCalculate.Click += new RoutedEventHandler(idBtnCalculate_Click);
                    break;
                case 38:
                    // The pitch check box has no handler; only the check-and-apply button at id 39
                    // responds to clicks.
                    chkPitchCheckAndApply = (CheckBox)target;
                    break;
                case 39:
                    idBtnCheckAndApply = (Button)target;
                    idBtnCheckAndApply.Click += new RoutedEventHandler(idBtnCheckAndApply_Click);
                    break;
                case 40:
                    // The head and channel combo boxes each have their own SelectionChanged
                    // handler, so changing either one raises a separate event.
                    head = (ComboBox)target;
                    head.SelectionChanged += new SelectionChangedEventHandler(head_SelectionChanged);
                    break;
                case 41:
                    channel = (ComboBox)target;
                    channel.SelectionChanged += new SelectionChangedEventHandler(channel_SelectionChanged);
                    break;
                case 42:
                    // Ids 42 to 45 are the current-position boxes for X, Y, Z and D. Ids 46 to 53
                    // then alternate per axis between a TextBlock for move status and a TextBox
                    // for destination: X uses 46 and 47, Y 48 and 49, Z 50 and 51, D 52 and 53.
                    // Status elements are TextBlocks, not TextBoxes, so their casts differ.
                    tbXCurPos = (TextBox)target;
                    break;
                case 43:
                    tbYCurPos = (TextBox)target;
                    break;
                case 44:
                    tbZCurPos = (TextBox)target;
                    break;
                case 45:
                    tbDCurPos = (TextBox)target;
                    break;
                case 46:
                    tbXMoveStatus = (TextBlock)target;
                    break;
                case 47:
                    tbXDestPos = (TextBox)target;
                    break;
                case 48:
                    tbYMoveStatus = (TextBlock)target;
                    break;
                case 49:
                    tbYDestPos = (TextBox)target;
                    break;
                case 50:
                    tbZMoveStatus = (TextBlock)target;
                    break;
                case 51:
                    tbZDestPos = (TextBox)target;
                    break;
                case 52:
                    tbDMoveStatus = (TextBlock)target;
                    break;
                case 53:
                    tbDDestPos = (TextBox)target;
                    break;
                case 54:
                    // Every arm jog button gets the same two handlers,
                    // JogButton_PreviewMouseLeftButtonDown and JogButton_PreviewMouseLeftButtonUp.
                    // Press and release therefore reach one shared pair, which must use sender to
                    // know the direction. Preview events tunnel, so they run before the button's
                    // own mouse handling.
                    idBtnZUp = (Button)target;
                    idBtnZUp.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonDown);
                    idBtnZUp.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonUp);
                    break;
                case 55:
                    idBtnUpRight = (Button)target;
                    idBtnUpRight.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonDown);
                    idBtnUpRight.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonUp);
                    break;
                case 56:
                    // Aspirate and dispense get the shared jog preview handlers and also a Click
                    // handler. A single press and release runs the jog handlers first and then, on
                    // release, Click.
                    idBtnAspirate = (Button)target;
                    idBtnAspirate.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonDown);
                    idBtnAspirate.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonUp);
                    idBtnAspirate.Click += new RoutedEventHandler(idBtnAspirate_Click);
                    break;
                case 57:
                    idBtnDispense = (Button)target;
                    idBtnDispense.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonDown);
                    idBtnDispense.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonUp);
                    idBtnDispense.Click += new RoutedEventHandler(idBtnDispense_Click);
                    break;
                case 58:
                    // Tip-empty, check-tip and drop buttons are plain Click buttons with no jog
                    // behaviour.
                    idBtnTipEmpty = (Button)target;
                    idBtnTipEmpty.Click += new RoutedEventHandler(idBtnTipEmpty_Click);
                    break;
                case 59:
                    idBtnCheckTip = (Button)target;
                    idBtnCheckTip.Click += new RoutedEventHandler(idBtnCheckTip_Click);
                    break;
                case 60:
                    idBtnDropDiti = (Button)target;
                    idBtnDropDiti.Click += new RoutedEventHandler(idBtnDropDiti_Click);
                    break;
                case 61:
                    idBtnXLeft = (Button)target;
                    idBtnXLeft.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonDown);
                    idBtnXLeft.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonUp);
                    break;
                case 62:
                    idBtnXRight = (Button)target;
                    idBtnXRight.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonDown);
                    idBtnXRight.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonUp);
                    break;
                case 63:
                    idBtnLeftDown = (Button)target;
                    idBtnLeftDown.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonDown);
                    idBtnLeftDown.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonUp);
                    break;
                case 64:
                    idBtnZDown = (Button)target;
                    idBtnZDown.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonDown);
                    idBtnZDown.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonUp);
                    break;
                case 65:
                    // JogMoveStep is a combo box field despite its name; it has no handler, so the
                    // chosen step is only read when needed.
                    JogMoveStep = (ComboBox)target;
                    break;
                case 66:
                    // The liquid-volume check box, its text box and the TipTestType combo box are
                    // stored without events.
                    chkLiquidVolume = (CheckBox)target;
                    break;
                case 67:
                    txtLiquidVolume = (TextBox)target;
                    break;
                case 68:
                    TipTestType = (ComboBox)target;
                    break;
                case 69:
                    // Move, pause, stop and home for the arm each have a dedicated Click handler.
                    idBtnXYZMove = (Button)target;
                    idBtnXYZMove.Click += new RoutedEventHandler(idBtnXYZMove_Click);
                    break;
                case 70:
                    idBtnXYZPause = (Button)target;
                    idBtnXYZPause.Click += new RoutedEventHandler(idBtnXYZPause_Click);
                    break;
                case 71:
                    idBtnXYZStop = (Button)target;
                    idBtnXYZStop.Click += new RoutedEventHandler(idBtnXYZStop_Click);
                    break;
                case 72:
                    idBtnXYZHome = (Button)target;
                    idBtnXYZHome.Click += new RoutedEventHandler(idBtnXYZHome_Click);
                    break;
                case 73:
                    idBtnTest = (Button)target;
                    idBtnTest.Click += new RoutedEventHandler(idBtnTest_Click);
                    break;
                case 74:
                    idBtnTestTips = (Button)target;
                    idBtnTestTips.Click += new RoutedEventHandler(idBtnTestTips_Click);
                    break;
                case 75:
                    // gridgripperView and gridgripperOperate (id 89) are grids that hold the
                    // gripper area. Ids 76 to 87 are grouped by kind, not by axis: four
                    // current-position boxes (Y, Z, R, then a fourth with no axis letter), four
                    // status TextBlocks, then four destination boxes. For example, the R
                    // destination is id 86, eight ids after its current position at 78.
                    gridgripperView = (Grid)target;
                    break;
                case 76:
                    tbGrabYCurPos = (TextBox)target;
                    break;
                case 77:
                    tbGrabZCurPos = (TextBox)target;
                    break;
                case 78:
                    tbGrabRCurPos = (TextBox)target;
                    break;
                case 79:
                    tbGrabCurPos = (TextBox)target;
                    break;
                case 80:
                    tbGrabYMoveStatus = (TextBlock)target;
                    break;
                case 81:
                    tbGrabZMoveStatus = (TextBlock)target;
                    break;
                case 82:
                    tbGrabRMoveStatus = (TextBlock)target;
                    break;
                case 83:
                    tbGrabMoveStatus = (TextBlock)target;
                    break;
                case 84:
                    tbGrabYDestPos = (TextBox)target;
                    break;
                case 85:
                    tbGrabZDestPos = (TextBox)target;
                    break;
                case 86:
                    tbGrabRDestPos = (TextBox)target;
                    break;
                case 87:
                    tbGrabDestPos = (TextBox)target;
                    break;
                case 88:
                    // The loosen-first check box is only stored; no handler reacts to it changing.
                    chkIsLoosenFirst = (CheckBox)target;
                    break;
                case 89:
                    gridgripperOperate = (Grid)target;
                    break;
                case 90:
                    // Ids 90 to 97 are the eight gripper jog buttons. They all share
                    // GrabButton_PreviewMouseLeftButtonDown and
                    // GrabButton_PreviewMouseLeftButtonUp, which are separate from the arm jog
                    // pair, and none has a Click handler.
                    idBtnGrabUp = (Button)target;
                    idBtnGrabUp.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonDown);
                    idBtnGrabUp.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonUp);
                    break;
                case 91:
                    idBtnGrabBack = (Button)target;
                    idBtnGrabBack.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonDown);
                    idBtnGrabBack.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonUp);
                    break;
                case 92:
                    idBtnGrabClose = (Button)target;
                    idBtnGrabClose.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonDown);
                    idBtnGrabClose.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonUp);
                    break;
                case 93:
                    idBtnGrabOpen = (Button)target;
                    idBtnGrabOpen.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonDown);
                    idBtnGrabOpen.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonUp);
                    break;
                case 94:
                    idBtnGrabCWRotate = (Button)target;
                    idBtnGrabCWRotate.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonDown);
                    idBtnGrabCWRotate.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonUp);
                    break;
                case 95:
                    idBtnGrabCCWRotate = (Button)target;
                    idBtnGrabCCWRotate.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonDown);
                    idBtnGrabCCWRotate.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonUp);
                    break;
                case 96:
                    idBtnGrabForward = (Button)target;
                    idBtnGrabForward.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonDown);
                    idBtnGrabForward.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonUp);
                    break;
                case 97:
                    idBtnGrabDown = (Button)target;
                    idBtnGrabDown.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonDown);
                    idBtnGrabDown.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GrabButton_PreviewMouseLeftButtonUp);
                    break;
                case 98:
                    // Move, pause and stop for the gripper use Click handlers of their own.
                    idBtnGrabMove = (Button)target;
                    idBtnGrabMove.Click += new RoutedEventHandler(idBtnGrabMove_Click);
                    break;
                case 99:
                    idBtnGrabPause = (Button)target;
                    idBtnGrabPause.Click += new RoutedEventHandler(idBtnGrabPause_Click);
                    break;
                case 100:
                    idBtnGrabStop = (Button)target;
                    idBtnGrabStop.Click += new RoutedEventHandler(idBtnGrabStop_Click);
                    break;
                case 101:
                    // Ids 101 to 112 are test buttons, each with its own Click handler, covering
                    // homing, speed, move, stop, gripper, repeat, choice, liquid detection, tip
                    // and gripper rotate or grip moves.
                    idBtnTest_Home = (Button)target;
                    idBtnTest_Home.Click += new RoutedEventHandler(idBtnTest_Home_Click);
                    break;
                case 102:
                    idBtnTest_SetSpeed = (Button)target;
                    idBtnTest_SetSpeed.Click += new RoutedEventHandler(idBtnTest_SetSpeed_Click);
                    break;
                case 103:
                    idBtnTest_Move = (Button)target;
                    idBtnTest_Move.Click += new RoutedEventHandler(idBtnTest_Move_Click);
                    break;
                case 104:
                    idBtnTest_Stop = (Button)target;
                    idBtnTest_Stop.Click += new RoutedEventHandler(idBtnTest_Stop_Click);
                    break;
                case 105:
                    idBtnTestGripper = (Button)target;
                    idBtnTestGripper.Click += new RoutedEventHandler(idBtnTestGripper_Click);
                    break;
                case 106:
                    idBtnRepeatMove = (Button)target;
                    idBtnRepeatMove.Click += new RoutedEventHandler(idBtnRepeatMove_Click);
                    break;
                case 107:
                    idBtnTestChoice = (Button)target;
                    idBtnTestChoice.Click += new RoutedEventHandler(idBtnTestChoice_Click);
                    break;
                case 108:
                    idBtnTestLiqDet = (Button)target;
                    idBtnTestLiqDet.Click += new RoutedEventHandler(idBtnTestLiqDet_Click);
                    break;
                case 109:
                    idBtnTestTip = (Button)target;
                    idBtnTestTip.Click += new RoutedEventHandler(idBtnTestTip_Click);
                    break;
                case 110:
                    idBtnTestGrabRotateHome = (Button)target;
                    idBtnTestGrabRotateHome.Click += new RoutedEventHandler(idBtnTestGrabRotateHome_Click);
                    break;
                case 111:
                    idBtnTestGrabRotateMove = (Button)target;
                    idBtnTestGrabRotateMove.Click += new RoutedEventHandler(idBtnTestGrabRotateMove_Click);
                    break;
                case 112:
                    idBtnTestGrabGripMove = (Button)target;
                    idBtnTestGrabGripMove.Click += new RoutedEventHandler(idBtnTestGrabGripMove_Click);
                    break;
                case 113:
                    // tbGripperCount at id 113 is the last id; it gets no handler.
                    tbGripperCount = (TextBox)target;
                    break;
                default:
                    // Any id outside 1 to 113 attaches nothing and only sets _contentLoaded to
                    // true.
                    _contentLoaded = true;
                    break;
            }
        }
    }
}
