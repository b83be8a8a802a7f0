/*
 * Reads wind speed from a device through the MethodAction singleton, either once or in a repeating
 * background loop. A single read calls Anemograph(1) on a worker task, then puts the first detail
 * string in the text box and shows it in a dialog. The loop calls the same method on another task
 * until IsStop is set by the stop button, a failed read or missing data, and sends each value back
 * to the text box through the Dispatcher.
 */
using DriverLib.Engine;
using PropertyChanged;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView.TestControl
{
    /// <summary>
    /// Test_MotionAnemograph.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class Test_MotionAnemograph : UserControl
    {
        public Test_MotionAnemograph()
        {
            InitializeComponent();
        }

        private async void AutoScanBtn_Click(object sender, RoutedEventArgs e)
        {
            var getResult = new HxResult();
            // The device call blocks, so it runs off the UI thread; after the await the method
            // continues on the UI thread, which lets the controls below be set directly.
            await Task.Factory.StartNew(() =>
            {
                getResult = MethodAction.Instance.Anemograph(1);
            });
            // Any result other than OK, Busy or Error ends the method without a message.
            if (getResult.Result == ResultType.OK)
            {
              
                txtCurrentValue.Text = getResult.Details?[0];
                MessageBox_HX.ShowDialog("最大风速：" + getResult.Details?[0], "测试信息", EMessageBoxButton_HX.OK);
            }
            else if (getResult.Result == ResultType.Busy)
            {
               
                MessageBox_HX.ShowDialog("设备正在运行中,请稍后再试", "测试信息", EMessageBoxButton_HX.OK);
                return;
            }
            else if (getResult.Result == ResultType.Error)
            {
             
                MessageBox_HX.ShowDialog("获取失败" + getResult.AlarmInfo, "测试信息", EMessageBoxButton_HX.OK);
                return;
            }
        }

        public bool IsStop { get; set; }
        private Task repeatTask;

        //获取风速
        private void RepeadReat_Click(object sender, RoutedEventArgs e)
        {
            // While a loop is still running, a second click does nothing, so two loops never poll
            // the device at once.
            if (repeatTask != null && !repeatTask.IsCompleted)
            {
                return;
            }
            // The flag is reset here because a stop click or an earlier failure leaves it true,
            // and the new loop would otherwise exit at once.
            IsStop = false;
            var result = new HxResult();
            repeatTask = Task.Factory.StartNew(() =>
            {
                while (!IsStop)
                {
                    result = MethodAction.Instance.Anemograph(1);
                    if (result.Result == ResultType.OK)
                    {
                        if (result.Details == null)
                        {
                            IsStop = true;
                            MessageBox_HX.ShowDialog("未获取到风速数据", "测试信息", EMessageBoxButton_HX.OK);
                            return;
                        }
                        // The first detail is parsed as a float, so text such as "3.50" is shown
                        // as "3.5".
                        var value = float.Parse(result.Details[0]);
                        // Invoke waits until the text box is updated on the UI thread before the
                        // next read starts.
                        this.Dispatcher.Invoke(() =>
                        {
                            this.txtCurrentValue.Text = value.ToString();
                        });
                    }
                    else
                    {
                        this.Dispatcher.Invoke(() =>
                        {
                            MessageBox_HX.ShowDialog("获取失败" + result.AlarmInfo, "测试信息", EMessageBoxButton_HX.OK);
                        });
                        IsStop = true;
                    }
                }
            });
        }

        private void StopRepeadBtn_Click(object sender, RoutedEventArgs e)
        {
            // The flag is checked only at the top of each pass, so a read already in progress
            // finishes and can still update the text box.
            IsStop = true;
        }
    }
}
