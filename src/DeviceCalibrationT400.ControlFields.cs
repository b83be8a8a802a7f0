/*
 * Declares the controls of a calibration user control as internal fields, each created by its
 * field initialiser, and attaches handler methods of the same partial class to their events in one
 * setup method. The fields fall into groups: connection and global speed; labware teaching with
 * four position rows of X, Y, Z and R boxes; arm jogging with current, step and destination boxes
 * per axis; gripper jogging with its own boxes; and test buttons. Handlers run only for events
 * raised on these exact instances, so the setup method must run after the fields hold the controls
 * that are shown, and only once.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.IO.Ports;
using System.Windows.Media.Animation;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using System.Xml.Schema;
using static System.Net.Mime.MediaTypeNames;
using DriverLib.Engine;
using System.Security.Cryptography;
using static System.Runtime.CompilerServices.RuntimeHelpers;
using System.Transactions;
using System.Diagnostics.Eventing.Reader;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationT400.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT400 : UserControl
    {
        /// <summary>
        /// Field initialisers run before any constructor body, so every field already holds a
        /// control, and none is null, by the time constructor code runs.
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
        /// <summary>
        /// rbPos1 to rbPos4 each head a row of four text boxes. No GroupName is set here, so WPF
        /// groups these radio buttons by their shared parent panel.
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
        /// <summary>
        /// Of head and channel, only channel has a selection handler attached below.
        /// </summary>
        internal ComboBox head = new ComboBox();
        internal ComboBox channel = new ComboBox();
        internal CheckBox chkIsContinuouslyJog = new CheckBox();
        internal TextBox tbXCurPos = new TextBox();
        internal TextBox tbYCurPos = new TextBox();
        internal TextBox tbZCurPos = new TextBox();
        internal TextBox tbDCurPos = new TextBox();
        /// <summary>
        /// The move status fields are TextBlocks, so the user can't edit them. The current, step
        /// and destination fields beside them are editable TextBoxes.
        /// </summary>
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
        /// Subscribes with +=, and nothing here guards against a second call. Calling it twice
        /// would attach every handler twice, and each event would then run its handler twice. It
        /// subscribes to the instances the fields hold at call time, so assigning a new control to
        /// a field afterwards leaves the handlers on the old one.
        /// </summary>
        private void InitializeLayoutEvents()
        {
            // WPF can raise Loaded and Unloaded more than once when the control leaves and
            // re-enters the visual tree. These two handlers may therefore run several times, in
            // pairs, over the control's life.
            Loaded += DeviceCalibration_Loaded;
            Unloaded += OnAfterUnload;

            btnClose.Click += BtnClose_Click;
            idBtnMethodTest.Click += cmdMethodOption_Click;
            btnSetGlobalSpeed.Click += OnSetGlobalSpeed;
            // The connect button runs TControl_Loaded on each click, not only once.
            btnConnect.Click += TControl_Loaded;
            // SelectionChanged is raised by programmatic changes to SelectedItem or SelectedIndex
            // as well as by user clicks, so code that sets a selection also triggers these
            // handlers.
            listviewPlate.SelectionChanged += listviewPlate_SelectionChanged;
            idArmComboBox.SelectionChanged += idArmComboBox_SelectionChanged;

            idBtnMoveTo.Click += OnMoveClick;
            idBtnEdit.Click += SaveCalibrationPoint_Click;
            idBtnTeach.Click += btnSavePos_Click;
            idBtnCalculate.Click += BtnSet_OnClick;
            idBtnCheckAndApply.Click += CheckPitch_Click;
            channel.SelectionChanged += OnChannelSelectionChanged;
            // Checked and Unchecked fire only when IsChecked changes. A value set before this
            // subscription raises nothing here, so the handlers get no event for the starting
            // state.
            chkIsContinuouslyJog.Checked += ChkIsContinuouslyJog_Checked;
            chkIsContinuouslyJog.Unchecked += ChkIsContinuouslyJog_Unchecked;

            // Jog buttons use the Preview mouse events instead of Click. Button marks the bubbling
            // MouseLeftButtonDown as handled, so only the tunnelling Preview events reach these
            // handlers, and pairing press with release gives the handlers both ends of a hold.
            idBtnZUp.PreviewMouseLeftButtonDown += Btn_OnMouseDowm;
            idBtnZUp.PreviewMouseLeftButtonUp += Btn_OnMouseUp;
            idBtnUpRight.PreviewMouseLeftButtonDown += Btn_OnMouseDowm;
            idBtnUpRight.PreviewMouseLeftButtonUp += Btn_OnMouseUp;
            // Aspirate and Dispense share the jog handlers, so the handlers tell them apart from
            // the X and Z moves by the sender's Tag.
            idBtnAspirate.PreviewMouseLeftButtonDown += Btn_OnMouseDowm;
            idBtnAspirate.PreviewMouseLeftButtonUp += Btn_OnMouseUp;
            idBtnDispense.PreviewMouseLeftButtonDown += Btn_OnMouseDowm;
            idBtnDispense.PreviewMouseLeftButtonUp += Btn_OnMouseUp;
            // TipEmpty, CheckTip and DropDiti use Click, which fires once on release over the
            // button, unlike the press and release pair used by the jog buttons around them.
            idBtnTipEmpty.Click += BtnTipEmpty_Click;
            idBtnCheckTip.Click += OnCheckTipMounted;
            idBtnDropDiti.Click += BtnArmDump_Click;
            // A press whose release never reaches the button, such as when mouse capture is lost
            // to another window, produces a Btn_OnMouseDowm call without a matching Btn_OnMouseUp.
            idBtnXLeft.PreviewMouseLeftButtonDown += Btn_OnMouseDowm;
            idBtnXLeft.PreviewMouseLeftButtonUp += Btn_OnMouseUp;
            idBtnXRight.PreviewMouseLeftButtonDown += Btn_OnMouseDowm;
            idBtnXRight.PreviewMouseLeftButtonUp += Btn_OnMouseUp;
            idBtnLeftDown.PreviewMouseLeftButtonDown += Btn_OnMouseDowm;
            idBtnLeftDown.PreviewMouseLeftButtonUp += Btn_OnMouseUp;
            idBtnZDown.PreviewMouseLeftButtonDown += Btn_OnMouseDowm;
            idBtnZDown.PreviewMouseLeftButtonUp += Btn_OnMouseUp;

            idBtnXYZMove.Click += OnBtnMove_Click;
            idBtnXYZPause.Click += idBtnXYZPause_Click;
            // OnStopMove is also attached to idBtnGrabStop below, so the arm and gripper stop
            // buttons run the same code. Only the sender tells the handler which one was pressed.
            idBtnXYZStop.Click += OnStopMove;
            idBtnXYZHome.Click += OnBtnXYZHome_Click;
            idBtnTest.Click += BtnInit_Click;
            // The lambda is an async void delegate, so the click returns at the first await.
            // Exceptions thrown after that surface on the dispatcher rather than here, and nothing
            // in this wiring stops a second click from starting another run while the first is
            // still going.
            idBtnTestTips.Click += async (sender, e) => await CalibrationT400();

            // Gripper jog buttons go to the Grab step jog, not the arm ones, so gripper moves stay
            // on the gripper axes and step boxes.
            idBtnGrabUp.Click += cmdJog_Click;
            idBtnGrabBack.Click += cmdJog_Click;
            idBtnGrabClose.Click += cmdJog_Click;
            idBtnGrabOpen.Click += cmdJog_Click;
            idBtnGrabCWRotate.Click += cmdJog_Click;
            idBtnGrabCCWRotate.Click += cmdJog_Click;
            idBtnGrabForward.Click += cmdJog_Click;
            idBtnGrabDown.Click += cmdJog_Click;
            // The gripper Move button calls Reset_Click, and the gripper Pause calls OnXYZPause.
            // The arm Pause calls idBtnXYZPause_Click, so the two pause buttons run different
            // handlers.
            idBtnGrabMove.Click += Reset_Click;
            idBtnGrabPause.Click += OnXYZPause;
            idBtnGrabStop.Click += OnStopMove;

            idBtnTest_Home.Click += OnControllerHome;
            // OnSetGlobalSpeed is also attached to btnSetGlobalSpeed above, so both buttons run
            // the same handler.
            idBtnTest_SetSpeed.Click += OnSetGlobalSpeed;
            idBtnTest_Move.Click += OnControllerMoveAbs;
            idBtnTest_Stop.Click += OnControllerStop;
            // Same async void pattern as the tips test button: RunCalibrationAsync can still be
            // running after the click has returned, and a new click can start another run.
            idBtnTestGripper.Click += async (sender, e) => await RunCalibrationAsync();
            // Each of these test buttons runs a handler whose name differs from the button's name,
            // so follow this mapping, not the button names, to find what a button runs.
            idBtnRepeatMove.Click += XiJiaFBTest_Click;
            idBtnTestChoice.Click += BtnChannelCorrection_Click;
            idBtnTestLiqDet.Click += OnPickPipette;
            idBtnTestTip.Click += OnConfirmTipPickup;
            idBtnTestGrabRotateHome.Click += BtnDeviceReset_Click;
            idBtnTestGrabRotateMove.Click += GrabRotateTest_Click;
            idBtnTestGrabGripMove.Click += BtnSetGrip_OnClick;
        }
    }
}
