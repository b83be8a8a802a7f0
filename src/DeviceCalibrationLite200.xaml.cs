/*
 * Holds the state of a calibration user control as one part of a partial class. It declares a
 * close event, a public plate collection, component and board references, string lists for
 * selection items, a list of position coordinates, and a float position and a bool movement flag
 * for each of eleven axes. Public properties wrap each axis field one to one, so outside readers
 * and the rest of the class share the same values. Every reference starts as null and every number
 * and flag starts at zero or false, so code using them must assign them first.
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
    /// DeviceCalibrationLite200.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class DeviceCalibrationLite200 : UserControl
    {
        /// <summary>
        /// Field-like event with no subscribers by default, so raising it needs a null check such
        /// as ?.Invoke.
        /// </summary>
        public event EventHandler closeEvent;

        /// <summary>
        /// Public field rather than a property, so replacing the instance raises no change
        /// notification, while adds and removes on the collection are still reported to its
        /// observers.
        /// </summary>
        public ObservableCollection<string> plateCollection = new ObservableCollection<string>();

        /// <summary>
        /// These component references start as null and must be assigned before any member is
        /// called on them.
        /// </summary>
        private AxesComp BRvNiLc1aE = null;
        private TipsComp DKrNUjYUDO = null;
        private GrippersComp eMwNpgoZe0 = null;

        /// <summary>
        /// These coordinate lists are separate from tO3N5eoUiD, so changing one does not
        /// update the other.
        /// </summary>
        List<String> headItems = new List<string>();
        List<String> YUVN2Qs4S2 = new List<string>();
        List<String> channelItems = new List<string>();
        List<String> jogStepList = new List<string>();
        List<string> tipTestTypeList = new List<string>();
        List<PositionCoord> tO3N5eoUiD = new List<PositionCoord>();


        string NruNLxghap = null;
        bool k2xN9aosup = false;
        bool isAutoCalibrating = false;

        /// <summary>
        /// Last known position for each axis, read and written through the AxisPos properties
        /// below, and zero until assigned.
        /// </summary>
        float m_AxisX = 0;
        float m_AxisY1 = 0;
        float m_AxisZ1 = 0;
        float m_AxisS1 = 0;
        float m_AxisY2 = 0;
        float m_AxisZ2 = 0;
        float m_AxisS2 = 0;
        float m_AxisGrab = 0;
        float m_AxisGrabUD = 0;
        float m_AxisGrabFB = 0;
        float m_AxisGrabRotate = 0;

        /// <summary>
        /// Movement flags pair by name with the position fields above, one flag for each axis.
        /// </summary>
        bool m_AxisIsMoveX = false;
        bool m_AxisIsMoveY1 = false;
        bool m_AxisIsMoveZ1 = false;
        bool m_AxisIsMoveS1 = false;
        bool m_AxisIsMoveY2 = false;
        bool m_AxisIsMoveZ2 = false;
        bool m_AxisIsMoveS2 = false;
        bool m_AxisIsMoveGrab = false;
        bool m_AxisIsMoveGrabUD = false;
        bool m_AxisIsMoveGrabFB = false;
        bool m_AxisIsMoveGrabRotate = false;
        /// <summary>
        /// Channel index starts at zero until another value is chosen.
        /// </summary>
        int selectedChannel = 0;

        /// <summary>
        /// Motor bus handle starts as null, so calls on it need it set first.
        /// </summary>
        HCMotorDriverBus board = null;

        bool viiNkyTptw = false;
        bool m_IsMountTip = false;

        /// <summary>
        /// Each property reads and writes its m_ field with no checks, and the class attribute
        /// makes its setter raise a change notification, which writing the m_ field directly skips.
        /// </summary>
        public float AxisPosX { get => m_AxisX; set => m_AxisX = value; }
        public float AxisPosY1 { get => m_AxisY1; set => m_AxisY1 = value; }
        public float AxisPosZ1 { get => m_AxisZ1; set => m_AxisZ1 = value; }
        public float AxisPosS1 { get => m_AxisS1; set => m_AxisS1 = value; }
        public float AxisPosY2 { get => m_AxisY2; set => m_AxisY2 = value; }
        public float AxisPosZ2 { get => m_AxisZ2; set => m_AxisZ2 = value; }
        public float AxisPosS2 { get => m_AxisS2; set => m_AxisS2 = value; }
        public float AxisPosGrab { get => m_AxisGrab; set => m_AxisGrab = value; }
        public float AxisPosGrabUD { get => m_AxisGrabUD; set => m_AxisGrabUD = value; }
        public float AxisPosGrabFB { get => m_AxisGrabFB; set => m_AxisGrabFB = value; }
        public float AxisPosGrabRotate { get => m_AxisGrabRotate; set => m_AxisGrabRotate = value; }
        /// <summary>
        /// Movement flags follow the same pattern: setting through the property notifies, while
        /// setting the field does not.
        /// </summary>
        public bool AxisIsMoveX { get => m_AxisIsMoveX; set => m_AxisIsMoveX = value; }
        public bool AxisIsMoveY1 { get => m_AxisIsMoveY1; set => m_AxisIsMoveY1 = value; }
        public bool AxisIsMoveZ1 { get => m_AxisIsMoveZ1; set => m_AxisIsMoveZ1 = value; }
        public bool AxisIsMoveS1 { get => m_AxisIsMoveS1; set => m_AxisIsMoveS1 = value; }
        public bool AxisIsMoveY2 { get => m_AxisIsMoveY2; set => m_AxisIsMoveY2 = value; }
        public bool AxisIsMoveZ2 { get => m_AxisIsMoveZ2; set => m_AxisIsMoveZ2 = value; }
        public bool AxisIsMoveS2 { get => m_AxisIsMoveS2; set => m_AxisIsMoveS2 = value; }
        public bool AxisIsMoveGrab { get => m_AxisIsMoveGrab; set => m_AxisIsMoveGrab = value; }
        public bool AxisIsMoveGrabUD { get => m_AxisIsMoveGrabUD; set => m_AxisIsMoveGrabUD = value; }
        public bool AxisIsMoveGrabFB { get => m_AxisIsMoveGrabFB; set => m_AxisIsMoveGrabFB = value; }
        public bool AxisIsMoveGrabRotate { get => m_AxisIsMoveGrabRotate; set => m_AxisIsMoveGrabRotate = value; }
    }
}
