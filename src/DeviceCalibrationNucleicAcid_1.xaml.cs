using DriverLib.Engine;
using DriverManager;
using DriverManager.HXGripper_HC;
using DriverRes.Logger;
using DriverTest.UIView;
using DriverTest.UIView.Common;
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using static DriverManager.AxesComp;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationNucleicAcid_1.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterfaceAttribute]
    public partial class DeviceCalibrationNucleicAcid_1 : UserControl
    {
        // 关闭时，刷新MainWindow菜单栏
        public event EventHandler closeEvent;
        /// <summary>
        /// This is a field, not a property, so the class attribute adds no change notification for
        /// it. Swapping in a new collection notifies nothing, while adds and removes on the same
        /// ObservableCollection are still reported.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<string> plateCollection;
        private AxesComp axesComp;
        private TipsComp tipsComp;
        private GrippersComp gripper;
        List<string> listSVPlate;
        List<string> listXte2PositionPlate;
        List<string> listSPlate;
        List<string> listDiskPlate;
        List<string> listGripperPlate;
        List<PositionCoord> listPostion;
        private string debugLabwareName;
        private bool _isInit;
        private bool _isGetCurPos;

        /// <summary>
        /// 轴X实际绝对位置
        /// </summary>
        public float AxisPosX{ get; set; }

        /// <summary>
        /// Y1, Z1 and S1 pair with Y2, Z2 and S2 by suffix. Keep the two sets matched when one side
        /// changes.
        /// </summary>
        public float AxisPosY1 { get; set; }

        /// <summary>
        /// 轴Z实际绝对位置
        /// </summary>
        public float AxisPosZ1 { get; set; }

        /// <summary>
        /// 轴S实际绝对位置
        /// </summary>
        public float AxisPosS1 { get; set; }

        /// <summary>
        /// 轴Y实际绝对位置
        /// </summary>
        public float AxisPosY2 { get; set; }

        /// <summary>
        /// 轴Z实际绝对位置
        /// </summary>
        public float AxisPosZ2 { get; set; }

        /// <summary>
        /// 轴S实际绝对位置
        /// </summary>
        public float AxisPosS2 { get; set; }

        /// <summary>
        /// 夹爪轴实际绝对位置
        /// </summary>
        public float AxisPosGrab { get; set; }

        /// <summary>
        /// 夹爪轴实际绝对位置-上下
        /// </summary>
        public float AxisPosGrabUD { get; set; }

        /// <summary>
        /// 夹爪轴实际绝对位置-前后
        /// </summary>
        public float AxisPosGrabFB { get; set; }

        /// <summary>
        /// 夹爪轴实际绝对位置-旋转
        /// </summary>
        public float AxisPosGrabRotate { get; set; }

        /// <summary>
        /// The class attribute weaves PropertyChanged into these auto-properties. Setting any
        /// moving flag, or any position above, raises the event, so bound views refresh without
        /// calls from this code. Turning one into a field would lose that.
        /// </summary>
        public bool AxisIsMoveX { get; set; }

        public bool AxisIsMoveY1 { get; set; }
        public bool AxisIsMoveZ1 { get; set; }
        public bool AxisIsMoveS1 { get; set; }

        public bool AxisIsMoveY2 { get; set; }
        public bool AxisIsMoveZ2 { get; set; }
        public bool AxisIsMoveS2 { get; set; }


        /// <summary>
        /// The gripper has one flag per axis: grab, up-down, front-back and rotate. Each matches a
        /// position property with the same suffix.
        /// </summary>
        public bool AxisIsMoveGrab { get; set; }
        public bool AxisIsMoveGrabUD { get; set; }
        public bool AxisIsMoveGrabFB { get; set; }
        public bool AxisIsMoveGrabRotate { get; set; }


        private int m_ReactCurrentNumber;
        HCMotorDriverBus m_Driver;



        #region 移动开关
        private bool _initArmHeadMove;
        private bool _initArmChannelMove;
        #endregion

        /// <summary>
        /// These control references are internal, so only code in the same assembly can reach them
        /// directly.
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
        /// Each of the four teach positions has a radio button plus a target box and an offset box
        /// for X, Y, Z and R. An axis added to one position must be added to all four so they stay
        /// parallel.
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
        /// <summary>
        /// The current-position boxes and the move-status and destination controls that follow come
        /// in four per-axis groups: X, Y, Z and D.
        /// </summary>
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
        /// <summary>
        /// The gripper readouts repeat that grouping for its Y, Z, R and grab axes: current
        /// position, move status and destination for each.
        /// </summary>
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
    }
}
