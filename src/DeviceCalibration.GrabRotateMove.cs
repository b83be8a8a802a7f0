/*
 * Handles the grab-rotation move button by parsing the destination text box as a float, running
 * GrabRMoveTo on a background task so the UI thread stays free, then reporting the outcome in a
 * message box.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibration.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibration : UserControl
    {
        private async void btnGrabRMove_Click(object sender, RoutedEventArgs e)
        {
            // Empty text is rejected here; non-numeric text is rejected before the move.
            if (tbGrabRDestPos.Text.Length > 0)
            {
                bool result = false;
                float destPos;
                if (!float.TryParse(tbGrabRDestPos.Text, out destPos))
                {
                    MessageBox.Show("");
                    return;
                }
                // The lambda assigns result on the worker thread, and the await resumes only after
                // the task finishes, so the next line reads the final value.
                await Task.Factory.StartNew(() => result = GrabRMoveTo(destPos));
                // result picks which of the two suffixes is shown.
                MessageBox.Show("" + (result ? "" : ""));
            }
            else
            {
                MessageBox.Show("");
            }
        }
    }
}
