/*
 * Moves the grab rotation axis to a typed position: the text is parsed, the move runs off the UI
 * thread, and its outcome is shown in a message box.
 */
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
        private async void ButtonGoto_Click(object sender, RoutedEventArgs e)
        {
            if (tbGrabRDestPos.Text.Length > 0)
            {
                var moveResult = false;
                // Non-numeric text is rejected before any move is attempted.
                float destPos;
                if (!float.TryParse(tbGrabRDestPos.Text, out destPos))
                {
                    MessageBox.Show("请输入坐标位置");
                    return;
                }

                // The lambda sets moveResult on a pool thread, and it is read only after the await
                // returns to the UI thread.
                await Task.Factory.StartNew(() => moveResult = GotoGrabRDestPos(destPos));

                MessageBox.Show("参数更新" + (moveResult ? "成功" : "失败"));
            }
            else
            {
                MessageBox.Show("请输入坐标位置");
            }
        }
    }

}
