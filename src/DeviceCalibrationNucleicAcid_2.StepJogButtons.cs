/*
 * Handles the jog and test buttons of the liquid-handler calibration view through one click
 * handler that reads the clicked control's Tag and branches on it. Move buttons turn a step typed
 * in a text box into a target position for one of three axes: the Z axis of the selected channel,
 * the Y tips axis or the X axis. The target is clamped to that axis's limits and handed to a jog
 * task run in the background. The two volume buttons check the typed volume against the selected
 * tip's current liquid and capacity, call aspirate or dispense on the tips component directly and
 * report the outcome in a message box. Every click first requires continuous jog to be off and the
 * first head to be selected.
 */
using DriverLib.Engine;
using DriverLibrary;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// DeviceCalibrationNucleicAcid_2.xaml 的交互逻辑
    /// 加样设备标定窗体界面
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
        /// <summary>
        /// Dispatches one click from any jog or volume button of the view. The button is identified
        /// by its Tag string, not by which object sent the event, so each button's Tag must match a
        /// case label below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Button_Click_BracketMove(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so HasValue is tested before Value to avoid an
            // exception on the indeterminate state. While continuous jog is ticked, clicks are
            // ignored here.
            if (chkIsContinuouslyJog.IsChecked.HasValue && chkIsContinuouslyJog.IsChecked.Value)
            {
                return;
            }
            // Only head 1 (the first) is served; any other selected head makes every button,
            // including aspirate and dispense, do nothing.
            if (head.SelectedIndex != 0)
            {
                return;
            }

            // The Tag must hold a string, because the cast throws otherwise. nameof yields the
            // plain member name, so a button tagged "CleanDispenseZ" matches the first case. A Tag
            // with no matching case falls to default and does nothing.
            string btnName = (string)((FrameworkElement)sender).Tag;
            switch (btnName)
            {
                case nameof(CleanDispenseZ):
                    {
                        // Moves the selected channel's Z axis toward lower positions by the typed
                        // step. For example, current 12.5 and step 5 give target 7.5, and with a
                        // minimum of 10 the target is clamped to 10.
                        ZJogDownTask task = new ZJogDownTask();
                        task.Owner = this;
                        // Axis set 1 is fixed here, which matches the only head allowed past the
                        // guard above.
                        task.AxisSet = (AxisSet)GetAxisSet(axesComp, 1);
                        // The channel index is checked before it indexes the axis-name array,
                        // since an index of -1 would throw there.
                        if (channel.SelectedIndex < 0)
                        {
                            MessageBox.Show("Please select a channel.");
                            return;
                        }
                        // The channel's position in the combo box is used as an index into the
                        // axis set's name list, so the two must be in the same order.
                        HXAxis axis = (HXAxis)GetTipsAxis(tipsComp, ((object[])GetAxisNames(task.AxisSet))[channel.SelectedIndex]);
                        float step;
                        // float.TryParse without a culture argument follows the current culture,
                        // so the typed decimal separator must match it. A blank or non-numeric
                        // step silently aborts the move.
                        if (!float.TryParse(tbZJogMoveStep.Text, out step))
                        {
                            return;
                        }
                        task.TargetPosition = GetCurrentPosition(axis) - step;
                        if (task.TargetPosition < GetMinPosition(axis))
                        {
                            task.TargetPosition = GetMinPosition(axis);
                        }
                        task.ChannelIndex = channel.SelectedIndex;
                        // The task runs on a pool thread and the handler returns at once. Its bool
                        // result is not awaited, so the UI thread is not blocked during the move.
                        Task.Factory.StartNew<bool>(task.Run);
                        break;
                    }
                case nameof(AspirateSample):
                    {
                        // Mirrors the case above: it adds the step and clamps to the axis maximum.
                        // For example, current 95, step 10 and maximum 100 give target 100.
                        ZJogUpTask task = new ZJogUpTask();
                        task.Owner = this;
                        task.AxisSet = (AxisSet)GetAxisSet(axesComp, 1);
                        if (channel.SelectedIndex < 0)
                        {
                            MessageBox.Show("Please select a channel.");
                            return;
                        }
                        HXAxis axis = (HXAxis)GetTipsAxis(tipsComp, ((object[])GetAxisNames(task.AxisSet))[channel.SelectedIndex]);
                        float step;
                        if (!float.TryParse(tbZJogMoveStep.Text, out step))
                        {
                            return;
                        }
                        task.TargetPosition = GetCurrentPosition(axis) + step;
                        if (task.TargetPosition > GetMaxPosition(axis))
                        {
                            task.TargetPosition = GetMaxPosition(axis);
                        }
                        task.ChannelIndex = channel.SelectedIndex;
                        Task.Factory.StartNew<bool>(task.Run);
                        break;
                    }
                case nameof(AspirateReagent):
                    {
                        // Y uses the tips component's axis named by AxisType.Y. The sign of the
                        // step depends on whether the method settings mark Y as inverted.
                        YJogForwardTask task = new YJogForwardTask();
                        task.Owner = this;
                        // This zero is always replaced before the task starts, since both branches
                        // below assign the target.
                        task.TargetPosition = 0f;
                        HXAxis axis = (HXAxis)GetTipsAxis(tipsComp, AxisType.Y.ToString());
                        float step;
                        if (!float.TryParse(tbYJogMoveStep.Text, out step))
                        {
                            return;
                        }
                        // When Y is inverted, forward means a higher position: current 40 and step
                        // 5 give 45, capped at the maximum. Otherwise forward means a lower one:
                        // 40 gives 35, floored at the minimum.
                        if (IsYAxisInverted(MethodAction.Instance))
                        {
                            task.TargetPosition = GetCurrentPosition(axis) + step;
                            if (task.TargetPosition > GetMaxPosition(axis))
                            {
                                task.TargetPosition = GetMaxPosition(axis);
                            }
                        }
                        else
                        {
                            task.TargetPosition = GetCurrentPosition(axis) - step;
                            if (task.TargetPosition < GetMinPosition(axis))
                            {
                                task.TargetPosition = GetMinPosition(axis);
                            }
                        }
                        Task.Factory.StartNew<bool>(task.Run);
                        break;
                    }
                case nameof(CleanAspirateZ):
                    {
                        // Works opposite to the forward case: inverted Y subtracts the step and
                        // clamps to the minimum, while normal Y adds it and clamps to the maximum.
                        YJogBackwardTask task = new YJogBackwardTask();
                        task.Owner = this;
                        task.TargetPosition = 0f;
                        HXAxis axis = (HXAxis)GetTipsAxis(tipsComp, AxisType.Y.ToString());
                        float step;
                        if (!float.TryParse(tbYJogMoveStep.Text, out step))
                        {
                            return;
                        }
                        if (IsYAxisInverted(MethodAction.Instance))
                        {
                            task.TargetPosition = GetCurrentPosition(axis) - step;
                            if (task.TargetPosition < GetMinPosition(axis))
                            {
                                task.TargetPosition = GetMinPosition(axis);
                            }
                        }
                        else
                        {
                            task.TargetPosition = GetCurrentPosition(axis) + step;
                            if (task.TargetPosition > GetMaxPosition(axis))
                            {
                                task.TargetPosition = GetMaxPosition(axis);
                            }
                        }
                        Task.Factory.StartNew<bool>(task.Run);
                        break;
                    }
                case "XAxisForward":
                    {
                        // X works like Y but reads its axis from the axes component instead of the
                        // tips component, and uses the X inversion setting and its own step box.
                        XJogForwardTask task = new XJogForwardTask();
                        task.Owner = this;
                        task.TargetPosition = 0f;
                        HXAxis axis = (HXAxis)GetAxesAxis(axesComp, AxisType.X.ToString());
                        float step;
                        if (!float.TryParse(tbXJogMoveStep.Text, out step))
                        {
                            return;
                        }
                        // Inverted X moves forward by adding the step, and normal X by subtracting
                        // it. Each result is clamped to the bound it moves toward.
                        if (IsXAxisInverted(MethodAction.Instance))
                        {
                            task.TargetPosition = GetCurrentPosition(axis) + step;
                            if (task.TargetPosition > GetMaxPosition(axis))
                            {
                                task.TargetPosition = GetMaxPosition(axis);
                            }
                        }
                        else
                        {
                            task.TargetPosition = GetCurrentPosition(axis) - step;
                            if (task.TargetPosition < GetMinPosition(axis))
                            {
                                task.TargetPosition = GetMinPosition(axis);
                            }
                        }
                        Task.Factory.StartNew<bool>(task.Run);
                        break;
                    }
                case "XAxisBackward":
                    {
                        // Reverses the X forward case, with the sign of the step swapped in both
                        // branches.
                        XJogBackwardTask task = new XJogBackwardTask();
                        task.Owner = this;
                        task.TargetPosition = 0f;
                        HXAxis axis = (HXAxis)GetAxesAxis(axesComp, AxisType.X.ToString());
                        float step;
                        if (!float.TryParse(tbXJogMoveStep.Text, out step))
                        {
                            return;
                        }
                        if (IsXAxisInverted(MethodAction.Instance))
                        {
                            task.TargetPosition = GetCurrentPosition(axis) - step;
                            if (task.TargetPosition < GetMinPosition(axis))
                            {
                                task.TargetPosition = GetMinPosition(axis);
                            }
                        }
                        else
                        {
                            task.TargetPosition = GetCurrentPosition(axis) + step;
                            if (task.TargetPosition > GetMaxPosition(axis))
                            {
                                task.TargetPosition = GetMaxPosition(axis);
                            }
                        }
                        Task.Factory.StartNew<bool>(task.Run);
                        break;
                    }
                case nameof(EmptyAspirateZ):
                    {
                        // An empty entry or text that is not a number is refused here.
                        float volume;
                        if (!float.TryParse(tbSJogMoveStep.Text, out volume))
                        {
                            MessageBox.Show("Please enter a volume.");
                            return;
                        }
                        // After the head guard, head.SelectedIndex + 1 is always 1, so this
                        // resolves the same axis set as the jog cases.
                        AxisSet axisSet = (AxisSet)GetAxisSet(axesComp, head.SelectedIndex + 1);
                        if (channel.SelectedIndex < 0)
                        {
                            MessageBox.Show("Please select a channel.");
                            return;
                        }
                        // The channel indexes tip names here rather than axis names, because the
                        // volume checks and the aspirate call work on tips.
                        HXTip tip = (HXTip)GetTip(tipsComp, ((object[])GetTipNames(axisSet))[channel.SelectedIndex]);
                        // Refuses any aspiration that would overfill the tip. For example, holding
                        // 150 with volume 60 and capacity 200 gives 210, which is refused, while
                        // volume 50 gives exactly 200 and is allowed.
                        if (GetLiquidVolume(GetTipLiquid(tip)) + volume > GetTipCapacity(tip))
                        {
                            MessageBox.Show("The volume is out of range.");
                            return;
                        }
                        // The alarm code starts at the enum default and is passed by reference so
                        // the call can overwrite it. The handler acts only on the bool result.
                        AlarmCodeType alarmCode = default(AlarmCodeType);
                        // Unlike the jog moves, this call runs synchronously on the UI thread, so
                        // the view waits for it to return before the message box appears.
                        bool result = tipsComp.Aspirate(ref alarmCode, (string)((object[])GetTipNames(axisSet))[channel.SelectedIndex], volume, false, true);
                        if (result)
                        {
                            MessageBox.Show("Aspirate succeeded.");
                        }
                        else
                        {
                            MessageBox.Show("Aspirate failed.");
                        }
                        break;
                    }
                case nameof(EmptyDispenseZ):
                    {
                        float volume;
                        if (!float.TryParse(tbSJogMoveStep.Text, out volume))
                        {
                            MessageBox.Show("Please enter a volume.");
                            return;
                        }
                        AxisSet axisSet = (AxisSet)GetAxisSet(axesComp, head.SelectedIndex + 1);
                        if (channel.SelectedIndex < 0)
                        {
                            MessageBox.Show("Please select a channel.");
                            return;
                        }
                        HXTip tip = (HXTip)GetTip(tipsComp, ((object[])GetTipNames(axisSet))[channel.SelectedIndex]);
                        // Refuses a dispense of more than the tip holds. For example, holding 40
                        // with volume 50 gives -10 and is refused, while volume 40 leaves 0 and is
                        // allowed.
                        if (GetLiquidVolume(GetTipLiquid(tip)) - volume < 0f)
                        {
                            MessageBox.Show("The volume is out of range.");
                            return;
                        }
                        AlarmCodeType alarmCode = default(AlarmCodeType);
                        // Dispense is also synchronous, and its tip name is looked up again from
                        // the same tip-name list used above.
                        bool result = tipsComp.Dispense(ref alarmCode, (string)((object[])GetTipNames(axisSet))[channel.SelectedIndex], volume, 0f, false);
                        if (result)
                        {
                            MessageBox.Show("Dispense succeeded.");
                        }
                        else
                        {
                            MessageBox.Show("Dispense failed.");
                        }
                        break;
                    }
                // Tags with no matching case end here without effect.
                default:
                    break;
            }
        }
    }
}
