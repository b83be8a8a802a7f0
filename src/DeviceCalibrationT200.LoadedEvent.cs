/*
 * Runs when the calibration control loads. It builds the calibration file path from the software
 * settings, calls InitializationCoord and shows the global speed. It then fills the plate list and
 * the head, arm, channel, jog-step and tip-angle selectors, and looks up the axis, tip and gripper
 * components by keys that begin with the device IP. Finally it starts TimerSubscribe on a
 * background task and hooks AspirationTest to incoming signals. GetChildObjects searches the
 * visual tree recursively for elements of one exact type.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverManager.DriverLibrary;
using DriverTest.UIView.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DataRWDalDrive.Model;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibration.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT200 : UserControl
    {
        private void DeviceCalibration_Loaded(object sender, RoutedEventArgs o)
        {
            var robotConfig = JsonHelper.JsonConvertToEntity<SoftwareInformation>();
            // A model "X1" with version "V2" gives Calibration_X1_V2.json in the application
            // folder. An empty or null version drops the suffix, giving Calibration_X1.json.
            positionFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                string.Concat("Calibration_", robotConfig.DeviceModel,
                    string.IsNullOrEmpty(robotConfig.Version) ? string.Empty : string.Concat("_", robotConfig.Version),
                    ".json"));

            InitializationCoord();

            tbGlobalSpeed.Text = MethodAction.Instance.GlobalSpeedGet().ToString();

            // Plate numbers start at 1. With PlateNum 18 the list is Plate1 to Plate15, Reserved,
            // Reserved, Waste. Because the Reserved check comes first, a PlateNum of 16 or 17 ends
            // the list with Reserved rather than Waste.
            for (int i = 1; i <= MethodAction.Instance.PlateNum; i++)
            {
                string plateName = $"Plate{i}";
                if (i == 16 || i == 17)
                {
                    plateName = "Reserved";
                }
                else if (i == MethodAction.Instance.PlateNum)
                {
                    plateName = "Waste";
                }
                plateCollection.Add(plateName);
            }
            listviewPlate.ItemsSource = plateCollection;

            // Each lookup is guarded by ContainsKey, so a missing key leaves the field unchanged.
            // The as-cast stores null when the entry has a different type.
            if (ComponentsManager.Instance.ComponentDic.ContainsKey(DeviceIpComponetFactoryAssemly.DeviceIp + $"AXNS"))
            {
                JQE4tDlXet = ComponentsManager.Instance.ComponentDic[DeviceIpComponetFactoryAssemly.DeviceIp + $"AXNS"] as AxesComp;
            }
            if (ComponentsManager.Instance.ComponentDic.ContainsKey(DeviceIpComponetFactoryAssemly.DeviceIp + $"Tips"))
            {
                blo4WA2jpp = ComponentsManager.Instance.ComponentDic[DeviceIpComponetFactoryAssemly.DeviceIp + $"Tips"] as TipsComp;
            }
            if (ComponentsManager.Instance.ComponentDic.ContainsKey(DeviceIpComponetFactoryAssemly.DeviceIp + $"Grippers_1"))
            {
                xpI4xAduvj = ComponentsManager.Instance.ComponentDic[DeviceIpComponetFactoryAssemly.DeviceIp + $"Grippers_1"] as GrippersComp;
            }

            var lstTextBox = GetChildObjects<ListViewItem>(listviewPlate, typeof(ListViewItem));

            headItems = new List<string>() { "0" };
            armItems = new List<string>() { "Arm 0", "Arm 1" };

            lstTextBox?.ForEach(t =>
            {

            });

            head.ItemsSource = (headItems);
            if (headItems.Count > 0)
            {
                head.SelectedIndex = 0;
            }
            idArmComboBox.ItemsSource = (armItems);
            if (armItems.Count > 0)
            {
                idArmComboBox.SelectedIndex = 0;
            }
            channel.ItemsSource = (channelItems);
            if (channelItems.Count > 0)
            {
                channel.SelectedIndex = 0;
            }
            // Channels are numbered from 1, so index 0 gives channel 1. An empty channel list
            // leaves SelectedIndex at -1, which gives 0.
            selectedChannel = channel.SelectedIndex + 1;

            channel.IsEnabled = false;
            idBtnGrabCWRotate.IsEnabled = false;
            idBtnGrabCCWRotate.IsEnabled = false;
            idBtnTestGrabRotateHome.IsEnabled = false;
            idBtnTestGrabRotateMove.IsEnabled = false;
            JogMoveStep.IsEnabled = false;
            TipTestType.IsEnabled = false;

            JogMoveStep.ItemsSource = (jogStepNames);
            JogMoveStep.SelectedIndex = 1;
            TipTestType.ItemsSource = (tipTestAngles);
            // An index of -1 leaves no tip angle selected.
            TipTestType.SelectedIndex = -1;

            // The distance-measure page lists the deck's materials by name; its first entry names
            // the tool of a measurement.
            物料_列表.ItemsSource = DeckConfig.DeviceLigntTubeBox.Keys.Select(material => new ListBoxItem { Name = material, Content = material }).ToList();

            // LongRunning asks the scheduler for a dedicated thread, so TimerSubscribe runs
            // without blocking the UI thread.
            Task.Factory.StartNew(new Action(TimerSubscribe), TaskCreationOptions.LongRunning);

            // Removing the handler before adding it keeps a repeated Loaded event from subscribing
            // AspirationTest twice.
            MethodAction.Instance.SignalReceived -= AspirationTest;
            MethodAction.Instance.SignalReceived += AspirationTest;
        }

        public List<T> GetChildObjects<T>(DependencyObject obj, Type typename) where T : FrameworkElement
        {
            DependencyObject child = null;
            List<T> childList = new List<T>();

            // The loop runs over indices 0 to count minus 1. A leaf element has no children, so it
            // returns an empty list.
            for (int i = 0; i <= VisualTreeHelper.GetChildrenCount(obj) - 1; i++)
            {
                child = VisualTreeHelper.GetChild(obj, i);

                // The exact-type comparison skips subclasses of T that are not typename.
                if (child is T && ((T)child).GetType() == typename)
                {
                    childList.Add((T)child);
                }
                // The search recurses into every child, including matched ones, so the results
                // come in depth-first pre-order.
                childList.AddRange(GetChildObjects<T>(child, typename));
            }
            return childList;
        }
    }
}
