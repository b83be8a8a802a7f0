using DriverManager;
using DriverManager.HXGripper_HC;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using DriverTest.UIView.Common;

namespace DriverTest.UIView
{
	[AddINotifyPropertyChangedInterface]
	public partial class DeviceCalibrationX9 : UserControl
	{
		/// <summary>
		/// Raised to let the host react to the screen asking to close; a host with no handler
		/// attached leaves the event null.
		/// </summary>
		public event EventHandler closeEvent;

		public ObservableCollection<string> plateCollection;

		private AxesComp wkfGRk1wBP;

		private TipsComp tipsComp;

		private GrippersComp qncGrQKhHi;

		private List<string> aYyGcROQmu;

		private List<string> jSOGvtdANq;

		private List<string> lavGek5Tcj;

		private List<string> cxtG46eyZV;

		private List<string> PhsGtRKu3m;

		/// <summary>
		/// Holds origin coordinates as a list of PositionCoord entries even though the name reads
		/// as a dictionary.
		/// </summary>
		private List<PositionCoord> v8aGWtmx0N;

		private string a0WGxHBoaB;

		/// <summary>
		/// Mirrors the continuous-jog check box; code that reads this field sees the last stored
		/// value, not the live check box state.
		/// </summary>
		private bool nN2G6jpDkX;

		/// <summary>
		/// Mirrors the loosen-first check box for gripper operations in the same way.
		/// </summary>
		private bool NqaGIUYMEV;

		/// <summary>
		/// Arm index for the selected arm; it must match an entry the arm combo box offers.
		/// </summary>
		private int q8yGH1UTIG;

		/// <summary>
		/// Bus for the gripper motor driver; it is null until assigned and must be checked before
		/// gripper commands are sent.
		/// </summary>
		private HCMotorDriverBus DD1GoFJRRV;

		private bool LNuGYRqUgh;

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
