/*
 * Runs one of several fixed sequences of instrument steps picked by the TipTestType selector, and
 * lets the same button stop a sequence already running. Each step fills a parameter object with
 * hard-coded coordinates and settings, hands it with a fresh HxResult to MethodAction.Instance.Run
 * on a task from Task.Factory.StartNew, and awaits it. After every step the handler checks that
 * the result is Success, that isRunning is still set and that no newer run has started, and leaves
 * at the first check that fails. The shared state is the isRunning flag, which a second click
 * clears, and m_tipTestRunId, which numbers runs so an older one can tell it has been replaced. A
 * stop takes effect only between steps, because a step already handed to Run is awaited until its
 * task completes.
 */
using DriverLib.Engine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PropertyChanged;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationSH.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationSH : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Incremented once per started run and never reset; each run keeps its own copy in runId
        /// and only ever tests it for equality. Example: run 1 starts, a click stops it, and a
        /// third click starts run 2 while run 1's step is still awaited. When that step returns,
        /// isRunning is true again, but 1 is not 2, so run 1 returns at that check.
        /// </summary>
        private int m_tipTestRunId;

        //按所选测试类型执行测试，运行中再次点击则停止
        private async void Btn_TipTest_Click(object sender, RoutedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected. This test comes before the running
            // test, so with no selection a click shows the text for ID 15064 through ElrevanTxtN
            // and returns, even while a run is going, instead of stopping it.
            if (TipTestType.SelectedIndex == -1)
            {
                ElrevanTxtN(WordAssignment.TxtNFromID(15064));
                return;
            }
            // The index is read once here, so changing the selector during a run does not change
            // the sequence already started.
            int wtype = TipTestType.SelectedIndex;
            HxResult result = new HxResult();
            // A click during a run only clears the flag. The running handler sees this at its next
            // check, after its current step returns, and exits there; the step in progress is not
            // interrupted.
            if (isRunning)
            {
                isRunning = false;
                return;
            }
            // Set on the UI thread before the first await. Each await resumes on the WPF
            // dispatcher context it captured, so in this handler isRunning and m_tipTestRunId are
            // read and written only from that thread.
            isRunning = true;
            // Numbers this run: a run stopped and started again while its step runs ends at its
            // next check instead of going on beside the new one.
            int runId = ++m_tipTestRunId;
            // Only indexes 0 to 5 and 10 have cases here.
            switch (wtype)
            {
                case 0:
                    {
                        // Single step: one tip on channel 1 at X 595.3, Y 106.6. Heights holds
                        // Count copies of 101.3, which here is one element.
                        LoadTipsMParamWH loadTips = new LoadTipsMParamWH();
                        // Every step in this handler uses ArmIds[0], the first arm listed by
                        // MethodAction.Instance.
                        loadTips.ArmId = MethodAction.Instance.ArmIds[0];
                        loadTips.Count = 1;
                        loadTips.X = 595.3f;
                        loadTips.Y = 106.6f;
                        loadTips.Heights = Enumerable.Repeat(101.3f, loadTips.Count).ToArray();
                        loadTips.Channels = new int[] { 1 };
                        loadTips.ZOffset = 0f;
                        loadTips.Mode = 1;
                        // A new HxResult for each step means the check after the await reads the
                        // object this step's Run received, never one reused from an earlier step.
                        result = new HxResult();
                        // StartNew runs the call on a thread-pool task so the UI thread is not
                        // blocked. The lambda captures the variable result, which is not
                        // reassigned until after this await, so Run and the check below see the
                        // same object.
                        await Task.Factory.StartNew(() => MethodAction.Instance.Run(loadTips, result));
                        // This three-part test follows every step. A failed result, a cleared flag
                        // or a newer run id ends the handler here. These returns skip the closing
                        // block at the end, so after a failed step isRunning stays set and the
                        // next click only clears it.
                        if (result.Result != ResultType.Success || !isRunning || runId != m_tipTestRunId) return;
                        break;
                    }
                case 1:
                    {
                        // Cases 1 to 5 all begin with this same Ultrasonic step at X 75.5, Y 62.65
                        // on channel 1.
                        UltrasonicMParam ultrasonic = new UltrasonicMParam();
                        ultrasonic.Name = WordAssignment.TxtNFromID(15086);
                        ultrasonic.X = 75.5f;
                        ultrasonic.Y = 62.65f;
                        ultrasonic.Channel = 1;
                        ultrasonic.Step = 2f;
                        ultrasonic.Times = 6f;
                        ultrasonic.Z = 17.6f;
                        ultrasonic.SafeZ = 40f;
                        ultrasonic.Width = 25f;
                        ultrasonic.Length = 25f;
                        // OffsetsX and OffsetsY each hold the three values -15, 0 and 15.
                        ultrasonic.OffsetsX = new float[] { -15f, 0f, 15f };
                        ultrasonic.OffsetsY = new float[] { -15f, 0f, 15f };
                        result = new HxResult();
                        await Task.Factory.StartNew(() => MethodAction.Instance.Run(ultrasonic, result));
                        if (result.Result != ResultType.Success || !isRunning || runId != m_tipTestRunId) return;

                        // Case 1 runs three steps in order: the Ultrasonic above, this one-tip
                        // load on channel 1, then a single Choice on channel 1.
                        LoadTipsMParamWH loadTips = new LoadTipsMParamWH();
                        loadTips.ArmId = MethodAction.Instance.ArmIds[0];
                        loadTips.Count = 1;
                        loadTips.X = 595.3f;
                        loadTips.Y = 106.6f;
                        loadTips.Heights = Enumerable.Repeat(101.3f, loadTips.Count).ToArray();
                        loadTips.Channels = new int[] { 1 };
                        loadTips.ZOffset = 0f;
                        loadTips.Mode = 1;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => MethodAction.Instance.Run(loadTips, result));
                        if (result.Result != ResultType.Success || !isRunning || runId != m_tipTestRunId) return;

                        // The Choice position is X 75.5, Y 30, Z 50 with volume 49; cases 2, 4 and
                        // 5 reuse these settings, and case 3 changes only Y to 35.
                        ChoiceMParamWH choice = new ChoiceMParamWH();
                        choice.ArmId = MethodAction.Instance.ArmIds[0];
                        choice.Channel = 1;
                        choice.X = 75.5f;
                        choice.Y = 30f;
                        choice.Z = 50f;
                        choice.ZOffset = 0f;
                        choice.Volume = 49f;
                        choice.AirGap = 0f;
                        choice.Delay = 0f;
                        choice.Name = WordAssignment.TxtNFromID(15086);
                        choice.Message = WordAssignment.TxtNFromID(15096);
                        choice.Confirm = true;
                        choice.Mode = 1;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => MethodAction.Instance.Run(choice, result));
                        if (result.Result != ResultType.Success || !isRunning || runId != m_tipTestRunId) return;
                        break;
                    }
                case 2:
                    {
                        UltrasonicMParam ultrasonic = new UltrasonicMParam();
                        ultrasonic.Name = WordAssignment.TxtNFromID(15086);
                        ultrasonic.X = 75.5f;
                        ultrasonic.Y = 62.65f;
                        ultrasonic.Channel = 1;
                        ultrasonic.Step = 2f;
                        ultrasonic.Times = 6f;
                        ultrasonic.Z = 17.6f;
                        ultrasonic.SafeZ = 40f;
                        ultrasonic.Width = 25f;
                        ultrasonic.Length = 25f;
                        ultrasonic.OffsetsX = new float[] { -15f, 0f, 15f };
                        ultrasonic.OffsetsY = new float[] { -15f, 0f, 15f };
                        result = new HxResult();
                        await Task.Factory.StartNew(() => MethodAction.Instance.Run(ultrasonic, result));
                        if (result.Result != ResultType.Success || !isRunning || runId != m_tipTestRunId) return;

                        // Ten rounds of load, Choice and unload on channel 1. The load X drops by
                        // 9 each round: i = 0 gives 595.3, i = 3 gives 568.3, i = 9 gives 514.3,
                        // while Y stays 106.6. A failure in any round ends the whole sequence, not
                        // only that round.
                        for (int i = 0; i < 10; i++)
                        {
                            LoadTipsMParamWH loadTips = new LoadTipsMParamWH();
                            loadTips.ArmId = MethodAction.Instance.ArmIds[0];
                            loadTips.Count = 1;
                            loadTips.X = 595.3f - i * 9f;
                            loadTips.Y = 106.6f;
                            loadTips.Heights = Enumerable.Repeat(101.3f, loadTips.Count).ToArray();
                            loadTips.Channels = new int[] { 1 };
                            loadTips.ZOffset = 0f;
                            loadTips.Mode = 1;
                            result = new HxResult();
                            await Task.Factory.StartNew(() => MethodAction.Instance.Run(loadTips, result));
                            if (result.Result != ResultType.Success || !isRunning || runId != m_tipTestRunId) return;

                            ChoiceMParamWH choice = new ChoiceMParamWH();
                            choice.ArmId = MethodAction.Instance.ArmIds[0];
                            choice.Channel = 1;
                            choice.X = 75.5f;
                            choice.Y = 30f;
                            choice.Z = 50f;
                            choice.ZOffset = 0f;
                            choice.Volume = 49f;
                            choice.AirGap = 0f;
                            choice.Delay = 0f;
                            choice.Name = WordAssignment.TxtNFromID(15086);
                            choice.Message = WordAssignment.TxtNFromID(15096);
                            choice.Confirm = true;
                            choice.Mode = 1;
                            result = new HxResult();
                            await Task.Factory.StartNew(() => MethodAction.Instance.Run(choice, result));
                            if (result.Result != ResultType.Success || !isRunning || runId != m_tipTestRunId) return;

                            // Every round unloads at the same X 75.5, Y 240, whatever X the tip
                            // was loaded from.
                            UnloadTipsMParamWH unloadTips = new UnloadTipsMParamWH();
                            unloadTips.ArmId = MethodAction.Instance.ArmIds[0];
                            unloadTips.Count = 1;
                            unloadTips.X = 75.5f;
                            unloadTips.Y = 240f;
                            // Unload height is 100, against the 101.3 used for the load.
                            unloadTips.Heights = Enumerable.Repeat(100f, unloadTips.Count).ToArray();
                            // Range(1, Count) with Count 1 gives {1}, the same channel the load
                            // used.
                            unloadTips.Channels = Enumerable.Range(1, unloadTips.Count).ToArray();
                            unloadTips.ZOffset = 0f;
                            result = new HxResult();
                            await Task.Factory.StartNew(() => MethodAction.Instance.Run(unloadTips, result));
                            if (result.Result != ResultType.Success || !isRunning || runId != m_tipTestRunId) return;
                        }
                        break;
                    }
                case 3:
                    {
                        UltrasonicMParam ultrasonic = new UltrasonicMParam();
                        ultrasonic.Name = WordAssignment.TxtNFromID(15086);
                        ultrasonic.X = 75.5f;
                        ultrasonic.Y = 62.65f;
                        ultrasonic.Channel = 1;
                        ultrasonic.Step = 2f;
                        ultrasonic.Times = 6f;
                        ultrasonic.Z = 17.6f;
                        ultrasonic.SafeZ = 40f;
                        ultrasonic.Width = 25f;
                        ultrasonic.Length = 25f;
                        ultrasonic.OffsetsX = new float[] { -15f, 0f, 15f };
                        ultrasonic.OffsetsY = new float[] { -15f, 0f, 15f };
                        result = new HxResult();
                        await Task.Factory.StartNew(() => MethodAction.Instance.Run(ultrasonic, result));
                        if (result.Result != ResultType.Success || !isRunning || runId != m_tipTestRunId) return;

                        // Case 3 loads one tip here, once, and no unload step follows in this
                        // case.
                        LoadTipsMParamWH loadTips = new LoadTipsMParamWH();
                        loadTips.ArmId = MethodAction.Instance.ArmIds[0];
                        loadTips.Count = 1;
                        loadTips.X = 595.3f;
                        loadTips.Y = 106.6f;
                        loadTips.Heights = Enumerable.Repeat(101.3f, loadTips.Count).ToArray();
                        loadTips.Channels = new int[] { 1 };
                        loadTips.ZOffset = 0f;
                        loadTips.Mode = 1;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => MethodAction.Instance.Run(loadTips, result));
                        if (result.Result != ResultType.Success || !isRunning || runId != m_tipTestRunId) return;

                        // Each of the ten rounds first runs the Run overload that takes only a
                        // result, then a Choice at Y 35.
                        for (int i = 0; i < 10; i++)
                        {
                            result = new HxResult();
                            // The only call in this handler that passes no parameter object; its
                            // result is checked like every other step.
                            await Task.Factory.StartNew(() => MethodAction.Instance.Run(result));
                            if (result.Result != ResultType.Success || !isRunning || runId != m_tipTestRunId) return;

                            ChoiceMParamWH choice = new ChoiceMParamWH();
                            choice.ArmId = MethodAction.Instance.ArmIds[0];
                            choice.Channel = 1;
                            choice.X = 75.5f;
                            choice.Y = 35f;
                            choice.Z = 50f;
                            choice.ZOffset = 0f;
                            choice.Volume = 49f;
                            choice.AirGap = 0f;
                            choice.Delay = 0f;
                            choice.Name = WordAssignment.TxtNFromID(15086);
                            choice.Message = WordAssignment.TxtNFromID(15096);
                            choice.Confirm = true;
                            choice.Mode = 1;
                            result = new HxResult();
                            await Task.Factory.StartNew(() => MethodAction.Instance.Run(choice, result));
                            if (result.Result != ResultType.Success || !isRunning || runId != m_tipTestRunId) return;
                        }
                        break;
                    }
                case 4:
                    {
                        UltrasonicMParam ultrasonic = new UltrasonicMParam();
                        ultrasonic.Name = WordAssignment.TxtNFromID(15086);
                        ultrasonic.X = 75.5f;
                        ultrasonic.Y = 62.65f;
                        ultrasonic.Channel = 1;
                        ultrasonic.Step = 2f;
                        ultrasonic.Times = 6f;
                        ultrasonic.Z = 17.6f;
                        ultrasonic.SafeZ = 40f;
                        ultrasonic.Width = 25f;
                        ultrasonic.Length = 25f;
                        ultrasonic.OffsetsX = new float[] { -15f, 0f, 15f };
                        ultrasonic.OffsetsY = new float[] { -15f, 0f, 15f };
                        result = new HxResult();
                        await Task.Factory.StartNew(() => MethodAction.Instance.Run(ultrasonic, result));
                        if (result.Result != ResultType.Success || !isRunning || runId != m_tipTestRunId) return;

                        LoadTipsMParamWH loadTips = new LoadTipsMParamWH();
                        loadTips.ArmId = MethodAction.Instance.ArmIds[0];
                        // Six tips at once; Heights gets six copies of 101.3, so its length
                        // follows Count.
                        loadTips.Count = 6;
                        loadTips.X = 595.3f;
                        loadTips.Y = 106.6f;
                        loadTips.Heights = Enumerable.Repeat(101.3f, loadTips.Count).ToArray();
                        // Range(1, 6) gives {1, 2, 3, 4, 5, 6}, one channel per tip.
                        loadTips.Channels = Enumerable.Range(1, loadTips.Count).ToArray();
                        loadTips.ZOffset = 0f;
                        loadTips.Mode = 1;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => MethodAction.Instance.Run(loadTips, result));
                        if (result.Result != ResultType.Success || !isRunning || runId != m_tipTestRunId) return;

                        // One object is reused for all six passes. This works because each pass
                        // awaits its Run before the next pass overwrites the fields the lambda
                        // reads.
                        ChoiceMParamWH choice = new ChoiceMParamWH();
                        for (int i = 0; i < loadTips.Count; i++)
                        {
                            choice.ArmId = MethodAction.Instance.ArmIds[0];
                            choice.Channel = loadTips.Channels[i];
                            choice.X = 75.5f;
                            // Y rises by 2 for each channel: i = 0 gives 30, i = 5 gives 40.
                            choice.Y = 30f + i * 2f;
                            choice.Z = 50f;
                            choice.ZOffset = 0f;
                            choice.Volume = 49f;
                            choice.AirGap = 0f;
                            choice.Delay = 0f;
                            choice.Name = WordAssignment.TxtNFromID(15086);
                            choice.Message = WordAssignment.TxtNFromID(15096);
                            choice.Confirm = true;
                            choice.Mode = 1;
                            result = new HxResult();
                            await Task.Factory.StartNew(() => MethodAction.Instance.Run(choice, result));
                            if (result.Result != ResultType.Success || !isRunning || runId != m_tipTestRunId) return;
                        }

                        // A new object for one more Choice on the first loaded channel, 1, at Y =
                        // 30 + 6 * 2 = 42, the next step after the loop's last Y of 40.
                        choice = new ChoiceMParamWH();
                        choice.ArmId = MethodAction.Instance.ArmIds[0];
                        choice.Channel = loadTips.Channels[0];
                        choice.X = 75.5f;
                        choice.Y = 30f + loadTips.Count * 2f;
                        choice.Z = 50f;
                        choice.ZOffset = 0f;
                        choice.Volume = 49f;
                        choice.AirGap = 0f;
                        choice.Delay = 0f;
                        choice.Name = WordAssignment.TxtNFromID(15086);
                        choice.Message = WordAssignment.TxtNFromID(15096);
                        choice.Confirm = true;
                        choice.Mode = 1;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => MethodAction.Instance.Run(choice, result));
                        if (result.Result != ResultType.Success || !isRunning || runId != m_tipTestRunId) return;

                        UnloadTipsMParamWH unloadTips = new UnloadTipsMParamWH();
                        unloadTips.ArmId = MethodAction.Instance.ArmIds[0];
                        unloadTips.Count = loadTips.Count;
                        unloadTips.X = 75.5f;
                        unloadTips.Y = 240f;
                        // Each of the six unload heights is 90.
                        unloadTips.Heights = Enumerable.Repeat(90f, unloadTips.Count).ToArray();
                        // Assigns the load step's array itself, not a copy, so the unload names
                        // exactly the channels that were loaded.
                        unloadTips.Channels = loadTips.Channels;
                        unloadTips.ZOffset = 0f;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => MethodAction.Instance.Run(unloadTips, result));
                        if (result.Result != ResultType.Success || !isRunning || runId != m_tipTestRunId) return;
                        break;
                    }
                case 5:
                    {
                        UltrasonicMParam ultrasonic = new UltrasonicMParam();
                        ultrasonic.Name = WordAssignment.TxtNFromID(15086);
                        ultrasonic.X = 75.5f;
                        ultrasonic.Y = 62.65f;
                        ultrasonic.Channel = 1;
                        ultrasonic.Step = 2f;
                        ultrasonic.Times = 6f;
                        ultrasonic.Z = 17.6f;
                        ultrasonic.SafeZ = 40f;
                        ultrasonic.Width = 25f;
                        ultrasonic.Length = 25f;
                        ultrasonic.OffsetsX = new float[] { -15f, 0f, 15f };
                        ultrasonic.OffsetsY = new float[] { -15f, 0f, 15f };
                        result = new HxResult();
                        await Task.Factory.StartNew(() => MethodAction.Instance.Run(ultrasonic, result));
                        if (result.Result != ResultType.Success || !isRunning || runId != m_tipTestRunId) return;

                        LoadTipsMParamWH loadTips = new LoadTipsMParamWH();
                        loadTips.ArmId = MethodAction.Instance.ArmIds[0];
                        // Same as case 4 except for the channels chosen below.
                        loadTips.Count = 6;
                        loadTips.X = 595.3f;
                        loadTips.Y = 106.6f;
                        loadTips.Heights = Enumerable.Repeat(101.3f, loadTips.Count).ToArray();
                        // Range(3, 6) gives {3, 4, 5, 6, 7, 8}, so the loop's Choices use channels
                        // 3 to 8 and the extra Choice uses channel 3.
                        loadTips.Channels = Enumerable.Range(3, loadTips.Count).ToArray();
                        loadTips.ZOffset = 0f;
                        loadTips.Mode = 1;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => MethodAction.Instance.Run(loadTips, result));
                        if (result.Result != ResultType.Success || !isRunning || runId != m_tipTestRunId) return;

                        ChoiceMParamWH choice = new ChoiceMParamWH();
                        for (int i = 0; i < loadTips.Count; i++)
                        {
                            choice.ArmId = MethodAction.Instance.ArmIds[0];
                            choice.Channel = loadTips.Channels[i];
                            choice.X = 75.5f;
                            // Same Y values as case 4: 30, 32, 34, 36, 38, 40 for the six
                            // channels.
                            choice.Y = 30f + i * 2f;
                            choice.Z = 50f;
                            choice.ZOffset = 0f;
                            choice.Volume = 49f;
                            choice.AirGap = 0f;
                            choice.Delay = 0f;
                            choice.Name = WordAssignment.TxtNFromID(15086);
                            choice.Message = WordAssignment.TxtNFromID(15096);
                            choice.Confirm = true;
                            choice.Mode = 1;
                            result = new HxResult();
                            await Task.Factory.StartNew(() => MethodAction.Instance.Run(choice, result));
                            if (result.Result != ResultType.Success || !isRunning || runId != m_tipTestRunId) return;
                        }

                        choice = new ChoiceMParamWH();
                        choice.ArmId = MethodAction.Instance.ArmIds[0];
                        choice.Channel = loadTips.Channels[0];
                        choice.X = 75.5f;
                        // Y works out to 30 + 6 * 2 = 42, as in case 4.
                        choice.Y = 30f + loadTips.Count * 2f;
                        choice.Z = 50f;
                        choice.ZOffset = 0f;
                        choice.Volume = 49f;
                        choice.AirGap = 0f;
                        choice.Delay = 0f;
                        choice.Name = WordAssignment.TxtNFromID(15086);
                        choice.Message = WordAssignment.TxtNFromID(15096);
                        choice.Confirm = true;
                        choice.Mode = 1;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => MethodAction.Instance.Run(choice, result));
                        if (result.Result != ResultType.Success || !isRunning || runId != m_tipTestRunId) return;

                        UnloadTipsMParamWH unloadTips = new UnloadTipsMParamWH();
                        unloadTips.ArmId = MethodAction.Instance.ArmIds[0];
                        unloadTips.Count = loadTips.Count;
                        unloadTips.X = 75.5f;
                        unloadTips.Y = 240f;
                        unloadTips.Heights = Enumerable.Repeat(90f, unloadTips.Count).ToArray();
                        // The unload takes the {3, 4, 5, 6, 7, 8} array from the load step, so
                        // both steps name the same channels.
                        unloadTips.Channels = loadTips.Channels;
                        unloadTips.ZOffset = 0f;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => MethodAction.Instance.Run(unloadTips, result));
                        if (result.Result != ResultType.Success || !isRunning || runId != m_tipTestRunId) return;
                        break;
                    }
                case 10:
                    {
                        // row and column are both 0, so the load and unload positions below work
                        // out to X = 600.7 and Y = 419.5.
                        int column = 0;
                        int row = 0;
                        LoadTipsMParamWH loadTips = new LoadTipsMParamWH();
                        loadTips.ArmId = MethodAction.Instance.ArmIds[0];
                        loadTips.Count = 1;
                        loadTips.X = 600.7f - row * 9f;
                        loadTips.Y = 419.5f + column * 9f;
                        // Load height here is 99.3, unlike the 101.3 used in cases 0 to 5.
                        loadTips.Heights = Enumerable.Repeat(99.3f, loadTips.Count).ToArray();
                        loadTips.Channels = new int[] { 1 };
                        loadTips.ZOffset = 0f;
                        loadTips.Mode = 1;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => MethodAction.Instance.Run(loadTips, result));
                        if (result.Result != ResultType.Success || !isRunning || runId != m_tipTestRunId) return;

                        // Only arm, channel, position and a Timeout of 5000 are set. Volume,
                        // Confirm, Mode and the other fields keep the values ChoiceMParamWH starts
                        // with, unlike the Choices in cases 1 to 5.
                        ChoiceMParamWH choice = new ChoiceMParamWH();
                        choice.ArmId = MethodAction.Instance.ArmIds[0];
                        choice.Channel = 1;
                        choice.X = 451.8f;
                        choice.Y = 420.3f;
                        choice.Z = 52.2f;
                        choice.ZOffset = 0f;
                        choice.Timeout = 5000;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => MethodAction.Instance.Run(choice, result));
                        if (result.Result != ResultType.Success || !isRunning || runId != m_tipTestRunId) return;

                        // Uses the same X and Y formulas as the load step, so both steps address
                        // one position; only the height differs, 80 against 99.3.
                        UnloadTipsMParamWH unloadTips = new UnloadTipsMParamWH();
                        unloadTips.ArmId = MethodAction.Instance.ArmIds[0];
                        unloadTips.Count = 1;
                        unloadTips.X = 600.7f - row * 9f;
                        unloadTips.Y = 419.5f + column * 9f;
                        unloadTips.Heights = Enumerable.Repeat(80f, unloadTips.Count).ToArray();
                        unloadTips.Channels = new int[] { 1 };
                        unloadTips.ZOffset = 0f;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => MethodAction.Instance.Run(unloadTips, result));
                        // After this step the switch ends, and the closing block clears the flag
                        // if this run is still the current one.
                        break;
                    }
            }
            // This is reached only when the selected case finishes all of its steps, or when the
            // index matches no case. A newer run keeps its flag.
            if (runId == m_tipTestRunId)
                isRunning = false;
        }
    }
}
