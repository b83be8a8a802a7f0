/*
 * Runs a repeated grip test from the calibration view. Each call of test either stops the active
 * run or starts a new one of up to 100 cycles, each cycle being four ExecuteGrip calls. Every grip
 * runs on a pool thread and is awaited, so the grips happen strictly one after another without
 * blocking the caller's thread. isRunning, a member of this class, carries the stop request, and
 * gripRunId ties each run to its own start so that only the newest run obeys that flag.
 */
#pragma warning disable CS8305 // 类型仅用于评估，在将来的更新中可能更改或移除。
using DriverLib.Engine;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// 设备标定X3.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX3 : UserControl
    {
        /// <summary>
        /// Only ever incremented, by one per started run. The first run gets 1 and later runs get
        /// 2, 3 and so on. A run compares its own number with this field to learn whether it is
        /// still the newest.
        /// </summary>
        private int gripRunId;

        /// <summary>
        /// Toggles the test. While a run is active, the call only clears isRunning and returns at
        /// once, and the active run notices at its next check. Otherwise the call itself becomes
        /// the run, and its returned Task completes only when that run ends.
        /// </summary>
        async Task  test()
        {
            if (isRunning)
            {
                isRunning = false;
            }
            else
            {
                isRunning = true;
                // Numbers this run: a run stopped and started again while its grip runs ends at
                // its next check instead of going on beside the new one.
                int runId = ++gripRunId;
                // The lambdas below capture the variables result and mParam, not their values.
                // Each grip is awaited before either variable is reassigned, so every ExecuteGrip
                // call reads its own parameters, and its result is read only after it has been
                // stored.
                HxResult result = new HxResult();
                GripTransportMParam mParam = null;
                bool ISTest = false;

                try
                {
                if (ISTest)
                {
                    for (int i = 0; i < 100; i++)
                    {
                        if (!isRunning || runId != gripRunId)
                            return;

                        // Same four-step cycle as the other branch, with its own numbers. The
                        // first and fourth grips use FlashDelay 729, CenterDistance 46.5, StepRate
                        // 60 and Length -2.2; the second and third use 4.7, 44.5, 31.8 and 177.8.
                        mParam = new GripTransportMParam();
                        mParam.AxisSpeed = 1f;
                        mParam.FlashDelay = 729f;
                        mParam.CenterDistance = 46.5f;
                        mParam.StepRate = 60f;
                        mParam.EmptyFlashCount = 0f;
                        mParam.Length = -2.2f;
                        mParam.Speed = 1f;
                        mParam.TriggerDelay = 5f;
                        mParam.AccelerationRatio = 100f;
                        mParam.SpeedTotalTime = 30f;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = ExecuteGrip(mParam); });
                        if (result.Result != ResultType.Success)
                            return;
                        if (!isRunning || runId != gripRunId)
                            return;

                        mParam = new GripTransportMParam();
                        mParam.AxisSpeed = 2f;
                        mParam.FlashDelay = 4.7f;
                        mParam.CenterDistance = 44.5f;
                        mParam.StepRate = 31.8f;
                        mParam.EmptyFlashCount = 0f;
                        mParam.Length = 177.8f;
                        mParam.Speed = 1f;
                        mParam.TriggerDelay = 5f;
                        mParam.AccelerationRatio = 100f;
                        mParam.SpeedTotalTime = 30f;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = ExecuteGrip(mParam); });
                        if (result.Result != ResultType.Success)
                            return;
                        if (!isRunning || runId != gripRunId)
                            return;

                        mParam = new GripTransportMParam();
                        mParam.AxisSpeed = 1f;
                        mParam.FlashDelay = 4.7f;
                        mParam.CenterDistance = 44.5f;
                        mParam.StepRate = 31.8f;
                        mParam.EmptyFlashCount = 0f;
                        mParam.Length = 177.8f;
                        mParam.Speed = 1f;
                        mParam.TriggerDelay = 5f;
                        mParam.AccelerationRatio = 100f;
                        mParam.SpeedTotalTime = 30f;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = ExecuteGrip(mParam); });
                        if (result.Result != ResultType.Success)
                            return;
                        if (!isRunning || runId != gripRunId)
                            return;

                        mParam = new GripTransportMParam();
                        mParam.AxisSpeed = 2f;
                        mParam.FlashDelay = 729f;
                        mParam.CenterDistance = 46.5f;
                        mParam.StepRate = 60f;
                        mParam.EmptyFlashCount = 0f;
                        mParam.Length = -2.2f;
                        mParam.Speed = 1f;
                        mParam.TriggerDelay = 5f;
                        mParam.AccelerationRatio = 100f;
                        mParam.SpeedTotalTime = 30f;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = ExecuteGrip(mParam); });
                        if (result.Result != ResultType.Success)
                            return;

                        tbGripperCount.Text = "" + (i + 1);
                    }
                }
                else
                {
                    for (int i = 0; i < 100; i++)
                    {
                        // A stop pressed during a grip does not interrupt it. The grip is awaited
                        // to its end, and the run leaves at this check or the one after the grip,
                        // before another grip starts.
                        if (!isRunning || runId != gripRunId)
                            return;

                        // The four grips of a cycle differ only in AxisSpeed, FlashDelay and
                        // Length. The first and fourth use 563 and -2.2, the second and third use
                        // 31 and 178.5, and AxisSpeed goes 1, 2, 1, 2. All other fields are equal
                        // in every call.
                        mParam = new GripTransportMParam();
                        mParam.AxisSpeed = 1f;
                        mParam.FlashDelay = 563f;
                        mParam.CenterDistance = 413.5f;
                        mParam.StepRate = 147f;
                        mParam.EmptyFlashCount = 0f;
                        mParam.Length = -2.2f;
                        mParam.Speed = 1f;
                        mParam.TriggerDelay = 5f;
                        mParam.AccelerationRatio = 100f;
                        mParam.SpeedTotalTime = 30f;
                        result = new HxResult();
                        // If ExecuteGrip throws, the started task faults and the await rethrows
                        // the exception, which leaves the method through the finally below.
                        await Task.Factory.StartNew(() => { result = ExecuteGrip(mParam); });
                        // Any result other than Success ends the whole run, and the counter keeps
                        // the number of the last fully finished cycle. For example, a failure in
                        // the third grip of the fifth cycle leaves it at 4.
                        if (result.Result != ResultType.Success)
                            return;
                        if (!isRunning || runId != gripRunId)
                            return;

                        mParam = new GripTransportMParam();
                        mParam.AxisSpeed = 2f;
                        mParam.FlashDelay = 31f;
                        mParam.CenterDistance = 413.5f;
                        mParam.StepRate = 147f;
                        mParam.EmptyFlashCount = 0f;
                        mParam.Length = 178.5f;
                        mParam.Speed = 1f;
                        mParam.TriggerDelay = 5f;
                        mParam.AccelerationRatio = 100f;
                        mParam.SpeedTotalTime = 30f;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = ExecuteGrip(mParam); });
                        if (result.Result != ResultType.Success)
                            return;
                        if (!isRunning || runId != gripRunId)
                            return;

                        mParam = new GripTransportMParam();
                        mParam.AxisSpeed = 1f;
                        mParam.FlashDelay = 31f;
                        mParam.CenterDistance = 413.5f;
                        mParam.StepRate = 147f;
                        mParam.EmptyFlashCount = 0f;
                        mParam.Length = 178.5f;
                        mParam.Speed = 1f;
                        mParam.TriggerDelay = 5f;
                        mParam.AccelerationRatio = 100f;
                        mParam.SpeedTotalTime = 30f;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = ExecuteGrip(mParam); });
                        if (result.Result != ResultType.Success)
                            return;
                        if (!isRunning || runId != gripRunId)
                            return;

                        mParam = new GripTransportMParam();
                        mParam.AxisSpeed = 2f;
                        mParam.FlashDelay = 563f;
                        mParam.CenterDistance = 413.5f;
                        mParam.StepRate = 147f;
                        mParam.EmptyFlashCount = 0f;
                        mParam.Length = -2.2f;
                        mParam.Speed = 1f;
                        mParam.TriggerDelay = 5f;
                        mParam.AccelerationRatio = 100f;
                        mParam.SpeedTotalTime = 30f;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = ExecuteGrip(mParam); });
                        // A failure returns here, and the finally below clears isRunning.
                        if (result.Result != ResultType.Success)
                            return;

                        // Written only after all four grips of a cycle succeed, so it reads 1
                        // after the first cycle and 100 after the last. When test is started from
                        // the UI thread, the await resumes there, which lets the TextBox be set
                        // here.
                        tbGripperCount.Text = "" + (i + 1);
                    }
                }
                }
                finally
                {
                    // Reached after all 100 cycles, a failed grip or a stop. The run is then marked
                    // as stopped, so the next call starts a new run instead of stopping one. A
                    // newer run keeps its flag.
                    if (runId == gripRunId)
                        isRunning = false;
                }
            }
        }
    }
}


#pragma warning restore CS8305 // 类型仅用于评估，在将来的更新中可能更改或移除。
