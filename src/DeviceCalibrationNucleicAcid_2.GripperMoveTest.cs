/*
 * Moves a gripper to a target position typed by the user. The handler reads five positions
 * (gripper, X, Y, Z, R) from text boxes, checks them and asks for confirmation. It then resolves
 * the axis set for the selected head and runs the move on a background task. The shared isTesting
 * flag blocks a second run while one is in progress.
 */
using DriverLibrary;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationNucleicAcid_2.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
        private async void LtbxTest_Click(object sender, RoutedEventArgs e)
        {
            // isTesting is set just before the move starts and cleared after it returns, so a
            // second click during a move is turned away here.
            if (isTesting)
            {
                MessageBox.Show("");
                return;
            }

            bool result = false;
            float grabPos = 0f;
            float xPos = 0f;
            float zPos = 0f;
            float yPos = 0f;
            float rPos = 0f;

            // The empty checks run in this order, so only the first empty box is reported.
            if (string.IsNullOrEmpty(tbXDestPos.Text))
            {
                MessageBox.Show("");
                return;
            }

            if (string.IsNullOrEmpty(tbGrabYDestPos.Text))
            {
                MessageBox.Show("");
                return;
            }

            if (string.IsNullOrEmpty(tbGrabZDestPos.Text))
            {
                MessageBox.Show("");
                return;
            }

            if (string.IsNullOrEmpty(tbGrabRDestPos.Text))
            {
                MessageBox.Show("");
                return;
            }

            if (string.IsNullOrEmpty(tbGrabDestPos.Text))
            {
                MessageBox.Show("");
                return;
            }

            // Non-numeric text passes the empty checks and is refused here.
            if (!float.TryParse(tbGrabDestPos.Text, out grabPos)
                || !float.TryParse(tbXDestPos.Text, out xPos)
                || !float.TryParse(tbGrabYDestPos.Text, out yPos)
                || !float.TryParse(tbGrabZDestPos.Text, out zPos)
                || !float.TryParse(tbGrabRDestPos.Text, out rPos))
            {
                MessageBox.Show("");
                return;
            }

            // Cancel stops the handler before any axis lookup or motion.
            if (MessageBox.Show("", "", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                return;
            }

            // SelectedIndex is zero-based, so the first entry maps to axis set 1, and no selection
            // (-1) asks for set 0.
            AxisSet selectedAxis = axisSet.GetAxisSet(head.SelectedIndex + 1);
            if (selectedAxis == null)
            {
                MessageBox.Show("");
                return;
            }

            // An indeterminate checkbox (null) counts as unchecked.
            bool isLoosenFirst = chkIsLoosenFirst.IsChecked.HasValue ? chkIsLoosenFirst.IsChecked.Value : false;
            isTesting = true;
            // The lambda sets the captured result, which is read once the await resumes on the UI
            // context.
            await Task.Factory.StartNew(() =>
            {
                result = MoveGripperToPosition(selectedAxis, isLoosenFirst, rPos, xPos, yPos, zPos, grabPos);
            });
            // Reached only if MoveGripperToPosition returns; an exception from the task skips this
            // reset.
            isTesting = false;
            MessageBox.Show("" + (result ? "" : ""));
        }
    }
}
