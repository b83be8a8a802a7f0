/*
 * Handlers for the control's automatic tension and main motor PES test buttons each send one
 * command through a static operate class and report the outcome in a dialog. Each handler runs its
 * blocking call inside Task.Factory.StartNew, awaits it, and then, back on the UI thread, maps the
 * returned HxResult to a message for success, timeout, or failure with the alarm text. The
 * handlers share no state with each other. Only the set handler takes input, the object returned
 * by MortorPesTestParaModel.GetInstance(). A result value other than the three checked ones shows
 * no dialog.
 */
using DriverLib.Engine;
using DriverManager.MotionPara;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView.TestControl
{
    /// <summary>
    /// Test_MotionControlPanel.xaml 的交互逻辑
    /// </summary>
    public partial class Test_MotionControlPanel : UserControl
    {
        /// <summary>
        /// Sends the automatic tension command through CliSysSetOperate, unlike the handlers below,
        /// which go through CliMotionDebugOperate.
        /// </summary>
        private async void AutoTension_Click(object sender, RoutedEventArgs e)
        {
            // This placeholder is replaced by the worker's return value before it is read, because
            // the await below waits until the assignment inside the task has run.
            HxResult result = new HxResult();
            // Running the call on a thread-pool task keeps the WPF dispatcher free while the
            // command waits for its reply. The await then resumes on the UI thread, which is what
            // lets the dialog be shown.
            await Task.Factory.StartNew(() => {
                result = CliSysSetOperate.AutoTension();
            });
            if (result.Result == DriverLib.Engine.ResultType.EXECUTE_SUCCESS)
            {
                MessageBox_HX.ShowDialog("execute success!", "Message", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == DriverLib.Engine.ResultType.TIMEOUT)
            {
                MessageBox_HX.ShowDialog("send order timeout!", "Message", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == DriverLib.Engine.ResultType.FAIL)
            {
                // On failure the dialog shows the result's alarm text, prefixed with [DriverTest],
                // so the user sees why the command was rejected.
                MessageBox_HX.ShowDialog($"[DriverTest]:{result.AlarmInfo}", "Message", EMessageBoxButton_HX.OK);
            }
        }

        /// <summary>
        /// Uses the same flow as the tension handler to issue the PES test query command.
        /// </summary>
        private async void MainMotor_PesTestQuery_Click(object sender, RoutedEventArgs e)
        {
            HxResult result = new HxResult();
            await Task.Factory.StartNew(() =>
            {
                result = CliMotionDebugOperate.MainMotor_PesTestQuery();
            });
            if (result.Result == DriverLib.Engine.ResultType.EXECUTE_SUCCESS)
            {
                MessageBox_HX.ShowDialog("execute success!", "Message", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.TIMEOUT)
            {
                MessageBox_HX.ShowDialog("send order timeout!", "Message", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.FAIL)
            {
                MessageBox_HX.ShowDialog($"[DriverTest]:{result.AlarmInfo}", "Message", EMessageBoxButton_HX.OK);
            }
        }

        /// <summary>
        /// Issues the PES test start command, then reports the result in the same way.
        /// </summary>
        private async void MainMotor_PesTestStart_Click(object sender, RoutedEventArgs e)
        {
            HxResult result = new HxResult();
            await Task.Factory.StartNew(() =>
            {
                result = CliMotionDebugOperate.MainMotor_PesTestStart();
            });
            if (result.Result == DriverLib.Engine.ResultType.EXECUTE_SUCCESS)
            {
                MessageBox_HX.ShowDialog("execute success!", "Message", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.TIMEOUT)
            {
                MessageBox_HX.ShowDialog("send order timeout!", "Message", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.FAIL)
            {
                MessageBox_HX.ShowDialog($"[DriverTest]:{result.AlarmInfo}", "Message", EMessageBoxButton_HX.OK);
            }
        }

        /// <summary>
        /// Issues the PES test end command, with the same three-way result reporting.
        /// </summary>
        private async void MainMotor_PesTestEnd_Click(object sender, RoutedEventArgs e)
        {
            HxResult result = new HxResult();
            await Task.Factory.StartNew(() => {
                result = CliMotionDebugOperate.MainMotor_PesTestEnd();
            });
            if (result.Result == DriverLib.Engine.ResultType.EXECUTE_SUCCESS)
            {
                MessageBox_HX.ShowDialog("execute success!", "Message", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.TIMEOUT)
            {
                MessageBox_HX.ShowDialog("send order timeout!", "Message", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.FAIL)
            {
                MessageBox_HX.ShowDialog($"[DriverTest]:{result.AlarmInfo}", "Message", EMessageBoxButton_HX.OK);
            }
        }

        private async void MainMotor_PesTestSet_Click(object sender, RoutedEventArgs e)
        {
            HxResult result = new HxResult();
            await Task.Factory.StartNew(() => {
                // The parameter object is fetched and read inside the worker task, so the command
                // sends whatever values it holds when the task runs.
                result = CliMotionDebugOperate.MainMotor_PesTestSet(MortorPesTestParaModel.GetInstance());
            });
            if (result.Result == DriverLib.Engine.ResultType.EXECUTE_SUCCESS)
            {
                MessageBox_HX.ShowDialog("execute success!", "Message", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.TIMEOUT)
            {
                MessageBox_HX.ShowDialog("send order timeout!", "Message", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.FAIL)
            {
                MessageBox_HX.ShowDialog($"[DriverTest]:{result.AlarmInfo}", "Message", EMessageBoxButton_HX.OK);
            }
        }
    }
}
