using System.Windows;
using System.Windows.Input;

namespace DriverTest.UIView
{
    public partial class App : Application
    {
        public static void ShowErrorMessage(string message)
        {
            MessageBox_HX.ShowDialog(message);
        }

        /// <summary>While a long job runs the application shows the wait cursor.</summary>
        public static void ShowLoadingControl()
        {
            Mouse.OverrideCursor = Cursors.Wait;
        }

        public static void HideLoadingControl()
        {
            Mouse.OverrideCursor = null;
        }
        /// <summary>The main window, which holds the device's software information.</summary>
        public static MainWindow GetMainView()
        {
            return (MainWindow)Current.MainWindow;
        }
    }
}
