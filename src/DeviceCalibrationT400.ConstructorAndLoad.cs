/*
 * Sets up the T400 calibration view in two stages. The constructor builds the plate collection and
 * the XAML tree, loads the gripper settings from an XML file into the property grid, initialises
 * the shared MethodAction instance and hooks dispatcher shutdown. The Loaded handler then reads
 * state from that instance and from ComponentsManager to fill the plate list, the head, arm and
 * channel selectors and the component fields. It also starts a long-running UpdateStatus task and
 * subscribes to signal changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverManager.DriverLibrary;
using DriverManager.GVL;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationT400.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT400 : UserControl
    {
        /// <summary>
        /// 默认构造方法
        /// </summary>
        public DeviceCalibrationT400()
        {
            plateCollection = new System.Collections.ObjectModel.ObservableCollection<string>();
            InitializeComponent();
            InitializeLayoutEvents();
            // The gripper settings the end-point record (BtnGrip_THWZ_End_Click) saves from the grid.
            wpg.DataContext = Driver.機械手設置.LoadXML("Runtime\\Database\\AutoReset.XML").Bar_THWZ;
            MethodAction.Instance.InitSystem();
            // OnAction runs when the dispatcher starts shutting down.
            this.Dispatcher.ShutdownStarted += OnAction;
        }

        /// <summary>
        /// 窗体页面加载
        /// </summary>
        private void DeviceCalibration_Loaded(object sender, RoutedEventArgs e)
        {
            // The teach file sits in the application base folder and is named after the model
            // type; for example, a ModelType printing as "A" gives "TeachA.json".
            teachFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Teach" + MethodAction.Instance.ModelType.ToString() + ".json");
            BindingData();
            tbGlobalSpeed.Text = MethodAction.Instance.GlobalSpeed.ToString();

            // Fills plateCollection before it is bound to the list view below, and registers a
            // plate coordinate for each plate.
            TestSequence(MethodAction.Instance);

            this.listviewPlate.ItemsSource = this.plateCollection;

            // Each component is looked up by key and cast with "as". A missing key leaves the
            // field unchanged, and an entry of another type sets it to null.
            if (ComponentsManager.Instance.ComponentDic.ContainsKey(FlowConst.AXES_COMP))
            {
                dkurBmwqcS = ComponentsManager.Instance.ComponentDic[FlowConst.AXES_COMP] as AxesComp;
            }

            if (ComponentsManager.Instance.ComponentDic.ContainsKey(FlowConst.TIPS_COMP))
            {
                eAcr8jBqpV = ComponentsManager.Instance.ComponentDic[FlowConst.TIPS_COMP] as TipsComp;
            }

            if (ComponentsManager.Instance.ComponentDic.ContainsKey(FlowConst.GRIPPERS_COMP))
            {
                I21rOOogjK = ComponentsManager.Instance.ComponentDic[FlowConst.GRIPPERS_COMP] as GrippersComp;
            }

            tbTeachLabwareName.Text = $"RackID{MethodAction.Instance.TeachLabwareIndex}";

            List<ListViewItem> childObjects = GetChildObjects<ListViewItem>(listviewPlate, typeof(ListViewItem));

            headItems = new List<string> { "1" };
            armItems = new List<string> { "Arm1", "Arm2" };
            // Builds the channel labels "1".."TipsAll" from the tips component; for example,
            // TipsAll = 8 gives "1" to "8". Without a tips component found above the list is
            // empty.
            channelItems = eAcr8jBqpV == null ? new List<string>() : Enumerable.Range(1, Convert.ToInt32(eAcr8jBqpV.TipsAll)).Select(p => p.ToString()).ToList();

            head.ItemsSource = headItems;
            if (headItems.Count > 0)
            {
                head.SelectedIndex = 0;
            }

            idArmComboBox.ItemsSource = armItems;
            if (armItems.Count > 0)
            {
                idArmComboBox.SelectedIndex = 0;
            }

            channel.ItemsSource = channelItems;
            if (channelItems.Count > 0)
            {
                channel.SelectedIndex = 0;
            }
            // Channel numbers are one-based, so the first entry gives 1. With no channels the
            // index is -1 and this yields 0.
            selectedChannel = channel.SelectedIndex + 1;

            TipTestType.ItemsSource = TipEmptyMethodCombboxInfo;
            // An index of -1 leaves the tip test type unselected until the user picks one.
            TipTestType.SelectedIndex = -1;

            chkIsContinuouslyJog.IsChecked = false;

            // LongRunning asks the scheduler for a dedicated thread, so UpdateStatus does not hold
            // a pool thread.
            Task.Factory.StartNew(UpdateStatus, TaskCreationOptions.LongRunning);

            // Removing the handler before adding it keeps a single subscription if Loaded fires
            // again.
            MethodAction.Instance.SignalChanged -= OnSignalChanged;
            MethodAction.Instance.SignalChanged += OnSignalChanged;
        }

        /// <summary>
        /// Fills the plate list with the plates of the machine.
        /// </summary>
        private void TestSequence(MethodAction action)
        {
            // Plates are numbered from 1, and the last plate is always named "LastPlate", even if
            // it is also a high plate. For example, PlateCount 3 with HighPlates {2} gives Plate1,
            // HighPlate2, LastPlate. A count of zero adds nothing.
            for (int i = 1; i <= action.PlateCount; i++)
            {
                string plateName = string.Format("Plate{0}", i);
                if (i == action.PlateCount)
                {
                    plateName = "LastPlate";
                }
                else if (action.HighPlates.Contains(i))
                {
                    plateName = string.Format("HighPlate{0}", i);
                }
                plateCollection.Add(plateName);
                // AddPlateCoord takes the zero-based index, one less than the plate number.
                AddPlateCoord(i - 1);
            }
        }

        /// <summary>
        /// Walks the visual tree depth-first and collects elements whose runtime type equals
        /// typename exactly, so subclasses are skipped. It also searches inside matched elements,
        /// and returns an empty list for a leaf.
        /// </summary>
        public List<T> GetChildObjects<T>(DependencyObject obj, Type typename) where T : FrameworkElement
        {
            DependencyObject child = null;
            List<T> childrenList = new List<T>();

            for (int i = 0; i <= VisualTreeHelper.GetChildrenCount(obj) - 1; i++)
            {
                child = VisualTreeHelper.GetChild(obj, i);

                if (child is T && ((T)child).GetType() == typename)
                {
                    childrenList.Add((T)child);
                }
                childrenList.AddRange(GetChildObjects<T>(child, typename));
            }
            return childrenList;
        }
    }
}
