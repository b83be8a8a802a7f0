
/*
 * A WPF control for T400 calibration: once it is loaded, it fills a labware list, starts every
 * motion axis on a background thread, connects a fixed set of named drivers, and fills the
 * selection combo boxes with defaults. The Loaded handler calls IdBtnTest_Init, which calls
 * LoadLabwareList and then Grid_Init. A separate Grid_Loaded pass finds grids in the main window
 * that allow drop and lets them be dragged. While the left button is held, the drag handlers move
 * each such grid to the pointer, using a shared moveEnabled flag. The close button raises
 * closeEvent for the host.
 */
using DriverManager;
using DriverManager.HXGripper_HC;
using DriverTest.LabwareManage;
using DriverTest.UIView.Common;

using Log4NetFramework;

using Newtonsoft.Json;

using PropertyChanged;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;


namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationT400.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class DeviceCalibrationT400 : UserControl
    {
        /// <summary>
        /// Labware type names without the first entry that the service returns; bound to
        /// listviewPlate.
        /// </summary>
        public ObservableCollection<string> plateCollection;
        /// <summary>
        /// Raised by the close button with this control as sender, so a host can remove or hide it.
        /// </summary>
        public event EventHandler closeEvent;
        private AxesComp axesComp;
        private TipsComp tipsComp;
        private GrippersComp grippersComp;
        private List<string> idArmComboBoxInfo = new List<string> { "Head1", "Head2", "Grab" };
        /// <summary>
        /// Bound to the channel combo box, with Channel1 selected by default.
        /// </summary>
        private List<string> ChannelComboBoxInfo = new List<string> { "Channel1", "Channel2", "Channel3", "Channel4", "Channel5" };
        /// <summary>
        /// Bound to TipTestType; index 0, IntheBox, is the default.
        /// </summary>
        private List<string> TipEmptyMethodCombboxInfo = new List<string> { "IntheBox", "Blow" };
        /// <summary>
        /// This list, not idArmComboBoxInfo, is what Grid_Init binds to idArmComboBox, selecting
        /// index 0 (Head1).
        /// </summary>
        private List<string> idArmInfo = new List<string> { "Head1", "Head2", "Grab" };
        private List<string> xyzCurPos = new List<string> { "TX", "TY", "TZ", "TD", "GY", "GZ", "GR", "GG" };
        private List<PositionCoord> positionCoordinates = new List<PositionCoord>();
        private string btnActionFlag = "";
        private bool isOperateConfirm = false;
        private bool TipEjectStatus = false;
        private float _axisPosX;  //标定 (T400) 所选扩展板连接X，轴T400轴坐标示数值
        private float _axisPosY1;
        private float _axisPosZ1;
        private float _axisPosS1;
        private float _axisPosY2;
        private float _axisPosZ2;
        private float _axisPosS2;
        private float _axisPosGrab;
        private float _axisPosGrabUD;
        private float _axisPosGrabFB;
        private float _axisPosGrabRotate;

        private bool _axisIsMoveX = false; //运行状态
        private bool _axisIsMoveY1 = false;
        private bool _axisIsMoveZ1 = false;
        private bool _axisIsMoveS1 = false;
        private bool _axisIsMoveY2 = false;
        private bool _axisIsMoveZ2 = false;
        private bool _axisIsMoveS2 = false;
        private bool _axisIsMoveGrab = false;
        private bool _axisIsMoveGrabUD = false;
        private bool _axisIsMoveGrabFB = false;
        private bool _axisIsMoveGrabRotate = false;


        public float AxisPosX { get => _axisPosX; set => _axisPosX = value; }
        public float AxisPosY1 { get => _axisPosY1; set => _axisPosY1 = value; }
        public float AxisPosZ1 { get => _axisPosZ1; set => _axisPosZ1 = value; }
        public float AxisPosS1 { get => _axisPosS1; set => _axisPosS1 = value; }
        public float AxisPosY2 { get => _axisPosY2; set => _axisPosY2 = value; }
        public float AxisPosZ2 { get => _axisPosZ2; set => _axisPosZ2 = value; }
        public float AxisPosS2 { get => _axisPosS2; set => _axisPosS2 = value; }
        public float AxisPosGrab { get => _axisPosGrab; set => _axisPosGrab = value; }
        public float AxisPosGrabUD { get => _axisPosGrabUD; set => _axisPosGrabUD = value; }
        public float AxisPosGrabFB { get => _axisPosGrabFB; set => _axisPosGrabFB = value; }
        public float AxisPosGrabRotate { get => _axisPosGrabRotate; set => _axisPosGrabRotate = value; }


        public bool AxisIsMoveX { get => _axisIsMoveX; set => _axisIsMoveX = value; } //TX
        public bool AxisIsMoveY1 { get => _axisIsMoveY1; set => _axisIsMoveY1 = value; } //TY
        public bool AxisIsMoveZ1 { get => _axisIsMoveZ1; set => _axisIsMoveZ1 = value; }//TZ
        public bool AxisIsMoveS1 { get => _axisIsMoveS1; set => _axisIsMoveS1 = value; }
        public bool AxisIsMoveY2 { get => _axisIsMoveY2; set => _axisIsMoveY2 = value; }
        public bool AxisIsMoveZ2 { get => _axisIsMoveZ2; set => _axisIsMoveZ2 = value; }
        public bool AxisIsMoveS2 { get => _axisIsMoveS2; set => _axisIsMoveS2 = value; }
        public bool AxisIsMoveGrab { get => _axisIsMoveGrab; set => _axisIsMoveGrab = value; }
        public bool AxisIsMoveGrabUD { get => _axisIsMoveGrabUD; set => _axisIsMoveGrabUD = value; }
        public bool AxisIsMoveGrabFB { get => _axisIsMoveGrabFB; set => _axisIsMoveGrabFB = value; }
        public bool AxisIsMoveGrabRotate { get => _axisIsMoveGrabRotate; set => _axisIsMoveGrabRotate = value; }



        private HCMotorDriverBus motorDriverBus = new HCMotorDriverBus();
        /// <summary>
        /// Reset to false in Grid_Init and copied into chkDebugMode, so the checkbox starts
        /// unchecked.
        /// </summary>
        private bool isDebugMode;

        /// <summary>
        /// Reset to 0 each time Grid_Init reaches its UI setup.
        /// </summary>
        private int nNumTest = 0;



        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            // The null-conditional call means closing does nothing if no host has subscribed.
            closeEvent?.Invoke(this, e);
        }
        [Obsolete]
        private void IdBtnMethodTest_Click(object sender, EventArgs e)
        {
            return;
        }
        /// <summary>
        /// Async void, so the caller gets control back at the await. After the await, the method
        /// resumes on the WPF dispatcher context, which is why the driver connects and control
        /// bindings below run on the UI thread.
        /// </summary>
        private async void Grid_Init()
        {
            await Task.Run(() =>
            {
                // Axes are handled one after another: connect, StartMotion, then InitAxis. A slow
                // axis delays all later ones, and all of them finish before any gripper driver is
                // connected.
                foreach (var axis in axesComp.Ecat400.Axes)
                {
                    Log4NetFramework.Logger.Info(LogType.MainLog, $"Start Axes {axis.Name}");
                    axesComp.Ecat400.ConnectMotor(axis.Name);
                    axis.StartMotion(istest: false);
                    // Passed by ref from 0 so InitAxis can write a start position back; the value
                    // is not read afterwards.
                    float StartPos = 0;
                    int nAxisInitState = axis.InitAxis(axesComp.Ecat400, axesComp.Ecat400.GetAxisDefine(axis.Name), ref StartPos, false);
                    Log4NetFramework.Logger.Info(LogType.MainLog, $"Start Axes {axis.Name} Finished");
                }
            });

            Log4NetFramework.Logger.Info(LogType.MainLog, $"Start all axes completed.");

            // These drivers are connected by fixed names on grippersComp.Ecat400, after every axis
            // in axesComp has started.
            grippersComp.Ecat400.ConnectMotor("Servo_Driver_0");
            grippersComp.Ecat400.ConnectMotor("Servo_Driver_1");
            grippersComp.Ecat400.ConnectMotor("Servo_Driver_2");

            grippersComp.Ecat400.ConnectMotor("Tips_Eject_Driver1");
            grippersComp.Ecat400.ConnectMotor("Tips_Eject_Driver2");
            grippersComp.Ecat400.ConnectMotor("Servo_Driver_3");

            idArmComboBox.ItemsSource = idArmInfo;
            idArmComboBox.SelectedIndex = 0;

            // The head selector offers only the two heads; Grab is left out.
            head.ItemsSource = new List<string> { "Head1", "Head2" };
            head.SelectedItem = "Head1";
            channel.ItemsSource = ChannelComboBoxInfo;
            channel.SelectedItem = "Channel1";
            TipTestType.ItemsSource = TipEmptyMethodCombboxInfo;
            TipTestType.SelectedIndex = 0;
            isDebugMode = false;
            chkDebugMode.IsChecked = isDebugMode;
            // The global speed box starts with the text "30".
            tbGlobalSpeed.Text = "30";
            nNumTest = 0;
        }

        private void LoadLabwareList()
        {
            var plateData = new ObservableCollection<string>(LabwareService.GetInstance().GetLabwareTypes());
            // Drops the first labware type; an empty list from the service would make RemoveAt(0)
            // throw ArgumentOutOfRangeException.
            plateData.RemoveAt(0);
            plateCollection = plateData;
            listviewPlate.ItemsSource = plateCollection;
            listviewPlate.SelectedIndex = 0;
        }
        private void IdBtnTest_Init()
        {
            Visibility = Visibility.Visible;

            // Grid_Init is not awaited, so the success log below is written as soon as Grid_Init
            // reaches its first await, before any axis has started.
            LoadLabwareList();

            Grid_Init();

            Log4NetFramework.Logger.Info(LogType.UILog, "Init Instrument Completed Successfully");

        }

        private void TControl_Loaded(object sender, RoutedEventArgs e)
        {
            IdBtnTest_Init();
        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            // Searches the whole main window's visual tree, not only this control, and enables
            // dragging on every Grid whose AllowDrop is true.
            foreach (var grid in FindVisualChildren<Grid>(Application.Current.MainWindow))
            {
                if (grid.AllowDrop)
                {
                    IsDragMoveEnabled(grid, true);
                }
            }
        }

        #region 全局控件函数
        public void IsDragMoveEnabled(UIElement element, bool isEnabled)
        {
            // Removing before adding keeps a handler from being attached twice when Loaded fires
            // again. Passing false does nothing, so handlers are never detached here.
            if (isEnabled)
            {
                element.MouseMove -= Element_MouseMove;
                element.PreviewMouseMove -= Element_PreviewMoveMove;
                element.PreviewMouseMove += Element_PreviewMoveMove;
                element.MouseMove += Element_MouseMove;
            }
        }

        private void Element_MouseMove(object sender, MouseEventArgs e)
        {
            // The grid's top-left margin is set to the pointer position measured in the nearest
            // Canvas ancestor. For example, a pointer at (120, 40) gives Margin Left=120, Top=40,
            // and Right and Bottom are zeroed.
            if (sender is FrameworkElement element && moveEnabled)
            {
                var parentElementCanvas = FindParent<Canvas>(element);
                var position = e.GetPosition(parentElementCanvas);
                element.Margin = new Thickness() { Left = position.X, Top = position.Y, Right = 0, Bottom = 0 };
            }
        }

        private void Element_PreviewMoveMove(object sender, MouseEventArgs e)
        {
            if (sender is FrameworkElement element)
            {
                // PreviewMouseMove tunnels before MouseMove bubbles, so this flag reflects the
                // left button state before the move handler reads it for the same event.
                moveEnabled = Mouse.LeftButton == MouseButtonState.Pressed;
            }
        }

        /// <summary>
        /// One flag shared by every element given drag handlers, updated on each preview move.
        /// </summary>
        private bool moveEnabled;

        #endregion
        /// <summary>
        /// Walks the tree depth-first in pre-order and yields lazily. A grid holding another grid
        /// yields the outer one first, then the inner one. A null root yields nothing.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        /// <summary>
        /// The start object itself is never returned, because the loop first moves to its parent.
        /// The walk prefers the logical parent and falls back to the visual parent, and returns
        /// null once it passes the root without finding a match.
        /// </summary>
        public static T FindParent<T>(DependencyObject window) where T : DependencyObject
        {

            DependencyObject currentObj = window;
            DependencyObject parent = null;
            while (currentObj != null)
            {
                DependencyObject logicalParent = LogicalTreeHelper.GetParent(currentObj);
                DependencyObject visualParent = VisualTreeHelper.GetParent(currentObj);
                parent = logicalParent ?? visualParent;
                currentObj = parent;
                if (parent is T)
                {
                    return (T)parent;
                }
            }
            return default(T);
        }
    }
}
