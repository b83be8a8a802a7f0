/*
 * Shows a standard WPF message box with the given text, caption and buttons, and returns the
 * button the user chose.
 */
using System.Windows;

namespace DriverTest.UIView.Common
{
    /// <summary>
    /// The calibration screens' confirmation box.
    /// </summary>
    public static class PopBoxView
    {
        public static MessageBoxResult PopMessageBox(string message, string caption, MessageBoxButton button)
        {
            return MessageBox.Show(message, caption, button);
        }
    }
}
