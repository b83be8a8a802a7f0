/*
 * Holds the bindable state of a WPF calibration control: a float position and a bool move flag for
 * each axis, references to axes, tips and gripper components, option lists, a list of
 * PositionCoord values, a motor driver bus and a close event. The class attribute makes
 * PropertyChanged weave change notification into the auto-properties, so WPF bindings see a new
 * value as soon as a property is set.
 */
using DriverManager;
using DriverManager.HXGripper_HC;
using DriverTest.UIView.Common;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DriverTest.UIView
{
    [AddINotifyPropertyChangedInterface]
    public partial class DeviceCalibrationX3 : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Positions start at 0 and are not range-checked here; any float a binding or code writes
        /// is stored as is.
        /// </summary>
        public float AxisPosX
        {
            get;
            set;
        }
        public float AxisPosY1
        {
            get;
            set;
        }
        public float AxisPosZ1
        {
            get;
            set;
        }
        public float AxisPosS1
        {
            get;
            set;
        }
        public float AxisPosY2
        {
            get;
            set;
        }
        public float AxisPosZ2
        {
            get;
            set;
        }
        public float AxisPosS2
        {
            get;
            set;
        }
        public float AxisPosGrab
        {
            get;
            set;
        }
        public float AxisPosGrabUD
        {
            get;
            set;
        }
        public float AxisPosGrabFB
        {
            get;
            set;
        }
        public float AxisPosGrabRotate
        {
            get;
            set;
        }
        /// <summary>
        /// Each move flag starts false, which is also the bool default, so the initializer only
        /// makes the starting state explicit.
        /// </summary>
        public bool AxisIsMoveX
        {
            get;
            set;
        } = false;
        public bool AxisIsMoveY1
        {
            get;
            set;
        } = false;
        public bool AxisIsMoveZ1
        {
            get;
            set;
        } = false;
        public bool AxisIsMoveS1
        {
            get;
            set;
        } = false;
        public bool AxisIsMoveY2
        {
            get;
            set;
        } = false;
        public bool AxisIsMoveZ2
        {
            get;
            set;
        } = false;
        public bool AxisIsMoveS2
        {
            get;
            set;
        } = false;
        public bool AxisIsMoveGrab
        {
            get;
            set;
        } = false;
        public bool AxisIsMoveGrabUD
        {
            get;
            set;
        } = false;
        public bool AxisIsMoveGrabFB
        {
            get;
            set;
        } = false;
        public bool AxisIsMoveGrabRotate
        {
            get;
            set;
        } = false;
        /// <summary>
        /// As a public field rather than a property, plateCollection gets no woven change
        /// notification and stays null until assigned.
        /// </summary>
        public ObservableCollection<string> plateCollection;
        private AxesComp e7ZRJCK0qg;
        private TipsComp jfpRfmfIu0;
        private GrippersComp e12RXTCCE3;
        private List<string> plateItemsList = new List<string>();
        private List<string> TipItemsList = new List<string>();
        private List<string> AspirateVolumeItemsList = new List<string>();
        private List<string> DispenseVolumeItemsList = new List<string>();
        private List<string> RepeatCntItemsList = new List<string>();
        /// <summary>
        /// Starts empty, so code reading FXrRo5NhQH sees zero entries until items are added.
        /// </summary>
        private List<PositionCoord> FXrRo5NhQH = new List<PositionCoord>();
        private string newLabwareName = "NewLabware";
        private bool _isTest = false;
        private bool _isFormSwitch = false;
        /// <summary>
        /// The driver version starts at 1 for every new control.
        /// </summary>
        private int _driverVersion = 1;
        /// <summary>
        /// Created with the control, so each DeviceCalibrationX3 instance owns a separate
        /// HCMotorDriverBus object.
        /// </summary>
        private HCMotorDriverBus KcndR89Ww2 = new HCMotorDriverBus();
        private bool enableAdministrator = false;
        /// <summary>
        /// Has no handlers until a caller subscribes.
        /// </summary>
        public event EventHandler closeEvent;
    }
}
