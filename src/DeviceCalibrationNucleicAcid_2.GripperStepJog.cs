/*
 * Jog buttons on this calibration view each move one grab or gripper axis by a fixed step. The
 * button's Tag picks the axis and direction, and the step comes from the matching text box. The
 * target is the axis's current position plus or minus that step, held at the one limit that
 * direction approaches, and the absolute move is then started on a pool task. The file also opens
 * a MethodWindow and runs a 200-cycle repeated move on a background thread.
 */
using DriverLibrary;
using DriverLib.Engine;
using DriverManager;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Threading.Tasks;

namespace DriverTest.UIView
{
    /// <summary>
    /// Interaction logic for DeviceCalibrationNucleicAcid_2.xaml
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
        /// <summary>
        /// Shared click handler for the step-jog buttons; it reads the axis position once, so a
        /// second click made before the first move finishes computes its target from wherever the
        /// axis is at that moment.
        /// </summary>
        private void BtnJogMove_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so only an explicit true skips the step jog; false and
            // the indeterminate null both fall through to the step move.
            if (chkIsContinuouslyJog.IsChecked == true)
            {
                return;
            }
            // The null-conditional only covers a null sender: a sender that is not a
            // FrameworkElement, or a Tag that is not a string, makes the cast throw, while a null
            // Tag falls to the default case.
            string arg = (string)(((FrameworkElement)sender)?.Tag);

            // Every case follows the same pattern: fetch the axis, parse the step, read the
            // current position, add or subtract, clamp one end, then start the move without
            // waiting.
            switch (arg)
            {
                case "YU_2136":
                    {
                        HXAxis grabRAxis = (HXAxis)Rrl9HMbCNQ.GetAxis(AxisType.Axis_GrabR.ToString());
                        // An empty or non-numeric step moves nothing, and a negative step reverses
                        // the direction, so the clamp then guards the other end.
                        // Example: current 95, step 10, Max 100 gives 105, which is held at 100.
                        float step;
                        if (!float.TryParse(tbGrabRJogMoveStep.Text, out step))
                        {
                            return;
                        }
                        float position = grabRAxis.GetCurrentPos() + step;
                        if (position > grabRAxis.MaxPosition)
                        {
                            position = grabRAxis.MaxPosition;
                        }
                        // The lambda captures this case's own position local, and the bool
                        // returned by the move is never read, so the handler returns at once and a
                        // failed move goes unreported here.
                        Task.Factory.StartNew<bool>(() => GrabRMoveSAbsoluteMove(position));
                    }
                    break;
                case "YU_2098":
                    {
                        HXAxis grabRAxis = (HXAxis)YFD9Q36vou.GetAxis(AxisType.Axis_GrabR.ToString());
                        float step;
                        if (!float.TryParse(tbGrabRJogMoveStep.Text, out step))
                        {
                            return;
                        }
                        // Decreasing jog, so only the lower limit is enforced; for example current
                        // 3, step 5, MinPosition 0 gives -2, which is held at 0.
                        float position = grabRAxis.GetCurrentPos() - step;
                        if (position < grabRAxis.MinPosition)
                        {
                            position = grabRAxis.MinPosition;
                        }
                        Task.Factory.StartNew<bool>(() => GrabRMoveSAbsoluteMove(position));
                    }
                    break;
                case "YU_1940":
                    {
                        HXAxis grabZAxis = (HXAxis)YFD9Q36vou.GetAxis(AxisType.Axis_GrabZ.ToString());
                        float step;
                        if (!float.TryParse(tbGrabZJogMoveStep.Text, out step))
                        {
                            return;
                        }
                        float position = grabZAxis.GetCurrentPos() + step;
                        if (position > grabZAxis.MaxPosition)
                        {
                            position = grabZAxis.MaxPosition;
                        }
                        Task.Factory.StartNew<bool>(() => GrabZSAbsoluteMove(position));
                    }
                    break;
                case "YU_1914":
                    {
                        HXAxis grabZAxis = (HXAxis)YFD9Q36vou.GetAxis(AxisType.Axis_GrabZ.ToString());
                        float step;
                        if (!float.TryParse(tbGrabZJogMoveStep.Text, out step))
                        {
                            return;
                        }
                        float position = grabZAxis.GetCurrentPos() - step;
                        if (position < grabZAxis.MinPosition)
                        {
                            position = grabZAxis.MinPosition;
                        }
                        Task.Factory.StartNew<bool>(() => GrabZSAbsoluteMove(position));
                    }
                    break;
                case "YU_2006":
                    {
                        HXAxis grabYAxis = (HXAxis)YFD9Q36vou.GetAxis(AxisType.Axis_GrabY.ToString());
                        float step;
                        if (!float.TryParse(tbGrabYJogMoveStep.Text, out step))
                        {
                            return;
                        }
                        float position;
                        // For this Tag the direction depends on whether MethodAction reports an
                        // action running: while one runs the step is added and clamped at
                        // MaxPosition, otherwise it is subtracted and clamped at MinPosition.
                        if (MethodAction.Instance.IsActionRuning())
                        {
                            position = grabYAxis.GetCurrentPos() + step;
                            if (position > grabYAxis.MaxPosition)
                            {
                                position = grabYAxis.MaxPosition;
                            }
                        }
                        else
                        {
                            position = grabYAxis.GetCurrentPos() - step;
                            if (position < grabYAxis.MinPosition)
                            {
                                position = grabYAxis.MinPosition;
                            }
                        }
                        // The grab Y target goes to GantryYDisAbsoluteMove, not to a method named
                        // after GrabY.
                        Task.Factory.StartNew<bool>(() => GantryYDisAbsoluteMove(position));
                    }
                    break;
                case "YD_1970":
                    {
                        HXAxis grabYAxis = (HXAxis)YFD9Q36vou.GetAxis(AxisType.Axis_GrabY.ToString());
                        float step;
                        if (!float.TryParse(tbGrabYJogMoveStep.Text, out step))
                        {
                            return;
                        }
                        float position;
                        // Mirror of the case above: while an action runs the step is subtracted,
                        // otherwise added, each clamped at the limit it moves toward.
                        if (MethodAction.Instance.IsActionRuning())
                        {
                            position = grabYAxis.GetCurrentPos() - step;
                            if (position < grabYAxis.MinPosition)
                            {
                                position = grabYAxis.MinPosition;
                            }
                        }
                        else
                        {
                            position = grabYAxis.GetCurrentPos() + step;
                            if (position > grabYAxis.MaxPosition)
                            {
                                position = grabYAxis.MaxPosition;
                            }
                        }
                        Task.Factory.StartNew<bool>(() => GantryYDisAbsoluteMove(position));
                    }
                    break;
                case "YU_2036":
                    {
                        HXAxis gripperAxis = (HXAxis)YFD9Q36vou.GetAxis(AxisType.Axis_Gripper.ToString());
                        float step;
                        if (!float.TryParse(tbGrabJogMoveStep.Text, out step))
                        {
                            return;
                        }
                        // This gripper case subtracts the step and the next one adds it, with the
                        // same single-end clamping used for the other axes.
                        float position = gripperAxis.GetCurrentPos() - step;
                        if (position < gripperAxis.MinPosition)
                        {
                            position = gripperAxis.MinPosition;
                        }
                        Task.Factory.StartNew<bool>(() => GripperSAbsoluteMove(position));
                    }
                    break;
                case "YU_2068":
                    {
                        HXAxis gripperAxis = (HXAxis)Rrl9HMbCNQ.GetAxis(AxisType.Axis_Gripper.ToString());
                        float step;
                        if (!float.TryParse(tbGrabJogMoveStep.Text, out step))
                        {
                            return;
                        }
                        float position = gripperAxis.GetCurrentPos() + step;
                        if (position > gripperAxis.MaxPosition)
                        {
                            position = gripperAxis.MaxPosition;
                        }
                        Task.Factory.StartNew<bool>(() => GripperSAbsoluteMove(position));
                    }
                    break;
                // Any unrecognised Tag leaves every axis where it is.
                default:
                    break;
            }
        }

        private void brush_Click(object sender, RoutedEventArgs e)
        {
            // Each click builds and shows a fresh, non-modal MethodWindow, so repeated clicks open
            // several independent windows.
            MethodWindow methodWindow = new MethodWindow();
            methodWindow.Show();
        }

        private void BtnTestAll_Click(object sender, RoutedEventArgs e)
        {
            // The loop, the moves and Thread.Sleep run on a pool thread, so the window stays
            // responsive while the 200 cycles run.
            Task.Run(() =>
            {
            int num = 0;
            // Runs exactly 200 passes, numbered 0 through 199, and nothing in the loop stops it
            // early once started.
            while (num < 200)
            {
                // Both branches send the same AbsoluteMove call to "AX_2176" and differ only in
                // the pause: even passes wait 1000 ms and odd passes 3000 ms, so 100 of each add
                // up to 400 seconds of sleeping on top of the move time.
                if (num % 2 == 0)
                {
                    YFD9Q36vou.AbsoluteMove("AX_2176", 0f, 100, true);
                    Thread.Sleep(1000);
                }
                else
                {
                    YFD9Q36vou.AbsoluteMove("AX_2176", 0f, 100, true);
                    Thread.Sleep(3000);
                }
                // The counter advances after the pause, so the even and odd branches alternate
                // strictly.
                num++;
            }
            });
        }
    }
}
