/*
 * Runs a repeated gripper transport test from one button. A press starts up to 100 cycles of four
 * grip moves, and a press while a run is going asks it to stop. Each move runs on a background
 * task. After each move the handler checks the shared isRunning flag and the runGeneration counter
 * to decide whether this run still owns the test.
 */
using DriverLib.Engine;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX5.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class DeviceCalibrationX5 : UserControl
    {
        /// <summary>
        /// Counts started runs, so a run still waiting on a move can tell that it was stopped and a
        /// newer run has begun.
        /// </summary>
        private int runGeneration;
        private async void BtnTestGripper(object sender, RoutedEventArgs e)
        {
            if (isRunning)
            {
                // This only clears the flag; the running loop sees it at its next check, after the
                // move in progress finishes.
                isRunning = false;
            }
            else
            {
                isRunning = true;
                // Example: stop run 1 during a move and press again, and run 2 sets this to 2; run
                // 1 then sees 1 != 2 and returns.
                int generation = ++runGeneration;
                HxResult result = new HxResult();
                GripTransportMParam param = null;

                for (int i = 0; i < 100; i++)
                {
                    // Returning here leaves isRunning as it is, so it stays false after a stop
                    // press and stays true for a newer run.
                    if (!isRunning || generation != runGeneration)
                        return;

                    param = new GripTransportMParam();
                    param.PortNo = 1;
                    param.PositionX = 563f;
                    param.PositionY = 413.5f;
                    param.PositionZ = 147f;
                    param.PositionR = 0f;
                    param.PositionT = -2.2f;
                    param.GripMode = 1f;
                    param.Delay = 5f;
                    param.Speed = 100f;
                    param.Acc = 30f;
                    result = new HxResult();
                    // The blocking move runs off the UI thread, and the handler resumes here
                    // afterwards to read the result the lambda stored.
                    await Task.Factory.StartNew(() => result = MainWindow.motion_transport.GripTransportMove(param));
                    // A failed move ends the whole test and falls through to clear isRunning.
                    if (result.Result != ResultType.OK)
                        break;

                    if (!isRunning || generation != runGeneration)
                        return;

                    // Port 2 goes to X 31 with T 178.5, while the first move put port 1 at X 563
                    // with T -2.2.
                    param = new GripTransportMParam();
                    param.PortNo = 2;
                    param.PositionX = 31f;
                    param.PositionY = 413.5f;
                    param.PositionZ = 147f;
                    param.PositionR = 0f;
                    param.PositionT = 178.5f;
                    param.GripMode = 1f;
                    param.Delay = 5f;
                    param.Speed = 100f;
                    param.Acc = 30f;
                    result = new HxResult();
                    await Task.Factory.StartNew(() => result = MainWindow.motion_transport.GripTransportMove(param));
                    if (result.Result != ResultType.OK)
                        break;

                    if (!isRunning || generation != runGeneration)
                        return;

                    param = new GripTransportMParam();
                    param.PortNo = 1;
                    param.PositionX = 31f;
                    param.PositionY = 413.5f;
                    param.PositionZ = 147f;
                    param.PositionR = 0f;
                    param.PositionT = 178.5f;
                    param.GripMode = 1f;
                    param.Delay = 5f;
                    param.Speed = 100f;
                    param.Acc = 30f;
                    result = new HxResult();
                    await Task.Factory.StartNew(() => result = MainWindow.motion_transport.GripTransportMove(param));
                    if (result.Result != ResultType.OK)
                        break;

                    if (!isRunning || generation != runGeneration)
                        return;

                    param = new GripTransportMParam();
                    param.PortNo = 2;
                    param.PositionX = 563f;
                    param.PositionY = 413.5f;
                    param.PositionZ = 147f;
                    param.PositionR = 0f;
                    param.PositionT = -2.2f;
                    param.GripMode = 1f;
                    param.Delay = 5f;
                    param.Speed = 100f;
                    param.Acc = 30f;
                    result = new HxResult();
                    await Task.Factory.StartNew(() => result = MainWindow.motion_transport.GripTransportMove(param));
                    if (result.Result != ResultType.OK)
                        break;

                    // Counts only cycles in which all four moves succeeded, shown from 1 to 100.
                    tbGripperCount.Text = "grip count ---> " + (i + 1);
                }
                // A newer run now owns isRunning, so this run must not clear it.
                if (generation != runGeneration)
                    return;
            }
            // Reached when a stop press is handled, a move fails, or all 100 cycles complete.
            isRunning = false;
        }
    }
}
