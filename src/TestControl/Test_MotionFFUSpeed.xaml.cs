/*
 * Hosts a WPF test panel where the user edits an FFU speed in a property grid and sends it to the
 * driver, with the outcome reported in a dialog. While the control is loaded, a one-second timer
 * reads MethodAction.Instance.FFUSpeedValue and shows it on the UI thread. Unloading stops that
 * polling.
 */
using DriverLib;
using DriverLib.Engine;
using DriverLibrary;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace DriverTest.UIView.TestControl
{
    [PropertyChanged.AddINotifyPropertyChangedInterface]
    public partial class Test_MotionFFUSpeed : UserControl
    {
        private System.Timers.Timer m_updateStatusTimer = null;

        private FFUSpeedParam m_FFUspeedParam = new FFUSpeedParam();

        public Test_MotionFFUSpeed()
        {
            InitializeComponent();

            // Grid edits write straight into m_FFUspeedParam, which is the object whose Speed the
            // button handler sends.
            PropertyGrdid_FFUSpeed.SelectedObject = m_FFUspeedParam;

            m_updateStatusTimer = new System.Timers.Timer();
            m_updateStatusTimer.Interval = 1000;
            m_updateStatusTimer.Elapsed += M_updateStatusTimer_Elapsed;
        }

        private void M_updateStatusTimer_Elapsed(object e, System.Timers.ElapsedEventArgs o)
        {
            // Stopping before the UI update and restarting after keeps ticks from piling up while
            // Dispatcher.Invoke waits on the UI thread.
            m_updateStatusTimer.Stop();
            Dispatcher.Invoke(() =>
            {
                txtCurrentStatus.Text = (MethodAction.Instance.FFUSpeedValue).ToString() + "r/m";
            });
            m_updateStatusTimer.Start();
        }

        private async void btn_FFUSpeed(object e, RoutedEventArgs o)
        {
            HxResult hr = new HxResult();

            // Runs the blocking driver call off the UI thread; hr is assigned inside the lambda
            // and read only after the await completes.
            await Task.Factory.StartNew(() =>
            {
                hr = MethodAction.Instance.FFUSpeed(m_FFUspeedParam.Speed);
            });
            // A result type other than these three shows no dialog.
            if (hr.Result == ResultType.SUCCESS)
            {
                MessageBox_HX.ShowDialog("执行命令成功。", "执行测试工具命令", EMessageBoxButton_HX.OK);
            }
            else if (hr.Result == ResultType.TIMEOUT)
            {
                MessageBox_HX.ShowDialog("执行命令超时。", "执行测试工具命令", EMessageBoxButton_HX.OK);
            }
            else if (hr.Result == ResultType.ERROR)
            {
                MessageBox_HX.ShowDialog("执行命令出错。" + hr.AlarmInfo, "执行测试工具命令", EMessageBoxButton_HX.OK);
            }
        }

        private void btn_OnUnloadCommand(object e, RoutedEventArgs o)
        {
            m_updateStatusTimer?.Stop();
        }

        private void btn_OnLoadCommand(object e, RoutedEventArgs o)
        {
            // Polling begins only once the control is loaded, and btn_OnUnloadCommand stops it
            // again.
            m_updateStatusTimer.Start();
        }
    }

    public class FFUSpeedParam
    {
        public int Speed { get; set; }

        public FFUSpeedParam()
        {
            Speed = 0;
        }
    }
}
