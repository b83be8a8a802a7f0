using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DriverManager;
using DriverTest.UIView.Common;
using DriverManager.HXGripper_HC;
using PropertyChanged;

namespace DriverTest.UIView
{/// <summary>
 /// DeviceCalibration.xaml 的交互逻辑
 /// </summary>
    [AddINotifyPropertyChangedInterfaceAttribute]
    public partial class DeviceCalibration : UserControl
    {
        #region 变量定义

        #region 通知界面关闭
        /// <summary>
        /// Lets the host learn that this screen asks to close. It is null while no handler is
        /// attached.
        /// </summary>
        public event EventHandler closeEvent;
        #endregion

        #region 板列表
        /// <summary>
        /// This is a public field, not a property, so Fody raises no change notification for it. It
        /// stays null until a caller assigns a collection.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<string> plateCollection = null;
        #endregion

        #region 机械手编号
        /// <summary>
        /// These start null and must be assigned before any member is read through them.
        /// </summary>
        AxesComp MjVWdabiCj = null;
        TipsComp zNbWrYowfP = null;
        GrippersComp kvCWc13kJU = null;
        #endregion

        #region 板下拉框内容
        /// <summary>
        /// Item sources for the selection lists. They are null until filled, so any code that walks
        /// them must expect null.
        /// </summary>
        List<string> UsCWeIhwTk = null;
        List<string> F6qWvCibdm = null;
        List<string> jDyW4HEckY = null;
        List<string> ij1WtGJqNZ = null;
        List<string> mmVWWFSqQb = null;
        List<PositionCoord> AxgWxlLniA = null;

        #endregion

        /// <summary>The plate configuration file.</summary>
        string X5OW6G36vs;

        /// <summary>The selected channel, from 1.</summary>
        int htPWoaew5I;

        /// <summary>The gripper axis's closed and open stops, and its speed.</summary>
        const float GripperClosedPosition = 0f;
        const float GripperOpenPosition = 30f;
        const int GripperSpeed = 100;

        string driverError = null;

        bool isConnect = false;
        bool isBusy = false;     
      

        #region 步进电机坐标和移动状态

        /// <summary>
        /// The class attribute makes PropertyChanged.Fody weave change notification into these
        /// public auto-properties, so bindings to them refresh whenever a value is set.
        /// </summary>
        public float AxisPosX { get; set; }
        public float AxisPosY1 { get; set; }
        public float AxisPosZ1 { get; set; }
        public float AxisPosS1 { get; set; }
        public float AxisPosY2 { get; set; }
        public float AxisPosZ2 { get; set; }
        public float AxisPosS2 { get; set; }
        public float AxisPosGrab { get; set; }
        public float AxisPosGrabUD { get; set; }
        public float AxisPosGrabFB { get; set; }
        public float AxisPosGrabRotate { get; set; }

        /// <summary>
        /// True while the matching axis is moving. These carry the same woven notification as the
        /// positions above.
        /// </summary>
        public bool AxisIsMoveX { get; set; }
        public bool AxisIsMoveY1 { get; set; }
        public bool AxisIsMoveZ1 { get; set; }
        public bool AxisIsMoveS1 { get; set; }
        public bool AxisIsMoveY2 { get; set; }
        public bool AxisIsMoveZ2 { get; set; }
        public bool AxisIsMoveS2 { get; set; }
        public bool AxisIsMoveGrab { get; set; }
        public bool AxisIsMoveGrabUD { get; set; }
        public bool AxisIsMoveGrabFB { get; set; }
        public bool AxisIsMoveGrabRotate { get; set; }
        #endregion

        #region 夹爪

        /// <summary>
        /// Zero until a gripper count is set.
        /// </summary>
        int gripperNumber = 0;

        HCMotorDriverBus hcMotorDriverBus;

        bool isTestGripperAlone = false;

        #endregion

        #endregion

        #region 界面控件
        /// <summary>
        /// These are filled in by InitializeComponent from the named elements in the XAML. Each one
        /// stays null until the constructor has made that call.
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
        #endregion

        #region 界面
        /// <summary>
        /// The view, built in code: creates every element above, names it and places it.
        /// </summary>
        private void InitializeComponent()
        {
            var root = new WrapPanel();
            Content = new ScrollViewer { Content = root };

            btnClose = ViewBuilder.AddElement<Button>(root, "btnClose");
            idBtnMethodTest = ViewBuilder.AddElement<Button>(root, "idBtnMethodTest");
            chkDebugMode = ViewBuilder.AddElement<CheckBox>(root, "chkDebugMode");
            tbGlobalSpeed = ViewBuilder.AddElement<TextBox>(root, "tbGlobalSpeed");
            btnSetGlobalSpeed = ViewBuilder.AddElement<Button>(root, "btnSetGlobalSpeed");
            btnConnect = ViewBuilder.AddElement<Button>(root, "btnConnect");
            tbConnectStatus = ViewBuilder.AddElement<TextBox>(root, "tbConnectStatus");
            listviewPlate = ViewBuilder.AddElement<ListView>(root, "listviewPlate");
            idArmComboBox = ViewBuilder.AddElement<ComboBox>(root, "idArmComboBox");
            tbPlate = ViewBuilder.AddElement<TextBox>(root, "tbPlate");
            chkIsGrabHold = ViewBuilder.AddElement<CheckBox>(root, "chkIsGrabHold");
            cmbLabwareName = ViewBuilder.AddElement<ComboBox>(root, "cmbLabwareName");
            rbPos1 = ViewBuilder.AddElement<RadioButton>(root, "rbPos1");
            tbXMovePos1 = ViewBuilder.AddElement<TextBox>(root, "tbXMovePos1");
            tbYMovePos1 = ViewBuilder.AddElement<TextBox>(root, "tbYMovePos1");
            tbZMovePos1 = ViewBuilder.AddElement<TextBox>(root, "tbZMovePos1");
            tbRMovePos1 = ViewBuilder.AddElement<TextBox>(root, "tbRMovePos1");
            rbPos2 = ViewBuilder.AddElement<RadioButton>(root, "rbPos2");
            tbXMovePos2 = ViewBuilder.AddElement<TextBox>(root, "tbXMovePos2");
            tbYMovePos2 = ViewBuilder.AddElement<TextBox>(root, "tbYMovePos2");
            tbZMovePos2 = ViewBuilder.AddElement<TextBox>(root, "tbZMovePos2");
            tbRMovePos2 = ViewBuilder.AddElement<TextBox>(root, "tbRMovePos2");
            rbPos3 = ViewBuilder.AddElement<RadioButton>(root, "rbPos3");
            tbXMovePos3 = ViewBuilder.AddElement<TextBox>(root, "tbXMovePos3");
            tbYMovePos3 = ViewBuilder.AddElement<TextBox>(root, "tbYMovePos3");
            tbZMovePos3 = ViewBuilder.AddElement<TextBox>(root, "tbZMovePos3");
            tbRMovePos3 = ViewBuilder.AddElement<TextBox>(root, "tbRMovePos3");
            rbPos4 = ViewBuilder.AddElement<RadioButton>(root, "rbPos4");
            tbXMovePos4 = ViewBuilder.AddElement<TextBox>(root, "tbXMovePos4");
            tbYMovePos4 = ViewBuilder.AddElement<TextBox>(root, "tbYMovePos4");
            tbZMovePos4 = ViewBuilder.AddElement<TextBox>(root, "tbZMovePos4");
            tbRMovePos4 = ViewBuilder.AddElement<TextBox>(root, "tbRMovePos4");
            idBtnMoveTo = ViewBuilder.AddElement<Button>(root, "idBtnMoveTo");
            idBtnEdit = ViewBuilder.AddElement<Button>(root, "idBtnEdit");
            idBtnTeach = ViewBuilder.AddElement<Button>(root, "idBtnTeach");
            idBtnCalculate = ViewBuilder.AddElement<Button>(root, "idBtnCalculate");
            chkPitchCheckAndApply = ViewBuilder.AddElement<CheckBox>(root, "chkPitchCheckAndApply");
            idBtnCheckAndApply = ViewBuilder.AddElement<Button>(root, "idBtnCheckAndApply");
            head = ViewBuilder.AddElement<ComboBox>(root, "head");
            channel = ViewBuilder.AddElement<ComboBox>(root, "channel");
            tbXCurPos = ViewBuilder.AddElement<TextBox>(root, "tbXCurPos");
            tbYCurPos = ViewBuilder.AddElement<TextBox>(root, "tbYCurPos");
            tbZCurPos = ViewBuilder.AddElement<TextBox>(root, "tbZCurPos");
            tbDCurPos = ViewBuilder.AddElement<TextBox>(root, "tbDCurPos");
            tbXMoveStatus = ViewBuilder.AddElement<TextBlock>(root, "tbXMoveStatus");
            tbXDestPos = ViewBuilder.AddElement<TextBox>(root, "tbXDestPos");
            tbYMoveStatus = ViewBuilder.AddElement<TextBlock>(root, "tbYMoveStatus");
            tbYDestPos = ViewBuilder.AddElement<TextBox>(root, "tbYDestPos");
            tbZMoveStatus = ViewBuilder.AddElement<TextBlock>(root, "tbZMoveStatus");
            tbZDestPos = ViewBuilder.AddElement<TextBox>(root, "tbZDestPos");
            tbDMoveStatus = ViewBuilder.AddElement<TextBlock>(root, "tbDMoveStatus");
            tbDDestPos = ViewBuilder.AddElement<TextBox>(root, "tbDDestPos");
            idBtnZUp = ViewBuilder.AddElement<Button>(root, "idBtnZUp");
            idBtnUpRight = ViewBuilder.AddElement<Button>(root, "idBtnUpRight");
            idBtnAspirate = ViewBuilder.AddElement<Button>(root, "idBtnAspirate");
            idBtnDispense = ViewBuilder.AddElement<Button>(root, "idBtnDispense");
            idBtnTipEmpty = ViewBuilder.AddElement<Button>(root, "idBtnTipEmpty");
            idBtnCheckTip = ViewBuilder.AddElement<Button>(root, "idBtnCheckTip");
            idBtnDropDiti = ViewBuilder.AddElement<Button>(root, "idBtnDropDiti");
            idBtnXLeft = ViewBuilder.AddElement<Button>(root, "idBtnXLeft");
            idBtnXRight = ViewBuilder.AddElement<Button>(root, "idBtnXRight");
            idBtnLeftDown = ViewBuilder.AddElement<Button>(root, "idBtnLeftDown");
            idBtnZDown = ViewBuilder.AddElement<Button>(root, "idBtnZDown");
            JogMoveStep = ViewBuilder.AddElement<ComboBox>(root, "JogMoveStep");
            chkLiquidVolume = ViewBuilder.AddElement<CheckBox>(root, "chkLiquidVolume");
            txtLiquidVolume = ViewBuilder.AddElement<TextBox>(root, "txtLiquidVolume");
            TipTestType = ViewBuilder.AddElement<ComboBox>(root, "TipTestType");
            idBtnXYZMove = ViewBuilder.AddElement<Button>(root, "idBtnXYZMove");
            idBtnXYZPause = ViewBuilder.AddElement<Button>(root, "idBtnXYZPause");
            idBtnXYZStop = ViewBuilder.AddElement<Button>(root, "idBtnXYZStop");
            idBtnXYZHome = ViewBuilder.AddElement<Button>(root, "idBtnXYZHome");
            idBtnTest = ViewBuilder.AddElement<Button>(root, "idBtnTest");
            idBtnTestTips = ViewBuilder.AddElement<Button>(root, "idBtnTestTips");
            gridgripperView = ViewBuilder.AddElement<Grid>(root, "gridgripperView");
            tbGrabYCurPos = ViewBuilder.AddElement<TextBox>(root, "tbGrabYCurPos");
            tbGrabZCurPos = ViewBuilder.AddElement<TextBox>(root, "tbGrabZCurPos");
            tbGrabRCurPos = ViewBuilder.AddElement<TextBox>(root, "tbGrabRCurPos");
            tbGrabCurPos = ViewBuilder.AddElement<TextBox>(root, "tbGrabCurPos");
            tbGrabYMoveStatus = ViewBuilder.AddElement<TextBlock>(root, "tbGrabYMoveStatus");
            tbGrabZMoveStatus = ViewBuilder.AddElement<TextBlock>(root, "tbGrabZMoveStatus");
            tbGrabRMoveStatus = ViewBuilder.AddElement<TextBlock>(root, "tbGrabRMoveStatus");
            tbGrabMoveStatus = ViewBuilder.AddElement<TextBlock>(root, "tbGrabMoveStatus");
            tbGrabYDestPos = ViewBuilder.AddElement<TextBox>(root, "tbGrabYDestPos");
            tbGrabZDestPos = ViewBuilder.AddElement<TextBox>(root, "tbGrabZDestPos");
            tbGrabRDestPos = ViewBuilder.AddElement<TextBox>(root, "tbGrabRDestPos");
            tbGrabDestPos = ViewBuilder.AddElement<TextBox>(root, "tbGrabDestPos");
            chkIsLoosenFirst = ViewBuilder.AddElement<CheckBox>(root, "chkIsLoosenFirst");
            gridgripperOperate = ViewBuilder.AddElement<Grid>(root, "gridgripperOperate");
            idBtnGrabUp = ViewBuilder.AddElement<Button>(root, "idBtnGrabUp");
            idBtnGrabBack = ViewBuilder.AddElement<Button>(root, "idBtnGrabBack");
            idBtnGrabClose = ViewBuilder.AddElement<Button>(root, "idBtnGrabClose");
            idBtnGrabOpen = ViewBuilder.AddElement<Button>(root, "idBtnGrabOpen");
            idBtnGrabCWRotate = ViewBuilder.AddElement<Button>(root, "idBtnGrabCWRotate");
            idBtnGrabCCWRotate = ViewBuilder.AddElement<Button>(root, "idBtnGrabCCWRotate");
            idBtnGrabForward = ViewBuilder.AddElement<Button>(root, "idBtnGrabForward");
            idBtnGrabDown = ViewBuilder.AddElement<Button>(root, "idBtnGrabDown");
            idBtnGrabMove = ViewBuilder.AddElement<Button>(root, "idBtnGrabMove");
            idBtnGrabPause = ViewBuilder.AddElement<Button>(root, "idBtnGrabPause");
            idBtnGrabStop = ViewBuilder.AddElement<Button>(root, "idBtnGrabStop");
            idBtnTest_Home = ViewBuilder.AddElement<Button>(root, "idBtnTest_Home");
            idBtnTest_SetSpeed = ViewBuilder.AddElement<Button>(root, "idBtnTest_SetSpeed");
            idBtnTest_Move = ViewBuilder.AddElement<Button>(root, "idBtnTest_Move");
            idBtnTest_Stop = ViewBuilder.AddElement<Button>(root, "idBtnTest_Stop");
            idBtnTestGripper = ViewBuilder.AddElement<Button>(root, "idBtnTestGripper");
            idBtnRepeatMove = ViewBuilder.AddElement<Button>(root, "idBtnRepeatMove");
            idBtnTestChoice = ViewBuilder.AddElement<Button>(root, "idBtnTestChoice");
            idBtnTestLiqDet = ViewBuilder.AddElement<Button>(root, "idBtnTestLiqDet");
            idBtnTestTip = ViewBuilder.AddElement<Button>(root, "idBtnTestTip");
            idBtnTestGrabRotateHome = ViewBuilder.AddElement<Button>(root, "idBtnTestGrabRotateHome");
            idBtnTestGrabRotateMove = ViewBuilder.AddElement<Button>(root, "idBtnTestGrabRotateMove");
            idBtnTestGrabGripMove = ViewBuilder.AddElement<Button>(root, "idBtnTestGrabGripMove");
            tbGripperCount = ViewBuilder.AddElement<TextBox>(root, "tbGripperCount");
        }
        #endregion
    }
}
