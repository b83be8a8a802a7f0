/*
 * Code-behind event handlers for a calibration panel that drives motion axes, tip channels and a
 * motor bus through the driver objects held in this control's fields. Most handlers take the head
 * from the 1-based position of the head selection and the channel from the channel selection,
 * resolve an AxisSet, then call pause, stop, move, tip-check or liquid-detection routines and
 * report results through message calls. The liquid-detection test runs a fixed chain of moves,
 * stopping at the first failure, and shows one closing dialog from its finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;
using DriverLibrary;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationNucleicAcid_2.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
        private void PauseResumeHeadAxes(object e, RoutedEventArgs o)
        {
            bool result = true;
            // Head numbers are 1-based, so selection index 0 asks for head 1; with nothing
            // selected the request is for head 0.
            AxisSet axisSet = (AxisSet)this.YFD9Q36vou.TryGetAxisSet(this.head.SelectedIndex + 1);
            // The button label doubles as the pause state: the first label pauses gantry and
            // channel axes and switches to the second label, and the second label continues them
            // and switches back.
            if (this.idBtnXYZPause.Content.ToString() == (string)DGBqYYs6S5e230bjijZ(2540))
            {
                this.idBtnXYZPause.Content = DGBqYYs6S5e230bjijZ(2548);
                result &= PauseAxes(this.YFD9Q36vou, GetGantryAxes(axisSet));
                result &= PauseAxes(this.YFD9Q36vou, GetChannelAxes(axisSet));
            }
            else if (this.idBtnXYZPause.Content.ToString() == (string)DGBqYYs6S5e230bjijZ(2548))
            {
                this.idBtnXYZPause.Content = DGBqYYs6S5e230bjijZ(2540);
                result &= ContinueAxes(this.YFD9Q36vou, GetGantryAxes(axisSet));
                result &= ContinueAxes(this.YFD9Q36vou, GetChannelAxes(axisSet));
            }
        }

        private void btnAlarmSearchOff_Click(object e, RoutedEventArgs o) => SetAlarmCodeSearch(MethodAction.Instance, false);

        private void btnAlarmSearchOn_Click(object e, RoutedEventArgs o) => SetAlarmCodeSearch(MethodAction.Instance, true);

        private void OnAlarmSearchEnabled(object e, EventArgs o) => SetAlarmCodeSearch(MethodAction.Instance, true);

        private void OnAlarmSearchDisabled(object e, EventArgs o) => SetAlarmCodeSearch(MethodAction.Instance, false);

        private void ApplyGlobalSpeed(object e, RoutedEventArgs o)
        {
            // Accepts only a parsed value in (0, 100]: "0" and "abc" show the warning, while "100"
            // and "0.5" are applied.
            if (!(float.TryParse(this.tbGlobalSpeed.Text, out float speedValue) && speedValue > 0f && speedValue <= 100f))
                MessageBox_HX.ShowDialog("速度值不合理，请重新设置", "提示", EMessageBoxButton_HX.OK);
            else
                SetGlobalSpeed(MethodAction.Instance, speedValue);
        }

        ////确定操作头
        private void OnChannelSelected(object e, SelectionChangedEventArgs o)
        {
            // SelectedIndex is -1 when nothing is selected; otherwise the stored channel number is
            // 1-based, so index 2 stores 3.
            if (!(this.channel.SelectedIndex >= 0))
                return;
            this.q8ODvVn8Qe = this.channel.SelectedIndex + 1;
        }

        private void Window_Closing(object e, System.ComponentModel.CancelEventArgs o)
        {
            // Axes are stopped first, then the flag is set and the signal handler is unregistered.
            StopAllAxes(null, null);
            this.UuT9gKqpZS = true;
            UnregisterSignalHandler(MethodAction.Instance);
        }

        private void HandleSignalChanged(object e, SignalChangedEventArgs o)
        {
        }

        private void CheckTipMounted(object e, RoutedEventArgs o)
        {
            AxisSet axisSet = (AxisSet)this.YFD9Q36vou.TryGetAxisSet(this.head.SelectedIndex + 1);
            bool flag = false;
            bool isMounted = false;
            if (axisSet == null)
            {
                thY0oxxt0Q8Tiaew63d("不存在该头!!!");
                return;
            }
            int channel = this.channel.SelectedIndex;
            if (channel < 0)
            {
                thY0oxxt0Q8Tiaew63d("请选择操作通道!!!");
                return;
            }
            // The 0-based channel index picks one entry from the string array derived from the
            // axis set; the success message needs both a successful call and a mounted tip.
            flag = this.gFt9smQaQn.CheckTipMound(((string[])vbvHitxvfwJmFCjLIxd(axisSet))[channel], ref isMounted);
            if (flag & isMounted)
                thY0oxxt0Q8Tiaew63d((string)DGBqYYs6S5e230bjijZ(2666));
            else
                thY0oxxt0Q8Tiaew63d((string)DGBqYYs6S5e230bjijZ(2682));
        }

        private void StopFixedAxes(object e, RoutedEventArgs o)
        {
            // Stops two named axes on YFD9Q36vou and two more on Rrl9HMbCNQ.
            this.YFD9Q36vou.StopMove(new string[2]
            {
        "AX04_YFD",
        "AX03_YFD"
            });
            this.Rrl9HMbCNQ.StopMove(new string[2]
            {
        "AX05_LSR_R",
        "AX06_LSR_L"
            });
        }

        private void BusStepForward(object e, RoutedEventArgs o)
        {
            // The bus handlers work on the second entry of AxisCollect, except BusReturnHome,
            // which uses the first.
            HXAxis index = this.motorDriverBus.AxisCollect[1];
            OneStepForwardAxis(this.motorDriverBus, index, 60);
        }

        private void BusMoveAbs(object e, RoutedEventArgs o)
        {
            float distance = 90f;
            HXAxis index = this.motorDriverBus.AxisCollect[1];
            MoveAbsAxis(this.motorDriverBus, index, distance);
        }

        private void BusLimitedHome(object e, RoutedEventArgs o)
        {
            float retractDistance = 10f;
            HXAxis index = this.motorDriverBus.AxisCollect[1];
            MoveLimitedHome(this.motorDriverBus, index, retractDistance, 100);
        }

        private void BusReturnHome(object e, RoutedEventArgs o) => ReturnHome(this.motorDriverBus, this.motorDriverBus.AxisCollect[0]);

        private void btnRunTipsAxis_Click(object e, RoutedEventArgs o)
        {
            AxisSet axisSet = (AxisSet)this.YFD9Q36vou.TryGetAxisSet(this.head.SelectedIndex + 1);
            bool flag = false;
            bool isMounted = false;
            if (axisSet == null)
            {
                thY0oxxt0Q8Tiaew63d("不存在该头!!!");
                return;
            }

            if (this.channel.SelectedIndex < 0)
            {
                thY0oxxt0Q8Tiaew63d("请选择操作通道!!!");
                return;
            }
            // Success needs all three: the tip axis run succeeds, the check call succeeds with its
            // extra false argument, and the tip reports as mounted.
            flag = RunTipAxisToStart(this.gFt9smQaQn, ((string[])vbvHitxvfwJmFCjLIxd(axisSet))[this.channel.SelectedIndex]);
            flag &= this.gFt9smQaQn.CheckTipMound(((string[])vbvHitxvfwJmFCjLIxd(axisSet))[this.channel.SelectedIndex], false, ref isMounted);
            flag &= isMounted;
            if (flag)
                thY0oxxt0Q8Tiaew63d((string)DGBqYYs6S5e230bjijZ(2634));
            else
                thY0oxxt0Q8Tiaew63d((string)DGBqYYs6S5e230bjijZ(2650));
        }

        private void TestLiquidDetection(object e, RoutedEventArgs o)
        {
            HxResult hxResult = new HxResult() { Information = "", Result = ResultType.Fail };
            AlarmCodeType[] alarms = null;
            try
            {
                // Only the first two channels of the head take part: count limits both the
                // axis-name copy and the tip-name copy.
                int count = 2;
                var axis = (AxisSet)this.YFD9Q36vou.TryGetAxisSet(this.head.SelectedIndex + 1);
                if (axis == null)
                {
                    // Returning here still runs the finally block, so a Fail dialog follows this
                    // message.
                    thY0oxxt0Q8Tiaew63d("不存在该头!!!");
                    return;
                }

                // If the limit search fails, the result stays Fail and this message is appended to
                // the Fail dialog.
                var result1 = SearchToLimit(this.YFD9Q36vou, GetOriginalLimitSensor(axis), GetFinalLimitSensor(axis), 447.2f, 423.5f, 100, true);
                if (result1 == false)
                {
                    hxResult.AlarmInfo = "抓手夹紧管路失败!!!";
                    return;
                }

                string[] Band = new string[count];
                Array.Copy((string[])GetChannelAxisNames(axis), 0, Band, 0, count);

                // Both channel axes are moved to 35 and waited on before each is passed to
                // SetAxisZero, so zeroing happens after the move completes.
                var result4 = this.YFD9Q36vou.MoveAbsSingleSync(Band, Enumerable.Repeat(35f, Band.Length).ToArray(), 100, true, 60);
                if (result4 == false)
                {
                    hxResult.AlarmInfo = (string)DGBqYYs6S5e230bjijZ(2784);
                    return;
                }

                Band.ToList().ForEach(SetAxisZero);

                // This move to 50 is started asynchronously; the code goes on to detection without
                // waiting for it to finish.
                var result5 = this.YFD9Q36vou.MoveAbsSingleAsync(Band, Enumerable.Repeat(50f, Band.Length).ToArray(), 0);
                if (result5 == false)
                {
                    hxResult.AlarmInfo = (string)DGBqYYs6S5e230bjijZ(2802);
                    return;
                }

                string[] tips = new string[count];
                Array.Copy((string[])vbvHitxvfwJmFCjLIxd(axis), 0, tips, 0, count);

                // Each Func wraps a SetAxisZeroAction bound to this control and one channel axis
                // name; SOPALiqDet receives them and decides when to call them.
                List<Func<object>> actions = new List<Func<object>>();
                for (int i = 0; i < count; i++)
                {
                    var action = new SetAxisZeroAction();
                    action.Owner = this;
                    action.AxisName = ((string[])GetChannelAxisNames(axis))[i];
                    actions.Add(action.Run);
                }

                var result6 = this.gFt9smQaQn.SOPALiqDet(ref alarms, tips, 100, 10, false, actions);
                // Only a true return from SOPALiqDet produces Success; alarms is filled by
                // reference but not read here.
                hxResult.Result = result6 ? ResultType.Success : ResultType.Fail;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // The finally block runs on normal completion, on every early return and when an
                // exception propagates, so exactly one dialog is shown per run; failures append
                // AlarmInfo to the base message.
                if (hxResult.Result == ResultType.Success)
                    MessageBox_HX.ShowDialog((string)DGBqYYs6S5e230bjijZ(2820), "提示", EMessageBoxButton_HX.OK);
                else if (hxResult.Result == ResultType.Cancel)
                    MessageBox_HX.ShowDialog((string)DGBqYYs6S5e230bjijZ(2834), "提示", EMessageBoxButton_HX.OK);
                else if (hxResult.Result == ResultType.Fail)
                    MessageBox_HX.ShowDialog((string)DGBqYYs6S5e230bjijZ(2858) + hxResult.AlarmInfo, "提示", EMessageBoxButton_HX.OK);
            }
        }
    }
}
