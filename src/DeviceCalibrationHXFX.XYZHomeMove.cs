/*
 * Two button handlers for a calibration view: one homes the X, Y and Z axes of the selected head,
 * the other moves the selected head to typed target positions. Each handler runs its blocking
 * hardware call on a worker thread through Task.Factory.StartNew and awaits it, so the UI thread
 * stays free, then reports the outcome in a dialog. The move handler guards against overlapping
 * moves with the shared isMoving flag, which is set before the await and cleared after it.
 */
using DriverLibrary;
using DriverManager;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;
using PropertyChanged;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationHXFX.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationHXFX : UserControl
    {
        private async void btnXYZHome_Click(object sender, RoutedEventArgs e)
        {
            // SelectedIndex is -1 when no head is chosen.
            if (head.SelectedIndex < 0)
            {
                MessageBox.Show("请选择Head");
                return;
            }
            // Disabling the button stops a second click from starting another homing while this
            // one is awaited.
            idBtnXYZHome.IsEnabled = false;
            // The engine numbers heads from 1, so list entry 0 becomes head 1.
            int index = head.SelectedIndex + 1;
            // The local must be definitely assigned before it is read after the await, because the
            // compiler cannot tell that the lambda has run.
            HxResult hXResult = new HxResult();
            await Task.Factory.StartNew(() => { hXResult = hXHeadManager.EngineHandle.InitXYZHeadHomePosition(index); });
            // A ResultType other than these three shows no dialog, and the button is still
            // re-enabled below.
            if (hXResult.Result == ResultType.Success)
            {
                MessageBox_HX.ShowDialog("回零完成", "提示", EMessageBoxButton_HX.OK);
            }
            else if (hXResult.Result == ResultType.Fail)
            {
                MessageBox_HX.ShowDialog("通讯交互异常", "提示", EMessageBoxButton_HX.OK);
            }
            else if (hXResult.Result == ResultType.AlarmMessage)
            {
                MessageBox_HX.ShowDialog("回零报警:" + hXResult.AlarmInfo, "提示", EMessageBoxButton_HX.OK);
            }
            idBtnXYZHome.IsEnabled = true;
        }

        private async void btnXYZMovep(object sender, RoutedEventArgs e)
        {
            // The flag stays true for the whole awaited move, so clicks during that time are
            // refused here.
            if (isMoving)
            {
                MessageBox.Show("正在运动中，请稍候");
                return;
            }
            bool success = false;
            float x, y, z, d;
            x = y = z = d = 0;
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
            // Text that does not parse is rejected before any axis is commanded to move.
            if (!float.TryParse((string)tbXDestPos.Text, out x) ||
                !float.TryParse((string)tbYDestPos.Text, out y) ||
                !float.TryParse((string)tbZDestPos.Text, out z) ||
                !float.TryParse((string)tbDDestPos.Text, out d))
            {
                MessageBox.Show("目标位置格式错误");
                return;
            }
            // axisSets is keyed like the engine's head numbers, so list entry 2 reads key 3.
            AxisSet axisSet = axisSets[head.SelectedIndex + 1];
            if (axisSet == null)
            {
                MessageBox.Show("未找到轴配置");
                return;
            }
            if (channel.SelectedIndex < 0)
            {
                MessageBox.Show("请选择Channel");
                return;
            }
            if (MessageBox.Show("确认移动到目标位置？", "确认", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                return;
            }
            int channle = channel.SelectedIndex;
            isMoving = true;
            int index = head.SelectedIndex;
            // Heads 0 to 2 use the plain move and head 3 uses the extended one. Any other index
            // runs no move, so success stays false and the result reads as a failure.
            switch (index)
            {
                case 0:
                case 1:
                case 2:
                    await Task.Factory.StartNew(() => { success = MoveToPosition(axisSet, x, y, z); });
                    break;
                case 3:
                    await Task.Factory.StartNew(() => { success = MoveToPositionExtended(axisSet, x, y, z); });
                    break;
            }
            // The flag is cleared only after the worker task has finished.
            isMoving = false;
            MessageBox.Show("移动结果：" + (success ? "成功" : "失败"));
        }
    }
}
