/*
 * Runs a repeated gripper transport test in which each cycle makes four grip moves between two
 * poses. The shared IsGripperTesting flag starts the run, and a second OnCalibration call clears
 * it so the run stops before its next step. Each step runs GripTransport away from the calling
 * thread and counts as a success only when the result is Normal.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;
using PropertyChanged;
using System.Threading.Tasks;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationLite200.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationLite200 : UserControl
    {
        public async Task OnCalibration()
        {
            // A call made while a run is active only clears the flag, and the running loop sees
            // this at its next RunGripStep and returns.
            if (IsGripperTesting)
            {
                IsGripperTesting = false;
            }
            else
            {
                IsGripperTesting = true;

                var n = 0;
                while (n < 100)
                {
                    // Any step that fails, or that finds the flag cleared, ends the run at once
                    // and skips the count update.
                    if (!await RunGripStep(1f, 563f, 413.5f, 147f, -2.2f))
                    {
                        return;
                    }
                    if (!await RunGripStep(2f, 31f, 413.5f, 147f, 178.5f))
                    {
                        return;
                    }
                    if (!await RunGripStep(1f, 31f, 413.5f, 147f, 178.5f))
                    {
                        return;
                    }
                    if (!await RunGripStep(2f, 563f, 413.5f, 147f, -2.2f))
                    {
                        return;
                    }

                    // Shows how many cycles are done so far, so after all 100 cycles it shows 100.
                    tbGripperCount.Text = $"{15048.ToS()}{n + 1}";

                    n++;
                }
            }

            IsGripperTesting = false;
        }

        private async Task<bool> RunGripStep(float action, float x, float y, float z, float angle)
        {
            // The flag is checked before each move, so a stop request takes effect between steps
            // and never interrupts a step already running.
            if (!IsGripperTesting)
            {
                return false;
            }

            GripTransportMParam param = new GripTransportMParam
            {
                GripAction = action,
                X = x,
                Y = y,
                Z = z,
                U = 0f,
                R = angle,
                Hand = 1f,
                Force = 5f,
                Speed = 100f,
                Accel = 30f
            };

            HxResult result = new HxResult();

            // GripTransport runs on a pool thread so the caller is not held while it executes. The
            // await then resumes on the caller's context.
            await Task.Factory.StartNew(() =>
            {
                result = GripTransport(param);
            });

            return result.Result == ResultType.Normal;
        }
    }
}
