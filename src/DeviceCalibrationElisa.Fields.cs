/*
 * Holds the state of a partial WPF user control: axis positions and moving flags, component
 * references, labware name lists, pause and refresh flags, and a gripper motor driver built when
 * the control is created. The class carries AddINotifyPropertyChangedInterface, so the
 * PropertyChanged weaver adds change notification to its public auto-properties, letting bindings
 * follow new values.
 */
using DriverLibrary;
using DriverManager;
using DriverManager.HXGripper_HC;
using DriverTest.UIView.Common;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;

namespace DriverTest.UIView
{
    [AddINotifyPropertyChangedInterface]
    public partial class DeviceCalibrationElisa : UserControl
    {
        public event EventHandler closeEvent;
        /// <summary>
        /// An ObservableCollection raises CollectionChanged when items are added or removed, which
        /// a plain List does not.
        /// </summary>
        public ObservableCollection<string> plateCollection = new ObservableCollection<string>();

        private AxesComp m_axesComp;
        private TipsComp m_tipsComp;
        private GrippersComp m_grippersComp;

        /// <summary>
        /// These five lists have no initializer, so they stay null until assigned, unlike the
        /// PositionCoord list below, which starts empty.
        /// </summary>
        private List<string> listLabwareName;
        private List<string> listLabwareNameS1;
        private List<string> listLabwareNameS2;
        private List<string> listLabwareNameGripper;
        private List<string> sourceLabwareNameList;
        private List<PositionCoord> hBQvkww0Rf = new List<PositionCoord>();

        private string m_strMethodTestParam;

        /// <summary>
        /// Both flags start false, as unassigned bool fields do in C#.
        /// </summary>
        private bool m_bIsRefresh;
        private bool m_bIsPause;

        #region 座標軸

        /// <summary>
        /// Through the weaver, each assignment to these positions raises PropertyChanged with the
        /// property's name.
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

        public float AxisPosGrabRotate { get; set; }

        /// <summary>
        /// Each moving flag pairs by name with one position above, X through GrabRotate.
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

        //当前Tip头数掩码
        private int m_TipMaks = 0;

        //定义一个Gripper驱动对象
        private DriverManager.HXGripper_HC.HCMotorDriverBus gripperDriver = new DriverManager.HXGripper_HC.HCMotorDriverBus();

        /// <summary>
        /// Starts false and is kept apart from m_bIsPause.
        /// </summary>
        private bool m_bIsPauseGrabStatus;
    }
}
