/*
 * Handles a single jog click on the calibration view: the clicked button's Tag picks an action,
 * and the selected head (1, 2 or 3) picks the axis set or tip list that action uses. Axis jogs
 * read the current position, add or subtract the typed step, clamp to the axis limits and run an
 * absolute move on a worker task. Liquid jogs check volume limits first, then call Aspirate or
 * Dispense on tips1 or tips2. Each action that runs ends with a message box chosen by its boolean
 * result. Step-text parse failures inside the try are swallowed.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

using DriverLibrary;
using DriverLib.Engine;
namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibration.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationHXFX : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// async void lets the WPF click event await the motion task; each await resumes on the UI
        /// thread, so the later MessageBox calls and text box reads run there.
        /// </summary>
        async private void OnClickJogButton(object sender, RoutedEventArgs e)
        {
            // Only true returns, so an unchecked or indeterminate (null) box lets the single click
            // through.
            bool? isChecked = chkIsContinuouslyJog.IsChecked;
            if (isChecked == true)
                return;

            // SelectedValue must be numeric text; this parse sits outside the try, so the
            // FormatException catch below does not cover it.
            int headIdx = int.Parse(head.SelectedValue.ToString());
            // Any head other than 1, 2 or 3 ends the click before the Tag is read.
            if (headIdx != 1 && headIdx != 2 && headIdx != 3)
                return;

            // The Tag string is the key matched by the switch; a Tag that matches no case leads to
            // no move and no message.
            string name = (string)((FrameworkElement)sender).Tag;
            try
            {
            switch (name)
            {
                //Y轴正向
                case "STR_1746":
                    {
                        bool ok = false;
                        float target = 0f;
                        // GetAxisSet maps the head to its axis ids, and GetAxis returns the Y axis
                        // whose ActPos, MinPos and MaxPos feed the target.
                        AxisSet axisSet = idAxis.GetAxisSet(headIdx);
                        HXAxis yAxis = idAxis.GetAxis(axisSet.Y);

                        // YAxisForward sets which sign this button means: true adds the step,
                        // false subtracts it, and the opposite button below does the reverse.
                        if (MethodAction.Instance.YAxisForward)
                        {
                            target = yAxis.ActPos + Convert.ToSingle(tbYJogMoveStep.Text);
                            // Only the bound the move heads toward is clamped; for example, ActPos
                            // 95, step 10 and MaxPos 100 give 105, which is clamped to 100.
                            if (target > yAxis.MaxPos)
                                target = yAxis.MaxPos;
                        }
                        else
                        {
                            target = yAxis.ActPos - Convert.ToSingle(tbYJogMoveStep.Text);
                            if (target < yAxis.MinPos)
                                target = yAxis.MinPos;
                        }

                        // MoveAbs runs on a pool thread; ok is written inside the lambda and read
                        // only after the await, once the task has finished.
                        await Task.Factory.StartNew(() => ok = idAxis.MoveAbs(axisSet.Y, target));

                        // The same two message keys report success or failure for all four X/Y
                        // jogs and both Z jogs.
                        if (ok)
                            MessageBox.Show("STR_15402");
                        else
                            MessageBox.Show("STR_15416");
                    }
                    break;
                //Y轴反向
                case "STR_1774":
                    {
                        bool ok = false;
                        float target = 0f;
                        AxisSet axisSet = idAxis.GetAxisSet(headIdx);
                        HXAxis yAxis = idAxis.GetAxis(axisSet.Y);

                        // This mirrors the case above: with YAxisForward true this button
                        // subtracts, and with it false it adds, so the two buttons go in opposite
                        // directions.
                        if (MethodAction.Instance.YAxisForward)
                        {
                            target = yAxis.ActPos - Convert.ToSingle(tbYJogMoveStep.Text);
                            if (target < yAxis.MinPos)
                                target = yAxis.MinPos;
                        }
                        else
                        {
                            target = yAxis.ActPos + Convert.ToSingle(tbYJogMoveStep.Text);
                            if (target > yAxis.MaxPos)
                                target = yAxis.MaxPos;
                        }

                        await Task.Factory.StartNew(() => ok = idAxis.MoveAbs(axisSet.Y, target));

                        if (ok)
                            MessageBox.Show("STR_15402");
                        else
                            MessageBox.Show("STR_15416");
                    }
                    break;
                //X轴正向
                case "STR_1804":
                    {
                        bool ok = false;
                        float target = 0f;
                        AxisSet axisSet = idAxis.GetAxisSet(headIdx);
                        HXAxis xAxis = idAxis.GetAxis(axisSet.X);

                        // XAxisForward and tbXJogMoveStep play the same roles for X that the Y
                        // flag and text box play above.
                        if (MethodAction.Instance.XAxisForward)
                        {
                            target = xAxis.ActPos + Convert.ToSingle(tbXJogMoveStep.Text);
                            if (target > xAxis.MaxPos)
                                target = xAxis.MaxPos;
                        }
                        else
                        {
                            target = xAxis.ActPos - Convert.ToSingle(tbXJogMoveStep.Text);
                            if (target < xAxis.MinPos)
                                target = xAxis.MinPos;
                        }

                        await Task.Factory.StartNew(() => ok = idAxis.MoveAbs(axisSet.X, target));

                        if (ok)
                            MessageBox.Show("STR_15402");
                        else
                            MessageBox.Show("STR_15416");
                    }
                    break;
                //X轴反向
                case "STR_1828":
                    {
                        bool ok = false;
                        float target = 0f;
                        AxisSet axisSet = idAxis.GetAxisSet(headIdx);
                        HXAxis xAxis = idAxis.GetAxis(axisSet.X);

                        // This is the X mirror of the case above, with the sign chosen opposite to
                        // the forward X button.
                        if (MethodAction.Instance.XAxisForward)
                        {
                            target = xAxis.ActPos - Convert.ToSingle(tbXJogMoveStep.Text);
                            if (target < xAxis.MinPos)
                                target = xAxis.MinPos;
                        }
                        else
                        {
                            target = xAxis.ActPos + Convert.ToSingle(tbXJogMoveStep.Text);
                            if (target > xAxis.MaxPos)
                                target = xAxis.MaxPos;
                        }

                        await Task.Factory.StartNew(() => ok = idAxis.MoveAbs(axisSet.X, target));

                        if (ok)
                            MessageBox.Show("STR_15402");
                        else
                            MessageBox.Show("STR_15416");
                    }
                    break;
                //Z轴向下
                case "STR_1702":
                    {
                        bool ok = false;
                        // Heads 1 and 2 move a Z axis down by the step; head 3 has no Z move here
                        // and sets two outputs instead.
                        if (headIdx == 1 || headIdx == 2)
                        {
                            AxisSet axisSet = idAxis.GetAxisSet(headIdx);
                            HXAxis zAxis = idAxis.GetAxis(axisSet.Z);
                            float target = zAxis.ActPos - Convert.ToSingle(tbZJogMoveStep.Text);
                            // For example, ActPos 2, step 5 and MinPos 0 give -3, which is clamped
                            // to 0.
                            if (target < zAxis.MinPos)
                                target = zAxis.MinPos;

                            await Task.Factory.StartNew(() => ok = idAxis.MoveAbs(axisSet.Z, target));
                        }
                        else
                        {
                            // The two outputs get opposite states; the upward button sets them the
                            // other way round.
                            ok = idAxis.SetOutput("STR_5278", true);
                            // &= on bool does not short-circuit, so the second SetOutput still
                            // runs when the first fails, and ok is true only if both succeed.
                            ok &= idAxis.SetOutput("STR_5304", false);
                        }

                        if (ok)
                            MessageBox.Show("STR_15402");
                        else
                            MessageBox.Show("STR_15416");
                    }
                    break;
                //Z轴向上
                case "STR_1722":
                    {
                        bool ok = false;
                        if (headIdx == 1 || headIdx == 2)
                        {
                            AxisSet axisSet = idAxis.GetAxisSet(headIdx);
                            HXAxis zAxis = idAxis.GetAxis(axisSet.Z);
                            // The Z jog adds the step directly, with no direction flag, unlike X
                            // and Y.
                            float target = zAxis.ActPos + Convert.ToSingle(tbZJogMoveStep.Text);
                            if (target > zAxis.MaxPos)
                                target = zAxis.MaxPos;

                            await Task.Factory.StartNew(() => ok = idAxis.MoveAbs(axisSet.Z, target));
                        }
                        else
                        {
                            ok = idAxis.SetOutput("STR_5278", false);
                            ok &= idAxis.SetOutput("STR_5304", true);
                        }

                        if (ok)
                            MessageBox.Show("STR_15402");
                        else
                            MessageBox.Show("STR_15416");
                    }
                    break;
                //吸液
                case "STR_1854":
                    // Aspiration acts only for heads 1 and 2; with head 3 selected, the click does
                    // nothing.
                    if (headIdx == 1 || headIdx == 2)
                    {
                        // Empty text gets its own message; other non-numeric text reaches
                        // float.Parse and ends in the FormatException catch with no message.
                        if (string.IsNullOrEmpty(tbSJogMoveStep.Text))
                        {
                            MessageBox.Show("STR_2556");
                            return;
                        }

                        AxisSet axisSet = idAxis.GetAxisSet(headIdx);
                        float volume = float.Parse(tbSJogMoveStep.Text);
                        bool ok = false;

                        // The channel is checked after the parse, so bad step text ends the click
                        // before a missing channel is reported; the index then selects the tip
                        // from TipsAll.
                        if (channel.SelectedIndex < 0)
                        {
                            MessageBox.Show("STR_3714");
                            return;
                        }

                        if (headIdx == 1)
                        {
                            // Head 1 judges the fill by the S axis position plus the new volume;
                            // for example, ActPos 150, volume 60 and MaxVolume 200 give 210, so
                            // the aspirate is refused.
                            HXTip tip = tips1.TipsAll[channel.SelectedIndex];
                            HXAxis sAxis = idAxis.GetAxis(axisSet.S);
                            if (sAxis.ActPos + volume > tip.MaxVolume)
                            {
                                MessageBox.Show("STR_3740");
                                return;
                            }

                            AlarmCodeType error = AlarmCodeType.None;
                            // The alarm code filled in by Aspirate is not shown; only ok decides
                            // the message.
                            ok = tips1.Aspirate(ref error, axisSet.S, volume, false, true);
                        }
                        else
                        {
                            // Head 2 judges the fill by the tip's recorded Status.Volume rather
                            // than the axis position.
                            HXTip tip = tips2.TipsAll[channel.SelectedIndex];
                            if (tip.Status.Volume + volume > tip.MaxVolume)
                            {
                                MessageBox.Show("STR_3740");
                                return;
                            }

                            AlarmCodeType error = AlarmCodeType.None;
                            // Unlike the axis jogs, Aspirate is called directly on the UI thread,
                            // not through a task.
                            ok = tips2.Aspirate(ref error, axisSet.S, volume, false, true);
                        }

                        if (ok)
                            MessageBox.Show("STR_2578");
                        else
                            MessageBox.Show("STR_2592");
                    }
                    break;
                //排液
                case "STR_1884":
                    // Dispensing, like aspiration, acts only for heads 1 and 2.
                    if (headIdx == 1 || headIdx == 2)
                    {
                        if (string.IsNullOrEmpty(tbSJogMoveStep.Text))
                        {
                            MessageBox.Show("STR_2556");
                            return;
                        }

                        AxisSet axisSet = idAxis.GetAxisSet(headIdx);
                        // As above, non-numeric text throws here and is swallowed by the catch.
                        float volume = float.Parse(tbSJogMoveStep.Text);
                        bool ok = false;

                        if (channel.SelectedIndex < 0)
                        {
                            MessageBox.Show("STR_3714");
                            return;
                        }

                        if (headIdx == 1)
                        {
                            HXTip tip = tips1.TipsAll[channel.SelectedIndex];
                            HXAxis sAxis = idAxis.GetAxis(axisSet.S);
                            // Head 1 refuses a dispense that would take the S axis position below
                            // zero; for example, ActPos 30 and volume 50 give -20.
                            if (sAxis.ActPos - volume < 0f)
                            {
                                MessageBox.Show("STR_3740");
                                return;
                            }

                            AlarmCodeType error = AlarmCodeType.None;
                            ok = tips1.Dispense(ref error, axisSet.S, volume, 0f, false);
                        }
                        else
                        {
                            HXTip tip = tips2.TipsAll[channel.SelectedIndex];
                            // Head 2 applies the same lower bound to the recorded tip volume.
                            if (tip.Status.Volume - volume < 0f)
                            {
                                MessageBox.Show("STR_3740");
                                return;
                            }

                            AlarmCodeType error = AlarmCodeType.None;
                            // Dispense also runs on the UI thread, and its result alone picks the
                            // message.
                            ok = tips2.Dispense(ref error, axisSet.S, volume, 0f, false);
                        }

                        if (ok)
                            MessageBox.Show("STR_2606");
                        else
                            MessageBox.Show("STR_2620");
                    }
                    break;
                //第三头S轴
                case "STR_15370":
                    // Only head 3 uses this relative S move; heads 1 and 2 ignore the button.
                    if (headIdx == 3)
                    {
                        if (string.IsNullOrEmpty(tbSJogMoveStep.Text))
                        {
                            MessageBox.Show("STR_2556");
                            return;
                        }

                        // The axis set here is looked up from the list position plus one, not from
                        // headIdx.
                        AxisSet axisSet = idAxis.GetAxisSet(head.SelectedIndex + 1);
                        float step = float.Parse(tbSJogMoveStep.Text);
                        bool ok = false;

                        // A channel must be selected even though this move does not use it.
                        if (channel.SelectedIndex < 0)
                        {
                            MessageBox.Show("STR_15430");
                            return;
                        }

                        // MoveRel takes the step as typed, with no clamp to MinPos or MaxPos, and
                        // runs on a pool task like the absolute jogs.
                        await Task.Factory.StartNew(() => ok = idAxis.MoveRel(axisSet.S, step));

                        if (ok)
                            MessageBox.Show("STR_15456");
                        else
                            MessageBox.Show("STR_15470");
                    }
                    break;
            }
            }
            catch (FormatException)
            {
                // Empty or non-numeric step text: the click is ignored and nothing moves.
            }
        }
    }
}
