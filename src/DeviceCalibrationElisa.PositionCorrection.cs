/*
 * Validates the four target positions X, Y, Z and D, the selected head and the selected channel,
 * and asks the user to confirm. It then runs the position correction for the chosen axis set on a
 * background task and reports success or failure. A busy flag blocks a second run while one is in
 * progress.
 */
using DriverManager;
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
        /// 执行动作
        /// </summary>
        private async void DoAct(object sender, RoutedEventArgs e)
        {
			// The busy flag is set only just before the background run, so a click during
			// validation or the confirmation dialog is still accepted.
			if (this.flag)
			{
				MessageBox.Show("正在执行，请稍候");
                return;
			}
			bool result = false;
			float x = 0f;
			float y = 0f;
			float z = 0f;
			float d = 0f;
			if (string.IsNullOrEmpty(this.tbXDestPos.Text))
			{
				MessageBox.Show("请输入位置X");
                return;
			}
			if (string.IsNullOrEmpty(this.tbYDestPos.Text))
			{
				MessageBox.Show("请输入位置Y");
				return;
			}
			if (string.IsNullOrEmpty(this.tbZDestPos.Text))
			{
				MessageBox.Show("请输入位置Z");
				return;
			}
			if (string.IsNullOrEmpty(this.tbDDestPos.Text))
			{
				MessageBox.Show("请输入位置D");
				return;
			}
			// A non-numeric entry is rejected before calibration starts.
			if (!float.TryParse(this.tbXDestPos.Text, out x)
				|| !float.TryParse(this.tbYDestPos.Text, out y)
				|| !float.TryParse(this.tbZDestPos.Text, out z)
				|| !float.TryParse(this.tbDDestPos.Text, out d))
			{
				MessageBox.Show("请输入有效的位置数值");
				return;
			}
			// The head list index is zero-based but the axis set numbers start at one: the first
			// head, index 0, asks for axis set 1.
			DriverLibrary.AxisSet axisSet = (DriverLibrary.AxisSet)this.nqvvPl6rFe.GetAxisSet(this.head.SelectedIndex + 1);
			if (axisSet == null)
			{
				MessageBox.Show("轴未连接，请连接后操作");
				return;
			}
			if (this.channel.SelectedIndex < 0)
			{
				MessageBox.Show("请选择通道");
				return;
			}
			if (MessageBox.Show("即将执行校准，请确认设备状态。是否继续？", "是否继续", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
			{
				return;
			}
			// The channel index is read here on the UI thread because WPF controls cannot be read
			// from the background task.
			int channelIndex = this.channel.SelectedIndex;
			this.flag = true;
			await Task.Factory.StartNew(delegate ()
			{
				result = this.acceptPositonscorrectiveValue(axisSet, channelIndex, x, y, z, d);
			});
			this.flag = false;
			// The delegate writes result, and it is read only after the await completes.
			MessageBox.Show("校准结果：" + (result ? "成功" : "失败"));
		}
	}
}
