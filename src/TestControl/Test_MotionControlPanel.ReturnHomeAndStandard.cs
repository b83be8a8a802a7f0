/*
 * Handles the panel's two return buttons: each runs a Home move on the shared MethodAction
 * instance off the UI thread, then reports an alarm, timeout or error in a modal dialog.
 */
using DriverLib.Engine;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView.TestControl
{
    /// <summary>
    /// Interaction logic for Test_MotionControlPanel.xaml
    /// </summary>
    public partial class Test_MotionControlPanel : UserControl
    {
        private async void Btn_Return_Home(object sender, RoutedEventArgs e)
        {
            var ret = new HxResult();
            // The Home call returns only when the move ends, so it runs on a pool thread; the
            // await resumes on the UI thread, where the dialog can be shown.
            await Task.Factory.StartNew(() => { ret = ReturnHome(); });
            ShowReturnResult(ret);
        }

        private async void Btn_Return_Standard(object sender, RoutedEventArgs e)
        {
            var ret = new HxResult();
            // Same flow as the home button, and it shares ShowReturnResult, so failures show the
            // same messages.
            await Task.Factory.StartNew(() => { ret = ReturnStandard(); });
            ShowReturnResult(ret);
        }

        private static void ShowReturnResult(HxResult ret)
        {
            // Only Alarm, Timeout and Error open a dialog; any other result, including success,
            // returns silently.
            var isAlarm = ret.Result == ResultType.Alarm;
            if (isAlarm)
            {
                MessageBox_HX.ShowDialog("返零警告！", "ERR-提示", EMessageBoxButton_HX.OK);
            }
            else
            {
                var isTimeout = ret.Result == ResultType.Timeout;
                if (isTimeout)
                {
                    MessageBox_HX.ShowDialog("返零超时！", "ERR-提示", EMessageBoxButton_HX.OK);
                }
                else
                {
                    var isError = ret.Result == ResultType.Error;
                    if (isError)
                    {
                        // Only the error case appends AlarmInfo, so the reported code is shown.
                        MessageBox_HX.ShowDialog($"{"返零错误：ErrorCode:"}{ret.AlarmInfo}", "ERR-提示", EMessageBoxButton_HX.OK);
                    }
                }
            }
        }

        /// <summary>Moves the first arm to the origin.</summary>
        private HxResult ReturnHome()
        {
            return MethodAction.Instance.Home(new HomeMParam());
        }

        /// <summary>Moves the first arm to the standard position the repeat tests return to.</summary>
        private HxResult ReturnStandard()
        {
            // Same Home call as ReturnHome, but with explicit axis targets instead of the
            // parameter defaults.
            return MethodAction.Instance.Home(new HomeMParam { xAxisVal = 100, yAxisVal = 100, zAxisVal = 50 });
        }
    }
}
