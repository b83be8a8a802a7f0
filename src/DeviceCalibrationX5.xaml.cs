/*
 * State for a part-calibration WPF user control: a close event, a plate list, component
 * references, per-axis name lists, target coordinates for each axis and a matching move flag per
 * axis. The class carries the PropertyChanged.Fody attribute, so its public auto-properties raise
 * PropertyChanged when set, and bound controls refresh without hand-written notifications.
 */
using DriverManager;
using DriverManager.HXGripper_HC;
using DriverTest.UIView.Common;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// 零件校准
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class DeviceCalibrationX5 : UserControl
    {

        #region 参数定义

        /// <summary>
        /// Stays null until a handler subscribes, so raising it needs a null check.
        /// </summary>
        public event EventHandler closeEvent;
        /// <summary>
        /// Adding or removing items notifies bound lists, but assigning a new collection to this
        /// field raises nothing, since Fody weaves notification only into properties.
        /// </summary>
        public ObservableCollection<string> plateCollection = new ObservableCollection<string>();
        private AxesComp axesComp;
        private TipsComp tipsComp;
        private GrippersComp grippersComp;

        /// <summary>
        /// Five name lists, one per axis group (X, Y, Z, S, G), each empty at construction.
        /// </summary>
        List<string> AxisX = new List<string>();
        List<string> AxisY = new List<string>();
        List<string> AxisZ = new List<string>();
        List<string> AxisS = new List<string>();
        List<string> AxisG = new List<string>();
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
        /// These three, like the other targets, start at 0 until set, and each set raises
        /// PropertyChanged.
        /// </summary>
        public float AxisPosGrabUD { get; set; }
        public float AxisPosGrabFB { get; set; }
        public float AxisPosGrabRotate { get; set; }
        #endregion
        #region 移动标记
        /// <summary>
        /// Each flag pairs by name with one AxisPos target above, such as AxisIsMoveY1 with
        /// AxisPosY1, and all start false.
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
        /// Stays null until a gripper driver is assigned.
        /// </summary>
        private HCMotorDriverBus mCtrlGripper = null;   //夹爪驱动器类

        bool mStateFlag = false;
        #endregion


    }
}
