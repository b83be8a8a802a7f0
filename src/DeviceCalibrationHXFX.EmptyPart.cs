using DriverLib.Engine.Enums;
using DriverManager;
using MahApps.Metro.Controls;
using Newtonsoft.Json;
using PropertyChanged;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationHXFX : UserControl
    {
        
    }
}
