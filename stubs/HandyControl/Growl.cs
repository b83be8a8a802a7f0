// Stand-in for HandyControl's notice (HandyControl.Controls.Growl), not served here: the notice
// shows as a message box.
using System.Windows;

namespace HandyControl.Controls
{
    public static class Growl
    {
        public static void InfoGlobal(string message) => MessageBox.Show(message);
    }
}
