/*
 * Sets up a calibration view whose constructor initializes the shared MethodAction instance and
 * hooks dispatcher shutdown. The load handler builds the plate list, looks up the axes, tips and
 * grippers components in the shared component dictionary, and fills the head, arm, channel,
 * jog-step and tip-test selectors. It then starts a background poll loop and subscribes to
 * digital-output changes. GetChildObjects walks the visual tree so the generated plate rows can be
 * recoloured.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverManager.DriverLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DriverTest.UIView.Common;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationElisa.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationElisa : System.Windows.Controls.UserControl
    {
        public DeviceCalibrationElisa()
        {
            InitializeComponent();
            HxResult result = MethodAction.Instance.Initialize();
            this.Dispatcher.ShutdownStarted += new EventHandler(Dispatcher_ShutdownStarted);
        }

        private void formLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.positionFilePath = AppDomain.CurrentDomain.BaseDirectory + ("PATH_PREFIX" + MethodAction.Instance.ModelType.ToString() + "PATH_SUFFIX");
            InitData();
            tbGlobalSpeed.Text = MethodAction.Instance.GlobalSpeed.ToString();

            this.plateCollection.Clear();
            // Plate numbers run from 1 to PlateCount, and the last-plate check wins over the
            // high-plate check. For example, PlateCount 3 with HighPlates {2, 3} yields
            // "Plate_num: 1", "PLATE_HIGH: 2", "PLATE_LAST". A count of 0 leaves the list empty.
            for (int i = 1; i <= MethodAction.Instance.PlateCount; i++)
            {
                string temp = "Plate_num: " + i;
                if (i == MethodAction.Instance.PlateCount)
                {
                    temp = "PLATE_LAST";
                }
                else if (MethodAction.Instance.HighPlates.Contains(i))
                {
                    temp = "PLATE_HIGH: " + i;
                }
                this.plateCollection.Add(temp);
            }
            listviewPlate.ItemsSource = plateCollection;

            // Each component is read only when its key exists, and the "as" cast gives null if the
            // stored object has another type, so later code must tolerate null fields.
            if (ComponentsManager.Instance.ComponentDic.ContainsKey(DeviceDriverInstance.DeviceDriver.Xy_Axis))
            {
                nqvvPl6rFe = ComponentsManager.Instance.ComponentDic[DeviceDriverInstance.DeviceDriver.Xy_Axis] as AxesComp;
            }

            if (ComponentsManager.Instance.ComponentDic.ContainsKey(DeviceDriverInstance.DeviceDriver.Tips))
            {
                YIRvVobfIP = ComponentsManager.Instance.ComponentDic[DeviceDriverInstance.DeviceDriver.Tips] as DriverManager.TipsComp;
            }
            if (ComponentsManager.Instance.ComponentDic.ContainsKey(DeviceDriverInstance.DeviceDriver.Grippers))
            {
                grippersComp = ComponentsManager.Instance.ComponentDic[DeviceDriverInstance.DeviceDriver.Grippers] as GrippersComp;
            }
            // The position of a row in this list, plus one, is taken as its plate number when
            // colouring rows below.
            var items = GetChildObjects<System.Windows.Controls.ListViewItem>(listviewPlate, typeof(System.Windows.Controls.ListViewItem));

            headItems = new List<string>() { "1" };
            armItems = new List<string>() { "Left", "Right" };
            // Builds one entry per tip, "1" to "n". Without a tips component the count falls back
            // to 0, the list is empty, and no channel gets selected.
            channelItems = Enumerable.Range(1, YIRvVobfIP?.TipsAll.Count ?? 0).Select(i => i.ToString()).ToList();

            items.ForEach((item) =>
            {
                if (MethodAction.Instance.HighPlates.Contains(items.IndexOf(item) + 1))
                {
                    var itemColor = new SolidColorBrush();
                    itemColor.Color = Colors.LightBlue;
                    item.Background = itemColor;
                }
            });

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
            // This index is 1-based. If no channel is selected, SelectedIndex is -1, so it becomes
            // 0.
            currentAxesIndex = channel.SelectedIndex + 1;

            JogMoveStep.ItemsSource = jogStepItems;

            JogMoveStep.SelectedIndex = 1;

            TipTestType.ItemsSource = tipTestTypeItems;
            // A value of -1 leaves no tip test type chosen until the user picks one.
            TipTestType.SelectedIndex = -1;

            // LongRunning hints that the task scheduler should give the loop its own thread, so
            // the poll does not tie up a pool thread or the UI thread.
            Task.Factory.StartNew(new Action(RunPollLoop), TaskCreationOptions.LongRunning);

            // Removing the handler before adding it keeps a single subscription even if Loaded
            // fires more than once.
            MethodAction.Instance.DOutputChanged -= new DriverLibrary.SignalChangedEventHandler(GripperCom_IntervalHandle);
            MethodAction.Instance.DOutputChanged += new DriverLibrary.SignalChangedEventHandler(GripperCom_IntervalHandle);
        }


        /// <summary>
        /// A recursive depth-first search that keeps only children whose runtime type equals
        /// typename exactly, so subclasses of T are skipped. It still descends into matched
        /// children.
        /// </summary>
        public List<T> GetChildObjects<T>(DependencyObject obj, Type typename) where T : FrameworkElement
        {
            DependencyObject child = null;
            List<T> childList = new List<T>();

            for (int i = 0; i <= VisualTreeHelper.GetChildrenCount(obj) - 1; i++)
            {
                child = VisualTreeHelper.GetChild(obj, i);

                if (child is T && (((T)child).GetType() == typename))
                {
                    childList.Add((T)child);
                }
                childList.AddRange(GetChildObjects<T>(child, typename));
            }
            return childList;
        }
    }
}
