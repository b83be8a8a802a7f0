using DriverLib.Engine;
using DriverManager;
using DriverManager.HXGripper_HC;
using DriverTest.UIView.Common;
using MahApps.Metro.Controls.Dialogs;
using Microsoft.Win32;
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using static DriverLibrary.DriverGripper;

namespace DriverTest.UIView
{
    /// <summary>
    /// 零件校准
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class DeviceCalibrationX5 : UserControl
    {

        #region 参数定义

        public event EventHandler closeEvent;
        /// <summary>
        /// This is a public field, not a property, so Fody adds no change notification for it. The
        /// collection itself still raises CollectionChanged when items are added or removed.
        /// </summary>
        public ObservableCollection<string> plateCollection = new ObservableCollection<string>();
        private AxesComp axesComp;
        private TipsComp tipsComp;
        private GrippersComp grippersComp;

        /// <summary>
        /// One name list per axis group (X, Y, Z, S, G), kept separate so each group can be filled
        /// and looked up on its own.
        /// </summary>
        List<string> AxisX = new List<string>();
        List<string> AxisY = new List<string>();
        List<string> AxisZ = new List<string>();
        List<string> AxisS = new List<string>();
        List<string> AxisG = new List<string>();
        /// <summary>
        /// Starts empty rather than null, so iterating it before anything is loaded simply does
        /// nothing.
        /// </summary>
        List<PositionCoord> singleSetting = new List<PositionCoord>();

        //列表中选择的点位名称
        private string curPositionName = "";
        private bool mMixFlag = false;
        private bool mIsOldParam = false;

        #region 目的坐标
        /// <summary>
        /// X轴当前位置
        /// </summary>
        public float AxisPosX { get; set; }
        /// <summary>
        /// 针尖左后
        /// </summary>
        public float AxisPosY1 { get; set; }
        /// <summary>
        /// 针尖左后
        /// </summary>
        public float AxisPosZ1 { get; set; }
        /// <summary>
        /// 针尖左后
        /// </summary>
        public float AxisPosS1 { get; set; }
        /// <summary>
        /// 针尖右前
        /// </summary>
        public float AxisPosY2 { get; set; }
        /// <summary>
        /// 针尖右前
        /// </summary>
        public float AxisPosZ2 { get; set; }
        /// <summary>
        /// 针尖右前
        /// </summary>
        public float AxisPosS2 { get; set; }

        /// <summary>
        /// 夹爪
        /// </summary>
        public float AxisPosGrab { get; set; }
        /// <summary>
        /// These gripper coordinates have no summary of their own. Like the other target
        /// coordinates, they are woven properties, so writing them refreshes any binding.
        /// </summary>
        public float AxisPosGrabUD { get; set; }
        public float AxisPosGrabFB { get; set; }
        public float AxisPosGrabRotate { get; set; }
        #endregion
        #region 移动标记
        /// <summary>
        /// Fody's weaver adds change notification to these public auto-properties, so every
        /// assignment to a movement flag raises PropertyChanged and updates bound views. A plain
        /// field added here would not notify.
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

        /// <summary>
        /// 记录上一次选中的点位索引
        /// </summary>
        private int mPositionIndex = 0;
        /// <summary>
        /// Stays null until a gripper driver is assigned, so any use must check for null first.
        /// </summary>
        private HCMotorDriverBus mCtrlGripper = null;   //夹爪驱动器类

        bool mStateFlag = false;
        #endregion

        #region 界面控件
        /// <summary>
        /// Handles to the named controls of the screen. They stay null until the XAML is loaded and
        /// connected, so do not touch them in field initializers.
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
        #endregion

    }
}
