using System.Windows;

namespace DriverTest.UIView.MessageView
{
    /// <summary>
    /// Message dialogs of the calibration screens, shown on the UI thread.
    /// </summary>
    public static class MsgView
    {
        public static void execute_Message(string message)
        {
            Application.Current.Dispatcher.Invoke(() => MessageBox.Show(message));
        }

        public static MessageBoxResult MessageBox_Show(string message, string caption, MessageBoxButton button)
        {
            return Application.Current.Dispatcher.Invoke(() => MessageBox.Show(message, caption, button));
        }
    }
}
