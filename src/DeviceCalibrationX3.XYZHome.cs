/*
 * Homes the X, Y and Z axes of the head picked in the head list when its button is clicked. The
 * blocking device call runs on a background task while the button stays disabled. Its result is
 * then turned into a localized dialog.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverTest.Lib;
using DriverLib.Engine;
using UserControl = System.Windows.Controls.UserControl;

namespace DriverTest.UIView
{
    /// <summary>
    /// Interaction logic for DeviceCalibrationX3.xaml
    /// </summary>
    public partial class DeviceCalibrationX3 : UserControl
    {
        private async void idBtnXYZHome_Click(object sender, RoutedEventArgs e)
        {
            // SelectedIndex is -1 when no head is picked, so the device is never called without a
            // head.
            if (head.SelectedIndex < 0)
            {
                MessageBox.Show(Lang_HX.GetString("2834_Please_select_the_execution_head.") /* 请选择执行头 */);
                return;
            }

            // Turned off until the result is handled, so a second click cannot start another
            // homing.
            idBtnXYZHome.IsEnabled = false;
            // Heads are numbered from 1 but list indices from 0, so index 0 sends head 1.
            int headNo = head.SelectedIndex + 1;
            var item = new HxResult();
            await Task.Factory.StartNew(() =>
            {
                item = DriverManager.DriverManager.GetDevice_HX().armPart.XYZHome(headNo);
                if (item.Result != ResultType.OK) return;
            });

            // An OK result, or any result not checked below, shows no dialog.
            if (item.Result == ResultType.ERROR)
            {
                MessageBox_HX.ShowDialog(Lang_HX.GetString("2820_An_error_occurred_while_going_home") /* 执行回XYZ零点出错 */, Lang_HX.GetString("2738_Reminder") /* 提示 */, EMessageBoxButton_HX.OK);
            }
            else if (item.Result == ResultType.PARAMERROR)
            {
                MessageBox_HX.ShowDialog(Lang_HX.GetString("2834_Please_select_the_execution_head.") /* 请选择执行头 */, Lang_HX.GetString("2738_Reminder") /* 提示 */, EMessageBoxButton_HX.OK);
            }
            else if (item.Result == ResultType.ALARM)
            {
                // The device's alarm text follows the localized failure message.
                MessageBox_HX.ShowDialog(Lang_HX.GetString("2858_XYZ_Home_go_home_failure_") + item.AlarmInfo /* XYZ返回零点失败！ */, Lang_HX.GetString("2738_Reminder") /* 提示 */, EMessageBoxButton_HX.OK);
            }

            // Only reached once the awaited call has returned and its dialog has been closed.
            idBtnXYZHome.IsEnabled = true;
        }

        private async void idBtnReserved_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
