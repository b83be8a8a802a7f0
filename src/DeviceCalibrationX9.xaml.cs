/*
 * Sets up a calibration page that builds a list of plates, finds the axis, tip and gripper
 * drivers, and fills its combo boxes. The constructor only sets default values. Page_Loaded then
 * reads the machine state from MethodAction.Instance and the components registered in
 * ComponentsManager. It wires click handlers onto the plate list items that GetChildObjects finds
 * in the visual tree. Finally it starts ContinuousRead on a separate task and subscribes to the
 * SignalChanged event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DataRWDalDrive.Model;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverManager.DriverLibrary;
using DriverManager.HXGripper_HC;
using DriverTest.UIView.Common;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationX9 : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Every field gets its default before InitializeComponent runs. Work that needs machine
        /// state waits for the Loaded event.
        /// </summary>
        public DeviceCalibrationX9()
        {
            plateCollection = new ObservableCollection<string>();
            wkfGRk1wBP = null;
            mpwGdTa32Q = null;
            qncGrQKhHi = null;
            HeadItems = new List<string>() { "IDA", "IDD" };
            ArmItems = new List<string>() { "LEFT", "RIGHT", "BOTH" };
            ChannelItems = new List<string>() { "Channel1", "IsPlate", "Vacuum" };
            Head96MotorList = new List<string>() { "Fixed", "EveryTime", "AutoCalibration", "Gripper", "Sefety" };
            TipTestTypes = new List<string>() { "IDD1_RACK2", "IDD1_RACK3", "IDD1_RACK4", "IDD1_RACK5", "IDD1_RACK1", "IDD1_DRAG" };
            v8aGWtmx0N = new List<PositionCoord>();
            // This path is only a fallback, because Page_Loaded replaces it with a per-machine
            // file name.
            TeachFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TeachConfig.json");
            nN2G6jpDkX = false;
            IsLoosenFirst = false;
            AxisPosX = 0f;
            AxisPosY1 = 0f;
            AxisPosZ1 = 0f;
            AxisPosS1 = 0f;
            AxisPosY2 = 0f;
            AxisPosZ2 = 0f;
            AxisPosS2 = 0f;
            AxisPosGrab = 0f;
            AxisPosGrabUD = 0f;
            AxisPosGrabFB = 0f;
            AxisPosGrabRotate = 0f;
            AxisIsMoveX = false;
            AxisIsMoveY1 = false;
            AxisIsMoveZ1 = false;
            AxisIsMoveS1 = false;
            AxisIsMoveY2 = false;
            AxisIsMoveZ2 = false;
            AxisIsMoveS2 = false;
            AxisIsMoveGrab = false;
            AxisIsMoveGrabUD = false;
            AxisIsMoveGrabFB = false;
            AxisIsMoveGrabRotate = false;
            // The channel number counts from 1, and Page_Loaded recalculates it from the combo box
            // selection.
            SelectedChannel = 1;
            IsHomed = false;

            InitializeComponent();
            Loaded += new RoutedEventHandler(this.Page_Loaded);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {

            SoftwareInformation info = App.GetMainView().informationInstance;
            // With MachineIDNum 3 and TraySize "96" the file is "TeachConfig_3_96.json". With an
            // empty or null TraySize it is "TeachConfig_3.json".
            TeachFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.Concat("TeachConfig_", MethodAction.Instance.MachineIDNum.ToString(), string.IsNullOrEmpty(info.TraySize) ? string.Empty : string.Concat("_", info.TraySize), ".json"));
            InitTimer();
            this.tbGlobalSpeed.Text = MethodAction.Instance.GlobalSpeed.ToString();
            // Loaded can fire again when the control is added back to the tree, so the list is
            // cleared first to avoid duplicate plates.
            plateCollection.Clear();

            // With PlateCount 8 and HighPlates {3, 6}, the names are Plate1 to Plate5, HighPlate6,
            // Plate7 and WASTE. Plate 3 keeps its normal name because only indexes above 5 become
            // HighPlate, and the last index is always WASTE.
            for (int i = 1; i <= MethodAction.Instance.PlateCount; i++)
            {
                string name;
                if (i == MethodAction.Instance.PlateCount) name = "WASTE";
                else if (MethodAction.Instance.HighPlates.Contains(i) && i > 5) name = string.Format("HighPlate{0}", i);
                else name = string.Format("Plate{0}", i);
                plateCollection.Add(name);
            }
            this.listviewPlate.ItemsSource = plateCollection;
            this.listviewPlate.UpdateLayout();

            // A missing key leaves the field null. The "as" cast also gives null when the
            // registered object is of another type.
            if (Singleton<ComponentsManager>.Instance.ComponentDic.ContainsKey("Axes"))
                wkfGRk1wBP = Singleton<ComponentsManager>.Instance.ComponentDic["Axes"] as AxesComp;
            if (Singleton<ComponentsManager>.Instance.ComponentDic.ContainsKey("Tips"))
                mpwGdTa32Q = Singleton<ComponentsManager>.Instance.ComponentDic["Tips"] as TipsComp;
            if (Singleton<ComponentsManager>.Instance.ComponentDic.ContainsKey("Grippers"))
                qncGrQKhHi = Singleton<ComponentsManager>.Instance.ComponentDic["Grippers"] as GrippersComp;
            if (Singleton<ComponentsManager>.Instance.ComponentDic.ContainsKey("Gripper_HC"))
                DD1GoFJRRV = Singleton<ComponentsManager>.Instance.ComponentDic["Gripper_HC"] as HCMotorDriverBus;

            this.tbTeachLabwareName.Text = string.Concat("LabwareBlock-", MethodAction.Instance.LabwareName);

            // The list items are gathered from the visual tree; the layout update above has
            // generated their containers.
            var x = GetChildObjects<ListViewItem>(this.listviewPlate, typeof(ListViewItem));
            // These lists replace the ones set in the constructor before any combo box is bound to
            // them. The step jogs act on the head DecodeString(792), the X jog and the stop on "X".
            HeadItems = new List<string>() { "IDA", DecodeString(792), "X" };
            ArmItems = new List<string>() { "PLATE1", "PLATE2" };
            // If no "Tips" entry was registered, mpwGdTa32Q is still null here and the channel
            // list is empty. With TipsAll of 8 the channel list is "1" to "8".
            ChannelItems = mpwGdTa32Q == null ? new List<string>() : Enumerable.Range(1, Convert.ToInt32(mpwGdTa32Q.TipsAll)).Select(item => item.ToString()).ToList();
            // Each list item's inner Border sends left clicks to SelectBorder_MouseLeftButtonDown.
            x.ForEach(item =>
            {
                var border = Common.UIHelper.GetChild<Border>(item);
                border.MouseLeftButtonDown += SelectBorder_MouseLeftButtonDown;
            });

            head.ItemsSource = HeadItems;
            // The guard leaves SelectedIndex at -1 when the list is empty.
            if (HeadItems.Count > 0) head.SelectedIndex = 0;

            this.idArmComboBox.ItemsSource = ArmItems;
            if (ArmItems.Count > 0) this.idArmComboBox.SelectedIndex = 0;

            this.channel.ItemsSource = ChannelItems;
            if (ChannelItems.Count > 0) channel.SelectedIndex = 0;
            // Index 0 gives channel 1. An empty channel list leaves SelectedIndex at -1, so
            // SelectedChannel becomes 0.
            SelectedChannel = Convert.ToInt32((channel.SelectedIndex + 1).ToString());

            TipTestType.ItemsSource = TipTestTypes;
            // A value of -1 means no tip test type starts out selected.
            TipTestType.SelectedIndex = -1;

            this.chkIsContinuouslyJog.IsChecked = false;

            // LongRunning tells the scheduler to give ContinuousRead its own thread rather than a
            // pool thread. Every Loaded event starts another such task.
            Task.Factory.StartNew(new Action(ContinuousRead), TaskCreationOptions.LongRunning);

            // Removing the handler before adding it keeps a single subscription even if Loaded
            // runs more than once. Removing a handler that is not attached does nothing.
            MethodAction.Instance.SignalChanged -= new SignalChangedEventHandler(Imbus_SignalChangedEvent);
            MethodAction.Instance.SignalChanged += new SignalChangedEventHandler(Imbus_SignalChangedEvent);
        }

        /// <summary>
        /// Walks the visual tree depth first and returns matches in visiting order. An element is
        /// kept only if its runtime type equals typename exactly, so subclasses of typename are
        /// skipped. The search continues below each match, so nested matches are also returned.
        /// </summary>
        public List<T> GetChildObjects<T>(DependencyObject obj, Type typename) where T : FrameworkElement
        {
            DependencyObject child;
            List<T> childList = new List<T>();
            // The loop runs for every child index, and a node with no children returns an empty
            // list.
            for (int i = 0; i <= VisualTreeHelper.GetChildrenCount(obj) - 1; i++)
            {
                child = VisualTreeHelper.GetChild(obj, i);
                if (child is T && (((T)child).GetType() == typename)) childList.Add((T)child);
                childList.AddRange(GetChildObjects<T>(child, typename));
            }
            return childList;
        }

    }
}
