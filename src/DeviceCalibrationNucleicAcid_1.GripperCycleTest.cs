/*
 * Runs a repeated gripper transport test from a button handler, moving between two fixed positions
 * for up to 100 cycles. A first click starts the loop, and a second click clears isGripperTesting,
 * which the loop checks before each move. Each move runs on a pool thread and is awaited, so the
 * UI stays responsive between moves. gripperRunId lets an older loop see that a later click has
 * started a newer run, and exit.
 */
using DataRWDalDrive;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using MahApps.Metro.Controls.Dialogs;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationNucleicAcid_1.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_1 : UserControl
    {
        /// <summary>
        /// Incremented on each start, and each loop keeps its own copy. For example, if run 1 is
        /// stopped and run 2 starts before run 1's move returns, run 1 sees 1 != 2 and returns.
        /// </summary>
        private int gripperRunId;

        /// <summary>
        /// 机构到水平轨道零位偏移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void DeviceToHorizontalScat_Excute(object sender, RoutedEventArgs e)
        {
            // A click while a test runs acts as stop: the loop returns at its next check, after
            // the move in progress finishes.
            if (isGripperTesting)
            {
                isGripperTesting = false;
                return;
            }
            isGripperTesting = true;
            int run = ++gripperRunId;
            HxResult result = new HxResult();
            GripTransportMParam Param = null;
            // Each cycle makes four moves: type 1 at X 563 R -2.2, type 2 at X 31 R 178.5, type 1
            // at X 31, then type 2 at X 563. Y, Z, speed, delay and force stay the same.
            for (int i = 0; i < 100; i++)
            {
                // Checked before every move, so a stop or a newer run takes effect within one move
                // rather than one cycle.
                if (!isGripperTesting || run != gripperRunId)
                    return;
                Param = new GripTransportMParam();
                Param.ActionType = 1f;
                Param.PosX = 563f;
                Param.PosY = 413.5f;
                Param.PosZ = 147f;
                Param.PosW = 0f;
                Param.PosR = -2.2f;
                Param.SpeedLevel = 1f;
                Param.Delay = 5f;
                Param.Speed = 100f;
                Param.Force = 30f;
                result = new HxResult();
                // Awaiting resumes on the UI context, so result is read and tbGripperCount is set
                // on the UI thread.
                await Task.Factory.StartNew(() => result = GripTransportM.Execute(Param));
                // A failed move ends the whole test.
                if (result.Result != ResultType.Success)
                    break;

                if (!isGripperTesting || run != gripperRunId)
                    return;
                Param = new GripTransportMParam();
                Param.ActionType = 2f;
                Param.PosX = 31f;
                Param.PosY = 413.5f;
                Param.PosZ = 147f;
                Param.PosW = 0f;
                Param.PosR = 178.5f;
                Param.SpeedLevel = 1f;
                Param.Delay = 5f;
                Param.Speed = 100f;
                Param.Force = 30f;
                result = new HxResult();
                await Task.Factory.StartNew(() => result = GripTransportM.Execute(Param));
                if (result.Result != ResultType.Success)
                    break;

                if (!isGripperTesting || run != gripperRunId)
                    return;
                Param = new GripTransportMParam();
                Param.ActionType = 1f;
                Param.PosX = 31f;
                Param.PosY = 413.5f;
                Param.PosZ = 147f;
                Param.PosW = 0f;
                Param.PosR = 178.5f;
                Param.SpeedLevel = 1f;
                Param.Delay = 5f;
                Param.Speed = 100f;
                Param.Force = 30f;
                result = new HxResult();
                await Task.Factory.StartNew(() => result = GripTransportM.Execute(Param));
                if (result.Result != ResultType.Success)
                    break;

                if (!isGripperTesting || run != gripperRunId)
                    return;
                Param = new GripTransportMParam();
                Param.ActionType = 2f;
                Param.PosX = 563f;
                Param.PosY = 413.5f;
                Param.PosZ = 147f;
                Param.PosW = 0f;
                Param.PosR = -2.2f;
                Param.SpeedLevel = 1f;
                Param.Delay = 5f;
                Param.Speed = 100f;
                Param.Force = 30f;
                result = new HxResult();
                await Task.Factory.StartNew(() => result = GripTransportM.Execute(Param));
                if (result.Result != ResultType.Success)
                    break;

                // Shows the 1-based number of the cycle just completed.
                tbGripperCount.Text = $@"机构到水平轨道零位偏移执行第{i + 1}次";
            }
            // This is reached when all 100 cycles finish or a move fails. A run that a newer
            // start replaced leaves the flag to that run.
            if (run == gripperRunId)
                isGripperTesting = false;
        }
    }
}
