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

        /// <summary>
        /// Starts a relative move on one axis of the selected head while continuous jogging is on.
        /// The button's Tag picks the axis, and the sign (+1 or -1) picks the direction.
        /// </summary>
        private void Jog_MouseDown(object e, MouseButtonEventArgs o)
        {
            // IsChecked can be null, which is treated as off, the same as unchecked.
            if (chkIsContinuouslyJog.IsChecked != true)
            {
                return;
            }

            // head.SelectedValue must parse as an integer, or int.Parse throws before any move
            // starts.
            int shandong = int.Parse(head.SelectedValue.ToString());
            AxisSet axisSet = (AxisSet)rRVuO6q31A.GetAxisSet(shandong);
            // Only head numbers 4 and 5 can jog. Any other value returns here, after the axis set
            // has already been fetched.
            if (shandong != 4 && shandong != 5)
            {
                return;
            }

            // The sender's Tag must be a string. Unknown tags fall through to default and start no
            // move.
            var tempTag = (string)((FrameworkElement)e).Tag;
            switch (tempTag)
            {
                case "PlusRJog":
                    // The R axis jogs only for head 4, so on head 5 the R buttons do nothing.
                    if (shandong == 4)
                    {
                        rRVuO6q31A.StartMoveRel(axisSet.RX, 1);
                    }
                    break;

                case "MinusRJog":
                    if (shandong == 4)
                    {
                        rRVuO6q31A.StartMoveRel(axisSet.RX, -1);
                    }
                    break;

                case "PlusXJog":
                    rRVuO6q31A.StartMoveRel(axisSet.LX, 1);
                    break;

                case "MinusXJog":
                    rRVuO6q31A.StartMoveRel(axisSet.LX, -1);
                    break;

                case "PlusZJog":
                    rRVuO6q31A.StartMoveRel(axisSet.ZX, 1);
                    break;

                case "MinusZJog":
                    rRVuO6q31A.StartMoveRel(axisSet.ZX, -1);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Halts one axis of the selected head. Each axis has two stop tags, such as StopR and
        /// StopR2, that act the same.
        /// </summary>
        private void StopMove_MouseDown(object e, MouseButtonEventArgs o)
        {
            if (chkIsContinuouslyJog.IsChecked != true)
            {
                return;
            }

            string tempTag;
            // Here the head is matched by name, not by number. Any name other than HeadA, HeadB or
            // HeadC stops nothing.
            if (head.SelectedValue.ToString() == "HeadA")
            {
                tempTag = (string)((FrameworkElement)e).Tag;
                switch (tempTag)
                {
                    case "StopR":
                    case "StopR2":
                        rRVuO6q31A.StopAxis(AxisType.RX.ToString());
                        break;
                    case "StopZ":
                    case "StopZ2":
                        rRVuO6q31A.StopAxis(AxisType.ZX.ToString());
                        break;
                    case "StopX":
                    case "StopX2":
                        rRVuO6q31A.StopAxis(AxisType.LX.ToString());
                        break;
                    default:
                        break;
                }
            }
            else if (head.SelectedValue.ToString() == "HeadB")
            {
                tempTag = (string)((FrameworkElement)e).Tag;
                switch (tempTag)
                {
                    case "StopR":
                    case "StopR2":
                        // HeadB stops RY for R, where HeadA stops RX. Z and X map to ZX and LX on
                        // every head.
                        rRVuO6q31A.StopAxis(AxisType.RY.ToString());
                        break;
                    case "StopZ":
                    case "StopZ2":
                        rRVuO6q31A.StopAxis(AxisType.ZX.ToString());
                        break;
                    case "StopX":
                    case "StopX2":
                        rRVuO6q31A.StopAxis(AxisType.LX.ToString());
                        break;
                    default:
                        break;
                }
            }
            else if (head.SelectedValue.ToString() == "HeadC")
            {
                // HeadC has no R stop, so StopR tags are ignored.
                tempTag = (string)((FrameworkElement)e).Tag;
                switch (tempTag)
                {
                    case "StopZ":
                    case "StopZ2":
                        rRVuO6q31A.StopAxis(AxisType.ZX.ToString());
                        break;
                    case "StopX":
                    case "StopX2":
                        rRVuO6q31A.StopAxis(AxisType.LX.ToString());
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion
    }
}
