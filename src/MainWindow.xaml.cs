using DataRWDalDrive.Model;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class MainWindow : Window
    {
        private UserControl content;

        public MainWindow()
        {
            InitializeComponent();
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Device numbers that share the common calibration view.
            List<string> sns = new List<string>() { "DC", "RL", "SC", "PCR", "EN" };
            SoftwareInformation info = (SoftwareInformation)DBAccessor.GetAvailableSoftwareInformation();
            informationInstance = info;
            bool res = sns.Contains(info.software_device_number);
            if (res)
            {
                content = new DeviceCalibration();
            }
            else
            {
                // Any other number must match a class named DeviceCalibration plus that number in
                // this assembly; if none exists, content is null and the window stays empty.
                content = Assembly.Load("DriverTest.UI.Translation.QUARINIX").CreateInstance("DriverTest.UIView.DeviceCalibration" + info.software_device_number) as UserControl;
            }
            MainContent.Content = content;
            // A screen's Close button raises its closeEvent: close this window.
            content?.GetType().GetEvent("closeEvent")?.AddEventHandler(content, new EventHandler((s, a) => Close()));
            
        }

        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Detaches the device view so it is dropped along with the window.
            MainContent.Content = null;
        }

        /// <summary>The device's software information, as read when the window loaded.</summary>
        public SoftwareInformation informationInstance { get; private set; }

        /// <summary>
        /// The engine that moves the transport gripper, called by the device screens.
        /// </summary>
        public static DriverLib.Engine.MethodAction motion_transport = DriverLib.Engine.MethodAction.Instance;
    }
}
