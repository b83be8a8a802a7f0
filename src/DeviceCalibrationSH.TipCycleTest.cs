/*
 * Runs one tip cycle test on the first arm and channel 1: it loads a tip, runs a Choice step at
 * fixed coordinates, then unloads the tip. Each step runs on a background task and writes into its
 * own HxResult. The next step runs only if that result is EXECUTEOVER and isTestRunning is still
 * set. A click during a run clears isTestRunning, so the cycle stops after the current step
 * returns.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;
using PropertyChanged;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationSH : UserControl
    {
        /// <summary>
        /// True from a start click until the handler returns by any path. It is kept apart from
        /// isTestRunning, which a stop click clears straight away.
        /// </summary>
        private bool isCycleActive;

        private async void BtnTest5_Click(object sender, RoutedEventArgs e)
        {
            DriverLib.Engine.HxResult hxResult = new DriverLib.Engine.HxResult();
            // A stop click only clears the flag and does not interrupt the running step; the cycle
            // checks the flag after each step.
            if (this.isTestRunning)
            {
                this.isTestRunning = false;
                return;
            }
            // A start click is ignored until the stopped cycle's current step has returned.
            if (this.isCycleActive) return;
            this.isCycleActive = true;
            this.isTestRunning = true;
            int columnIndex = 0;
            int rowIndex = 0;
            Task task;

            LoadTipsMParamWH loadTipsParam = new LoadTipsMParamWH();
            loadTipsParam.armId = MethodAction.Instance.ArmIds[0];
            loadTipsParam.channelCount = 1;
            // With rowIndex and columnIndex both 0, x is 600.7 and y is 419.5; a rowIndex of 1
            // would give x 591.7. The unload step uses the same formulas, so the tip returns to
            // the slot it came from.
            loadTipsParam.xAxisVal = 600.7f - rowIndex * 9;
            loadTipsParam.yAxisVal = 419.5f + columnIndex * 9;
            // Builds one z value per channel, so channelCount 1 gives the array [99.3].
            loadTipsParam.zAxisVal = Enumerable.Repeat(99.3f, loadTipsParam.channelCount).ToArray();
            loadTipsParam.channelId = new int[] { 1 };
            loadTipsParam.basezAxisVal = 0;
            loadTipsParam.loadModel = 1;
            // A new HxResult is made for each step, so a check never reads the previous step's
            // Result.
            hxResult = new DriverLib.Engine.HxResult();
            task = Task.Factory.StartNew(() => DriverHelper.MethodAction.m_MethodExecutorWH.LoadTips(loadTipsParam, hxResult));
            await task;
            // Any result other than EXECUTEOVER ends the cycle here and releases isCycleActive.
            if (hxResult.Result != DriverLib.Engine.ResultType.EXECUTEOVER) { this.isCycleActive = false; return; }
            if (this.isTestRunning == false) { this.isCycleActive = false; return; }

            ChoiceMParamWH choiceMParamWH = new ChoiceMParamWH();
            choiceMParamWH.armId = MethodAction.Instance.ArmIds[0];
            choiceMParamWH.channelId = 1;
            choiceMParamWH.xAxisVal = 451.8f;
            choiceMParamWH.yAxisVal = 420.3f;
            choiceMParamWH.zAxisVal = 52.2f;
            choiceMParamWH.basezAxisVal = 0;
            choiceMParamWH.choiceAfterDelay = 5000;
            hxResult = new DriverLib.Engine.HxResult();
            task = Task.Factory.StartNew(() => DriverHelper.MethodAction.m_MethodExecutorWH.Choice(choiceMParamWH, hxResult));
            await task;
            if (hxResult.Result != DriverLib.Engine.ResultType.EXECUTEOVER) { this.isCycleActive = false; return; }
            if (this.isTestRunning == false) { this.isCycleActive = false; return; }

            UnloadTipsMParamWH unloadTipsParam = new UnloadTipsMParamWH();
            unloadTipsParam.armId = MethodAction.Instance.ArmIds[0];
            unloadTipsParam.channelCount = 1;
            unloadTipsParam.xAxisVal = 600.7f - rowIndex * 9;
            unloadTipsParam.yAxisVal = 419.5f + columnIndex * 9;
            unloadTipsParam.zAxisVal = Enumerable.Repeat(80f, unloadTipsParam.channelCount).ToArray();
            unloadTipsParam.channelId = new int[] { 1 };
            unloadTipsParam.basezAxisVal = 0;
            hxResult = new DriverLib.Engine.HxResult();
            task = Task.Factory.StartNew(() => DriverHelper.MethodAction.m_MethodExecutorWH.UnloadTips(unloadTipsParam, hxResult));
            await task;
            // Both flags are cleared after unloading, whatever its result, which ends the cycle.
            this.isTestRunning = false;
            this.isCycleActive = false;
        }
    }
}
