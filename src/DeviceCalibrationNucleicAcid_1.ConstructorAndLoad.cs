/*
 * Sets up a calibration panel: the constructor fills default option lists and initialises
 * MethodAction, and the Loaded handler builds the panel from MethodAction.Instance. On load it
 * sets the title, speed and labware text and fills the plate list with one label per position. It
 * then looks up gantry, tip and gripper components by key and runs InitPlateItem on each generated
 * ListViewItem. Finally it binds and disables the combo boxes, starts HardEventInfoWatch on a
 * long-running task and subscribes to SignalChanged.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager.DriverLibrary;
using DriverManager;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DriverTest.UIView.Common;
using PropertyChanged;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationNucleicAcid_1 : UserControl
    {
        public DeviceCalibrationNucleicAcid_1()
        {
            // The option lists are created before InitializeComponent so they are never null. Some
            // are replaced again in UserControl_Loaded.
            plateCollection = new ObservableCollection<string>();
            headItems = new List<string> { "Text1", "Text2" };
            armItems = new List<string> { "Text4", "Text5", "Text6" };
            channelItems = new List<string> { "Text1", "Text2", "Text3" };
            jogStepItems = new List<string> { "Text7", "Text8", "Text1", "Text9", "Text10" };
            tipTestItems = new List<string> { "Text11", "Text12", "Text13", "Text14", "Text15", "Text16" };
            positionList = new List<PositionCoord>();
            // ResourceDictionary's indexer returns null for a missing key, so titleText is then
            // null rather than an exception being thrown.
            titleText = (string)Application.Current.Resources["ResourceKey1"];
            currentChannel = 1;

            InitializeComponent();

            MethodAction.Instance.Init();
            this.Dispatcher.ShutdownStarted += Dispatcher_ShutdownStarted;
        }

        private void UserControl_Loaded(object e, RoutedEventArgs o)
        {
            // Replaces the constructor's title with one chosen by model type, with the key built
            // as "KeyPrefix" + ModelType + "KeySuffix".
            titleText = (string)Application.Current.Resources["KeyPrefix" + MethodAction.Instance.ModelType.ToString() + "KeySuffix"];
            LoadPositionCoords();
            tbGlobalSpeed.Text = MethodAction.Instance.GlobalSpeed.ToString();

            plateCollection.Clear();
            // Positions are numbered from 1 to PositionCount, so a count of 0 leaves the list
            // empty. Positions 4, 5 and 10 share one format, as do 19 and 20, and any position
            // above 21 falls to the default. For example, a count of 22 ends with "Format0 22".
            for (int i = 1; i <= MethodAction.Instance.PositionCount; i++)
            {
                string text;
                switch (i)
                {
                    case 1:
                        text = string.Format("Format1 {0}", i);
                        break;
                    case 2:
                        text = string.Format("Format2 {0}", i);
                        break;
                    case 3:
                        text = string.Format("Format3 {0}", i);
                        break;
                    case 4:
                    case 5:
                    case 10:
                        text = string.Format("Format4 {0}", i);
                        break;
                    case 6:
                        text = string.Format("Format5 {0}", i);
                        break;
                    case 7:
                        text = string.Format("Format6 {0}", i);
                        break;
                    case 8:
                        text = string.Format("Format7 {0}", i);
                        break;
                    case 9:
                        text = string.Format("Format8 {0}", i);
                        break;
                    case 11:
                        text = string.Format("Format9 {0}", i);
                        break;
                    case 12:
                        text = string.Format("Format10 {0}", i);
                        break;
                    case 13:
                        text = string.Format("Format11 {0}", i);
                        break;
                    case 14:
                        text = string.Format("Format12 {0}", i);
                        break;
                    case 15:
                        text = string.Format("Format13 {0}", i);
                        break;
                    case 16:
                        text = string.Format("Format14 {0}", i);
                        break;
                    case 17:
                        text = string.Format("Format15 {0}", i);
                        break;
                    case 18:
                        text = string.Format("Format16 {0}", i);
                        break;
                    case 19:
                    case 20:
                        text = string.Format("Format17 {0}", i);
                        break;
                    case 21:
                        text = string.Format("Format18 {0}", i);
                        break;
                    default:
                        text = string.Format("Format0 {0}", i);
                        break;
                }
                plateCollection.Add(text);
            }
            listviewPlate.ItemsSource = plateCollection;
            // Setting ItemsSource alone does not create the item containers. UpdateLayout forces
            // them to be generated, so the visual-tree search below can find the ListViewItems.
            listviewPlate.UpdateLayout();

            // Each component is read only if its key exists. With a missing key the field keeps
            // its earlier value, and the 'as' cast gives null if the stored object has another
            // type.
            if (DriverLibrary.Singleton<ComponentsManager>.Instance.ComponentDic.ContainsKey("axesGantryComp"))
            {
                axesComp = DriverLibrary.Singleton<ComponentsManager>.Instance.ComponentDic["axesGantryComp"] as DriverManager.AxesComp;
            }
            if (DriverLibrary.Singleton<ComponentsManager>.Instance.ComponentDic.ContainsKey("diTipsComp"))
            {
                tipsComp = DriverLibrary.Singleton<ComponentsManager>.Instance.ComponentDic["diTipsComp"] as DriverManager.TipsComp;
            }
            if (DriverLibrary.Singleton<ComponentsManager>.Instance.ComponentDic.ContainsKey("grippers1"))
            {
                grippersComp = DriverLibrary.Singleton<ComponentsManager>.Instance.ComponentDic["grippers1"] as DriverManager.GrippersComp;
            }

            tbTeachLabwareName.Text = "Text17" + MethodAction.Instance.LabwareName;

            var items = this.GetChildObjects<System.Windows.Controls.ListViewItem>(listviewPlate, typeof(ListViewItem));
            // Narrows the head options to a single entry before they are bound below.
            headItems = new List<string> { "Text1" };
            // Replaces armItems before the binding below, so idArmComboBox shows these two entries
            // instead of the constructor's three.
            eRE57spVm8Replacement();
            items.ForEach(InitPlateItem);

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
            // Channels are 1-based: index 0 gives channel 1. If nothing is selected, SelectedIndex
            // is -1 and currentChannel becomes 0.
            currentChannel = channel.SelectedIndex + 1;

            channel.IsEnabled = false;
            idBtnGrabCWRotate.IsEnabled = false;
            idBtnGrabCCWRotate.IsEnabled = false;
            idBtnTestGrabRotateHome.IsEnabled = false;
            idBtnTestGrabRotateMove.IsEnabled = false;
            JogMoveStep.IsEnabled = false;
            TipTestType.IsEnabled = false;

            JogMoveStep.ItemsSource = jogStepItems;
            // Preselects the second jog step, while TipTestType is left with no selection.
            JogMoveStep.SelectedIndex = 1;
            TipTestType.ItemsSource = tipTestItems;
            TipTestType.SelectedIndex = -1;

            // LongRunning asks the scheduler for a dedicated thread, so HardEventInfoWatch does
            // not take a thread-pool worker.
            Task.Factory.StartNew(new Action(HardEventInfoWatch), TaskCreationOptions.LongRunning);
            // Removing the handler before adding it keeps exactly one subscription if Loaded fires
            // again, for example when the control is re-shown.
            MethodAction.Instance.SignalChanged -= MethodAction_SignalChanged;
            MethodAction.Instance.SignalChanged += MethodAction_SignalChanged;
        }

        private void eRE57spVm8Replacement()
        {
            armItems = new List<string> { "Left or right", "front and back" };
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<T> GetChildObjects<T>(DependencyObject obj, Type typename) where T : FrameworkElement
        {

            // Walks the visual tree depth-first and returns matches in pre-order. The starting
            // object itself is never included. A child is kept only when its runtime type equals
            // typename exactly, so subclasses of T are skipped. Each child is searched recursively
            // whether or not it matched.
            DependencyObject child = null;
            List<T> childList = new List<T>();
            for (int i = 0; i <= VisualTreeHelper.GetChildrenCount(obj) - 1; i++)
            {
                child = VisualTreeHelper.GetChild(obj, i);

                if (child is T && ((T)child).GetType() == typename)
                {
                    childList.Add((T)child);
                }
                childList.AddRange(GetChildObjects<T>(child, typename));

            }
            return childList;
        }
    }
}
