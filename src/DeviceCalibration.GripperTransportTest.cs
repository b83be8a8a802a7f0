/*
 * Runs a gripper transport test from this calibration view: up to 100 cycles, each made of four
 * GripTransport moves between PosY 563 and PosY 31 at fixed X, Z, speed and acceleration, with
 * GripMode 1 and 2 in turn. The same method starts and stops the test through the shared isRunning
 * flag, while gripperTestRunId tells a live run from one that a newer start has replaced. Each
 * move runs off the calling thread, and any non-OK result ends the run.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;
using PropertyChanged;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibration.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibration : UserControl
    {
        /// <summary>
        /// Number of the latest started run. Each start increments it and each run keeps its own
        /// copy, so a run whose copy no longer matches knows it has been replaced.
        /// </summary>
        private int gripperTestRunId;

        /// <summary>
        /// 器件搬送（夹爪搬送）
        /// </summary>
        private async void DeviceCalibrationBusiness()
        {
            // A call during an active run only clears the flag and returns. The running loop sees
            // this at its next check, so the move already under way still finishes first.
            if (isRunning)
            {
                isRunning = false;
                return;
            }

            isRunning = true;
            // Example: stop during run 1, then start again before run 1 reaches a check. The flag
            // is true again, but run 1 holds 1 while the field is 2, so run 1 exits and its
            // finally leaves the flag to run 2.
            int runId = ++gripperTestRunId;
            HxResult result = new HxResult();
            GripTransportMParam param = null;

            try
            {
            for (int devicecount = 0; devicecount < 100; devicecount++)
            {
                if (!isRunning || runId != gripperTestRunId)
                {
                    return;
                }

                param = new GripTransportMParam();
                param.GripMode = 1;
                param.PosY = 563;
                param.PosX = 413.5f;
                param.PosZ = 147;
                param.Offset = 0;
                param.PosR = -2.2f;
                param.Times = 1;
                param.Duration = 5;
                param.Speed = 100;
                param.Acceleration = 30;
                result = new HxResult();
                // GripTransport runs on a task-pool thread so the caller is not blocked. The
                // lambda writes result, which is read only after the await.
                await Task.Factory.StartNew(() => { result = PubCommBLL.Instance.CommBll.GripTransport(param); });
                // A failed move ends the whole test at once, and the remaining moves and cycles
                // are skipped.
                if (result.Result != ResultType.OK)
                {
                    return;
                }

                if (!isRunning || runId != gripperTestRunId)
                {
                    return;
                }

                param = new GripTransportMParam();
                param.GripMode = 2;
                param.PosY = 31;
                param.PosX = 413.5f;
                param.PosZ = 147;
                param.Offset = 0;
                param.PosR = 178.5f;
                param.Times = 1;
                param.Duration = 5;
                param.Speed = 100;
                param.Acceleration = 30;
                result = new HxResult();
                await Task.Factory.StartNew(() => { result = PubCommBLL.Instance.CommBll.GripTransport(param); });
                if (result.Result != ResultType.OK)
                {
                    return;
                }

                if (!isRunning || runId != gripperTestRunId)
                {
                    return;
                }

                param = new GripTransportMParam();
                param.GripMode = 1;
                param.PosY = 31;
                param.PosX = 413.5f;
                param.PosZ = 147;
                param.Offset = 0;
                param.PosR = 178.5f;
                param.Times = 1;
                param.Duration = 5;
                param.Speed = 100;
                param.Acceleration = 30;
                result = new HxResult();
                await Task.Factory.StartNew(() => { result = PubCommBLL.Instance.CommBll.GripTransport(param); });
                if (result.Result != ResultType.OK)
                {
                    return;
                }

                if (!isRunning || runId != gripperTestRunId)
                {
                    return;
                }

                param = new GripTransportMParam();
                param.GripMode = 2;
                param.PosY = 563;
                param.PosX = 413.5f;
                param.PosZ = 147;
                param.Offset = 0;
                param.PosR = -2.2f;
                param.Times = 1;
                param.Duration = 5;
                param.Speed = 100;
                param.Acceleration = 30;
                result = new HxResult();
                await Task.Factory.StartNew(() => { result = PubCommBLL.Instance.CommBll.GripTransport(param); });
                if (result.Result != ResultType.OK)
                {
                    return;
                }

                // Set only after all four moves of a cycle succeed, so it shows 1 after the first
                // cycle and 100 after the last.
                tbGripperCount.Text = "夹爪器件搬运次数:" + (devicecount + 1).ToString();
            }
            }
            finally
            {
                // Every way out of the run, a failed move included, clears the flag, so the next
                // click starts a new test; a run replaced by a newer one leaves it to that run.
                if (runId == gripperTestRunId)
                {
                    isRunning = false;
                }
            }
        }
    }
}
