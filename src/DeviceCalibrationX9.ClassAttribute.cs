using Newtonsoft.Json;
using PropertyChanged;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DriverLib.Engine;
using DriverLibrary;
using DriverTest.Common.Model;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX9.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class DeviceCalibrationX9 : UserControl
    {
    }
}
