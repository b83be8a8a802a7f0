/*
 * Turns button clicks into axis moves for a calibration screen, and adds a long back-and-forth
 * routine for the X axis. Releasing a step button reads the axis's current absolute position and
 * adds or subtracts that axis's step value. The result is clamped to the limit on the side of
 * travel, and the move starts on a background task without being awaited. The meaning of the Y
 * buttons flips with MethodAction.Instance.IsYAxisReversed. X, Y and Z come from Kir6exkpOl, while
 * R comes from gripperDriver.
 */
using DriverLib.Engine;
using DriverLibrary;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX5.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX5 : UserControl
    {
        /// <summary>
        /// Show returns at once and opens a new modeless window on every click, so several
        /// MethodWindow instances can be open together.
        /// </summary>
        private void MethodOpenWindow(object e, RoutedEventArgs o)
        {
            var msw = new MethodWindow();
            msw.Show();
        }

        #region 夹爪点动
        /// <summary>
        /// Picks the axis and direction from the sender's Name, and a name with no case sends no
        /// move. The step text goes through Convert.ToSingle with the current culture, so text that
        /// is not a number throws before any move starts.
        /// </summary>
        private void MethodLeftClickMouseUp(object e, RoutedEventArgs o)
        {
            bool? isContinuously = chkIsContinuouslyJog.IsChecked;
            // Step moves happen only when the checkbox is unchecked; a null IsChecked, the
            // indeterminate state, also counts as unchecked.
            if (isContinuously == true)
            {
                return;
            }

            var name = (string)((FrameworkElement)e).Name;
            switch (name)
            {
                case "btnXLeftSub":
                    {
                        var axisObj = (HXAxis)Kir6exkpOl.GetAxis(DriverLibrary.AxisType.X.ToString());
                        // For example, position 10 with step 2.5 gives 7.5. If NegativeLimit is 8,
                        // the target becomes 8 and the axis stops at the limit instead of being
                        // refused.
                        float targetXPos = axisObj.AbsolutionPosition - Convert.ToSingle(tbGrabJogMoveStep.Text);
                        if (targetXPos < axisObj.NegativeLimit)
                        {
                            targetXPos = axisObj.NegativeLimit;
                        }

                        // The discard drops the task, so the handler returns before the move ends
                        // and nothing here observes an exception from DoJogSafeMove. The lambda
                        // captures targetXPos after clamping.
                        _ = Task.Factory.StartNew(() => axisObj.DoJogSafeMove(targetXPos,1));
                        break;
                    }
                case "btnXRightPlus":
                    {
                        var axisObj = (HXAxis)Kir6exkpOl.GetAxis(DriverLibrary.AxisType.X.ToString());
                        float targetXPos = axisObj.AbsolutionPosition + Convert.ToSingle(tbGrabJogMoveStep.Text);
                        if (targetXPos > axisObj.PositiveLimit)
                        {
                            targetXPos = axisObj.PositiveLimit;
                        }
                        _ = Task.Factory.StartNew(() => axisObj.DoJogSafeMove(targetXPos,1));
                        break;
                    }


                // The two Y buttons share tbGrabYJogMoveStep, separate from the X step box.
                case "btnYHomePlus":
                    {
                        var axisObj = (HXAxis)Kir6exkpOl.GetAxis(DriverLibrary.AxisType.Y.ToString());
                        float targetYPos;
                        // With the Y axis reversed, the plus button lowers the position and clamps
                        // against NegativeLimit. For example, position 5, step 1 and limit 4.5
                        // give 4.5 instead of 4.
                        if (MethodAction.Instance.IsYAxisReversed)
                        {
                            targetYPos = axisObj.AbsolutionPosition - Convert.ToSingle(tbGrabYJogMoveStep.Text);
                            if (targetYPos < axisObj.NegativeLimit)
                            {
                                targetYPos = axisObj.NegativeLimit;
                            }
                        }
                        else
                        {
                            targetYPos = axisObj.AbsolutionPosition + Convert.ToSingle(tbGrabYJogMoveStep.Text);
                            if (targetYPos > axisObj.PositiveLimit)
                            {
                                targetYPos = axisObj.PositiveLimit;
                            }
                        }

                        _ =Task.Factory.StartNew(()=> axisObj.DoJogSafeMove(targetYPos, 1));
                        break;
                    }
                // This mirrors btnYHomePlus, raising the position when the axis is reversed and
                // lowering it otherwise, so each pair of Y buttons always moves in opposite
                // directions.
                case "btnYHomeSub":
                    {
                        var tmp = (HXAxis)Kir6exkpOl.GetAxis(DriverLibrary.AxisType.Y.ToString());
                        float targetYPos;
                        if (MethodAction.Instance.IsYAxisReversed)
                        {
                            targetYPos = tmp.AbsolutionPosition + Convert.ToSingle(tbGrabYJogMoveStep.Text);
                            if (targetYPos > tmp.PositiveLimit)
                            {
                                targetYPos = tmp.PositiveLimit;
                            }
                        }
                        else
                        {
                            targetYPos = tmp.AbsolutionPosition - Convert.ToSingle(tbGrabYJogMoveStep.Text);
                            if (targetYPos < tmp.NegativeLimit)
                            {
                                targetYPos = tmp.NegativeLimit;
                            }
                        }
                        _ = Task.Factory.StartNew(() => tmp.DoJogSafeMove(targetYPos, 1));
                        break;
                    }

                // Z uses its own step box, tbGrabZJogMoveStep, with the same clamp-then-start
                // pattern as X.
                case "btnZHomePlus":
                    {
                        var tmp = (HXAxis)Kir6exkpOl.GetAxis(DriverLibrary.AxisType.Z.ToString());
                        float targetZPos = tmp.AbsolutionPosition + Convert.ToSingle(tbGrabZJogMoveStep.Text);
                        if (targetZPos > tmp.PositiveLimit)
                        {
                            targetZPos = tmp.PositiveLimit;
                        }
                        _ = Task.Factory.StartNew(() => tmp.DoJogSafeMove(targetZPos, 1));
                        break;
                    }

                case "btnZHomeSub":
                    {
                        var axisObj = (HXAxis)Kir6exkpOl.GetAxis(DriverLibrary.AxisType.Z.ToString());
                        float targetZPos = axisObj.AbsolutionPosition - Convert.ToSingle(tbGrabZJogMoveStep.Text);
                        if (targetZPos < axisObj.NegativeLimit)
                        {
                            targetZPos = axisObj.NegativeLimit;
                        }
                        _ = Task.Factory.StartNew(() => axisObj.DoJogSafeMove(targetZPos, 1));
                        break;
                    }


                // R is fetched from gripperDriver rather than Kir6exkpOl and uses
                // tbGrabRJogMoveStep. PositiveLimit and NegativeLimit are read from that axis
                // object.
                case "btnRPlus":
                    {
                        var gripperObj = (HXAxis)gripperDriver.GetAxis(DriverLibrary.AxisType.R.ToString());
                        float targetRPos = gripperObj.AbsolutionPosition + Convert.ToSingle(tbGrabRJogMoveStep.Text);
                        if (targetRPos > gripperObj.PositiveLimit)
                        {
                            targetRPos = gripperObj.PositiveLimit;
                        }
                        _ = Task.Factory.StartNew(() => gripperObj.DoJogSafeMove(targetRPos, 1));
                        break;
                    }
                case "btnRSub":
                    {
                        var gripperObj = (HXAxis)gripperDriver.GetAxis(DriverLibrary.AxisType.R.ToString());
                        float targetRPos = gripperObj.AbsolutionPosition - Convert.ToSingle(tbGrabRJogMoveStep.Text);
                        if (targetRPos < gripperObj.NegativeLimit)
                        {
                            targetRPos = gripperObj.NegativeLimit;
                        }
                        _ = Task.Factory.StartNew(() => gripperObj.DoJogSafeMove(targetRPos, 1));
                        break;
                    }
            }
        }

        #endregion

        #region 抖动一下
        /// <summary>
        /// Runs 200 blocking moves on a pool thread with sleeps that alternate 1 s and 3 s, about
        /// 400 s in total, so the window stays responsive while the loop runs; the button stays
        /// disabled until it ends.
        /// </summary>
        private async void SimpleStartOscillateOscillationGripButtonClick(object e, RoutedEventArgs o)
        {
            ((UIElement)e).IsEnabled = false;
            // Awaiting Task.Run brings control back to the UI thread afterwards, which lets the
            // button be re-enabled from there without a dispatcher call.
            await Task.Run(() =>
            {
            // 200 passes make 100 round trips between 0 and 60.
            for (var i = 0; i < 200; i++)
            {
                // Even passes send X to 0 and odd passes to 60, as the cycle test does.
                Kir6exkpOl.SetAxisMoveAbsolute(DriverLibrary.AxisType.X.ToString(), i % 2 == 0 ? 0 : 60, 100, true);
                // Each sleep starts only after SetAxisMoveAbsolute returns. The 1 s pause follows
                // the move toward 0 and the 3 s pause follows the move toward 60.
                var opposite = (i % 2 == 0);
                if (opposite)
                    Thread.Sleep(1000);
                else
                    Thread.Sleep(3000);
            }
            });
            ((UIElement)e).IsEnabled = true;
        }
        #endregion
    }
}
