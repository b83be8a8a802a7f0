/*
 * Handles the axis tests and the plate list of the calibration screen. Releasing a jog button
 * stops the axis that button drives. Two repeat tests send a jog command 200 times with
 * alternating one and three second pauses, and keep their button disabled while they run. Picking
 * a plate list entry decides which of Move To, Calculate and Check and Apply are enabled, copies
 * the entry into the plate text box and shows its positions.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using PropertyChanged;

namespace DriverTest.UIView
{
    /// <summary>
    /// Interaction logic for DeviceCalibrationSH.xaml
    /// </summary>
    public partial class DeviceCalibrationSH : UserControl
    {
        /// <summary>
        /// Runs on mouse release and picks the axis to stop from the element's Name, so both
        /// directions of a pair issue the same stop, and a name not listed here stops nothing;
        /// aoGpYJuEsY.StopMove takes one axis name, while qWip3wMEKt.StopMove takes a list of
        /// names.
        /// </summary>
        private void Single_Axis_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var v = ((FrameworkElement)sender).Name;
            switch(v)
            {
                case "Camera_Up":
                    {
                        aoGpYJuEsY.StopMove(AxisType.DoubleXYMotor.ToString());
                        break;
                    }
                case "Camera_Down":
                    {
                        aoGpYJuEsY.StopMove(AxisType.DoubleXYMotor.ToString());
                        break;
                    }
                case "Plate_Up":
                    {
                        qWip3wMEKt.StopMove(new List<string>
                        {
                            AxisType.FeedMotor.ToString()
                        });
                        break;
                    }
                case "Plate_Down":
                    {
                        qWip3wMEKt.StopMove(new List<string>
                        {
                            AxisType.FeedMotor.ToString()
                        });
                        break;
                    }
                case "Lift_Up":
                    {
                        qWip3wMEKt.StopMove(new List<string>
                        {
                            AxisType.GripperMotor.ToString()
                        });
                        break;
                    }
                case "Lift_Down":
                    {
                        qWip3wMEKt.StopMove(new List<string>
                        {
                            AxisType.GripperMotor.ToString()
                        });
                        break;
                    }
                case "Clamp_Plate":
                    {
                        aoGpYJuEsY.StopMove(AxisType.LiftUnclampMotor.ToString());
                        break;
                    }
                case "UnClamp_Plate":
                    {
                        aoGpYJuEsY.StopMove(AxisType.LiftUnclampMotor.ToString());
                        break;
                    }
            }
        }

        /// <summary>
        /// Every cycle sends the same jog command with 0f as its second argument, and only the
        /// pause alternates: 1 s after even cycles and 3 s after odd ones, so the 200 cycles wait
        /// 100 × 1 + 100 × 3 = 400 s in all. Awaiting Task.Delay keeps the screen responsive
        /// between commands.
        /// </summary>
        private async void Single_Axis_Left_Click(object sender, RoutedEventArgs e)
        {
            // The button stays disabled until the 200 cycles end, so a second run cannot start
            // beside this one.
            ((UIElement)sender).IsEnabled = false;
            for (int i = 0; i < 200; ++i)
            {
                bool single = (i % 2 == 0) ? true : false;
                aoGpYJuEsY.JogMove(StaticConfig.XY_LARGE_SUCK, 0f, 100, true);
                if (single)
                {
                    await Task.Delay(1000);
                }
                else
                {
                    //延时3s
                    await Task.Delay(3000);
                }
            }
            ((UIElement)sender).IsEnabled = true;
        }

        private async void CalibrationTest_Click(object sender, RoutedEventArgs e)
        {
            ((UIElement)sender).IsEnabled = false;
            for(int i = 0; i < 200; ++i)
            {
                // Even cycles send 0f and wait 1 s, and odd cycles send 60f and wait 3 s, so the
                // second argument switches back and forth 100 times over about 400 s.
                bool isSingle = (i % 2 == 0) ? true : false;
                if(isSingle)
                {
                    aoGpYJuEsY.JogMove(StaticConfig.XY_LARGE_SUCK, 0f, 100, true);
                    await Task.Delay(1000);
                }
                else
                {
                    //吸真空60KPa
                    aoGpYJuEsY.JogMove(StaticConfig.XY_LARGE_SUCK, 60f, 100, true);
                    //延时3s
                    await Task.Delay(3000);
                }
            }
            ((UIElement)sender).IsEnabled = true;
        }

        /// <summary>
        /// Runs the same sequence as Single_Axis_Left_Click but never disables its button, so each
        /// further click starts another 200-cycle run alongside any already running.
        /// </summary>
        private async void Opera_Left_Click(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < 200; ++i)
            {
                bool isSingle = (i % 2 == 0) ? true : false;
                aoGpYJuEsY.JogMove(StaticConfig.XY_LARGE_SUCK, 0f, 100, true);
                if (isSingle)
                {
                    await Task.Delay(1000);
                }
                else
                {
                    //延时3s
                    await Task.Delay(3000);
                }
            }
        }

        private void StrengthtensionConfig_Button_Click(object sender, RoutedEventArgs o)
        {
            MethodWindow methodwindow = new MethodWindow();
            // ShowDialog blocks this handler until the window closes.
            methodwindow.ShowDialog();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }

        private void tbPlate_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        //用户点击了某个测试板条码列表项
        private void listviewPlate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //如果列表中有选项被选中
            if(listviewPlate.SelectedIndex >= 0)
            {
                // The new-plate placeholder entry enables only Check and Apply.
                if (listviewPlate.SelectedItem.ToString() == StrengthtensionMethod.STRING_NEW_PLATE)
                {
                    idBtnMoveTo.IsEnabled = false;
                    idBtnCalculate.IsEnabled = false;
                    idBtnCheckAndApply.IsEnabled = true;
                }
                else if (listviewPlate.SelectedIndex + 1 > MethodAction.Instance.SimplifiedMode * MethodAction.Instance.ForMovePoints)
                {
                    // Entries whose 1-based position exceeds SimplifiedMode × ForMovePoints allow
                    // only Move To; with a product of 4, the fifth entry (SelectedIndex 4) gives 4
                    // + 1 > 4 and lands here.
                    idBtnMoveTo.IsEnabled = true;
                    idBtnCalculate.IsEnabled = false;
                    idBtnCheckAndApply.IsEnabled = false;
                }
                else
                {
                    // Entries within that count, such as index 3 when the product is 4, enable all
                    // three buttons.
                    idBtnMoveTo.IsEnabled = true;
                    idBtnCalculate.IsEnabled = true;
                    idBtnCheckAndApply.IsEnabled = true;
                }
                // Runs only when an entry is selected; a cleared selection (index -1) leaves the
                // buttons, the text and the shown positions as they were.
                tbPlate.Text = listviewPlate.SelectedItem.ToString();
                ShowPlatePositions();
            }
        }
    }
}
