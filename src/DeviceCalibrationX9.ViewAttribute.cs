using DriverLib.Po;
using DriverLibrary;
using PropertyChanged;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// XG-X9標定視圖
    /// </summary>
    [AddINotifyPropertyChangedInterface]
	public partial class DeviceCalibrationX9 : UserControl
	{
	}
}
