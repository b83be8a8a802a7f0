/*
 * Sets up a device calibration window. The constructor fills default lists and zeroed axis state,
 * builds the view and calls OfflineLoad. openWindow then fills the view from MethodAction.Instance
 * and ComponentsManager: it names plates, looks up axis, tip and gripper components, trims the
 * head and arm lists by the JudgeCPU result, binds the combo boxes, starts IntervalTimeUpdate and
 * subscribes to SignalChanged. GetChildObjects is a recursive visual-tree search run over the
 * plate list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DriverLib.Engine;
using DriverManager;
using DriverManager.DriverLibrary;
using DriverTest.UIView.Common;
using MahApps.Metro.Controls;
using PropertyChanged;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationSH
    {

        /// <summary>
        /// openWindow falls back on these defaults: two heads and three arms unless JudgeCPU
        /// returns 2, and channels "1" to "3" when no tips component is found. The component fields
        /// start null and are set only when their key exists.
        /// </summary>
        public DeviceCalibrationSH()
        {
            plateCollection = new ObservableCollection<string>();
            aoGpYJuEsY = null;
            OqcpK8h2XZ = null;
            qWip3wMEKt = null;
            headNames = new List<string>() { "Head1", "Head2" };
            gUFp7t409U = new List<string> { "1", "2", "3" };
            JcapaFwN2p = new List<string>() { "1", "2", "3" };
            jogSteps = new List<string>() { "1", "2", "3", "4", "5" };
            tipTestTypes = new List<string>() { "101", "102", "103", "104", "105", "106" };
            positionCoords = new List<PositionCoord>();
            // This is only a starting path. openWindow replaces it with a model-specific file name
            // before it calls LoadDefaultData.
            Cbep0awCY9 = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceCalibration.cfg");
            IsStop = false;
            G5Qq1fVk5L = false;
            AxisPosX = 0.00f;
            AxisPosY1 = 0.00f;
            AxisPosZ1 = 0.00f;
            AxisPosS1 = 0.00f;
            AxisPosY2 = 0.00f;
            AxisPosZ2 = 0.00f;
            AxisPosS2 = 0.00f;
            AxisPosGrab = 0.00f;
            AxisPosGrabUD = 0.00f;
            AxisPosGrabFB = 0.00f;
            AxisPosGrabRotate = 0.00f;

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
            // Channels are 1-based, so 1 matches the first entry of the channel list.
            selectedChannel = 1;
            Tkwq6xNmg0 = false;

            InitializeComponent();
            HxResult HR = DriverLib.Engine.MethodAction.Instance.OfflineLoad();
            // This handler is added once per instance, while openWindow removes and re-adds
            // SignalChanged.
            this.Dispatcher.ShutdownStarted += Dispatcher_ShutdownStarted;
        }
        
        private void openWindow(object e, RoutedEventArgs o)
        {
            List<ListViewItem> VisualCollection;

            // The name is built from ModelType, so a model whose ToString gives "A" yields
            // Model_A.cfg in the application folder.
            Cbep0awCY9 = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Model_" + DriverLib.Engine.MethodAction.Instance.ModelType.ToString() + ".cfg");
            LoadDefaultData();
            tbGlobalSpeed.Text = DriverLib.Engine.MethodAction.Instance.GlobalSpeed.ToString();

            for (int nPlate = 1; nPlate <= DriverLib.Engine.MethodAction.Instance.PlateCount; nPlate++)
            {
                string plateName = string.Format("Plate{0}", nPlate);
                // The checks run in order, so plates 31 and 32 are named Reserved even when they
                // are the last two. With PlateCount 32 no Penultimate or Last appears, while with
                // PlateCount 40 plates 39 and 40 get those names. A high plate gets its name only
                // when no earlier rule matched. A PlateCount below 1 adds no plates.
                if (nPlate == 31 || nPlate == 32)
                {
                    plateName = "Reserved";
                }
                else if (nPlate == DriverLib.Engine.MethodAction.Instance.PlateCount - 1)
                {
                    plateName = "Penultimate";
                }
                else if (nPlate == DriverLib.Engine.MethodAction.Instance.PlateCount)
                {
                    plateName = "Last";
                }
                else if (DriverLib.Engine.MethodAction.Instance.HighPlates.Contains(nPlate))
                {
                    plateName = string.Format("HighPlate{0}", nPlate);
                }
                plateCollection.Add(plateName);
            }
            listviewPlate.ItemsSource = plateCollection;

            //device init
            if (DriverLibrary.Singleton<ComponentsManager>.Instance.ComponentDic.ContainsKey("WELDERIO_LVPCI_AXIS"))
            {
                // The as cast leaves the field null when the entry is not an AxesComp. The same
                // holds for tips and grippers below, so later code must allow for null components.
                aoGpYJuEsY = DriverLibrary.Singleton<ComponentsManager>.Instance.ComponentDic["WELDERIO_LVPCI_AXIS"] as AxesComp;
            }

            if (DriverLibrary.Singleton<ComponentsManager>.Instance.ComponentDic.ContainsKey("WELDERIO_LVPCI_TIPS"))
            {

                OqcpK8h2XZ = DriverLibrary.Singleton<ComponentsManager>.Instance.ComponentDic["WELDERIO_LVPCI_TIPS"] as TipsComp;
            }
            if (DriverLibrary.Singleton<ComponentsManager>.Instance.ComponentDic.ContainsKey("WELDERIO_LVPCI_GRIPPERS"))
            {
                qWip3wMEKt = DriverLibrary.Singleton<ComponentsManager>.Instance.ComponentDic["WELDERIO_LVPCI_GRIPPERS"] as GrippersComp;
            }

            VisualCollection = this.GetChildObjects<ListViewItem>(listviewPlate, typeof(ListViewItem));

            // A result of 2 cuts the choices to one head and arms 1 and 2. Any other value keeps
            // the constructor lists.
            switch (DriverLib.Engine.MethodAction.Instance.JudgeCPU())
            {
                case 2:
                    headNames = new List<string>() { "Head1" };
                    gUFp7t409U = new List<string>() { "1", "2" };
                    break;

                default:
                    break;

            }

            // Channel numbers run from 1 to the tip count, e.g. TipsAll of 8 gives "1" to "8".
            // Without the tips component the constructor default list is kept.
            if (OqcpK8h2XZ != null)
            {
                JcapaFwN2p = Enumerable.Range(1, Convert.ToInt32(OqcpK8h2XZ.TipsAll)).Select(u => u.ToString()).ToList();
            }

            head.ItemsSource = headNames;
            if (headNames.Count > 0)
            {
                head.SelectedIndex = 0;
            }
            idArmComboBox.ItemsSource = gUFp7t409U;
            if (gUFp7t409U.Count > 0)
            {
                idArmComboBox.SelectedIndex = 0;
            }
            channel.ItemsSource = JcapaFwN2p;
            if (JcapaFwN2p.Count > 0)
            {
                channel.SelectedIndex = 0;
            }
            // With an empty channel list SelectedIndex stays -1, which gives 0. For example, a
            // TipsAll of 0 makes Enumerable.Range produce no items.
            selectedChannel = channel.SelectedIndex + 1;

            JogMoveStep.ItemsSource = jogSteps;
            // Index 1 selects the second step, "2". The tip test type starts with no selection.
            JogMoveStep.SelectedIndex = 1;
            TipTestType.ItemsSource = tipTestTypes;
            TipTestType.SelectedIndex = -1;

            // LongRunning hints that IntervalTimeUpdate should get its own thread instead of a
            // pool thread.
            Task.Factory.StartNew(new Action(IntervalTimeUpdate), TaskCreationOptions.LongRunning);

            // Removing the handler first keeps a single subscription if openWindow runs again.
            // Removing a handler that was never added does nothing.
            DriverLib.Engine.MethodAction.Instance.SignalChanged -= Signal_SignalChangedEvent;
            DriverLib.Engine.MethodAction.Instance.SignalChanged += Signal_SignalChangedEvent;
        }

        /// <summary>
        /// Walks the tree depth-first and keeps only elements whose runtime type equals typename
        /// exactly, so subclasses are skipped even though they are T. Matching elements are still
        /// searched, so nested matches follow their parent in the list. An element with no children
        /// yields an empty list.
        /// </summary>
        public List<T> GetChildObjects<T>(DependencyObject obj, Type typename) where T : FrameworkElement
        {
            DependencyObject child = null;
            List<T> childList = new List<T>();

            for (int i = 0; i <= VisualTreeHelper.GetChildrenCount(obj) - 1; i++)
            {
                child = VisualTreeHelper.GetChild(obj, i);

                // The is check comes first, so the cast cannot throw for children that are not T.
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
