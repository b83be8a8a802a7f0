/*
 * Backs a WPF calibration panel: the constructor fills default option lists and hooks up Loaded
 * and shutdown handlers, and UserControl_Loaded then does the work that needs the device. On load
 * it rebuilds the data file path, loads stored coordinates, builds the plate list, takes the axes,
 * tips and grippers components from the shared component dictionary, and replaces the head, arm
 * and channel choices. It then fills the combo boxes, starts a single background status refresh
 * loop and subscribes to signal changes. GetChildObjects walks the visual tree to find the plate
 * ListViewItems that InitPlateItem prepares.
 */
using DataRWDalDrive.Api;
using DataRWDalDrive.Model;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverManager.DriverLibrary;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DriverTest.UIView.Common;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationmRNA.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationmRNA : UserControl
    {
        /// <summary>
        /// Defaults set in the constructor; UserControl_Loaded replaces the head, arm and channel
        /// lists before they are bound to their combo boxes.
        /// </summary>
        List<string> channelItems;
        List<string> tipTestTypeItems;
        List<string> armItems;
        List<string> headItems;
        List<string> tipSizeItems;
        TipsComp tipsComp;
        AxesComp axesComp;
        GrippersComp grippersComp;
        List<PositionCoord> positionCoords;
        /// <summary>
        /// Set to a base-directory path in the constructor, then rebuilt on load from the device
        /// type and software version.
        /// </summary>
        string dataFilePath;
        /// <summary>
        /// One-based number of the selected channel, derived from the channel combo box index.
        /// </summary>
        int channelNumber;

        public DeviceCalibrationmRNA()
        {
            // The collection must exist before the load handler adds plate names to it.
            plateCollection = new System.Collections.ObjectModel.ObservableCollection<string>();
            headItems = new List<string>() { "Left", "Right" };
            armItems = new List<string>() { "AA", "BB", "text_1032" };
            channelItems = new List<string>() { "X", "Y", "Z" };
            tipSizeItems = new List<string>() { "3.0ul", "10ul", "Left", "Right", "xxTip" };
            tipTestTypeItems = new List<string>() { "当前", "测试", "最大下降力", "最小顶出力", "破材力", "TipOut" };
            positionCoords = new List<PositionCoord>();
            dataFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "text_1410");
            channelNumber = 1;
            InitializeComponent();
            MethodAction.Instance.Initialize();
            InitializeLift();
            // Dispatcher_ShutdownStarted runs when the control's dispatcher begins shutting down.
            Dispatcher.ShutdownStarted += new EventHandler(Dispatcher_ShutdownStarted);
            // Three handlers are added to Loaded, so each runs every time the control is loaded,
            // not only the first time.
            this.Loaded += new RoutedEventHandler(UserControl_Loaded);
            this.Loaded += new RoutedEventHandler(MCTests_Loaded);
            this.Loaded += new RoutedEventHandler(ConnectHostEvents);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            SoftwareInformation softwareInformation = SoftwareInformationApi.GetSoftwareInformation();
            // The path is rebuilt here, once the device type and version are known, and must be
            // set before LoadPositionCoords reads it. The version part is left out when the
            // version is null or empty.
            dataFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.Concat("text_1464", MethodAction.Instance.DeviceType.ToString(), string.IsNullOrEmpty(softwareInformation.Version) ? string.Empty : string.Concat("text_3268", softwareInformation.Version), "text_1482"));
            LoadPositionCoords();
            tbGlobalSpeed.Text = MethodAction.Instance.GlobalSpeed.ToString();

            // Each plate index from 1 to PlateCount picks a name prefix and gets its index
            // appended; with PlateCount 0 or less the list stays empty.
            for (int i = 1; i <= MethodAction.Instance.PlateCount; i++)
            {
                string plateName;
                if (i == 2 || i == 3)
                {
                    // The same prefix is reused for plates 32 to 34.
                    plateName = string.Format("text_3274{0}", i);
                }
                else if (i == 4 || i == 5 || i == 6)
                {
                    plateName = string.Format("text_3308{0}", i);
                }
                else if (i == 8 || i == 14)
                {
                    plateName = string.Format("text_3340{0}", i);
                }
                else if (i == 20 || i == 26)
                {
                    plateName = string.Format("text_3372{0}", i);
                }
                else if (i == 9 || i == 15 || i == 21 || i == 27)
                {
                    plateName = string.Format("text_3406{0}", i);
                }
                else if (i == 10 || i == 16 || i == 22)
                {
                    plateName = string.Format("text_3432{0}", i);
                }
                else if (i == 11 || i == 12)
                {
                    plateName = string.Format("text_3460{0}", i);
                }
                else if (i == 17)
                {
                    plateName = string.Format("text_3496{0}", i);
                }
                else if (i == 18)
                {
                    plateName = string.Format("text_3526{0}", i);
                }
                else if (i == 19 || i == 25)
                {
                    plateName = string.Format("text_3560{0}", i);
                }
                else if (i == 23)
                {
                    plateName = string.Format("text_3586{0}", i);
                }
                else if (i == 24 || i == 30 || i == 36)
                {
                    plateName = string.Format("text_3614{0}", i);
                }
                else if (i == 28 || i == 29)
                {
                    plateName = string.Format("text_3644{0}", i);
                }
                else if (i == 32 || i == 33 || i == 34)
                {
                    plateName = string.Format("text_3274{0}", i);
                }
                else if (i == 35)
                {
                    plateName = string.Format("text_3672{0}", i);
                }
                else
                {
                    // Indexes with no group of their own land here: 1, 7, 13, 31 and any above 36.
                    plateName = string.Format("text_3698{0}", i);
                }
                // Entries are appended, so a second load adds the names again after the earlier
                // ones.
                plateCollection.Add(plateName);
            }
            listviewPlate.ItemsSource = plateCollection;

            // A component is taken only when its key exists; if the value is not the expected
            // type, the cast leaves the field null.
            if (Singleton<ComponentsManager>.Instance.ComponentDic.ContainsKey("text_1566"))
            {
                axesComp = Singleton<ComponentsManager>.Instance.ComponentDic["text_1566"] as AxesComp;
            }
            if (Singleton<ComponentsManager>.Instance.ComponentDic.ContainsKey("text_1580"))
            {
                tipsComp = Singleton<ComponentsManager>.Instance.ComponentDic["text_1580"] as TipsComp;
            }
            if (Singleton<ComponentsManager>.Instance.ComponentDic.ContainsKey("text_1596"))
            {
                grippersComp = Singleton<ComponentsManager>.Instance.ComponentDic["text_1596"] as GrippersComp;
            }
            // The label combines a fixed prefix with the teach labware name from MethodAction.
            tbTeachLabwareName.Text = string.Concat("text_1622", MethodAction.Instance.TeachLabwareName);

            // Forces layout so the ListView has generated its item containers; otherwise the
            // visual-tree search below may find none of them.
            listviewPlate.UpdateLayout();
            List<ListViewItem> listViewItems = GetChildObjects<ListViewItem>(listviewPlate, typeof(ListViewItem));
            headItems = new List<string>() { "Left" };
            armItems = new List<string>() { "AA", "text_1650" };
            // Channels are numbered from the tip count, e.g. 8 tips gives "1".."8". Without a tips
            // component in the component dictionary above, the list is empty.
            channelItems = Enumerable.Range(1, tipsComp?.TipsAll.Count ?? 0).Select(i => i.ToString()).ToList();
            // Runs only on containers already realised in the visual tree, in visual-tree order.
            listViewItems.ForEach(InitPlateItem);

            head.ItemsSource = headItems;
            // Each list is bound first, and its first entry is selected only when the list has
            // entries.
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
            // Turns the zero-based selection into a one-based number: index 0 gives 1. With no
            // channels the index is -1, giving 0.
            channelNumber = Convert.ToInt32((channel.SelectedIndex + 1).ToString());
            TipTestType.ItemsSource = tipTestTypeItems;
            // Leaves the test type unselected until the user picks one.
            TipTestType.SelectedIndex = -1;
            chkIsContinuouslyJog.IsChecked = false;

            // LongRunning asks for a dedicated thread, so the refresh loop does not hold a
            // thread-pool worker. A control loaded again keeps the loop it has.
            if (!isRefreshStarted)
            {
                isRefreshStarted = true;
                Task.Factory.StartNew(RefreshDeviceStatus, TaskCreationOptions.LongRunning);
            }
            // Removing before adding keeps a single subscription when Loaded fires more than once.
            MethodAction.Instance.SignalChanged -= new SignalChangedEventHandler(MethodAction_SignalChanged);
            MethodAction.Instance.SignalChanged += new SignalChangedEventHandler(MethodAction_SignalChanged);
        }

        /// <summary>
        /// Depth-first search of the visual tree below obj, returning every descendant whose
        /// runtime type equals typename exactly. A subclass of T is skipped, and matches nested
        /// inside other matches are also collected.
        /// </summary>
        public List<T> GetChildObjects<T>(DependencyObject obj, Type typename) where T : FrameworkElement
        {
            DependencyObject child = null;

            var childList = new List<T>();

            // The bound GetChildrenCount minus one with <= visits each child once; a leaf gives
            // zero iterations and an empty list.
            for (int i = 0; i <= VisualTreeHelper.GetChildrenCount(obj) - 1; i++)
            {
                child = VisualTreeHelper.GetChild(obj, i);

                if (child is T && ((T)child).GetType() == typename)
                {
                    childList.Add((T)child);
                }
                // The recursion runs for every child, matched or not, so items deeper in templates
                // are also found in parent-before-child order.
                childList.AddRange(GetChildObjects<T>(child, typename));
            }
            return childList;
        }
    }
}
