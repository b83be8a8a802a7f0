/*
 * Sets up a WPF calibration control. The constructor gives the control's fields their starting
 * values, builds the XAML content and subscribes to dispatcher shutdown. When the control loads,
 * it points the step-data path at a model-specific XML file and fills the plate list with hex
 * labels. It also looks up the axes, tips and grippers components, binds and disables several
 * controls, starts AxisStatusLoop on a long-running task and subscribes to SignalChanged.
 * GetChildObjects walks the visual tree recursively to collect elements of one exact type.
 */
using DataRWDalDrive;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverManager.DriverLibrary;
using DriverTest.UIView.Common;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using PropertyChanged;
using System.IO;
using System.Threading.Tasks;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibration.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationLite200 : UserControl
    {
        public DeviceCalibrationLite200()
        {
            StartupHook();
            plateCollection = new ObservableCollection<string>();
            BRvNiLc1aE = null;
            DKrNUjYUDO = null;
            eMwNpgoZe0 = null;
            //Combox update option when bind, combox data originized here.
            headItems = new List<String>() { "INITIAL", "Range_5" };
            YUVN2Qs4S2 = new List<string>() { "Grab", "Tip", "Hand" };
            channelItems = new List<String>() { "INITIAL", "Range_5", "Range_20" };
            jogStepList = new List<string>() { "Big", "Small", "INITIAL", "Small2", "Edit" };
            tipTestTypeList = new List<string>() { "Only Teaching", "Only Test", "Only Heat", "Heat + Temperature", "All Test", "Auto Heat" };
            tO3N5eoUiD = new List<DriverTest.UIView.Common.PositionCoord>();
            // This holds only the folder path until UserControl_Loaded overwrites it with the full
            // path of the model's XML file.
            NruNLxghap = Path.Combine((string)AppDomain.CurrentDomain.BaseDirectory, "MotorStepDataFile");
            k2xN9aosup = false;
            isAutoCalibrating = false;
            m_AxisX = 0;
            m_AxisY1 = 0;
            m_AxisZ1 = 0;
            m_AxisS1 = 0;
            m_AxisY2 = 0;
            m_AxisZ2 = 0;
            m_AxisS2 = 0;
            m_AxisGrab = 0;
            m_AxisGrabUD = 0;
            m_AxisGrabFB = 0;
            m_AxisGrabRotate = 0;
            m_AxisIsMoveX = false;
            m_AxisIsMoveY1 = false;
            m_AxisIsMoveZ1 = false;
            m_AxisIsMoveS1 = false;
            m_AxisIsMoveY2 = false;
            m_AxisIsMoveZ2 = false;
            m_AxisIsMoveS2 = false;
            m_AxisIsMoveGrab = false;
            m_AxisIsMoveGrabUD = false;
            m_AxisIsMoveGrabFB = false;
            m_AxisIsMoveGrabRotate = false;
            // Channels are 1-based; UserControl_Loaded recomputes this as the channel combo box
            // index plus one.
            selectedChannel = 1;
            viiNkyTptw = false;
            m_IsMountTip = false;
            InitializeComponent();
            Dispatcher.ShutdownStarted += Dispatcher_ShutdownStarted;
        }

        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // With ModelType X, the path becomes BaseDirectory\MotorStepDataFile\X.xml. This needs
            // MethodAction.Instance.CfgInfo to be set before the control loads.
            NruNLxghap = Path.Combine((string)AppDomain.CurrentDomain.BaseDirectory, "MotorStepDataFile\\" + MethodAction.Instance.CfgInfo.ModelType.ToString() + ".xml");
            InitCoords();
            tbGlobalSpeed.Text = DriverLib.Engine.MethodAction.Instance.CURVE_FAST_SPEED.ToString();
            // Each plate index becomes two uppercase hex digits with an h suffix, so 10 gives
            // "0Ah". Indices 1, 2, 4 and 5 are bracketed, as in "[01h]". An empty LabWareData adds
            // nothing.
            for (int i = 1; i <= (int)MethodAction.Instance.LabWareData.Count; i++)
            {
                var plateValue = string.Format("{0:X2}h", i);
                if (i == 1 || i == 2 || i == 4 || i == 5)
                    plateValue = string.Format("[{0:X2}h]", i);
                plateCollection.Add(plateValue);
            }
            listviewPlate.ItemsSource = plateCollection;

            // A missing key leaves the field null, as set in the constructor, and the as cast also
            // yields null if the entry has another type.
            if (DriverLibrary.Singleton<ComponentsManager>.Instance.ComponentDic.ContainsKey("AXES"))
                BRvNiLc1aE = DriverLibrary.Singleton<ComponentsManager>.Instance.ComponentDic["AXES"] as AxesComp;
            if (DriverLibrary.Singleton<ComponentsManager>.Instance.ComponentDic.ContainsKey("TIPS"))
                DKrNUjYUDO = DriverLibrary.Singleton<ComponentsManager>.Instance.ComponentDic["TIPS"] as TipsComp;
            if (DriverLibrary.Singleton<ComponentsManager>.Instance.ComponentDic.ContainsKey("GRIPPERS"))
                eMwNpgoZe0 = DriverLibrary.Singleton<ComponentsManager>.Instance.ComponentDic["GRIPPERS"] as GrippersComp;

            tbTeachLabwareName.Text = MethodAction.Instance.SearchLanguageResource("HamiltonTrough");
            List<ListViewItem> plateLists = this.GetChildObjects<ListViewItem>(listviewPlate, typeof(ListViewItem));
            headItems = new List<String>() { "INITIAL" };
            YUVN2Qs4S2 = new List<string>() { "Grab/Tip", "Hand" };
            plateLists.ForEach(i => i.IsSelected = false);
            head.ItemsSource = headItems;
            if (headItems.Count > 0)
                head.SelectedIndex = 0;
            idArmComboBox.ItemsSource = YUVN2Qs4S2;
            if (YUVN2Qs4S2.Count > 0)
                idArmComboBox.SelectedIndex = 0;
            channel.ItemsSource = channelItems;
            if (channelItems.Count > 0)
                channel.SelectedIndex = 0;
            // With the first channel selected, this gives 0 + 1 = 1.
            selectedChannel = channel.SelectedIndex + 1;

            channel.IsEnabled = false;
            idBtnGrabCWRotate.IsEnabled = false;
            idBtnGrabCCWRotate.IsEnabled = false;
            idBtnTestGrabRotateHome.IsEnabled = false;
            idBtnTestGrabRotateMove.IsEnabled = false;
            JogMoveStep.IsEnabled = false;
            TipTestType.IsEnabled = false;

            JogMoveStep.ItemsSource = jogStepList;
            // Index 1 selects "Small", and the index of -1 below leaves the test type unselected.
            JogMoveStep.SelectedIndex = 1;
            TipTestType.ItemsSource = tipTestTypeList;
            TipTestType.SelectedIndex = -1;

            // LongRunning asks the scheduler for a dedicated thread instead of a pool thread for
            // AxisStatusLoop.
            Task.Factory.StartNew(AxisStatusLoop, TaskCreationOptions.LongRunning);
            // Removing the handler before adding it keeps a single subscription if Loaded fires
            // again.
            MethodAction.Instance.SignalChanged -= EquipSetBus_SignalChanged;
            MethodAction.Instance.SignalChanged += EquipSetBus_SignalChanged;
        }

        /// <summary>
        /// Search is depth-first in pre-order. A child matches only when its runtime type equals
        /// typename exactly, so subclasses of typename are skipped even though they are T. A leaf
        /// returns an empty list.
        /// </summary>
        public List<T> GetChildObjects<T>(DependencyObject obj, Type typename) where T : FrameworkElement
        {

            DependencyObject child = null;
            List<T> childList = new List<T>();

            for (int i = 0; i <= VisualTreeHelper.GetChildrenCount(obj) - 1; i++)
            {
                child = VisualTreeHelper.GetChild(obj, i);

                if (child is T && ((T)child).GetType() == typename)
                {
                    childList.Add((T)child);
                }
                // The search recurses into every child, including matched ones, so nested matches
                // are also returned after their parent.
                childList.AddRange(GetChildObjects<T>(child, typename));

            }
            return childList;
        }
    }
}
