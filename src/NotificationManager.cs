using System.Collections.Generic;
using System.Windows;

namespace DriverTest.UIView
{
    /// <summary>The notices the screens give the user: each is kept and shown.</summary>
    public static class NotificationManager
    {
        public static List<string> Notifications { get; } = new List<string>();

        public static void AddNotificationInfo(string message)
        {
            Notifications.Add(message);
            Application.Current?.Dispatcher.Invoke(() => MessageBox.Show(message));
        }
    }
}
