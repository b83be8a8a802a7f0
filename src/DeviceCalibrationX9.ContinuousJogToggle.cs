/*
 * Keeps the eight step buttons in line with the continuous-jog checkbox: they are disabled while
 * it is checked and re-enabled when it is cleared. Both the Checked and Unchecked handlers read
 * the checkbox's current value instead of relying on which event fired, so either one leaves the
 * buttons matching the box.
 */
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{

    /// <summary>
    /// DeviceCalibrationX9.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX9 : UserControl
    {
        private void onEvtChkContinuouslyJogChecked(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so comparing with true treats the indeterminate (null)
            // state as unchecked and enables the buttons.
            bool bContinuous = chkIsContinuouslyJog.IsChecked == true;
            if (bContinuous)
            {
                // Only these eight buttons change; every other control keeps its current enabled
                // state.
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
        /// The body matches the Checked handler, so the result depends only on the checkbox value
        /// at the moment the event fires.
        /// </summary>
        private void onEvtChkContinuouslyJogUnchecked(object sender, RoutedEventArgs e)
        {
            bool bContinuous = chkIsContinuouslyJog.IsChecked == true;
            if (bContinuous)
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
                // This list must stay the same as the one in the Checked handler, because a button
                // disabled there but missing here stays disabled after the box is cleared.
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

        private void onEvtGetLocPulesY(object sender, RoutedEventArgs e)
        {

        }
    }
}
