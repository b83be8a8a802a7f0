/*
 * Provides a WPF test panel for a sterilizing lamp driver. A property grid edits a parameter
 * object whose status and id are sent to the driver when the button is clicked. The send runs off
 * the UI thread, and failure, timeout or alarm results are reported in a dialog. While the control
 * is loaded, a timer polls the driver's lamp status once a second and shows it as on or off.
 */
using DriverLib.Engine;
using DriverManager;
using PropertyChanged;
using System;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView.TestControl
{
    /// <summary>
    /// Test_MotionSterilizingLamp.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class Test_MotionSterilizingLamp : UserControl
    {
        private SterilizingLampParam m_param;
        /// <summary>
        /// Thread-pool timer that is created stopped, then started on Loaded and stopped on
        /// Unloaded.
        /// </summary>
        private System.Timers.Timer AutoTimer;
        public Test_MotionSterilizingLamp()
        {
            InitializeComponent();
            m_param = new SterilizingLampParam();
            PropertyGrdid_SterilizingLamp.SelectedObject = m_param;

            AutoTimer = new System.Timers.Timer();
            AutoTimer.Interval = 1000;
            AutoTimer.Elapsed += AutoTimer_Elapsed;
        }

        private void AutoTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping before the refresh and restarting after it keeps ticks from piling up when
            // the dispatcher is slow.
            AutoTimer.Stop();
            // Elapsed runs on a pool thread, so the text block can only be updated through the
            // dispatcher.
            Dispatcher.Invoke(() =>
            {
                ucRefreshSatus();
            });
            AutoTimer.Start();
        }

        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            HxResult synKeyResult = new HxResult();
            // The driver call runs on a background task so the UI stays responsive. Awaiting the
            // task ensures the result is assigned before it is checked.
            Task t = new Task(delegate
            {
                synKeyResult = DriverLib.Engine.MethodAction.Instance.SterilizingLamp(m_param.Status, m_param.Id);
            });

            t.Start();
            await t;
            // Only failure, timeout and alarm results show a dialog; any other result is silent.
            if (synKeyResult.Result == ResultType.Failure)
            {
                MessageBox_HX.ShowDialog("指令执行失败", "警告", EMessageBoxButton_HX.OK);
            }
            else if (synKeyResult.Result == ResultType.Timeout)
            {
                MessageBox_HX.ShowDialog("指令执行超时", "警告", EMessageBoxButton_HX.OK);
            }
            else if (synKeyResult.Result == ResultType.AlarmFFEM)
            {
                MessageBox_HX.ShowDialog("指令执行失败,原因:" + synKeyResult.AlarmInfo, "警告", EMessageBoxButton_HX.OK);
            }
        }


        #region 双向绑定界面
        private void mainGroupBox_Unloaded(object sender, RoutedEventArgs e)
        {
            if (AutoTimer != null)
                AutoTimer.Stop();
        }

        private void mainGroupBox_Loaded(object sender, RoutedEventArgs e)
        {
            AutoTimer.Start();
        }

        private void ucRefreshSatus()
        {
            txtCurrentStatus.Text = (DriverLib.Engine.MethodAction.Instance.SterilizingLampStatus) == true ? "灭菌灯状态  开" : "灭菌灯状态  关";
        }
        #endregion

    }
}
