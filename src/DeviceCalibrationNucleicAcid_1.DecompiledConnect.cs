/*
 * Wires each named element of a calibration user control to its field and handlers as WPF loads
 * the control's markup. The loader calls Connect once per tagged element, passing its connection
 * id and the element instance, and the switch casts it to the expected control type, stores it and
 * subscribes its events. The ids run from 1 to 131 and must match the order of tagged elements in
 * the markup. Fields set here stay null until their case has run, so code that reads them must run
 * after loading, for example in the Loaded handler. Most ids are text boxes and check boxes with
 * no events, whose values are read straight from the fields, while pipetting and gripper jog
 * buttons share two pairs of press and release handlers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using PropertyChanged;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationNucleicAcid_1.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class DeviceCalibrationNucleicAcid_1 : UserControl, IComponentConnector
    {
        /// <summary>
        /// 圆的GlobalSpeed速度
        /// </summary>
        int globalSpeed;
        /// <summary>
        /// 默认的GlobalSpeed速度
        /// </summary>
        int g_nGlobalSpeed = 50;

        /// <summary>
        /// Each case uses a direct cast, so if the markup element with a given id changes type, for
        /// example a TextBox becomes a TextBlock, loading throws InvalidCastException instead of
        /// leaving the field null. If ids shift because an element is added or removed in the
        /// markup without matching this switch, a handler can end up on the wrong control without
        /// any error.
        /// </summary>
        void IComponentConnector.Connect(int connectionId, object target)
        {
            // Every case returns right after its wiring, so no case falls through into the next
            // one.
            switch (connectionId)
            {
                // Id 1 is the control itself, so the cast is to this class and the handlers are
                // attached to its own Loaded and Unloaded events. WPF can raise Loaded and
                // Unloaded more than once if the control is removed from the visual tree and added
                // back, so work done in these handlers can repeat.
                case 1:
                    ((DeviceCalibrationNucleicAcid_1)target).Loaded += new RoutedEventHandler(UserControl_Loaded);
                    ((DeviceCalibrationNucleicAcid_1)target).Unloaded += new RoutedEventHandler(UserControl_Unloaded);
                    return;
                // Close button, wired only through Click.
                case 2:
                    btnClose = (Button)target;
                    btnClose.Click += new RoutedEventHandler(BtnClose_Click);
                    return;
                // Method test button, wired only through Click.
                case 3:
                    idBtnMethodTest = (Button)target;
                    idBtnMethodTest.Click += new RoutedEventHandler(IdBtnMethodTest_Click);
                    return;
                // Both Checked and Unchecked are subscribed, so turning debug mode on and off each
                // reaches code. Setting IsChecked from code also raises these events, not only a
                // user click.
                case 4:
                    chkDebugMode = (CheckBox)target;
                    chkDebugMode.Checked += new RoutedEventHandler(ChkDebugMode_Checked);
                    chkDebugMode.Unchecked += new RoutedEventHandler(ChkDebugMode_Unchecked);
                    return;
                // No event is wired for the global speed box, so its text is only read through the
                // field.
                case 5:
                    tbGlobalSpeed = (TextBox)target;
                    return;
                // The button that applies the global speed, wired through Click.
                case 6:
                    btnSetGlobalSpeed = (Button)target;
                    btnSetGlobalSpeed.Click += new RoutedEventHandler(BtnSetGlobalSpeed_Click);
                    return;
                // Connect button, then its status box at id 8, which has no events and is only
                // written or read through the field.
                case 7:
                    btnConnect = (Button)target;
                    btnConnect.Click += new RoutedEventHandler(BtnConnect_Click);
                    return;
                case 8:
                    tbConnectStatus = (TextBox)target;
                    return;
                // SelectionChanged on the plate list also fires when selection is cleared or items
                // are replaced from code, and then AddedItems can be empty, so the handler must
                // cope with having no new item.
                case 9:
                    listviewPlate = (ListView)target;
                    listviewPlate.SelectionChanged += new SelectionChangedEventHandler(ListviewPlate_SelectionChanged);
                    return;
                // Arm selector, whose SelectionChanged also fires when SelectedIndex or
                // SelectedItem is set from code.
                case 10:
                    idArmComboBox = (ComboBox)target;
                    idArmComboBox.SelectionChanged += new SelectionChangedEventHandler(IdArmComboBox_SelectionChanged);
                    return;
                // Plate name box, with no events attached.
                case 11:
                    tbPlate = (TextBox)target;
                    return;
                // Area selector, wired through SelectionChanged like the other combo boxes in this
                // block.
                case 12:
                    cmbArea = (ComboBox)target;
                    cmbArea.SelectionChanged += new SelectionChangedEventHandler(CmbArea_SelectionChanged);
                    return;
                // Grab hold check box with no handler, so its IsChecked state is only seen where
                // code reads the field.
                case 13:
                    chkIsGrabHold = (CheckBox)target;
                    return;
                // Labware name box for teaching, with no events attached.
                case 14:
                    tbTeachLabwareName = (TextBox)target;
                    return;
                // Four teach positions follow, each a block of nine ids: a radio button and then
                // eight boxes in the order X, X offset, Y, Y offset, Z, Z offset, R, R offset.
                // Block n starts at id 15 + 9 × (n − 1), so position 1 runs from 15 to 23. The
                // radio buttons have no Checked handler, so the chosen position is only known by
                // reading their IsChecked values.
                case 15:
                    rbPos1 = (RadioButton)target;
                    return;
                // X target of position 1, followed by its offset at id 17.
                case 16:
                    tbXMovePos1 = (TextBox)target;
                    return;
                case 17:
                    tbOffsetXMovePos1 = (TextBox)target;
                    return;
                case 18:
                    tbYMovePos1 = (TextBox)target;
                    return;
                case 19:
                    tbOffsetYMovePos1 = (TextBox)target;
                    return;
                case 20:
                    tbZMovePos1 = (TextBox)target;
                    return;
                case 21:
                    tbOffsetZMovePos1 = (TextBox)target;
                    return;
                // R offset of position 1, the last box of the first block, at 15 + 8 = 23.
                case 22:
                    tbRMovePos1 = (TextBox)target;
                    return;
                case 23:
                    tbOffsetRMovePos1 = (TextBox)target;
                    return;
                // Position 2 block starts at 15 + 9 = 24 and ends at 32.
                case 24:
                    rbPos2 = (RadioButton)target;
                    return;
                // Boxes of position 2 keep the same X, offset, Y, offset, Z, offset, R, offset
                // order as position 1.
                case 25:
                    tbXMovePos2 = (TextBox)target;
                    return;
                case 26:
                    tbOffsetXMovePos2 = (TextBox)target;
                    return;
                case 27:
                    tbYMovePos2 = (TextBox)target;
                    return;
                case 28:
                    tbOffsetYMovePos2 = (TextBox)target;
                    return;
                case 29:
                    tbZMovePos2 = (TextBox)target;
                    return;
                case 30:
                    tbOffsetZMovePos2 = (TextBox)target;
                    return;
                case 31:
                    tbRMovePos2 = (TextBox)target;
                    return;
                case 32:
                    tbOffsetRMovePos2 = (TextBox)target;
                    return;
                // Position 3 block starts at 15 + 18 = 33 and ends at 41.
                case 33:
                    rbPos3 = (RadioButton)target;
                    return;
                case 34:
                    tbXMovePos3 = (TextBox)target;
                    return;
                case 35:
                    tbOffsetXMovePos3 = (TextBox)target;
                    return;
                case 36:
                    tbYMovePos3 = (TextBox)target;
                    return;
                case 37:
                    tbOffsetYMovePos3 = (TextBox)target;
                    return;
                case 38:
                    tbZMovePos3 = (TextBox)target;
                    return;
                case 39:
                    tbOffsetZMovePos3 = (TextBox)target;
                    return;
                case 40:
                    tbRMovePos3 = (TextBox)target;
                    return;
                case 41:
                    tbOffsetRMovePos3 = (TextBox)target;
                    return;
                // Position 4 block starts at 15 + 27 = 42; its last box, the R offset, is at 42 +
                // 8 = 50.
                case 42:
                    rbPos4 = (RadioButton)target;
                    return;
                case 43:
                    tbXMovePos4 = (TextBox)target;
                    return;
                case 44:
                    tbOffsetXMovePos4 = (TextBox)target;
                    return;
                case 45:
                    tbYMovePos4 = (TextBox)target;
                    return;
                case 46:
                    tbOffsetYMovePos4 = (TextBox)target;
                    return;
                case 47:
                    tbZMovePos4 = (TextBox)target;
                    return;
                case 48:
                    tbOffsetZMovePos4 = (TextBox)target;
                    return;
                case 49:
                    tbRMovePos4 = (TextBox)target;
                    return;
                // Last box of the four position blocks; ids from 51 on are action buttons and live
                // axis readouts.
                case 50:
                    tbOffsetRMovePos4 = (TextBox)target;
                    return;
                // Move to, edit, teach and calculate buttons at ids 51 to 54, each wired only
                // through Click.
                case 51:
                    idBtnMoveTo = (Button)target;
                    idBtnMoveTo.Click += new RoutedEventHandler(IdBtnMoveTo_Click);
                    return;
                case 52:
                    idBtnEdit = (Button)target;
                    idBtnEdit.Click += new RoutedEventHandler(IdBtnEdit_Click);
                    return;
                case 53:
                    idBtnTeach = (Button)target;
                    idBtnTeach.Click += new RoutedEventHandler(IdBtnTeach_Click);
                    return;
                case 54:
                    idBtnCalculate = (Button)target;
                    idBtnCalculate.Click += new RoutedEventHandler(IdBtnCalculate_Click);
                    return;
                // Pitch check box with no handler, read through the field when needed beside the
                // check and apply button at id 56.
                case 55:
                    chkPitchCheckAndApply = (CheckBox)target;
                    return;
                case 56:
                    idBtnCheckAndApply = (Button)target;
                    idBtnCheckAndApply.Click += new RoutedEventHandler(IdBtnCheckAndApply_Click);
                    return;
                // Head and channel selectors at ids 57 and 58, each with its own SelectionChanged
                // handler.
                case 57:
                    head = (ComboBox)target;
                    head.SelectionChanged += new SelectionChangedEventHandler(Head_SelectionChanged);
                    return;
                case 58:
                    channel = (ComboBox)target;
                    channel.SelectionChanged += new SelectionChangedEventHandler(Channel_SelectionChanged);
                    return;
                // Current position boxes for X, Y, Z and D take ids 59 to 62.
                case 59:
                    tbXCurPos = (TextBox)target;
                    return;
                case 60:
                    tbYCurPos = (TextBox)target;
                    return;
                case 61:
                    tbZCurPos = (TextBox)target;
                    return;
                case 62:
                    tbDCurPos = (TextBox)target;
                    return;
                // From id 63 the axes alternate a move status and a destination: X status 63 and X
                // destination 64, then Y at 65 and 66, Z at 67 and 68, D at 69 and 70. The status
                // elements are TextBlock, not TextBox, so their casts differ from their
                // neighbours.
                case 63:
                    tbXMoveStatus = (TextBlock)target;
                    return;
                case 64:
                    tbXDestPos = (TextBox)target;
                    return;
                case 65:
                    tbYMoveStatus = (TextBlock)target;
                    return;
                case 66:
                    tbYDestPos = (TextBox)target;
                    return;
                case 67:
                    tbZMoveStatus = (TextBlock)target;
                    return;
                case 68:
                    tbZDestPos = (TextBox)target;
                    return;
                case 69:
                    tbDMoveStatus = (TextBlock)target;
                    return;
                case 70:
                    tbDDestPos = (TextBox)target;
                    return;
                // The eight pipetting jog buttons, at ids 71 to 74 and 78 to 81, all share one
                // pair of handlers, so both handlers receive presses and releases from every one
                // of them. Preview events are used because Button handles the bubbling
                // MouseLeftButtonDown itself, and the tunnelling Preview events still reach these
                // handlers. ButtonBase captures the mouse on press, so the release still reaches
                // the same button even if the pointer has moved off it.
                case 71:
                    idBtnZUp = (Button)target;
                    idBtnZUp.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonDown);
                    idBtnZUp.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonUp);
                    return;
                case 72:
                    idBtnUpRight = (Button)target;
                    idBtnUpRight.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonDown);
                    idBtnUpRight.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonUp);
                    return;
                // Aspirate has the jog press and release handlers and also Click. If the preview
                // press handler sets Handled to true, the button never sees the press and Click is
                // not raised.
                case 73:
                    idBtnAspirate = (Button)target;
                    idBtnAspirate.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonDown);
                    idBtnAspirate.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonUp);
                    idBtnAspirate.Click += new RoutedEventHandler(IdBtnAspirate_Click);
                    return;
                // Dispense is wired like aspirate, with jog handlers plus Click, so the same
                // Handled rule decides whether its Click runs.
                case 74:
                    idBtnDispense = (Button)target;
                    idBtnDispense.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonDown);
                    idBtnDispense.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonUp);
                    idBtnDispense.Click += new RoutedEventHandler(IdBtnDispense_Click);
                    return;
                // Tip empty, check tip and drop buttons at ids 75 to 77 use Click only, with no
                // jog handlers.
                case 75:
                    idBtnTipEmpty = (Button)target;
                    idBtnTipEmpty.Click += new RoutedEventHandler(IdBtnTipEmpty_Click);
                    return;
                case 76:
                    idBtnCheckTip = (Button)target;
                    idBtnCheckTip.Click += new RoutedEventHandler(IdBtnCheckTip_Click);
                    return;
                case 77:
                    idBtnDropDiti = (Button)target;
                    idBtnDropDiti.Click += new RoutedEventHandler(IdBtnDropDiti_Click);
                    return;
                // Second half of the pipetting jog set, wired to the same two handlers as ids 71
                // to 74.
                case 78:
                    idBtnXLeft = (Button)target;
                    idBtnXLeft.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonDown);
                    idBtnXLeft.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonUp);
                    return;
                case 79:
                    idBtnXRight = (Button)target;
                    idBtnXRight.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonDown);
                    idBtnXRight.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonUp);
                    return;
                case 80:
                    idBtnLeftDown = (Button)target;
                    idBtnLeftDown.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonDown);
                    idBtnLeftDown.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonUp);
                    return;
                case 81:
                    idBtnZDown = (Button)target;
                    idBtnZDown.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonDown);
                    idBtnZDown.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(JogButton_PreviewMouseLeftButtonUp);
                    return;
                // Jog step selector with no handler, so the step size is read from the field when
                // a jog starts or moves.
                case 82:
                    JogMoveStep = (ComboBox)target;
                    return;
                // Liquid volume check box and its amount box at id 84, neither with events.
                case 83:
                    chkLiquidVolume = (CheckBox)target;
                    return;
                case 84:
                    txtLiquidVolume = (TextBox)target;
                    return;
                // Tip test type selector with no handler, read through the field.
                case 85:
                    TipTestType = (ComboBox)target;
                    return;
                // Move, pause, stop and home for the pipetting axes at ids 86 to 89, each a plain
                // Click.
                case 86:
                    idBtnXYZMove = (Button)target;
                    idBtnXYZMove.Click += new RoutedEventHandler(IdBtnXYZMove_Click);
                    return;
                case 87:
                    idBtnXYZPause = (Button)target;
                    idBtnXYZPause.Click += new RoutedEventHandler(IdBtnXYZPause_Click);
                    return;
                case 88:
                    idBtnXYZStop = (Button)target;
                    idBtnXYZStop.Click += new RoutedEventHandler(IdBtnXYZStop_Click);
                    return;
                case 89:
                    idBtnXYZHome = (Button)target;
                    idBtnXYZHome.Click += new RoutedEventHandler(IdBtnXYZHome_Click);
                    return;
                // General test and tip test buttons at ids 90 and 91.
                case 90:
                    idBtnTest = (Button)target;
                    idBtnTest.Click += new RoutedEventHandler(IdBtnTest_Click);
                    return;
                case 91:
                    idBtnTestTips = (Button)target;
                    idBtnTestTips.Click += new RoutedEventHandler(IdBtnTestTips_Click);
                    return;
                // Container grid of the gripper readouts, stored with no events so the code can
                // work on the grid as a whole.
                case 92:
                    gridgripperView = (Grid)target;
                    return;
                // Gripper current positions for Y, Z, R and grip at ids 93 to 96. Unlike the
                // pipetting block, the gripper block groups by kind instead of pairing per axis:
                // all four statuses at 97 to 100, then all four destinations at 101 to 104.
                case 93:
                    tbGrabYCurPos = (TextBox)target;
                    return;
                case 94:
                    tbGrabZCurPos = (TextBox)target;
                    return;
                case 95:
                    tbGrabRCurPos = (TextBox)target;
                    return;
                case 96:
                    tbGrabCurPos = (TextBox)target;
                    return;
                // Gripper move statuses are TextBlock, like the pipetting ones.
                case 97:
                    tbGrabYMoveStatus = (TextBlock)target;
                    return;
                case 98:
                    tbGrabZMoveStatus = (TextBlock)target;
                    return;
                case 99:
                    tbGrabRMoveStatus = (TextBlock)target;
                    return;
                case 100:
                    tbGrabMoveStatus = (TextBlock)target;
                    return;
                // Gripper destinations, Y through grip, at ids 101 to 104.
                case 101:
                    tbGrabYDestPos = (TextBox)target;
                    return;
                case 102:
                    tbGrabZDestPos = (TextBox)target;
                    return;
                case 103:
                    tbGrabRDestPos = (TextBox)target;
                    return;
                case 104:
                    tbGrabDestPos = (TextBox)target;
                    return;
                // Grip force box with no events.
                case 105:
                    tbGrabForce = (TextBox)target;
                    return;
                // Loosen-first check box with no handler, read through the field.
                case 106:
                    chkIsLoosenFirst = (CheckBox)target;
                    return;
                // Container grid of the gripper controls, stored with no events.
                case 107:
                    gridgripperOperate = (Grid)target;
                    return;
                // Eight gripper jog buttons at ids 108 to 115 share their own pair of preview
                // handlers, separate from the pipetting jog pair. None of them has Click, so all
                // of their behavior comes from press and release.
                case 108:
                    idBtnGrabUp = (Button)target;
                    idBtnGrabUp.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GrabJogButton_PreviewMouseLeftButtonDown);
                    idBtnGrabUp.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GrabJogButton_PreviewMouseLeftButtonUp);
                    return;
                case 109:
                    idBtnGrabBack = (Button)target;
                    idBtnGrabBack.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GrabJogButton_PreviewMouseLeftButtonDown);
                    idBtnGrabBack.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GrabJogButton_PreviewMouseLeftButtonUp);
                    return;
                case 110:
                    idBtnGrabClose = (Button)target;
                    idBtnGrabClose.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GrabJogButton_PreviewMouseLeftButtonDown);
                    idBtnGrabClose.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GrabJogButton_PreviewMouseLeftButtonUp);
                    return;
                case 111:
                    idBtnGrabOpen = (Button)target;
                    idBtnGrabOpen.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GrabJogButton_PreviewMouseLeftButtonDown);
                    idBtnGrabOpen.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GrabJogButton_PreviewMouseLeftButtonUp);
                    return;
                case 112:
                    idBtnGrabCWRotate = (Button)target;
                    idBtnGrabCWRotate.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GrabJogButton_PreviewMouseLeftButtonDown);
                    idBtnGrabCWRotate.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GrabJogButton_PreviewMouseLeftButtonUp);
                    return;
                case 113:
                    idBtnGrabCCWRotate = (Button)target;
                    idBtnGrabCCWRotate.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GrabJogButton_PreviewMouseLeftButtonDown);
                    idBtnGrabCCWRotate.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GrabJogButton_PreviewMouseLeftButtonUp);
                    return;
                case 114:
                    idBtnGrabForward = (Button)target;
                    idBtnGrabForward.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GrabJogButton_PreviewMouseLeftButtonDown);
                    idBtnGrabForward.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GrabJogButton_PreviewMouseLeftButtonUp);
                    return;
                case 115:
                    idBtnGrabDown = (Button)target;
                    idBtnGrabDown.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GrabJogButton_PreviewMouseLeftButtonDown);
                    idBtnGrabDown.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GrabJogButton_PreviewMouseLeftButtonUp);
                    return;
                // Gripper move, pause and stop at ids 116 to 118, each a plain Click.
                case 116:
                    idBtnGrabMove = (Button)target;
                    idBtnGrabMove.Click += new RoutedEventHandler(IdBtnGrabMove_Click);
                    return;
                case 117:
                    idBtnGrabPause = (Button)target;
                    idBtnGrabPause.Click += new RoutedEventHandler(IdBtnGrabPause_Click);
                    return;
                case 118:
                    idBtnGrabStop = (Button)target;
                    idBtnGrabStop.Click += new RoutedEventHandler(IdBtnGrabStop_Click);
                    return;
                // Test buttons from id 119 to 130, each wired to its own Click handler.
                case 119:
                    idBtnTest_Home = (Button)target;
                    idBtnTest_Home.Click += new RoutedEventHandler(IdBtnTest_Home_Click);
                    return;
                case 120:
                    idBtnTest_SetSpeed = (Button)target;
                    idBtnTest_SetSpeed.Click += new RoutedEventHandler(IdBtnTest_SetSpeed_Click);
                    return;
                case 121:
                    idBtnTest_Move = (Button)target;
                    idBtnTest_Move.Click += new RoutedEventHandler(IdBtnTest_Move_Click);
                    return;
                case 122:
                    idBtnTest_Stop = (Button)target;
                    idBtnTest_Stop.Click += new RoutedEventHandler(IdBtnTest_Stop_Click);
                    return;
                case 123:
                    idBtnTestGripper = (Button)target;
                    idBtnTestGripper.Click += new RoutedEventHandler(IdBtnTestGripper_Click);
                    return;
                case 124:
                    idBtnRepeatMove = (Button)target;
                    idBtnRepeatMove.Click += new RoutedEventHandler(IdBtnRepeatMove_Click);
                    return;
                case 125:
                    idBtnTestChoice = (Button)target;
                    idBtnTestChoice.Click += new RoutedEventHandler(IdBtnTestChoice_Click);
                    return;
                case 126:
                    idBtnTestLiqDet = (Button)target;
                    idBtnTestLiqDet.Click += new RoutedEventHandler(IdBtnTestLiqDet_Click);
                    return;
                case 127:
                    idBtnTestTip = (Button)target;
                    idBtnTestTip.Click += new RoutedEventHandler(IdBtnTestTip_Click);
                    return;
                // Gripper rotate home, rotate move and grip move tests at ids 128 to 130.
                case 128:
                    idBtnTestGrabRotateHome = (Button)target;
                    idBtnTestGrabRotateHome.Click += new RoutedEventHandler(IdBtnTestGrabRotateHome_Click);
                    return;
                case 129:
                    idBtnTestGrabRotateMove = (Button)target;
                    idBtnTestGrabRotateMove.Click += new RoutedEventHandler(IdBtnTestGrabRotateMove_Click);
                    return;
                case 130:
                    idBtnTestGrabGripMove = (Button)target;
                    idBtnTestGrabGripMove.Click += new RoutedEventHandler(IdBtnTestGrabGripMove_Click);
                    return;
                // Gripper count box at id 131, the highest id this switch handles.
                case 131:
                    tbGripperCount = (TextBox)target;
                    return;
            }
            // Every matched case returns early, so this line is reached only when connectionId is
            // outside 1 to 131.
            _contentLoaded = true;
        }
    }
}
