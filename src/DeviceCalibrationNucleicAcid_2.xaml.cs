/*
 * Holds the state behind a WPF calibration view for nucleic-acid device positions: the position
 * and moving flag of each axis, the names of the selectable areas, points, arms and options, and
 * references to the axis, tip, gripper and motor-bus drivers. The PropertyChanged weaving
 * attribute makes the public auto-properties raise change notifications, so the view's bindings
 * refresh when they are set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using DriverManager.HXGripper_HC;
using DriverTest.UIView.Common;
using PropertyChanged;
using System.Collections.ObjectModel;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationNucleicAcid_2.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
        #region 事件
        public event EventHandler closeEvent;
        #endregion

        //轴位置
        public float AxisPosX { get; set; }
        /// <summary>
        /// Eleven positions in all, one for each axis name, and each has a matching AxisIsMove flag
        /// below.
        /// </summary>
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
        //轴状态，true运动；false停止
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

        /// <summary>
        /// This is a public field, not a property, so woven notification never fires if it is
        /// replaced. Only adding or removing items notifies the view, through ObservableCollection.
        /// </summary>
        public ObservableCollection<string> plateCollection = new ObservableCollection<string>();

        private DriverManager.AxesComp _axesComp;

        private DriverManager.TipsComp _tipsComp;

        private DriverManager.GrippersComp _grippersComp;

        /// <summary>
        /// Two area labels. The point lists below are commented as area 1 and area 2, in that
        /// order.
        /// </summary>
        private List<string> _optItemsArea0 = new List<string> { "1号部件区", "2号部件区" };
        //1号部件区点位名称列表
        private List<string> _optItemsAreaPoints1 = new List<string> { "NAI_Extract_Pos", "NAI_Diti_Pos", "NAI_Diti_Eject_Pos",
            "NAI_BCR_Pos","NAI_Lid1_Grab_Pos",
            "NAI_Lid2_Grab_Pos", "NAI_Plate1_Grab_Pos", "NAI_Plate2_Grab_Pos", "NAI_Plate3_Grab_Pos", "NAI_Plate4_Grab_Pos",
            "NAI_ShakingPlate1_Grab1_Pos","NAI_ShakingPlate1_Grab2_Pos", "NAI_ShakingPlate2_Grab1_Pos", "NAI_ShakingPlate2_Grab2_Pos" };
        //2号部件区点位名称列表
        private List<string> _optItemsAreaPoints2 = new List<string> { "NAI_Lid3_Grab_Pos", 
            "NAI_Lid4_Grab_Pos", "NAI_Plate5_Grab_Pos", "NAI_Plate6_Grab_Pos", "NAI_Plate7_Grab_Pos", "NAI_Plate8_Grab_Pos",
            "NAI_ShakingPlate3_Grab1_Pos","NAI_ShakingPlate3_Grab2_Pos", "NAI_ShakingPlate4_Grab1_Pos", "NAI_ShakingPlate4_Grab2_Pos" };

        private List<string> _optItems = new List<string> { "m1ar1", "m1ar2", "m2ar", "m1ar2i", "m2arc" };

        /// <summary>
        /// Two arm labels, so a zero-based index into this list is 0 or 1.
        /// </summary>
        private List<string> _optHead = new List<string> { "1号Arm", "2号Arm" };

        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        private string _strSelectedPlate = "";
        private bool _onlyHoldDiti = false;
        private bool _initDataFromInterface = false;
        
        //从界面文本框中获取目标坐标和缓存坐标信息
        private List<PositionCoord> _PointList = new List<PositionCoord>();

        #region  手抓
        /// <summary>
        /// Zero-based gripper channel. It starts at the first channel.
        /// </summary>
        int _selectedGripperChannel = 0;
        #endregion

        private HCMotorDriverBus _motorDriverBus;

        private bool _isConnected;

        private bool _isDebugMode;
    }
}
