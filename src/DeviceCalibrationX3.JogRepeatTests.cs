
/*
 * Handles the step-jog buttons, a method-window button and two repeat-motion tests on a
 * calibration control. A jog click reads the clicked button's Tag to choose an axis and direction,
 * adds or subtracts the step typed in that axis's text box, clamps the result to the axis limit,
 * and starts an absolute move on a background task without waiting for it. For the Y axis, the
 * shared MethodAction.Instance.IsReverse flag swaps which button moves which way. The two repeat
 * tests move one axis back and forth between 0 and 60 on a worker task, and keep their button
 * disabled until the loop ends.
 */
using DriverLib.Engine;

using DriverLibrary;


using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibration_x3.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX3 : UserControl
    {
        /// <summary>
        /// Computes each jog target as current position plus or minus the step, then clamps it. For
        /// example, with the position at 10.0, a step of "2.5" and a NegativeLimit of 8.0, a Sub
        /// click gives 7.5, which is raised to 8.0 before the move starts.
        /// </summary>
        private void JogButton_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so only an explicit true skips the step move. Both
            // false and the indeterminate null state go on to jog.
            var _isChecked = this.chkIsContinuouslyJog.IsChecked;
            if (_isChecked.HasValue && _isChecked.Value)
            {
                return;
            }
            // The Tag string picks the case below. A Tag that matches no case falls through to
            // default, and nothing moves.
            var tag = (sender as FrameworkElement).Tag as string;
            try
            {
            switch (tag)
            {
                case "JogGrabGrabZSub":
                    {
                        float pos = 0f;
                        // The axis is cast to HXAxis so that its CurrnetPositon, NegativeLimit and
                        // PositiveLimit can be read when the target is built.
                        HXAxis axis = (HXAxis)e7ZRJCK0qg.GetAxis(AxisType.X3_GrabZ.ToString());
                        pos = axis.CurrnetPositon - float.Parse(tbGrabZJogMoveStep.Text);
                        if (pos < axis.NegativeLimit)
                        {
                            pos = axis.NegativeLimit;
                        }
                        // StartNew fires and forgets the move, so the click returns at once. The
                        // lambda captures pos only after clamping. An exception thrown inside the
                        // task is not caught by the surrounding try, which only sees parse errors.
                        Task.Factory.StartNew(() => e7ZRJCK0qg.MoveAbs(AxisType.X3_GrabZ.ToString(), pos, 100, true));
                    }
                    break;
                case "JogGrabGrabZAdd":
                    {
                        float pos = 0f;
                        HXAxis axis = (HXAxis)e7ZRJCK0qg.GetAxis(AxisType.X3_GrabZ.ToString());
                        pos = axis.CurrnetPositon + float.Parse(tbGrabZJogMoveStep.Text);
                        if (pos > axis.PositiveLimit)
                        {
                            pos = axis.PositiveLimit;
                        }
                        Task.Factory.StartNew(() => e7ZRJCK0qg.MoveAbs(AxisType.X3_GrabZ.ToString(), pos, 100, true));
                    }
                    break;
                case "JogGrabYAdd":
                    {
                        float pos = 0f;
                        HXAxis axis = (HXAxis)e7ZRJCK0qg.GetAxis(AxisType.X3_GrabY.ToString());
                        // When IsReverse is true, the Add button moves Y toward the negative
                        // limit. Each direction clamps against the limit it approaches, so the
                        // check always matches the sign of the step.
                        if (MethodAction.Instance.IsReverse)
                        {
                            pos = axis.CurrnetPositon - float.Parse(tbGrabYJogMoveStep.Text);
                            if (pos < axis.NegativeLimit)
                            {
                                pos = axis.NegativeLimit;
                            }
                        }
                        else
                        {
                            pos = axis.CurrnetPositon + float.Parse(tbGrabYJogMoveStep.Text);
                            if (pos > axis.PositiveLimit)
                            {
                                pos = axis.PositiveLimit;
                            }
                        }
                        Task.Factory.StartNew(() => e7ZRJCK0qg.MoveAbs(AxisType.X3_GrabY.ToString(), pos, 100, true));
                    }
                    break;
                case "JogGrabYSub":
                    {
                        float pos = 0f;
                        HXAxis axis = (HXAxis)e7ZRJCK0qg.GetAxis(AxisType.X3_GrabY.ToString());
                        // This mirrors JogGrabYAdd. With IsReverse set, Sub adds the step and
                        // clamps to PositiveLimit, and otherwise it subtracts and clamps to
                        // NegativeLimit.
                        if (MethodAction.Instance.IsReverse)
                        {
                            pos = axis.CurrnetPositon + float.Parse(tbGrabYJogMoveStep.Text);
                            if (pos > axis.PositiveLimit)
                            {
                                pos = axis.PositiveLimit;
                            }
                        }
                        else
                        {
                            pos = axis.CurrnetPositon - float.Parse(tbGrabYJogMoveStep.Text);
                            if (pos < axis.NegativeLimit)
                            {
                                pos = axis.NegativeLimit;
                            }
                        }
                        Task.Factory.StartNew(() => e7ZRJCK0qg.MoveAbs(AxisType.X3_GrabY.ToString(), pos, 100, true));
                    }
                    break;
                case "JogMeterSub":
                    {
                        float pos = 0f;
                        HXAxis axis = (HXAxis)e7ZRJCK0qg.GetAxis(AxisType.X3_GrabRpyM.ToString());
                        // The meter buttons drive the X3_GrabRpyM axis and take their step from
                        // tbGrabJogMoveStep, not from a text box of their own.
                        pos = axis.CurrnetPositon - float.Parse(tbGrabJogMoveStep.Text);
                        if (pos < axis.NegativeLimit)
                        {
                            pos = axis.NegativeLimit;
                        }
                        Task.Factory.StartNew(() => e7ZRJCK0qg.MoveAbs(AxisType.X3_GrabRpyM.ToString(), pos, 100, true));
                    }
                    break;
                case "JogMeterAdd":
                    {
                        float pos = 0f;
                        HXAxis axis = (HXAxis)e12RXTCCE3.GetAxis(AxisType.X3_GrabRpyM.ToString());
                        pos = axis.CurrnetPositon + float.Parse(tbGrabJogMoveStep.Text);
                        if (pos > axis.PositiveLimit)
                        {
                            pos = axis.PositiveLimit;
                        }
                        Task.Factory.StartNew(() => e12RXTCCE3.MoveAbs(AxisType.X3_GrabRpyM.ToString(), pos, 100, true));
                    }
                    break;
                case "JogGrabGrabRSub":
                    {
                        float pos = 0f;
                        HXAxis axis = (HXAxis)e7ZRJCK0qg.GetAxis(AxisType.X3_GrabR.ToString());
                        // The R buttons use the same subtract-then-clamp pattern with
                        // tbGrabRJogMoveStep. This case and its Add partner have no IsReverse
                        // swap.
                        pos = axis.CurrnetPositon - float.Parse(tbGrabRJogMoveStep.Text);
                        if (pos < axis.NegativeLimit)
                        {
                            pos = axis.NegativeLimit;
                        }
                        Task.Factory.StartNew(() => e7ZRJCK0qg.MoveAbs(AxisType.X3_GrabR.ToString(), pos, 100, true));
                    }
                    break;
                case "JogGrabGrabRAdd":
                    {
                        float pos = 0f;
                        HXAxis axis = (HXAxis)e12RXTCCE3.GetAxis(AxisType.X3_GrabR.ToString());
                        pos = axis.CurrnetPositon + float.Parse(tbGrabRJogMoveStep.Text);
                        if (pos > axis.PositiveLimit)
                        {
                            pos = axis.PositiveLimit;
                        }
                        Task.Factory.StartNew(() => e12RXTCCE3.MoveAbs(AxisType.X3_GrabR.ToString(), pos, 100, true));
                    }
                    break;
                default:
                    break;
            }
            }
            catch (System.FormatException)
            {
                // Empty or non-numeric step text: the click is ignored and nothing moves.
            }
        }

        private void OpenMethodWindow_Click(object sender, RoutedEventArgs o)
        {
            // Each click creates a new window and shows it without blocking. Repeated clicks open
            // separate independent windows.
            MethodWindow methodWindow = new MethodWindow();
            methodWindow.Show();
        }

        private async void RepeatMoveTest_Click(object e, RoutedEventArgs o)
        {
            // With 200 iterations, half of them moving to each end, the test makes 100 round
            // trips.
            const int length = 200;
            // The loop alternates 100 moves with a 1 s pause and 100 with a 3 s pause, about 400 s
            // of sleeping in total. It runs on a worker task, so the window stays responsive, with
            // no way to stop it partway; the button stays disabled until it ends.
            btnRepeatMoveTest.IsEnabled = false;
            // Awaiting Task.Run keeps the blocking MoveAbs and Sleep calls off the UI thread. The
            // continuation after the await resumes on the UI thread, which is why the button can
            // be re-enabled directly.
            await Task.Run(() =>
            {
            for (int i = 0; i < length; i++)
            {
                // Even iterations go to 0 and odd ones to 60, so the axis starts at 0 and finishes
                // at 60. The longer pause follows the move to 60.
                if (i % 2 == 0)
                {
                    e7ZRJCK0qg.MoveAbs("BlankModule", 0f, 100, true);
                    Thread.Sleep(1000);
                }
                else
                {
                    e7ZRJCK0qg.MoveAbs("BlankModule", 60f, 100, true);
                    Thread.Sleep(3000);
                }
            }
            });
            // This is reached only after all 200 iterations complete.
            btnRepeatMoveTest.IsEnabled = true;
        }

        /// <summary>
        /// Same structure as RepeatMoveTest_Click, but it drives BlankModuleZ and re-enables
        /// btnUpDownMoveTest instead.
        /// </summary>
        private async void UpDownMoveTest_Click(object e, RoutedEventArgs o)
        {
            const int length = 200;
            // Even iterations move BlankModuleZ to 0 and odd iterations to 60, giving 100 up-down
            // cycles with 1 s and 3 s pauses, about 400 s in total on a worker task; the button
            // stays disabled until it ends.
            btnUpDownMoveTest.IsEnabled = false;
            await Task.Run(() =>
            {
            for (int i = 0; i < length; i++)
            {
                if (i % 2 == 0)
                {
                    // Each MoveAbs call runs on the worker thread in order, followed by its pause,
                    // before the next target is sent.
                    e7ZRJCK0qg.MoveAbs("BlankModuleZ", 0f, 100, true);
                    Thread.Sleep(1000);
                }
                else
                {
                    e7ZRJCK0qg.MoveAbs("BlankModuleZ", 60f, 100, true);
                    Thread.Sleep(3000);
                }
            }
            });
            // Once the awaited loop finishes, control is back on the UI thread and the button is
            // re-enabled for another run.
            btnUpDownMoveTest.IsEnabled = true;
        }
    }
}
