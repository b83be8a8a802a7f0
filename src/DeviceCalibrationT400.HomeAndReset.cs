/*
 * Button handlers for the T400 calibration view. The move-to-calibration-point and
 * initial-position handlers both run GoHome(-1) on a worker thread, with progress updates and a
 * status message around it. Reset runs GoHome(0) and reports nothing. The gripper and tip-empty
 * handlers query DriverAPI lookups and show the outcome in a message box.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DriverLibrary;
using static DriverLib.DriverAPI;
using DriverLib;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationT400.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT400 : UserControl
    {

        /// <summary>
        /// 移动设备到校准点
        /// </summary>
        private async void BtnMoveToCalibrationPoint_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // 100 / 100 is integer division, so the second argument is 1; progress is set to 10
            // before homing starts.
            ApiHelper.UpdateValue(10, 100 / 100);
            // Homing runs off the UI thread, and the await resumes here afterwards, so the later
            // progress and message calls come only after GoHome returns.
            await Task.Run(() =>
            {
                GoHome(-1);
            });
            ApiHelper.UpdateValue(75, 100 / 100);
            ApiHelper.SetCurrentMessage(DeviceCalibration_GoCalPosSuccess);
        }
        /// <summary>
        /// 设备复位：回到设备准备位
        /// </summary>
        private async void BtnDeviceReset_Click(object sender, System.Windows.RoutedEventArgs e)
        {
                     // Unlike the other homing handlers, this one updates neither progress nor the
                     // status message.
                     await Task.Run(() =>
                       {
                           GoHome(0);
                       });


        }
        /// <summary>
        /// 设配初始位
        /// </summary>
        private async void BtnDeviceInitialPosition_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ApiHelper.UpdateValue(10, 100 / 100);
            await Task.Run(() =>
            {
                GoHome(-1);
            });
            // Same homing as the calibration-point handler, but progress ends at 100 instead of
            // 75, and a different message is shown.
            ApiHelper.UpdateValue(100, 100 / 100);
            ApiHelper.SetCurrentMessage(DeviceCalibration_ReSetSuccess);

        }

        private void BtnGripperCaliming_Click(object sender, RoutedEventArgs e)
        {
            var temp = DriverLib.DriverAPI.GripperCaliming(I21rOOogjK, "DownGate", 60);
            // The returned flag only picks one of two words appended to the message.
            MessageBox.Show("标配加热输出" + (temp ? "打开" : "关闭"));
        }

        private void BtnTipEmpty_Click(object sender, RoutedEventArgs e)
        {
            AxisSet axis;
            bool success;
            // The head selection is offset by one, so head 0 maps to entry 1 of dkurBmwqcS.
            axis = dkurBmwqcS[head.SelectedIndex + 1];
            // The channel is checked before it indexes axis.Plunger, because SelectedIndex is -1
            // when nothing is chosen.
            bool bol_NoChannel = channel.SelectedIndex < 0;
            if (bol_NoChannel)
            {
                MessageBox.Show("请选择通道");
                return;
            }
            success = eAcr8jBqpV[axis.Plunger[channel.SelectedIndex]];
            if (success)
            {
                MessageBox.Show("成功");
                return;
            }
            MessageBox.Show("失败");
        }
    }
}
