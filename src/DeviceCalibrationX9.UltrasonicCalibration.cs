/*
 * Runs a two-stage calibration from a button click: first Ultrasonic2V, then SweepXY with argument
 * 2. Each stage runs on a background task while the main window is disabled, and its result is
 * shown in a message box.
 */
using DataRWDalDrive;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using PropertyChanged;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX9.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX9 : UserControl
    {
        private async void Button18V_Click(object sender, RoutedEventArgs e)
        {
            float detectHeight = 100f;
            int detectSpeed = 50;
            bool liquidDetected = false;
            AxisSet axisSet = (AxisSet)this.axesComp.GetAxisSet(1);
            // The blocking call runs off the UI thread, but enabling and disabling the window must
            // go through Dispatcher.Invoke because WPF controls belong to the UI thread.
            Task t1 = Task.Factory.StartNew(() =>
            {
                this.Dispatcher.Invoke(() =>
                {
                    Application.Current.MainWindow.IsEnabled = false;
                });
                // The result goes into a captured local that is only read after the await below,
                // so it is set by then.
                liquidDetected = Ultrasonic2V();
                this.Dispatcher.Invoke(() =>
                {
                    Application.Current.MainWindow.IsEnabled = true;
                });
            });

            await t1;

            if (liquidDetected)
            {
                MessageBox.Show("液面检测完成.");
            }
            else
            {
                MessageBox.Show("请移除xy轴与液面之间的所有障碍物.");
            }

            int[] channelIds = new int[] { 1, 3 };
            int errorCode = 0;
            bool passed = false;
            Task t2 = Task.Factory.StartNew(() =>
            {
                this.Dispatcher.Invoke(() =>
                {
                    Application.Current.MainWindow.IsEnabled = false;
                });
                errorCode = SweepXY(2, out passed);
                this.Dispatcher.Invoke(() =>
                {
                    Application.Current.MainWindow.IsEnabled = true;
                });
            });

            await t2;

            // A nonzero code shows the exception message whatever passed holds; only code 0
            // reports success or failure from passed.
            if (errorCode == 0)
            {
                MessageBox_HX.ShowDialog("校准" + (passed ? "成功" : "失败") + ".", "提示", EMessageBoxButton_HX.OK);
            }
            else
            {
                MessageBox_HX.ShowDialog("校准异常.", "提示", EMessageBoxButton_HX.OK);
            }
        }
    }
}
