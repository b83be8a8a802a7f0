/*
 * Holds two handlers for a height-measuring device's calibration panel. The first runs an axis
 * calibration for the axis group chosen in head, on a background task, and reports the result in a
 * dialog. The second checks the four target coordinates, the axis group, the channel and a
 * confirmation, and only then moves the axis set to the point on a background task. Before the
 * move, Z may be replaced by a per-channel height. The isMoving flag is set only by the move
 * handler and blocks a second move while one is running.
 */
using DriverLibrary;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;
using static DriverLib.Engine.Machine.X5.CombinedFunction;

namespace DriverTest.UIView
{
    /// <summary>
    /// 测高设备XYZ位置校准
    /// </summary>
    public partial class DeviceCalibrationX5 : UserControl
    {
        /// <summary>
        /// 返回按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void BackBtnXYZHome_Click(object sender, RoutedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is chosen; otherwise it maps to a 1-based group
            // number, so index 0 becomes axis group 1.
            if (head.SelectedIndex < 0)
            {
                MessageBox.Show("请选择轴组！");
                return;
            }

            // The button stays disabled for the whole calibration and is re-enabled after the
            // dialog, whatever the result.
            idBtnXYZHome.IsEnabled = false;
            int axis = head.SelectedIndex + 1;
            HxResult result = new HxResult();

            // The blocking calibration runs on the thread pool; after the await, the code runs on
            // the UI thread again, so the dialogs and IsEnabled are touched there.
            await Task.Factory.StartNew(() =>
            {
                result = MotionAxisCalibrateGroup.AxisCalibrate(axis, MotionAxisCalibrate.MaxPositionOffset, MotionAxisCalibrate.AxisCalibrateTimeOut);
            });

            // Result holds one value, so at most one of these three dialogs appears; any other
            // value shows none.
            if (result.Result == ResultType.Fail)
            {
                MessageBox_HX.ShowDialog("回退失败！", "提示", EMessageBoxButton_HX.OK);
            }

            if (result.Result == ResultType.Alarm)
            {
                MessageBox_HX.ShowDialog($"回退时报警,报错信息：{result.AlarmInfo}", "提示", EMessageBoxButton_HX.OK);
            }

            if (result.Result == ResultType.Success)
            {
                MessageBox_HX.ShowDialog("回退OK！", "提示", EMessageBoxButton_HX.OK);
            }
            

            idBtnXYZHome.IsEnabled = true;
        }

        /// <summary>
        /// 运动到校准位置按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void PassBtnXYZHome_Click(object sender, RoutedEventArgs e)
        {
            if (isMoving)
            {
                MessageBox.Show("正在运动中，请稍候！");
                return;
            }

            // isMoveOk becomes true only at the end of the background work, after neither Fail nor
            // Alarm was returned.
            bool isMoveOk = false;
            float xDestPos = 0;
            float yDestPos = 0;
            float zDestPos = 0;
            float dDestPos = 0;
            // Fields are checked in the order X, Y, Z, D, and only the first empty one is
            // reported. Text of only spaces passes here but is then rejected by TryParse.
            var xStatus = string.IsNullOrEmpty(tbXDestPos.Text);
            if (xStatus)
            {
                MessageBox.Show("请输入目的X值！");
                return;
            }

            var yStatus = string.IsNullOrEmpty(tbYDestPos.Text);
            if (yStatus)
            {
                MessageBox.Show("请输入目的Y值！");
                return;
            }

            var zStatus = string.IsNullOrEmpty(tbZDestPos.Text);
            if (zStatus)
            {
                MessageBox.Show("请输入目的Z值！");
                return;
            }

            var dStatus = string.IsNullOrEmpty(tbDDestPos.Text);
            if (dStatus)
            {
                MessageBox.Show("请输入目的D值！");
                return;
            }

            // If any value cannot be parsed as a number, the move is rejected.
            if (!float.TryParse(tbXDestPos.Text, out xDestPos) ||
                !float.TryParse(tbYDestPos.Text, out yDestPos) ||
                !float.TryParse(tbZDestPos.Text, out zDestPos) ||
                !float.TryParse(tbDDestPos.Text, out dDestPos))
            {
                MessageBox.Show("请输入有效的数值！");
                return;
            }
            AxisSet axisSet = null;
            // Uses the same 1-based group numbering as the calibration handler.
            axisSet = axesComp.GetAxisSet(head.SelectedIndex + 1);
            if (axisSet == null)
            {
                MessageBox.Show("获取轴组失败！");
                return;
            }

            if (channel.SelectedIndex < 0)
            {
                MessageBox.Show("请选择通道！");
                return;
            }

            if (MessageBox.Show("确认运动到目标位置？", "提示", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                return;
            }

            var channelIndex = channel.SelectedIndex;
            // int.Parse throws if the translated channel text is not an integer.
            var channelNum = int.Parse(ChannelTranslation.ChannelTransForm(channelIndex.ToString()));  // 转换为对应的通道

            // The flag is raised only after the user confirms, so a cancelled prompt leaves it
            // clear.
            isMoving = true;
            await Task.Factory.StartNew(() =>
            {
                // 实例点位
                HxPoint destPoint = new HxPoint(xDestPos, yDestPos, zDestPos, dDestPos);

                // The checkbox belongs to the UI thread, so it is read through Dispatcher.Invoke
                // from inside the background task.
                if (Dispatcher.Invoke(() => isCalibratePos.IsChecked == true))
                {
                    // 需要转Z轴坐标，因为Z轴坐标实际打饲料不一样
                    destPoint.Z = DriverLib.Engine.Machine.X5.CombinedFunction.Machine.Single.Params.ZHeightParams.GetIndexPosZ(channelNum);
                }

                var ret = new HxResult();

                // A move is issued only for these two coordinate types.
                if (axisSet.AxisCoord == CoordType.COORD_CHANGE || axisSet.AxisCoord == CoordType.COORD_CMP)
                {
                    ret = MotionUtils.PointMove(axisSet, destPoint, false, true);
                }

                // Returning here leaves isMoveOk false, so the final message also reports failure
                // after this dialog.
                if (ret.Result == ResultType.Fail)
                {
                    MessageBox.Show("执行主运动失败");
                    return;
                }

                if (ret.Result == ResultType.Alarm)
                {
                    MessageBox.Show($"移动时报警，详见报错：{ret.AlarmInfo}");
                    return;
                }

                isMoveOk = true;
            });
            isMoving = false;

            MessageBox.Show("运动到校准位置" + (isMoveOk ? "成功" : "失败"));
        }
    }
}
