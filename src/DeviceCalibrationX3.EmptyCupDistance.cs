/*
 * Measures the empty-cup distance when the button is clicked: the device call runs on a background
 * task, then an empty, timed-out or failed result is reported in a modal dialog, and any other
 * result shows nothing.
 */
namespace DriverTest.UIView
{
    using System.Windows;
    using System.Windows.Controls;
    /// <summary>
    /// 自动校准界面1
    /// </summary>
    public partial class DeviceCalibrationX3 : UserControl
    {
        private async void bu_KBC_Click(object sender, RoutedEventArgs e)
        {
            DriverLib.Engine.HxResult resultClose = new DriverLib.Engine.HxResult();
            // Awaiting keeps the UI thread free and ensures the lambda has assigned resultClose
            // before it is checked below.
            await System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                resultClose = DriverLib.Engine.MethodAction.Instance.DistanceMeasure(null);
            });

            if (resultClose.Result == DriverLib.Engine.ResultType.Empty)
            {
                MessageBox_HX.ShowDialog("空杯地址为空", "", EMessageBoxButton_HX.OK);
                return;
            }
            if (resultClose.Result == DriverLib.Engine.ResultType.Timeout)
            {
                MessageBox_HX.ShowDialog("空杯地址返回错误", "", EMessageBoxButton_HX.OK);
                return;
            }
            if (resultClose.Result == DriverLib.Engine.ResultType.Error)
            {
                // Only the error case appends the device's AlarmInfo to the message.
                MessageBox_HX.ShowDialog("空杯地址返回错误:" + resultClose.AlarmInfo, "", EMessageBoxButton_HX.OK);
                return;
            }
        }
    }
}
