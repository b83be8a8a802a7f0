/*
 * Starts and stops axis jogs from mouse-down events on tagged buttons, but only while the
 * continuous-jog box is ticked. Jog_MouseDown reads the selected head as a number, fetches that
 * head's AxisSet and starts a relative move on the axis named by the button's Tag.
 * StopMove_MouseDown reads the head as text and stops an axis by its AxisType name. Both handlers
 * share the head selector, the jog checkbox and idAxis.
 */
using DriverLibrary;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationHXFX.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationHXFX : UserControl
    {
        #region 界面逻辑

        private void Jog_MouseDown(object e, MouseButtonEventArgs o)
        {
            // IsChecked can be null, and null counts as unticked here, as it does in the stop
            // handler.
            if (chkIsContinuouslyJog.IsChecked != true)
            {
                return;
            }

            // int.Parse throws if the selected value is not an integer string.
            int shandong = int.Parse(head.SelectedValue.ToString());
            AxisSet axisSet = (AxisSet)idAxis.GetAxisSet(shandong);
            // Only heads 4 and 5 can jog. For example, head 5 reaches the X and Z cases, but its R
            // tags start nothing.
            if (shandong != 4 && shandong != 5)
            {
                return;
            }

            // The sender's Tag picks both the axis and the direction. A null Tag falls through to
            // default.
            var tempTag = (string)((FrameworkElement)e).Tag;
            switch (tempTag)
            {
                case "PlusRJog":
                    if (shandong == 4)
                    {
                        // The second argument is +1 for Plus tags and -1 for Minus tags.
                        idAxis.StartMoveRel(axisSet.RX, 1);
                    }
                    break;

                case "MinusRJog":
                    if (shandong == 4)
                    {
                        idAxis.StartMoveRel(axisSet.RX, -1);
                    }
                    break;

                case "PlusXJog":
                    // X and Z use the LX and ZX members of the head's AxisSet on both heads.
                    idAxis.StartMoveRel(axisSet.LX, 1);
                    break;

                case "MinusXJog":
                    idAxis.StartMoveRel(axisSet.LX, -1);
                    break;

                case "PlusZJog":
                    idAxis.StartMoveRel(axisSet.ZX, 1);
                    break;

                case "MinusZJog":
                    idAxis.StartMoveRel(axisSet.ZX, -1);
                    break;

                // An unknown tag starts no move.
                default:
                    break;
            }
        }

        private void StopMove_MouseDown(object e, MouseButtonEventArgs o)
        {
            if (chkIsContinuouslyJog.IsChecked != true)
            {
                return;
            }

            string tempTag;
            // Here the head is matched as text. Any head other than 1, 2 or 3 stops nothing.
            if (head.SelectedValue.ToString() == "1")
            {
                tempTag = (string)((FrameworkElement)e).Tag;
                switch (tempTag)
                {
                    case "StopR":
                    case "StopR2":
                        // Axes are stopped by their AxisType name as text, not through the head's
                        // AxisSet.
                        idAxis.StopAxis(AxisType.RX.ToString());
                        break;
                    case "StopZ":
                    case "StopZ2":
                        idAxis.StopAxis(AxisType.ZX.ToString());
                        break;
                    case "StopX":
                    case "StopX2":
                        idAxis.StopAxis(AxisType.LX.ToString());
                        break;
                    default:
                        break;
                }
            }
            else if (head.SelectedValue.ToString() == "2")
            {
                tempTag = (string)((FrameworkElement)e).Tag;
                switch (tempTag)
                {
                    case "StopR":
                    case "StopR2":
                        // Head 2 stops RY for R, where head 1 stops RX. Z and X map to ZX and LX on
                        // every head.
                        idAxis.StopAxis(AxisType.RY.ToString());
                        break;
                    case "StopZ":
                    case "StopZ2":
                        idAxis.StopAxis(AxisType.ZX.ToString());
                        break;
                    case "StopX":
                    case "StopX2":
                        idAxis.StopAxis(AxisType.LX.ToString());
                        break;
                    default:
                        break;
                }
            }
            else if (head.SelectedValue.ToString() == "3")
            {
                // Head 3 has no R stop, so StopR tags are ignored.
                tempTag = (string)((FrameworkElement)e).Tag;
                switch (tempTag)
                {
                    case "StopZ":
                    case "StopZ2":
                        idAxis.StopAxis(AxisType.ZX.ToString());
                        break;
                    case "StopX":
                    case "StopX2":
                        idAxis.StopAxis(AxisType.LX.ToString());
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion
    }
}
