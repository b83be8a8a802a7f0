/*
 * Event handlers for a calibration control that drive motion axes through xpI4xAduvj and
 * JQE4tDlXet. Releasing a jog button stops the matching axis. Reset homes CapZ first and homes the
 * dosing axes only after that step has run. The syringe buttons cycle the DosingSyringe axis
 * between two positions. Plate-list selection switches the action buttons and refreshes the
 * position inputs.
 */
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows;
using DriverLib;
using DriverManager;
using DriverLib.Engine;
using DriverLibrary;
using System.Windows.Input;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationT200.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT200 : UserControl
    {
        #region ----事件

        /// <summary>
        /// Releasing this button stops only the Distributor axis, named by the enum's ToString text
        /// as StopMove expects a string array.
        /// </summary>
        private void btnNegative25_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            xpI4xAduvj.StopMove(new string[] { AxisType.Distributor.ToString() });
        }

        private void btnPositive25_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            xpI4xAduvj.StopMove(new string[] { AxisType.Gripper.ToString() });
        }

        private void btnNegative_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Both CapZ buttons stop the same axis on release, whatever direction the jog took.
            xpI4xAduvj.StopMove(new string[] { AxisType.CapZ.ToString() });
        }

        private void btnPositive_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            xpI4xAduvj.StopMove(new string[] { AxisType.CapZ.ToString() });
        }

        private async void btnReset_Click(object sender, RoutedEventArgs e)
        {
            // Both checks are read before any motion, so result2 reflects the state before CapZ is
            // homed.
            bool result = BoolHelper(IsMoveZSafe());
            bool result2 = BoolHelper(IsCanMoveSafely());
            // When the Z check fails the method returns here, so the dosing axes are not homed
            // even if result2 is true.
            if (result)
            {
                var stopWatch = new Stopwatch();
                stopWatch.Start();
                // Homing runs on a thread-pool task and is awaited, so the logged stopwatch time
                // covers the whole homing call.
                await Task.Run(() =>
                {
                    xpI4xAduvj.Homing(AxisType.CapZ);
                });
                Trace.WriteLine($"盖帽归零耗时{stopWatch.ElapsedMilliseconds}毫秒");
            }
            else
            {
                return;
            }
            if (result2)
            {
                var stopWatch = new Stopwatch();
                stopWatch.Start();
                await Task.Run(() =>
                {
                    // The three dosing axes are handed to a single Homing call rather than homed
                    // one by one.
                    xpI4xAduvj.Homing(AxisType.DosingUD, AxisType.DosingSwitching, AxisType.Distributor);
                });
                Trace.WriteLine($"加样归零耗时{stopWatch.ElapsedMilliseconds}毫秒");
            }
        }

        private void btnMethod_Click(object sender, RoutedEventArgs e)
        {
            MethodWindow methodWindow = new MethodWindow();
            WindowHelper.ShowWindow(methodWindow);
        }

        private void btnSyringeAspirat_Click(object sender, RoutedEventArgs e)
        {
            // 200 passes alternate by parity: even i moves to 0.0 then sleeps 1000 ms, odd i moves
            // to 60.0 then sleeps 3000 ms, giving 100 round trips and 400,000 ms of sleep in
            // total.
            for (int i = 0; i < 200; i++)
            {
                bool isEven = (i % 2) == 0;

                if (isEven)
                {
                    JQE4tDlXet.SingleAxMoveAbs(AxisType.DosingSyringe.ToString(), 0.0f, 100, true);
                    Thread.Sleep(1000);
                }
                else
                {
                    JQE4tDlXet.SingleAxMoveAbs(AxisType.DosingSyringe.ToString(), 60.0f, 100, true);
                    Thread.Sleep(3000);
                }
            }
        }

        private void btnSyringeEject_Click(object sender, RoutedEventArgs e)
        {
            // Same 0.0/60.0 alternation and timings as the aspirate button.
            for (int i = 0; i < 200; i++)
            {
                bool isEven = (i % 2) == 0;

                if (isEven)
                {
                    JQE4tDlXet.SingleAxMoveAbs(AxisType.DosingSyringe.ToString(), 0.0f, 100, true);
                    Thread.Sleep(1000);
                }
                else
                {
                    JQE4tDlXet.SingleAxMoveAbs(AxisType.DosingSyringe.ToString(), 60.0f, 100, true);
                    Thread.Sleep(3000);
                }
            }
        }

        private void btnChongXi_Click(object sender, RoutedEventArgs e)
        {
            // Same 0.0/60.0 alternation and timings as the aspirate button.
            for (int i = 0; i < 200; i++)
            {
                bool isEven = (i % 2) == 0;

                if (isEven)
                {
                    JQE4tDlXet.SingleAxMoveAbs(AxisType.DosingSyringe.ToString(), 0.0f, 100, true);
                    Thread.Sleep(1000);
                }
                else
                {
                    JQE4tDlXet.SingleAxMoveAbs(AxisType.DosingSyringe.ToString(), 60.0f, 100, true);
                    Thread.Sleep(3000);
                }
            }
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void listviewPlate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so the buttons and inputs are left
            // untouched.
            bool selectResult = listviewPlate.SelectedIndex >= 0;
            if (!selectResult)
            {
                return;
            }

            // The item's string form is compared exactly with "SpecialPlate"; that item allows
            // only check-and-apply.
            bool isSpecial = listviewPlate.SelectedItem.ToString() == "SpecialPlate";
            if (isSpecial)
            {
                idBtnMoveTo.IsEnabled = false;
                idBtnCalculate.IsEnabled = false;
                idBtnCheckAndApply.IsEnabled = true;
            }
            else
            {
                // Items beyond the first RackCount*ColCount entries allow move only. Example:
                // RackCount 2 and ColCount 3 give 6; index 6 yields 7 > 6, move only; index 5
                // yields 6 > 6 false, all three enabled.
                bool isTrue = (listviewPlate.SelectedIndex + 1) > (MethodAction.Instance.RackCount * MethodAction.Instance.ColCount);

                if (isTrue)
                {
                    idBtnMoveTo.IsEnabled = true;
                    idBtnCalculate.IsEnabled = false;
                    idBtnCheckAndApply.IsEnabled = false;
                }
                else
                {
                    idBtnMoveTo.IsEnabled = true;
                    idBtnCalculate.IsEnabled = true;
                    idBtnCheckAndApply.IsEnabled = true;
                }
            }

            // The plate text is set before UpdatePositionInputs runs, so that call sees the new
            // selection.
            tbPlate.Text = listviewPlate.SelectedItem.ToString();
            UpdatePositionInputs();
        }

        #endregion
    }
}
