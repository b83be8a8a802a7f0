using System.Windows;
using System.Windows.Controls;
using DataRWDal;
using DataRWDrive;
using DataModel;
using DriverTest.Model;
using System.Windows.Threading;
using DriverTest.ViewConifg;
using PropertyChanged;
using System.IO.Ports;
using System.Windows.Media.Animation;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using System.Xml.Schema;
using static System.Net.Mime.MediaTypeNames;
using DriverLib.Engine;
using static mylib.JsonObject;
using Person;
using System.Security.Cryptography;
using static System.Runtime.CompilerServices.RuntimeHelpers;
using System.Transactions;
using System.Diagnostics.Eventing.Reader;
using DriverManager.ParameterStruct;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationT400.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT400 : UserControl
    {
        /// <summary>
        /// Each control field is created here, so it is never null before the layout places it and
        /// the handlers below can be attached right away.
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
        internal TextBox tbTeachLabwareName = new TextBox();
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
        internal CheckBox chkIsContinuouslyJog = new CheckBox();
        internal TextBox tbXCurPos = new TextBox();
        internal TextBox tbYCurPos = new TextBox();
        internal TextBox tbZCurPos = new TextBox();
        internal TextBox tbDCurPos = new TextBox();
        internal TextBlock tbXMoveStatus = new TextBlock();
        internal TextBox tbXJogMoveStep = new TextBox();
        internal TextBox tbXDestPos = new TextBox();
        internal TextBlock tbYMoveStatus = new TextBlock();
        internal TextBox tbYJogMoveStep = new TextBox();
        internal TextBox tbYDestPos = new TextBox();
        internal TextBlock tbZMoveStatus = new TextBlock();
        internal TextBox tbZJogMoveStep = new TextBox();
        internal TextBox tbZDestPos = new TextBox();
        internal TextBlock tbDMoveStatus = new TextBlock();
        internal TextBox tbSJogMoveStep = new TextBox();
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
        internal TextBox tbGrabYJogMoveStep = new TextBox();
        internal TextBox tbGrabZJogMoveStep = new TextBox();
        internal TextBox tbGrabRJogMoveStep = new TextBox();
        internal TextBox tbGrabJogMoveStep = new TextBox();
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
        /// Hooks every control on this screen to its handler. Call it only once per instance: each
        /// call adds the handlers again, so a second call would make every click, press and release
        /// run its handler twice.
        /// </summary>
        private void InitializeLayoutEvents()
        {
            // Loaded and Unloaded can each fire more than once for the same control, for example
            // when it is taken out of the visual tree and put back, so their handlers should
            // tolerate repeats.
            Loaded += UserControl_Loaded;
            Unloaded += UserControl_Unloaded;

            btnClose.Click += btnClose_Click;
            idBtnMethodTest.Click += idBtnMethodTest_Click;
            // Checked and Unchecked are separate events, so both must be wired for the debug mode
            // to follow the box in both directions.
            chkDebugMode.Checked += chkDebugMode_Checked;
            chkDebugMode.Unchecked += chkDebugMode_Unchecked;
            btnSetGlobalSpeed.Click += btnSetGlobalSpeed_Click;
            btnConnect.Click += btnConnect_Click;
            listviewPlate.SelectionChanged += listviewPlate_SelectionChanged;
            idArmComboBox.SelectionChanged += idArmComboBox_SelectionChanged;

            idBtnMoveTo.Click += idBtnMoveTo_Click;
            idBtnEdit.Click += idBtnEdit_Click;
            idBtnTeach.Click += idBtnTeach_Click;
            idBtnCalculate.Click += idBtnCalculate_Click;
            idBtnCheckAndApply.Click += idBtnCheckAndApply_Click;
            head.SelectionChanged += head_SelectionChanged;
            channel.SelectionChanged += channel_SelectionChanged;
            // As with debug mode, both events are wired so the continuous jog mode is switched on
            // and off with the box.
            chkIsContinuouslyJog.Checked += chkIsContinuouslyJog_Checked;
            chkIsContinuouslyJog.Unchecked += chkIsContinuouslyJog_Unchecked;

            // Jog buttons use the Preview mouse events because Button marks the ordinary
            // MouseLeftButtonDown as handled, so it would never reach a handler here. Press and
            // release bracket a held move, and Click still follows the release.
            idBtnZUp.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnZUp.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnZUp.Click += JogButton_Click;
            idBtnUpRight.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnUpRight.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnUpRight.Click += JogButton_Click;
            // Aspirate and Dispense share the jog handlers, so JogButton_* has to tell them apart
            // from the X and Z moves by the sender.
            idBtnAspirate.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnAspirate.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnAspirate.Click += JogButton_Click;
            idBtnDispense.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnDispense.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnDispense.Click += JogButton_Click;
            // Tip empty, check tip and drop tip run once per click and get no press or release
            // handling, unlike the jog buttons around them.
            idBtnTipEmpty.Click += idBtnTipEmpty_Click;
            idBtnCheckTip.Click += idBtnCheckTip_Click;
            idBtnDropDiti.Click += idBtnDropDiti_Click;
            // The X jog buttons take the same three handlers as Z, so pressing, releasing and
            // clicking behave the same on both axes.
            idBtnXLeft.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnXLeft.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnXLeft.Click += JogButton_Click;
            idBtnXRight.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnXRight.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnXRight.Click += JogButton_Click;
            // The diagonal buttons (up-right and left-down) share the same jog handlers, so the
            // handlers must map each of these senders to its direction.
            idBtnLeftDown.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnLeftDown.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnLeftDown.Click += JogButton_Click;
            idBtnZDown.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnZDown.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnZDown.Click += JogButton_Click;

            // Move, pause, stop and home for the arm are single clicks, separate from the held jog
            // presses above.
            idBtnXYZMove.Click += idBtnXYZMove_Click;
            idBtnXYZPause.Click += idBtnXYZPause_Click;
            idBtnXYZStop.Click += idBtnXYZStop_Click;
            idBtnXYZHome.Click += idBtnXYZHome_Click;
            idBtnTest.Click += idBtnTest_Click;
            idBtnTestTips.Click += idBtnTestTips_Click;

            // Gripper jog buttons go to the Grab handlers, not the arm ones, so gripper moves stay
            // on the gripper axes and step boxes.
            idBtnGrabUp.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabUp.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;
            idBtnGrabUp.Click += GrabJogButton_Click;
            idBtnGrabBack.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabBack.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;
            idBtnGrabBack.Click += GrabJogButton_Click;
            // Close, open and both rotate buttons get only press and release handlers and no
            // Click, so anything they do has to happen in
            // GrabJogButton_PreviewMouseLeftButtonDown/Up.
            idBtnGrabClose.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabClose.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;
            idBtnGrabOpen.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabOpen.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;
            idBtnGrabCWRotate.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabCWRotate.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;
            idBtnGrabCCWRotate.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabCCWRotate.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;
            // Forward and down get the full set of three handlers, the same as up and back.
            idBtnGrabForward.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabForward.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;
            idBtnGrabForward.Click += GrabJogButton_Click;
            idBtnGrabDown.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabDown.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;
            idBtnGrabDown.Click += GrabJogButton_Click;
            // Move, pause and stop for the gripper are single clicks, as on the arm side.
            idBtnGrabMove.Click += idBtnGrabMove_Click;
            idBtnGrabPause.Click += idBtnGrabPause_Click;
            idBtnGrabStop.Click += idBtnGrabStop_Click;

            // The test buttons are all single clicks with one handler each. Adding a button means
            // both declaring its field above and wiring it here, or it will do nothing.
            idBtnTest_Home.Click += idBtnTest_Home_Click;
            idBtnTest_SetSpeed.Click += idBtnTest_SetSpeed_Click;
            idBtnTest_Move.Click += idBtnTest_Move_Click;
            idBtnTest_Stop.Click += idBtnTest_Stop_Click;
            idBtnTestGripper.Click += idBtnTestGripper_Click;
            idBtnRepeatMove.Click += idBtnRepeatMove_Click;
            idBtnTestChoice.Click += idBtnTestChoice_Click;
            idBtnTestLiqDet.Click += idBtnTestLiqDet_Click;
            idBtnTestTip.Click += idBtnTestTip_Click;
            idBtnTestGrabRotateHome.Click += idBtnTestGrabRotateHome_Click;
            idBtnTestGrabRotateMove.Click += idBtnTestGrabRotateMove_Click;
            idBtnTestGrabGripMove.Click += idBtnTestGrabGripMove_Click;
        }
    }
}
