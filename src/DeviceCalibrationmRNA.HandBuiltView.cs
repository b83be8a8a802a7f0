/*
 * Builds this control's whole visual tree in code. Each named control is created, stored in its
 * field and stacked in order into a vertical StackPanel, which is wrapped in a ScrollViewer and
 * set as Content. Along the way, the class's event handlers are attached. Jog buttons get press
 * and release handlers through two helpers; only some of them also get Click. The gripper controls
 * sit one level deeper, inside two Grids that each hold their own StackPanel. Every field stays
 * null until InitializeComponent runs.
 */
using DriverManager;
using DriverManager.Devices;
using DriverManager.Systems;
using MahApps.Metro.Controls;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Windows;
using System.Windows.Controls;
using static DriverManager.Devices.Gripper;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationmRNA.xaml 的交互逻辑
    /// </summary>
    [PropertyChanged.AddINotifyPropertyChangedInterface]
    public partial class DeviceCalibrationmRNA : UserControl
    {
        /// <summary>
        /// These fields are assigned only inside InitializeComponent. Nothing here sets their text,
        /// size or names, so they start with WPF defaults.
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
        /// The four position groups share one layout: a radio button, then target and offset boxes
        /// for X, Y, Z and R, in that order.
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
        /// Current-position boxes come first, then a status, jog-step and destination trio for each
        /// axis. The step box for the D trio is tbSJogMoveStep.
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

        /// <summary>
        /// Buttons built with AddJogButton share the press, release and click jog handlers.
        /// TipEmpty, CheckTip and DropDiti get only their own Click handler.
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
        internal ComboBox TipTestType;
        internal Button idBtnXYZMove;
        internal Button idBtnXYZPause;
        internal Button idBtnXYZStop;
        internal Button idBtnXYZHome;
        internal Button idBtnTest;
        internal Button idBtnTestTips;

        /// <summary>
        /// These fields live in the StackPanel inside gridgripperView rather than in root. A
        /// Visibility change on that Grid therefore applies to all of them at once.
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

        /// <summary>
        /// Up, Back, Forward and Down get Click as well as press and release handlers. Close, Open
        /// and both rotate buttons get press and release only.
        /// </summary>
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
        /// The order of the Add calls is the top-to-bottom display order. Calling this a second
        /// time would build a new tree and subscribe every handler, including Loaded and Unloaded,
        /// twice.
        /// </summary>
        public void InitializeComponent()
        {
            Loaded += UserControl_Loaded;
            Unloaded += UserControl_Unloaded;

            var root = new StackPanel();

            btnClose = Add(root, new Button());
            btnClose.Click += btnClose_Click;
            idBtnMethodTest = Add(root, new Button());
            idBtnMethodTest.Click += idBtnMethodTest_Click;
            chkDebugMode = Add(root, new CheckBox());
            chkDebugMode.Checked += chkDebugMode_Checked;
            chkDebugMode.Unchecked += chkDebugMode_Unchecked;
            tbGlobalSpeed = Add(root, new TextBox());
            btnSetGlobalSpeed = Add(root, new Button());
            btnSetGlobalSpeed.Click += btnSetGlobalSpeed_Click;
            btnConnect = Add(root, new Button());
            btnConnect.Click += btnConnect_Click;
            tbConnectStatus = Add(root, new TextBox());
            listviewPlate = Add(root, new ListView());
            listviewPlate.SelectionChanged += listviewPlate_SelectionChanged;
            idArmComboBox = Add(root, new ComboBox());
            idArmComboBox.SelectionChanged += idArmComboBox_SelectionChanged;
            tbPlate = Add(root, new TextBox());
            cmbArea = Add(root, new ComboBox());
            cmbArea.SelectionChanged += cmbArea_SelectionChanged;
            chkIsGrabHold = Add(root, new CheckBox());
            tbTeachLabwareName = Add(root, new TextBox());

            rbPos1 = Add(root, new RadioButton());
            tbXMovePos1 = Add(root, new TextBox());
            tbOffsetXMovePos1 = Add(root, new TextBox());
            tbYMovePos1 = Add(root, new TextBox());
            tbOffsetYMovePos1 = Add(root, new TextBox());
            tbZMovePos1 = Add(root, new TextBox());
            tbOffsetZMovePos1 = Add(root, new TextBox());
            tbRMovePos1 = Add(root, new TextBox());
            tbOffsetRMovePos1 = Add(root, new TextBox());

            rbPos2 = Add(root, new RadioButton());
            tbXMovePos2 = Add(root, new TextBox());
            tbOffsetXMovePos2 = Add(root, new TextBox());
            tbYMovePos2 = Add(root, new TextBox());
            tbOffsetYMovePos2 = Add(root, new TextBox());
            tbZMovePos2 = Add(root, new TextBox());
            tbOffsetZMovePos2 = Add(root, new TextBox());
            tbRMovePos2 = Add(root, new TextBox());
            tbOffsetRMovePos2 = Add(root, new TextBox());

            rbPos3 = Add(root, new RadioButton());
            tbXMovePos3 = Add(root, new TextBox());
            tbOffsetXMovePos3 = Add(root, new TextBox());
            tbYMovePos3 = Add(root, new TextBox());
            tbOffsetYMovePos3 = Add(root, new TextBox());
            tbZMovePos3 = Add(root, new TextBox());
            tbOffsetZMovePos3 = Add(root, new TextBox());
            tbRMovePos3 = Add(root, new TextBox());
            tbOffsetRMovePos3 = Add(root, new TextBox());

            rbPos4 = Add(root, new RadioButton());
            tbXMovePos4 = Add(root, new TextBox());
            tbOffsetXMovePos4 = Add(root, new TextBox());
            tbYMovePos4 = Add(root, new TextBox());
            tbOffsetYMovePos4 = Add(root, new TextBox());
            tbZMovePos4 = Add(root, new TextBox());
            tbOffsetZMovePos4 = Add(root, new TextBox());
            tbRMovePos4 = Add(root, new TextBox());
            tbOffsetRMovePos4 = Add(root, new TextBox());

            idBtnMoveTo = Add(root, new Button());
            idBtnMoveTo.Click += idBtnMoveTo_Click;
            idBtnEdit = Add(root, new Button());
            idBtnEdit.Click += idBtnEdit_Click;
            idBtnTeach = Add(root, new Button());
            idBtnTeach.Click += idBtnTeach_Click;
            idBtnCalculate = Add(root, new Button());
            idBtnCalculate.Click += idBtnCalculate_Click;
            chkPitchCheckAndApply = Add(root, new CheckBox());
            idBtnCheckAndApply = Add(root, new Button());
            idBtnCheckAndApply.Click += idBtnCheckAndApply_Click;
            head = Add(root, new ComboBox());
            head.SelectionChanged += head_SelectionChanged;
            channel = Add(root, new ComboBox());
            channel.SelectionChanged += channel_SelectionChanged;
            chkIsContinuouslyJog = Add(root, new CheckBox());
            chkIsContinuouslyJog.Checked += chkIsContinuouslyJog_Checked;
            chkIsContinuouslyJog.Unchecked += chkIsContinuouslyJog_Unchecked;

            tbXCurPos = Add(root, new TextBox());
            tbYCurPos = Add(root, new TextBox());
            tbZCurPos = Add(root, new TextBox());
            tbDCurPos = Add(root, new TextBox());
            tbXMoveStatus = Add(root, new TextBlock());
            tbXJogMoveStep = Add(root, new TextBox());
            tbXDestPos = Add(root, new TextBox());
            tbYMoveStatus = Add(root, new TextBlock());
            tbYJogMoveStep = Add(root, new TextBox());
            tbYDestPos = Add(root, new TextBox());
            tbZMoveStatus = Add(root, new TextBlock());
            tbZJogMoveStep = Add(root, new TextBox());
            tbZDestPos = Add(root, new TextBox());
            tbDMoveStatus = Add(root, new TextBlock());
            tbSJogMoveStep = Add(root, new TextBox());
            tbDDestPos = Add(root, new TextBox());

            idBtnZUp = AddJogButton(root);
            idBtnUpRight = AddJogButton(root);
            idBtnAspirate = AddJogButton(root);
            idBtnDispense = AddJogButton(root);
            idBtnTipEmpty = Add(root, new Button());
            idBtnTipEmpty.Click += idBtnTipEmpty_Click;
            idBtnCheckTip = Add(root, new Button());
            idBtnCheckTip.Click += idBtnCheckTip_Click;
            idBtnDropDiti = Add(root, new Button());
            idBtnDropDiti.Click += idBtnDropDiti_Click;
            idBtnXLeft = AddJogButton(root);
            idBtnXRight = AddJogButton(root);
            idBtnLeftDown = AddJogButton(root);
            idBtnZDown = AddJogButton(root);
            TipTestType = Add(root, new ComboBox());
            idBtnXYZMove = Add(root, new Button());
            idBtnXYZMove.Click += idBtnXYZMove_Click;
            idBtnXYZPause = Add(root, new Button());
            idBtnXYZPause.Click += idBtnXYZPause_Click;
            idBtnXYZStop = Add(root, new Button());
            idBtnXYZStop.Click += idBtnXYZStop_Click;
            idBtnXYZHome = Add(root, new Button());
            idBtnXYZHome.Click += idBtnXYZHome_Click;
            idBtnTest = Add(root, new Button());
            idBtnTest.Click += idBtnTest_Click;
            idBtnTestTips = Add(root, new Button());
            idBtnTestTips.Click += idBtnTestTips_Click;

            gridgripperView = Add(root, new Grid());
            var gripperViewPanel = Add(gridgripperView, new StackPanel());
            tbGrabYCurPos = Add(gripperViewPanel, new TextBox());
            tbGrabZCurPos = Add(gripperViewPanel, new TextBox());
            tbGrabRCurPos = Add(gripperViewPanel, new TextBox());
            tbGrabCurPos = Add(gripperViewPanel, new TextBox());
            tbGrabYMoveStatus = Add(gripperViewPanel, new TextBlock());
            tbGrabZMoveStatus = Add(gripperViewPanel, new TextBlock());
            tbGrabRMoveStatus = Add(gripperViewPanel, new TextBlock());
            tbGrabMoveStatus = Add(gripperViewPanel, new TextBlock());
            tbGrabYJogMoveStep = Add(gripperViewPanel, new TextBox());
            tbGrabZJogMoveStep = Add(gripperViewPanel, new TextBox());
            tbGrabRJogMoveStep = Add(gripperViewPanel, new TextBox());
            tbGrabJogMoveStep = Add(gripperViewPanel, new TextBox());
            tbGrabYDestPos = Add(gripperViewPanel, new TextBox());
            tbGrabZDestPos = Add(gripperViewPanel, new TextBox());
            tbGrabRDestPos = Add(gripperViewPanel, new TextBox());
            tbGrabDestPos = Add(gripperViewPanel, new TextBox());
            tbGrabForce = Add(gripperViewPanel, new TextBox());
            chkIsLoosenFirst = Add(gripperViewPanel, new CheckBox());

            gridgripperOperate = Add(root, new Grid());
            var gripperOperatePanel = Add(gridgripperOperate, new StackPanel());
            idBtnGrabUp = AddGrabJogButton(gripperOperatePanel, true);
            idBtnGrabBack = AddGrabJogButton(gripperOperatePanel, true);
            idBtnGrabClose = AddGrabJogButton(gripperOperatePanel, false);
            idBtnGrabOpen = AddGrabJogButton(gripperOperatePanel, false);
            idBtnGrabCWRotate = AddGrabJogButton(gripperOperatePanel, false);
            idBtnGrabCCWRotate = AddGrabJogButton(gripperOperatePanel, false);
            idBtnGrabForward = AddGrabJogButton(gripperOperatePanel, true);
            idBtnGrabDown = AddGrabJogButton(gripperOperatePanel, true);
            idBtnGrabMove = Add(gripperOperatePanel, new Button());
            idBtnGrabMove.Click += idBtnGrabMove_Click;
            idBtnGrabPause = Add(gripperOperatePanel, new Button());
            idBtnGrabPause.Click += idBtnGrabPause_Click;
            idBtnGrabStop = Add(gripperOperatePanel, new Button());
            idBtnGrabStop.Click += idBtnGrabStop_Click;

            idBtnTest_Home = Add(root, new Button());
            idBtnTest_Home.Click += idBtnTest_Home_Click;
            idBtnTest_SetSpeed = Add(root, new Button());
            idBtnTest_SetSpeed.Click += idBtnTest_SetSpeed_Click;
            idBtnTest_Move = Add(root, new Button());
            idBtnTest_Move.Click += idBtnTest_Move_Click;
            idBtnTest_Stop = Add(root, new Button());
            idBtnTest_Stop.Click += idBtnTest_Stop_Click;
            idBtnTestGripper = Add(root, new Button());
            idBtnTestGripper.Click += idBtnTestGripper_Click;
            idBtnRepeatMove = Add(root, new Button());
            idBtnRepeatMove.Click += idBtnRepeatMove_Click;
            idBtnTestChoice = Add(root, new Button());
            idBtnTestChoice.Click += idBtnTestChoice_Click;
            idBtnTestLiqDet = Add(root, new Button());
            idBtnTestLiqDet.Click += idBtnTestLiqDet_Click;
            idBtnTestTip = Add(root, new Button());
            idBtnTestTip.Click += idBtnTestTip_Click;
            idBtnTestGrabRotateHome = Add(root, new Button());
            idBtnTestGrabRotateHome.Click += idBtnTestGrabRotateHome_Click;
            idBtnTestGrabRotateMove = Add(root, new Button());
            idBtnTestGrabRotateMove.Click += idBtnTestGrabRotateMove_Click;
            idBtnTestGrabGripMove = Add(root, new Button());
            idBtnTestGrabGripMove.Click += idBtnTestGrabGripMove_Click;
            tbGripperCount = Add(root, new TextBox());

            Content = new ScrollViewer { Content = root };
        }

        /// <summary>
        /// Returns the same element it was given, typed as T. This lets creation, insertion and
        /// field assignment happen in one expression without a cast.
        /// </summary>
        private static T Add<T>(Panel panel, T element) where T : UIElement
        {
            // A WPF element can have only one parent panel. Adding one that is already a child
            // elsewhere throws InvalidOperationException.
            panel.Children.Add(element);
            return element;
        }

        private Button AddJogButton(Panel panel)
        {
            var button = Add(panel, new Button());
            // Preview events tunnel and reach these handlers before Button's own left-press
            // handling, which marks the bubbling MouseLeftButtonDown as handled. The non-preview
            // events would therefore not fire here.
            button.PreviewMouseLeftButtonDown += JogButton_PreviewMouseLeftButtonDown;
            button.PreviewMouseLeftButtonUp += JogButton_PreviewMouseLeftButtonUp;
            // With the default release click mode, a press and release over the button raises
            // preview-down, then preview-up, then Click.
            button.Click += JogButton_Click;
            return button;
        }

        /// <summary>
        /// withClick decides whether GrabJogButton_Click is attached. With false, the button reacts
        /// only to press and release.
        /// </summary>
        private Button AddGrabJogButton(Panel panel, bool withClick)
        {
            var button = Add(panel, new Button());
            button.PreviewMouseLeftButtonDown += GrabJogButton_PreviewMouseLeftButtonDown;
            button.PreviewMouseLeftButtonUp += GrabJogButton_PreviewMouseLeftButtonUp;
            if (withClick)
            {
                button.Click += GrabJogButton_Click;
            }
            return button;
        }
    }
}
