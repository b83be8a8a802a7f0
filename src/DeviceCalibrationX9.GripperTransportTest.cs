/*
 * Runs a gripper endurance test that a repeated call also stops: the first call runs up to 100
 * cycles, and a call made while a run is active only clears IsTesting. Each cycle sends four
 * GripTransportMParam commands through HappyResult on a thread-pool task, alternating Mode 1 and
 * Mode 2 between X 563 at angle -2.2 and X 31 at angle 178.5. After each full cycle it shows the
 * completed count in tbGripperCount, and a step whose result is not OK ends the run.
 */
using DriverLib.Engine;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX9.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX9 
    {
        /// <summary>
        /// Each await resumes on the context that made the call, so the tbGripperCount update runs
        /// on the thread that started the test.
        /// </summary>
        public async Task TestStart()
        {
            if (IsTesting)
            {
                // The running loop sees this cleared flag before its next step, but a step already
                // inside HappyResult is not interrupted.
                IsTesting = false;
            }
            else
            {
                IsTesting = true;
                HxResult result = new HxResult();
                GripTransportMParam driver = null;

                // 100 cycles of four steps gives at most 400 commands per run.
                for (int gripperCount = 0; gripperCount < 100; gripperCount++)
                {
                    if (!IsTesting)
                    {
                        // Returning here skips the final reset, which is not needed because the
                        // flag is already false.
                        return;
                    }

                    driver = new GripTransportMParam();
                    driver.Mode = 1;
                    driver.PositionX = 563;
                    driver.PositionY = 413.5f;
                    driver.PositionZ = 147;
                    driver.Offset = 0;
                    driver.Angle = -2.2f;
                    driver.GripMode = 1;
                    driver.Speed = 5;
                    driver.Acceleration = 100;
                    driver.Timeout = 30;
                    result = new HxResult();
                    // The lambda captures result, so the ref argument writes into this method's
                    // local, which is read once the await completes.
                    await Task.Factory.StartNew(() => { HappyResult(driver, ref result); });
                    if (result.Result != ResultType.OK)
                    {
                        // Breaking falls through to the final reset, and the count keeps the last
                        // fully completed cycle.
                        break;
                    }

                    if (!IsTesting)
                    {
                        return;
                    }

                    // Keeps the same Y and Z and uses Mode 2 at X 31 with the turned angle.
                    driver = new GripTransportMParam();
                    driver.Mode = 2;
                    driver.PositionX = 31;
                    driver.PositionY = 413.5f;
                    driver.PositionZ = 147;
                    driver.Offset = 0;
                    driver.Angle = 178.5f;
                    driver.GripMode = 1;
                    driver.Speed = 5;
                    driver.Acceleration = 100;
                    driver.Timeout = 30;
                    result = new HxResult();
                    await Task.Factory.StartNew(() => { HappyResult(driver, ref result); });
                    if (result.Result != ResultType.OK)
                    {
                        break;
                    }

                    if (!IsTesting)
                    {
                        return;
                    }

                    // Mode 1 at the same X 31 position.
                    driver = new GripTransportMParam();
                    driver.Mode = 1;
                    driver.PositionX = 31;
                    driver.PositionY = 413.5f;
                    driver.PositionZ = 147;
                    driver.Offset = 0;
                    driver.Angle = 178.5f;
                    driver.GripMode = 1;
                    driver.Speed = 5;
                    driver.Acceleration = 100;
                    driver.Timeout = 30;
                    result = new HxResult();
                    await Task.Factory.StartNew(() => { HappyResult(driver, ref result); });
                    if (result.Result != ResultType.OK)
                    {
                        break;
                    }

                    if (!IsTesting)
                    {
                        return;
                    }

                    // Mode 2 back at the first position, so the next cycle starts where this one
                    // began.
                    driver = new GripTransportMParam();
                    driver.Mode = 2;
                    driver.PositionX = 563;
                    driver.PositionY = 413.5f;
                    driver.PositionZ = 147;
                    driver.Offset = 0;
                    driver.Angle = -2.2f;
                    driver.GripMode = 1;
                    driver.Speed = 5;
                    driver.Acceleration = 100;
                    driver.Timeout = 30;
                    result = new HxResult();
                    await Task.Factory.StartNew(() => { HappyResult(driver, ref result); });
                    if (result.Result != ResultType.OK)
                    {
                        break;
                    }

                    // The displayed count is one-based, so after the first full cycle the text
                    // reads 1, and a failure during cycle 3 leaves it at 2.
                    tbGripperCount.Text = string.Format("{0}", gripperCount + 1);
                }
            }
            // Reached after a failed step or after all 100 cycles.
            IsTesting = false;
        }
    }
}
