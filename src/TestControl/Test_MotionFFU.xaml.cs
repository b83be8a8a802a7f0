/*
 * A WPF control lets the user send an FFU command with an integer status edited in a property
 * grid, and shows the current FFU state about once a second. The constructor binds an FFUParam to
 * the grid and sets up a one-second timer; Loaded starts the timer and Unloaded stops it. The
 * button runs the FFU call off the UI thread and then shows a dialog based on the result.
 */
using DriverLib.Engine;
using PropertyChanged;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView.TestControl
{
    [AddINotifyPropertyChangedInterface]
    public partial class Test_MotionFFU : UserControl
    {
        FFUParam ffuParam;

        System.Timers.Timer _timerFFUStatus = new System.Timers.Timer();

        public Test_MotionFFU()
        {
            InitializeComponent();

            ffuParam = new FFUParam();

            PropertyGrdid_FFU.SelectedObject = ffuParam;

            _timerFFUStatus.Interval = 1000;
            _timerFFUStatus.Elapsed += _timerFFUStatus_Elapsed;
        }

        private void _timerFFUStatus_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The timer fires on a thread-pool thread, hence Dispatcher.Invoke; stopping first
            // keeps a slow UI thread from stacking overlapping ticks.
            _timerFFUStatus.Stop();

            this.Dispatcher.Invoke(() =>
            {
                txtCurrentStatus.Text = MethodAction.Instance.FFUStatus ? "开" : "关";
            });
            _timerFFUStatus.Start();
        }


        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            HxResult resultBase = new HxResult();
            // Awaiting keeps the UI responsive, and the code after the await resumes on the UI
            // thread, so the dialogs are safe to show; a result other than the three checked shows
            // nothing.
            await Task.Factory.StartNew(() =>
            {
                resultBase = MethodAction.Instance.FFU((int)ffuParam.Status);
            });

            if (resultBase.Result == ResultType.STA_OK)
            {
                MessageBox_HX.ShowDialog("FFU操作完成！", "提示", EMessageBoxButton_HX.OK);
                return;
            }

            if (resultBase.Result == ResultType.STA_Error)
            {
                MessageBox_HX.ShowDialog($"FFU开启错误！{resultBase.AlarmInfo}", "提示", EMessageBoxButton_HX.OK);
                return;
            }

            if (resultBase.Result == ResultType.STA_Cancel)
            {
                MessageBox_HX.ShowDialog("FFU初始化已取消！", "提示", EMessageBoxButton_HX.OK);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            _timerFFUStatus.Start();
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            _timerFFUStatus?.Stop();
        }
    }

    public class FFUParam
    {
        public int Status { get; set; }

        public FFUParam()
        {
            // Zero is the status sent if the grid is never edited.
            Status = 0;
        }
    }
}
