/*
 * Handles one step-jog click for head 4 or 5. The clicked element's Tag picks the axis and
 * direction. The step size is read from that axis's text box and added to or subtracted from the
 * axis's current absolute position. The target is clamped to the axis's MinPosition/MaxPosition,
 * and the move is started on a background task. The IsXReversed and IsYReversed flags swap which X
 * and Y tag moves up, head number flips the plain grab direction, and Z and rotary grab steps act
 * only for head 4.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using PropertyChanged;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationHXFX.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationHXFX : UserControl
    {
        /// <summary>
        /// 直接移动一次
        /// </summary>
        private void OneMove(object sender, RoutedEventArgs e)
        {
            // While continuous jog is checked, single-step clicks do nothing, so the two jog modes
            // never act on the same click.
            if (chkIsContinuouslyJog.IsChecked == true)
                return;

            // The head number comes from the head control's selected value; a value that is not an integer
            // makes int.Parse throw.
            int headNo = int.Parse(head.SelectedValue.ToString());
            AxisSet axisSet = idAxis.GetAxisSet(headNo);
            // Only heads 4 and 5 are handled; any other head number returns after the axis set
            // lookup without moving anything.
            if (headNo != 4 && headNo != 5)
                return;

            // Only FormatException from float.Parse of the step boxes is caught. Errors from the
            // head parse above, or inside the started tasks, are not handled here, because the
            // tasks are never awaited.
            try
            {
            // The sender must be a FrameworkElement and its Tag a string, or the cast throws. A
            // null or unknown tag falls through to default and does nothing.
            switch ((string)((FrameworkElement)sender).Tag)
            {
                // Example: position 10 and step 2.5, not reversed, gives 12.5. If MaxPosition is
                // 12, the target becomes 12. Reversed gives 7.5, limited only by MinPosition.
                case "XStepA":
                    {
                        float target;
                        HXAxis axis = idAxis.GetAxis(GetXAxisName(axisSet));
                        // With X reversed, "A" moves toward MinPosition instead of MaxPosition;
                        // XStepB below mirrors this exactly.
                        if (MethodAction.Instance.IsXReversed)
                        {
                            target = axis.AxisAbpos - float.Parse(tbXJogMoveStep.Text);
                            if (target < axis.MinPosition)
                                target = axis.MinPosition;
                        }
                        else
                        {
                            target = axis.AxisAbpos + float.Parse(tbXJogMoveStep.Text);
                            if (target > axis.MaxPosition)
                                target = axis.MaxPosition;
                        }
                        // The clamped target is computed on the UI thread and captured by the
                        // lambda. The move then runs on the thread pool, and the handler returns
                        // before it finishes.
                        Task.Factory.StartNew(() => MoveXAxis(axisSet, target));
                        break;
                    }
                // Opposite direction of XStepA for the same X axis and step box, so A then B with
                // the same step returns to the start unless a limit clamped one of them.
                case "XStepB":
                    {
                        float target;
                        HXAxis axis = idAxis.GetAxis(GetXAxisName(axisSet));
                        if (MethodAction.Instance.IsXReversed)
                        {
                            target = axis.AxisAbpos + float.Parse(tbXJogMoveStep.Text);
                            if (target > axis.MaxPosition)
                                target = axis.MaxPosition;
                        }
                        else
                        {
                            target = axis.AxisAbpos - float.Parse(tbXJogMoveStep.Text);
                            if (target < axis.MinPosition)
                                target = axis.MinPosition;
                        }
                        Task.Factory.StartNew(() => MoveXAxis(axisSet, target));
                        break;
                    }
                // Y uses its own step box, tbGrabYJogMoveStep, and looks the axis up by the name
                // of GetYAxisType's result rather than GetXAxisName.
                case "YStepA":
                    {
                        float target;
                        HXAxis axis = idAxis.GetAxis(GetYAxisType(axisSet).ToString());
                        if (MethodAction.Instance.IsYReversed)
                        {
                            target = axis.AxisAbpos - float.Parse(tbGrabYJogMoveStep.Text);
                            if (target < axis.MinPosition)
                                target = axis.MinPosition;
                        }
                        else
                        {
                            target = axis.AxisAbpos + float.Parse(tbGrabYJogMoveStep.Text);
                            if (target > axis.MaxPosition)
                                target = axis.MaxPosition;
                        }
                        Task.Factory.StartNew(() => MoveYAxis(axisSet, target));
                        break;
                    }
                // Mirror of YStepA; the IsYReversed flag decides which of the two tags raises the
                // position.
                case "YStepB":
                    {
                        float target;
                        HXAxis axis = idAxis.GetAxis(GetYAxisType(axisSet).ToString());
                        if (MethodAction.Instance.IsYReversed)
                        {
                            target = axis.AxisAbpos + float.Parse(tbGrabYJogMoveStep.Text);
                            if (target > axis.MaxPosition)
                                target = axis.MaxPosition;
                        }
                        else
                        {
                            target = axis.AxisAbpos - float.Parse(tbGrabYJogMoveStep.Text);
                            if (target < axis.MinPosition)
                                target = axis.MinPosition;
                        }
                        Task.Factory.StartNew(() => MoveYAxis(axisSet, target));
                        break;
                    }
                // Z has no reversal flag: ZStepA always lowers the position and ZStepB always
                // raises it.
                case "ZStepA":
                    {
                        // This break leaves only the switch, so on head 5 the click ends without
                        // moving Z.
                        if (headNo != 4)
                            break;
                        HXAxis axis = idAxis.GetAxis(GetZAxisType(axisSet).ToString());
                        float target = axis.AxisAbpos - float.Parse(tbGrabZJogMoveStep.Text);
                        if (target < axis.MinPosition)
                            target = axis.MinPosition;
                        Task.Factory.StartNew(() => MoveZAxis(axisSet, target));
                        break;
                    }
                case "ZStepB":
                    {
                        if (headNo != 4)
                            break;
                        HXAxis axis = idAxis.GetAxis(GetZAxisType(axisSet).ToString());
                        float target = axis.AxisAbpos + float.Parse(tbGrabZJogMoveStep.Text);
                        if (target > axis.MaxPosition)
                            target = axis.MaxPosition;
                        Task.Factory.StartNew(() => MoveZAxis(axisSet, target));
                        break;
                    }
                // Grab axes come from grips1, not idAxis. On head 4 GrabStepA lowers the position,
                // and on head 5 it raises it.
                case "GrabStepA":
                    {
                        if (headNo == 4)
                        {
                            HXAxis axis = grips1.GetAxis(GetGrabAxisType(axisSet).ToString());
                            float target = axis.AxisAbpos - float.Parse(tbGrabJogMoveStep.Text);
                            if (target < axis.MinPosition)
                                target = axis.MinPosition;
                            Task.Factory.StartNew(() => MoveGrabAxis(axisSet, target));
                        }
                        else
                        {
                            HXAxis axis = grips1.GetAxis(GetGrabAxisType(axisSet).ToString());
                            float target = axis.AxisAbpos + float.Parse(tbGrabJogMoveStep.Text);
                            if (target > axis.MaxPosition)
                                target = axis.MaxPosition;
                            Task.Factory.StartNew(() => MoveGrabAxis(axisSet, target));
                        }
                        break;
                    }
                case "GrabStepB":
                    {
                        float target;
                        // The axis is looked up by the fixed GripAxis name for both heads, unlike
                        // GrabStepA, which goes through GetGrabAxisType.
                        HXAxis axis = grips1.GetAxis(AxisType.GripAxis.ToString());
                        // The direction here is the reverse of GrabStepA for each head: head 4
                        // raises, head 5 lowers.
                        if (headNo == 4)
                        {
                            target = axis.AxisAbpos + float.Parse(tbGrabJogMoveStep.Text);
                            if (target > axis.MaxPosition)
                                target = axis.MaxPosition;
                            Task.Factory.StartNew(() => MoveGrabAxis(axisSet, target));
                        }
                        else
                        {
                            target = axis.AxisAbpos - float.Parse(tbGrabJogMoveStep.Text);
                            if (target < axis.MinPosition)
                                target = axis.MinPosition;
                            Task.Factory.StartNew(() => MoveGrabAxis(axisSet, target));
                        }
                        break;
                    }
                // The rotary grab axis exists only on head 4 here; head 5 breaks out without
                // moving, as for Z.
                case "GrabRStepA":
                    {
                        if (headNo != 4)
                            break;
                        HXAxis axis = grips1.GetAxis(GetGrabRAxisType(axisSet).ToString());
                        // Clamped at MinPosition; for example, position 1 with step 3 and
                        // MinPosition 0 targets 0, not -2.
                        float target = axis.AxisAbpos - float.Parse(tbGrabRJogMoveStep.Text);
                        if (target < axis.MinPosition)
                            target = axis.MinPosition;
                        Task.Factory.StartNew(() => MoveGrabRAxis(axisSet, target));
                        break;
                    }
                case "GrabRStepB":
                    {
                        if (headNo != 4)
                            break;
                        // The axis is looked up by the fixed GripRAxis name, while GrabRStepA uses
                        // GetGrabRAxisType.
                        HXAxis axis = grips1.GetAxis(AxisType.GripRAxis.ToString());
                        float target = axis.AxisAbpos + float.Parse(tbGrabRJogMoveStep.Text);
                        if (target > axis.MaxPosition)
                            target = axis.MaxPosition;
                        Task.Factory.StartNew(() => MoveGrabRAxis(axisSet, target));
                        break;
                    }
                // Any other tag is ignored, so new buttons need their own case to have any effect.
                default:
                    break;
            }
            }
            catch (System.FormatException)
            {
                // Empty or non-numeric step text: the click is ignored and nothing moves.
            }
        }
    }
}
