/*
 * Shows a modal message box on the UI thread when called from any thread, and reports whether it
 * closed with a true result.
 */
using System.Windows;

namespace DriverTest.UIView
{
    public static class MessageBox_HX
    {
        /// <summary>
        /// 弹窗
        /// </summary>
        public static bool ShowDialog(string mesg, string title = "提示", EMessageBoxButton_HX style = EMessageBoxButton_HX.OK)
        {
            // Invoke blocks the caller until the dialog closes, and a null DialogResult counts as
            // false.
            return Application.Current.Dispatcher.Invoke(()=> {
                MessageBox_OKCancel mb = new MessageBox_OKCancel(mesg, title,style);
                return mb.ShowDialog() ?? false;
            });
        }
    }
}
