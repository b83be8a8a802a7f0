using DriverLibrary;
using DriverLibrary.DriverInstance;
using DriverManager;
using DriverTest.UIView.Common;
using MahApps.Metro.Controls.Dialogs;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using PropertyChanged;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationElisa.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationElisa : UserControl
    {
    }
}
