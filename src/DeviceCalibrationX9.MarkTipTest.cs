/*
 * Runs a one-tip test cycle on the first arm when the button is clicked: it loads a tip at a fixed
 * rack position, runs a choice step at a fixed point, then unloads the tip back at the load
 * position. Each engine call runs on a worker task, and the handler stops early if a step does not
 * return Success. The isMarkTipRunning flag works as a toggle, so clicking again while a cycle
 * runs clears it and the cycle stops before its next step.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DataRWDalDrive;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationX9 : UserControl
    {
        private async void ChoicePoutTipCentorheadMarkTip_Click(object sender, RoutedEventArgs e)
        {
            DriverLib.Engine.HxResult result = new DriverLib.Engine.HxResult();
            try
            {
                // A second click only clears the flag and does not interrupt an engine call
                // already in progress; the running cycle sees the change after its current awaited
                // step.
                if (isMarkTipRunning)
                {
                    isMarkTipRunning = false;
                }
                else
                {
                    isMarkTipRunning = true;
                    // Row and column stay at 0, so the position is X 600.7 and Y 419.5. With a 9
                    // pitch, column 2 and row 1 would give X 582.7 and Y 428.5.
                    int rowIndex = 0;
                    int columnIndex = 0;

                    DriverLib.Engine.LoadTipsMParamWH loadParam = new DriverLib.Engine.LoadTipsMParamWH();
                    loadParam.armId = DriverLib.Engine.MethodAction.Instance.ArmIds[0];
                    loadParam.channelCount = 1;
                    loadParam.xAxisVal = 600.7f - columnIndex * 9f;
                    loadParam.yAxisVal = 419.5f + rowIndex * 9f;
                    // Gives one Z value per channel, here a single 99.3.
                    loadParam.zAxisVal = Enumerable.ToArray(Enumerable.Repeat(99.3f, loadParam.channelCount));
                    loadParam.channelId = new[] {1};
                    loadParam.basezAxisVal = 0f;
                    loadParam.loadModel = 1;
                    result = new DriverLib.Engine.HxResult();
                    // The result is assigned inside the lambda on the worker thread and is read
                    // only after the await.
                    await Task.Factory.StartNew(() => { result = CoreBusinessEngine.Current.LoadTips(loadParam); });
                    // Returning here leaves isMarkTipRunning set, so the next click takes the
                    // first branch and only clears it.
                    if (result.Result != DriverLib.Engine.ResultType.Success)
                    {
                        return;
                    }
                    // Picks up a stop request made while the load was running.
                    if (!isMarkTipRunning)
                    {
                        return;
                    }

                    DriverLib.Engine.ChoiceMParamWH choiceParam = new DriverLib.Engine.ChoiceMParamWH();
                    choiceParam.armId = DriverLib.Engine.MethodAction.Instance.ArmIds[0];
                    choiceParam.channelId = 1;
                    choiceParam.xAxisVal = 451.8f;
                    choiceParam.yAxisVal = 420.3f;
                    choiceParam.zAxisVal = 52.2f;
                    choiceParam.basezAxisVal = 0f;
                    choiceParam.choiceAfterDelay = 5000;
                    result = new DriverLib.Engine.HxResult();
                    await Task.Factory.StartNew(() => { result = CoreBusinessEngine.Current.Choice(choiceParam); });
                    if (result.Result != DriverLib.Engine.ResultType.Success)
                    {
                        return;
                    }
                    if (!isMarkTipRunning)
                    {
                        return;
                    }

                    DriverLib.Engine.UnloadTipsMParamWH unloadParam = new DriverLib.Engine.UnloadTipsMParamWH();
                    unloadParam.armId = DriverLib.Engine.MethodAction.Instance.ArmIds[0];
                    unloadParam.channelCount = 1;
                    // Uses the same XY as the load so the tip goes back to where it came from, at
                    // Z 80 instead of 99.3.
                    unloadParam.xAxisVal = 600.7f - columnIndex * 9f;
                    unloadParam.yAxisVal = 419.5f + rowIndex * 9f;
                    unloadParam.zAxisVal = Enumerable.ToArray(Enumerable.Repeat(80f, unloadParam.channelCount));
                    unloadParam.channelId = new[] {1};
                    unloadParam.basezAxisVal = 0f;
                    result = new DriverLib.Engine.HxResult();
                    await Task.Factory.StartNew(() => { result = CoreBusinessEngine.Current.UnloadTipsAction(unloadParam); });
                    // Cleared whatever the unload returned, which ends the cycle.
                    isMarkTipRunning = false;
                }
            }
            catch (Exception)
            {
                // In an async void handler, a rethrown exception is raised on the UI
                // synchronization context.
                throw;
            }
        }
    }
}
