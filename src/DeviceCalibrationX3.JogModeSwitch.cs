/*
 * Keeps six jog buttons (Z up and down, grab close and open, clockwise and counter-clockwise
 * rotate) in step with the continuous-jog checkbox. Both the Checked and Unchecked handlers read
 * the checkbox's current state. They pass false to SetJogButtonMode for every button when it is
 * checked and true otherwise, so either event leaves all six in the same mode.
 */
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX3.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX3 : UserControl
    {
        /// <summary>
        /// Runs when the box becomes checked, yet still tests IsChecked, so the result follows the
        /// box state rather than the event.
        /// </summary>
        private void chkIsContinuouslyJog_Checked(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so comparing with true sends an indeterminate (null)
            // state to the else branch.
            if (chkIsContinuouslyJog.IsChecked == true)
            {
                SetJogButtonMode(idBtnZUp, false);
                SetJogButtonMode(idBtnZDown, false);
                SetJogButtonMode(idBtnGrabClose, false);
                SetJogButtonMode(idBtnGrabOpen, false);
                SetJogButtonMode(idBtnGrabCWRotate, false);
                SetJogButtonMode(idBtnGrabCCWRotate, false);
            }
            else
            {
                SetJogButtonMode(idBtnZUp, true);
                SetJogButtonMode(idBtnZDown, true);
                SetJogButtonMode(idBtnGrabClose, true);
                SetJogButtonMode(idBtnGrabOpen, true);
                SetJogButtonMode(idBtnGrabCWRotate, true);
                SetJogButtonMode(idBtnGrabCCWRotate, true);
            }
        }

        /// <summary>
        /// Same body as the Checked handler; when Unchecked fires, IsChecked is false, so the else
        /// branch passes true.
        /// </summary>
        private void chkIsContinuouslyJog_Unchecked(object sender, RoutedEventArgs e)
        {
            if (chkIsContinuouslyJog.IsChecked == true)
            {
                SetJogButtonMode(idBtnZUp, false);
                SetJogButtonMode(idBtnZDown, false);
                SetJogButtonMode(idBtnGrabClose, false);
                SetJogButtonMode(idBtnGrabOpen, false);
                SetJogButtonMode(idBtnGrabCWRotate, false);
                SetJogButtonMode(idBtnGrabCCWRotate, false);
            }
            else
            {
                SetJogButtonMode(idBtnZUp, true);
                SetJogButtonMode(idBtnZDown, true);
                SetJogButtonMode(idBtnGrabClose, true);
                SetJogButtonMode(idBtnGrabOpen, true);
                SetJogButtonMode(idBtnGrabCWRotate, true);
                SetJogButtonMode(idBtnGrabCCWRotate, true);
            }
        }
    }
}
