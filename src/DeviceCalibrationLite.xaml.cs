/*
 * Holds the state of a calibration user control: a close event, lists of point and container
 * names, selection and mode flags, per-axis positions and moving flags for two camera units and a
 * grab unit, and gripper-test fields. Because the class carries the PropertyChanged weaving
 * attribute, each public auto-property raises PropertyChanged when its value changes, so bound
 * XAML elements follow axis positions and motion states.
 */
using System.Windows;
using System.Windows.Controls;
using Point = System.Windows.Point;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DriverManager;
using DriverLib;
using DriverTest.UIView.Common;
using System.Collections.ObjectModel;
using DataRWDalDrive;
using System;
using Newtonsoft.Json;
using PropertyChanged;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationLite.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class DeviceCalibrationLite : UserControl
    {
        #region 成员变量
        public event EventHandler closeEvent;

        /// <summary>
        /// These name lists and the selected node string stay null until assigned, so readers must
        /// handle null.
        /// </summary>
        List<string> LoadPipPointAUName;
        List<string> ArePointBPName;
        List<string> MovingPlatePointBPName;
        List<string> MovingMagnetPointAName;
        List<string> containerTypeCollection;
        string teachPointNodeSelect;
        /// <summary>
        /// Both mode flags start false.
        /// </summary>
        bool isRepeatMove;
        bool debugMode;

        // global var
        #region AxisPos
        // CamUnion1
        public float AxisPosX { get; set; }
        /// <summary>
        /// Positions default to 0, so a bound view shows 0 until a value is written.
        /// </summary>
        public float AxisPosY1 { get; set; }
        public float AxisPosZ1 { get; set; }
        public float AxisPosS1 { get; set; }
        // CamUnion2
        public float AxisPosY2 { get; set; }
        public float AxisPosZ2 { get; set; }
        public float AxisPosS2 { get; set; }
        // grab
        public float AxisPosGrab { get; set; }
        public float AxisPosGrabUD { get; set; }
        public float AxisPosGrabFB { get; set; }
        public float AxisPosGrabRotate { get; set; }
        #endregion
        #region AxisMove
        // CamUnion1
        public bool AxisIsMoveX { get; set; }
        /// <summary>
        /// Moving flags default to false, so every axis reads as idle until set.
        /// </summary>
        public bool AxisIsMoveY1 { get; set; }
        public bool AxisIsMoveZ1 { get; set; }
        public bool AxisIsMoveS1 { get; set; }
        // CamUnion2
        public bool AxisIsMoveY2 { get; set; }
        public bool AxisIsMoveZ2 { get; set; }
        public bool AxisIsMoveS2 { get; set; }
        // grab
        public bool AxisIsMoveGrab { get; set; }
        public bool AxisIsMoveGrabUD { get; set; }
        public bool AxisIsMoveGrabFB { get; set; }
        public bool AxisIsMoveGrabRotate { get; set; }
        #endregion

        // for gripper test
        int gripperTestCount;
        /// <summary>
        /// The gripper bus stays null until assigned, while the count starts at 0 and the loop flag
        /// false.
        /// </summary>
        DriverManager.HXGripper_HC.HCMotorDriverBus gripperDriverBus;
        bool isGripperLoopRunning;
        #endregion
    }
}
