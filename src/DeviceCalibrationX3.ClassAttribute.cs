using DataRWDalDrive;
using DriverLibrary;
using DriverManager;
using MahApps.Metro.Controls;
using Newtonsoft.Json;
using PropertyChanged;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    [AddINotifyPropertyChangedInterface]
    /// <summary>
    /// DeviceCalibrationX3.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX3 : UserControl
    {
    }
}
