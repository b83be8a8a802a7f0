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
        /// <summary>
        /// Runs on the UI thread; the grab test itself runs on a worker task so the screen stays
        /// responsive while the arm moves.
        /// </summary>
        private async void btnDestGrabTest_Click(object sender, RoutedEventArgs e)
        {
            // Blocks a second start while a test is still awaiting; the flag is only touched on
            // the UI thread, so no lock is needed.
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

            // Only emptiness is checked above, so text that fails to parse leaves that position at
            // 0 rather than stopping the test.
            float.TryParse(tbGrabDestPos.Text, out fGrabPos);
            float.TryParse(tbXDestPos.Text, out fXPos);
            float.TryParse(tbGrabYDestPos.Text, out fYPos);
            float.TryParse(tbGrabZDestPos.Text, out fZPos);
            float.TryParse(tbGrabRDestPos.Text, out fRPos);

            if (MessageBox.Show("", "", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                return;
            }

            // Axis sets are numbered from 1, so combo index 0 maps to set 1.
            AxisSet axisSet = axesComp.GetAxisSet(head.SelectedIndex + 1);
            if (axisSet == null)
            {
                MessageBox.Show("");
                return;
            }

            axesComp.CurrentMoveArmID = 2;
            axesComp.CurrentActionType = 0;

            bool isLoosen = chkIsLoosenFirst.IsChecked ?? false;
            // Set only after every early return, so a cancelled or rejected start never leaves the
            // flag stuck true.
            isGrabTesting = true;

            await Task.Factory.StartNew(() => bResult = GrabDestTest(axisSet, fXPos, fYPos, fZPos, fRPos, fGrabPos, isLoosen));

            // Runs back on the UI thread after the await.
            isGrabTesting = false;
            MessageBox.Show("" + (bResult ? "" : ""));
        }
    }
}
