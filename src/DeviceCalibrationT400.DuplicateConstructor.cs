/*
 * Supplies the parameterless constructor of the DeviceCalibrationT400 user control, which does
 * nothing but build its XAML-defined visual tree.
 */
using System.Windows;
using System.Windows.Controls;
using WPG = System.Windows.Controls.WpfPropertyGrid;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using MahApps.Metro.Converters;
using DataRWDalDrive;
using DriverManager;
using DriverLibrary;
using PressureSensor.Model;
using OSPressureClient;
using OSPressureDeviceMGR;
using Data = DriverLibrary.Data;
using Application = System.Windows.Application;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using DriverLib.Engine;
using static DriverLibrary.HXMessage;
using PressureSensor.Control;
using PropertyChanged;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationT400.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class DeviceCalibrationT400 : UserControl
    {
        /// <summary>
        /// WPF markup and the designer can only create the control through a public parameterless
        /// constructor.
        /// </summary>
        public DeviceCalibrationT400()
        {
            // Loads the control's XAML and assigns its named elements, so any added code that uses
            // those elements must come after this call.
            InitializeComponent();
        }
    }
}
