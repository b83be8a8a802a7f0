/*
 * Button handlers for a calibration panel. The two async handlers toggle a tool-box calibration
 * run: if one is running they stop it, otherwise they start it on a new ToolBox. One handler homes
 * the gripper with a limit of 60 and logs the outcome. The last calibrates one axis chosen by the
 * head and channel selectors.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DriverManager;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibration.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX5 : UserControl
    {
        private async void btnAxisCrease_Click(object sender, RoutedEventArgs e)
        {
            var cal = tbAxisCreaser.Calibrating();
            if (cal)
            {
                btnAxisCreaser.ShowBusy();
                // The button stays busy until the stop completes, then returns to idle.
                await tbAxisCreaser.StopAsync();
                btnAxisCreaser.ShowIdle();
                return;
            }
            Log("Calibrating axes creaser...");

            var tb = new ToolBox();
            tb.Start(tbAxisCreaser);
        }

        private void B1_PipetteHome(object sender, RoutedEventArgs e)
        {
            // The helper's boolean tells whether the sensor was reached; false is logged as a
            // timeout.
            bool reachSensor = CalHelper.TipDeviceHome(gripperDriver, "gripper", 60);
            Log($"Head tip device go home {(reachSensor ? "sensor reached" : "timeout")}");
        }

        private async void BWaveCalib_Click(object sender, RoutedEventArgs e)
        {
            var cal = tbWaveCalibrationHead.Calibrating();
            if (cal)
            {
                btnWaveCalibration.ShowBusy();
                await tbWaveCalibrationHead.StopAsync();
                btnWaveCalibration.ShowIdle();
                return;
            }

            Log("Calibrating axes tips...");

            var tb = new ToolBox();
            tb.Start(tbWaveCalibrationHead);
        }

        private void BDividerLength_Click(object sender, RoutedEventArgs e)
        {
            // The head selection is offset by one, so selection 0 reads entry 1.
            var axisSet = Kir6exkpOl[head.SelectedIndex + 1];

            // An unselected channel gives -1, which cannot pick an axis, so nothing is calibrated.
            if (channel.SelectedIndex < 0)
            {
                Log("No channel selected");
                return;
            }

            bool calIsSuccessful = tipDriver.Calibrate(axisSet.Axes[channel.SelectedIndex]);
            if (calIsSuccessful)
            {
                Log("Calibration succeeded");
                return;
            }

            Log("Calibration failed");
        }
    }
}
