using DriverManager;
using DriverManager.HXGripper_HC;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Markup;
using DriverTest.UIView.Common;

namespace DriverTest.UIView
{
	[AddINotifyPropertyChangedInterface]
	public partial class DeviceCalibrationX9 : UserControl, IComponentConnector
	{
		/// <summary>
		/// Raised to let the host react to the screen asking to close; a host with no handler
		/// attached leaves the event null.
		/// </summary>
		public event EventHandler closeEvent;

		public ObservableCollection<string> plateCollection;

		private AxesComp axesComp;

		private TipsComp tipsComp;

		private GrippersComp grippersComp;

		private List<string> listDriver;

		private List<string> listLiquidMotor;

		private List<string> listLoadMotor;

		private List<string> listHead96Motor;

		private List<string> listHead8Motor;

		/// <summary>
		/// Holds origin coordinates as a list of PositionCoord entries even though the name reads
		/// as a dictionary.
		/// </summary>
		private List<PositionCoord> dicOriginCoordX9;

		private string strDataRootRelativePath;

		/// <summary>
		/// Mirrors the continuous-jog check box; code that reads this field sees the last stored
		/// value, not the live check box state.
		/// </summary>
		private bool bIsContinuouslyJog;

		/// <summary>
		/// Mirrors the loosen-first check box for gripper operations in the same way.
		/// </summary>
		private bool bIsLoosenFirst;

		/// <summary>
		/// Arm index for the selected arm; it must match an entry the arm combo box offers.
		/// </summary>
		private int armNo;

		/// <summary>
		/// Bus for the gripper motor driver; it is null until assigned and must be checked before
		/// gripper commands are sent.
		/// </summary>
		private HCMotorDriverBus _gripper;

		private bool _bHome;

		/// <summary>
		/// Control fields from here on are filled by IComponentConnector.Connect when the XAML is
		/// loaded, so they are null until InitializeComponent has run.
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
		/// Guard used by the XAML loading so the component tree is connected only once per
		/// instance.
		/// </summary>
		private bool _contentLoaded;

		/// <summary>
		/// Fody weaves change notification into these auto-properties, so assigning a new reading
		/// raises PropertyChanged and bound position displays refresh. Plain fields in this class
		/// get no such notification.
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

		/// <summary>
		/// Each AxisIsMove flag pairs with the AxisPos value of the same axis suffix; keep new axes
		/// added in both groups under matching names so bindings stay symmetric.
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

		/// <summary>
		/// The rotate axis is declared apart from the other gripper axes but follows the same
		/// position and moving-flag pattern.
		/// </summary>
		public float AxisPosGrabRotate { get; set; }

		public bool AxisIsMoveGrabRotate { get; set; }
	}
}
