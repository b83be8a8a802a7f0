/*
 * Two button handlers for this calibration control, each running a long device operation on a
 * background task so the UI thread stays responsive. The execute handler runs ExecuteAction and
 * shows a dialog only for Cancel, Abort or Error results. The grab-position handler checks and
 * parses five text fields as floats, asks for confirmation and looks up the axis set for the
 * selected head. It then sets the device mode and state and runs MoveToGrabPos, with the shared
 * isMoving flag blocking overlapping moves.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;
using DriverManager;
using DriverLib.Engine;
using DriverLibrary;
using MahApps.Metro.Controls;
using PropertyChanged;
using Newtonsoft.Json;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationLite200 : UserControl
    {
        /// <summary>
        /// Any result type other than Cancel, Abort or Error returns silently with no dialog.
        /// </summary>
        private async void btnExecute_Click(object sender, RoutedEventArgs e)
        {
            HxResult result = new HxResult();
            // result is assigned inside the task and read only after the await, so the checks
            // below see the value ExecuteAction returned.
            await Task.Factory.StartNew(() => { result = ExecuteAction(); });

            if (result.Result == ResultType.Cancel)
            {
                MessageBox_HX.ShowDialog("Message 2820", "Message 2738", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.Abort)
            {
                MessageBox_HX.ShowDialog("Message 2834", "Message 2738", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.Error)
            {
                // Only the Error case appends result.AlarmInfo to its message.
                MessageBox_HX.ShowDialog("Message 2858" + result.AlarmInfo, "Message 2738", EMessageBoxButton_HX.OK);
            }
        }

        private async void btnMoveToGrabPos_Click(object sender, RoutedEventArgs e)
        {
            // isMoving is set only after every check below has passed, so the early returns never
            // leave it set.
            if (isMoving)
            {
                MessageBox.Show("Message 14386");
                return;
            }

            bool success = false;
            float grabPos = 0f;
            float xPos = 0f;
            float zPos = 0f;
            float yPos = 0f;
            float rPos = 0f;

            // Emptiness is checked in the order X, Y, Z, R, grab, but parsing starts with the grab
            // field, so the first prompt shown can differ between the two stages.
            if (string.IsNullOrEmpty(tbXDestPos.Text))
            {
                MessageBox.Show("Message 14410");
                return;
            }
            if (string.IsNullOrEmpty(tbGrabYDestPos.Text))
            {
                MessageBox.Show("Message 14432");
                return;
            }
            if (string.IsNullOrEmpty(tbGrabZDestPos.Text))
            {
                MessageBox.Show("Message 14454");
                return;
            }
            if (string.IsNullOrEmpty(tbGrabRDestPos.Text))
            {
                MessageBox.Show("Message 14476");
                return;
            }
            if (string.IsNullOrEmpty(tbGrabDestPos.Text))
            {
                MessageBox.Show("Message 14500");
                return;
            }

            // Non-numeric text is rejected with the same prompt as an empty field, so no axis
            // is driven toward an unintended 0.
            if (!float.TryParse(tbGrabDestPos.Text, out grabPos))
            {
                MessageBox.Show("Message 14500");
                return;
            }
            if (!float.TryParse(tbXDestPos.Text, out xPos))
            {
                MessageBox.Show("Message 14410");
                return;
            }
            if (!float.TryParse(tbGrabYDestPos.Text, out yPos))
            {
                MessageBox.Show("Message 14432");
                return;
            }
            if (!float.TryParse(tbGrabZDestPos.Text, out zPos))
            {
                MessageBox.Show("Message 14454");
                return;
            }
            if (!float.TryParse(tbGrabRDestPos.Text, out rPos))
            {
                MessageBox.Show("Message 14476");
                return;
            }

            if (MessageBox.Show("Message 14526", "Message 14588", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                return;
            }

            // The combo box index is zero-based, so the first head asks GetAxisSet for set 1.
            AxisSet axisSet = axisDevice.GetAxisSet(head.SelectedIndex + 1);
            if (axisSet == null)
            {
                MessageBox.Show("Message 2746");
                return;
            }

            axisDevice.SetMode(2);
            axisDevice.SetState(0);
            // IsChecked is nullable, so an indeterminate checkbox counts as false; it is read here
            // because controls cannot be touched from the background task.
            bool isLoosenFirst = chkIsLoosenFirst.IsChecked.HasValue && chkIsLoosenFirst.IsChecked.Value;
            isMoving = true;

            await Task.Factory.StartNew(() =>
            {
                success = MoveToGrabPos(axisSet, xPos, yPos, zPos, rPos, grabPos, isLoosenFirst);
            });

            // This runs after the await on the UI thread, so new moves are allowed again.
            isMoving = false;
            MessageBox.Show("Message 14596" + (success ? "Message 14614" : "Message 2902"));
        }
    }
}
