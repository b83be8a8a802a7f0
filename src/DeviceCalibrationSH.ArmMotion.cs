/*
 * Handles two arm-motion actions of the calibration screen: homing, and moving the selected head
 * to typed X, Y, Z and D targets. Both check the selections on the UI thread first, then run the
 * blocking driver calls inside Task.Factory.StartNew so the window stays responsive while they
 * wait. Homing disables its own button while it runs; the move instead uses the shared isMoving
 * flag to turn away a second click during a running move.
 */
using DriverLibrary;
using DriverManager;
using DriverLib.Engine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using PropertyChanged;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationSH.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationSH : UserControl
    {
        private async void XYZHome()
        {
            if (head.SelectedIndex < 0)
            {
                MessageBox.Show("请先选择头");
                return;
            }
            // Disabled before the await so a second click cannot start another homing while the
            // first is still running.
            idBtnXYZHome.IsEnabled = false;
            // Home() returns a bool, which is stored as Pass or Failed in this shared HxResult so
            // the dialog choice after the await can read it.
            HxResult result = new HxResult();
            await Task.Factory.StartNew(() =>
            {
                // The screen's own homing, as the "initialise?" prompt on loading runs it.
                result.Result = MethodAction.Instance.Home() ? ResultType.Pass : ResultType.Failed;
            });
            if (result.Result == ResultType.Failed)
                MessageBox_HX.ShowDialog("X轴运动指令下发失败", "错误", EMessageBoxButton_HX.OK);
            else if (result.Result == ResultType.Timeout)
                MessageBox_HX.ShowDialog("X轴运动指令下发超时", "错误", EMessageBoxButton_HX.OK);
            else if (result.Result == ResultType.Error)
                MessageBox_HX.ShowDialog("X轴运动指令下发失败：" + result.AlarmInfo, "错误", EMessageBoxButton_HX.OK);
            idBtnXYZHome.IsEnabled = true;
        }

        private async void BtnNodeMove_Click(object sender, RoutedEventArgs e)
        {
            // isMoving is set only after every check and the confirmation have passed, so a
            // refused or cancelled click leaves it false.
            if (isMoving)
            {
                MessageBox.Show("正在运动中，请稍候");
                return;
            }
            bool success = false;
            float x = 0f, y = 0f, z = 0f, d = 0f;
            if (string.IsNullOrEmpty(tbXDestPos.Text))
            {
                MessageBox.Show("请输入X目标位置");
                return;
            }
            if (string.IsNullOrEmpty(tbYDestPos.Text))
            {
                MessageBox.Show("请输入Y目标位置");
                return;
            }
            if (string.IsNullOrEmpty(tbZDestPos.Text))
            {
                MessageBox.Show("请输入Z目标位置");
                return;
            }
            if (string.IsNullOrEmpty(tbDDestPos.Text))
            {
                MessageBox.Show("请输入D目标位置");
                return;
            }
            // Non-numeric text in any box is refused, rather than taken as a target of 0.
            if (!float.TryParse(tbXDestPos.Text, out x)
                || !float.TryParse(tbYDestPos.Text, out y)
                || !float.TryParse(tbZDestPos.Text, out z)
                || !float.TryParse(tbDDestPos.Text, out d))
            {
                MessageBox.Show("请输入有效的目标位置！");
                return;
            }
            // Heads are numbered from 1 for the axis-set lookup, so combo index 0 asks for head 1.
            AxisSet axisSet = aoGpYJuEsY.GetAxisSet(head.SelectedIndex + 1);
            if (axisSet == null)
            {
                MessageBox.Show("获取轴组失败");
                return;
            }
            if (channel.SelectedIndex < 0)
            {
                MessageBox.Show("请选择通道");
                return;
            }
            if (MessageBox.Show("确认开始移动？", "提示", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                return;
            // The index is read here on the UI thread, because WPF controls cannot be read from
            // the background task.
            int channelIndex = channel.SelectedIndex;
            isMoving = true;
            // The && chain stops at the first step that returns false, so a failed D move leaves
            // X, Y and Z where they are, and success stays false.
            await Task.Factory.StartNew(() =>
            {
                // D to the arm's S axis (the one the D box shows), then X and Y, then the selected
                // channel's Z.
                success = RunBySpeed(aoGpYJuEsY, "S" + axisSet.ArmId, d, 100, true, 60)
                    && TaskRunNotSafeArea(axisSet.ToAxisNameArray(), x, y)
                    && MoveChannelZ(axisSet, channelIndex, z, true, null);
            });
            // Cleared only after the await, once every step that ran has returned, and before the
            // result is shown.
            isMoving = false;
            MessageBox.Show("运动结果：" + (success ? "成功" : "失败"));
        }
    }
}
