/*
 * Handles UI events for the calibration control. A selector change calls ShowTaughtPoints, and
 * toggling the continuous-jog check box enables or disables eight jog and grab buttons together.
 * Both check box handlers read the state from the box itself, so either one gives the right result
 * for either transition.
 */
using DriverLib.Engine;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DriverTest.UIView
{
    /// <summary> DeviceCalibrationmRNA.xaml에 대한 상호 작용 논리 </summary>
    public partial class DeviceCalibrationmRNA : UserControl
    {
        #region private void UserControl_PreviewMouseDown(object sender, MouseEventArgs e)
        private void UserControl_PreviewMouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                MouseButtonState middleButtonState = e.MiddleButton;
                if (middleButtonState == MouseButtonState.Pressed) { }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region private void Selector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        private void Selector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Runs on every selection change of the wired selector, without checking which item
            // was chosen.
            ShowTaughtPoints();
        }
        #endregion

        #region 연속 조그 설정
        #region private void ChkIsContinuouslyJog_Checked(object sender, RoutedEventArgs e)
        private void ChkIsContinuouslyJog_Checked(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so comparing with true makes an unchecked or
            // indeterminate box count as not continuous, which leaves the buttons enabled.
            bool isContinuous = chkIsContinuouslyJog.IsChecked == true;

            // All eight buttons follow one flag: disabled while continuous jog is on, enabled when
            // it is off. Any button added here must also be added to the Unchecked handler.
            idBtnUpRight.IsEnabled = !isContinuous;
            idBtnLeftDown.IsEnabled = !isContinuous;
            idBtnZUp.IsEnabled = !isContinuous;
            idBtnZDown.IsEnabled = !isContinuous;
            idBtnGrabClose.IsEnabled = !isContinuous;
            idBtnGrabOpen.IsEnabled = !isContinuous;
            idBtnGrabCWRotate.IsEnabled = !isContinuous;
            idBtnGrabCCWRotate.IsEnabled = !isContinuous;
        }
        #endregion

        #region private void ChkIsContinuouslyJog_Unchecked(object sender, RoutedEventArgs e)
        private void ChkIsContinuouslyJog_Unchecked(object sender, RoutedEventArgs e)
        {
            // The body matches the Checked handler. Recomputing from IsChecked keeps the two
            // handlers in step, so here isContinuous is normally false and all eight buttons are
            // enabled again.
            bool isContinuous = chkIsContinuouslyJog.IsChecked == true;

            idBtnUpRight.IsEnabled = !isContinuous;
            idBtnLeftDown.IsEnabled = !isContinuous;
            idBtnZUp.IsEnabled = !isContinuous;
            idBtnZDown.IsEnabled = !isContinuous;
            idBtnGrabClose.IsEnabled = !isContinuous;
            idBtnGrabOpen.IsEnabled = !isContinuous;
            idBtnGrabCWRotate.IsEnabled = !isContinuous;
            idBtnGrabCCWRotate.IsEnabled = !isContinuous;
        }
        #endregion
        #endregion
    }
}
