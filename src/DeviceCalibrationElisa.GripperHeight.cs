/*
 * Reads a target rotation from a text box, runs a RotateGripperJob on a background task, then
 * shows a message box with the outcome.
 */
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
        #region 校准夹手高度
        /// <summary>
        /// 点动试数
        /// </summary>
        private async void btnCustomButton_ClickAsync(object sender, RoutedEventArgs e)
        {
            // Empty text shows a prompt and starts no job.
            if (tbGrabRDestPos.Text.Length > 0)
            {
                var trans = new RotateGripperJob();
                // Non-numeric text is rejected here.
                float pos;
                if (!float.TryParse(tbGrabRDestPos.Text, out pos))
                {
                    MessageBox.Show("请先设置工装夹手天滚动位置！");
                    return;
                }
                trans.TargetRotation = pos;
                trans.Owner = this;
                // The message after the await reports from Succeeded, so it reads as failure
                // unless Rotate sets it true.
                trans.Succeeded = false;
                // The awaited bool is unused; awaiting keeps the UI responsive while Rotate runs.
                await Task.Factory.StartNew<bool>(trans.Rotate);
                MessageBox.Show("点动掉线前位置设置" + (trans.Succeeded == true ? "完毕" : "失败，请重新点击！"));
            }
            else
            {
                MessageBox.Show("请先设置工装夹手天滚动位置！");
            }
        }
        #endregion
    }
}
