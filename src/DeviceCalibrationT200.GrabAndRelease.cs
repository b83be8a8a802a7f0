/*
 * Two button handlers on a WPF user control drive machine motion through MotionProject without
 * blocking the UI thread. The grab handler moves to the grab position and reports the outcome in a
 * dialog. The move handler first checks that no move started here is still running. It then
 * requires all five position boxes to hold numbers and asks the user to confirm. Only then does it
 * resolve the axis set for the selected head and run the move-and-release call in the background.
 * An IsMoveing flag spans that call.
 */
using DataRWDalDrive;
using DriverLib.Engine;
using DriverLibrary;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationT200.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT200 : UserControl
    {
        private async void E_btnGrab(object sender, RoutedEventArgs e)
        {
            HxResult res = new HxResult();
            // The motion call runs on a worker thread, and awaiting it resumes on the UI thread
            // with res already holding the call's result for the checks below.
            await Task.Factory.StartNew(() =>
            {
                res = MotionProject.MoveToGrab();
            });
            if (res.Result == ResultType.成功)
            {
                MessageBox_HX.ShowDialog("移动到抓带位置成功！", "气垫点胶机", EMessageBoxButton_HX.OK);
            }
            else if (res.Result == ResultType.报错) 
            {
                MessageBox_HX.ShowDialog("移动到抓带位置失败！"+res.AlarmInfo, "气垫点胶机", EMessageBoxButton_HX.OK);
            }
            else if (res.Result == ResultType.执行中)
            {
                MessageBox_HX.ShowDialog("机台正在移动中，请稍后！", "气垫点胶机", EMessageBoxButton_HX.OK);
            }
        }

        private async void E_btnMove(object sender, RoutedEventArgs e)
        {
            // Only this handler sets and checks IsMoveing, so a second click during its move is
            // rejected, while E_btnGrab ignores the flag.
            if (IsMoveing)
            {
                MessageBox.Show("机台正在执行中，请等待任务完成后重试！");
                return;
            }

            bool isSuccess = false;
            float grabX = 0;
            float destX = 0;
            float grabZ = 0;
            float grabY = 0;
            float grabR = 0;

            if (string.IsNullOrEmpty(tbXDestPos.Text))
            {
                MessageBox.Show("请输入放带X位置！");
                return;
            }
            if (string.IsNullOrEmpty(tbGrabYDestPos.Text))
            {
                MessageBox.Show("请输入抓带Y位置！");
                return;
            }
            if (string.IsNullOrEmpty(tbGrabZDestPos.Text))
            {
                MessageBox.Show("请输入抓带Z位置！");
                return;
            }
            if (string.IsNullOrEmpty(tbGrabRDestPos.Text))
            {
                MessageBox.Show("请输入抓带R位置！");
                return;
            }
            if (string.IsNullOrEmpty(tbGrabDestPos.Text))
            {
                MessageBox.Show("请输入抓带X位置！");
                return;
            }

            // Non-numeric text that passes the empty checks stops here before anything moves.
            if (!float.TryParse(tbGrabDestPos.Text, out grabX)
                || !float.TryParse(tbXDestPos.Text, out destX)
                || !float.TryParse(tbGrabYDestPos.Text, out grabY)
                || !float.TryParse(tbGrabZDestPos.Text, out grabZ)
                || !float.TryParse(tbGrabRDestPos.Text, out grabR))
            {
                MessageBox.Show("坐标格式错误！");
                return;
            }

            if (MessageBox.Show("请确认取放带位置已确定，确认是否继续移动？", "气垫点胶机", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                return;
            }

            // Axis sets are looked up by a one-based number, so head index 0 maps to set 1, and an
            // empty selection (index -1) maps to 0.
            AxisSet axisSet = axesComp.GetAxisSet(head.SelectedIndex + 1);
            if (axisSet == null)
            {
                MessageBox.Show("未找到对应的轴组！");
                return;
            }

            // The checkbox is read here on the UI thread because WPF controls cannot be read from
            // the worker thread below.
            bool isLoosenFirst = chkIsLoosenFirst.IsChecked ?? false;
            IsMoveing = true;
            await Task.Factory.StartNew(() =>
            {
                // isSuccess stays false unless this call returns true.
                isSuccess = MotionProject.doT200localAndRelease(this, grabX, grabY, grabZ, grabR, destX, axisSet, isLoosenFirst);
            });
            IsMoveing = false;
            MessageBox.Show("移动并释放：" + (isSuccess ? "成功" : "失败"));
        }

    }
}
