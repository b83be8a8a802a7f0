/*
 * Runs a repeated gripper transport test from a button: one click starts up to 100 cycles of four
 * fixed GripTransport moves, and a click while it runs asks it to stop. The handler shares
 * isGripperLoopRunning and gripperLoopGeneration with later clicks. The flag requests a stop, and
 * the generation counter lets a loop notice that a newer run has replaced it. Each move runs
 * ReactiveMotion.GripTransport on a worker task and is awaited, so the UI stays responsive and
 * resumes on the UI thread to update tbGripperCount after each completed cycle.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DriverLib;
using DriverLib.Engine;
using PropertyChanged;
using System.Threading.Tasks;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationLite : UserControl
    {
        /// <summary>
        /// Counts started runs. Each start increments it, and a loop compares it with the value it
        /// captured, so a loop left over from an earlier start exits instead of sending moves
        /// alongside a newer one.
        /// </summary>
        private int gripperLoopGeneration;

        /// <summary>
        /// Acts as a toggle: the same button stops a running loop or starts a new one. Because it
        /// is async void, control returns to the dispatcher at each await, so further clicks can
        /// arrive and change the shared state while a move is in flight.
        /// </summary>
        private async void GripturnOuterModelFindZero_Click(object sender, RoutedEventArgs e)
        {
            // The stop path does not increment the counter, so this captured value still matches
            // at the final check and the flag is cleared there.
            int generation = gripperLoopGeneration;
            if (isGripperLoopRunning)
            {
                // Only records the request. The running loop sees it at its next check, so the
                // move already in progress finishes first.
                isGripperLoopRunning = false;
            }
            else
            {
                isGripperLoopRunning = true;
                // Example: a stop click and a quick restart both land while the old loop awaits a
                // move. The flag is true again, but the old loop holds generation 1 against the
                // new 2 and returns at its next check.
                generation = ++gripperLoopGeneration;
                HxResult result = new HxResult();
                GripTransportMParam parameter = null;
                // isVersion2 selects which of two fixed pose sets the loop uses. Both branches
                // have the same four-move shape.
                bool isVersion2 = false;
                if (isVersion2)
                {
                    // Each iteration is one cycle of four moves, and a run stops after 100 cycles.
                    for (int i = 0; i < 100; i++)
                    {
                        // This check comes before every move, not only once per cycle, so a stop
                        // or restart takes effect within one move.
                        if (!isGripperLoopRunning || generation != gripperLoopGeneration)
                            return;
                        parameter = new GripTransportMParam();
                        parameter.MoveType = 1f;
                        parameter.XPosition = 729f;
                        parameter.YPosition = 46.5f;
                        parameter.ZPosition = 60f;
                        parameter.ZOffset = 0f;
                        parameter.RPosition = -2.2f;
                        parameter.GripMode = 1f;
                        parameter.SafeHeight = 5f;
                        parameter.Speed = 100f;
                        parameter.GripForce = 30f;
                        result = new HxResult();
                        // The lambda assigns result on a worker thread, and the code reads it only
                        // after the await. parameter is not reassigned until the move has
                        // returned.
                        await Task.Factory.StartNew(() => { result = ReactiveMotion.GripTransport(parameter); });
                        // Any non-success result ends the whole run at the failing move, and
                        // tbGripperCount keeps the last completed cycle.
                        if (result.Result != ResultType.Success)
                            return;

                        if (!isGripperLoopRunning || generation != gripperLoopGeneration)
                            return;
                        // The second move uses type 2 at the other pose. Its R differs from the
                        // first by 177.8 - (-2.2) = 180.
                        parameter = new GripTransportMParam();
                        parameter.MoveType = 2f;
                        parameter.XPosition = 4.7f;
                        parameter.YPosition = 44.5f;
                        parameter.ZPosition = 31.8f;
                        parameter.ZOffset = 0f;
                        parameter.RPosition = 177.8f;
                        parameter.GripMode = 1f;
                        parameter.SafeHeight = 5f;
                        parameter.Speed = 100f;
                        parameter.GripForce = 30f;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = ReactiveMotion.GripTransport(parameter); });
                        if (result.Result != ResultType.Success)
                            return;

                        if (!isGripperLoopRunning || generation != gripperLoopGeneration)
                            return;
                        // The third move repeats the second pose with type 1. The fourth returns
                        // to the first pose with type 2, so each cycle ends where it began.
                        parameter = new GripTransportMParam();
                        parameter.MoveType = 1f;
                        parameter.XPosition = 4.7f;
                        parameter.YPosition = 44.5f;
                        parameter.ZPosition = 31.8f;
                        parameter.ZOffset = 0f;
                        parameter.RPosition = 177.8f;
                        parameter.GripMode = 1f;
                        parameter.SafeHeight = 5f;
                        parameter.Speed = 100f;
                        parameter.GripForce = 30f;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = ReactiveMotion.GripTransport(parameter); });
                        if (result.Result != ResultType.Success)
                            return;

                        if (!isGripperLoopRunning || generation != gripperLoopGeneration)
                            return;
                        parameter = new GripTransportMParam();
                        parameter.MoveType = 2f;
                        parameter.XPosition = 729f;
                        parameter.YPosition = 46.5f;
                        parameter.ZPosition = 60f;
                        parameter.ZOffset = 0f;
                        parameter.RPosition = -2.2f;
                        parameter.GripMode = 1f;
                        parameter.SafeHeight = 5f;
                        parameter.Speed = 100f;
                        parameter.GripForce = 30f;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = ReactiveMotion.GripTransport(parameter); });
                        if (result.Result != ResultType.Success)
                            return;

                        // This runs on the UI thread after the await. i + 1 is the number of
                        // completed cycles, so the text reads "Success(3)" after the third.
                        tbGripperCount.Text = string.Format("Success({0})", i + 1);
                    }
                }
                else
                {
                    // Same sequence with the second pose set. Both poses share Y 413.5 and Z 147,
                    // X moves between 563 and 31, and R turns from -2.2 to 178.5, a change of
                    // 180.7.
                    for (int i = 0; i < 100; i++)
                    {
                        if (!isGripperLoopRunning || generation != gripperLoopGeneration)
                            return;
                        parameter = new GripTransportMParam();
                        parameter.MoveType = 1f;
                        parameter.XPosition = 563f;
                        parameter.YPosition = 413.5f;
                        parameter.ZPosition = 147f;
                        parameter.ZOffset = 0f;
                        parameter.RPosition = -2.2f;
                        parameter.GripMode = 1f;
                        parameter.SafeHeight = 5f;
                        parameter.Speed = 100f;
                        parameter.GripForce = 30f;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = ReactiveMotion.GripTransport(parameter); });
                        if (result.Result != ResultType.Success)
                            return;

                        // Type 2 at the far pose, matching the second move of the other branch.
                        if (!isGripperLoopRunning || generation != gripperLoopGeneration)
                            return;
                        parameter = new GripTransportMParam();
                        parameter.MoveType = 2f;
                        parameter.XPosition = 31f;
                        parameter.YPosition = 413.5f;
                        parameter.ZPosition = 147f;
                        parameter.ZOffset = 0f;
                        parameter.RPosition = 178.5f;
                        parameter.GripMode = 1f;
                        parameter.SafeHeight = 5f;
                        parameter.Speed = 100f;
                        parameter.GripForce = 30f;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = ReactiveMotion.GripTransport(parameter); });
                        if (result.Result != ResultType.Success)
                            return;

                        if (!isGripperLoopRunning || generation != gripperLoopGeneration)
                            return;
                        parameter = new GripTransportMParam();
                        parameter.MoveType = 1f;
                        parameter.XPosition = 31f;
                        parameter.YPosition = 413.5f;
                        parameter.ZPosition = 147f;
                        parameter.ZOffset = 0f;
                        parameter.RPosition = 178.5f;
                        parameter.GripMode = 1f;
                        parameter.SafeHeight = 5f;
                        parameter.Speed = 100f;
                        parameter.GripForce = 30f;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = ReactiveMotion.GripTransport(parameter); });
                        if (result.Result != ResultType.Success)
                            return;

                        // Type 2 back at the starting pose closes the cycle, so the next iteration
                        // starts from the same place.
                        if (!isGripperLoopRunning || generation != gripperLoopGeneration)
                            return;
                        parameter = new GripTransportMParam();
                        parameter.MoveType = 2f;
                        parameter.XPosition = 563f;
                        parameter.YPosition = 413.5f;
                        parameter.ZPosition = 147f;
                        parameter.ZOffset = 0f;
                        parameter.RPosition = -2.2f;
                        parameter.GripMode = 1f;
                        parameter.SafeHeight = 5f;
                        parameter.Speed = 100f;
                        parameter.GripForce = 30f;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = ReactiveMotion.GripTransport(parameter); });
                        if (result.Result != ResultType.Success)
                            return;

                        // The counter is written only after all four moves of the cycle have
                        // succeeded.
                        tbGripperCount.Text = string.Format("Success({0})", i + 1);
                    }
                }
            }
            // Reached after the stop path or after all 100 cycles. In the last cycle no check
            // follows the fourth move, so a restart during that move would already hold a newer
            // generation. This test keeps the finished run from clearing that newer run's flag.
            if (generation == gripperLoopGeneration)
                isGripperLoopRunning = false;
        }
    }
}
