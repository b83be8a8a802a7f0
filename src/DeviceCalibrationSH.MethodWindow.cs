using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// Opens the method window (MethodWindow) from the method-test button.
    /// </summary>
    public partial class DeviceCalibrationSH : UserControl
    {
        partial void AttachMethodWindowHandler()
        {
            idBtnMethodTest.Click += new RoutedEventHandler(StrengthtensionConfig_Button_Click);
        }

        private void StrengthtensionConfig_Button_Click(object sender, RoutedEventArgs o)
        {
            MethodWindow methodwindow = new MethodWindow();
            methodwindow.ShowDialog();
        }
    }
}
