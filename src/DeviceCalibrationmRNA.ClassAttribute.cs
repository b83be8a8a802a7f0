using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using ArmControl;
using DataRWDalDrive;
using ControlzEx.Standard;
using DriverLib;
using DriverLib.Tool;
using Microsoft.Win32;
using PropertyChanged;
using Axis = DriverLibrary.HXAxis;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationmRNA.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class DeviceCalibrationmRNA : UserControl
    {
    }
}
