using System.Windows;
using System.Windows.Input;
using System.Collections.Generic;
using System.Linq;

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
        /// <summary>
        /// The running application.
        /// </summary>
        public static App Instance => (App)Current;

        /// <summary>
        /// A communication channel of the device's pumps.
        /// </summary>
        public class CommChannelInfo
        {
            public int Channel { get; set; }
        }

        /// <summary>
        /// The device's communication channels: one for each channel of its head.
        /// </summary>
        public List<CommChannelInfo> m_CommInfoList { get; } = Enumerable.Range(1, DriverLib.Engine.MethodAction.Instance.GetSystemHead()).Select(i => new CommChannelInfo { Channel = i }).ToList();
    }
}
