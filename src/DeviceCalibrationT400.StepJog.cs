/*
 * Handles the jog, method-option and init button clicks for the calibration view, turning each
 * button's string Tag into a motion request on one axis. A step jog reads the axis's current
 * position, adds or subtracts the step typed in the matching text box, and clamps the result to
 * that axis's limits. It then starts the move on a background task, so the click returns before
 * the motion ends. Step jogs do nothing while the continuous jog check box is ticked. The init
 * handler instead repeats a fixed pair of absolute moves on the calling thread.
 */
namespace DriverTest.UIView
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;

    /// <summary>
    /// DeviceCalibrationT400.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT400 : global::System.Windows.Controls.UserControl
    {
        /// <summary>
        /// One click moves one axis by one step; the sign and axis come from the Tag strings
        /// matched below.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cmdJog_Click(object e, global::System.Windows.RoutedEventArgs o)
        {
            // IsChecked is a nullable bool, so an indeterminate (null) box counts as unticked and
            // the step jog goes ahead.
            if (chkIsContinuouslyJog.IsChecked.HasValue && chkIsContinuouslyJog.IsChecked.Value)
            {
                return;
            }

            // The sender must be a FrameworkElement whose Tag is a string, or the cast throws; a
            // Tag that matches no case falls through the switch and nothing moves.
            global::System.String tag = (global::System.String)((global::System.Windows.FrameworkElement)e).Tag;
            switch (tag)
            {
                case "GrabZ-":
                {
                    float target = 0f;
                    // Each case reads CurrentPosition at click time, so two quick clicks can both
                    // start from the same position if the first move has not yet updated it.
                    DriverLibrary.HXAxis axis = (DriverLibrary.HXAxis)dkurBmwqcS.GetAxis(DriverLibrary.AxisType.GrabZ.ToString());
                    // Convert.ToSingle parses with the current culture and throws FormatException
                    // on empty or non-numeric text, which ends the handler before any move starts.
                    target = axis.CurrentPosition - global::System.Convert.ToSingle(tbGrabZJogMoveStep.Text);
                    // Clamping keeps the target inside the limits: from position 10 with step 5
                    // and NegativeLimit 8, the raw 5 becomes 8.
                    if (target < axis.NegativeLimit)
                    {
                        target = axis.NegativeLimit;
                    }

                    // Each case captures its own block-scoped target, so the task moves to the
                    // value computed here; the bool result is not awaited or read.
                    global::System.Threading.Tasks.Task.Factory.StartNew<bool>(() => AxisJogMove(DriverLibrary.AxisType.GrabZ, target));
                    break;
                }

                case "GrabZ+":
                {
                    float target = 0f;
                    DriverLibrary.HXAxis axis = (DriverLibrary.HXAxis)dkurBmwqcS.GetAxis(DriverLibrary.AxisType.GrabZ.ToString());
                    target = axis.CurrentPosition + global::System.Convert.ToSingle(tbGrabZJogMoveStep.Text);
                    if (target > axis.PositiveLimit)
                    {
                        target = axis.PositiveLimit;
                    }

                    global::System.Threading.Tasks.Task.Factory.StartNew<bool>(() => AxisJogMove(DriverLibrary.AxisType.GrabZ, target));
                    break;
                }

                case "GrabY-":
                {
                    float target = 0f;
                    DriverLibrary.HXAxis axis = (DriverLibrary.HXAxis)dkurBmwqcS.GetAxis(DriverLibrary.AxisType.GrabY.ToString());
                    // YAxisForward swaps the sign of the Y step. When it is true, "GrabY-"
                    // subtracts the step and clamps to NegativeLimit. When it is false, "GrabY-"
                    // adds the step and clamps to PositiveLimit, and "GrabY+" mirrors this.
                    if (DriverLib.Engine.MethodAction.Instance.YAxisForward)
                    {
                        target = axis.CurrentPosition - global::System.Convert.ToSingle(tbGrabYJogMoveStep.Text);
                        if (target < axis.NegativeLimit)
                        {
                            target = axis.NegativeLimit;
                        }
                    }
                    else
                    {
                        target = axis.CurrentPosition + global::System.Convert.ToSingle(tbGrabYJogMoveStep.Text);
                        if (target > axis.PositiveLimit)
                        {
                            target = axis.PositiveLimit;
                        }
                    }

                    global::System.Threading.Tasks.Task.Factory.StartNew<bool>(() => AxisJogMove(DriverLibrary.AxisType.GrabY, target));
                    break;
                }

                case "GrabY+":
                {
                    float target = 0f;
                    DriverLibrary.HXAxis axis = (DriverLibrary.HXAxis)dkurBmwqcS.GetAxis(DriverLibrary.AxisType.GrabY.ToString());
                    if (DriverLib.Engine.MethodAction.Instance.YAxisForward)
                    {
                        target = axis.CurrentPosition + global::System.Convert.ToSingle(tbGrabYJogMoveStep.Text);
                        if (target > axis.PositiveLimit)
                        {
                            target = axis.PositiveLimit;
                        }
                    }
                    else
                    {
                        target = axis.CurrentPosition - global::System.Convert.ToSingle(tbGrabYJogMoveStep.Text);
                        if (target < axis.NegativeLimit)
                        {
                            target = axis.NegativeLimit;
                        }
                    }

                    global::System.Threading.Tasks.Task.Factory.StartNew<bool>(() => AxisJogMove(DriverLibrary.AxisType.GrabY, target));
                    break;
                }

                case "Grab-":
                {
                    float target = 0f;
                    DriverLibrary.HXAxis axis = (DriverLibrary.HXAxis)dkurBmwqcS.GetAxis(DriverLibrary.AxisType.Grab.ToString());
                    target = axis.CurrentPosition - global::System.Convert.ToSingle(tbGrabJogMoveStep.Text);
                    if (target < axis.NegativeLimit)
                    {
                        target = axis.NegativeLimit;
                    }

                    global::System.Threading.Tasks.Task.Factory.StartNew<bool>(() => AxisJogMove(DriverLibrary.AxisType.Grab, target));
                    break;
                }

                // This case reads the axis from I21rOOogjK and moves it with GripperJogMove, where
                // "Grab-" uses dkurBmwqcS and AxisJogMove; the same pairing appears in "GrabR+".
                case "Grab+":
                {
                    float target = 0f;
                    DriverLibrary.HXAxis axis = (DriverLibrary.HXAxis)I21rOOogjK.GetAxis(DriverLibrary.AxisType.Grab.ToString());
                    target = axis.CurrentPosition + global::System.Convert.ToSingle(tbGrabJogMoveStep.Text);
                    if (target > axis.PositiveLimit)
                    {
                        target = axis.PositiveLimit;
                    }

                    global::System.Threading.Tasks.Task.Factory.StartNew<bool>(() => GripperJogMove(DriverLibrary.AxisType.Grab, target));
                    break;
                }

                case "GrabR-":
                {
                    float target = 0f;
                    DriverLibrary.HXAxis axis = (DriverLibrary.HXAxis)dkurBmwqcS.GetAxis(DriverLibrary.AxisType.GrabR.ToString());
                    target = axis.CurrentPosition - global::System.Convert.ToSingle(tbGrabRJogMoveStep.Text);
                    if (target < axis.NegativeLimit)
                    {
                        target = axis.NegativeLimit;
                    }

                    global::System.Threading.Tasks.Task.Factory.StartNew<bool>(() => AxisJogMove(DriverLibrary.AxisType.GrabR, target));
                    break;
                }

                case "GrabR+":
                {
                    float target = 0f;
                    DriverLibrary.HXAxis axis = (DriverLibrary.HXAxis)I21rOOogjK.GetAxis(DriverLibrary.AxisType.GrabR.ToString());
                    target = axis.CurrentPosition + global::System.Convert.ToSingle(tbGrabRJogMoveStep.Text);
                    if (target > axis.PositiveLimit)
                    {
                        target = axis.PositiveLimit;
                    }

                    global::System.Threading.Tasks.Task.Factory.StartNew<bool>(() => GripperJogMove(DriverLibrary.AxisType.GrabR, target));
                    break;
                }
            }
        }

        /// <summary>
        /// Opens MethodWindow modally; ShowDialog returns only once that window closes, and its
        /// result is not read.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cmdMethodOption_Click(object e, global::System.Windows.RoutedEventArgs o)
        {
            UIView.MethodWindow methodWindow = new UIView.MethodWindow();
            methodWindow.ShowDialog();
        }

        /// <summary>
        /// Runs all passes inside the click handler, so it returns only after every move and pause,
        /// at least 100 × 1 s + 100 × 3 s = 400 s of sleep alone.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BtnInit_Click(object e, global::System.Windows.RoutedEventArgs o)
        {
            // 200 passes alternate between the two targets, giving 100 moves to 0 and 100 moves to
            // 60, ending at 60.
            for (int loopCount = 0; loopCount < 200; loopCount++)
            {
                // Even passes move to 0 and odd passes to 60, as in the grab rotate test.
                bool isX = loopCount % 2 == 0;
                if (isX)
                {
                    AxisSetMove(dkurBmwqcS, "InitAxis", 0f, 100, true);
                    global::System.Threading.Thread.Sleep(1000);
                }
                else
                {
                    AxisSetMove(dkurBmwqcS, "InitAxis", 60f, 100, true);
                    // The pause after moving to 60 is three times the pause after moving to 0.
                    global::System.Threading.Thread.Sleep(3000);
                }
            }
        }
    }
}
