/*
 * Keeps eight jog buttons in step with the continuous-jog checkbox: they are disabled while it is
 * checked and enabled otherwise. Both handlers run the same test on the checkbox's current state
 * instead of trusting which event fired, so either one gives the same result.
 */
using MahApps.Metro.Controls;
using Newtonsoft.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DriverManager;


namespace DriverTest.UIView
{
    /// <summary>
    /// T400平台调试界面
    /// </summary>
    public partial class DeviceCalibrationT400 : UserControl
    {
        #region 主动抓持Z、Rz测试

        /// <summary>
        /// Runs on the Checked event. The normal outcome is that the eight buttons are disabled.
        /// </summary>
        private void ChkIsContinuouslyJog_Checked(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so comparing it to true makes an indeterminate (null)
            // state fall into the else branch and enable the buttons.
            if (chkIsContinuouslyJog.IsChecked == true)
            {
                // All eight buttons change together, covering the XY, Z and grab controls.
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
                // The enable branch restores exactly the eight buttons disabled above.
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
        /// Runs on the Unchecked event. On a normal uncheck IsChecked is false, so the else branch
        /// re-enables the buttons.
        /// </summary>
        private void ChkIsContinuouslyJog_Unchecked(object sender, RoutedEventArgs e)
        {
            if (chkIsContinuouslyJog.IsChecked == true)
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

        #endregion
    }
}
