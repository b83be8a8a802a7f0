/*
 * Handles the events of a WPF calibration control. The timer-interval handlers and the adsorb and
 * release buttons all call MethodShowData, passing true or false. Unloading saves, sets updateEnd
 * and stops the alarm timer, in that order. Start runs one fixed sequence on the selected head's
 * axis set: safe position, a mapped target, back-and-forth cycles on two parallel tasks, and a
 * final liquid-detection step. It reports the outcome in one dialog from its finally block.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.WpfPropertyGrid;
using System.Windows.Documents;

namespace DriverTest.UIView
{
    /// <summary>
    /// Interaction logic for DeviceCalibrationElisa.xaml
    /// </summary>
    public partial class DeviceCalibrationElisa : UserControl
    {
        private void GripperCom_IntervalHandle(object sender, SignalChangedEventArgs e)
        {
        }

        private void TipsCom_IntervalHandle(object sender, EventArgs e)
        {
            // The tips interval passes true and the axis interval passes false to the same method,
            // matching the adsorb and release buttons below.
            MethodShowData(MethodAction.Instance, true);
        }

        private void AxisCom_IntervalHandle(object sender, EventArgs e)
        {
            MethodShowData(MethodAction.Instance, false);
        }

        private void cboSelectedChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and that case leaves currentAxesIndex
            // unchanged. Otherwise it shifts by one, so the first item gives axis index 1.
            if (this.channel.SelectedIndex >= 0)
            {
                this.currentAxesIndex = this.channel.SelectedIndex + 1;
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // SAVE is called with a null sender and null args, so it must not rely on them. Saving
            // happens before updateEnd is set and the alarm timer stops.
            this.SAVE(null, null);

            this.updateEnd = true;

            StopAlarmTimer(MethodAction.Instance);
        }

        private void Axis1Adsorb_Click(object sender, RoutedEventArgs e)
        {
            MethodShowData(MethodAction.Instance, true);
        }

        private void Axis1Release_Click(object sender, RoutedEventArgs e)
        {
            MethodShowData(MethodAction.Instance, false);
        }

        private void ApplyGlobalParam_Click(object sender, RoutedEventArgs e)
        {
            float value;

            // A value is accepted when it is above 0 and no more than 100. For example, "100" and
            // "0.5" pass, "0" fails the range check, and "abc" fails the parse.
            if (float.TryParse(tbGlobalSpeed.Text, out value))
            {
                if (value > 0 && value <= 100)
                {
                    MethodSet(MethodAction.Instance, value);
                }
                else
                {
                    MessageBox_HX.ShowDialog("速率输入超出范围，请正确输入1-100的范围值", "Warning", EMessageBoxButton_HX.OK);
                }
            }
            else
            {
                MessageBox_HX.ShowDialog("速率输入格式错误，请正确输入1-100的范围值", "Warning", EMessageBoxButton_HX.OK);
            }
        }

        private async void GoCleanWasteZone_Click(object sender, RoutedEventArgs e)
        {
        }

        private void Start(object sender, RoutedEventArgs e)
        {
            // The result starts as Failure and only the final detection step sets Success. Every
            // early return therefore reaches the Failure dialog in finally, showing whatever
            // AlarmInfo was set.
            HxResult hxResult = new HxResult() { Information = "", Result = ResultType.Failure };
            try
            {
                const int axisCount = 2;

                // The head's selected index is shifted by one to key AxisSets, so head 0 reads
                // entry 1.
                AxisSet axisSet = (AxisSet)this.nqvvPl6rFe.AxisSets[this.head.SelectedIndex + 1];
                if (axisSet == null)
                {
                    MessageBoxInvoke("该模组未配置Y1、Y2轴");
                    return;
                }

                // AxisSilver gives the Y axis that is paired with X in each two-axis move below.
                string axisY = axisSet.AxisSilver;

                //RomoveAxisY 安全位置
                string[] axis = new string[axisCount] { "X", axisY };
                // Enumerable.Repeat gives {10f, 10f}, so both X and the set's Y axis go to 10.
                if (!this.nqvvPl6rFe.MoveAbsSingleSync(axis, Enumerable.Repeat(10f, axis.Length).ToArray()))
                {
                    hxResult.AlarmInfo = "XY轴到安全位置过程出现故障，任务结束。";
                    return;
                }

                if (!this.nqvvPl6rFe.MoveAbsSingleSyncMap(447.0f, 423.5f, 100, true))
                {
                    hxResult.AlarmInfo = "XYZ轴移动到WR1项目位出现故障，任务结束。";
                    return;
                }

                axis = new string[axisCount] { "X", axisY };
                // Both axes go to 35, the lower end of the cycles that follow, with the same extra
                // arguments those cycles use.
                if (!this.nqvvPl6rFe.MoveAbsSingleSync(axis, Enumerable.Repeat(35f, axis.Length).ToArray(), 100, true, 60))
                {
                    hxResult.AlarmInfo = "XY轴到高速运转过程出现故障，任务结束。";
                    return;
                }

                // These back-and-forth moves run on background tasks, one per axis. They are waited
                // for before the synchronous move below starts. An exception inside them is
                // written to hxResult and ends the task.
                System.Threading.Tasks.Task[] loops = axis.Select(de => System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    try
                    {
                        // Each axis does three 35-then-50 passes and ends at 50, while the other
                        // axis runs at the same time on its own task.
                        for (int i = 0; i < 3; i++)
                        {
                            this.nqvvPl6rFe.MoveAbsSingle(de, 35, 100, true, 60);
                            this.nqvvPl6rFe.MoveAbsSingle(de, 50, 100, true, 60);
                        }
                    }
                    catch (Exception ex)
                    { hxResult.AlarmInfo = ex.Message; }
                })).ToArray();
                // This blocks the calling thread until both loops finish. The tasks cannot return
                // from Start themselves, so an error they caught is detected here through
                // AlarmInfo.
                System.Threading.Tasks.Task.WaitAll(loops);
                if (!string.IsNullOrEmpty(hxResult.AlarmInfo))
                    return;

                // Both axes are sent to 50, the position where the loops left them.
                if (!this.nqvvPl6rFe.MoveAbsSingleAsync(axis, Enumerable.Repeat(50f, axis.Length).ToArray()))
                {
                    hxResult.AlarmInfo = "XY轴高速拉伸过程出现故障，任务结束";
                    return;
                }

                // X and the set's Z axis are the axes handed to SOPALiqDet.
                string[] axesOnlyXYZ = new string[axisCount] { "X", axisSet.AxisZ };

                List<Func<object>> actions_Move = new List<Func<object>>();
                for (int i = 0; i < axisCount; i++)
                {
                    // The set's channel axes are indexed up to axisCount - 1, so the set must hold
                    // at least two channels.
                    string tag = axisSet.AxisChoiceChannelS[i];

                    // tag is a fresh local on each pass, so each lambda captures its own channel
                    // axis rather than the last one. Each action moves that axis to 35 through
                    // this.YIRvVobfIP.
                    actions_Move.Add(() => this.YIRvVobfIP.MoveAbsSingleSync(tag, 35, true));
                }

                // Success depends only on the returned bool, and alarmCodes is not read here.
                if (this.YIRvVobfIP.SOPALiqDet(out AlarmCodeType[] alarmCodes, axesOnlyXYZ, 100, 10, false, actions_Move))
                {
                    hxResult.Result = ResultType.Success;
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // One dialog is shown per run. If an exception occurs, Result is still Failure, so
                // the Failure dialog appears before the exception is rethrown.
                if (hxResult.Result == ResultType.Success)
                {
                    MessageBox_HX.ShowDialog("WR1 Start done", "Info", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Abort)
                {
                    MessageBox_HX.ShowDialog("WR1 Start Abort", "Warning", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Failure)
                {
                    MessageBox_HX.ShowDialog("WR1 Start Failure：" + hxResult.AlarmInfo, "Error", EMessageBoxButton_HX.OK);
                }
            }
        }

        private void TBD_Click(object sender, RoutedEventArgs e)
        {
            MessageBox_HX.ShowDialog("开发中...", "Info", EMessageBoxButton_HX.OK);
        }

        private void XReset_Click(object sender, RoutedEventArgs e)
        {
            // The boolean from resetting "W0_G3" with argument 60 selects 成功 or 失败 in the message.
            bool ret = this.grippersComp.ResetDevice("W0_G3", 60);

            MessageBoxInvoke("Xreset复位" + (ret ? "成功" : "失败"));
        }

        private async void Rd_Robot_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
