/*
 * Drives a repeated gripper test from a UI control: each call of RunCalibrationAsync either starts
 * a run of up to 100 grip-and-release cycles or asks the running one to stop. Each cycle makes
 * four GripTransport moves through the DriverBus singleton, switching between a pose at X 563 with
 * angle -2.2 and one at X 31 with angle 178.5. The isGripperTesting flag and the gripperRunId
 * counter are shared between calls, and a run checks both before every move.
 */
using DataRWDalDrive;
using DriverLib.Engine;
using DriverManager;
using System;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationT400.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT400 : UserControl
    {
        // Identifies the current gripper test run, so a loop from an earlier run can tell it is stale.
        private int gripperRunId;

        /// <summary>
        /// Acts as a toggle: the same call starts a run when none is active and stops the active
        /// one otherwise.
        /// </summary>
        public async Task RunCalibrationAsync()
        {
            if (isGripperTesting)
            {
                isGripperTesting = false;
            }
            else
            {
                isGripperTesting = true;
                // Example: start run 1, stop it, then start again while its move is still
                // executing; the new run gets id 2, so run 1 sees 1 != 2 when its move returns and
                // exits even though the flag is true again.
                int runId = ++gripperRunId;

                HxResult result = new HxResult();
                GripTransportMParam param1 = null;

                for (int i = 0; i < 100; i++)
                {
                    // Checked before each of the four moves, so a stop takes effect only after the
                    // move in progress finishes.
                    if (!isGripperTesting || runId != gripperRunId)
                        return;

                    // 夹紧
                    param1 = new GripTransportMParam();
                    param1.ValveValue = 1f;
                    param1.X = 563f;
                    param1.Y = 413.5f;
                    param1.Z = 147f;
                    param1.W = 0f;
                    param1.Angle = -2.2f;
                    param1.Mode = 1f;
                    param1.Acce = 5f;
                    param1.Speed = 100f;
                    param1.Dece = 30f;
                    result = new HxResult();
                    // GripTransport runs on a worker thread; its result is written through the
                    // closure and read once the await resumes.
                    await Task.Factory.StartNew(() => { result = DriverBus.Instance.GripTransport(param1); });
                    // Any result other than Ok ends the run with no further moves.
                    if (result.Result != ResultType.Ok)
                        return;

                    if (!isGripperTesting || runId != gripperRunId)
                        return;

                    // 松开
                    param1 = new GripTransportMParam();
                    // Release at the X 31 pose, reached with angle 178.5.
                    param1.ValveValue = 2f;
                    param1.X = 31f;
                    param1.Y = 413.5f;
                    param1.Z = 147f;
                    param1.W = 0f;
                    param1.Angle = 178.5f;
                    param1.Mode = 1f;
                    param1.Acce = 5f;
                    param1.Speed = 100f;
                    param1.Dece = 30f;
                    result = new HxResult();
                    await Task.Factory.StartNew(() => { result = DriverBus.Instance.GripTransport(param1); });
                    if (result.Result != ResultType.Ok)
                        return;

                    if (!isGripperTesting || runId != gripperRunId)
                        return;

                    // 夹紧
                    param1 = new GripTransportMParam();
                    param1.ValveValue = 1f;
                    param1.X = 31f;
                    param1.Y = 413.5f;
                    param1.Z = 147f;
                    param1.W = 0f;
                    param1.Angle = 178.5f;
                    param1.Mode = 1f;
                    param1.Acce = 5f;
                    param1.Speed = 100f;
                    param1.Dece = 30f;
                    result = new HxResult();
                    await Task.Factory.StartNew(() => { result = DriverBus.Instance.GripTransport(param1); });
                    if (result.Result != ResultType.Ok)
                        return;

                    if (!isGripperTesting || runId != gripperRunId)
                        return;

                    // 松开
                    param1 = new GripTransportMParam();
                    // Release back at the X 563 pose, so the next cycle starts where this one
                    // began.
                    param1.ValveValue = 2f;
                    param1.X = 563f;
                    param1.Y = 413.5f;
                    param1.Z = 147f;
                    param1.W = 0f;
                    param1.Angle = -2.2f;
                    param1.Mode = 1f;
                    param1.Acce = 5f;
                    param1.Speed = 100f;
                    param1.Dece = 30f;
                    result = new HxResult();
                    await Task.Factory.StartNew(() => { result = DriverBus.Instance.GripTransport(param1); });
                    if (result.Result != ResultType.Ok)
                        return;

                    // Shows completed cycles, for example 1 after the first pass, where i is 0.
                    tbGripperCount.Text = CommonData.GetLanguageValue(LanguageEnum.System, 15048) + (i + 1);
                }
            }

            // Reached after a stop request or after all 100 cycles finish.
            isGripperTesting = false;
        }
    }
}
