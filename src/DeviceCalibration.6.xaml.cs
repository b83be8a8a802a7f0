using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.IO.Ports;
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
        AxesComp armNum = null;
        TipsComp tipNum = null;
        GrippersComp GrippersNum = null;
        #endregion

        #region 板下拉框内容
        /// <summary>
        /// Item sources for the selection lists. They are null until filled, so any code that walks
        /// them must expect null.
        /// </summary>
        List<string> selArmeIndex = null;
        List<string> selHeadIndex = null;
        List<string> selChannelIndex = null;
        List<string> selLiquidDetIndex = null;
        List<string> selTipTestTypeIndex = null;
        List<PositionCoord> plateInfoLst = null;

        #endregion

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

        #region 构造函数
        public DeviceCalibration()
        {
            InitializeComponent();
            // This runs after InitializeComponent because tbConnectStatus is only assigned by that
            // call, so reading it earlier would throw a NullReferenceException. The engine status
            // is shown as its JSON text.
            string json = ConnectedInterfaces.GetInstance.SerializeObjectToJson(DriverLib.EngineStatus.GetInstance());
            tbConnectStatus.Text = json;
        }
        #endregion
    }
}
