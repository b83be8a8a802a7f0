/*
 * Keeps eight motion buttons (XY, Z and gripper open, close and rotate) enabled only while the
 * continuous-jog checkbox is not checked. The Checked and Unchecked handlers share one body, and
 * both read the checkbox's current IsChecked value rather than relying on which event fired. A
 * null value counts as unchecked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX5.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX5 : UserControl
    {
        private void chkIsContinuouslyJog_Checked(object e, System.Windows.RoutedEventArgs o)
        {
            // The null test must come first, because casting a null bool? to bool throws. A null
            // (indeterminate) box therefore falls to the else branch, which enables all eight
            // buttons.
            if (chkIsContinuouslyJog.IsChecked != null && (bool)chkIsContinuouslyJog.IsChecked)
            {
                idBtnUpRight.IsEnabled = false;
                idBtnLeftDown.IsEnabled = false;
                idBtnZUp.IsEnabled = false;
                idBtnZDown.IsEnabled = false;
                idBtnGrabClose.IsEnabled = false;
                idBtnGrabOpen.IsEnabled = false;
                idBtnGrabCWRotate.IsEnabled = false;
                idBtnGrabCCWRotate.IsEnabled = false;
            }
            else
            {
                // Every button disabled above is re-enabled here, so the two lists must be kept in
                // step when a button is added.
                idBtnUpRight.IsEnabled = true;
                idBtnLeftDown.IsEnabled = true;
                idBtnZUp.IsEnabled = true;
                idBtnZDown.IsEnabled = true;
                idBtnGrabClose.IsEnabled = true;
                idBtnGrabOpen.IsEnabled = true;
                idBtnGrabCWRotate.IsEnabled = true;
                idBtnGrabCCWRotate.IsEnabled = true;
            }
        }

        /// <summary>
        /// Identical to the Checked handler. After unchecking, IsChecked is false, so this handler
        /// takes the else branch.
        /// </summary>
        private void chkIsContinuouslyJog_Unchecked(object e, System.Windows.RoutedEventArgs o)
        {
            if (chkIsContinuouslyJog.IsChecked != null && (bool)chkIsContinuouslyJog.IsChecked)
            {
                idBtnUpRight.IsEnabled = false;
                idBtnLeftDown.IsEnabled = false;
                idBtnZUp.IsEnabled = false;
                idBtnZDown.IsEnabled = false;
                idBtnGrabClose.IsEnabled = false;
                idBtnGrabOpen.IsEnabled = false;
                idBtnGrabCWRotate.IsEnabled = false;
                idBtnGrabCCWRotate.IsEnabled = false;
            }
            else
            {
                idBtnUpRight.IsEnabled = true;
                idBtnLeftDown.IsEnabled = true;
                idBtnZUp.IsEnabled = true;
                idBtnZDown.IsEnabled = true;
                idBtnGrabClose.IsEnabled = true;
                idBtnGrabOpen.IsEnabled = true;
                idBtnGrabCWRotate.IsEnabled = true;
                idBtnGrabCCWRotate.IsEnabled = true;
            }
        }

        /// <summary>
        /// Empty handler, so any event wired to it changes nothing.
        /// </summary>
        private void OnIgnoredEvent(object e, System.Windows.RoutedEventArgs o)
        {
        }
    }
}
