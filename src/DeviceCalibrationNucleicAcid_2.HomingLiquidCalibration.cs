/*
 * Runs homing and blood liquid calibration on a background task and reports the outcome in message
 * boxes. XYZHome disables its button, calls MoveXYZHome off the UI thread, and picks a dialog from
 * the result type. The calibration click handler checks the four target-position boxes, the head
 * and the channel, and asks for confirmation. It then sets the shared isCalibrating flag and
 * passes the parsed values to LiquidCalibrate_Blood, so a second click during a run stops at the
 * flag check.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;
using DriverLibrary;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationNucleicAcid_2.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
        private async void XYZHome()
        {
            // A SelectedIndex of -1 means no head is chosen, which shows a prompt instead of
            // moving.
            if (head.SelectedIndex >= 0)
            {
                // The button stays disabled while the move runs so it cannot be started twice, and
                // it is re-enabled at the end whatever the result is.
                idBtnXYZHome.IsEnabled = false;
                HxResult res = new HxResult();
                // The await resumes on the UI thread, so the result checks and the button updates
                // that follow may touch controls.
                await Task.Factory.StartNew(() => { res = MoveXYZHome(); });
                // Only Stop, Empty and Fail show a dialog; any other result type finishes
                // silently.
                if (res.Result == ResultType.Stop)
                {
                    MessageBox_HX.ShowDialog(StringTable.Instance.Get(2820), StringTable.Instance.Get(2738), EMessageBoxButton_HX.OK);
                }
                else if (res.Result == ResultType.Empty)
                {
                    MessageBox_HX.ShowDialog(StringTable.Instance.Get(2834), StringTable.Instance.Get(2738), EMessageBoxButton_HX.OK);
                }
                else if (res.Result == ResultType.Fail)
                {
                    // Only the failure dialog appends the result's AlarmInfo text to the message.
                    MessageBox_HX.ShowDialog(StringTable.Instance.Get(2858) + res.AlarmInfo, StringTable.Instance.Get(2738), EMessageBoxButton_HX.OK);
                }
                idBtnXYZHome.IsEnabled = true;
            }
            else
            {
                MessageBox.Show(StringTable.Instance.Get(2230));
            }
        }

        private async void Btn_LiquidCalibrate_Blood_Click(object sender, RoutedEventArgs e)
        {
            #region 获取参数
            AxisSet axisSet;
            int channelIndex;
            float xPos;
            float yPos;
            float zPos;
            float dPos;
            bool calibrated;
            // The flag is set only while a calibration is awaited, so this blocks a re-entrant
            // click.
            if (isCalibrating)
            {
                MessageBox.Show(StringTable.Instance.Get(14386));
                return;
            }
            // This initial value is needed because the compiler does not count the assignment
            // inside the lambda as definite.
            calibrated = false;
            xPos = 0;
            zPos = 0;
            yPos = 0;
            dPos = 0;
            // Whitespace-only text passes these checks and is caught by TryParse below.
            if (string.IsNullOrEmpty(tbXDestPos.Text))
            {
                MessageBox.Show(StringTable.Instance.Get(14410));
                return;
            }
            if (string.IsNullOrEmpty(tbYDestPos.Text))
            {
                MessageBox.Show(StringTable.Instance.Get(14432));
                return;
            }
            if (string.IsNullOrEmpty(tbZDestPos.Text))
            {
                MessageBox.Show(StringTable.Instance.Get(14454));
                return;
            }
            if (string.IsNullOrEmpty(tbDDestPos.Text))
            {
                MessageBox.Show(StringTable.Instance.Get(15124));
                return;
            }
            // Text that is not a number is rejected with the same prompt as an empty box.
            if (!float.TryParse(tbXDestPos.Text, out xPos))
            {
                MessageBox.Show(StringTable.Instance.Get(14410));
                return;
            }
            if (!float.TryParse(tbYDestPos.Text, out yPos))
            {
                MessageBox.Show(StringTable.Instance.Get(14432));
                return;
            }
            if (!float.TryParse(tbZDestPos.Text, out zPos))
            {
                MessageBox.Show(StringTable.Instance.Get(14454));
                return;
            }
            if (!float.TryParse(tbDDestPos.Text, out dPos))
            {
                MessageBox.Show(StringTable.Instance.Get(15124));
                return;
            }
            // Combo index 0 maps to axis set 1, so the list order must match the axis set
            // numbering.
            axisSet = axesComp.GetAxisSet(head.SelectedIndex + 1);
            if (axisSet == null)
            {
                MessageBox.Show(StringTable.Instance.Get(2746));
                return;
            }
            if (channel.SelectedIndex < 0)
            {
                MessageBox.Show(StringTable.Instance.Get(15304));
                return;
            }
            MessageBoxResult result = MessageBox.Show(StringTable.Instance.Get(14526), StringTable.Instance.Get(14588), MessageBoxButton.OKCancel);
            // Cancelling returns before isCalibrating is set, so nothing changes.
            if (result == MessageBoxResult.Cancel)
            {
                return;
            }
            // The index is copied here because WPF controls must not be read from the background
            // task.
            channelIndex = channel.SelectedIndex;
            #endregion
            #region 开始校准
            isCalibrating = true;
            await Task.Factory.StartNew(() => { calibrated = LiquidCalibrate_Blood(axisSet, channelIndex, xPos, yPos, zPos, dPos); });
            // The flag is cleared on the UI thread after the calibration task has finished.
            isCalibrating = false;
            // A shared prefix is followed by one of two strings, chosen by the returned flag.
            MessageBox.Show(StringTable.Instance.Get(14596) + (calibrated ? StringTable.Instance.Get(14614) : StringTable.Instance.Get(2902)));
            #endregion
        }
    }
}
