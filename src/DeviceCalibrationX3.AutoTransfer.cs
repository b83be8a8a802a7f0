/*
 * Runs an automatic transfer when the button is clicked. It refuses to start while another
 * transfer is running and requires all five destination boxes to hold numbers. It then asks the
 * operator to confirm and gets the axis set for the selected head. Finally it runs the task off
 * the UI thread and reports the result. All settings are carried by one TaskConfig, whose
 * Succeeded flag is read once Execute finishes.
 */
using DriverLibrary;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX3.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX3 : UserControl
    {

        private async void ASAutoTechTransfer_Click()
        {
            var config = new TaskConfig() { Owner = this };

            // isBusy is set only around the awaited task below, so a second click during a running
            // transfer stops here.
            if (isBusy == true)
            {
                MessageBox.Show("已被安全联锁禁用！");
                return;
            }

            config.Succeeded = false;
            config.GripperDest = 0.0f;
            config.XDest = 0.0f;
            config.ZDest = 0.0f;
            config.YDest = 0.0f;
            config.RDest = 0.0f;

            // Empty fields are checked in X, Y, Z, R, gripper order, and only the first empty one
            // is reported.
            if (string.IsNullOrEmpty(tbXDestPos.Text))
            {
                MessageBox.Show("[X方向]数据为空");
                return;
            }
            if (string.IsNullOrEmpty(tbGrabYDestPos.Text))
            {
                MessageBox.Show("[Y方向]数据为空");
                return;
            }
            if (string.IsNullOrEmpty(tbGrabZDestPos.Text))
            {
                MessageBox.Show("[Z方向]数据为空");
                return;
            }
            if (string.IsNullOrEmpty(tbGrabRDestPos.Text))
            {
                MessageBox.Show("[R方向]数据为空");
                return;
            }

            if (string.IsNullOrEmpty(tbGrabDestPos.Text))
            {
                MessageBox.Show("[夹爪]数据为空");
                return;
            }

            // TryParse writes straight into the config fields, and non-numeric text in any
            // field stops the transfer.
            if (!float.TryParse(tbGrabDestPos.Text, out config.GripperDest) ||
                !float.TryParse(tbXDestPos.Text, out config.XDest) ||
                !float.TryParse(tbGrabYDestPos.Text, out config.YDest) ||
                !float.TryParse(tbGrabZDestPos.Text, out config.ZDest) ||
                !float.TryParse(tbGrabRDestPos.Text, out config.RDest))
            {
                MessageBox.Show("数据格式错误");
                return;
            }

            var ret = MessageBox.Show("此过程会卸载治具安装夹具，请确认一侧已经松开治具且另一侧未被拆下，取机距离和校正距离均不设为0。",
                "请确认！", MessageBoxButton.OKCancel);
            if (ret == MessageBoxResult.Cancel)
                return;

            // The head list index is shifted by one, so index 0 requests axis set 1.
            config.Axes = (AxisSet)e7ZRJCK0qg.GetAxisSet(head.SelectedIndex + 1);
            if (config.Axes == null)
            {
                MessageBox.Show("轴组获取失败");
                return;
            }

            // An indeterminate check box (null) counts as unchecked.
            config.IsLoosenFirst = chkIsLoosenFirst.IsChecked ?? false;

            isBusy = true;
            // Execute runs on a worker thread so the window stays responsive. After the await, the
            // handler resumes on the UI thread to clear isBusy and show the outcome.
            await Task.Factory.StartNew(config.Execute);
            isBusy = false;

            MessageBox.Show("自动传送结束：" + (config.Succeeded ? "成功" : "失败"));
        }
    }
}
