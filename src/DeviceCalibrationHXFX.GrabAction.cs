/*
 * Validates five target positions typed into the calibration panel, asks the operator to confirm,
 * looks up the axis set for the selected head and runs a grab job for head 4 or 5 on a background
 * task. GrabJob carries the parsed targets, the axis set, the loosen-first choice and a
 * back-reference to this control into the run. The isGrabbing flag stops a second click from
 * starting another run, and the final message is chosen from Succeeded.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using PropertyChanged;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// Interaction logic for DeviceCalibrationHXFX.xaml
    /// </summary>
    public partial class DeviceCalibrationHXFX : UserControl
    {
        partial class GrabJob
        {
            public float GrabPos = 0.0f;
            public float GrabZPos = 0.0f;
            public float XPos = 0.0f;
            public float GrabYPos = 0.0f;
            public float GrabRPos = 0.0f;
            /// <summary>
            /// Starts false, and the closing message is chosen from it, so a run that never sets it
            /// is reported as a failure.
            /// </summary>
            public bool Succeeded;
            public DeviceCalibrationHXFX Owner;
            public AxisSet Axes;
            public bool IsLoosenFirst;
        }
        /// <summary>
        /// The handler stays async void because it is an event handler, and it is awaited on the UI
        /// thread, so the MessageBox calls after each await run there.
        /// </summary>
        public async void btnActionClick(object sender, RoutedEventArgs e)
        {
            var grabJob = new GrabJob();
            grabJob.Owner = this;
            // isGrabbing is checked before any validation but only set once every check has
            // passed, so none of the early returns can leave it stuck true.
            if (isGrabbing)
            {
                MessageBox.Show("Message 14386");
                return;
            }
            grabJob.Succeeded = false;
            grabJob.GrabPos = 0f;
            grabJob.XPos = 0f;
            grabJob.GrabZPos = 0f;
            grabJob.GrabYPos = 0f;
            grabJob.GrabRPos = 0f;
            // Empty fields are checked in the order X, Y, Z, R, grab, while parsing below starts
            // with grab, so with several bad fields the first prompt can differ.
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
            if (!float.TryParse(tbGrabDestPos.Text, out grabJob.GrabPos))
            {
                MessageBox.Show("Message 14500");
                return;
            }
            if (!float.TryParse(tbXDestPos.Text, out grabJob.XPos))
            {
                MessageBox.Show("Message 14410");
                return;
            }
            if (!float.TryParse(tbGrabYDestPos.Text, out grabJob.GrabYPos))
            {
                MessageBox.Show("Message 14432");
                return;
            }
            if (!float.TryParse(tbGrabZDestPos.Text, out grabJob.GrabZPos))
            {
                MessageBox.Show("Message 14454");
                return;
            }
            if (!float.TryParse(tbGrabRDestPos.Text, out grabJob.GrabRPos))
            {
                MessageBox.Show("Message 14476");
                return;
            }
            if (MessageBox.Show("Message 14526", "Message 14588", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                return;
            }
            // SelectedIndex is zero-based, so the first head entry asks for axis set 1. The object
            // cast makes the null test a reference comparison, bypassing any == overload on
            // AxisSet.
            grabJob.Axes = (AxisSet)idAxis.GetAxisSet(head.SelectedIndex + 1);
            if ((object)grabJob.Axes == null)
            {
                MessageBox.Show("Message 2746");
                return;
            }
            grabJob.IsLoosenFirst = chkIsLoosenFirst.IsChecked == true;
            isGrabbing = true;
            // Only values 4 and 5 start a run; any other head runs nothing and is reported as a
            // failure.
            int headNo = int.Parse(head.SelectedValue.ToString());
            try
            {
                if (headNo == 4)
                {
                    // The run happens on a pool thread so motion does not block the UI; its
                    // exceptions resurface at the await and reach the catch.
                    await Task.Factory.StartNew(() => { grabJob.RunForHead4(); });
                }
                else if (headNo == 5)
                {
                    await Task.Factory.StartNew(() => { grabJob.RunForHead5(); });
                }
            }
            catch (Exception ex)
            {
                // A run that throws shows its message, then the failure report below.
                MessageBox.Show(ex.Message);
            }
            // Cleared after the catch, so a run that threw still re-enables the button.
            isGrabbing = false;
            MessageBox.Show("Message 14596" + (grabJob.Succeeded ? "Message 14614" : "Message 2902"));
        }
    }
}
