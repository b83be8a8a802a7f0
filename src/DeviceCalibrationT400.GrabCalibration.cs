/*
 * Runs calibration work on a pool thread and reports the outcome in message boxes once the await
 * resumes on the UI thread. ExecuteAndReport shows a dialog chosen by ExecuteCommand's result
 * code. Reset_Click validates five coordinate fields, asks for confirmation, looks up an axis set
 * for the selected head, then runs RunGrabCalibration while the shared IsRunning flag is set.
 */
using DriverLib.Engine;
using DriverLibrary;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationT400 : UserControl
    {
        private async void ExecuteAndReport()
        {
            HxResult result = new HxResult();
            // The result is replaced on a pool thread; after the await the code is back on the UI
            // thread, where the dialogs are shown.
            await Task.Factory.StartNew(() => result = ExecuteCommand());
            // Only codes 2, 5 and 1 produce a dialog; any other code returns silently.
            if (result.Result == (ResultType)2)
            {
                MessageBox_HX.ShowDialog("", "", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == (ResultType)5)
            {
                MessageBox_HX.ShowDialog("", "", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == (ResultType)1)
            {
                // Code 1 adds the result's AlarmInfo to the dialog text.
                MessageBox_HX.ShowDialog("" + result.AlarmInfo, "", EMessageBoxButton_HX.OK);
            }
        }

        private async void Reset_Click(object sender, RoutedEventArgs e)
        {
            // IsRunning rejects a second click while a calibration is still in progress.
            if (IsRunning)
            {
                MessageBox.Show("");
                return;
            }
            bool success = false;
            float grabPos = 0f;
            float destX = 0f;
            float destZ = 0f;
            float destY = 0f;
            float destR = 0f;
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
            // Non-numeric text in any coordinate field rejects the input; the
            // empty checks above only reject blank fields.
            if (!float.TryParse(tbGrabDestPos.Text, out grabPos)
                || !float.TryParse(tbXDestPos.Text, out destX)
                || !float.TryParse(tbGrabYDestPos.Text, out destY)
                || !float.TryParse(tbGrabZDestPos.Text, out destZ)
                || !float.TryParse(tbGrabRDestPos.Text, out destR))
            {
                MessageBox.Show("");
                return;
            }
            // Cancel returns before the axis set is looked up or IsRunning is touched.
            if (MessageBox.Show("", "", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                return;
            }
            // SelectedIndex is zero-based, so the first entry (0) requests axis set 1.
            AxisSet axisSet = axesComp.GetAxisSet(head.SelectedIndex + 1);
            if (axisSet == null)
            {
                MessageBox.Show("");
                return;
            }
            // IsChecked is a nullable bool; null is treated as unchecked.
            bool loosenFirst = chkIsLoosenFirst.IsChecked.HasValue ? chkIsLoosenFirst.IsChecked.Value : false;
            IsRunning = true;
            // The lambda captures the parsed locals; success is written on the pool thread and
            // read after the await.
            await Task.Factory.StartNew(() => success = RunGrabCalibration(axisSet, grabPos, destX, destY, destZ, destR, loosenFirst));
            IsRunning = false;
            MessageBox.Show("" + (success ? "" : ""));
        }
    }
}
