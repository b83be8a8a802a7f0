// Stand-in for the robot driver's message display (DriverLibrary.MessageShow).
using System.Windows;

namespace DriverLibrary
{
    public static class MessageShow
    {
        public static void ShowError(string message)
        {
            Application.Current.Dispatcher.Invoke(() => MessageBox.Show(message, "Error", MessageBoxButton.OK, MessageBoxImage.Error));
        }
    }
}
