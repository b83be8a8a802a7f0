/*
 * Runs a single-tip test cycle on the first arm's channel 1: load a tip, run ChioceTips at fixed
 * coordinates, then unload the tip at the same place it was loaded. Each step runs on a worker
 * task, and its HxResult is checked before the next step starts. The isAuto flag is shared with
 * later clicks: the first click starts the cycle, and a click while it runs clears the flag, which
 * is checked between steps.
 */
using DriverLib.Engine;
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibration.xaml 
    /// </summary>
    public partial class DeviceCalibrationElisa : UserControl
    {
        private async void Gen(object sender, RoutedEventArgs e)
        {
            var HxResult = new DriverLib.Engine.HxResult();
            // Clicking while a cycle runs only clears isAuto, and the running cycle stops at its
            // next check.
            if (!isAuto)
            {
                isAuto = true;
                // Row and column offsets into a 9-unit grid; both are 0, so the first position is
                // used.
                int i = 0;
                int j = 0;

                // "loadTips"
                var loadTipsMParamWH = new DriverLib.Engine.LoadTipsMParamWH();
                loadTipsMParamWH.armId = DriverLib.Engine.MethodAction.Instance.ArmIds[0];
                loadTipsMParamWH.channelCount = 1;
                // With j = 0 this is x = 600.7; j = 1 would give 591.7, and i = 1 would move y
                // from 419.5 to 428.5.
                loadTipsMParamWH.xAxisVal = 600.7f - j * 9f;
                loadTipsMParamWH.yAxisVal = 419.5f + i * 9f;
                // One Z value per channel, so channelCount 1 gives the array [99.3].
                loadTipsMParamWH.zAxisVal = Enumerable.Repeat(99.3f, loadTipsMParamWH.channelCount).ToArray();
                loadTipsMParamWH.channelId = new[] { 1 };
                loadTipsMParamWH.basezAxisVal = 0f;
                loadTipsMParamWH.loadModel = 1;
                HxResult = new DriverLib.Engine.HxResult();
                // The driver call runs off the UI thread, and its result is written to the
                // captured HxResult before the await resumes.
                await Task.Factory.StartNew(() =>
                {
                    HxResult = LoadTips(loadTipsMParamWH);
                });
                if (HxResult.Result != ResultType.ok)
                {
                    return;
                }
                // A second click during the load stops the cycle here, before ChioceTips runs.
                if (!isAuto)
                {
                    return;
                }

                // "ChioceTips"
                var chioceMParamWH = new DriverLib.Engine.ChoiceMParamWH();
                chioceMParamWH.armId = DriverLib.Engine.MethodAction.Instance.ArmIds[0];
                chioceMParamWH.channelId = 1;
                chioceMParamWH.xAxisVal = 451.8f;
                chioceMParamWH.yAxisVal = 420.3f;
                chioceMParamWH.zAxisVal = 52.2f;
                chioceMParamWH.basezAxisVal = 0f;
                chioceMParamWH.choiceAfterDelay = 5000; // after chioce tip ,delay time 5.0s
                HxResult = new DriverLib.Engine.HxResult();
                await Task.Factory.StartNew(() =>
                {
                    HxResult = ChioceTips(chioceMParamWH);
                });
                if (HxResult.Result != ResultType.ok)
                {
                    return;
                }
                if (!isAuto)
                {
                    return;
                }

                // "UnloadTips"
                var unloadTipsMParamWH = new DriverLib.Engine.UnloadTipsMParamWH();
                unloadTipsMParamWH.armId = DriverLib.Engine.MethodAction.Instance.ArmIds[0];
                unloadTipsMParamWH.channelCount = 1;
                // These repeat the load coordinates, so the tip goes back to the slot it came
                // from.
                unloadTipsMParamWH.xAxisVal = 600.7f - j * 9f;
                unloadTipsMParamWH.yAxisVal = 419.5f + i * 9f;
                unloadTipsMParamWH.zAxisVal = Enumerable.Repeat(80.0f, unloadTipsMParamWH.channelCount).ToArray();
                unloadTipsMParamWH.channelId = new[] { 1 };
                unloadTipsMParamWH.basezAxisVal = 0f;
                HxResult = new DriverLib.Engine.HxResult();
                await Task.Factory.StartNew(() =>
                {
                    HxResult = UnloadTips(unloadTipsMParamWH);
                });

                // Clearing isAuto here lets the next click start a fresh cycle.
                isAuto = false;
            }
            else
            {
                isAuto = false;
            }
        }
    }
}
