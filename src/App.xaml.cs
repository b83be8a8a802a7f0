using System.Windows;

namespace DriverTest.UIView
{
    public partial class App : Application
    {
        /// <summary>The main window, which holds the device's software information.</summary>
        public static MainWindow GetMainView()
        {
            return (MainWindow)Current.MainWindow;
        }
    }
}
