/*
 * Two button handlers drive the selected head's axis group: one moves a channel by four typed
 * per-axis distances, the other homes the XYZD axes. Both get the axis group from
 * dkurBmwqcS.GetAxisSet with the head combo index plus one, so the first head is number 1. Each
 * runs the blocking driver call on a background task and awaits it, so the UI stays responsive.
 * The move handler blocks re-entry with the isMoving field, and the home handler disables its own
 * button until the call returns.
 */
using DriverManager;
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Windows.Interop;
using DriverLib.Engine;
using DriverLibrary;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationT400.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT400 : UserControl
    {
        protected async void OnBtnMove_Click(object sender, RoutedEventArgs e)
        {
            // The UI stays live while the await runs, so a second click lands here and is turned
            // away until isMoving is cleared.
            if (this.isMoving)
            {
                MessageBox.Show("正在移动中，请稍候！");
                return;
            }

            bool moveSucceeded = false;
            float xDistance = 0, yDistance = 0, zDistance = 0, dDistance = 0;

            if (string.IsNullOrEmpty(this.tbXDestPos.Text))
            {
                MessageBox.Show("请输入X移动距离！");
                return;
            }

            if (string.IsNullOrEmpty(this.tbYDestPos.Text))
            {
                MessageBox.Show("请输入Y移动距离！");
                return;
            }

            if (string.IsNullOrEmpty(this.tbZDestPos.Text))
            {
                MessageBox.Show("请输入Z移动距离！");
                return;
            }

            if (string.IsNullOrEmpty(this.tbDDestPos.Text))
            {
                MessageBox.Show("请输入D移动距离！");
                return;
            }

            // The checks short-circuit, so the first unparsable box stops parsing; float.TryParse
            // uses the current culture's decimal separator.
            if (!float.TryParse(this.tbXDestPos.Text, out xDistance)
                || !float.TryParse(this.tbYDestPos.Text, out yDistance)
                || !float.TryParse(this.tbZDestPos.Text, out zDistance)
                || !float.TryParse(this.tbDDestPos.Text, out dDistance))
            {
                MessageBox.Show("移动距离格式错误！");
                return;
            }

            // A head combo index of 0 selects axis set 1.
            AxisSet axisSet = (AxisSet)dkurBmwqcS.GetAxisSet(this.head.SelectedIndex + 1);
            if (axisSet == null)
            {
                MessageBox.Show("获取轴组失败！");
                return;
            }

            if (this.channel.SelectedIndex < 0)
            {
                MessageBox.Show("没选择通道！");
                return;
            }

            if (MessageBox.Show("确定要移动吗？", "确认", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                return;
            }

            // The index is read here on the UI thread because WPF controls cannot be read from the
            // background task.
            int channelIndex = this.channel.SelectedIndex;
            this.isMoving = true;
            await Task.Factory.StartNew(new Action(delegate
            {
                // moveSucceeded stays false unless this callback reports ResultType.Normal before
                // the task completes.
                axisSet.MoveChannelDistance(channelIndex, 0.02f, xDistance, yDistance, zDistance, dDistance, 0, true, (M50_ReachedEventHandel)delegate (ResultType r)
                {
                    moveSucceeded = r == ResultType.Normal;
                });
            }));

            // After the await, execution is back on the UI thread, so the flag and the message box
            // are handled there.
            this.isMoving = false;
            MessageBox.Show("移动" + (moveSucceeded ? "完成！" : "失败！"));
        }

        private async void OnBtnXYZHome_Click(object sender, RoutedEventArgs e)
        {
            if (this.head.SelectedIndex < 0)
            {
                MessageBox.Show("没选择头！");
                return;
            }

            // Disabling the button keeps a second homing request from starting while one is
            // running.
            this.idBtnXYZHome.IsEnabled = false;
            int headIndex = this.head.SelectedIndex + 1;
            HxResult homeResult = new HxResult();
            await Task.Factory.StartNew(new Action(delegate
            {
                AxisSet axisSet = (AxisSet)dkurBmwqcS.GetAxisSet(headIndex);
                homeResult = axisSet.MoveChannelHome((int)DriverLibrary.AxisSetPara.m_XYZD);
            }));

            // Only Abnormal, Timeout and AlarmServo show a dialog; any other result, Normal
            // included, ends silently.
            if (homeResult.Result == ResultType.Abnormal)
            {
                MessageBox_HX.ShowDialog("通道回零:通道回零出现异常！", "提示", EMessageBoxButton_HX.OK);
            }
            else if (homeResult.Result == ResultType.Timeout)
            {
                MessageBox_HX.ShowDialog("通道回零:回零超时！", "提示", EMessageBoxButton_HX.OK);
            }
            else if (homeResult.Result == ResultType.AlarmServo)
            {
                MessageBox_HX.ShowDialog("通道回零:轴报警:" + homeResult.AlarmInfo, "提示", EMessageBoxButton_HX.OK);
            }

            // The button is re-enabled once any result has been handled.
            this.idBtnXYZHome.IsEnabled = true;
        }
    }
}
