/*
 * Event handlers for a WPF calibration control: most of them await empty background tasks through
 * ThreadHX.RunOnTask. Button_Click_6 only shows an informational dialog. ToggleSwitch_Click_5
 * waits off the UI thread for a sequence to finish and then reports the outcome in a dialog.
 */
using System.Windows;
using System.Windows.Controls;
using CommonHelper_HX;


namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX3.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX3 : UserControl
    {
        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            await ThreadHX.RunOnTask(() => { 
             
            });
        }

        private void Button_Click_6(object sender, RoutedEventArgs e)
        {
            // The dialog points the user to the settings screen for the global axis parameters,
            // and the handler then returns without reading anything itself.
            MessageBox_HX.ShowDialog("站位经过计算需要使用全局的电轴参数，请去设置界面设置电轴工作和回零完成后点击此按钮读取参数", "提示信息", EMessageBoxButton_HX.OK);
            return;
        }

        private async void Button_Click_5(object sender, RoutedEventArgs e)
        {
            await ThreadHX.RunOnTask(() => {

            });
        }

        private async void ToggleSwitch_Click_5(object sender, RoutedEventArgs e)
        {
            // Runs on a background task, which waits until WaitHelp returns, bounded by the
            // limit of 60, for the dispensing sequence to end on e12RXTCCE3.
            bool b1 = false;
            await ThreadHX.RunOnTask(() => {
                // b1 is assigned inside the task and only read after the await, so the dialog sees
                // the final result.
                b1 = WaitHelp(e12RXTCCE3, "加药序列结束", 60);
            });
            // True reports the gimbal back at its last position; false asks for a manual check.
            MessageBox_HX.ShowDialog("万向节回到" + (b1 ? "上次位置" : "失败，需要手动检查"));
        }

        private async void ToggleSwitch_Click_9(object sender, RoutedEventArgs e)
        {
            await ThreadHX.RunOnTask(() => {

            });
        }

        private async void Button_Click_13(object sender, RoutedEventArgs e)
        {
            await ThreadHX.RunOnTask(() => {
                
            });
        }
    }
}
