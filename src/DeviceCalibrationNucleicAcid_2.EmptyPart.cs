using System.Windows.Controls;

namespace DriverTest.UIView
{

    /// <summary>
    /// 核酸
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
    }
}
