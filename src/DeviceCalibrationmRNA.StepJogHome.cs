/*
 * Handles manual motion controls on the calibration view: step jogging, homing of single axes,
 * opening the method dialog and a repeated move test. Jog clicks read the sender's Name to pick an
 * axis, add or subtract the step typed in a text box, clamp the result to that axis's software
 * limit, and start the move on a background task without waiting for it. Home clicks also pick an
 * axis by Name, but they await its homing on a worker task. Axes are looked up in aYti701ZTf or
 * gripperGroup by the string form of an AxisType value. A button Name that matches no case does
 * nothing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLibrary;
using DriverManager;
using DriverLib.Engine;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationmRNA : UserControl
    {
        /// <summary>
        /// Moves one axis by one step when continuous jogging is off. Each case reads the axis's
        /// current Postion, adds or subtracts the step, and clamps the result to the software limit
        /// on that side. For example, at position 10 with step 2.5 and SoftwareNegLimit 8, the
        /// minus button computes 7.5 and clamps it to 8.
        /// </summary>
        private void OnJogButtonClick(object e, RoutedEventArgs o)
        {
            // A checked continuous-jog box makes this handler return at once. A null IsChecked
            // counts as unchecked.
            if (chkIsContinuouslyJog.IsChecked ?? false)
            {
                return;
            }

            // The sender must be a FrameworkElement, or the cast throws. Its Name selects the
            // case.
            string button = (string)((FrameworkElement)e).Name;
            switch (button)
            {
                case "btnVfPickZAxisMinusJog":
                    float zMinusTarget = 0f;
                    var zMinusAxis = (HXAxis)aYti701ZTf[DriverLibrary.AxisType.VfPickZAxis.ToString()];
                    // Convert.ToSingle parses with the current culture and throws on text that is
                    // not a number. When it throws, no move is started.
                    zMinusTarget = zMinusAxis.Postion - Convert.ToSingle(tbGrabZJogMoveStep.Text);
                    if (zMinusTarget < zMinusAxis.SoftwareNegLimit)
                    {
                        zMinusTarget = zMinusAxis.SoftwareNegLimit;
                    }

                    // The target is fixed before the task starts. The handler returns without
                    // waiting for the move, so the next click reads Postion again at that moment.
                    Task.Factory.StartNew(() => aYti701ZTf.MoveTo(DriverLibrary.AxisType.VfPickZAxis.ToString(), zMinusTarget, 100, true));
                    break;
                case "btnVfPickZAxisPositiveJog":
                    float zPlusTarget = 0f;
                    var zPlusAxis = (HXAxis)aYti701ZTf[DriverLibrary.AxisType.VfPickZAxis.ToString()];
                    zPlusTarget = zPlusAxis.Postion + Convert.ToSingle(tbGrabZJogMoveStep.Text);
                    // The positive side clamps to SoftwarePosLimit, just as the negative side
                    // clamps to SoftwareNegLimit.
                    if (zPlusTarget > zPlusAxis.SoftwarePosLimit)
                    {
                        zPlusTarget = zPlusAxis.SoftwarePosLimit;
                    }

                    Task.Factory.StartNew(() => aYti701ZTf.MoveTo(DriverLibrary.AxisType.VfPickZAxis.ToString(), zPlusTarget, 100, true));
                    break;
                case "btnVfPickYAxisMinusJog":
                    float yMinusTarget = 0f;
                    var yMinusAxis = (HXAxis)aYti701ZTf[DriverLibrary.AxisType.VfPickYAxis.ToString()];
                    // When IsYDirectionPositive is false, the Y minus button adds the step and
                    // clamps to SoftwarePosLimit. For example, position 20 with step 5 gives a
                    // target of 25.
                    if (MethodAction.Instance.IsYDirectionPositive)
                    {
                        yMinusTarget = yMinusAxis.Postion - Convert.ToSingle(tbGrabYJogMoveStep.Text);
                        if (yMinusTarget < yMinusAxis.SoftwareNegLimit)
                        {
                            yMinusTarget = yMinusAxis.SoftwareNegLimit;
                        }
                    }
                    else
                    {
                        yMinusTarget = yMinusAxis.Postion + Convert.ToSingle(tbGrabYJogMoveStep.Text);
                        if (yMinusTarget > yMinusAxis.SoftwarePosLimit)
                        {
                            yMinusTarget = yMinusAxis.SoftwarePosLimit;
                        }
                    }

                    Task.Factory.StartNew(() => aYti701ZTf.MoveTo(DriverLibrary.AxisType.VfPickYAxis.ToString(), yMinusTarget, 100, true));
                    break;
                case "btnVfPickYAxisPositiveJog":
                    float yPlusTarget = 0f;
                    var yPlusAxis = (HXAxis)aYti701ZTf[DriverLibrary.AxisType.VfPickYAxis.ToString()];
                    // This mirrors the minus case. With the flag false, the plus button subtracts
                    // the step and clamps to SoftwareNegLimit.
                    if (MethodAction.Instance.IsYDirectionPositive)
                    {
                        yPlusTarget = yPlusAxis.Postion + Convert.ToSingle(tbGrabYJogMoveStep.Text);
                        if (yPlusTarget > yPlusAxis.SoftwarePosLimit)
                        {
                            yPlusTarget = yPlusAxis.SoftwarePosLimit;
                        }
                    }
                    else
                    {
                        yPlusTarget = yPlusAxis.Postion - Convert.ToSingle(tbGrabYJogMoveStep.Text);
                        if (yPlusTarget < yPlusAxis.SoftwareNegLimit)
                        {
                            yPlusTarget = yPlusAxis.SoftwareNegLimit;
                        }
                    }

                    Task.Factory.StartNew(() => aYti701ZTf.MoveTo(DriverLibrary.AxisType.VfPickYAxis.ToString(), yPlusTarget, 100, true));
                    break;
                case "btGripperNegativeJog":
                    float gripperMinusTarget = 0f;
                    var gripperNegative = (HXAxis)aYti701ZTf[DriverLibrary.AxisType.MRnaRpGripVAxis.ToString()];
                    gripperMinusTarget = gripperNegative.Postion - Convert.ToSingle(tbGrabJogMoveStep.Text);
                    if (gripperMinusTarget < gripperNegative.SoftwareNegLimit)
                    {
                        gripperMinusTarget = gripperNegative.SoftwareNegLimit;
                    }

                    Task.Factory.StartNew(() => aYti701ZTf.MoveTo(DriverLibrary.AxisType.MRnaRpGripVAxis.ToString(), gripperMinusTarget, 100, true));
                    break;
                case "btnGripperPositiveJog":
                    float gripperPlusTarget = 0f;
                    // This case reads the gripper axis and starts its move through gripperGroup,
                    // while the negative gripper case goes through aYti701ZTf.
                    var gripperPositve = (HXAxis)gripperGroup[DriverLibrary.AxisType.MRnaRpGripVAxis.ToString()];
                    gripperPlusTarget = gripperPositve.Postion + Convert.ToSingle(tbGrabJogMoveStep.Text);
                    if (gripperPlusTarget > gripperPositve.SoftwarePosLimit)
                    {
                        gripperPlusTarget = gripperPositve.SoftwarePosLimit;
                    }

                    Task.Factory.StartNew(() => gripperGroup.MoveTo(DriverLibrary.AxisType.MRnaRpGripVAxis.ToString(), gripperPlusTarget, 100, true));
                    break;
                case "btnVfPickRAxisMinusJog":
                    float rMinusTarget = 0f;
                    var rAxisVfPickRAxisNegative = (HXAxis)aYti701ZTf[DriverLibrary.AxisType.VfPickRAxis.ToString()];
                    rMinusTarget = rAxisVfPickRAxisNegative.Postion - Convert.ToSingle(tbGrabRJogMoveStep.Text);
                    if (rMinusTarget < rAxisVfPickRAxisNegative.SoftwareNegLimit)
                    {
                        rMinusTarget = rAxisVfPickRAxisNegative.SoftwareNegLimit;
                    }

                    Task.Factory.StartNew(() => aYti701ZTf.MoveTo(DriverLibrary.AxisType.VfPickRAxis.ToString(), rMinusTarget, 100, true));
                    break;
                case "btnVfPickRAxisPositiveJog":
                    float rPlusTarget = 0f;
                    // The positive R case reads and moves through gripperGroup, while the minus R
                    // case uses aYti701ZTf.
                    var rAxisVfPickRAxis = (HXAxis)gripperGroup[DriverLibrary.AxisType.VfPickRAxis.ToString()];
                    rPlusTarget = rAxisVfPickRAxis.Postion + Convert.ToSingle(tbGrabRJogMoveStep.Text);
                    if (rPlusTarget > rAxisVfPickRAxis.SoftwarePosLimit)
                    {
                        rPlusTarget = rAxisVfPickRAxis.SoftwarePosLimit;
                    }

                    Task.Factory.StartNew(() => gripperGroup.MoveTo(DriverLibrary.AxisType.VfPickRAxis.ToString(), rPlusTarget, 100, true));
                    break;
            }
        }

        /// <summary>
        /// Each case runs HomeAxis on a worker task and awaits it, so the UI thread stays free
        /// during homing. Because the method is async void, an exception from HomeAxis surfaces at
        /// the await with no caller to catch it.
        /// </summary>
        private async void OnHome(object e, RoutedEventArgs o)
        {
            var sender = (string)((FrameworkElement)e).Name;
            switch (sender)
            {
                case "btnVfPickZAxisHome":
                    var zAxis = aYti701ZTf[DriverLibrary.AxisType.VfPickZAxis.ToString()];
                    await Task.Factory.StartNew(zAxis.HomeAxis);
                    break;
                case "btnVfPickYAxisHome":
                    var yAxis = aYti701ZTf[DriverLibrary.AxisType.VfPickYAxis.ToString()];
                    await Task.Factory.StartNew(yAxis.HomeAxis);
                    break;
                case "btnVfPickRAxisHome":
                    var rAxis = aYti701ZTf[DriverLibrary.AxisType.VfPickRAxis.ToString()];
                    await Task.Factory.StartNew(rAxis.HomeAxis);
                    break;
                case "btnVfPickGripperHome":
                    // The gripper is homed through gripperGroup rather than aYti701ZTf.
                    var gripper = gripperGroup[DriverLibrary.AxisType.MRnaRpGripVAxis.ToString()];
                    await Task.Factory.StartNew(gripper.HomeAxis);
                    break;
                case "btnVfAppLiftZAxisHome":
                    var vAppLiftZAxis = aYti701ZTf[DriverLibrary.AxisType.VfAppLiftZAxis.ToString()];
                    await Task.Factory.StartNew(vAppLiftZAxis.HomeAxis);
                    break;

                case "btnVfAppLiftYAxisHome":
                    // This case homes the entry keyed by VfLidLiftYAxis.
                    var vfAppLiftYAxis = aYti701ZTf[DriverLibrary.AxisType.VfLidLiftYAxis.ToString()];
                    await Task.Factory.StartNew(vfAppLiftYAxis.HomeAxis);
                    break;
                case "btnVfLidLiftRAxisHome":
                    var vfLidAppLiftRAxis = aYti701ZTf[DriverLibrary.AxisType.VfLidLiftRAxis.ToString()];
                    await Task.Factory.StartNew(vfLidAppLiftRAxis.HomeAxis);
                    break;
            }
        }

        private void MethodClick(object e, RoutedEventArgs o)
        {
            // Each click creates a new MethodWindow. ShowDialog blocks this handler until that
            // window closes.
            var window = new MethodWindow();
            window.ShowDialog();
        }

        /// <summary>
        /// Repeated sample-arm move test: 200 moves of the same axis between 0 and 60, with no early exit.
        /// </summary>
        private void BtnCleanSampleClick(object e, RoutedEventArgs o)
        {
            // The loop runs on the thread that raised the click, with Thread.Sleep between moves.
            // The sleeps alone add up to 100 × 1 s + 100 × 3 s = 400 s, not counting move time.
            var repeat = 0;
            while (repeat < 200)
            {
                // Even counts (0, 2, …, 198) target 0 and wait one second. Odd counts target 60
                // and wait three seconds. So the first move goes to 0 and the last goes to 60.
                if (repeat % 2 == 0)
                {
                    aYti701ZTf.MoveTo(AxisType.VPrpGrip0SampleVAxis.ToString(), 0f, 100, true);
                    Thread.Sleep(1000);
                }
                else
                {
                    aYti701ZTf.MoveTo(AxisType.VPrpGrip0SampleVAxis.ToString(), 60f, 100, true);
                    Thread.Sleep(3000);
                }

                // The loop stops once repeat reaches 200, which gives 200 MoveTo calls.
                repeat++;
            }
        }
    }
}
