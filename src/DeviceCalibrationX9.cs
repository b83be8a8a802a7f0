/*
 * Holds the state of a WPF calibration control: a float position and a bool moving flag for each
 * axis, plus name lists, helper components and a gripper bus reference. The PropertyChanged
 * attribute weaves change notification into the public auto-properties, so UI bindings see new
 * positions and flags.
 */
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
		/// Stays null until something subscribes, so raising it needs a null check.
		/// </summary>
		public event EventHandler closeEvent;

		/// <summary>
		/// This is a field, not a property, so it gets no woven notification and WPF bindings
		/// cannot target it.
		/// </summary>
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
		/// Despite its prefix this is a list, so entries are found by index or search, not by key.
		/// </summary>
		private List<PositionCoord> dicOriginCoordX9;

		private string strDataRootRelativePath;

		private bool bIsContinuouslyJog;

		private bool bIsLoosenFirst;

		private int armNo;

		private HCMotorDriverBus _gripper;

		private bool _bHome;

		/// <summary>
		/// Each axis position pairs with an AxisIsMove flag below; setting either raises
		/// PropertyChanged.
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
		/// The rotate axis follows the same position and flag pairing as the other axes.
		/// </summary>
		public float AxisPosGrabRotate { get; set; }

		public bool AxisIsMoveGrabRotate { get; set; }
	}
}
