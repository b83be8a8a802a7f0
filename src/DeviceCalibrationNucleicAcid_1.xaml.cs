/*
 * Declares the state of a WPF user control for device calibration: references to the axes, tips
 * and grippers components, lists of plate names, a position list and a motor driver bus. The
 * AddINotifyPropertyChangedInterface attribute from the PropertyChanged library makes every
 * auto-property raise change notifications, so XAML bindings to the positions and moving flags
 * update whenever they are set. Positions are floats for an X axis, two sets of Y, Z and S axes,
 * and four gripper axes.
 */
using DriverLib.Engine;
using DriverManager;
using DriverManager.HXGripper_HC;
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
        /// As a public field rather than a property, it gets no injected change notification, so
        /// assigning a new collection is not announced to bindings.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<string> plateCollection;
        /// <summary>
        /// These component references stay null until assigned.
        /// </summary>
        private AxesComp axesComp;
        private TipsComp tipsComp;
        private GrippersComp grippersComp;
        List<string> listSVPlate;
        List<string> listXte2PositionPlate;
        List<string> listSPlate;
        List<string> listDiskPlate;
        List<string> listGripperPlate;
        List<PositionCoord> positionList;
        private string debugLabwareName;
        private bool _isInit;
        private bool _isGetCurPos;

        /// <summary>
        /// 轴X实际绝对位置
        /// </summary>
        public float AxisPosX{ get; set; }

        /// <summary>
        /// The suffixes 1 and 2 split the Y, Z and S axes into two parallel sets of the same kinds.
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
        /// Each AxisIsMove flag pairs with the AxisPos property of the same suffix and notifies
        /// bindings the same way.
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


        private int m_ReactCurrentNumber;
        /// <summary>
        /// Created with each control instance, so every control holds its own driver bus object.
        /// </summary>
        HCMotorDriverBus m_Driver = new HCMotorDriverBus();



        #region 移动开关
        /// <summary>
        /// Both flags start false.
        /// </summary>
        private bool _initArmHeadMove;
        private bool _initArmChannelMove;
        #endregion
    }
}
