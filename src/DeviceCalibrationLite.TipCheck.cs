/*
 * A button handler runs a check over two ids on a background task, then shows a dialog chosen by
 * whether the reported failure count stayed zero.
 */
using DriverLib.Engine;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationLite : UserControl
    {
        private async void SetmblockingTimeButton_Click(object sender, RoutedEventArgs e)
        {
            int[] ids = new int[] { 1, 3 };
            int failedCount = 0;
            bool state = false;

            // RunCheck fills failedCount and state through the captured locals by ref, and
            // awaiting here keeps the handler from reading them before the task ends.
            await Task.Factory.StartNew(() => RunCheck(ids, ref failedCount, ref state));

            // Only the zero-failure branch builds its message from state.
            if (failedCount == 0)
            {
                MessageBox_HX.ShowDialog(string.Concat("", state ? "" : "", ""), "", EMessageBoxButton_HX.OK);
            }
            else
            {
                MessageBox_HX.ShowDialog("", "", EMessageBoxButton_HX.OK);
            }
        }
    }
}
