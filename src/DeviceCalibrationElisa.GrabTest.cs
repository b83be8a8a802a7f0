/*
 * Runs one electric-gripper grab test from the calibration view. It checks that five coordinate
 * text boxes hold numbers and asks the user to confirm. It then looks up the axis set for the
 * selected head and runs GripperGrab on a worker task. The isGrabbing field keeps a second click
 * from starting another grab while one is in progress.
 */
using DataRWDalDrive;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationElisa.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationElisa : UserControl
    {
        /// <summary>
        /// The handler is async void, so any exception from the grab is caught here rather than
        /// left to reach the dispatcher.
        /// </summary>
        async void btnTest_Click(object sender, RoutedEventArgs e)
        {
            if (this.isGrabbing)
            {
                MessageBox.Show("正在执行中，请稍候");
                return;
            }

            bool isSuccess = false;
            float grabPos = 0f;
            float xPos = 0f;
            float zPos = 0f;
            float yPos = 0f;
            float rPos = 0f;

            // Fields are checked in the order X, Y, Z, R, then grab position, and only the first
            // empty one is reported.
            if (string.IsNullOrEmpty(tbXDestPos.Text))
            {
                MessageBox.Show("请输入X轴位置");
                return;
            }
            if (string.IsNullOrEmpty(tbGrabYDestPos.Text))
            {
                MessageBox.Show("请输入Y轴位置");
                return;
            }
            if (string.IsNullOrEmpty(tbGrabZDestPos.Text))
            {
                MessageBox.Show("请输入Z轴位置");
                return;
            }
            if (string.IsNullOrEmpty(tbGrabRDestPos.Text))
            {
                MessageBox.Show("请输入R轴位置");
                return;
            }
            if (string.IsNullOrEmpty(tbGrabDestPos.Text))
            {
                MessageBox.Show("请输入抓取位置");
                return;
            }

            // Non-numeric text passes the emptiness checks, so every parse result is checked.
            if (!float.TryParse((tbGrabDestPos.Text), out grabPos)
                || !float.TryParse((tbXDestPos.Text), out xPos)
                || !float.TryParse((tbGrabYDestPos.Text), out yPos)
                || !float.TryParse((tbGrabZDestPos.Text), out zPos)
                || !float.TryParse((tbGrabRDestPos.Text), out rPos))
            {
                MessageBox.Show("请输入有效的数字");
                return;
            }

            if (MessageBox.Show("确定执行抓取？", "提示", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                return;
            }

            // Heads are 1-based in the axes component while the combo box index is 0-based, so index 0
            // selects head 1.
            AxisSet axisSet = this.nqvvPl6rFe.GetAxisSet(this.head.SelectedIndex + 1);
            if (axisSet == null)
            {
                MessageBox.Show("未获取到轴参数");
                return;
            }

            // The checkbox is read here on the UI thread because WPF controls cannot be touched
            // from inside the worker task.
            bool isLoosenFirst = this.chkIsLoosenFirst.IsChecked == true;
            this.isGrabbing = true;
            try
            {
                // StartNew runs the blocking motion call off the UI thread. Awaiting it resumes on
                // the UI thread, so the flag reset and the message box run there.
                await Task.Factory.StartNew(() =>
                {
                    isSuccess = this.GripperGrab(axisSet, xPos, yPos, zPos, rPos, grabPos, isLoosenFirst);
                });
            }
            catch (Exception)
            {
                // An exception thrown inside GripperGrab is rethrown by the await and reported as
                // a failed grab.
                isSuccess = false;
            }
            finally
            {
                // Cleared once the task completes, whether or not GripperGrab threw.
                this.isGrabbing = false;
            }
            // The flag is already cleared at this point, so a new test can start while this result
            // is still on screen.
            MessageBox.Show("电动抓手抓夹" + (isSuccess ? "成功" : "失败"));
        }
    }
}
