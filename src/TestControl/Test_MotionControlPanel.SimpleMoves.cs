/*
 * Three button click handlers each run one motion call on a new CtrlMotionModel in a background
 * task, await it, and then report the returned HxResult in a modal dialog. Because the await
 * resumes on the UI thread's context, the dialogs are shown from the UI thread. A Success, Fail or
 * Alarm result each gets its own message. Any other result value shows no dialog.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DriverLib.Engine;
using DriverCtrl.Instruction;
using PropertyChanged;

namespace DriverTest.UIView.TestControl
{
    public partial class Test_MotionControlPanel : UserControl
    {
        private async void BtnSimpleMoveAbsolute_OnClick(object sender, RoutedEventArgs e)
        {
            // The variable is initialised here because it is only assigned inside the lambda, and
            // the compiler does not count that assignment when the value is read after the await.
            HxResult hxResult = new HxResult();
            // The blocking motion call runs on a thread-pool thread so the UI stays responsive
            // while the click handler awaits it.
            await Task.Factory.StartNew(() =>
            {
                // A new model is created on each click, so clicks share no model state.
                CtrlMotionModel objMotion = new CtrlMotionModel();
                hxResult = objMotion.SimpleMoveAbsolute();
            });

            if (ResultType.Success == hxResult.Result)
            {
                MessageBox_HX.ShowDialog("运动成功！", "提示", EMessageBoxButton_HX.OK);
            }
            else if (ResultType.Fail == hxResult.Result)
            {
                MessageBox_HX.ShowDialog("运动失败！", "提示", EMessageBoxButton_HX.OK);
                return;
            }
            else if (ResultType.Alarm == hxResult.Result)
            {
                // The alarm message puts the model's AlarmInfo text after the fixed prefix.
                MessageBox_HX.ShowDialog($"{"运动捕获到报警！---"}{hxResult.AlarmInfo}", "提示", EMessageBoxButton_HX.OK);
            }
        }

        private async void Btn_99999999_OnClick(object sender, RoutedEventArgs e)
        {
            HxResult hxResult = new HxResult();
            // Same flow as the absolute move, but calls SimpleMove99999999 on a new model.
            await Task.Factory.StartNew(() =>
            {
                CtrlMotionModel objMotion = new CtrlMotionModel();
                hxResult = objMotion.SimpleMove99999999();
            });

            if (ResultType.Success == hxResult.Result)
            {
                MessageBox_HX.ShowDialog("运动成功！", "提示", EMessageBoxButton_HX.OK);
            }
            else if (ResultType.Fail == hxResult.Result)
            {
                MessageBox_HX.ShowDialog("运动失败！", "提示", EMessageBoxButton_HX.OK);
                return;
            }
            else if (ResultType.Alarm == hxResult.Result)
            {
                MessageBox_HX.ShowDialog($"{"运动捕获到报警！---"}{hxResult.AlarmInfo}", "提示", EMessageBoxButton_HX.OK);
            }
        }

        private async void BtnSimpleMoveRelative_OnClick(object sender, RoutedEventArgs e)
        {
            HxResult hxResult = new HxResult();
            // Same flow again, calling SimpleMoveRelative; the result is reported the same way.
            await Task.Factory.StartNew(() =>
            {
                CtrlMotionModel objMotion = new CtrlMotionModel();
                hxResult = objMotion.SimpleMoveRelative();
            });

            if (ResultType.Success == hxResult.Result)
            {
                MessageBox_HX.ShowDialog("运动成功！", "提示", EMessageBoxButton_HX.OK);
            }
            else if (ResultType.Fail == hxResult.Result)
            {
                MessageBox_HX.ShowDialog("运动失败！", "提示", EMessageBoxButton_HX.OK);
                return;
            }
            else if (ResultType.Alarm == hxResult.Result)
            {
                MessageBox_HX.ShowDialog($"{"运动捕获到报警！---"}{hxResult.AlarmInfo}", "提示", EMessageBoxButton_HX.OK);
            }
        }
    }
}
