/*
 * Runs a gripper endurance test from one button: the first click starts up to 100 cycles of two
 * GripTransportM moves each, and a second click stops it. Each move runs on a worker task so the
 * UI stays responsive. After each await, the loop is back on the UI thread and checks the
 * IsGripperCycling flag and its run token before it goes on.
 */
using DriverLib.Engine;
using MahApps.Metro.Controls;
using PropertyChanged;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationElisa.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationElisa : UserControl
    {
        /// <summary>
        /// Holds the token of the most recently started test. A loop keeps going only while its own
        /// token is still stored here.
        /// </summary>
        private object gripperRunToken;

        private async void btn_PreheatingPlate_Click(object sender, RoutedEventArgs e)
        {

            if (IsGripperCycling)
            {
                // Stopping only clears the flag. A running loop sees this at its next check, after
                // any move in progress has finished.
                IsGripperCycling = false;
            }
            else
            {
                IsGripperCycling = true;
                // Each test owns a token: a loop still in a move when stop and start are clicked
                // sees a newer token after its await and returns, so only one loop drives the
                // gripper.
                object runToken = new object();
                gripperRunToken = runToken;
                HxResult hxResult = new HxResult();
                GripTransportMParam gripParam = null;
                for (int i = 0; i < 100; i++)
                {
                    if (!IsGripperCycling || runToken != gripperRunToken)
                    {
                        return;
                    }
                    gripParam = new GripTransportMParam();
                    gripParam.Mode = 1f;
                    gripParam.PosX = 100f;
                    gripParam.PosY = 100f;
                    gripParam.PosZ = 50f;
                    gripParam.Offset = 0f;
                    gripParam.Angle = 10f;
                    gripParam.PlateType = 1f;
                    gripParam.ClampForce = 5f;
                    gripParam.Speed = 100f;
                    gripParam.Acceleration = 30f;
                    hxResult = new HxResult();
                    // The blocking device call runs on a worker task. The lambda writes the
                    // captured hxResult, which is read after the await on the UI thread.
                    await Task.Factory.StartNew(() =>
                    {
                        hxResult = GripTransportM(gripParam);
                    });
                    // A device error ends the test, and the count keeps showing the last full
                    // cycle. The flag is cleared, unless a newer test owns it, so the next click
                    // starts a test again.
                    if (hxResult.Result != ResultType.Success)
                    {
                        if (runToken == gripperRunToken)
                        {
                            IsGripperCycling = false;
                        }
                        return;
                    }
                    if (!IsGripperCycling || runToken != gripperRunToken)
                    {
                        return;
                    }
                    gripParam = new GripTransportMParam();
                    gripParam.Mode = 2f;
                    gripParam.PosX = 150f;
                    gripParam.PosY = 150f;
                    gripParam.PosZ = 50f;
                    gripParam.Offset = 0f;
                    gripParam.Angle = 0f;
                    gripParam.PlateType = 1f;
                    gripParam.ClampForce = 5f;
                    gripParam.Speed = 100f;
                    gripParam.Acceleration = 30f;
                    hxResult = new HxResult();
                    await Task.Factory.StartNew(() =>
                    {
                        hxResult = GripTransportM(gripParam);
                    });
                    // Only the token is checked here, not the flag. If stop was clicked during
                    // this move, the finished cycle is still counted, and the check at the top of
                    // the next pass ends the loop.
                    if (runToken != gripperRunToken)
                    {
                        return;
                    }
                    if (hxResult.Result != ResultType.Success)
                    {
                        IsGripperCycling = false;
                        return;
                    }
                    // i is zero-based, so after the first full cycle the label reads Count: 1.
                    tbGripperCount.Text = "Count: " + (i + 1);
                }
            }
            // Reached after a stop click or after all 100 cycles finish, so the next click starts
            // a new test.
            IsGripperCycling = false;
        }
    }
}
