/*
 * Handles the buttons and events of a WPF calibration control that drives motor axes through
 * driver objects held by the class. Most handlers pass a fixed instance, an axis or a channel on
 * to these objects. Some of them first check input or a selection. Handlers that might block run
 * their driver calls inside Task.Run and reach the UI through a dispatcher or a message box. The
 * cleaning test runs a fixed chain of moves and then a purification step, and its finally block
 * picks the closing dialog from the outcome.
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
using System.Windows.Threading;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibration.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibration : UserControl
    {
        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Only the first axis in AxisCollect is passed to EncoderSet.
            HXAxis axis = enRWY263v6.AxisCollect[0];
            int result = enRWY263v6.EncoderSet(axis);
        }

        private async void EncoderSet(object sender, RoutedEventArgs e)
        {
            // Any exception is caught inside the lambda and shown through ShowMessageBoxs, so the
            // awaited task does not rethrow it into this async void handler.
            await Task.Run(() =>
            {
                try
                {
                    HXAxis axis = enRWY263v6.AxisCollect[0];
                    // The instance handle goes in as Int32, together with the axis's coordinate
                    // number and the value 1.
                    int res = MotorDriverBus.epc_adc_encoder_set_int8((Int32)MethodAction.Instance, axis.AxCoordinateInfo.AxCoordinateNum, 1);
                }
                catch (Exception err)
                {
                    ShowMessageBoxs(err.Message);
                }
            });
        }
        private void OnDataHandleAction(object sender, SignalChangedEventArgs e)
        {
        }

        private void Odml1_Click(object sender, EventArgs e)
        {
            // This handler and Odml2_Click differ only in the flag passed to SucEncoderSet: this
            // one passes true and Odml2_Click passes false.
            SucEncoderSet(MethodAction.Instance, true);
        }

        private void Odml2_Click(object sender, EventArgs e)
        {
            SucEncoderSet(MethodAction.Instance, false);
        }

        private void CboxConferenceType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so selectedChannel keeps its old
            // value; otherwise it is one-based, so index 0 gives channel 1.
            if (channel.SelectedIndex >= 0)
            {
                selectedChannel = channel.SelectedIndex + 1;
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Window_Closed gets a null sender and null arguments here, so its own code must not
            // rely on them.
            Window_Closed(null, null);
            isClosing = true;
            Browser_BridgeInitializeByIFM(MethodAction.Instance);
        }

        #region Test
        private void Odml8(object sender, RoutedEventArgs e)
        {
            // Odml8 and Odml9 repeat Odml1_Click and Odml2_Click for routed-event buttons.
            SucEncoderSet(MethodAction.Instance, true);
        }

        private void Odml9(object sender, RoutedEventArgs e)
        {
            SucEncoderSet(MethodAction.Instance, false);
        }

        private void ButtonBase_OnClick1(object sender, RoutedEventArgs e)
        {
            float speed = 0;
            // Text that is not numeric, or a speed outside the range greater than 0 up to 100,
            // shows the dialog. For example, "100" is sent on, while "0" and "150" are rejected.
            if (float.TryParse(tbGlobalSpeed.Text, out speed) && speed > 0 && speed <= 100)
            {
                StepFrequencySet(MethodAction.Instance, speed);
            }
            else
            {
                MessageBox_HX.ShowDialog("速度必须>0.", "温馨提示", EMessageBoxButton_HX.OK);
            }
        }

        private void ButtonBase_OnClick2(object sender, RoutedEventArgs e)
        {
            // Result starts as Overtime, so every early return ends in the finally error dialog
            // together with AlarmInfo, and that includes the return for a missing channel.
            HxResult result = new HxResult() { Information = "", Result = ResultType.Overtime };
            try
            {
                // Only the first two tips and tanks are used; Array.Copy throws if Tips or Tanks
                // holds fewer than two elements.
                int count = 2;
                // The head index is shifted to be one-based, so no selection (-1) looks up key 0.
                AxisSet channel = MjVWdabiCj[head.SelectedIndex + 1];
                if (channel == null)
                {
                    MessageBox.Show("未选择通道！");
                    return;
                }
                if (!MjVWdabiCj.MoveToLimit(channel.ChannelNum, channel.AxCoordinateNum, 447.2f, 423.5f, 100, true))
                {
                    result.AlarmInfo = "请移载至乘免清洗杯左侧.";
                    return;
                }
                string[] items = new string[count];
                Array.Copy(channel.Tips, 0, items, 0, count);
                // Each target array repeats the position once per tip, which keeps positions and
                // tip names paired by index.
                if (!MjVWdabiCj.MoveAbsSingleSync(items, Enumerable.Repeat(35f, items.Length).ToArray(), 100, true, 60)) { result.AlarmInfo = "已回零点."; return; }
                // Alarm codes on each tip axis are cleared between the two moves.
                items.ToList().ForEach(s => zNbWrYowfP[s].axis.AlarmCodeList.Clear());
                if (!MjVWdabiCj.MoveAbsSingleAsync(items, Enumerable.Repeat(50f, items.Length).ToArray(), 0)) { result.AlarmInfo = "Tip3已回零点."; return; }

                string[] @str = new string[count];
                Array.Copy(channel.Tanks, 0, @str, 0, count);
                List<Func<object>> funcs = new List<Func<object>>();
                for (Int32 i = 0; i < count; i++)
                {
                    // A new local is made on each pass, so each closure keeps its own tip name
                    // instead of sharing i, which would equal count by the time the closures run.
                    string name = (string)channel.Tips[i];
                    funcs.Add(() => zNbWrYowfP[name].OctagonPurificationActionStep(40, (0.50f, 0.3f, 0, 0), (0.50f, 0.75f, 15, 15), 3, false));
                }
                AlarmCodeType[] alarmCodes = null;
                if (!zNbWrYowfP.DwXPurificationStep(ref alarmCodes, @str, 100, 10, false, funcs)) { result.Result = ResultType.Overtime; return; }
                result.Result = ResultType.Success;
            }
            catch (Exception) { throw; }
            finally
            {
                // The dialog is chosen from the final Result, including when an exception is
                // rethrown.
                if (result.Result == ResultType.Success)
                {
                    MessageBox_HX.ShowDialog("清洗完成.", "温馨提示", EMessageBoxButton_HX.OK);
                }
                else if (result.Result == ResultType.Conflict)
                {
                    MessageBox_HX.ShowDialog("连接中移载清洗提示.", "温馨提示", EMessageBoxButton_HX.OK);
                }
                else if (result.Result == ResultType.Overtime)
                {
                    MessageBox_HX.ShowDialog($"清洗错误.{result.AlarmInfo}", "温馨提示", EMessageBoxButton_HX.OK);
                }
            }
        }

        private void ButtonBase_OnClick3(object sender, RoutedEventArgs e)
        {
            MessageBox_HX.ShowDialog("非手动移载TIP盘.", "温馨提示", EMessageBoxButton_HX.OK);
        }

        private async void ButtonBase_OnClick4(object sender, RoutedEventArgs e)
        {
            await Task.Run(async () =>
            {
                HXAxis channel = enRWY263v6.ChannelCollect[55];
                if (channel == null)
                {
                    // This code runs on a pool thread, so the dialog is marshalled through
                    // KxMessageBox's dispatcher.
                    _ = KxMessageBox.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                    {
                        MessageBox_HX.ShowDialog("未找到Lean头.", "提示");
                    }));
                    return;
                }

                // 36000 passes with a 60000 ms delay take at least 36000 minutes, about 25 days.
                // MessageBox.Show waits until it is closed, so each pass also lasts as long as its
                // dialog stays open.
                for (int i = 0; i < 36000; i++)
                {
                    var result = enRWY263v6.DriverSetMaxSpeed(true, channel, 20);
                    MessageBox.Show($"{i}_设置最大速度_{result}_{channel.DriverInfo.DriverNum}");
                    await Task.Delay(60000);
                }
            });
        }

        private void ButtonBase_OnClick6(object sender, RoutedEventArgs e)
        {
            // The first key of kvCWc13kJU is checked with the argument 60, and the dialog shows 开
            // for true and 关 for false.
            bool result = CheckTipsPresentStatus(kvCWc13kJU, kvCWc13kJU.keys[0], 60);
            MessageBox.Show($"感应状态.{(result ? "开" : "关")}");
        }

        async void ButtonBase_OnClick7(object sender, RoutedEventArgs e)
        {
            await Task.Run(() =>
            {
            });
        }
        async void ButtonBase_OnClick8(object sender, RoutedEventArgs e)
        {
            await Task.Run(() =>
            {
            });
        }
        async void ButtonBase_OnClick9(object sender, RoutedEventArgs e)
        {
            await Task.Run(() =>
            {
            });
        }
        #endregion
    }
}
