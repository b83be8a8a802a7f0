/*
 * Runs a plate load test on the first arm's channel 1 as a toggle: it picks up a tip at a fixed
 * rack position, moves to a second fixed position, then unloads the tip back at the pickup spot.
 * Each hardware call runs on a worker task and is awaited, so the UI stays responsive. The shared
 * toggleState field is checked between steps, so a second click, which clears it, stops the run
 * before the next step starts. A failed load or move returns early with toggleState still true, so
 * the next click only clears it.
 */
using DriverLib.Engine;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX3.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX3 : UserControl
    {
        private async void btnPlateLoadTest_Click(object sender, RoutedEventArgs e)
        {
            HxResult hxResult = new HxResult();
            // Reduces to !toggleState: true only when no test is running, so a click during a run
            // goes to the else branch.
            bool val = !this.toggleState && this.toggleState != true;
            bool flag = val;
            if (flag)
            {
                this.toggleState = true;
                int row = 0;
                int column = 0;
                LoadTipsMParamWH loadTipsWH = new LoadTipsMParamWH();
                loadTipsWH.armId = MethodAction.Instance.ArmIds[0];
                loadTipsWH.channelCount = 1;
                // With row and column both 0 this gives x 600.7 and y 419.5; each column step
                // subtracts 9 and each row step adds 9.
                loadTipsWH.xAxisVal = 600.7f - (float)column * 9f;
                loadTipsWH.yAxisVal = 419.5f + (float)row * 9f;
                // One z height per channel, so with channelCount 1 the array is [99.3].
                loadTipsWH.zAxisVal = Enumerable.ToArray<float>(Enumerable.Repeat<float>(99.3f, loadTipsWH.channelCount));
                loadTipsWH.channelId = new int[] { 1 };
                loadTipsWH.basezAxisVal = 0f;
                loadTipsWH.loadModel = 1;
                hxResult = new HxResult();
                // The worker assigns the captured hxResult; awaiting here ensures the check below
                // reads the finished result.
                await Task.Factory.StartNew(delegate ()
                {
                    hxResult = MethodAction.Instance.LoadTips(loadTipsWH);
                });
                bool loadFailed = hxResult.Result != ResultType.Success;
                if (loadFailed)
                {
                    return;
                }
                // A click during the load has cleared toggleState, so the move is skipped.
                bool stopped = !this.toggleState;
                if (stopped)
                {
                    return;
                }
                ChoiceMParamWH choiceWH = new ChoiceMParamWH();
                choiceWH.armId = MethodAction.Instance.ArmIds[0];
                choiceWH.channelId = 1;
                choiceWH.xAxisVal = 451.8f;
                choiceWH.yAxisVal = 420.3f;
                choiceWH.zAxisVal = 52.2f;
                choiceWH.basezAxisVal = 0f;
                choiceWH.choiceAfterDelay = 5000;
                hxResult = new HxResult();
                await Task.Factory.StartNew(delegate ()
                {
                    hxResult = MethodAction.Instance.Move(choiceWH);
                });
                bool moveFailed = hxResult.Result != ResultType.Success;
                if (moveFailed)
                {
                    return;
                }
                stopped = !this.toggleState;
                if (stopped)
                {
                    return;
                }
                UnloadTipsMParamWH unloadTipsWH = new UnloadTipsMParamWH();
                unloadTipsWH.armId = MethodAction.Instance.ArmIds[0];
                unloadTipsWH.channelCount = 1;
                // Same coordinates as the load, so the tip goes back to the position it came from.
                unloadTipsWH.xAxisVal = 600.7f - (float)column * 9f;
                unloadTipsWH.yAxisVal = 419.5f + (float)row * 9f;
                unloadTipsWH.zAxisVal = Enumerable.ToArray<float>(Enumerable.Repeat<float>(80f, unloadTipsWH.channelCount));
                unloadTipsWH.channelId = new int[] { 1 };
                unloadTipsWH.basezAxisVal = 0f;
                hxResult = new HxResult();
                await Task.Factory.StartNew(delegate ()
                {
                    hxResult = MethodAction.Instance.UnLoadTips(unloadTipsWH);
                });
                // Reached whatever the unload result, ending the run.
                this.toggleState = false;
            }
            else
            {
                this.toggleState = false;
            }
        }
    }
}
