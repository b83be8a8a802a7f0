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
            // Only empty text is rejected here; float.Parse throws on non-numeric text.
            if (tbGrabRDestPos.Text.Length > 0)
            {
                bool result = false;
                float destPos = float.Parse(tbGrabRDestPos.Text);
                // The move runs on a pool thread so the UI stays responsive; the await resumes on
                // the UI thread, where the message box can be shown.
                await Task.Factory.StartNew(() => result = GrabRMoveTo(destPos));
                MessageBox.Show("" + (result ? "" : ""));
            }
            else
            {
                MessageBox.Show("");
            }
        }
    }
}
