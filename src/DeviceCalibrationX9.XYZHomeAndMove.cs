/*
 * Two handlers on a calibration control run blocking machine commands on a background task so the
 * UI stays responsive. One homes the XYZ axes and the other moves the selected head's axes to
 * typed coordinates on a chosen channel. Each blocks a repeat request while its command runs, the
 * first by disabling the button and the second with the isMoving flag. The outcome is shown in a
 * message box once the await resumes.
 */
using DriverLib.Engine;
using static DriverLib.Engine.Machine.X9.CombinedFunction;
using DriverLibrary;
using DriverManager;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX9.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX9 : UserControl
    {
        /// <summary>
        /// XYZ轴回零
        /// </summary>
        private async void XYZAxisHome()
        {
            // Homing needs a head selection, and SelectedIndex is -1 when nothing is selected.
            if (head.SelectedIndex < 0)
            {
                MessageBox.Show("");
                return;
            }

            // The button stays disabled until XYZHome returns, which blocks a second homing
            // request.
            idBtnXYZHome.IsEnabled = false;
            // This placeholder is replaced by the XYZHome result inside the task.
            HxResult homeResult = new HxResult();

            await Task.Factory.StartNew(() =>
            {
                homeResult = TestMachine.XYZHome();
            });

            // A result other than SUCCESS, BUSY or ALARM shows no dialog.
            if (homeResult.Result == ResultType.SUCCESS)
            {
                MessageBox_HX.ShowDialog("", "", EMessageBoxButton_HX.OK);
            }
            else if (homeResult.Result == ResultType.BUSY)
            {
                MessageBox_HX.ShowDialog("", "", EMessageBoxButton_HX.OK);
            }
            else if (homeResult.Result == ResultType.ALARM)
            {
                // The alarm details are appended to the message text.
                MessageBox_HX.ShowDialog("" + homeResult.AlarmInfo, "", EMessageBoxButton_HX.OK);
            }

            idBtnXYZHome.IsEnabled = true;
        }

        #region 移动指定轴至画面输入坐标

        /// <summary>
        /// 移动至
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnMoveToX9_Click(object sender, RoutedEventArgs e)
        {
            // isMoving is true only while the background move runs, so a click during a move is
            // rejected.
            if (isMoving)
            {
                MessageBox.Show("");
                return;
            }

            bool success = false;
            float xPos = 0f;
            float yPos = 0f;
            float zPos = 0f;
            float dPos = 0f;

            // Each box gets its own empty check and message before any parsing.
            if (string.IsNullOrEmpty(tbXDestPos.Text))
            {
                MessageBox.Show("");
                return;
            }

            if (string.IsNullOrEmpty(tbYDestPos.Text))
            {
                MessageBox.Show("");
                return;
            }

            if (string.IsNullOrEmpty(tbZDestPos.Text))
            {
                MessageBox.Show("");
                return;
            }

            if (string.IsNullOrEmpty(tbDDestPos.Text))
            {
                MessageBox.Show("");
                return;
            }

            // Non-numeric text is rejected before any axis is commanded.
            if (!float.TryParse(tbXDestPos.Text, out xPos) ||
                !float.TryParse(tbYDestPos.Text, out yPos) ||
                !float.TryParse(tbZDestPos.Text, out zPos) ||
                !float.TryParse(tbDDestPos.Text, out dPos))
            {
                MessageBox.Show("");
                return;
            }

            //move point
            var axisSet = (AxisSet)axesComp.GetAxisSet(head.SelectedIndex + 1);

            // The zero-based head selection is passed as index + 1, so selection 0 requests axis
            // set 1.
            if (axisSet == null)
            {
                MessageBox.Show("");
                return;
            }

            if (channel.SelectedIndex < 0)
            {
                MessageBox.Show("");
                return;
            }

            if (MessageBox.Show("", "", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                return;
            }

            // The channel index goes through ChannelTranslation as text and is parsed back, and
            // int.Parse throws if the translated text isn't numeric.
            int channelNo = int.Parse(ChannelTranslation.ChannelTransForm(channel.SelectedIndex.ToString()));

            isMoving = true;

            await Task.Factory.StartNew(() =>
            {
                // Value slots 0 to 3 hold X, Y, Z and D in that order.
                axisSet.Value[0] = xPos;
                axisSet.Value[1] = yPos;
                axisSet.Value[2] = zPos;
                axisSet.Value[3] = dPos;

                var moveResult = TestMachine.MovePoint(channelNo, axisSet, true);
                // A null move result counts as failure.
                success = moveResult != null && moveResult.Result == ResultType.SUCCESS;
            });

            isMoving = false;

            // The message gets one of two suffixes depending on success.
            MessageBox.Show("" + (success ? "" : ""));
        }
        #endregion
    }
}
