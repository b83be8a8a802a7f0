/*
 * Contains the stop and continuous-jog mouse handlers of the calibration control. The stop handler
 * halts every axis through idAxis. The jog handler acts only while the continuous-jog checkbox is
 * ticked. It reads the selected head value and the clicked element's Tag, then calls
 * idAxis.JogAsync with an axis name and a direction of -1 or 1. For head 3, two buttons switch a
 * pair of outputs instead of jogging. The X direction also depends on the shared
 * MethodAction.Instance.IsReverse flag.
 */
using DriverManager;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MahApps.Metro.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationHXFX.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationHXFX : UserControl
    {
        /// <summary>
        /// Calls idAxis.StopAll without checking the continuous-jog checkbox, so a jog started by
        /// jog_Click can be halted here in any mode.
        /// </summary>
        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            idAxis.StopAll();
        }

        /// <summary>
        /// Takes MouseButtonEventArgs, so it runs on a mouse button event. It starts motion only;
        /// stopping is left to btnStop_Click.
        /// </summary>
        private void jog_Click(object sender, MouseButtonEventArgs e)
        {
            bool? isCheck = chkIsContinuouslyJog.IsChecked;
            // Both an unchecked box and an indeterminate (null) box return early. The .Value read
            // only runs after the null case has been excluded.
            if (isCheck == null || !chkIsContinuouslyJog.IsChecked.Value)
                return;

            // Heads "1", "2" and "3" each map the same Tags differently. Any other selected value
            // does nothing.
            if (head.SelectedValue.ToString() == "1")
            {
                // The sender's Tag, cast to string, names the button action matched by the switch
                // below. A Tag matching no case does nothing.
                string moveAction = (string)((FrameworkElement)sender).Tag;
                switch (moveAction)
                {
                    case "btnT6":
                        idAxis.JogAsync(nameof(DriverLibrary.AxisType.D), -1);
                        break;
                    case "btnT4":
                        idAxis.JogAsync(nameof(DriverLibrary.AxisType.D), 1);
                        break;
                    case "btnO2":
                        idAxis.JogAsync(nameof(DriverLibrary.AxisType.Z), -1);
                        break;
                    case "btnO3":
                        idAxis.JogAsync(nameof(DriverLibrary.AxisType.Z), 1);
                        break;
                    case "btnOc":
                        // IsReverse swaps the X direction. When it is false, btnOc jogs -1 and
                        // btnOa jogs +1; when it is true, btnOc jogs +1 and btnOa jogs -1.
                        idAxis.JogAsync(nameof(DriverLibrary.AxisType.X), DriverLib.Engine.MethodAction.Instance.IsReverse ? 1 : -1);
                        break;
                    case "btnOa":
                        idAxis.JogAsync(nameof(DriverLibrary.AxisType.X), DriverLib.Engine.MethodAction.Instance.IsReverse ? -1 : 1);
                        break;
                    case "btnOT0":
                        break;
                    case "btnO1":
                        break;
                }
            }
            else if (head.SelectedValue.ToString() == "2")
            {
                string moveAction = (string)((FrameworkElement)sender).Tag;
                switch (moveAction)
                {
                    case "btnT6":
                        // Head 2 maps btnT6 and btnT4 to the R axis, where head 1 uses D. The Z
                        // and X buttons match head 1.
                        idAxis.JogAsync(nameof(DriverLibrary.AxisType.R), -1);
                        break;
                    case "btnT4":
                        idAxis.JogAsync(nameof(DriverLibrary.AxisType.R), 1);
                        break;
                    case "btnO2":
                        idAxis.JogAsync(nameof(DriverLibrary.AxisType.Z), -1);
                        break;
                    case "btnO3":
                        idAxis.JogAsync(nameof(DriverLibrary.AxisType.Z), 1);
                        break;
                    case "btnOc":
                        idAxis.JogAsync(nameof(DriverLibrary.AxisType.X), DriverLib.Engine.MethodAction.Instance.IsReverse ? 1 : -1);
                        break;
                    case "btnOa":
                        idAxis.JogAsync(nameof(DriverLibrary.AxisType.X), DriverLib.Engine.MethodAction.Instance.IsReverse ? -1 : 1);
                        break;
                    case "btnOT0":
                        break;
                    case "btnO1":
                        break;
                }
            }
            else if (head.SelectedValue.ToString() == "3")
            {
                string moveAction = (string)((FrameworkElement)sender).Tag;
                switch (moveAction)
                {
                    case "btnT6":
                        // Under head 3, btnT6 and btnT4 always leave Output1 and Output2 in
                        // opposite states. btnT6 gives true/false and btnT4 gives false/true, with
                        // Output1 written first each time.
                        idAxis.SetOutput("Output1", true);
                        idAxis.SetOutput("Output2", false);
                        break;
                    case "btnT4":
                        idAxis.SetOutput("Output1", false);
                        idAxis.SetOutput("Output2", true);
                        break;
                    case "btnO2":
                        idAxis.JogAsync(nameof(DriverLibrary.AxisType.Z), -1);
                        break;
                    case "btnO3":
                        idAxis.JogAsync(nameof(DriverLibrary.AxisType.Z), 1);
                        break;
                    case "btnOc":
                        idAxis.JogAsync(nameof(DriverLibrary.AxisType.X), DriverLib.Engine.MethodAction.Instance.IsReverse ? 1 : -1);
                        break;
                    case "btnOa":
                        idAxis.JogAsync(nameof(DriverLibrary.AxisType.X), DriverLib.Engine.MethodAction.Instance.IsReverse ? -1 : 1);
                        break;
                    case "btnOT0":
                        break;
                    case "btnO1":
                        break;
                }
            }
        }
    }
}
