/*
 * Runs homing and absolute moves for the selected head on a background task so the UI stays
 * responsive. Homing looks up the axis set for the selected index plus one, keeps the home button
 * disabled while its context runs, then reports by result type. A move first rejects a click while
 * another move is running, then checks four coordinate boxes, the axis set, the channel (for the
 * Wopar model) and a user confirmation. Only then does it run its context and report whether it
 * succeeded.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using PropertyChanged;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibration.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibration : UserControl
    {
        private async void HomeSelectedAxis()
        {
            // SelectedIndex is -1 when no head is chosen; otherwise index 0 maps to axis set 1.
            if(head.SelectedIndex<0)
            {
                MessageBox.Show("请先选择对应坐标轴！");
                return;
            }

            var homeContext = new AxisHomeContext();
            homeContext.Owner = this;
            homeContext.Axis = MjVWdabiCj.GetAxisSet(head.SelectedIndex + 1);

            // The button stays disabled for the whole run, so a second click cannot start another
            // homing mid-flight.
            idBtnXYZHome.IsEnabled = false;

            // A fresh result object is attached before Run, and its Result field is read only
            // after the await completes.
            homeContext.HomeResult = new HxResult();

            await Task.Factory.StartNew(homeContext.Run);

            // Only these three error types show a message; any other result finishes silently.
            if (homeContext.HomeResult.Result == ResultType.HxErrorE)
            {
                MessageBox_HX.ShowDialog("设备异常,运行出错！", "提示", EMessageBoxButton_HX.OK);
            }
            else if (homeContext.HomeResult.Result == ResultType.HxErrorU)
            {
                MessageBox_HX.ShowDialog("操作失败！", "提示", EMessageBoxButton_HX.OK);
            }
            else if (homeContext.HomeResult.Result == ResultType.HxErrorA)
            {
                MessageBox_HX.ShowDialog("操作失败,原因:" + homeContext.HomeResult.AlarmInfo, "提示", EMessageBoxButton_HX.OK);
            }

            idBtnXYZHome.IsEnabled = true;
        }

        private async void idBtnMoveXYZ_Click(object sender, RoutedEventArgs e)
        {
            var moveContext = new MoveContext();
            moveContext.Owner = this;

            // IsMoving is set only after every check passes and cleared after the task completes,
            // so it blocks clicks only during an actual move.
            if (IsMoving)
            {
                MessageBox.Show("正在运行中，请稍候！");
                return;
            }

            moveContext.Succeeded = false;
            moveContext.X = 0;
            moveContext.Y = 0;
            moveContext.Z = 0;
            moveContext.D = 0;

            if (string.IsNullOrEmpty(tbXDestPos.Text))
            {
                MessageBox.Show("绝对座标为空！");
                return;
            }

            if (string.IsNullOrEmpty(tbYDestPos.Text))
            {
                MessageBox.Show("Y绝对座标为空！");
                return;
            }

            if (string.IsNullOrEmpty(tbZDestPos.Text))
            {
                MessageBox.Show("Z绝对座标为空！");
                return;
            }

            if (string.IsNullOrEmpty(tbDDestPos.Text))
            {
                MessageBox.Show("D绝对座标为空！");
                return;
            }

            // The empty checks only catch blank boxes; text that does not parse is rejected
            // here before any move starts.
            if (!float.TryParse(tbXDestPos.Text, out moveContext.X)
                || !float.TryParse(tbYDestPos.Text, out moveContext.Y)
                || !float.TryParse(tbZDestPos.Text, out moveContext.Z)
                || !float.TryParse(tbDDestPos.Text, out moveContext.D))
            {
                MessageBox.Show("绝对座标格式错误！");
                return;
            }

            // With no head selected, index -1 requests set 0; a null axis set stops the move here.
            moveContext.Axis = axesComp.GetAxisSet(head.SelectedIndex + 1);
            if (moveContext.Axis == null)
            {
                MessageBox.Show("访问坐标轴类失败！");
                return;
            }

            // A channel is required only for the Wopar model; otherwise -1 can reach ChannelIndex.
            if (MethodAction.Instance.Model == ModelType.Wopar && channel.SelectedIndex < 0)
            {
                MessageBox.Show("请选择模拟量通道Channel！");
                return;
            }

            // Cancelling returns before IsMoving is set, so nothing is left locked.
            if (MessageBox.Show("请确认操作所选中的机头没有与其它物体干涉,继续运行？", "操作提示", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                return;
            }

            moveContext.ChannelIndex = channel.SelectedIndex;

            IsMoving = true;

            var moveTask = Task.Factory.StartNew(moveContext.Run);

            await moveTask;

            IsMoving = false;

            // Succeeded was set false above, so the failure text shows unless Run sets it true.
            MessageBox.Show("操作" + (moveContext.Succeeded ? "结束!" : "失败!"));
        }
    }
}
