/*
 * Code-behind handlers for two calibration buttons, each running a blocking device call on a
 * thread-pool task and reporting the outcome in a dialog after the await. The first loads an axis
 * through GrablAxis.LoadIn(1). The second reads five positions from text boxes and a loosen-first
 * choice. It then runs a hand gripper calibration on the axis set of the selected head, guarded by
 * the shared IsBusy flag.
 */
using System;
using DriverManager;
using System.Windows;
using TextBox = System.Windows.Controls.TextBox;
using System.Threading.Tasks;
using DriverLib.Engine;
using DriverLibrary;
using PropertyChanged;
using DriverLib;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX5.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX5
    {
        /// <summary>
        /// Warning, Fail and Cancel each get a dialog; any other result type ends silently.
        /// </summary>
        private async void btnCalibration_Click(object sender, RoutedEventArgs e)
        {
            // The task replaces this placeholder, and it is read only after the await, so the
            // inspected value is the one LoadIn returned.
            var result = new HxResult();
            Task task = Task.Factory.StartNew(() =>
            {
                result = GrablAxis.LoadIn(1);
            });
            await task;
            if (result.Result == ResultType.Warning)
            {
                MessageBox_HX.ShowDialog("MsgWarning", "MsgTitle", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.Fail)
            {
                // Only the Fail dialog carries detail: the alarm info is appended to the message
                // text.
                MessageBox_HX.ShowDialog("MsgFail" + result.AlarmInfo, "MsgTitle", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.Cancel)
            {
                MessageBox_HX.ShowDialog("MsgCancel", "MsgTitle", EMessageBoxButton_HX.OK);
            }
        }
        private async void btnGripperCalibration_Click(object sender, RoutedEventArgs e)
        {
            // IsBusy is set only after every check passes and is cleared on both paths after the
            // await, so an early return never leaves it stuck.
            if (IsBusy)
            {
                MessageBox.Show("Calibration is running, please wait.");
                return;
            }

            var isSuccess = false;
            var grabDestPos = 0f;
            var xDestPos = 0f;
            var grabZDestPos = 0f;
            var grabYDestPos = 0f;
            var grabRDestPos = 0f;

            // Empty checks run in the order X, Y, Z, R, grab, but parse checks run R, grab, Z, X,
            // Y. Only the first failure is shown: with "abc" in X and Z empty, the empty-Z message
            // appears.
            if (string.IsNullOrEmpty(tbXDestPos.Text))
            {
                MessageBox.Show("Please input the X destination position.");
                return;
            }

            if (string.IsNullOrEmpty(tbGrabYDestPos.Text))
            {
                MessageBox.Show("Please input the grab Y destination position.");
                return;
            }

            if (string.IsNullOrEmpty(tbGrabZDestPos.Text))
            {
                MessageBox.Show("Please input the grab Z destination position.");
                return;
            }

            if (string.IsNullOrEmpty(tbGrabRDestPos.Text))
            {
                MessageBox.Show("Please input the grab R destination position.");
                return;
            }

            if (string.IsNullOrEmpty(tbGrabDestPos.Text))
            {
                MessageBox.Show("Please input the grab destination position.");
                return;
            }

            // Non-empty text that does not parse as a float is rejected before the calibration
            // starts.
            if (float.TryParse(tbGrabRDestPos.Text, out var v1OFsetA))
            {
                grabRDestPos = v1OFsetA;
            }
            else
            {
                MessageBox.Show("Please input a valid grab R destination position.");
                return;
            }

            if (float.TryParse(tbGrabDestPos.Text, out var v2OFsetA))
            {
                grabDestPos = v2OFsetA;
            }
            else
            {
                MessageBox.Show("Please input a valid grab destination position.");
                return;
            }

            if (float.TryParse(tbGrabZDestPos.Text, out var v3OFsetA))
            {
                grabZDestPos = v3OFsetA;
            }
            else
            {
                MessageBox.Show("Please input a valid grab Z destination position.");
                return;
            }

            if (float.TryParse(tbXDestPos.Text, out var v2XDestPos))
            {
                xDestPos = v2XDestPos;
            }
            else
            {
                MessageBox.Show("Please input a valid X destination position.");
                return;
            }

            if (float.TryParse(tbGrabYDestPos.Text, out var v3YDestPos))
            {
                grabYDestPos = v3YDestPos;
            }
            else
            {
                MessageBox.Show("Please input a valid grab Y destination position.");
                return;
            }

            // Cancelling returns before IsBusy is set, so no state changes.
            if (MessageBox.Show("Start the gripper calibration?", "Confirm", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                return;
            }

            // The head selector is zero-based while GetAxisSet receives one more, so the first
            // head (index 0) asks for axis set 1.
            var axisSet = axesComp.GetAxisSet(head.SelectedIndex + 1);
            if (axisSet == null)
            {
                MessageBox.Show("Axis set not found.");
                return;
            }

            // The checkbox is read here on the UI thread, since WPF controls cannot be touched
            // from the worker task; an unset value counts as clamp first.
            var isLoosenFirst = chkIsLoosenFirst.IsChecked ?? false;
            IsBusy = true;
            Task task = Task.Factory.StartNew(() =>
            {
                // The arguments follow the callee's order (grab, R, Z, X, Y), not the order of the
                // text box checks.
                isSuccess = axisSet.GripperCalByHand(
                    grabDestPos,
                    grabRDestPos,
                    grabZDestPos,
                    xDestPos,
                    grabYDestPos,
                    isLoosenFirst);
            });
            // An exception thrown inside GripperCalByHand surfaces at this await, where the catch
            // clears IsBusy and shows its message.
            try
            {
                await task;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                MessageBox.Show(ex.Message);
                return;
            }

            IsBusy = false;
            // This dialog reports only which mode was used, taken from isLoosenFirst.
            MessageBox.Show("Calibartion type: " + (isLoosenFirst ? "Loosen First" : "Clamp First"));
        }
    }
}
