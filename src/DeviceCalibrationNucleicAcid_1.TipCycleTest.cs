/*
 * Runs one tip cycle on a device arm: load a tip, move the channel to a fixed point, then unload
 * the tip back where it came from. Each click toggles the shared isRunning flag, and a second
 * click stops the sequence before its next step. Each device command runs on a background task and
 * is awaited. After each of the first two steps the result is checked, and the run gives up if it
 * is no longer current.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DriverLib.Engine;
using DriverLibrary.Commands;
using DriverLibrary;
using PropertyChanged;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationNucleicAcid.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_1 : UserControl
    {
        /// <summary>
        /// Counts started runs. Each run keeps its own value, so a run that resumes after an await
        /// can tell a newer click has replaced it, and must then neither continue nor clear
        /// isRunning.
        /// </summary>
        private int runGeneration;

        private async void btn_cal_Click(object sender, RoutedEventArgs e)
        {
            HxResult result = new HxResult();
            // A click while running only clears the flag; the active sequence stops at its next
            // check, after the current command finishes.
            if (isRunning)
            {
                isRunning = false;
            }
            else
            {
                isRunning = true;
                int run = ++runGeneration;
                int x = 0;
                int y = 0;

                LoadTipsMParamWH lp1 = new LoadTipsMParamWH();
                lp1.armId = MethodAction.Instance.ArmIds[0];
                lp1.channelCount = 1;
                // With x = y = 0 the target is X 600.7, Y 419.5; each unit of y lowers X by 9 and
                // each unit of x raises Y by 9, and the unload step uses the same formula.
                lp1.xAxisVal = 600.7f - y * 9f;
                lp1.yAxisVal = 419.5f + x * 9f;
                lp1.zAxisVal = Enumerable.Repeat(99.3f, lp1.channelCount).ToArray();
                lp1.channelId = new int[] { 1 };
                lp1.basezAxisVal = 0f;
                lp1.loadModel = 1;
                result = new HxResult();
                // SendCommand blocks, so it runs off the UI thread, and result is read after the
                // await.
                await Task.Factory.StartNew(() =>
                {
                    result = Instance.AiDevice.SendCommand(lp1);
                });
                // On failure only the newest run may reset the flag, so a stale failure cannot
                // stop a run started later.
                if (result.Result != ResultType.SUCCESS) { if (run == runGeneration) isRunning = false; return; }
                if (!isRunning || run != runGeneration) return;

                ChoiceMParamWH choiceMParamWH = new ChoiceMParamWH();
                choiceMParamWH.armId = MethodAction.Instance.ArmIds[0];
                choiceMParamWH.channelId = 1;
                choiceMParamWH.xAxisVal = 451.8f;
                choiceMParamWH.yAxisVal = 420.3f;
                choiceMParamWH.zAxisVal = 52.2f;
                choiceMParamWH.basezAxisVal = 0f;
                choiceMParamWH.speed = 5000;
                result = new HxResult();
                await Task.Factory.StartNew(() =>
                {
                    result = Instance.AiDevice.SendCommand(choiceMParamWH);
                });
                if (result.Result != ResultType.SUCCESS) { if (run == runGeneration) isRunning = false; return; }
                if (!isRunning || run != runGeneration) return;

                UnloadTipsMParamWH unloadTipsMParamWH = new UnloadTipsMParamWH();
                unloadTipsMParamWH.armId = MethodAction.Instance.ArmIds[0];
                unloadTipsMParamWH.channelCount = 1;
                unloadTipsMParamWH.xAxisVal = 600.7f - y * 9f;
                unloadTipsMParamWH.yAxisVal = 419.5f + x * 9f;
                unloadTipsMParamWH.zAxisVal = Enumerable.Repeat(80f, unloadTipsMParamWH.channelCount).ToArray();
                unloadTipsMParamWH.channelId = new int[] { 1 };
                unloadTipsMParamWH.basezAxisVal = 0.00f;
                result = new HxResult();
                await Task.Factory.StartNew(() =>
                {
                    MParam mParam = unloadTipsMParamWH;
                    result = Instance.AiDevice.SendCommand(mParam);
                });

                // Reached once the unload command returns; the same generation guard applies.
                if (run == runGeneration) isRunning = false;
            }
        }
    }
}
