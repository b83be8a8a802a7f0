/*
 * Handles mouse press and release on the jog buttons while continuous jogging is switched on. Each
 * handler first reads the chkIsContinuouslyJog checkbox and returns at once unless it is checked.
 * It then reads the axis name from the clicked element's Tag. A press calls FreerunAxes on
 * e7ZRJCK0qg for that axis with the value 1. The matching release calls StopAxes for the same axis
 * name, so a release ends what a press on that axis started. Each handler reads the checkbox at
 * the moment of its own event.
 */
using DriverLibrary;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX3.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX3 : UserControl
    {
        /// <summary>
        /// Runs on mouse press. For a Tag of "Y1" it reaches the Y1 case and calls FreerunAxes with
        /// AxisType.Y1's string form and 1.
        /// </summary>
        private void BtnCaclirationJogPositivePress(object sender, MouseButtonEventArgs e)
        {
            bool? isX = chkIsContinuouslyJog.IsChecked;
            // IsChecked is nullable, so both null (indeterminate) and false count as off, and only
            // an explicit true lets the jog start.
            if (isX == null || isX == false)
            {
                return;
            }
            // The cast throws if the sender is not a FrameworkElement or its Tag holds a
            // non-string value. A null Tag yields null, which matches no case and falls to
            // default.
            string axis = (string)((FrameworkElement)sender).Tag;
            // String switch matching is exact and case-sensitive, so "x" or " X" matches nothing.
            // The axis name sent on comes from AxisType, not from the Tag itself.
            switch (axis)
            {
                case "X":
                    {
                        e7ZRJCK0qg.FreerunAxes(AxisType.X.ToString(), 1);
                    }
                    break;
                case "Y":
                    {
                        e7ZRJCK0qg.FreerunAxes(AxisType.Y.ToString(), 1);
                    }
                    break;
                case "Z":
                    {
                        e7ZRJCK0qg.FreerunAxes(AxisType.Z.ToString(), 1);
                    }
                    break;
                            case "X1":
                    {
                        e7ZRJCK0qg.FreerunAxes(AxisType.X1.ToString(), 1);
                    }
                    break;
                case "Y1":
                    {
                        e7ZRJCK0qg.FreerunAxes(AxisType.Y1.ToString(), 1);
                    }
                    break;
                case "Z1":
                    {
                        e7ZRJCK0qg.FreerunAxes(AxisType.Z1.ToString(), 1);
                    }
                    break;
                case "X2":
                    {
                        e7ZRJCK0qg.FreerunAxes(AxisType.X2.ToString(), 1);
                    }
                    break;
                case "Y2":
                    {
                        e7ZRJCK0qg.FreerunAxes(AxisType.Y2.ToString(), 1);
                    }
                    break;
                case "Z2":
                    {
                        e7ZRJCK0qg.FreerunAxes(AxisType.Z2.ToString(), 1);
                    }
                    break;
                case "X3":
                    {
                        e7ZRJCK0qg.FreerunAxes(AxisType.X3.ToString(), 1);
                    }
                    break;
                case "Y3":
                    {
                        e7ZRJCK0qg.FreerunAxes(AxisType.Y3.ToString(), 1);
                    }
                    break;
                case "Z3":
                    {
                        e7ZRJCK0qg.FreerunAxes(AxisType.Z3.ToString(), 1);
                    }
                    break;
                // Any unlisted Tag ends here and no axis call is made.
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs on mouse release and mirrors the press handler case for case, calling StopAxes with
        /// the same axis names but no second value.
        /// </summary>
        private void BtnCaclirationJogPositiveRelease(object sender, MouseButtonEventArgs e)
        {
            // This is the same gate as on press, so when the box is not checked, StopAxes is not
            // called either.
            bool? isX = chkIsContinuouslyJog.IsChecked;
            if (isX == null || isX == false)
            {
                return;
            }
            string axis = (string)((FrameworkElement)sender).Tag;
            switch (axis)
            {
                case "X":
                    {
                        e7ZRJCK0qg.StopAxes(AxisType.X.ToString());
                    }
                    break;
                case "Y":
                    {
                        e7ZRJCK0qg.StopAxes(AxisType.Y.ToString());
                    }
                    break;
                case "Z":
                    {
                        e7ZRJCK0qg.StopAxes(AxisType.Z.ToString());
                    }
                    break;
                case "X1":
                    {
                        e7ZRJCK0qg.StopAxes(AxisType.X1.ToString());
                    }
                    break;
                case "Y1":
                    {
                        e7ZRJCK0qg.StopAxes(AxisType.Y1.ToString());
                    }
                    break;
                case "Z1":
                    {
                        e7ZRJCK0qg.StopAxes(AxisType.Z1.ToString());
                    }
                    break;
                case "X2":
                    {
                        e7ZRJCK0qg.StopAxes(AxisType.X2.ToString());
                    }
                    break;
                case "Y2":
                    {
                        e7ZRJCK0qg.StopAxes(AxisType.Y2.ToString());
                    }
                    break;
                case "Z2":
                    {
                        e7ZRJCK0qg.StopAxes(AxisType.Z2.ToString());
                    }
                    break;
                case "X3":
                    {
                        e7ZRJCK0qg.StopAxes(AxisType.X3.ToString());
                    }
                    break;
                case "Y3":
                    {
                        e7ZRJCK0qg.StopAxes(AxisType.Y3.ToString());
                    }
                    break;
                case "Z3":
                    {
                        e7ZRJCK0qg.StopAxes(AxisType.Z3.ToString());
                    }
                    break;
                // An unknown Tag stops nothing, just as it started nothing on press.
                default:
                    break;
            }
        }
    }
}
