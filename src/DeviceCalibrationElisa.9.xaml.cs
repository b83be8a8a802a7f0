using DriverLib;
using PropertyChanged;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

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
        /// Adds a named element to the parent panel and returns it so the caller can keep it in its
        /// field. Name is set from the field name, so lookups by name and the field always agree.
        /// </summary>
        private static T AddElement<T>(Panel parent, string name) where T : FrameworkElement, new()
        {
            // A fixed 2-unit margin keeps neighbouring controls from touching when the wrap panel
            // reflows them.
            var element = new T { Name = name, Margin = new Thickness(2) };
            // A null result from the cast means the element has no Content property, not an error.
            var contentControl = element as ContentControl;
            if (contentControl != null)
            {
                // Only content controls (buttons, check boxes, radio buttons) show their name as a
                // caption; text boxes, combo boxes and grids are left blank.
                contentControl.Content = name;
            }
            // The element joins the panel in call order, so the order of AddElement calls is the
            // on-screen order inside the wrap panel.
            parent.Children.Add(element);
            return element;
        }

        /// <summary>
        /// Builds the whole view in code and wires every handler. It must run before any handler
        /// touches a field, since each field stays null until its AddElement call.
        /// </summary>
        private void InitializeComponent()
        {
            Loaded += UserControl_Loaded;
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
            idBtnMethodTest.Click += idBtnMethodTest_Click;
            chkDebugMode = AddElement<CheckBox>(root, nameof(chkDebugMode));
            chkDebugMode.Checked += chkDebugMode_Checked;
            chkDebugMode.Unchecked += chkDebugMode_Unchecked;
            tbGlobalSpeed = AddElement<TextBox>(root, nameof(tbGlobalSpeed));
            btnSetGlobalSpeed = AddElement<Button>(root, nameof(btnSetGlobalSpeed));
            btnSetGlobalSpeed.Click += btnSetGlobalSpeed_Click;
            btnConnect = AddElement<Button>(root, nameof(btnConnect));
            btnConnect.Click += btnConnect_Click;
            tbConnectStatus = AddElement<TextBox>(root, nameof(tbConnectStatus));
            listviewPlate = AddElement<ListView>(root, nameof(listviewPlate));
            listviewPlate.SelectionChanged += listviewPlate_SelectionChanged;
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
            idBtnMoveTo.Click += idBtnMoveTo_Click;
            idBtnEdit = AddElement<Button>(root, nameof(idBtnEdit));
            idBtnEdit.Click += idBtnEdit_Click;
            idBtnTeach = AddElement<Button>(root, nameof(idBtnTeach));
            idBtnTeach.Click += idBtnTeach_Click;
            idBtnCalculate = AddElement<Button>(root, nameof(idBtnCalculate));
            idBtnCalculate.Click += idBtnCalculate_Click;
            chkPitchCheckAndApply = AddElement<CheckBox>(root, nameof(chkPitchCheckAndApply));
            idBtnCheckAndApply = AddElement<Button>(root, nameof(idBtnCheckAndApply));
            idBtnCheckAndApply.Click += idBtnCheckAndApply_Click;
            head = AddElement<ComboBox>(root, nameof(head));
            head.SelectionChanged += head_SelectionChanged;
            channel = AddElement<ComboBox>(root, nameof(channel));
            channel.SelectionChanged += channel_SelectionChanged;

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
            idBtnZUp.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnZUp.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnUpRight = AddElement<Button>(root, nameof(idBtnUpRight));
            idBtnUpRight.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnUpRight.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnAspirate = AddElement<Button>(root, nameof(idBtnAspirate));
            idBtnAspirate.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnAspirate.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnAspirate.Click += idBtnAspirate_Click;
            idBtnDispense = AddElement<Button>(root, nameof(idBtnDispense));
            idBtnDispense.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnDispense.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnDispense.Click += idBtnDispense_Click;
            idBtnTipEmpty = AddElement<Button>(root, nameof(idBtnTipEmpty));
            idBtnTipEmpty.Click += idBtnTipEmpty_Click;
            idBtnCheckTip = AddElement<Button>(root, nameof(idBtnCheckTip));
            idBtnCheckTip.Click += idBtnCheckTip_Click;
            idBtnDropDiti = AddElement<Button>(root, nameof(idBtnDropDiti));
            idBtnDropDiti.Click += idBtnDropDiti_Click;
            idBtnXLeft = AddElement<Button>(root, nameof(idBtnXLeft));
            idBtnXLeft.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnXLeft.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnXRight = AddElement<Button>(root, nameof(idBtnXRight));
            idBtnXRight.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnXRight.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnLeftDown = AddElement<Button>(root, nameof(idBtnLeftDown));
            idBtnLeftDown.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnLeftDown.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            idBtnZDown = AddElement<Button>(root, nameof(idBtnZDown));
            idBtnZDown.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            idBtnZDown.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            JogMoveStep = AddElement<ComboBox>(root, nameof(JogMoveStep));
            chkLiquidVolume = AddElement<CheckBox>(root, nameof(chkLiquidVolume));
            txtLiquidVolume = AddElement<TextBox>(root, nameof(txtLiquidVolume));
            TipTestType = AddElement<ComboBox>(root, nameof(TipTestType));

            idBtnXYZMove = AddElement<Button>(root, nameof(idBtnXYZMove));
            idBtnXYZMove.Click += idBtnXYZMove_Click;
            idBtnXYZPause = AddElement<Button>(root, nameof(idBtnXYZPause));
            idBtnXYZPause.Click += idBtnXYZPause_Click;
            idBtnXYZStop = AddElement<Button>(root, nameof(idBtnXYZStop));
            idBtnXYZStop.Click += idBtnXYZStop_Click;
            idBtnXYZHome = AddElement<Button>(root, nameof(idBtnXYZHome));
            idBtnXYZHome.Click += idBtnXYZHome_Click;
            idBtnTest = AddElement<Button>(root, nameof(idBtnTest));
            idBtnTest.Click += idBtnTest_Click;
            idBtnTestTips = AddElement<Button>(root, nameof(idBtnTestTips));
            idBtnTestTips.Click += idBtnTestTips_Click;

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
            idBtnGrabUp.PreviewMouseLeftButtonDown += GrabButton_PreviewMouseLeftButtonDown;
            idBtnGrabUp.PreviewMouseLeftButtonUp += GrabButton_PreviewMouseLeftButtonUp;
            idBtnGrabBack = AddElement<Button>(gripperOperatePanel, nameof(idBtnGrabBack));
            idBtnGrabBack.PreviewMouseLeftButtonDown += GrabButton_PreviewMouseLeftButtonDown;
            idBtnGrabBack.PreviewMouseLeftButtonUp += GrabButton_PreviewMouseLeftButtonUp;
            idBtnGrabClose = AddElement<Button>(gripperOperatePanel, nameof(idBtnGrabClose));
            idBtnGrabClose.PreviewMouseLeftButtonDown += GrabButton_PreviewMouseLeftButtonDown;
            idBtnGrabClose.PreviewMouseLeftButtonUp += GrabButton_PreviewMouseLeftButtonUp;
            idBtnGrabOpen = AddElement<Button>(gripperOperatePanel, nameof(idBtnGrabOpen));
            idBtnGrabOpen.PreviewMouseLeftButtonDown += GrabButton_PreviewMouseLeftButtonDown;
            idBtnGrabOpen.PreviewMouseLeftButtonUp += GrabButton_PreviewMouseLeftButtonUp;
            idBtnGrabCWRotate = AddElement<Button>(gripperOperatePanel, nameof(idBtnGrabCWRotate));
            idBtnGrabCWRotate.PreviewMouseLeftButtonDown += GrabButton_PreviewMouseLeftButtonDown;
            idBtnGrabCWRotate.PreviewMouseLeftButtonUp += GrabButton_PreviewMouseLeftButtonUp;
            idBtnGrabCCWRotate = AddElement<Button>(gripperOperatePanel, nameof(idBtnGrabCCWRotate));
            idBtnGrabCCWRotate.PreviewMouseLeftButtonDown += GrabButton_PreviewMouseLeftButtonDown;
            idBtnGrabCCWRotate.PreviewMouseLeftButtonUp += GrabButton_PreviewMouseLeftButtonUp;
            idBtnGrabForward = AddElement<Button>(gripperOperatePanel, nameof(idBtnGrabForward));
            idBtnGrabForward.PreviewMouseLeftButtonDown += GrabButton_PreviewMouseLeftButtonDown;
            idBtnGrabForward.PreviewMouseLeftButtonUp += GrabButton_PreviewMouseLeftButtonUp;
            idBtnGrabDown = AddElement<Button>(gripperOperatePanel, nameof(idBtnGrabDown));
            idBtnGrabDown.PreviewMouseLeftButtonDown += GrabButton_PreviewMouseLeftButtonDown;
            idBtnGrabDown.PreviewMouseLeftButtonUp += GrabButton_PreviewMouseLeftButtonUp;
            idBtnGrabMove = AddElement<Button>(gripperOperatePanel, nameof(idBtnGrabMove));
            idBtnGrabMove.Click += idBtnGrabMove_Click;
            idBtnGrabPause = AddElement<Button>(gripperOperatePanel, nameof(idBtnGrabPause));
            idBtnGrabPause.Click += idBtnGrabPause_Click;
            idBtnGrabStop = AddElement<Button>(gripperOperatePanel, nameof(idBtnGrabStop));
            idBtnGrabStop.Click += idBtnGrabStop_Click;

            idBtnTest_Home = AddElement<Button>(root, nameof(idBtnTest_Home));
            idBtnTest_Home.Click += idBtnTest_Home_Click;
            idBtnTest_SetSpeed = AddElement<Button>(root, nameof(idBtnTest_SetSpeed));
            idBtnTest_SetSpeed.Click += idBtnTest_SetSpeed_Click;
            idBtnTest_Move = AddElement<Button>(root, nameof(idBtnTest_Move));
            idBtnTest_Move.Click += idBtnTest_Move_Click;
            idBtnTest_Stop = AddElement<Button>(root, nameof(idBtnTest_Stop));
            idBtnTest_Stop.Click += idBtnTest_Stop_Click;
            idBtnTestGripper = AddElement<Button>(root, nameof(idBtnTestGripper));
            idBtnTestGripper.Click += idBtnTestGripper_Click;
            idBtnRepeatMove = AddElement<Button>(root, nameof(idBtnRepeatMove));
            idBtnRepeatMove.Click += idBtnRepeatMove_Click;
            idBtnTestChoice = AddElement<Button>(root, nameof(idBtnTestChoice));
            idBtnTestChoice.Click += idBtnTestChoice_Click;
            idBtnTestLiqDet = AddElement<Button>(root, nameof(idBtnTestLiqDet));
            idBtnTestLiqDet.Click += idBtnTestLiqDet_Click;
            idBtnTestTip = AddElement<Button>(root, nameof(idBtnTestTip));
            idBtnTestTip.Click += idBtnTestTip_Click;
            idBtnTestGrabRotateHome = AddElement<Button>(root, nameof(idBtnTestGrabRotateHome));
            idBtnTestGrabRotateHome.Click += idBtnTestGrabRotateHome_Click;
            idBtnTestGrabRotateMove = AddElement<Button>(root, nameof(idBtnTestGrabRotateMove));
            idBtnTestGrabRotateMove.Click += idBtnTestGrabRotateMove_Click;
            idBtnTestGrabGripMove = AddElement<Button>(root, nameof(idBtnTestGrabGripMove));
            idBtnTestGrabGripMove.Click += idBtnTestGrabGripMove_Click;
            tbGripperCount = AddElement<TextBox>(root, nameof(tbGripperCount));
        }
    }
}
