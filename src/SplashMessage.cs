using System;
using System.Windows;

namespace DriverTest.UIView
{
    /// <summary>
    /// A short notice to the operator, shown without stopping the caller.
    /// </summary>
    public static class SplashMessage
    {
        public static void ShowInfo(string message)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() => MessageBox.Show(message)));
        }
    }
}
