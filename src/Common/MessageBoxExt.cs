using System.Windows;

namespace DriverTest.Common
{
    /// <summary>
    /// Message dialogs shown on the UI thread, from any thread.
    /// </summary>
    public static class MessageBoxExt
    {
        public static void Show(string title, string message)
        {
            Application.Current.Dispatcher.Invoke(() => MessageBox.Show(message, title));
        }

        public static void Info(string message)
        {
            MessageBox.Show(message);
        }
    }
}
