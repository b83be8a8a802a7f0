/*
 * Holds references to the controls of the device calibration view as internal fields and attaches
 * the view's event handlers to them in a single method. Clicks and selection changes go to
 * handlers of their own, while the directional jog buttons and the gripper buttons each share one
 * pair of press and release handlers. Every field that ConnectEvents touches must already refer to
 * its control when that method runs. The method should also run only once per instance, because
 * each call adds another set of subscriptions.
 */
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using PropertyChanged;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibration.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class DeviceCalibration : UserControl
    {
        /// <summary>
        /// Internal access lets every type in the assembly reach these controls. The class
        /// attribute adds change notification to properties only, so assigning one of these plain
        /// fields raises no PropertyChanged event.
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
        /// Subscribes with +=, which adds a handler rather than replacing one, so a second call
        /// makes each handler run twice per event. Each line dereferences a field, so a field that
        /// is still null throws NullReferenceException and leaves every later subscription in the
        /// method unattached.
        /// </summary>
        private void ConnectEvents()
        {
            // Loaded can fire again each time the control is re-added to a visual tree, so
            // UserControl_Loaded may run more than once for one instance.
            Loaded += UserControl_Loaded;
            btnClose.Click += btnClose_Click;
            idBtnMethodTest.Click += idBtnMethodTest_Click;
            // Checking and unchecking go to separate handlers. A state set before these
            // subscriptions raises neither handler, so the initial IsChecked value is not reported
            // through them.
            chkDebugMode.Checked += chkDebugMode_Checked;
            chkDebugMode.Unchecked += chkDebugMode_Unchecked;
            btnSetGlobalSpeed.Click += btnSetGlobalSpeed_Click;
            btnConnect.Click += btnConnect_Click;
            // SelectionChanged also fires when items are selected from code, not only by the user,
            // so these handlers run on programmatic selection as well.
            listviewPlate.SelectionChanged += listviewPlate_SelectionChanged;
            idArmComboBox.SelectionChanged += idArmComboBox_SelectionChanged;
            idBtnMoveTo.Click += idBtnMoveTo_Click;
            idBtnEdit.Click += idBtnEdit_Click;
            idBtnTeach.Click += idBtnTeach_Click;
            idBtnCalculate.Click += idBtnCalculate_Click;
            idBtnCheckAndApply.Click += idBtnCheckAndApply_Click;
            head.SelectionChanged += head_SelectionChanged;
            channel.SelectionChanged += channel_SelectionChanged;

            // Preview events tunnel to the button before its own mouse handling. This matters
            // because Button captures the mouse and marks the bubbling MouseLeftButtonDown as
            // handled. Down and up go to one shared pair of handlers, which receive the pressed
            // button as sender. For example, pressing idBtnXLeft calls
            // JogButton_PreviewMouseLeftButtonDown with sender idBtnXLeft, and releasing it calls
            // the Up handler with the same sender.
            idBtnZUp.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnZUp.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnUpRight.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnUpRight.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnAspirate.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnAspirate.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            // Aspirate and dispense also subscribe to Click. With the default ClickMode, Click is
            // raised on release after the preview up handler has run, and only if no preview
            // handler marked the event as handled.
            idBtnAspirate.Click += idBtnAspirate_Click;
            idBtnDispense.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnDispense.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnDispense.Click += idBtnDispense_Click;
            // These three tip buttons subscribe to Click only, with no press and release handling.
            idBtnTipEmpty.Click += idBtnTipEmpty_Click;
            idBtnCheckTip.Click += idBtnCheckTip_Click;
            idBtnDropDiti.Click += idBtnDropDiti_Click;
            idBtnXLeft.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnXLeft.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnXRight.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnXRight.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnLeftDown.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnLeftDown.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnZDown.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnZDown.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;

            // Move, pause, stop and home each have their own Click handler rather than using the
            // shared jog pair.
            idBtnXYZMove.Click += idBtnXYZMove_Click;
            idBtnXYZPause.Click += idBtnXYZPause_Click;
            idBtnXYZStop.Click += idBtnXYZStop_Click;
            idBtnXYZHome.Click += idBtnXYZHome_Click;
            idBtnTest.Click += idBtnTest_Click;
            idBtnTestTips.Click += idBtnTestTips_Click;

            // The gripper buttons use a second shared pair, separate from the jog pair above, so
            // the two groups are handled apart. The sender tells the handler which of the eight
            // buttons was pressed or released.
            idBtnGrabUp.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabUp.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;
            idBtnGrabBack.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabBack.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;
            idBtnGrabClose.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabClose.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;
            idBtnGrabOpen.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabOpen.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;
            idBtnGrabCWRotate.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabCWRotate.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;
            idBtnGrabCCWRotate.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabCCWRotate.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;
            idBtnGrabForward.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabForward.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;
            idBtnGrabDown.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabDown.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;

            // The remaining gripper and test buttons each map one-to-one to a Click handler named
            // after the control.
            idBtnGrabMove.Click += idBtnGrabMove_Click;
            idBtnGrabPause.Click += idBtnGrabPause_Click;
            idBtnGrabStop.Click += idBtnGrabStop_Click;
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
