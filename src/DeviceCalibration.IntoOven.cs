/*
 * Handles a button click that runs a three-step arm sequence: it loads one tip at a fixed
 * position, moves that channel to a second fixed position through ChoiceTIps, then unloads the tip
 * back at the load position. Each driver call runs on a worker task and is awaited, so the UI
 * thread stays free while the arm moves. The shared IsRunning flag works as a toggle: a click
 * during a run clears it, and the sequence checks it between steps to stop early.
 */
using DriverLib.Engine;
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    public partial class DeviceCalibration : UserControl
    {
        /// <summary>
        /// 进孵育仓
        /// </summary>
        private async void btnIntoTheOven_Click(object sender, RoutedEventArgs e)
        {
            HxResult result = new HxResult();

            // A click while a sequence is active only clears IsRunning; the active handler sees
            // this after its current step and returns.
            if (IsRunning)
            {
                IsRunning = false;
                return;
            }
            IsRunning = true;

            // Both counters stay zero, so the offset terms drop out and load and unload both use x
            // 600.7 and y 419.5.
            int moveCountY = 0;
            int moveCountX = 0;

            LoadTipsMParamWH loadTipsMParamWH = new LoadTipsMParamWH();
            loadTipsMParamWH.armId = DriverLib.Engine.MethodAction.Instance.ArmIds[0];
            loadTipsMParamWH.channelCount = 1;
            loadTipsMParamWH.xAxisVal = 600.7f - moveCountX * 9;
            loadTipsMParamWH.yAxisVal = 419.5f + moveCountY * 9;
            // The z array holds one value per channel; with channelCount 1 it is the
            // single-element array [99.3].
            loadTipsMParamWH.zAxisVal = Enumerable.Repeat(99.3f, loadTipsMParamWH.channelCount).ToArray();
            loadTipsMParamWH.channelId = new int[] { 1 };
            loadTipsMParamWH.basezAxisVal = 0;
            loadTipsMParamWH.loadModel = 1;

            result = new HxResult();
            await Task.Factory.StartNew(() => { result = DriverLib.Engine.MethodAction.Instance.LoadTips(loadTipsMParamWH); });
            // A failed load ends the sequence before the arm moves to the next position.
            if (result.Result != DriverLib.Engine.ResultType.Success)
            {
                return;
            }
            // The flag is checked only after an awaited step finishes, so a stop click takes
            // effect between steps, never during one.
            if (!IsRunning)
            {
                return;
            }

            ChoiceMParamWH choiceMParamWH = new ChoiceMParamWH();
            choiceMParamWH.armId = DriverLib.Engine.MethodAction.Instance.ArmIds[0];
            choiceMParamWH.channelId = 1;

            choiceMParamWH.xAxisVal = 420.3f;
            choiceMParamWH.yAxisVal = 52.2f;
            choiceMParamWH.zAxisVal = 451.8f;
            choiceMParamWH.basezAxisVal = 0;
            // The arm pauses for this delay after reaching the position, before the unload step
            // starts.
            choiceMParamWH.choiceAfterDelay = 5000;

            result = new HxResult();
            await Task.Factory.StartNew(() => { result = DriverLib.Engine.MethodAction.Instance.ChoiceTIps(choiceMParamWH); });
            if (result.Result != DriverLib.Engine.ResultType.Success)
            {
                return;
            }
            if (!IsRunning)
            {
                return;
            }

            UnloadTipsMParamWH unloadTipsMParamWH = new UnloadTipsMParamWH();
            unloadTipsMParamWH.armId = DriverLib.Engine.MethodAction.Instance.ArmIds[0];
            unloadTipsMParamWH.channelCount = 1;
            unloadTipsMParamWH.xAxisVal = 600.7f - moveCountX * 9;
            unloadTipsMParamWH.yAxisVal = 419.5f + moveCountY * 9;
            // Unloading uses the load x and y but a z of 80 instead of 99.3.
            unloadTipsMParamWH.zAxisVal = Enumerable.Repeat(80f, unloadTipsMParamWH.channelCount).ToArray();
            unloadTipsMParamWH.channelId = new int[] { 1 };
            unloadTipsMParamWH.basezAxisVal = 0;

            result = new HxResult();
            await Task.Factory.StartNew(() => { result = DriverLib.Engine.MethodAction.Instance.UnloadTips(unloadTipsMParamWH); });
            // This line runs once the unload call finishes, whatever its result, because the
            // unload result is not checked.
            IsRunning = false;
        }
    }
}
