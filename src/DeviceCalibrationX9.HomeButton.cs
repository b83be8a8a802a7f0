/*
 * Runs the home method through ExecMeth with a new, default HomeMParam when the home button is
 * clicked, and keeps the result cast to HxResult in a local.
 */
using DriverLib.Engine;
using DriverLibrary;
using PropertyChanged;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX9.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX9 : UserControl
    {
        private void btnCalibHome_Click(object sender, RoutedEventArgs e)
        {
             HomeMParam hp = new HomeMParam();
             HxResult ret = (HxResult)ExecMeth(MethodAction.Instance.Home, hp);

        }
    }
}
