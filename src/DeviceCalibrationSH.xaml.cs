/*
 * Holds the state of a WPF UserControl for single-step calibration of the motion axes and gripper:
 * a close event, a plate name collection, component references, name and coordinate lists, and
 * per-axis positions and moving flags. The class attribute weaves change notification into every
 * public auto-property, so bindings to the axis values refresh when they are assigned.
 */
using DriverManager;
using DriverManager.HXGripper_HC;
using DriverTest.UIView.Common;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationSH.xaml 的交互逻辑
    /// <para>说明：此程序模块是进行三轴和夹爪的动态调试（单步），还可以单独跑模块不经过调度程序</para>
    /// </summary>
    [AddINotifyPropertyChangedInterfaceAttribute]
    public partial class DeviceCalibrationSH : UserControl
    {
        /// <summary>
        /// Raised to ask the host to close the control; it stays null until a handler subscribes,
        /// so code raising it needs a null check.
        /// </summary>
        public event EventHandler closeEvent;
        #region 第1步：板材数据-轴查询定义
        /// <summary>
        /// This is a public field, not a property, so WPF bindings cannot reach it by name; adds
        /// and removes still raise collection-change events.
        /// </summary>
        public ObservableCollection<string> plateCollection = new ObservableCollection<string>();
        #endregion
        #region 总概：轴、夹爪定义，和它们下面的：三种吸头、15个板材、12个样品架、4个备用样品架、4个枪头区
        private AxesComp aoGpYJuEsY;
        private TipsComp OqcpK8h2XZ;
        private GrippersComp qWip3wMEKt;
        /// <summary>
        /// The lists start empty rather than null, so they can be appended to and enumerated
        /// without null checks.
        /// </summary>
        private List<string> headNames = new List<string>();//板材名称列表     
        private List<string> gUFp7t409U = new List<string>();       //从设计界面AssayDesign中Step截取所有步骤里的板材名称
        private List<string> JcapaFwN2p = new List<string>();		//载入架列表
        private List<string> jogSteps = new List<string>();        //整板列表
        private List<string> tipTestTypes = new List<string>();        //散孔列表
        private List<PositionCoord> positionCoords = new List<PositionCoord>();//坐标位置
        #endregion
        #region 变量:（2）轴ConNo与对应的轴X、Y1、Z1、S1、Y2、Z2、S2以及轴是否活动
        private string Cbep0awCY9 = "";//连接的配置号码
        private bool IsStop;
        private bool G5Qq1fVk5L;
        /// <summary>
        /// Setting any of these positions raises the woven PropertyChanged event; each reads 0
        /// until first assigned.
        /// </summary>
        public float AxisPosX
        {
            get; set;
        }
        public float AxisPosY1
        {
            get; set;
        }
        public float AxisPosZ1
        {
            get; set;
        }
        public float AxisPosS1
        {
            get; set;
        }
        public float AxisPosY2
        {
            get; set;
        }
        public float AxisPosZ2
        {
            get; set;
        }
        public float AxisPosS2
        {
            get; set;
        }
        public float AxisPosGrab
        {
            get; set;
        }
        public float AxisPosGrabUD
        {
            get; set;
        }
        public float AxisPosGrabFB
        {
            get; set;
        }
        public float AxisPosGrabRotate
        {
            get; set;
        }
        /// <summary>
        /// These flags default to false, so every axis reads as idle until a value is set.
        /// </summary>
        public bool AxisIsMoveX
        {
            get; set;
        }
        public bool AxisIsMoveY1
        {
            get; set;
        }
        public bool AxisIsMoveZ1
        {
            get; set;
        }
        public bool AxisIsMoveS1
        {
            get; set;
        }
        public bool AxisIsMoveY2
        {
            get; set;
        }
        public bool AxisIsMoveZ2
        {
            get; set;
        }
        public bool AxisIsMoveS2
        {
            get; set;
        }
        public bool AxisIsMoveGrab
        {
            get; set;
        }
        public bool AxisIsMoveGrabUD
        {
            get; set;
        }
        public bool AxisIsMoveGrabFB
        {
            get; set;
        }
        public bool AxisIsMoveGrabRotate
        {
            get; set;
        }
        #endregion
        #region 变量:（3）一些轴操作程序的状态
        /// <summary>
        /// Starts at index 0, the first channel, until a selection changes it.
        /// </summary>
        private int selectedChannel = 0;
        /// <summary>
        /// The pump and gripper motor bus of the screen's own driver board.
        /// </summary>
        HCMotorDriverBus motorBus = new HCMotorDriverBus();
        private bool Tkwq6xNmg0 = false;
        #endregion
    }
}
