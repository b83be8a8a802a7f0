/*
 * Sets up the nucleic-acid calibration page. The constructor initializes the engine and hooks
 * dispatcher shutdown. The Loaded handler does the rest of the setup: it builds the config path
 * from the model type, fills the plate list with labels, and looks up the axis, tip and gripper
 * components by key. It then fills the head, arm and channel combo boxes, starts a long-running
 * status loop and subscribes to signal changes. The channel list is built from the tip component
 * found earlier in the same handler, so those lookups must come first. GetChildObjects collects
 * visual-tree descendants of one exact type.
 */
using DriverLib.Engine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
        public DeviceCalibrationNucleicAcid_2()
        {
            this.InitializeComponent();
            this.ConnectEventHandlers();

            HxResult hxRetVal = DriverLib.Engine.MethodAction.Instance.Init();

            // Dispatcher_ShutdownStarted runs when this control's dispatcher begins shutting down.
            this.Dispatcher.ShutdownStarted += this.Dispatcher_ShutdownStarted;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The file sits next to the executable and is named after the model type; for a model
            // type whose ToString gives "M1", the path ends in "CalibrationConfig_M1.json".
            configFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.Concat("CalibrationConfig_", DriverLib.Engine.MethodAction.Instance.getModelType().ToString(), ".json"));

            tbGlobalSpeed.Text = DriverLib.Engine.MethodAction.Instance.getGlobalSpeed().ToString();

            // Plate numbers are 1-based and run up to the plate count inclusive.
            for (int i = 1; i <= DriverLib.Engine.MethodAction.Instance.getPlateCount(); i++)
            {
                string plate = "";// 生成单个孔板的名称
                // Listed numbers get a letter suffix and all others take the default branch; for
                // example, i=6 gives "P6-C", i=16 gives "P16-H" and i=2 gives "P2".
                switch (i)
                {
                    case 1:
                        plate = string.Format("P{0}-A", i);
                        break;
                    case 5:
                        plate = string.Format("P{0}-B", i);
                        break;
                    case 6:
                    case 7:
                        plate = string.Format("P{0}-C", i);
                        break;
                    case 8:
                        plate = string.Format("P{0}-D", i);
                        break;
                    case 9:
                        plate = string.Format("P{0}-E", i);
                        break;
                    case 10:
                        plate = string.Format("P{0}-F", i);
                        break;
                    case 11:
                        plate = string.Format("P{0}-G", i);
                        break;
                    case 12:
                    case 13:
                        plate = string.Format("P{0}-H", i);
                        break;
                    case 14:
                        plate = string.Format("P{0}-I", i);
                        break;
                    case 15:
                        plate = string.Format("P{0}-J", i);
                        break;
                    case 16:
                        plate = string.Format("P{0}-H", i);
                        break;
                    case 17:
                        plate = string.Format("P{0}-K", i);
                        break;
                    case 18:
                        plate = string.Format("P{0}-L", i);
                        break;
                    case 19:
                        plate = string.Format("P{0}-M", i);
                        break;
                    case 21:
                        plate = string.Format("P{0}-N", i);
                        break;
                    case 23:
                        plate = string.Format("P{0}-O", i);
                        break;
                    case 24:
                        plate = string.Format("P{0}-Q", i);
                        break;
                    case 26:
                        plate = string.Format("P{0}-R", i);
                        break;
                    case 31:
                        plate = string.Format("P{0}-S", i);
                        break;
                    case 34:
                        plate = string.Format("P{0}-T", i);
                        break;
                    default:
                        plate = string.Format("P{0}", i);
                        break;
                }
                plateCollection.Add(plate);
            }
            // The storage page's region setup clears and fills its own lists (the clamp box its
            // Gripper Rotate and Grip read); it also fills the plate list and the arm box for
            // itself, which the teach lists set below take back.
            this.InitViewComboBox();
            this.InitRegion();
            // The list view is bound to plateCollection after the region setup, so this binding is
            // the one the view ends up with.
            listviewPlate.ItemsSource = plateCollection;

            // Each component is stored only when its key is present, and the "as" cast leaves the
            // field null if the stored object is of another type.
            if (DriverLibrary.Singleton<DriverManager.DriverLibrary.ComponentsManager>.Instance.ComponentDic.ContainsKey("Axes_0"))
            {
                this.axes = DriverLibrary.Singleton<DriverManager.DriverLibrary.ComponentsManager>.Instance.ComponentDic["Axes_0"] as DriverManager.AxesComp;
            }

            if (DriverLibrary.Singleton<DriverManager.DriverLibrary.ComponentsManager>.Instance.ComponentDic.ContainsKey("Tips_0"))
            {
                this.tipsComp = DriverLibrary.Singleton<DriverManager.DriverLibrary.ComponentsManager>.Instance.ComponentDic["Tips_0"] as DriverManager.TipsComp;
            }

            if (DriverLibrary.Singleton<DriverManager.DriverLibrary.ComponentsManager>.Instance.ComponentDic.ContainsKey("Grippers_0"))
            {
                this.gripper_comp = DriverLibrary.Singleton<DriverManager.DriverLibrary.ComponentsManager>.Instance.ComponentDic["Grippers_0"] as DriverManager.GrippersComp;
            }

            tbTeachLabwareName.Text = "Labware: " + DriverLib.Engine.MethodAction.Instance.getLabwareName();

            // Only ListViewItem containers already in the visual tree at this moment are gathered;
            // they are recoloured further down.
            List<System.Windows.Controls.ListViewItem> lists = this.GetChildObjects<System.Windows.Controls.ListViewItem>(listviewPlate, typeof(System.Windows.Controls.ListViewItem));

            headList = new List<string> { "1-2-EP-300ul", "多环境" };
            armIdList = new List<string> { "24", "12" };
            this.LoadPositionConfig();
            // Channel names run from "1" to the tip count; with TipsAll of 8 the list is "1"
            // through "8".
            channelList = Enumerable.Range(1, Convert.ToInt32(tipsComp.TipsAll)).Select(x => x.ToString()).ToList();

            // Every item found by the tree walk gets a black foreground.
            lists.ForEach(p => p.Foreground = System.Windows.Media.Brushes.Black);

            head.ItemsSource = headList;
            if (headList.Count > 0)
            {
                head.SelectedIndex = 0;
            }

            idArmComboBox.ItemsSource = armIdList;
            if (armIdList.Count > 0)
            {
                idArmComboBox.SelectedIndex = 0;
            }

            channel.ItemsSource = channelList;
            if (channelList.Count > 0)
            {
                channel.SelectedIndex = 0;
            }
            // channelSelectId is the 1-based form of the selected index: index 0 gives 1, and an
            // empty list (index -1) gives 0.
            channelSelectId = channel.SelectedIndex + 1;

            TipTestType.ItemsSource = tipTestTypeList;
            // An index of -1 leaves no tip-test type selected.
            TipTestType.SelectedIndex = -1;

            chkIsContinuouslyJog.IsChecked = false;

            // LongRunning asks the scheduler for a dedicated thread, so the status loop does not
            // hold a thread-pool thread.
            Task.Factory.StartNew(this.RefreshStatusLoop, TaskCreationOptions.LongRunning);

            // Loaded can fire more than once for a WPF control, so the handler is unregistered
            // before it is registered again.
            DriverLib.Engine.MethodAction.Instance.UnRegisteSignalUpdateHandler(new DriverLibrary.SignalChangedEventHandler(this.OnSignalChanged));
            DriverLib.Engine.MethodAction.Instance.RegisteSignalUpdateHandler(new DriverLibrary.SignalChangedEventHandler(this.OnSignalChanged));

            this.LoadUnloadTipParameters();
            this.HookWindowClosing();
        }

        /// <summary>
        /// Walks the tree depth-first and returns matches in visit order; the root itself is never
        /// checked.
        /// </summary>
        public List<T> GetChildObjects<T>(DependencyObject obj, Type typename) where T : FrameworkElement
        {
            DependencyObject child = null;
            List<T> childList = new List<T>();

            for (int i = 0; i <= VisualTreeHelper.GetChildrenCount(obj) - 1; i++)
            {
                child = VisualTreeHelper.GetChild(obj, i);

                // The runtime type must equal typename exactly, so subclasses of T are skipped
                // even though they pass the "is T" test.
                if (child is T && (((T)child).GetType() == typename))
                {
                    childList.Add((T)child);
                }
                // Recursion runs for every child, matched or not, so matches nested inside other
                // matches are also collected.
                childList.AddRange(GetChildObjects<T>(child, typename));
            }

            return childList;
        }   
    }
}
