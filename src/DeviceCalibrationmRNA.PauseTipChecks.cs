/*
 * Event handlers for a calibration control that pause, resume and stop the axes of the selected
 * head, check tip presence and mounting on a selected channel, and run tip actions on the first
 * two axes of driverBus.AxisCollect. Global pause, resume, speed and stop all go through the
 * shared MethodAction.Instance. Head and channel choices are read from the head and channel
 * selectors on each click, so selection must be made before the button is pressed.
 */
using DriverLib;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverManager.HXGripper_HC;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationmRNA : UserControl
    {
        /// <summary>
        /// Toggles pause for the selected head using the button caption as its only state: "暂停"
        /// pauses and switches the caption to "继续", and "继续" resumes and switches it back.
        /// GetAxisSet receives the zero-based head index plus one, so the first head is set 1.
        /// </summary>
        private void BtnXYZPause_Click(object sender, RoutedEventArgs e)
        {
            bool acnstate = true;
            AxisSet axisSet = (AxisSet)axesComp.GetAxisSet(head.SelectedIndex + 1);
            if (btnHeadPause.Content.ToString() == "暂停")
            {
                btnHeadPause.Content = "继续";
                // The non-short-circuit & evaluates both calls, so Z is still paused even when the
                // XY call returns false.
                acnstate &= axesComp.PauseMove(AxesComp.GetXYAxes(axisSet));
                acnstate &= axesComp.PauseMove(AxesComp.GetZAxes(axisSet));
            }
            else if (btnHeadPause.Content.ToString() == "继续")
            {
                btnHeadPause.Content = "暂停";
                acnstate &= axesComp.ResumeMove(AxesComp.GetXYAxes(axisSet));
                acnstate &= axesComp.ResumeMove(AxesComp.GetZAxes(axisSet));
            }
        }

        private void XPause_Click(object sender, RoutedEventArgs e)
        {
            // Stops two X axes through axesComp and two more through grippersComp; no other axes
            // are touched.
            axesComp.StopMove(new[] { AxisType.X_Axis18.ToString(), AxisType.X_Axis17.ToString() });
            grippersComp.StopMove(new[] { AxisType.X_Axis20.ToString(), AxisType.X_Axis19.ToString() });
        }

        /// <summary>
        /// Passes only when the tip exists, the mount check returns true and that check also sets
        /// needconfirm to true; any of the three being false gives the failure notice.
        /// </summary>
        private void BtnCheckTip_Click(object sender, RoutedEventArgs e)
        {
            AxisSet axisSet = (AxisSet)axesComp.GetAxisSet(head.SelectedIndex + 1);
            bool result = false;
            bool needconfirm = false;
            if (channel.SelectedIndex < 0)
            {
                NotificationManager.AddNotificationInfo("请先选择通道");
                return;
            }
            string[] channelAxes = AxesComp.GetChannelAxes(axisSet);
            // Channel axes are taken from the end of the list: with 8 channel axes, selection 0
            // maps to index 7 and selection 7 to index 0.
            int index = channelAxes.Length - channel.SelectedIndex - 1;
            result = tipsComp.CheckTipExist(channelAxes[index]);
            result &= tipsComp.CheckTipMound(channelAxes[index], false, ref needconfirm);
            result &= needconfirm;
            if (result)
            {
                NotificationManager.AddNotificationInfo("吸头检测通过");
                return;
            }
            NotificationManager.AddNotificationInfo("吸头检测失败");
        }

        /// <summary>
        /// Uses the same reversed channel mapping as the full check but runs only the mount check,
        /// through the overload without the boolean argument.
        /// </summary>
        private void BtnCheckTipMound_Click(object sender, RoutedEventArgs e)
        {
            AxisSet axisSet = (AxisSet)axesComp.GetAxisSet(head.SelectedIndex + 1);
            bool result = false;
            bool needconfirm = false;
            if (channel.SelectedIndex < 0)
            {
                NotificationManager.AddNotificationInfo("请先选择通道");
                return;
            }
            string[] channelAxes = AxesComp.GetChannelAxes(axisSet);
            int index = channelAxes.Length - channel.SelectedIndex - 1;
            result = tipsComp.CheckTipMound(channelAxes[index], ref needconfirm);
            if (result & needconfirm)
            {
                NotificationManager.AddNotificationInfo("吸头安装检测通过");
                return;
            }
            NotificationManager.AddNotificationInfo("吸头安装检测失败");
        }

        /// <summary>
        /// Runs the squeeze on a worker thread so the UI stays responsive; axisX stays null when
        /// AxisCollect is empty and is passed on as null.
        /// </summary>
        private async void btnAMoveToFullSqueeze_Click(object sender, RoutedEventArgs e)
        {
            HXAxis axisX = null;
            if (driverBus.AxisCollect.Length >= 1)
            {
                axisX = driverBus.AxisCollect[0];
            }
            await Task.Run(() =>
            {
                int result = driverBus.DoSqueezeTip(axisX, SqueezeVelocityAxisX);
            });
        }

        /// <summary>
        /// Runs the laser check on the second bus axis, AxisCollect[1], with 60 as its argument.
        /// </summary>
        private void XLoad_Click(object sender, RoutedEventArgs e)
        {
            int result = 0;
            HXAxis axisR = driverBus.AxisCollect[1];
            result = driverBus.DoLaserCheck(axisR, 60);
        }

        /// <summary>
        /// Moves the tip bank back on the second bus axis to target position 90.
        /// </summary>
        private void btnRMoveToFullPull_Click(object sender, RoutedEventArgs e)
        {
            float targetpos = 90;
            HXAxis axisR = driverBus.AxisCollect[1];

            var result = driverBus.DoTipBankBack(axisR, targetpos);
        }

        /// <summary>
        /// Moves the tip bank out on the second bus axis to target position 10, with 100 as the
        /// third argument.
        /// </summary>
        private void btnRMoveToFullPush_Click(object sender, RoutedEventArgs e)
        {
            float targetpos = 10;
            HXAxis axisR = driverBus.AxisCollect[1];

            var result = driverBus.DoTipBankGoOut(axisR, targetpos, 100);
        }

        /// <summary>
        /// Releases on the first bus axis on the UI thread; the async variant below runs off that
        /// thread and also passes ReleaseVelocityAxisX.
        /// </summary>
        private void btnAMoveToFullRelease_Click(object sender, RoutedEventArgs e)
        {
            HXAxis axisX = driverBus.AxisCollect[0];
            var result = driverBus.DoReleaseTip(axisX);
        }

        private async void btnAMoveToFullRelease_ClickAsync(object sender, RoutedEventArgs e)
        {
            await Task.Run(() =>
            {
                HXAxis axisX = null;
                if (driverBus.AxisCollect.Length >= 1)
                {
                    axisX = driverBus.AxisCollect[0];
                }
                int result = driverBus.DoReleaseTip(axisX, ReleaseVelocityAxisX);
            });
        }

        private void GrippersComp_SignalChanged(object sender, SignalChangedEventArgs e)
        {
        }

        /// <summary>
        /// Pause and resume requests raised elsewhere go to the same MethodAction.Instance switch
        /// as the global buttons.
        /// </summary>
        private void OnPauseRequested(object sender, EventArgs e)
        {
            MethodAction.Instance.SetPause(true);
        }

        private void OnResumeRequested(object sender, EventArgs e)
        {
            MethodAction.Instance.SetPause(false);
        }

        private void Channel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (channel.SelectedIndex >= 0)
            {
                // Stores a one-based channel number: selection index 2 gives _pipchannel 3, while
                // a cleared selection (-1) keeps the previous value.
                _pipchannel = Convert.ToInt32((channel.SelectedIndex + 1).ToString());
            }
        }

        /// <summary>
        /// On close, stops all motion through the stop-all handler with null sender and args, sets
        /// _active, then stops MethodAction.
        /// </summary>
        private void Calibration_Closing(object sender, CancelEventArgs e)
        {
            BtnStopAll_Click(null, null);
            _active = true;
            MethodAction.Instance.Stop();
        }

        private void BtnGlobalPause_Click(object sender, RoutedEventArgs e)
        {
            MethodAction.Instance.SetPause(true);
        }

        private void BtnGlobalResume_Click(object sender, RoutedEventArgs e)
        {
            MethodAction.Instance.SetPause(false);
        }

        private void BtnSetGlobalSpeed_Click(object sender, RoutedEventArgs e)
        {
            float speed = 0;
            // Accepts only values above 0 and up to 100: "100" is applied, while "0" or "abc" show
            // the warning dialog instead.
            if (float.TryParse(tbGlobalSpeed.Text, out speed) && speed > 0 && speed <= 100)
            {
                MethodAction.Instance.SetSpeed(speed);
                return;
            }
            MessageBox_HX.ShowDialog("全局速度需大于0且不超过100", "提示", EMessageBoxButton_HX.OK);
        }
    }
}
