/*
 * Two test buttons: one fetches the chosen head's axis set, checks the tip at the chosen channel
 * and shows the outcome; the other runs one command and shows its boolean result.
 */
using DataRWDalDrive;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <inheritdoc cref="DeviceCalibrationX9"/>
    public partial class DeviceCalibrationX9 : UserControl
    {
        /// <summary>
        /// 检测所选轴头与通道上的测压笔
        /// </summary>
        private void TipCheck_Click(object sender, RoutedEventArgs e)
        {
            // The head index is passed one-based, so the first list entry selects axis set 1.
            AxisSet axisSet = (AxisSet)wkfGRk1wBP.GetAxisSet(head.SelectedIndex + 1);
            bool result = false;
            // With no channel chosen, SelectedIndex is -1, which would be an invalid Tips index,
            // so the handler returns after a notice.
            if (channel.SelectedIndex < 0)
            {
                MessageBox.Show("");
                return;
            }
            result = mpwGdTa32Q.CheckTip(axisSet.Tips[channel.SelectedIndex]);
            if (result)
            {
                MessageBox.Show("");
            }
            else
            {
                MessageBox.Show("");
            }
        }

        /// <summary>
        /// 夹爪测试
        /// </summary>
        private void GripperTest_Click(object sender, RoutedEventArgs e)
        {
            bool result = qncGrQKhHi.Execute("", 60);
            // The result picks which suffix is appended to the message.
            MessageBox.Show(string.Concat("", result ? "" : ""));
        }
    }
}
