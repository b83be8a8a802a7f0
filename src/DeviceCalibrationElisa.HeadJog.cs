/*
 * Mouse handlers for the jog buttons on this calibration control: pressing a button starts motion
 * chosen by the button's Tag, and releasing it stops that motion. Tags "0" to "3" jog the Z1 and
 * pipet axes continuously through nqvvPl6rFe. Tags "4" and "5" compute one step target for the
 * selected channel, check it with YIRvVobfIP.CheckSafeMoveZ and run the move on a background task.
 * The A-jog handlers act only when the head selector shows "1". The pipet handler has no such
 * check, and its tags "12" to "15" start tip commands with no release handling.
 */
using DriverLibrary;
using DriverManager;
using DriverLib.Engine;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationElisa.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationElisa : UserControl
    {
        private void AJogMove_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Press and release use the same head check, so a press ignored here is also ignored
            // on release and no stop is sent.
            if (head.SelectedItem.ToString() != "1")
                return;

            string tag = (string)((FrameworkElement)sender).Tag;

            switch (tag)
            {
                // IsZReverse flips the sign so tags "0" and "1" keep their button meaning when Z
                // is reversed: "0" passes +1 normally and -1 when reversed.
                case "0": nqvvPl6rFe.JogMove(AxisType.ASTACK_Z1.ToString(), MethodAction.Instance.IsZReverse ? -1 : 1); break;
                case "1": nqvvPl6rFe.JogMove(AxisType.ASTACK_Z1.ToString(), MethodAction.Instance.IsZReverse ? 1 : -1); break;
                case "2": nqvvPl6rFe.JogMove(AxisType.ASTACK_PIPET.ToString(), 1); break;
                case "3": nqvvPl6rFe.JogMove(AxisType.ASTACK_PIPET.ToString(), -1); break;
                case "4":
                    {
                        MoveUpContext window = new MoveUpContext();
                        window.Owner = this;
                        window.HeadAxes = (AxisSet)nqvvPl6rFe.GetHeadAxisSet(1);
                        HXAxis axis = (HXAxis)YIRvVobfIP.GetAxis(window.HeadAxes.AxisHead[channel.SelectedIndex]);
                        // The target is the corrected current station plus the step chosen in
                        // JogMoveStep, clamped to MaxStation; for example, station 100, step 10
                        // and max 105 give 105.
                        window.Target = axis.CorrectStation() + Convert.ToInt16(JogMoveStep.SelectedItem);
                        if (window.Target > axis.MaxStation)
                            window.Target = axis.MaxStation;

                        bool overWay = false;
                        List<int> conflicts = null;
                        bool canMove = false;
                        // The check fills overWay, conflicts, canMove and window.SafeInfo by
                        // reference; only the selected channel's tip axis and its single target
                        // are passed.
                        window.SafeResult = YIRvVobfIP.CheckSafeMoveZ(new[] { window.HeadAxes.AxisTips[channel.SelectedIndex] }, new[] { window.Target }, ref overWay, ref conflicts, ref canMove, ref window.SafeInfo);

                        // overWay takes precedence and hands the move to a channel context
                        // wrapping the window; otherwise the window moves itself only when canMove
                        // is true, and nothing moves if neither flag is set.
                        if (overWay)
                        {
                            MoveUpChannelContext channelMove = new MoveUpChannelContext();
                            channelMove.Parent = window;
                            channelMove.ChannelIndex = channel.SelectedIndex;
                            // Move runs on a thread-pool task so the UI thread is not blocked; the
                            // task is not awaited and its outcome is not observed here.
                            Task.Factory.StartNew(() => channelMove.Move());
                        }
                        else if (canMove)
                        {
                            Task.Factory.StartNew(() => window.Move());
                        }
                        break;
                    }
                case "5":
                    {
                        MoveDownContext window = new MoveDownContext();
                        window.Owner = this;
                        window.HeadAxes = (AxisSet)nqvvPl6rFe.GetHeadAxisSet(1);
                        HXAxis axis = (HXAxis)YIRvVobfIP.GetAxis(window.HeadAxes.AxisHead[channel.SelectedIndex]);
                        // This mirrors the up step: it subtracts the step and clamps to
                        // MinStation, so station 5, step 10 and min 0 give 0.
                        window.Target = axis.CorrectStation() - Convert.ToInt16(JogMoveStep.SelectedItem);
                        if (window.Target < axis.MinStation)
                            window.Target = axis.MinStation;

                        bool overWay = false;
                        List<int> conflicts = null;
                        bool canMove = false;
                        window.SafeResult = YIRvVobfIP.CheckSafeMoveZ(new[] { window.HeadAxes.AxisTips[channel.SelectedIndex] }, new[] { window.Target }, ref overWay, ref conflicts, ref canMove, ref window.SafeInfo);

                        if (overWay)
                        {
                            MoveDownChannelContext channelMove = new MoveDownChannelContext();
                            channelMove.Parent = window;
                            channelMove.ChannelIndex = channel.SelectedIndex;
                            Task.Factory.StartNew(() => channelMove.Move());
                        }
                        else if (canMove)
                        {
                            Task.Factory.StartNew(() => window.Move());
                        }
                        break;
                    }
                default: break;
            }
        }

        private void AJogMove_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (head.SelectedItem.ToString() != "1")
                return;

            string tag = (string)((FrameworkElement)sender).Tag;
            switch (tag)
            {
                case "0": nqvvPl6rFe.StopMove(AxisType.ASTACK_Z1.ToString()); break;
                case "1": nqvvPl6rFe.StopMove(AxisType.ASTACK_Z1.ToString()); break;
                case "2": nqvvPl6rFe.StopMove(AxisType.ASTACK_PIPET.ToString()); break;
                case "3": nqvvPl6rFe.StopMove(AxisType.ASTACK_PIPET.ToString()); break;
                case "4":
                // Both step tags stop every tip axis of head 1, not only the selected channel's
                // axis.
                case "5":
                    AxisSet headAxes = (AxisSet)nqvvPl6rFe.GetHeadAxisSet(1);
                    YIRvVobfIP.StopMoveZ(headAxes.AxisTips);
                    break;
                default: break;
            }
        }

        private void PipetJogMove_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            string tag = (string)((FrameworkElement)sender).Tag;

            switch (tag)
            {
                // Unlike the A-jog, tip jog passes -1 for tag "8" and +1 for tag "9", with no
                // reverse setting applied.
                case "8": nqvvPl6rFe.JogMove(AxisType.ASTACK_PIPET_TIP.ToString(), -1); break;
                case "9": nqvvPl6rFe.JogMove(AxisType.ASTACK_PIPET_TIP.ToString(), 1); break;
                case "10": nqvvPl6rFe.JogMove(AxisType.ASTACK_PIPET_PUMP.ToString(), 1); break;
                case "11": nqvvPl6rFe.JogMove(AxisType.ASTACK_PIPET_PUMP.ToString(), -1); break;
                // StartNew<bool> runs the tip command on a task and discards its bool result;
                // releasing the button does not cancel it.
                case "12": Task.Factory.StartNew<bool>(TipCommandA); break;
                case "13": Task.Factory.StartNew<bool>(TipCommandB); break;
                case "14": Task.Factory.StartNew<bool>(TipCommandC); break;
                case "15": Task.Factory.StartNew<bool>(TipCommandD); break;
                default: break;
            }
        }
    }
}
