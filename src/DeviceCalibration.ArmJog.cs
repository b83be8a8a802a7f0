/*
 * Turns a press on a jog button into a move of one axis, picking the axis and the direction sign
 * from the button's Tag, the selected head, the machine model type and the selected channel. For
 * Head1, X signs are flipped on Single, Dual and Compact models. Z goes to a per-channel axis on
 * EightChannel models, and through a clamped, safety-checked background move on Gantry models.
 * Pipette moves are skipped while the liquid volume box is checked. Any other head uses the Y2, Z2
 * and P2 axes with no model-specific branching, and SingleActionAsync results are never awaited or
 * checked here.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DriverLib.Engine;
using DriverLibrary;

namespace DriverTest.UIView
{
    /// <summary>
    /// calibration设备校准逻辑
    /// </summary>
    public partial class DeviceCalibration : UserControl
    {
        #region 按钮动作区域

        /// <summary>
        /// 点动按钮的事件处理程序。
        /// </summary>
        private void JogButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The selected item's text must equal "Head1" exactly; any other selection takes the
            // else branch, which drives the second head's axes.
            if (head.SelectedItem.ToString() == "Head1")
            {
                // A Tag that matches no case below falls through the switch, so the press moves
                // nothing.
                string tag = (string)((FrameworkElement)sender).Tag;//获取按钮的Tag
                switch (tag)
                {
                    case "X+":
                        // On Single, Dual and Compact models the sign is the reverse of the button
                        // label, so X+ sends -1; every other model sends +1.
                        if (MethodAction.Instance.ModelType == ModelType.Single
                            || MethodAction.Instance.ModelType == ModelType.Dual
                            || MethodAction.Instance.ModelType == ModelType.Compact)
                        {
                            MoveControl.SingleActionAsync($"{AxisType.X}", -1);
                        }
                        else
                        {
                            MoveControl.SingleActionAsync($"{AxisType.X}", 1);
                        }
                        break;

                    // This mirrors X+: Single, Dual and Compact send +1 for X-, and other models
                    // send -1.
                    case "X-":
                        if (MethodAction.Instance.ModelType == ModelType.Single
                            || MethodAction.Instance.ModelType == ModelType.Dual
                            || MethodAction.Instance.ModelType == ModelType.Compact)
                        {
                            MoveControl.SingleActionAsync($"{AxisType.X}", 1);
                        }
                        else
                        {
                            MoveControl.SingleActionAsync($"{AxisType.X}", -1);
                        }
                        break;

                    // Y keeps the label's sign on every model and always uses the first head's Y
                    // axis.
                    case "Y+":
                        MoveControl.SingleActionAsync($"{AxisType.Y}", 1);
                        break;

                    case "Y-":
                        MoveControl.SingleActionAsync($"{AxisType.Y}", -1);
                        break;

                    #region Z轴

                    case "Z+":
                        // SelectedIndex + 1 maps the 0-based channel list to ZChannel1..ZChannel8;
                        // an index outside 0..7, such as -1 when nothing is selected, matches no
                        // case and nothing moves.
                        if (MethodAction.Instance.ModelType == ModelType.EightChannel)
                        {
                            switch (channel.SelectedIndex + 1)
                            {
                                case 1:
                                    MoveControl.SingleActionAsync($"{AxisType.ZChannel1}", 1);
                                    break;
                                case 2:
                                    MoveControl.SingleActionAsync($"{AxisType.ZChannel2}", 1);
                                    break;
                                case 3:
                                    MoveControl.SingleActionAsync($"{AxisType.ZChannel3}", 1);
                                    break;
                                case 4:
                                    MoveControl.SingleActionAsync($"{AxisType.ZChannel4}", 1);
                                    break;
                                case 5:
                                    MoveControl.SingleActionAsync($"{AxisType.ZChannel5}", 1);
                                    break;
                                case 6:
                                    MoveControl.SingleActionAsync($"{AxisType.ZChannel6}", 1);
                                    break;
                                case 7:
                                    MoveControl.SingleActionAsync($"{AxisType.ZChannel7}", 1);
                                    break;
                                case 8:
                                    MoveControl.SingleActionAsync($"{AxisType.ZChannel8}", 1);
                                    break;
                            }
                        }
                        else if (MethodAction.Instance.ModelType == ModelType.Gantry)
                        {
                            // The Z axis name comes from axis set 1, indexed by the selected
                            // channel, so the list's order must match AxisZNames; its current
                            // Position and limits give the target.
                            AxisSet axisSet = MoveControl.GetAxisSet(1);
                            HXAxis axis = MjVWdabiCj.GetAxis(axisSet.AxisZNames[channel.SelectedIndex]);
                            // The step is parsed from the text box on every press; text that
                            // cannot be read as a float ends the press here before any move starts. Example:
                            // position 10.0, step 2.5, MaxPosition 11.0 gives 12.5, clamped to
                            // 11.0.
                            if (!float.TryParse(JogMoveStep.Text, out float step))
                            {
                                break;
                            }
                            // Only the upper limit is applied here, because a positive step can
                            // only raise the target.
                            float targetZ = axis.Position + step;
                            if (targetZ > axis.MaxPosition)
                            {
                                targetZ = axis.MaxPosition;
                            }

                            // These start as "not safe, not confirmable" and are filled through
                            // ref by CheckSafeMoveZ; unless the check sets isSafe or canConfirm,
                            // the press does nothing.
                            bool isSafe = false;
                            List<int> conflictChannels = null;
                            bool canConfirm = false;
                            string message = null;
                            // The check covers only the single selected Z axis at its clamped
                            // target; checkResult and message are passed on to the confirm path.
                            var checkResult = engine.CheckSafeMoveZ(new string[] { axisSet.AxisZNames[channel.SelectedIndex] }, new float[] { targetZ }, ref isSafe, ref conflictChannels, ref canConfirm, ref message);
                            if (isSafe)
                            {
                                // The index is copied before the lambda so the background task
                                // uses the channel chosen at press time and never reads the WPF
                                // control from a non-UI thread.
                                int index = channel.SelectedIndex;
                                Task.Factory.StartNew(() => JogAxisZ(axisSet, index, targetZ));
                            }
                            else if (canConfirm)
                            {
                                // When the move is unsafe but confirmable, ConfirmJogAxisZ runs on
                                // a background task with the check's result and message; when it
                                // is neither, the press is dropped silently.
                                Task.Factory.StartNew(() => ConfirmJogAxisZ(axisSet, targetZ, checkResult, message));
                            }
                        }
                        else
                        {
                            // Models other than EightChannel and Gantry jog one shared Z axis with
                            // no safety check here.
                            MoveControl.SingleActionAsync($"{AxisType.Z}", 1);
                        }
                        break;

                    case "Z-":
                        if (MethodAction.Instance.ModelType == ModelType.EightChannel)
                        {
                            switch (channel.SelectedIndex + 1)
                            {
                                case 1:
                                    MoveControl.SingleActionAsync($"{AxisType.ZChannel1}", -1);
                                    break;
                                case 2:
                                    MoveControl.SingleActionAsync($"{AxisType.ZChannel2}", -1);
                                    break;
                                case 3:
                                    MoveControl.SingleActionAsync($"{AxisType.ZChannel3}", -1);
                                    break;
                                case 4:
                                    MoveControl.SingleActionAsync($"{AxisType.ZChannel4}", -1);
                                    break;
                                case 5:
                                    MoveControl.SingleActionAsync($"{AxisType.ZChannel5}", -1);
                                    break;
                                case 6:
                                    MoveControl.SingleActionAsync($"{AxisType.ZChannel6}", -1);
                                    break;
                                case 7:
                                    MoveControl.SingleActionAsync($"{AxisType.ZChannel7}", -1);
                                    break;
                                case 8:
                                    MoveControl.SingleActionAsync($"{AxisType.ZChannel8}", -1);
                                    break;
                            }
                        }
                        else if (MethodAction.Instance.ModelType == ModelType.Gantry)
                        {
                            AxisSet axisSet = MoveControl.GetAxisSet(1);
                            HXAxis axis = MjVWdabiCj.GetAxis(axisSet.AxisZNames[channel.SelectedIndex]);
                            // Z- works like Z+, but it subtracts the step and clamps at
                            // MinPosition. Example: position 1.0, step 2.5 and MinPosition 0 give
                            // -1.5, which is clamped to 0.
                            if (!float.TryParse(JogMoveStep.Text, out float step))
                            {
                                break;
                            }
                            float targetZ = axis.Position - step;
                            if (targetZ < axis.MinPosition)
                            {
                                targetZ = axis.MinPosition;
                            }

                            bool isSafe = false;
                            List<int> conflictChannels = null;
                            bool canConfirm = false;
                            string message = null;
                            // The same single-axis safety check as Z+, run against the lowered
                            // target.
                            var checkResult = engine.CheckSafeMoveZ(new string[] { axisSet.AxisZNames[channel.SelectedIndex] }, new float[] { targetZ }, ref isSafe, ref conflictChannels, ref canConfirm, ref message);
                            if (isSafe)
                            {
                                // The index is copied for the same reason as in Z+: the task keeps
                                // the press-time channel and stays off the UI control.
                                int index = channel.SelectedIndex;
                                Task.Factory.StartNew(() => JogAxisZ(axisSet, index, targetZ));
                            }
                            else if (canConfirm)
                            {
                                Task.Factory.StartNew(() => ConfirmJogAxisZ(axisSet, targetZ, checkResult, message));
                            }
                        }
                        else
                        {
                            MoveControl.SingleActionAsync($"{AxisType.Z}", -1);
                        }
                        break;

                    #endregion

                    // P+ moves only when the model is not EightChannel and the liquid volume box
                    // is not ticked; an indeterminate (null) IsChecked counts as not ticked, so it
                    // also allows the move.
                    case "P+":
                        if (MethodAction.Instance.ModelType != ModelType.EightChannel
                            && (!chkLiquidVolume.IsChecked.HasValue || !chkLiquidVolume.IsChecked.Value))
                        {
                            MoveControl.SingleActionAsync($"{AxisType.P}", 1);
                        }
                        break;

                    // The same gate as P+: an EightChannel model or a ticked liquid volume box
                    // blocks the move.
                    case "P-":
                        if (MethodAction.Instance.ModelType != ModelType.EightChannel
                            && (!chkLiquidVolume.IsChecked.HasValue || !chkLiquidVolume.IsChecked.Value))
                        {
                            MoveControl.SingleActionAsync($"{AxisType.P}", -1);
                        }
                        break;
                }
            }
            else
            {
                // For the second head, the Tag is read the same way, and unmatched tags again do
                // nothing.
                string tag = (string)((FrameworkElement)sender).Tag;//获取按钮的Tag
                switch (tag)
                {
                    // X uses the same axis as Head1, but here the sign always follows the label,
                    // whatever the model type.
                    case "X+":
                        MoveControl.SingleActionAsync($"{AxisType.X}", 1);
                        break;

                    case "X-":
                        MoveControl.SingleActionAsync($"{AxisType.X}", -1);
                        break;

                    // Y moves the second head's own Y2 axis.
                    case "Y+":
                        MoveControl.SingleActionAsync($"{AxisType.Y2}", 1);
                        break;

                    case "Y-":
                        MoveControl.SingleActionAsync($"{AxisType.Y2}", -1);
                        break;

                    // Z2 is jogged directly, with no channel choice, step parsing or safety check.
                    case "Z+":
                        MoveControl.SingleActionAsync($"{AxisType.Z2}", 1);
                        break;

                    case "Z-":
                        MoveControl.SingleActionAsync($"{AxisType.Z2}", -1);
                        break;

                    // P2 is gated by the liquid volume box only; unlike Head1, there is no
                    // model-type condition.
                    case "P+":
                        if (!chkLiquidVolume.IsChecked.HasValue || !chkLiquidVolume.IsChecked.Value)
                        {
                            MoveControl.SingleActionAsync($"{AxisType.P2}", 1);
                        }
                        break;

                    case "P-":
                        if (!chkLiquidVolume.IsChecked.HasValue || !chkLiquidVolume.IsChecked.Value)
                        {
                            MoveControl.SingleActionAsync($"{AxisType.P2}", -1);
                        }
                        break;
                }
            }
        }
        #endregion
    }
}
