/*
 * Runs a grab-position test from a button click: the handler checks that five destination text
 * boxes hold numbers, asks the user to confirm, looks up the axis set for the selected head, and
 * then awaits CalibrationJZMove. The isGrabTesting flag is set before the await and cleared after
 * it, so the handler refuses to start a second test while one is running. CalibrationJZMove
 * performs its steps in a fixed order and stops at the first one that returns false; that last
 * result becomes the reported outcome.
 */
using DriverLibrary;
using PropertyChanged;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationNucleicAcid_1 : System.Windows.Controls.UserControl
    {
        private async void btnDestGrabTest_Click(object sender, RoutedEventArgs e)
        {
            // A click that arrives while a test is still awaiting returns here without starting
            // any movement.
            if (isGrabTesting)
            {
                MessageBox.Show("");
                return;
            }

            bool bResult = false;
            float fGrabPos = 0f;
            float fXPos = 0f;
            float fYPos = 0f;
            float fZPos = 0f;
            float fRPos = 0f;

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

            // Text that fails to parse as a number stops the test.
            if (!float.TryParse(tbGrabDestPos.Text, out fGrabPos)
                || !float.TryParse(tbXDestPos.Text, out fXPos)
                || !float.TryParse(tbGrabYDestPos.Text, out fYPos)
                || !float.TryParse(tbGrabZDestPos.Text, out fZPos)
                || !float.TryParse(tbGrabRDestPos.Text, out fRPos))
            {
                MessageBox.Show("");
                return;
            }

            if (MessageBox.Show("", "", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                return;
            }

            // SelectedIndex counts from zero and the set number is one higher, so index 0 asks for
            // set 1; with nothing selected, SelectedIndex is -1 and 0 is passed, which is covered
            // by the null check below.
            AxisSet axisSet = axesComp.GetAxisSet(head.SelectedIndex + 1);
            if (axisSet == null)
            {
                MessageBox.Show("");
                return;
            }

            axesComp.CurrentMoveArmID = 2;
            axesComp.CurrentActionType = 0;

            // A checkbox in the indeterminate (null) state counts as unchecked, so the optional
            // first grip step is skipped.
            bool isLoosen = chkIsLoosenFirst.IsChecked ?? false;
            isGrabTesting = true;

            // The await keeps the UI thread responsive while the motion runs on a worker thread.
            bResult = await CalibrationJZMove(isLoosen, axisSet, fRPos, fXPos, fYPos, fZPos, fGrabPos);

            isGrabTesting = false;
            MessageBox.Show("" + (bResult ? "" : ""));
        }
        public async Task<bool> CalibrationJZMove(bool isGrip, AxisSet AS, float rotatePos, float posX, float posFB, float posUD, float gripPos)
        {
            bool hr = false;
            // Each return inside the lambda only leaves the lambda, so hr still holds the false
            // value of the step that failed.
            await Task.Run(() =>
            {
                if (isGrip)
                {
                    var axis = (HXAxis)GL.GetAxisByType(AS.AxisGrab);
                    // The target is the current position plus 8, capped at FsLimit: with CurPos 50
                    // and FsLimit 55, the value 58 becomes 55.
                    var y = (float)(axis.CurPos + 8);
                    if (y > axis.FsLimit) y = axis.FsLimit;
                    hr = GL.Grip(AS.Gripper, y, 100, 100f, 60);
                    if (!hr) return;
                }
                var rotateAxis = (HXAxis)GL.GetAxisByType(AS.AxisGrabRotate);
                hr = GL.Rotate(AS.Gripper, rotatePos, 100, 0f, 60);
                if (!hr) return;
                // X and FB are moved before UD, and the final grip at gripPos happens only after
                // UD has reached posUD.
                hr = AC.MoveToXY(AS.AxisX, AS.AxisGrabFB, posX, posFB, 100, true);
                if (!hr) return;
                hr = AC.MoveAbsSingleSync(AS.AxisGrabUD, posUD, 100, true, 60);
                if (!hr) return;
                hr = GL.Grip(AS.Gripper, gripPos, 100, 30f, 60);
            });
            return hr;
            
        }
    }
}
