/*
 * Runs a calibration from a button click: checks that four coordinate boxes hold numbers, resolves
 * an axis set from the selected head, asks for confirmation, then runs CalcMOPBar on a worker
 * thread while a running flag blocks repeat clicks, and reports which kind of result it returned.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>    /// DeviceCalibrationX3.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX3 : UserControl
    {
        private async void butMOPBarCalc_Click(object sender, RoutedEventArgs e)
        {
            // A click that arrives while a calibration is still running returns here without
            // starting a second one.
            if (this.isMopBarCalcRunning)
            {
                MessageBox.Show("请先加载参数");
                return;
            }

            bool isZHeight = false;
            float x = 0f;
            float y = 0f;
            float z = 0f;
            float d = 0f;

            if (String.IsNullOrEmpty(this.tbXDestPos.Text))
            {
                MessageBox.Show("X坐标未输入");
                return;
            }

            if (String.IsNullOrEmpty(this.tbYDestPos.Text))
            {
                MessageBox.Show("Y坐标未输入");
                return;
            }

            if (String.IsNullOrEmpty(this.tbZDestPos.Text))
            {
                MessageBox.Show("Z坐标未输入");
                return;
            }

            if (String.IsNullOrEmpty(this.tbDDestPos.Text))
            {
                MessageBox.Show("D坐标未输入");
                return;
            }

            // Text that is not a number stops here before calibration starts.
            if (!float.TryParse(this.tbXDestPos.Text, out x) ||
                !float.TryParse(this.tbYDestPos.Text, out y) ||
                !float.TryParse(this.tbZDestPos.Text, out z) ||
                !float.TryParse(this.tbDDestPos.Text, out d))
            {
                MessageBox.Show("坐标输入无效");
                return;
            }

            // The head list index is zero-based but the axis set number passed here is one higher,
            // so the first head asks for axis set 1.
            var driver = (DriverLibrary.AxisSet)this.e7ZRJCK0qg.GetAxisSet(this.head.SelectedIndex + 1);

            if (driver == null)
            {
                MessageBox.Show("未找到轴组");
                return;
            }

            if (this.channel.SelectedIndex < 0)
            {
                MessageBox.Show("未选择通道");
                return;
            }

            var mr = MessageBox.Show("确定开始标定?", "提示", MessageBoxButton.OKCancel);

            if (mr == MessageBoxResult.Cancel)
            {
                return;
            }

            // The index is read here on the UI thread, because the worker lambda must not touch
            // WPF controls.
            int channelIndex = this.channel.SelectedIndex;

            this.isMopBarCalcRunning = true;

            // The worker thread keeps the window responsive, and the await resumes on the UI
            // thread, so the flag reset and message below run there.
            await Task.Factory.StartNew(() =>
            {
                isZHeight = this.CalcMOPBar(driver, channelIndex, x, y, z, d);
            });

            this.isMopBarCalcRunning = false;

            MessageBox.Show("开始标定" + (isZHeight ? "Z高度" : "片面水平度"));
        }

    }
}
