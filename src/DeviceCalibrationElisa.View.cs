/*
 * Builds the calibration control's whole interface in code: a vertically scrolling WrapPanel
 * receives every element through AddElement, which names it, and each element is stored in a field
 * and given its event handlers. Load and unload hooks are attached first. Gripper readouts and
 * gripper commands sit in their own Grid, each wrapping an inner WrapPanel. Setting boxes and the
 * tip message box bind their Text to properties of this control. Jog buttons tell their direction
 * only through a Tag string.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using static DriverTest.UIView.ViewBuilder;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationElisa 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationElisa : UserControl
    {
        /// <summary>
        /// Fields are assigned only in InitializeComponent; each name matches the element's Name,
        /// which AddElement sets from nameof.
        /// </summary>
        internal Button btnClose;
        internal Button idBtnMethodTest;
        internal CheckBox chkDebugMode;
        internal TextBox tbGlobalSpeed;
        /// <summary>
        /// Its Click runs ApplyGlobalParam_Click, the same handler as idBtnTest_SetSpeed, so both
        /// buttons do the same thing.
        /// </summary>
        internal Button btnSetGlobalSpeed;
        internal Button btnConnect;
        internal TextBox tbConnectStatus;
        /// <summary>
        /// SelectionChanged runs two handlers in subscription order: listviewPlate_SelectionChanged
        /// first, then SelectedPlate.
        /// </summary>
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
        /// <summary>
        /// Only channel has a SelectionChanged handler (cboSelectedChanged); head has none.
        /// </summary>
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
        /// The six XYZ jog buttons share one press handler and one release handler, and only their
        /// Tag differs: UpRight "0", LeftDown "1", XRight "2", XLeft "3", ZUp "4", ZDown "5". The
        /// pipette jogs go on from "8".
        /// </summary>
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
        /// <summary>
        /// Its Content is set to "pause", and its Click runs btn_liquid_location_point.
        /// </summary>
        internal Button idBtnXYZPause;
        /// <summary>
        /// Its Click runs CalibrationHeadBasic, the same handler as idBtnGrabStop.
        /// </summary>
        internal Button idBtnXYZStop;
        internal Button idBtnXYZHome;
        internal Button idBtnTest;
        internal Button idBtnTestTips;
        /// <summary>
        /// The gripper readout boxes are added to this grid's inner WrapPanel, not to root.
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
        /// armId and unLoadArmId share MethodAction.Instance.ArmIds as their source, and each
        /// starts on its first entry.
        /// </summary>
        internal ComboBox armId;
        internal ComboBox unLoadArmId;
        internal Button idBtnleftMenu;
        /// <summary>
        /// comboBox, comboBox1 and comboBox2 each hold items "1" to "4", and each item's Tag equals
        /// its text. Each starts on "1".
        /// </summary>
        internal ComboBox comboBox;
        internal ComboBox comboBox1;
        internal ComboBox comboBox2;
        internal CheckBox enableSupersonic;
        /// <summary>
        /// choiceModeList and ultrasonicObjectType offer "0" and "1", and each starts on "0".
        /// </summary>
        internal ComboBox choiceModeList;
        internal ComboBox ultrasonicObjectType;
        /// <summary>
        /// Holds the integers 0 to 49. No SelectedIndex is set, so nothing is selected at first.
        /// </summary>
        internal ComboBox LocationZComboBox;
        /// <summary>
        /// A fresh NameScope is set on this control, and only toggleButton is registered in it, so
        /// a name lookup through that scope finds toggleButton alone.
        /// </summary>
        internal ToggleButton toggleButton;
        internal StackPanel CalibrationOpLayout;
        internal TextBox tbTipWHNode;
        /// <summary>
        /// The expression SetBinding returns for tbTipWHNode.Text bound to TipMessage on this
        /// control. UpdateTarget or UpdateSource can be called on it to refresh the binding by
        /// hand.
        /// </summary>
        internal BindingExpressionBase TipWHNode;

        /// <summary>
        /// Builds the whole view in code and wires every handler. It must run before any handler
        /// touches a field, since each field stays null until its AddElement call.
        /// </summary>
        private void InitializeComponent()
        {
            Loaded += formLoaded;
            Unloaded += UserControl_Unloaded;

            var root = new WrapPanel();
            Content = new ScrollViewer
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled,
                Content = root
            };

            btnClose = AddElement<Button>(root, nameof(btnClose));
            btnClose.Click += btnClose_Click;
            idBtnMethodTest = AddElement<Button>(root, nameof(idBtnMethodTest));
            idBtnMethodTest.Click += btnElisaSetting_Click;
            chkDebugMode = AddElement<CheckBox>(root, nameof(chkDebugMode));
            tbGlobalSpeed = AddElement<TextBox>(root, nameof(tbGlobalSpeed));
            btnSetGlobalSpeed = AddElement<Button>(root, nameof(btnSetGlobalSpeed));
            btnSetGlobalSpeed.Click += ApplyGlobalParam_Click;
            btnConnect = AddElement<Button>(root, nameof(btnConnect));
            btnConnect.Click += btnConnect_Click;
            tbConnectStatus = AddElement<TextBox>(root, nameof(tbConnectStatus));
            listviewPlate = AddElement<ListView>(root, nameof(listviewPlate));
            listviewPlate.SelectionChanged += listviewPlate_SelectionChanged;
            listviewPlate.SelectionChanged += SelectedPlate;
            idArmComboBox = AddElement<ComboBox>(root, nameof(idArmComboBox));
            idArmComboBox.SelectionChanged += idArmComboBox_SelectionChanged;
            tbPlate = AddElement<TextBox>(root, nameof(tbPlate));
            chkIsGrabHold = AddElement<CheckBox>(root, nameof(chkIsGrabHold));
            cmbLabwareName = AddElement<ComboBox>(root, nameof(cmbLabwareName));

            rbPos1 = AddElement<RadioButton>(root, nameof(rbPos1));
            tbXMovePos1 = AddElement<TextBox>(root, nameof(tbXMovePos1));
            tbYMovePos1 = AddElement<TextBox>(root, nameof(tbYMovePos1));
            tbZMovePos1 = AddElement<TextBox>(root, nameof(tbZMovePos1));
            tbRMovePos1 = AddElement<TextBox>(root, nameof(tbRMovePos1));
            rbPos2 = AddElement<RadioButton>(root, nameof(rbPos2));
            tbXMovePos2 = AddElement<TextBox>(root, nameof(tbXMovePos2));
            tbYMovePos2 = AddElement<TextBox>(root, nameof(tbYMovePos2));
            tbZMovePos2 = AddElement<TextBox>(root, nameof(tbZMovePos2));
            tbRMovePos2 = AddElement<TextBox>(root, nameof(tbRMovePos2));
            rbPos3 = AddElement<RadioButton>(root, nameof(rbPos3));
            tbXMovePos3 = AddElement<TextBox>(root, nameof(tbXMovePos3));
            tbYMovePos3 = AddElement<TextBox>(root, nameof(tbYMovePos3));
            tbZMovePos3 = AddElement<TextBox>(root, nameof(tbZMovePos3));
            tbRMovePos3 = AddElement<TextBox>(root, nameof(tbRMovePos3));
            rbPos4 = AddElement<RadioButton>(root, nameof(rbPos4));
            tbXMovePos4 = AddElement<TextBox>(root, nameof(tbXMovePos4));
            tbYMovePos4 = AddElement<TextBox>(root, nameof(tbYMovePos4));
            tbZMovePos4 = AddElement<TextBox>(root, nameof(tbZMovePos4));
            tbRMovePos4 = AddElement<TextBox>(root, nameof(tbRMovePos4));

            idBtnMoveTo = AddElement<Button>(root, nameof(idBtnMoveTo));
            idBtnMoveTo.Click += btnMovePipor_Click;
            idBtnEdit = AddElement<Button>(root, nameof(idBtnEdit));
            idBtnEdit.Click += CalibrationGripperPosition;
            idBtnTeach = AddElement<Button>(root, nameof(idBtnTeach));
            idBtnTeach.Click += GetGetXYZPosition;
            idBtnCalculate = AddElement<Button>(root, nameof(idBtnCalculate));
            idBtnCalculate.Click += btnMethodCalibrationPacification_Click;
            chkPitchCheckAndApply = AddElement<CheckBox>(root, nameof(chkPitchCheckAndApply));
            idBtnCheckAndApply = AddElement<Button>(root, nameof(idBtnCheckAndApply));
            idBtnCheckAndApply.Click += btnReset_Click;
            head = AddElement<ComboBox>(root, nameof(head));
            channel = AddElement<ComboBox>(root, nameof(channel));
            channel.SelectionChanged += cboSelectedChanged;

            tbXCurPos = AddElement<TextBox>(root, nameof(tbXCurPos));
            tbYCurPos = AddElement<TextBox>(root, nameof(tbYCurPos));
            tbZCurPos = AddElement<TextBox>(root, nameof(tbZCurPos));
            tbDCurPos = AddElement<TextBox>(root, nameof(tbDCurPos));
            tbXMoveStatus = AddElement<TextBlock>(root, nameof(tbXMoveStatus));
            tbXDestPos = AddElement<TextBox>(root, nameof(tbXDestPos));
            tbYMoveStatus = AddElement<TextBlock>(root, nameof(tbYMoveStatus));
            tbYDestPos = AddElement<TextBox>(root, nameof(tbYDestPos));
            tbZMoveStatus = AddElement<TextBlock>(root, nameof(tbZMoveStatus));
            tbZDestPos = AddElement<TextBox>(root, nameof(tbZDestPos));
            tbDMoveStatus = AddElement<TextBlock>(root, nameof(tbDMoveStatus));
            tbDDestPos = AddElement<TextBox>(root, nameof(tbDDestPos));

            idBtnZUp = AddElement<Button>(root, nameof(idBtnZUp));
            idBtnZUp.Tag = "4";
            idBtnZUp.PreviewMouseLeftButtonDown += AJogMove_MouseLeftButtonDown;
            idBtnZUp.PreviewMouseLeftButtonUp += AJogMove_MouseLeftButtonUp;
            idBtnUpRight = AddElement<Button>(root, nameof(idBtnUpRight));
            idBtnUpRight.Tag = "0";
            idBtnUpRight.PreviewMouseLeftButtonDown += AJogMove_MouseLeftButtonDown;
            idBtnUpRight.PreviewMouseLeftButtonUp += AJogMove_MouseLeftButtonUp;
            idBtnAspirate = AddElement<Button>(root, nameof(idBtnAspirate));
            idBtnAspirate.Click += btn_aspirate_liquid;
            idBtnDispense = AddElement<Button>(root, nameof(idBtnDispense));
            idBtnDispense.Click += btn_dispense_liquid;
            idBtnTipEmpty = AddElement<Button>(root, nameof(idBtnTipEmpty));
            idBtnTipEmpty.Click += OnTipWHUnload;
            idBtnCheckTip = AddElement<Button>(root, nameof(idBtnCheckTip));
            idBtnCheckTip.Click += btn_check_tip_off;
            idBtnDropDiti = AddElement<Button>(root, nameof(idBtnDropDiti));
            idBtnDropDiti.Click += BtnUnLoadTipsClick2;
            idBtnXLeft = AddElement<Button>(root, nameof(idBtnXLeft));
            idBtnXLeft.Tag = "3";
            idBtnXLeft.PreviewMouseLeftButtonDown += AJogMove_MouseLeftButtonDown;
            idBtnXLeft.PreviewMouseLeftButtonUp += AJogMove_MouseLeftButtonUp;
            idBtnXRight = AddElement<Button>(root, nameof(idBtnXRight));
            idBtnXRight.Tag = "2";
            idBtnXRight.PreviewMouseLeftButtonDown += AJogMove_MouseLeftButtonDown;
            idBtnXRight.PreviewMouseLeftButtonUp += AJogMove_MouseLeftButtonUp;
            idBtnLeftDown = AddElement<Button>(root, nameof(idBtnLeftDown));
            idBtnLeftDown.Tag = "1";
            idBtnLeftDown.PreviewMouseLeftButtonDown += AJogMove_MouseLeftButtonDown;
            idBtnLeftDown.PreviewMouseLeftButtonUp += AJogMove_MouseLeftButtonUp;
            idBtnZDown = AddElement<Button>(root, nameof(idBtnZDown));
            idBtnZDown.Tag = "5";
            idBtnZDown.PreviewMouseLeftButtonDown += AJogMove_MouseLeftButtonDown;
            idBtnZDown.PreviewMouseLeftButtonUp += AJogMove_MouseLeftButtonUp;
            JogMoveStep = AddElement<ComboBox>(root, nameof(JogMoveStep));
            chkLiquidVolume = AddElement<CheckBox>(root, nameof(chkLiquidVolume));
            txtLiquidVolume = AddElement<TextBox>(root, nameof(txtLiquidVolume));
            TipTestType = AddElement<ComboBox>(root, nameof(TipTestType));

            idBtnXYZMove = AddElement<Button>(root, nameof(idBtnXYZMove));
            idBtnXYZMove.Click += DoAct;
            idBtnXYZPause = AddElement<Button>(root, nameof(idBtnXYZPause));
            idBtnXYZPause.Content = "pause";
            idBtnXYZPause.Click += btn_liquid_location_point;
            idBtnXYZStop = AddElement<Button>(root, nameof(idBtnXYZStop));
            idBtnXYZStop.Click += CalibrationHeadBasic;
            idBtnXYZHome = AddElement<Button>(root, nameof(idBtnXYZHome));
            idBtnXYZHome.Click += xyzHomeButton_Click;
            idBtnTest = AddElement<Button>(root, nameof(idBtnTest));
            idBtnTest.Click += btnTest_Click;
            idBtnTestTips = AddElement<Button>(root, nameof(idBtnTestTips));
            idBtnTestTips.Click += btn_check_mound_on;

            gridgripperView = AddElement<Grid>(root, nameof(gridgripperView));
            var gripperViewPanel = new WrapPanel();
            gridgripperView.Children.Add(gripperViewPanel);
            tbGrabYCurPos = AddElement<TextBox>(gripperViewPanel, nameof(tbGrabYCurPos));
            tbGrabZCurPos = AddElement<TextBox>(gripperViewPanel, nameof(tbGrabZCurPos));
            tbGrabRCurPos = AddElement<TextBox>(gripperViewPanel, nameof(tbGrabRCurPos));
            tbGrabCurPos = AddElement<TextBox>(gripperViewPanel, nameof(tbGrabCurPos));
            tbGrabYMoveStatus = AddElement<TextBlock>(gripperViewPanel, nameof(tbGrabYMoveStatus));
            tbGrabZMoveStatus = AddElement<TextBlock>(gripperViewPanel, nameof(tbGrabZMoveStatus));
            tbGrabRMoveStatus = AddElement<TextBlock>(gripperViewPanel, nameof(tbGrabRMoveStatus));
            tbGrabMoveStatus = AddElement<TextBlock>(gripperViewPanel, nameof(tbGrabMoveStatus));
            tbGrabYDestPos = AddElement<TextBox>(gripperViewPanel, nameof(tbGrabYDestPos));
            tbGrabZDestPos = AddElement<TextBox>(gripperViewPanel, nameof(tbGrabZDestPos));
            tbGrabRDestPos = AddElement<TextBox>(gripperViewPanel, nameof(tbGrabRDestPos));
            tbGrabDestPos = AddElement<TextBox>(gripperViewPanel, nameof(tbGrabDestPos));
            chkIsLoosenFirst = AddElement<CheckBox>(gripperViewPanel, nameof(chkIsLoosenFirst));

            gridgripperOperate = AddElement<Grid>(root, nameof(gridgripperOperate));
            var gripperOperatePanel = new WrapPanel();
            gridgripperOperate.Children.Add(gripperOperatePanel);
            idBtnGrabUp = AddElement<Button>(gripperOperatePanel, nameof(idBtnGrabUp));
            idBtnGrabBack = AddElement<Button>(gripperOperatePanel, nameof(idBtnGrabBack));
            idBtnGrabClose = AddElement<Button>(gripperOperatePanel, nameof(idBtnGrabClose));
            idBtnGrabClose.Click += CloseGripper_B_Click;
            idBtnGrabOpen = AddElement<Button>(gripperOperatePanel, nameof(idBtnGrabOpen));
            idBtnGrabOpen.Click += OpenGripper_B_Click;
            idBtnGrabCWRotate = AddElement<Button>(gripperOperatePanel, nameof(idBtnGrabCWRotate));
            idBtnGrabCCWRotate = AddElement<Button>(gripperOperatePanel, nameof(idBtnGrabCCWRotate));
            idBtnGrabForward = AddElement<Button>(gripperOperatePanel, nameof(idBtnGrabForward));
            idBtnGrabDown = AddElement<Button>(gripperOperatePanel, nameof(idBtnGrabDown));
            idBtnGrabMove = AddElement<Button>(gripperOperatePanel, nameof(idBtnGrabMove));
            idBtnGrabMove.Click += btnGripGrabRunClick;
            idBtnGrabPause = AddElement<Button>(gripperOperatePanel, nameof(idBtnGrabPause));
            idBtnGrabStop = AddElement<Button>(gripperOperatePanel, nameof(idBtnGrabStop));
            idBtnGrabStop.Click += CalibrationHeadBasic;

            idBtnTest_Home = AddElement<Button>(root, nameof(idBtnTest_Home));
            idBtnTest_Home.Click += BtnHomeClick;
            idBtnTest_SetSpeed = AddElement<Button>(root, nameof(idBtnTest_SetSpeed));
            idBtnTest_SetSpeed.Click += ApplyGlobalParam_Click;
            idBtnTest_Move = AddElement<Button>(root, nameof(idBtnTest_Move));
            idBtnTest_Stop = AddElement<Button>(root, nameof(idBtnTest_Stop));
            idBtnTest_Stop.Click += btnTeachStop_Click;
            idBtnTestGripper = AddElement<Button>(root, nameof(idBtnTestGripper));
            idBtnTestGripper.Click += btn_PreheatingPlate_Click;
            idBtnRepeatMove = AddElement<Button>(root, nameof(idBtnRepeatMove));
            idBtnRepeatMove.Click += OffsetSaveBtnClick;
            idBtnTestChoice = AddElement<Button>(root, nameof(idBtnTestChoice));
            idBtnTestChoice.Click += Gen;
            idBtnTestLiqDet = AddElement<Button>(root, nameof(idBtnTestLiqDet));
            idBtnTestLiqDet.Click += BtnLiquidDetectionClick2;
            idBtnTestTip = AddElement<Button>(root, nameof(idBtnTestTip));
            idBtnTestTip.Click += BtnLoadTipsClick2;
            idBtnTestGrabRotateHome = AddElement<Button>(root, nameof(idBtnTestGrabRotateHome));
            idBtnTestGrabRotateMove = AddElement<Button>(root, nameof(idBtnTestGrabRotateMove));
            idBtnTestGrabRotateMove.Click += RotateBtn_Click;
            idBtnTestGrabGripMove = AddElement<Button>(root, nameof(idBtnTestGrabGripMove));
            tbGripperCount = AddElement<TextBox>(root, nameof(tbGripperCount));

            // Elements the handlers read that the original layout lacks.
            armId = AddElement<ComboBox>(root, nameof(armId));
            armId.ItemsSource = DriverLib.Engine.MethodAction.Instance.ArmIds;
            armId.SelectedIndex = 0;
            unLoadArmId = AddElement<ComboBox>(root, nameof(unLoadArmId));
            unLoadArmId.ItemsSource = DriverLib.Engine.MethodAction.Instance.ArmIds;
            unLoadArmId.SelectedIndex = 0;
            idBtnleftMenu = AddElement<Button>(root, nameof(idBtnleftMenu));
            comboBox = AddElement<ComboBox>(root, nameof(comboBox));
            comboBox1 = AddElement<ComboBox>(root, nameof(comboBox1));
            comboBox2 = AddElement<ComboBox>(root, nameof(comboBox2));
            foreach (ComboBox tagged in new[] { comboBox, comboBox1, comboBox2 })
            {
                for (int i = 1; i <= 4; i++)
                {
                    tagged.Items.Add(new ComboBoxItem { Content = i.ToString(), Tag = i.ToString() });
                }
                tagged.SelectedIndex = 0;
            }
            enableSupersonic = AddElement<CheckBox>(root, nameof(enableSupersonic));
            choiceModeList = AddElement<ComboBox>(root, nameof(choiceModeList));
            choiceModeList.ItemsSource = new[] { "0", "1" };
            choiceModeList.SelectedIndex = 0;
            ultrasonicObjectType = AddElement<ComboBox>(root, nameof(ultrasonicObjectType));
            ultrasonicObjectType.ItemsSource = new[] { "0", "1" };
            ultrasonicObjectType.SelectedIndex = 0;
            // Entries 48 and 49 are the gripper Z vessel and safe positions.
            LocationZComboBox = AddElement<ComboBox>(root, nameof(LocationZComboBox));
            LocationZComboBox.ItemsSource = Enumerable.Range(0, 50).ToList();
            toggleButton = AddElement<ToggleButton>(root, nameof(toggleButton));
            NameScope.SetNameScope(this, new NameScope());
            RegisterName(toggleButton.Name, toggleButton);
            CalibrationOpLayout = AddElement<StackPanel>(root, nameof(CalibrationOpLayout));
            tbTipWHNode = AddElement<TextBox>(root, nameof(tbTipWHNode));
            TipWHNode = tbTipWHNode.SetBinding(TextBox.TextProperty, new Binding(nameof(TipMessage)) { Source = this });

            // The settings the tip, choice, ultrasonic and gripper jobs read, one box each.
            foreach (string setting in new[]
            {
                nameof(channelConunt), nameof(xAxisVal), nameof(yAxisVal), nameof(basezAxisVal), nameof(currentLengthOfTip),
                nameof(xLengthOfGap), nameof(yLengthOfGap), nameof(objectCenterXVal), nameof(objectCenterYVal),
                nameof(objectDivideRowCount), nameof(objectDivideColumnCount), nameof(objectDividePointA1ToA2Val),
                nameof(objectDividePointA1ToB1Val), nameof(objectDividePointA1ToWideVal), nameof(objectDividePointA1ToLongVal),
                nameof(TestRotateX), nameof(TestRotateY), nameof(RotateZrest), nameof(CloseGripperPosition), nameof(TestTipIndex),
                nameof(GripperZSet), nameof(GripperZSafeX), nameof(GripperZSafeY), nameof(GripperZVesselX), nameof(GripperZVesselY),
                nameof(TotScanCount), nameof(TotNullLiqFaluId),
            })
            {
                AddElement<TextBox>(root, "tb" + setting).SetBinding(TextBox.TextProperty, new Binding(setting) { Source = this });
            }

            // Elisa plate and shuttle jog buttons: only their release is handled (no piece holds
            // a press handler), and it stops the axis. The backward button stops the plate of
            // shuttle slot 1, the forward one the sub plate.
            foreach (string jogName in new[] { "btnElisaShuttleRotationUp", "btnElisaShuttleRotationDown", "btnElisaMoveBackWardPlate", "btnElisaMoveFrontWardPlate", "btnElisaYUp", "btnElisaYDown", "btnElisaXLeft", "btnElisaXRight" })
            {
                Button elisaJog = AddElement<Button>(root, jogName);
                elisaJog.Tag = jogName == "btnElisaMoveBackWardPlate" ? "shuttle_slot1" : null;
                elisaJog.PreviewMouseUp += UpBtn_PreviewMouseUp;
            }

            // Pipette jogs (8 to 11) and tip commands (12 to 15).
            string[] pipetJogNames = { "btnPipetTipDown", "btnPipetTipUp", "btnPipetPumpUp", "btnPipetPumpDown", "btnTipCommandA", "btnTipCommandB", "btnTipCommandC", "btnTipCommandD" };
            for (int i = 0; i < pipetJogNames.Length; i++)
            {
                Button pipetJog = AddElement<Button>(root, pipetJogNames[i]);
                pipetJog.Tag = (i + 8).ToString();
                pipetJog.PreviewMouseLeftButtonDown += PipetJogMove_MouseLeftButtonDown;
            }

            AddElement<Button>(root, "btnRefresh").Click += ControlBase_IsVisibleChanged;
            AddElement<Button>(root, "btnSave").Click += SAVE;
            AddElement<Button>(root, "btnHomeAll").Click += Cuve;
            AddElement<Button>(root, "btnStopXZ").Click += StopMove;
            AddElement<Button>(root, "btnPauseZ").Click += btn_liquid_location_point_back;
            AddElement<Button>(root, "btnAxis1Adsorb").Click += Axis1Adsorb_Click;
            AddElement<Button>(root, "btnAxis1Release").Click += Axis1Release_Click;
            AddElement<Button>(root, "btnRepeatMotor2").Click += btnCalibrationSave_Click;
            AddElement<Button>(root, "btnRepeatMotor3").Click += ElisaMoveToClick;
            AddElement<Button>(root, "btnStartWR1").Click += Start;
            AddElement<Button>(root, "btnTBD").Click += TBD_Click;
            AddElement<Button>(root, "btnXReset").Click += XReset_Click;
            AddElement<Button>(root, "btnHorizontalExtend").Click += btn_horizontal_motion_extend;
            AddElement<Button>(root, "btnHorizontalNarrow").Click += btn_horizontal_motion_narrow;
            AddElement<Button>(root, "btnMotionBase").Click += ButtonMotionBase_Click;
            AddElement<Button>(root, "btnMotionDown").Click += ButtonMotionDown_Click;
            AddElement<Button>(root, "btnSharker").Click += BtnSharkerClick2;
            AddElement<Button>(root, "btnConditionChoice").Click += BtnConditionChoiceClick2;
            AddElement<Button>(root, "btnCustomButton").Click += btnCustomButton_ClickAsync;
            AddElement<Button>(root, "btnTipTest").Click += async (sender, e) => await Test20();
            AddElement<Button>(root, "startLoadTipsButton").Click += startLoadTipsButton_Click;
            AddElement<Button>(root, "unloadTipsButton").Click += unloadTipsButton_Click;
            AddElement<Button>(root, "reLocationSuperSonicBtn").Click += reLocationSuperSonicBtn_Click;
            AddElement<Button>(root, "measureTipBtn").Click += measureTipBtn_Click;
            AddElement<Button>(root, "btnSetZSafe").Click += Button_Click_SetZSafe;
            AddElement<Button>(root, "btnZGripperGet").Click += ZGripper_Get_Click;
            AddElement<Button>(root, "btnResetCoordR1").Click += ResetCoordR1_Click;
            AddElement<Button>(root, "btnJ160AutoGet").Click += J160_Auto_Get_Click;
            AddElement<Button>(root, "btnJ370AutoGet").Click += J370_Auto_Get_Click;
            AddElement<Button>(root, "btnLoadOne").Click += LoadOne_B_Click;
            AddElement<Button>(root, "btnTipTestOne").Click += TipTest_B_Click;
            AddElement<Button>(root, "btnTestRotateSetB").Click += ButtonTestRotate_Click_SetB;
            AddElement<Button>(root, "btnUnloadOne").Click += UnloadOne_B_Click;
            AddElement<Button>(root, "btnOpenHeat").Click += OpenHeat_Click;
            AddElement<Button>(root, "btnCodeScanning").Click += CodeScanningDevice_B_Click;
        }
    }
}
