/*
 * A WPF test panel for a floodlight. A property grid edits a FloodlightParam, and the button sends
 * its Status and Id to MethodAction.Instance.Floodlight on a background task, showing a dialog for
 * timeout, busy or alarm results. A one-second timer polls FloodlightStatus and writes it to
 * txtCurrentStatus through the Dispatcher. The timer runs only between the Load and Unload
 * handlers.
 */
using DriverLib.Engine;
using System;
using System.Timers;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using PropertyChanged;

namespace DriverTest.UIView.TestControl
{
    /// <summary>
    /// Test_MotionFloodlight.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class Test_MotionFloodlight : UserControl
    {

        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread, so its handler must reach
        /// controls through the Dispatcher.
        /// </summary>
        Timer MotTimer;
        FloodlightParam Floodlight_param;


        public Test_MotionFloodlight()
        {
            Floodlight_param = new FloodlightParam();


            MotTimer = new Timer();

            InitializeComponent();

            // The grid edits this same instance, so the button click reads whatever values the
            // user last entered.
            PropertyGrdid_Floodlight.SelectedObject = Floodlight_param;

            MotTimer.Interval = 1000;
            MotTimer.Elapsed += MotTimer_Elapsed;
        }

        private void MotTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping and restarting around the work keeps ticks from overlapping while
            // Dispatcher.Invoke blocks, so the next poll starts about a second after this one
            // ends.
            MotTimer.Stop();

            if (false == MethodAction.Instance.FloodlightStatus)
            {
                this.Dispatcher.Invoke(() => {
                    txtCurrentStatus.Text = "关";

                });
            }
            else
            {
                this.Dispatcher.Invoke(() => {
                    txtCurrentStatus.Text = "开";

                });
            }

            MotTimer.Start();
        }

        private async void BtnFloodlight_Click(object sender, RoutedEventArgs e)
        {
            HxResult result = new HxResult();

            // The device call runs off the UI thread, and the code after the await resumes on it,
            // so the dialogs can be shown directly.
            await Task.Factory.StartNew(() =>
            {
                result = MethodAction.Instance.Floodlight(Floodlight_param.Status, Floodlight_param.Id);

            });

            // Any other result type shows nothing.
            if (result.Result == ResultType.Timeout)
            {
                MessageBox_HX.ShowDialog("", "", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.Busy)
            {
                MessageBox_HX.ShowDialog("", "", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.Alarm)
            {
                MessageBox_HX.ShowDialog("" + result.AlarmInfo, "", EMessageBoxButton_HX.OK);
            }

        }

        private void Unload(object sender, RoutedEventArgs e)
        {
            MotTimer?.Stop();
        }

        private void Load(object sender, RoutedEventArgs e)
        {
            // Load can fire again after Unload, which restarts the same timer.
            MotTimer.Start();
        }
    }

    
    public class FloodlightParam
    {

        public int Id { get; set; }

        public int Status { get; set; }

        public FloodlightParam()
        {
            Id = 1;
            Status = 0;
        }

    }

}
