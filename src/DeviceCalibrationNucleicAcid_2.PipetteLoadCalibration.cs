/*
 * Runs a three-step pipette calibration on the first arm: load a tip, push it into place, then
 * unload it at the same rack position. Each arm call runs on a background task and is awaited, so
 * the UI thread stays responsive. A click while a run is active only clears annDtPQyMH, and the
 * run stops after its current step. calibrationRunId lets a run notice that a newer one has
 * started.
 */
using DriverLib.Engine;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// 矫正移液枪_2
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
        /// <summary>
        /// Raised once per started run. A run continues to its next step, or clears annDtPQyMH at
        /// the end, only while its captured id still equals this value.
        /// </summary>
        private int calibrationRunId;
        /// <summary>
        /// 矫正收放枪
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void CalibratePipetteLoad(object sender, RoutedEventArgs e)
        {
            HxResult result = new HxResult();
            // A click during an active run works as a stop request: the running sequence reads the
            // cleared flag after its current arm call returns.
            if (annDtPQyMH)
            {
                annDtPQyMH = false;
            }
            else
            {
                annDtPQyMH = true;
                // If the user stops and starts again during one arm call, the old run's id no
                // longer matches, so it exits instead of running alongside the new one.
                int runId = ++calibrationRunId;
                int rowIndex = 0;
                int columnIndex = 0;

                //加载移液枪
                var tipsLoadparam = new LoadTipsMParamWH();
                tipsLoadparam.armId = MethodAction.Instance.ArmIds[0];
                tipsLoadparam.channelCount = 1;
                // Both indices are 0, so the tip sits at X 600.7, Y 419.5. Each column moves X by
                // -9 and each row moves Y by +9; for example, column 1 gives X 591.7.
                tipsLoadparam.xAxisVal = 600.7f - columnIndex * 9f; //寸动9mm
                tipsLoadparam.yAxisVal = 419.5f + rowIndex * 9f;
                // One Z value per channel; with channelCount 1 this is {99.3}.
                tipsLoadparam.zAxisVal = Enumerable.Repeat(99.3f, tipsLoadparam.channelCount).ToArray();
                tipsLoadparam.channelId = new int[] { 1 };
                tipsLoadparam.basezAxisVal = 0;
                tipsLoadparam.loadModel = 1;
                result = new HxResult();
                await Task.Factory.StartNew(() =>
                {
                    // The result is assigned inside the task and checked only after the await
                    // completes.
                    result = MethodAction.Instance.Arms[tipsLoadparam.armId].LoadTips(tipsLoadparam);
                });
                if (result.Result != ResultType.Success)
                {
                    return;
                }
                // The flag and run id can change while the step is awaited, so both are checked
                // again before the next move.
                if (annDtPQyMH == false || runId != calibrationRunId)
                {
                    return;
                }

                //推入到位
                var pipetteChoiceParam = new ChoiceMParamWH();
                pipetteChoiceParam.armId = MethodAction.Instance.ArmIds[0];
                pipetteChoiceParam.channelId = 1;
                pipetteChoiceParam.xAxisVal = 451.8f;
                pipetteChoiceParam.yAxisVal = 420.3f;
                pipetteChoiceParam.zAxisVal = 52.2f;
                pipetteChoiceParam.basezAxisVal = 0;
                pipetteChoiceParam.choiceAfterDelay = 5000;
                result = new HxResult();
                await Task.Factory.StartNew(() =>
                {
                    result = MethodAction.Instance.Arms[pipetteChoiceParam.armId].ChoiceTip(pipetteChoiceParam);
                });
                if (result.Result != ResultType.Success)
                {
                    return;
                }
                if (annDtPQyMH == false || runId != calibrationRunId)
                {
                    return;
                }

                //收枪
                var pipetteloadNucleicAcidParam = new UnloadTipsMParamWH();
                pipetteloadNucleicAcidParam.armId = MethodAction.Instance.ArmIds[0];
                pipetteloadNucleicAcidParam.channelCount = 1;
                // The unload uses the same X/Y formula as the load, at a Z of 80.
                pipetteloadNucleicAcidParam.xAxisVal = 600.7f - columnIndex * 9f;
                pipetteloadNucleicAcidParam.yAxisVal = 419.5f + rowIndex * 9f;
                pipetteloadNucleicAcidParam.zAxisVal = Enumerable.Repeat(80f, pipetteloadNucleicAcidParam.channelCount).ToArray();
                pipetteloadNucleicAcidParam.channelIds = new int[] { 1 };
                pipetteloadNucleicAcidParam.basezAxisVal = 0;
                result = new HxResult();
                await Task.Factory.StartNew(() =>
                {
                    result = MethodAction.Instance.Arms[pipetteloadNucleicAcidParam.armId].UnLoadTips(pipetteloadNucleicAcidParam);
                });
                // Only the latest run clears the flag, so a stale run finishing its unload cannot
                // mark a newer run as stopped.
                if (runId == calibrationRunId)
                {
                    annDtPQyMH = false;
                }
            }
        }
    }
}
