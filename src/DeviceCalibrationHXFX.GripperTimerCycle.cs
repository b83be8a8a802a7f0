/*
 * Runs a gripper shuttle test from one button: the first call starts a run of up to 100 cycles,
 * and a call made while a run is active stops it. Each cycle sends four moves in turn: row 1 at X
 * 563, row 2 at X 31, row 1 at X 31, then row 2 at X 563, all at Y 413.5 and Z 147. Each move is
 * awaited on a pool thread. Overlapping calls share the isGripperTesting flag and the
 * gripperTestRunId counter. A run ends on a stop, on a newer run, on a failed move or after its
 * 100th cycle.
 */
using DriverLib.Engine;
using DriverManager;
using PropertyChanged;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationHXFX : UserControl
    {
        /// <summary>
        /// Counts the runs started; each run keeps its own number and quits once this counter moves
        /// past it.
        /// </summary>
        private int gripperTestRunId;

        private async void Timers(bool _isDispatcherPorcess)
        {
            // Stopping only clears the flag; the loop sees it at its next check, so a move already
            // under way finishes first.
            if (isGripperTesting)
            {
                //再次点击则停止
                isGripperTesting = false;
            }
            else
            {
                isGripperTesting = true;
                // Example: the first run gets 1; if it is stopped and clicked again while a move
                // is still under way, the new run gets 2, and the old run sees 1 != 2 at its next
                // check and returns without clearing the new run's flag.
                int runId = ++gripperTestRunId;
                HxResult result = new HxResult();
                GripTransportMParam gripTransportMParam = null;

                // Number of completed cycles, from 0 to 100; the text box shows it one-based.
                int riack = 0;
                try
                {
                while (riack < 100)
                {
                    // Checked before each of the four moves, so a stop or a newer run takes effect
                    // within one move.
                    if (!isGripperTesting || runId != gripperTestRunId)
                    {
                        return;
                    }
                    //第1行 563位置
                    gripTransportMParam = new GripTransportMParam();
                    SetRowIndex(gripTransportMParam, 1f);
                    SetXPosition(gripTransportMParam, 563f);
                    SetYPosition(gripTransportMParam, 413.5f);
                    SetZPosition(gripTransportMParam, 147f);
                    SetZOffset(gripTransportMParam, 0f);
                    SetLiftHeight(gripTransportMParam, -2.2f);
                    SetGripEnable(gripTransportMParam, 1f);
                    SetAcceleration(gripTransportMParam, 5f);
                    SetSpeed(gripTransportMParam, 100f);
                    SetTimeout(gripTransportMParam, 30f);
                    result = new HxResult();
                    // MoveGripper runs off the calling thread; result is written by the task and
                    // read only after the await.
                    await Task.Factory.StartNew(() => { result = MoveGripper(gripTransportMParam); });
                    // Any result other than Success ends the whole run at once, with no retry and
                    // no count update.
                    if (result.Result != ResultType.Success)
                    {
                        return;
                    }

                    if (!isGripperTesting || runId != gripperTestRunId)
                    {
                        return;
                    }
                    //第2行 31位置
                    gripTransportMParam = new GripTransportMParam();
                    SetRowIndex(gripTransportMParam, 2f);
                    SetXPosition(gripTransportMParam, 31f);
                    SetYPosition(gripTransportMParam, 413.5f);
                    SetZPosition(gripTransportMParam, 147f);
                    SetZOffset(gripTransportMParam, 0f);
                    // Moves at X 31 use lift height 178.5, while moves at X 563 use -2.2.
                    SetLiftHeight(gripTransportMParam, 178.5f);
                    SetGripEnable(gripTransportMParam, 1f);
                    SetAcceleration(gripTransportMParam, 5f);
                    SetSpeed(gripTransportMParam, 100f);
                    SetTimeout(gripTransportMParam, 30f);
                    result = new HxResult();
                    await Task.Factory.StartNew(() => { result = MoveGripper(gripTransportMParam); });
                    if (result.Result != ResultType.Success)
                    {
                        return;
                    }

                    if (!isGripperTesting || runId != gripperTestRunId)
                    {
                        return;
                    }
                    //第1行 31位置
                    gripTransportMParam = new GripTransportMParam();
                    SetRowIndex(gripTransportMParam, 1f);
                    SetXPosition(gripTransportMParam, 31f);
                    SetYPosition(gripTransportMParam, 413.5f);
                    SetZPosition(gripTransportMParam, 147f);
                    SetZOffset(gripTransportMParam, 0f);
                    SetLiftHeight(gripTransportMParam, 178.5f);
                    SetGripEnable(gripTransportMParam, 1f);
                    SetAcceleration(gripTransportMParam, 5f);
                    SetSpeed(gripTransportMParam, 100f);
                    SetTimeout(gripTransportMParam, 30f);
                    result = new HxResult();
                    await Task.Factory.StartNew(() => { result = MoveGripper(gripTransportMParam); });
                    if (result.Result != ResultType.Success)
                    {
                        return;
                    }

                    if (!isGripperTesting || runId != gripperTestRunId)
                    {
                        return;
                    }
                    //第2行 563位置
                    gripTransportMParam = new GripTransportMParam();
                    SetRowIndex(gripTransportMParam, 2f);
                    SetXPosition(gripTransportMParam, 563f);
                    SetYPosition(gripTransportMParam, 413.5f);
                    SetZPosition(gripTransportMParam, 147f);
                    SetZOffset(gripTransportMParam, 0f);
                    SetLiftHeight(gripTransportMParam, -2.2f);
                    SetGripEnable(gripTransportMParam, 1f);
                    SetAcceleration(gripTransportMParam, 5f);
                    SetSpeed(gripTransportMParam, 100f);
                    SetTimeout(gripTransportMParam, 30f);
                    result = new HxResult();
                    await Task.Factory.StartNew(() => { result = MoveGripper(gripTransportMParam); });
                    if (result.Result != ResultType.Success)
                    {
                        return;
                    }

                    //控件内容赋值
                    tbGripperCount.Text = $"夹爪第{riack + 1}个循环完成";
                    // Incremented only after all four moves succeed, so a stopped or failed cycle
                    // is never counted. The text box above is set after awaits, so the method must
                    // start on the UI thread for that assignment to run there.
                    riack++;
                }
                }
                finally
                {
                    // A failed move ends the run too, so the next click starts a new one; a run
                    // replaced by a newer one leaves the flag to that run.
                    if (runId == gripperTestRunId)
                    {
                        isGripperTesting = false;
                    }
                }
            }
            // Reached only after the stop branch or after all 100 cycles finish; the early returns
            // skip it.
            isGripperTesting = false;
        }
    }
}
