using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX9.xaml 的交互逻辑 - 动作功能测试
    /// </summary>
    public partial class DeviceCalibrationX9 : UserControl
    {
        /// <summary>
        /// These fields are filled only by InitializeComponent and stay null until it runs.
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
        internal TextBox tbTeachLabwareName;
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
        internal CheckBox chkIsContinuouslyJog;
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
        internal CheckBox chkPitchCheckAndApply_Waste;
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
        /// Builds the screen in code rather than from markup: each control is created with its
        /// field name, appended to one wrap panel in declaration order, and wired to its handler
        /// before the panel is placed in a scroll viewer. Every field is assigned here, so handlers
        /// that touch controls only work after this has run.
        /// </summary>
        public void InitializeComponent()
        {
            Loaded += UserControl_Loaded;
            Unloaded += UserControl_Unloaded;

            var root = new WrapPanel();

            btnClose = AddButton(root, "btnClose", btnClose_Click);
            idBtnMethodTest = AddButton(root, "idBtnMethodTest", idBtnMethodTest_Click);
            chkDebugMode = AddCheckBox(root, "chkDebugMode", chkDebugMode_Checked, chkDebugMode_Unchecked);
            tbGlobalSpeed = AddElement<TextBox>(root, "tbGlobalSpeed");
            btnSetGlobalSpeed = AddButton(root, "btnSetGlobalSpeed", btnSetGlobalSpeed_Click);
            btnConnect = AddButton(root, "btnConnect", btnConnect_Click);
            tbConnectStatus = AddElement<TextBox>(root, "tbConnectStatus");
            listviewPlate = AddSelector<ListView>(root, "listviewPlate", listviewPlate_SelectionChanged);
            idArmComboBox = AddSelector<ComboBox>(root, "idArmComboBox", idArmComboBox_SelectionChanged);
            tbPlate = AddElement<TextBox>(root, "tbPlate");
            chkIsGrabHold = AddCheckBox(root, "chkIsGrabHold", null, null);
            tbTeachLabwareName = AddElement<TextBox>(root, "tbTeachLabwareName");

            rbPos1 = AddElement<RadioButton>(root, "rbPos1");
            tbXMovePos1 = AddElement<TextBox>(root, "tbXMovePos1");
            tbYMovePos1 = AddElement<TextBox>(root, "tbYMovePos1");
            tbZMovePos1 = AddElement<TextBox>(root, "tbZMovePos1");
            tbRMovePos1 = AddElement<TextBox>(root, "tbRMovePos1");
            rbPos2 = AddElement<RadioButton>(root, "rbPos2");
            tbXMovePos2 = AddElement<TextBox>(root, "tbXMovePos2");
            tbYMovePos2 = AddElement<TextBox>(root, "tbYMovePos2");
            tbZMovePos2 = AddElement<TextBox>(root, "tbZMovePos2");
            tbRMovePos2 = AddElement<TextBox>(root, "tbRMovePos2");
            rbPos3 = AddElement<RadioButton>(root, "rbPos3");
            tbXMovePos3 = AddElement<TextBox>(root, "tbXMovePos3");
            tbYMovePos3 = AddElement<TextBox>(root, "tbYMovePos3");
            tbZMovePos3 = AddElement<TextBox>(root, "tbZMovePos3");
            tbRMovePos3 = AddElement<TextBox>(root, "tbRMovePos3");
            rbPos4 = AddElement<RadioButton>(root, "rbPos4");
            tbXMovePos4 = AddElement<TextBox>(root, "tbXMovePos4");
            tbYMovePos4 = AddElement<TextBox>(root, "tbYMovePos4");
            tbZMovePos4 = AddElement<TextBox>(root, "tbZMovePos4");
            tbRMovePos4 = AddElement<TextBox>(root, "tbRMovePos4");

            idBtnMoveTo = AddButton(root, "idBtnMoveTo", idBtnMoveTo_Click);
            idBtnEdit = AddButton(root, "idBtnEdit", idBtnEdit_Click);
            idBtnTeach = AddButton(root, "idBtnTeach", idBtnTeach_Click);
            idBtnCalculate = AddButton(root, "idBtnCalculate", idBtnCalculate_Click);
            chkPitchCheckAndApply = AddCheckBox(root, "chkPitchCheckAndApply", null, null);
            idBtnCheckAndApply = AddButton(root, "idBtnCheckAndApply", idBtnCheckAndApply_Click);
            head = AddSelector<ComboBox>(root, "head", head_SelectionChanged);
            channel = AddSelector<ComboBox>(root, "channel", channel_SelectionChanged);
            chkIsContinuouslyJog = AddCheckBox(root, "chkIsContinuouslyJog", chkIsContinuouslyJog_Checked, chkIsContinuouslyJog_Unchecked);

            tbXCurPos = AddElement<TextBox>(root, "tbXCurPos");
            tbYCurPos = AddElement<TextBox>(root, "tbYCurPos");
            tbZCurPos = AddElement<TextBox>(root, "tbZCurPos");
            tbDCurPos = AddElement<TextBox>(root, "tbDCurPos");
            tbXMoveStatus = AddElement<TextBlock>(root, "tbXMoveStatus");
            tbXJogMoveStep = AddElement<TextBox>(root, "tbXJogMoveStep");
            tbXDestPos = AddElement<TextBox>(root, "tbXDestPos");
            tbYMoveStatus = AddElement<TextBlock>(root, "tbYMoveStatus");
            tbYJogMoveStep = AddElement<TextBox>(root, "tbYJogMoveStep");
            tbYDestPos = AddElement<TextBox>(root, "tbYDestPos");
            tbZMoveStatus = AddElement<TextBlock>(root, "tbZMoveStatus");
            tbZJogMoveStep = AddElement<TextBox>(root, "tbZJogMoveStep");
            tbZDestPos = AddElement<TextBox>(root, "tbZDestPos");
            tbDMoveStatus = AddElement<TextBlock>(root, "tbDMoveStatus");
            tbSJogMoveStep = AddElement<TextBox>(root, "tbSJogMoveStep");
            tbDDestPos = AddElement<TextBox>(root, "tbDDestPos");

            idBtnZUp = AddHoldButton(root, "idBtnZUp", JogButton_PreviewMouseLeftButtonDown, JogButton_PreviewMouseLeftButtonUp, JogButton_Click);
            idBtnUpRight = AddHoldButton(root, "idBtnUpRight", JogButton_PreviewMouseLeftButtonDown, JogButton_PreviewMouseLeftButtonUp, JogButton_Click);
            idBtnAspirate = AddHoldButton(root, "idBtnAspirate", JogButton_PreviewMouseLeftButtonDown, JogButton_PreviewMouseLeftButtonUp, JogButton_Click);
            idBtnDispense = AddHoldButton(root, "idBtnDispense", JogButton_PreviewMouseLeftButtonDown, JogButton_PreviewMouseLeftButtonUp, JogButton_Click);
            idBtnTipEmpty = AddButton(root, "idBtnTipEmpty", idBtnTipEmpty_Click);
            idBtnCheckTip = AddButton(root, "idBtnCheckTip", idBtnCheckTip_Click);
            idBtnDropDiti = AddButton(root, "idBtnDropDiti", idBtnDropDiti_Click);
            idBtnXLeft = AddHoldButton(root, "idBtnXLeft", JogButton_PreviewMouseLeftButtonDown, JogButton_PreviewMouseLeftButtonUp, JogButton_Click);
            idBtnXRight = AddHoldButton(root, "idBtnXRight", JogButton_PreviewMouseLeftButtonDown, JogButton_PreviewMouseLeftButtonUp, JogButton_Click);
            idBtnLeftDown = AddHoldButton(root, "idBtnLeftDown", JogButton_PreviewMouseLeftButtonDown, JogButton_PreviewMouseLeftButtonUp, JogButton_Click);
            idBtnZDown = AddHoldButton(root, "idBtnZDown", JogButton_PreviewMouseLeftButtonDown, JogButton_PreviewMouseLeftButtonUp, JogButton_Click);
            TipTestType = AddSelector<ComboBox>(root, "TipTestType", null);

            idBtnXYZMove = AddButton(root, "idBtnXYZMove", idBtnXYZMove_Click);
            idBtnXYZPause = AddButton(root, "idBtnXYZPause", idBtnXYZPause_Click);
            idBtnXYZStop = AddButton(root, "idBtnXYZStop", idBtnXYZStop_Click);
            idBtnXYZHome = AddButton(root, "idBtnXYZHome", idBtnXYZHome_Click);
            idBtnTest = AddButton(root, "idBtnTest", idBtnTest_Click);
            idBtnTestTips = AddButton(root, "idBtnTestTips", idBtnTestTips_Click);
            chkPitchCheckAndApply_Waste = AddCheckBox(root, "chkPitchCheckAndApply_Waste", null, null);

            gridgripperView = AddElement<Grid>(root, "gridgripperView");
            tbGrabYCurPos = AddElement<TextBox>(root, "tbGrabYCurPos");
            tbGrabZCurPos = AddElement<TextBox>(root, "tbGrabZCurPos");
            tbGrabRCurPos = AddElement<TextBox>(root, "tbGrabRCurPos");
            tbGrabCurPos = AddElement<TextBox>(root, "tbGrabCurPos");
            tbGrabYMoveStatus = AddElement<TextBlock>(root, "tbGrabYMoveStatus");
            tbGrabZMoveStatus = AddElement<TextBlock>(root, "tbGrabZMoveStatus");
            tbGrabRMoveStatus = AddElement<TextBlock>(root, "tbGrabRMoveStatus");
            tbGrabMoveStatus = AddElement<TextBlock>(root, "tbGrabMoveStatus");
            tbGrabYJogMoveStep = AddElement<TextBox>(root, "tbGrabYJogMoveStep");
            tbGrabZJogMoveStep = AddElement<TextBox>(root, "tbGrabZJogMoveStep");
            tbGrabRJogMoveStep = AddElement<TextBox>(root, "tbGrabRJogMoveStep");
            tbGrabJogMoveStep = AddElement<TextBox>(root, "tbGrabJogMoveStep");
            tbGrabYDestPos = AddElement<TextBox>(root, "tbGrabYDestPos");
            tbGrabZDestPos = AddElement<TextBox>(root, "tbGrabZDestPos");
            tbGrabRDestPos = AddElement<TextBox>(root, "tbGrabRDestPos");
            tbGrabDestPos = AddElement<TextBox>(root, "tbGrabDestPos");
            chkIsLoosenFirst = AddCheckBox(root, "chkIsLoosenFirst", null, null);
            gridgripperOperate = AddElement<Grid>(root, "gridgripperOperate");

            idBtnGrabUp = AddHoldButton(root, "idBtnGrabUp", GrabButton_PreviewMouseLeftButtonDown, GrabButton_PreviewMouseLeftButtonUp, GrabButton_Click);
            idBtnGrabBack = AddHoldButton(root, "idBtnGrabBack", GrabButton_PreviewMouseLeftButtonDown, GrabButton_PreviewMouseLeftButtonUp, GrabButton_Click);
            idBtnGrabClose = AddHoldButton(root, "idBtnGrabClose", GrabButton_PreviewMouseLeftButtonDown, GrabButton_PreviewMouseLeftButtonUp, null);
            idBtnGrabOpen = AddHoldButton(root, "idBtnGrabOpen", GrabButton_PreviewMouseLeftButtonDown, GrabButton_PreviewMouseLeftButtonUp, null);
            idBtnGrabCWRotate = AddHoldButton(root, "idBtnGrabCWRotate", GrabButton_PreviewMouseLeftButtonDown, GrabButton_PreviewMouseLeftButtonUp, null);
            idBtnGrabCCWRotate = AddHoldButton(root, "idBtnGrabCCWRotate", GrabButton_PreviewMouseLeftButtonDown, GrabButton_PreviewMouseLeftButtonUp, idBtnGrabCCWRotate_Click);
            idBtnGrabForward = AddHoldButton(root, "idBtnGrabForward", GrabButton_PreviewMouseLeftButtonDown, GrabButton_PreviewMouseLeftButtonUp, GrabButton_Click);
            idBtnGrabDown = AddHoldButton(root, "idBtnGrabDown", GrabButton_PreviewMouseLeftButtonDown, GrabButton_PreviewMouseLeftButtonUp, GrabButton_Click);
            idBtnGrabMove = AddButton(root, "idBtnGrabMove", idBtnGrabMove_Click);
            idBtnGrabPause = AddButton(root, "idBtnGrabPause", idBtnGrabPause_Click);
            idBtnGrabStop = AddButton(root, "idBtnGrabStop", idBtnGrabStop_Click);

            idBtnTest_Home = AddButton(root, "idBtnTest_Home", idBtnTest_Home_Click);
            idBtnTest_SetSpeed = AddButton(root, "idBtnTest_SetSpeed", idBtnTest_SetSpeed_Click);
            idBtnTest_Move = AddButton(root, "idBtnTest_Move", idBtnTest_Move_Click);
            idBtnTest_Stop = AddButton(root, "idBtnTest_Stop", idBtnTest_Stop_Click);
            idBtnTestGripper = AddButton(root, "idBtnTestGripper", idBtnTestGripper_Click);
            idBtnRepeatMove = AddButton(root, "idBtnRepeatMove", idBtnRepeatMove_Click);
            idBtnTestChoice = AddButton(root, "idBtnTestChoice", idBtnTestChoice_Click);
            idBtnTestLiqDet = AddButton(root, "idBtnTestLiqDet", idBtnTestLiqDet_Click);
            idBtnTestTip = AddButton(root, "idBtnTestTip", idBtnTestTip_Click);
            idBtnTestGrabRotateHome = AddButton(root, "idBtnTestGrabRotateHome", idBtnTestGrabRotateHome_Click);
            idBtnTestGrabRotateMove = AddButton(root, "idBtnTestGrabRotateMove", idBtnTestGrabRotateMove_Click);
            idBtnTestGrabGripMove = AddButton(root, "idBtnTestGrabGripMove", idBtnTestGrabGripMove_Click);
            tbGripperCount = AddElement<TextBox>(root, "tbGripperCount");

            Content = new ScrollViewer { Content = root };
        }

        /// <summary>
        /// The element gets its Name before it joins the panel, and panels keep children in
        /// insertion order, so the layout order matches the order of calls.
        /// </summary>
        private static T AddElement<T>(Panel panel, string name) where T : FrameworkElement, new()
        {
            var element = new T { Name = name };
            panel.Children.Add(element);
            return element;
        }

        /// <summary>
        /// Unlike the hold and check box helpers, this attaches the click handler without a null
        /// check, so callers always pass a handler.
        /// </summary>
        private static Button AddButton(Panel panel, string name, RoutedEventHandler click)
        {
            var button = AddElement<Button>(panel, name);
            button.Click += click;
            return button;
        }

        /// <summary>
        /// A hold button gets press and release handlers on the preview mouse events, which fire
        /// before the button's own click handling, so a move can start on press and stop on
        /// release. The press and release handlers are always attached; the click handler is
        /// optional.
        /// </summary>
        private static Button AddHoldButton(Panel panel, string name, MouseButtonEventHandler pressed, MouseButtonEventHandler released, RoutedEventHandler click)
        {
            var button = AddElement<Button>(panel, name);
            button.PreviewMouseLeftButtonDown += pressed;
            button.PreviewMouseLeftButtonUp += released;
            // A null click handler is skipped here, so buttons such as close, open and clockwise
            // rotate react only to press and release.
            if (click != null)
            {
                button.Click += click;
            }
            return button;
        }

        /// <summary>
        /// Either state handler may be null; a box passed two nulls, such as the grab hold or
        /// loosen first options, raises no events here and is only read where its state is needed.
        /// </summary>
        private static CheckBox AddCheckBox(Panel panel, string name, RoutedEventHandler onChecked, RoutedEventHandler onUnchecked)
        {
            var checkBox = AddElement<CheckBox>(panel, name);
            if (onChecked != null)
            {
                checkBox.Checked += onChecked;
            }
            if (onUnchecked != null)
            {
                checkBox.Unchecked += onUnchecked;
            }
            return checkBox;
        }

        /// <summary>
        /// The constraint to Selector lets list views and combo boxes share one helper that
        /// attaches the selection handler, which is left out when null, as for the tip test type
        /// box.
        /// </summary>
        private static T AddSelector<T>(Panel panel, string name, SelectionChangedEventHandler selectionChanged) where T : Selector, new()
        {
            var selector = AddElement<T>(panel, name);
            if (selectionChanged != null)
            {
                selector.SelectionChanged += selectionChanged;
            }
            return selector;
        }
    }
}
