/*
 * Holds typed references to the calibration view's buttons, text boxes, check boxes, combo boxes,
 * list view and grids, and subscribes this control's handler methods to their events in one
 * method, ConnectEventHandlers. Nothing here assigns the fields, so every field that method
 * touches must already refer to a control before it runs. Most buttons get a dedicated Click
 * handler, while the motion jog buttons share one handler set and the gripper jog buttons share
 * another, so those shared handlers must tell buttons apart by sender. Many fields get no event
 * subscription here.
 */
#region
using System.Windows.Controls;
#endregion
namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationNucleicAcid_2.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {        
        /// <summary>
        /// Internal rather than private, so any code in the same assembly can reach these controls.
        /// A field still null when ConnectEventHandlers runs makes that method throw at its first
        /// use.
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
        internal ComboBox cmbArea;
        internal CheckBox chkIsGrabHold;
        internal TextBox tbTeachLabwareName;
        /// <summary>
        /// Four position rows, Pos1 to Pos4, share one layout: a radio button, then X, Y, Z and R
        /// fields, each followed by its offset field. ConnectEventHandlers attaches no events to
        /// any of them.
        /// </summary>
        internal RadioButton rbPos1;
        internal TextBox tbXMovePos1;
        internal TextBox tbOffsetXMovePos1;
        internal TextBox tbYMovePos1;
        internal TextBox tbOffsetYMovePos1;
        internal TextBox tbZMovePos1;
        internal TextBox tbOffsetZMovePos1;
        internal TextBox tbRMovePos1;
        internal TextBox tbOffsetRMovePos1;
        internal RadioButton rbPos2;
        internal TextBox tbXMovePos2;
        internal TextBox tbOffsetXMovePos2;
        internal TextBox tbYMovePos2;
        internal TextBox tbOffsetYMovePos2;
        internal TextBox tbZMovePos2;
        internal TextBox tbOffsetZMovePos2;
        internal TextBox tbRMovePos2;
        internal TextBox tbOffsetRMovePos2;
        internal RadioButton rbPos3;
        internal TextBox tbXMovePos3;
        internal TextBox tbOffsetXMovePos3;
        internal TextBox tbYMovePos3;
        internal TextBox tbOffsetYMovePos3;
        internal TextBox tbZMovePos3;
        internal TextBox tbOffsetZMovePos3;
        internal TextBox tbRMovePos3;
        internal TextBox tbOffsetRMovePos3;
        internal RadioButton rbPos4;
        internal TextBox tbXMovePos4;
        internal TextBox tbOffsetXMovePos4;
        internal TextBox tbYMovePos4;
        internal TextBox tbOffsetYMovePos4;
        internal TextBox tbZMovePos4;
        internal TextBox tbOffsetZMovePos4;
        internal TextBox tbRMovePos4;
        internal TextBox tbOffsetRMovePos4;
        internal Button idBtnMoveTo;
        internal Button idBtnEdit;
        internal Button idBtnTeach;
        internal Button idBtnCalculate;
        internal CheckBox chkPitchCheckAndApply;
        internal Button idBtnCheckAndApply;
        internal ComboBox head;
        internal ComboBox channel;
        internal CheckBox chkIsContinuouslyJog;
        /// <summary>
        /// Readouts and inputs for the X, Y, Z and D axes follow one pattern per axis: current
        /// position, move status, jog step and destination. The D row's jog step field is named
        /// tbSJogMoveStep.
        /// </summary>
        internal TextBox tbXCurPos;
        internal TextBox tbYCurPos;
        internal TextBox tbZCurPos;
        internal TextBox tbDCurPos;
        internal TextBlock tbXMoveStatus;
        internal TextBox tbXJogMoveStep;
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
        /// <summary>
        /// Gripper axes Y, Z, R and one unsuffixed grab axis repeat the same four-part pattern as
        /// the motion axes: current position, status, jog step and destination.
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
        internal TextBox tbGrabYJogMoveStep;
        internal TextBox tbGrabZJogMoveStep;
        internal TextBox tbGrabRJogMoveStep;
        internal TextBox tbGrabJogMoveStep;
        internal TextBox tbGrabYDestPos;
        internal TextBox tbGrabZDestPos;
        internal TextBox tbGrabRDestPos;
        internal TextBox tbGrabDestPos;
        internal TextBox tbGrabForce;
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
        /// Call exactly once, after every referenced field is set. A second call adds each handler
        /// again, so every event would run its handler twice. If a field is null, the
        /// NullReferenceException stops the method partway and keeps the subscriptions already
        /// made.
        /// </summary>
        private void ConnectEventHandlers()
        {
            // WPF can raise Loaded more than once if the control is removed from and re-added to
            // the visual tree. Unloaded can likewise repeat. These subscriptions must exist before
            // the first load, or UserControl_Loaded misses it.
            Loaded += UserControl_Loaded;
            Unloaded += UserControl_Unloaded;

            btnClose.Click += btnClose_Click;
            idBtnMethodTest.Click += idBtnMethodTest_Click;
            // Checked fires when IsChecked becomes true and Unchecked when it becomes false. No
            // Indeterminate handler is attached, so a three-state box moving to null would reach
            // neither handler.
            chkDebugMode.Checked += chkDebugMode_Checked;
            chkDebugMode.Unchecked += chkDebugMode_Unchecked;
            btnSetGlobalSpeed.Click += btnSetGlobalSpeed_Click;
            btnConnect.Click += btnConnect_Click;
            // SelectionChanged is also raised when code changes SelectedItem or SelectedIndex, or
            // when the selected item leaves the items source. These handlers therefore run for
            // programmatic changes, not only user picks.
            listviewPlate.SelectionChanged += listviewPlate_SelectionChanged;
            idArmComboBox.SelectionChanged += idArmComboBox_SelectionChanged;
            cmbArea.SelectionChanged += cmbArea_SelectionChanged;

            idBtnMoveTo.Click += idBtnMoveTo_Click;
            idBtnEdit.Click += idBtnEdit_Click;
            idBtnTeach.Click += idBtnTeach_Click;
            idBtnCalculate.Click += idBtnCalculate_Click;
            idBtnCheckAndApply.Click += idBtnCheckAndApply_Click;
            head.SelectionChanged += head_SelectionChanged;
            channel.SelectionChanged += channel_SelectionChanged;
            chkIsContinuouslyJog.Checked += chkIsContinuouslyJog_Checked;
            chkIsContinuouslyJog.Unchecked += chkIsContinuouslyJog_Unchecked;

            // Jog buttons share three handlers. The tunnelling Preview events still reach them
            // even though Button marks the bubbling left-button events handled. With the default
            // ClickMode.Release, one press gives PreviewMouseLeftButtonDown on press, then
            // PreviewMouseLeftButtonUp on release. Click follows only if the pointer is still over
            // the button. Releasing outside it gives only down then up, so press-and-release logic
            // cannot depend on Click arriving.
            idBtnZUp.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnZUp.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnZUp.Click += JogButton_Click;
            idBtnUpRight.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnUpRight.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnUpRight.Click += JogButton_Click;
            idBtnAspirate.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnAspirate.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnAspirate.Click += JogButton_Click;
            idBtnDispense.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnDispense.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnDispense.Click += JogButton_Click;
            // These three sit among the jog buttons but get only a Click handler. Press and
            // release alone do not reach the jog handlers from them.
            idBtnTipEmpty.Click += idBtnTipEmpty_Click;
            idBtnCheckTip.Click += idBtnCheckTip_Click;
            idBtnDropDiti.Click += idBtnDropDiti_Click;
            idBtnXLeft.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnXLeft.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnXLeft.Click += JogButton_Click;
            idBtnXRight.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnXRight.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnXRight.Click += JogButton_Click;
            idBtnLeftDown.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnLeftDown.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnLeftDown.Click += JogButton_Click;
            idBtnZDown.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnZDown.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnZDown.Click += JogButton_Click;

            idBtnXYZMove.Click += idBtnXYZMove_Click;
            idBtnXYZPause.Click += idBtnXYZPause_Click;
            idBtnXYZStop.Click += idBtnXYZStop_Click;
            idBtnXYZHome.Click += idBtnXYZHome_Click;
            idBtnTest.Click += idBtnTest_Click;
            idBtnTestTips.Click += idBtnTestTips_Click;

            // Gripper jog buttons use a separate trio of shared handlers, GrabJogButton_*, with
            // the same press, release and click order as the motion jog buttons.
            idBtnGrabUp.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabUp.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;
            idBtnGrabUp.Click += GrabJogButton_Click;
            idBtnGrabBack.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabBack.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;
            idBtnGrabBack.Click += GrabJogButton_Click;
            // Close, Open, CW rotate and CCW rotate get only the two Preview handlers and no Click
            // subscription. GrabJogButton_Click therefore never receives these four buttons as
            // sender.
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
            idBtnGrabForward.Click += GrabJogButton_Click;
            idBtnGrabDown.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            idBtnGrabDown.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;
            idBtnGrabDown.Click += GrabJogButton_Click;
            // Move, Pause and Stop for the gripper each get their own Click handler, unlike the
            // shared jog handlers above.
            idBtnGrabMove.Click += idBtnGrabMove_Click;
            idBtnGrabPause.Click += idBtnGrabPause_Click;
            idBtnGrabStop.Click += idBtnGrabStop_Click;

            // Each test button maps one-to-one to its own Click handler. Adding a test button
            // means adding both a field and a line here, or its clicks reach no code in this
            // class.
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
