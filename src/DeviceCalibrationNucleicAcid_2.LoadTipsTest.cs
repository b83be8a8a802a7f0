/*
 * Runs a tip load and unload endurance test on the first arm, and each call toggles it: a call
 * while the test runs clears the running flag so the loop returns at its next check. Otherwise it
 * calls Home, then runs up to 100 cycles of StiffnessLoadTips followed by StiffnessUnLoadTips at
 * fixed coordinates, and shows the cycle count after each cycle. Each device call runs on a worker
 * task and is awaited, so the UI thread stays free between steps.
 */
#pragma warning disable
using DriverLib.Engine;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
namespace DriverTest.UIView
{
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
        /// <summary>
        /// Bumped on every call; each loop keeps the id it started with and returns once a later
        /// call has changed it.
        /// </summary>
        private int tipTestRunId;

        /// <summary>
        /// Returns to its caller at the first await, so the caller cannot tell when the test ends
        /// or how it ended.
        /// </summary>
        private async void RunLoadTipsTest()
        {
            // Numbers each press: a run stopped and started again while its step runs ends at its
            // next check instead of going on beside the new one.
            int runId = ++tipTestRunId;
            if (isTipTestRunning)
            {
                // The device call already in progress still finishes; the loop stops only at its
                // next flag check.
                isTipTestRunning = false;
            }
            else
            {
                isTipTestRunning = true;
                HxResult tResult = new HxResult();
                if (!isTipTestRunning)
                {
                    return;
                }

                HomeMParam homeParam = new HomeMParam();
                tResult = new HxResult();
                await Task.Factory.StartNew(delegate
                {
                    tResult = MethodAction.Instance.Home(homeParam);
                });
                // A failed Home ends the run before any cycle starts.
                if (tResult.Result != ResultType.Ok)
                {
                    return;
                }

                for (int n = 0; n < 100; ++n)
                {
                    if (!isTipTestRunning || runId != tipTestRunId)
                    {
                        return;
                    }

                    LoadTipsMParamSH _Tip = new LoadTipsMParamSH();
                    _Tip.armId = MethodAction.Instance.ArmIds[0];
                    _Tip.channelCount = tipSetting.card.TipNum;
                    _Tip.xAxisVal = 167.39699f;
                    _Tip.yAxisVal = 219.693f;
                    // With TipNum 8 this gives eight 97.45 heights, channels 1 to 8 and seven 9f
                    // gaps. There is one gap fewer than channels, and a TipNum of 0 makes the gap
                    // count negative, which Repeat rejects.
                    _Tip.zAxisVal = Enumerable.Repeat(97.45f, _Tip.channelCount).ToArray();
                    _Tip.channelId = Enumerable.Range(1, _Tip.channelCount).ToArray();
                    _Tip.basezAxisVal = 0f;
                    _Tip.loadModel = 3;
                    _Tip.yChannelGapVal = 9f;
                    _Tip.yChannelUnequalGapVal = Enumerable.Repeat(9f, tipSetting.card.TipNum - 1).ToArray();

                    tResult = new HxResult();
                    await Task.Factory.StartNew(delegate
                    {
                        tResult = MethodAction.Instance.StiffnessLoadTips(_Tip);
                    });
                    // An alarm whose text contains ConstMessage.Msg(20021) does not stop the run;
                    // any other non-Ok result does.
                    if (tResult.Result != ResultType.Ok && !tResult.AlarmInfo.Contains(ConstMessage.Msg(20021)))
                    {
                        return;
                    }

                    // Checked again between load and unload, so a stop press does not wait for a
                    // whole cycle.
                    if (!isTipTestRunning || runId != tipTestRunId)
                    {
                        return;
                    }

                    // The unload uses the same position and channel values as the load.
                    _Tip = new LoadTipsMParamSH();
                    _Tip.armId = MethodAction.Instance.ArmIds[0];
                    _Tip.channelCount = tipSetting.card.TipNum;
                    _Tip.xAxisVal = 167.39699f;
                    _Tip.yAxisVal = 219.693f;
                    _Tip.zAxisVal = Enumerable.Repeat(97.45f, _Tip.channelCount).ToArray();
                    _Tip.channelId = Enumerable.Range(1, _Tip.channelCount).ToArray();
                    _Tip.basezAxisVal = 0f;
                    _Tip.loadModel = 3;
                    _Tip.yChannelGapVal = 9f;
                    _Tip.yChannelUnequalGapVal = Enumerable.Repeat(9f, tipSetting.card.TipNum - 1).ToArray();

                    tResult = new HxResult();
                    await Task.Factory.StartNew(delegate
                    {
                        tResult = MethodAction.Instance.StiffnessUnLoadTips(_Tip);
                    });
                    if (tResult.Result != ResultType.Ok && !tResult.AlarmInfo.Contains(ConstMessage.Msg(20021)))
                    {
                        return;
                    }

                    // Shows the 1-based cycle count, so after the first cycle, where n is 0, the
                    // label reads 第1次.
                    tbGripperCount.Text = $"第{n + 1}次";
                }
            }

            // Reached after 100 cycles or after a press that stops the test. A newer run keeps
            // its flag.
            if (runId == tipTestRunId)
                isTipTestRunning = false;
        }
    }
}
