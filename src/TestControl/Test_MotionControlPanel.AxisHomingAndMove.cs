/*
 * Handles two panel buttons that home or move the axis the driver manager returns for
 * ESys2DCmd.CYPMAG. Each handler runs the axis call inside a task, awaits it, then turns the
 * returned HxResult into a localized message box. Right, Exception and Alarm each get their own
 * message, and Alarm appends the alarm text. Any other result type shows nothing.
 */
using DriverLib.Engine;
using PropertyChanged;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using XUI;

namespace DriverTest.UIView.TestControl
{
    /// <summary>
    /// Test_MotionControlPanel.xaml 的交互逻辑
    /// </summary>
    public partial class Test_MotionControlPanel : UserControl
    {
        private async void Homing_Click(object sender, RoutedEventArgs e)
        {
            var result = new HxResult();
            // The axis call runs as a separate task so the UI thread is not blocked while it
            // works, and the await resumes on the captured UI context before the dialogs are
            // shown.
            await Task.Factory.StartNew(() =>
            {
                result = DriverManager.DriverManager.Instance.GetAxis(ESys2DCmd.CYPMAG).AxisHoming();
            });
            if (result.Result == ResultType.Right)
            {
                MessageBox_HX.ShowDialog($"{XAML_String.HomingSucess}", $"{XAML_String.Information}", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.Exception)
            {
                MessageBox_HX.ShowDialog($"{XAML_String.HomingException}", $"{XAML_String.Information}", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.Alarm)
            {
                MessageBox_HX.ShowDialog($"{XAML_String.HomingFail}{result.AlarmInfo}", $"{XAML_String.Information}", EMessageBoxButton_HX.OK);
            }
        }

        /// <summary>
        /// Follows the same pattern as homing, but calls AxisMove with no arguments, so no target
        /// position is passed from this handler.
        /// </summary>
        private async void AbsMove_Click(object sender, RoutedEventArgs e)
        {
            var result = new HxResult();
            await Task.Factory.StartNew(() =>
            {
                result = DriverManager.DriverManager.Instance.GetAxis(ESys2DCmd.CYPMAG).AxisMove();
            });
            if (result.Result == ResultType.Right)
            {
                MessageBox_HX.ShowDialog($"{XAML_String.MoveSucess}", $"{XAML_String.Information}", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.Exception)
            {
                MessageBox_HX.ShowDialog($"{XAML_String.MoveException}", $"{XAML_String.Information}", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.Alarm)
            {
                MessageBox_HX.ShowDialog($"{XAML_String.MoveFail}{result.AlarmInfo}", $"{XAML_String.Information}", EMessageBoxButton_HX.OK);
            }
        }
    }
}
