/*
 * Runs one of several fixed hardware step sequences, chosen by the index of TipTestType, as a
 * toggle: the first call starts a sequence and a call made while it runs asks it to stop. Each
 * step fills a parameter object through setters, runs the matching Execute method on a thread-pool
 * task with a fresh HxResult, and awaits it. After every awaited step the run goes on only if that
 * step reported Success, isTipTestRunning is still set, and the run's own number still equals
 * tipTestRunId. Those two fields are the state shared between calls. A finally block clears the
 * flag, but only for the run that still owns it.
 */
using DriverLib.Engine;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX3.xaml 的交互逻辑
    /// </summary> 
    public partial class DeviceCalibrationX3 : UserControl
    {
        /// <summary>
        /// Counts started runs. Each start stores ++tipTestRunId in its local runId, so only the
        /// newest run's number matches this field. Example: run 1 is stopped and run 2 is started
        /// while run 1's load step is still executing. When that step returns, 1 != 2 makes run 1
        /// return, and its finally leaves alone the flag that run 2 set.
        /// </summary>
        private int tipTestRunId;

        /// <summary>
        /// 吸头测试，测试运行中再次调用则停止
        /// </summary>
        private async Task RunTipTest()
        {
            // An index of -1 means no entry is selected, so the settings message is shown and the
            // call returns before the flag is read or changed. This check runs first on every
            // call, including one made while a test is running.
            if (TipTestType.SelectedIndex == -1)
            {
                ThreadShowInfo(StringRes.StrRes.SettingInformation);
                return;
            }
            // A local copy taken before any await. Later changes to the selection do not affect
            // the sequence this call runs.
            int testType = TipTestType.SelectedIndex;
            // Replaced with a new HxResult before each step, so the check after a step reads the
            // object handed to that step and not the one from the step before.
            var result = new HxResult();

            // A call made while a run is active only clears the flag and returns. The running call
            // sees this at its next check after its current step completes, so a step already
            // executing is not cut short. This path returns outside the try, so the finally does
            // not run for it.
            if (isTipTestRunning)
            {
                isTipTestRunning = false;
                return;
            }
            // Set before the first await. A second call that arrives while the first step executes
            // therefore takes the stop branch above.
            isTipTestRunning = true;
            // Numbers this run: a run stopped and started again while its step runs ends at its
            // next check instead of going on beside the new one.
            int runId = ++tipTestRunId;

            // The try/finally makes every exit from the switch clear the flag: normal end, early
            // return, or an exception rethrown by an awaited step.
            try
            {
            // Each case is a fixed sequence. An index with no case, such as 6, runs nothing and
            // goes straight to the finally, which ends the run at once.
            switch (testType)
            {
                // Case 0: a single load of tip 1 at X 595.3, Y 106.6, and no further step.
                case 0:
                    {
                        //加载Tip
                        var loadTips = new LoadTipsMParamWH();
                        // Every step in every case uses the first entry of
                        // MethodAction.Instance.ArmIds.
                        SetLoadArm(loadTips, MethodAction.Instance.ArmIds[0]);
                        SetLoadTipCount(loadTips, 1);
                        SetLoadPositionX(loadTips, 595.3f);
                        SetLoadPositionY(loadTips, 106.6f);
                        // One height per tip, sized from the count set just above; with count 1
                        // this gives {101.3}. The count setter must therefore run before this
                        // line.
                        SetLoadHeights(loadTips, Enumerable.Repeat(101.3f, GetLoadTipCount(loadTips)).ToArray());
                        SetLoadSelectedTips(loadTips, new int[] { 1 });
                        SetLoadOffset(loadTips, 0f);
                        SetLoadMode(loadTips, 1);
                        result = new HxResult();
                        // StartNew runs the blocking Execute call on a thread-pool thread, which
                        // keeps the UI free while it is awaited. The lambda captures the result
                        // variable, which holds the fresh object assigned just above when the task
                        // body runs.
                        await Task.Factory.StartNew(() => ExecuteLoadTips(loadTips, result));
                        // A failed step, a cleared flag (stop request) or a different id (a newer
                        // run) each return from the whole method. The finally then decides whether
                        // to clear the flag.
                        if (result.Result != ResultType.Success || !isTipTestRunning || runId != tipTestRunId) return;
                        break;
                    }
                // Case 1: an ultrasonic probe, one tip load, then one tip choice, each step gated
                // by the same check.
                case 1:
                    {
                        //超声波探测
                        var ultrasonic = new UltrasonicMParam();
                        SetUltrasonicName(ultrasonic, StringRes.StrRes.SelectiveSuction);
                        SetUltrasonicZStart(ultrasonic, 75.5f);
                        SetUltrasonicZEnd(ultrasonic, 62.65f);
                        SetUltrasonicChannel(ultrasonic, 1);
                        SetUltrasonicStep(ultrasonic, 2f);
                        SetUltrasonicSpeed(ultrasonic, 6f);
                        SetUltrasonicThreshold(ultrasonic, 17.6f);
                        SetUltrasonicMaxDepth(ultrasonic, 40f);
                        SetUltrasonicXSpeed(ultrasonic, 25f);
                        SetUltrasonicYSpeed(ultrasonic, 25f);
                        SetUltrasonicXOffsets(ultrasonic, new float[] { -15f, 0f, 15f });
                        SetUltrasonicYOffsets(ultrasonic, new float[] { -15f, 0f, 15f });
                        result = new HxResult();
                        // In cases 1 to 5 the probe runs first, so no tip is loaded unless the
                        // probe reports Success.
                        await Task.Factory.StartNew(() => ExecuteUltrasonic(ultrasonic, result));
                        if (result.Result != ResultType.Success || !isTipTestRunning || runId != tipTestRunId) return;

                        //加载Tip
                        var loadTips = new LoadTipsMParamWH();
                        SetLoadArm(loadTips, MethodAction.Instance.ArmIds[0]);
                        SetLoadTipCount(loadTips, 1);
                        SetLoadPositionX(loadTips, 595.3f);
                        SetLoadPositionY(loadTips, 106.6f);
                        SetLoadHeights(loadTips, Enumerable.Repeat(101.3f, GetLoadTipCount(loadTips)).ToArray());
                        SetLoadSelectedTips(loadTips, new int[] { 1 });
                        SetLoadOffset(loadTips, 0f);
                        SetLoadMode(loadTips, 1);
                        result = new HxResult();
                        await Task.Factory.StartNew(() => ExecuteLoadTips(loadTips, result));
                        // Example: if the load fails, the choice below is never built or run.
                        if (result.Result != ResultType.Success || !isTipTestRunning || runId != tipTestRunId) return;

                        //选择吸头
                        var choice = new ChoiceMParamWH();
                        SetChoiceArm(choice, MethodAction.Instance.ArmIds[0]);
                        SetChoiceTip(choice, 1);
                        SetChoicePositionX(choice, 75.5f);
                        SetChoicePositionY(choice, 30f);
                        SetChoiceZ(choice, 50f);
                        SetChoiceOffsetT(choice, 0f);
                        SetChoiceSpeed(choice, 49f);
                        SetChoiceOffsetH(choice, 0f);
                        SetChoiceOffset(choice, 0f);
                        SetChoiceName(choice, StringRes.StrRes.SelectiveSuction);
                        SetChoiceDescription(choice, "");
                        SetChoiceDoNextHead(choice, true);
                        SetChoiceMode(choice, 1);
                        result = new HxResult();
                        await Task.Factory.StartNew(() => ExecuteChoice(choice, result));
                        if (result.Result != ResultType.Success || !isTipTestRunning || runId != tipTestRunId) return;
                        break;
                    }
                // Case 2: a probe, then ten rounds of load, choose and unload, with the load
                // position moving each round.
                case 2:
                    {
                        //超声波探测
                        var ultrasonic = new UltrasonicMParam();
                        SetUltrasonicName(ultrasonic, StringRes.StrRes.SelectiveSuction);
                        SetUltrasonicZStart(ultrasonic, 75.5f);
                        SetUltrasonicZEnd(ultrasonic, 62.65f);
                        SetUltrasonicChannel(ultrasonic, 1);
                        SetUltrasonicStep(ultrasonic, 2f);
                        SetUltrasonicSpeed(ultrasonic, 6f);
                        SetUltrasonicThreshold(ultrasonic, 17.6f);
                        SetUltrasonicMaxDepth(ultrasonic, 40f);
                        SetUltrasonicXSpeed(ultrasonic, 25f);
                        SetUltrasonicYSpeed(ultrasonic, 25f);
                        SetUltrasonicXOffsets(ultrasonic, new float[] { -15f, 0f, 15f });
                        SetUltrasonicYOffsets(ultrasonic, new float[] { -15f, 0f, 15f });
                        result = new HxResult();
                        await Task.Factory.StartNew(() => ExecuteUltrasonic(ultrasonic, result));
                        if (result.Result != ResultType.Success || !isTipTestRunning || runId != tipTestRunId) return;

                        // A failed check returns from the method, not just from the loop. A
                        // failure in round 4 skips rounds 5 to 10.
                        for (int i = 0; i < 10; i++)
                        {
                            //加载Tip
                            var loadTips = new LoadTipsMParamWH();
                            SetLoadArm(loadTips, MethodAction.Instance.ArmIds[0]);
                            SetLoadTipCount(loadTips, 1);
                            // X steps down by 9 per round: round 0 loads at 595.3, round 1 at
                            // 586.3, round 9 at 514.3. Y stays at 106.6.
                            SetLoadPositionX(loadTips, 595.3f - i * 9f);
                            SetLoadPositionY(loadTips, 106.6f);
                            SetLoadHeights(loadTips, Enumerable.Repeat(101.3f, GetLoadTipCount(loadTips)).ToArray());
                            SetLoadSelectedTips(loadTips, new int[] { 1 });
                            SetLoadOffset(loadTips, 0f);
                            SetLoadMode(loadTips, 1);
                            result = new HxResult();
                            await Task.Factory.StartNew(() => ExecuteLoadTips(loadTips, result));
                            if (result.Result != ResultType.Success || !isTipTestRunning || runId != tipTestRunId) return;

                            //选择吸头
                            var choice = new ChoiceMParamWH();
                            SetChoiceArm(choice, MethodAction.Instance.ArmIds[0]);
                            SetChoiceTip(choice, 1);
                            SetChoicePositionX(choice, 75.5f);
                            SetChoicePositionY(choice, 30f);
                            SetChoiceZ(choice, 50f);
                            SetChoiceOffsetT(choice, 0f);
                            SetChoiceSpeed(choice, 49f);
                            SetChoiceOffsetH(choice, 0f);
                            SetChoiceOffset(choice, 0f);
                            SetChoiceName(choice, StringRes.StrRes.SelectiveSuction);
                            SetChoiceDescription(choice, "");
                            SetChoiceDoNextHead(choice, true);
                            SetChoiceMode(choice, 1);
                            result = new HxResult();
                            await Task.Factory.StartNew(() => ExecuteChoice(choice, result));
                            if (result.Result != ResultType.Success || !isTipTestRunning || runId != tipTestRunId) return;

                            //卸载Tip
                            var unloadTips = new UnloadTipsMParamWH();
                            SetUnloadArm(unloadTips, MethodAction.Instance.ArmIds[0]);
                            SetUnloadTipCount(unloadTips, 1);
                            SetUnloadPositionX(unloadTips, 75.5f);
                            SetUnloadPositionY(unloadTips, 240f);
                            SetUnloadHeights(unloadTips, Enumerable.Repeat(100f, GetUnloadTipCount(unloadTips)).ToArray());
                            // Range(1, count) numbers tips from 1; with count 1 this is {1}, the
                            // single tip loaded in this round. The heights line above holds one
                            // value of 100.
                            SetUnloadSelectedTips(unloadTips, Enumerable.Range(1, GetUnloadTipCount(unloadTips)).ToArray());
                            SetUnloadOffset(unloadTips, 0f);
                            result = new HxResult();
                            await Task.Factory.StartNew(() => ExecuteUnloadTips(unloadTips, result));
                            if (result.Result != ResultType.Success || !isTipTestRunning || runId != tipTestRunId) return;
                        }
                        break;
                    }
                // Case 3: a probe and a single load, then ten rounds of a default step followed by
                // a choice at Y 35. This case contains no unload.
                case 3:
                    {
                        //超声波探测
                        var ultrasonic = new UltrasonicMParam();
                        SetUltrasonicName(ultrasonic, StringRes.StrRes.SelectiveSuction);
                        SetUltrasonicZStart(ultrasonic, 75.5f);
                        SetUltrasonicZEnd(ultrasonic, 62.65f);
                        SetUltrasonicChannel(ultrasonic, 1);
                        SetUltrasonicStep(ultrasonic, 2f);
                        SetUltrasonicSpeed(ultrasonic, 6f);
                        SetUltrasonicThreshold(ultrasonic, 17.6f);
                        SetUltrasonicMaxDepth(ultrasonic, 40f);
                        SetUltrasonicXSpeed(ultrasonic, 25f);
                        SetUltrasonicYSpeed(ultrasonic, 25f);
                        SetUltrasonicXOffsets(ultrasonic, new float[] { -15f, 0f, 15f });
                        SetUltrasonicYOffsets(ultrasonic, new float[] { -15f, 0f, 15f });
                        result = new HxResult();
                        await Task.Factory.StartNew(() => ExecuteUltrasonic(ultrasonic, result));
                        if (result.Result != ResultType.Success || !isTipTestRunning || runId != tipTestRunId) return;

                        //加载Tip
                        var loadTips = new LoadTipsMParamWH();
                        SetLoadArm(loadTips, MethodAction.Instance.ArmIds[0]);
                        SetLoadTipCount(loadTips, 1);
                        SetLoadPositionX(loadTips, 595.3f);
                        SetLoadPositionY(loadTips, 106.6f);
                        SetLoadHeights(loadTips, Enumerable.Repeat(101.3f, GetLoadTipCount(loadTips)).ToArray());
                        SetLoadSelectedTips(loadTips, new int[] { 1 });
                        SetLoadOffset(loadTips, 0f);
                        SetLoadMode(loadTips, 1);
                        result = new HxResult();
                        await Task.Factory.StartNew(() => ExecuteLoadTips(loadTips, result));
                        if (result.Result != ResultType.Success || !isTipTestRunning || runId != tipTestRunId) return;

                        // The tip is loaded only once before the loop, so all ten choices work
                        // with that one load.
                        for (int i = 0; i < 10; i++)
                        {
                            result = new HxResult();
                            // ExecuteDefault receives only the result object. It runs before each
                            // choice in the loop and is gated like any other step.
                            await Task.Factory.StartNew(() => ExecuteDefault(result));
                            if (result.Result != ResultType.Success || !isTipTestRunning || runId != tipTestRunId) return;

                            //选择吸头
                            var choice = new ChoiceMParamWH();
                            SetChoiceArm(choice, MethodAction.Instance.ArmIds[0]);
                            SetChoiceTip(choice, 1);
                            SetChoicePositionX(choice, 75.5f);
                            SetChoicePositionY(choice, 35f);
                            SetChoiceZ(choice, 50f);
                            SetChoiceOffsetT(choice, 0f);
                            SetChoiceSpeed(choice, 49f);
                            SetChoiceOffsetH(choice, 0f);
                            SetChoiceOffset(choice, 0f);
                            SetChoiceName(choice, StringRes.StrRes.SelectiveSuction);
                            SetChoiceDescription(choice, "");
                            SetChoiceDoNextHead(choice, true);
                            SetChoiceMode(choice, 1);
                            result = new HxResult();
                            await Task.Factory.StartNew(() => ExecuteChoice(choice, result));
                            if (result.Result != ResultType.Success || !isTipTestRunning || runId != tipTestRunId) return;
                        }
                        break;
                    }
                // Case 4: a probe, a load of six tips together, a choice of each tip in turn, one
                // more choice with the first tip, then an unload of all six.
                case 4:
                    {
                        //超声波探测
                        var ultrasonic = new UltrasonicMParam();
                        SetUltrasonicName(ultrasonic, StringRes.StrRes.SelectiveSuction);
                        SetUltrasonicZStart(ultrasonic, 75.5f);
                        SetUltrasonicZEnd(ultrasonic, 62.65f);
                        SetUltrasonicChannel(ultrasonic, 1);
                        SetUltrasonicStep(ultrasonic, 2f);
                        SetUltrasonicSpeed(ultrasonic, 6f);
                        SetUltrasonicThreshold(ultrasonic, 17.6f);
                        SetUltrasonicMaxDepth(ultrasonic, 40f);
                        SetUltrasonicXSpeed(ultrasonic, 25f);
                        SetUltrasonicYSpeed(ultrasonic, 25f);
                        SetUltrasonicXOffsets(ultrasonic, new float[] { -15f, 0f, 15f });
                        SetUltrasonicYOffsets(ultrasonic, new float[] { -15f, 0f, 15f });
                        result = new HxResult();
                        await Task.Factory.StartNew(() => ExecuteUltrasonic(ultrasonic, result));
                        if (result.Result != ResultType.Success || !isTipTestRunning || runId != tipTestRunId) return;

                        //加载全部Tip
                        var loadTips = new LoadTipsMParamWH();
                        SetLoadArm(loadTips, MethodAction.Instance.ArmIds[0]);
                        SetLoadTipCount(loadTips, 6);
                        SetLoadPositionX(loadTips, 595.3f);
                        SetLoadPositionY(loadTips, 106.6f);
                        SetLoadHeights(loadTips, Enumerable.Repeat(101.3f, GetLoadTipCount(loadTips)).ToArray());
                        // Range(1, 6) gives {1, 2, 3, 4, 5, 6}, matching the six heights of 101.3
                        // set above.
                        SetLoadSelectedTips(loadTips, Enumerable.Range(1, GetLoadTipCount(loadTips)).ToArray());
                        SetLoadOffset(loadTips, 0f);
                        SetLoadMode(loadTips, 1);
                        result = new HxResult();
                        await Task.Factory.StartNew(() => ExecuteLoadTips(loadTips, result));
                        if (result.Result != ResultType.Success || !isTipTestRunning || runId != tipTestRunId) return;

                        //逐个选择吸头
                        var choice = new ChoiceMParamWH();
                        // The loop bound is read from the load parameters. Changing the load count
                        // changes how many choices run.
                        for (int i = 0; i < GetLoadTipCount(loadTips); i++)
                        {
                            SetChoiceArm(choice, MethodAction.Instance.ArmIds[0]);
                            // Round i picks element i of the loaded selection, so tip numbers come
                            // from the load parameters and not from the loop index.
                            SetChoiceTip(choice, GetLoadSelectedTips(loadTips)[i]);
                            SetChoicePositionX(choice, 75.5f);
                            // Y moves by 2 per tip: 30, 32, 34, 36, 38, 40 over the six rounds.
                            SetChoicePositionY(choice, 30f + i * 2f);
                            SetChoiceZ(choice, 50f);
                            SetChoiceOffsetT(choice, 0f);
                            SetChoiceSpeed(choice, 49f);
                            SetChoiceOffsetH(choice, 0f);
                            SetChoiceOffset(choice, 0f);
                            SetChoiceName(choice, StringRes.StrRes.SelectiveSuction);
                            SetChoiceDescription(choice, "");
                            SetChoiceDoNextHead(choice, true);
                            SetChoiceMode(choice, 1);
                            result = new HxResult();
                            await Task.Factory.StartNew(() => ExecuteChoice(choice, result));
                            if (result.Result != ResultType.Success || !isTipTestRunning || runId != tipTestRunId) return;
                        }

                        // A new object for the extra choice. It uses the first loaded tip at Y 30
                        // + 6 * 2 = 42, one step past the last looped position.
                        choice = new ChoiceMParamWH();
                        SetChoiceArm(choice, MethodAction.Instance.ArmIds[0]);
                        SetChoiceTip(choice, GetLoadSelectedTips(loadTips)[0]);
                        SetChoicePositionX(choice, 75.5f);
                        SetChoicePositionY(choice, 30f + GetLoadTipCount(loadTips) * 2f);
                        SetChoiceZ(choice, 50f);
                        SetChoiceOffsetT(choice, 0f);
                        SetChoiceSpeed(choice, 49f);
                        SetChoiceOffsetH(choice, 0f);
                        SetChoiceOffset(choice, 0f);
                        SetChoiceName(choice, StringRes.StrRes.SelectiveSuction);
                        SetChoiceDescription(choice, "");
                        SetChoiceDoNextHead(choice, true);
                        SetChoiceMode(choice, 1);
                        result = new HxResult();
                        await Task.Factory.StartNew(() => ExecuteChoice(choice, result));
                        if (result.Result != ResultType.Success || !isTipTestRunning || runId != tipTestRunId) return;

                        //卸载Tip
                        var unloadTips = new UnloadTipsMParamWH();
                        SetUnloadArm(unloadTips, MethodAction.Instance.ArmIds[0]);
                        // The unload count and tip numbers are read back from the load parameters,
                        // so changing the load also changes what is unloaded. Heights are 90 per
                        // tip here, not the 100 used in case 2.
                        SetUnloadTipCount(unloadTips, GetLoadTipCount(loadTips));
                        SetUnloadPositionX(unloadTips, 75.5f);
                        SetUnloadPositionY(unloadTips, 240f);
                        SetUnloadHeights(unloadTips, Enumerable.Repeat(90f, GetUnloadTipCount(unloadTips)).ToArray());
                        SetUnloadSelectedTips(unloadTips, GetLoadSelectedTips(loadTips));
                        SetUnloadOffset(unloadTips, 0f);
                        result = new HxResult();
                        await Task.Factory.StartNew(() => ExecuteUnloadTips(unloadTips, result));
                        // The last check in this case; a successful unload falls through to break
                        // and then the finally.
                        if (result.Result != ResultType.Success || !isTipTestRunning || runId != tipTestRunId) return;
                        break;
                    }
                // Case 5: the same flow as case 4, with the load selection starting at tip 3.
                case 5:
                    {
                        //超声波探测
                        var ultrasonic = new UltrasonicMParam();
                        SetUltrasonicName(ultrasonic, StringRes.StrRes.SelectiveSuction);
                        SetUltrasonicZStart(ultrasonic, 75.5f);
                        SetUltrasonicZEnd(ultrasonic, 62.65f);
                        SetUltrasonicChannel(ultrasonic, 1);
                        SetUltrasonicStep(ultrasonic, 2f);
                        SetUltrasonicSpeed(ultrasonic, 6f);
                        SetUltrasonicThreshold(ultrasonic, 17.6f);
                        SetUltrasonicMaxDepth(ultrasonic, 40f);
                        SetUltrasonicXSpeed(ultrasonic, 25f);
                        SetUltrasonicYSpeed(ultrasonic, 25f);
                        SetUltrasonicXOffsets(ultrasonic, new float[] { -15f, 0f, 15f });
                        SetUltrasonicYOffsets(ultrasonic, new float[] { -15f, 0f, 15f });
                        result = new HxResult();
                        await Task.Factory.StartNew(() => ExecuteUltrasonic(ultrasonic, result));
                        if (result.Result != ResultType.Success || !isTipTestRunning || runId != tipTestRunId) return;

                        //加载Tip
                        var loadTips = new LoadTipsMParamWH();
                        SetLoadArm(loadTips, MethodAction.Instance.ArmIds[0]);
                        SetLoadTipCount(loadTips, 6);
                        SetLoadPositionX(loadTips, 595.3f);
                        SetLoadPositionY(loadTips, 106.6f);
                        SetLoadHeights(loadTips, Enumerable.Repeat(101.3f, GetLoadTipCount(loadTips)).ToArray());
                        // Range(3, 6) gives {3, 4, 5, 6, 7, 8}: six numbers starting at 3. The
                        // choice loop then picks tips 3 to 8, and the extra choice picks tip 3 at
                        // Y 42.
                        SetLoadSelectedTips(loadTips, Enumerable.Range(3, GetLoadTipCount(loadTips)).ToArray());
                        SetLoadOffset(loadTips, 0f);
                        SetLoadMode(loadTips, 1);
                        result = new HxResult();
                        await Task.Factory.StartNew(() => ExecuteLoadTips(loadTips, result));
                        if (result.Result != ResultType.Success || !isTipTestRunning || runId != tipTestRunId) return;

                        //逐个选择吸头
                        var choice = new ChoiceMParamWH();
                        for (int i = 0; i < GetLoadTipCount(loadTips); i++)
                        {
                            SetChoiceArm(choice, MethodAction.Instance.ArmIds[0]);
                            SetChoiceTip(choice, GetLoadSelectedTips(loadTips)[i]);
                            SetChoicePositionX(choice, 75.5f);
                            SetChoicePositionY(choice, 30f + i * 2f);
                            SetChoiceZ(choice, 50f);
                            SetChoiceOffsetT(choice, 0f);
                            SetChoiceSpeed(choice, 49f);
                            SetChoiceOffsetH(choice, 0f);
                            SetChoiceOffset(choice, 0f);
                            SetChoiceName(choice, StringRes.StrRes.SelectiveSuction);
                            SetChoiceDescription(choice, "");
                            SetChoiceDoNextHead(choice, true);
                            SetChoiceMode(choice, 1);
                            result = new HxResult();
                            await Task.Factory.StartNew(() => ExecuteChoice(choice, result));
                            if (result.Result != ResultType.Success || !isTipTestRunning || runId != tipTestRunId) return;
                        }

                        // As in case 4, this final choice reads element 0 of the selection, which
                        // here is 3, not 1.
                        choice = new ChoiceMParamWH();
                        SetChoiceArm(choice, MethodAction.Instance.ArmIds[0]);
                        SetChoiceTip(choice, GetLoadSelectedTips(loadTips)[0]);
                        SetChoicePositionX(choice, 75.5f);
                        SetChoicePositionY(choice, 30f + GetLoadTipCount(loadTips) * 2f);
                        SetChoiceZ(choice, 50f);
                        SetChoiceOffsetT(choice, 0f);
                        SetChoiceSpeed(choice, 49f);
                        SetChoiceOffsetH(choice, 0f);
                        SetChoiceOffset(choice, 0f);
                        SetChoiceName(choice, StringRes.StrRes.SelectiveSuction);
                        SetChoiceDescription(choice, "");
                        SetChoiceDoNextHead(choice, true);
                        SetChoiceMode(choice, 1);
                        result = new HxResult();
                        await Task.Factory.StartNew(() => ExecuteChoice(choice, result));
                        if (result.Result != ResultType.Success || !isTipTestRunning || runId != tipTestRunId) return;

                        //卸载Tip
                        var unloadTips = new UnloadTipsMParamWH();
                        SetUnloadArm(unloadTips, MethodAction.Instance.ArmIds[0]);
                        SetUnloadTipCount(unloadTips, GetLoadTipCount(loadTips));
                        SetUnloadPositionX(unloadTips, 75.5f);
                        SetUnloadPositionY(unloadTips, 240f);
                        SetUnloadHeights(unloadTips, Enumerable.Repeat(90f, GetUnloadTipCount(unloadTips)).ToArray());
                        SetUnloadSelectedTips(unloadTips, GetLoadSelectedTips(loadTips));
                        SetUnloadOffset(unloadTips, 0f);
                        result = new HxResult();
                        await Task.Factory.StartNew(() => ExecuteUnloadTips(unloadTips, result));
                        if (result.Result != ResultType.Success || !isTipTestRunning || runId != tipTestRunId) return;
                        break;
                    }
                // Case 10: load one tip from a second position, run a choice with a delay, then
                // unload the tip back to the load position.
                case 10:
                    {
                        // Both are 0, so the formulas below give X 600.7 and Y 419.5. The unload
                        // uses the same formulas, so it lands where the load took place.
                        int column = 0;
                        int row = 0;

                        //加载Tip
                        var loadTips = new LoadTipsMParamWH();
                        SetLoadArm(loadTips, MethodAction.Instance.ArmIds[0]);
                        SetLoadTipCount(loadTips, 1);
                        SetLoadPositionX(loadTips, 600.7f - row * 9f);
                        SetLoadPositionY(loadTips, 419.5f + column * 9f);
                        // The height here is 99.3 instead of the 101.3 used in the other cases.
                        SetLoadHeights(loadTips, Enumerable.Repeat(99.3f, GetLoadTipCount(loadTips)).ToArray());
                        SetLoadSelectedTips(loadTips, new int[] { 1 });
                        SetLoadOffset(loadTips, 0f);
                        SetLoadMode(loadTips, 1);
                        result = new HxResult();
                        await Task.Factory.StartNew(() => ExecuteLoadTips(loadTips, result));
                        if (result.Result != ResultType.Success || !isTipTestRunning || runId != tipTestRunId) return;

                        //选择吸头
                        var choice = new ChoiceMParamWH();
                        SetChoiceArm(choice, MethodAction.Instance.ArmIds[0]);
                        SetChoiceTip(choice, 1);
                        SetChoicePositionX(choice, 451.8f);
                        SetChoicePositionY(choice, 420.3f);
                        SetChoiceZ(choice, 52.2f);
                        SetChoiceOffsetT(choice, 0f);
                        // This choice sets only arm, tip, position, Z, offset T and a delay of
                        // 5000. Its other fields keep whatever a new ChoiceMParamWH holds, unlike
                        // the choices in the other cases.
                        SetChoiceDelay(choice, 5000);
                        result = new HxResult();
                        await Task.Factory.StartNew(() => ExecuteChoice(choice, result));
                        if (result.Result != ResultType.Success || !isTipTestRunning || runId != tipTestRunId) return;

                        //卸载Tip
                        var unloadTips = new UnloadTipsMParamWH();
                        SetUnloadArm(unloadTips, MethodAction.Instance.ArmIds[0]);
                        SetUnloadTipCount(unloadTips, 1);
                        // The same formula as the load, so the tip goes back to X 600.7, Y 419.5,
                        // with an unload height of 80.
                        SetUnloadPositionX(unloadTips, 600.7f - row * 9f);
                        SetUnloadPositionY(unloadTips, 419.5f + column * 9f);
                        SetUnloadHeights(unloadTips, Enumerable.Repeat(80f, GetUnloadTipCount(unloadTips)).ToArray());
                        SetUnloadSelectedTips(unloadTips, new int[] { 1 });
                        SetUnloadOffset(unloadTips, 0f);
                        result = new HxResult();
                        // No check follows this last step and its result is not read. The finally
                        // clears the flag whatever the outcome.
                        await Task.Factory.StartNew(() => ExecuteUnloadTips(unloadTips, result));
                        break;
                    }
            }
            }
            finally
            {
                // Reached when a case runs to its end, stops on a failed step or a cancel, or when
                // the index matches no case, so the next call starts a new test. A newer run keeps
                // its flag.
                if (runId == tipTestRunId)
                    isTipTestRunning = false;
            }
        }
    }
}
