using PropertyChanged;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Controls.WpfPropertyGrid;
using DriverLib.Engine;
using DriverLibrary;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using DriverLib.Engine;
using DriverLibrary;
using DriverDataType;
using System.Xml.XPath;
using System.Windows.Controls.WpfPropertyGrid;
using DriverDataType.DlgIF;
using System.Windows.Threading;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationX5 : UserControl
    {
    }


    
}
