/*
 * Runs one of several fixed tip test programs on the first arm when the tip calibration button is
 * clicked, and picks the program from the selected index of the TipTestType list. Each program is
 * a fixed series of driver calls on MethodAction.Instance: ultrasonic, tip load, choice, tip
 * unload and reset, all built from constant parameters. Each call runs on a pool thread and is
 * awaited, so the UI stays live while the hardware works. After every call the handler stops if
 * the result is not Success, or if a second click has cleared the running flag, or if a newer run
 * has taken the run number. The running flag and the run counter are the only state that
 * overlapping clicks share.
 */
#pragma warning disable IDE1006

namespace DriverTest.UIView
{
    using DriverLib.Engine;
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    public partial class DeviceCalibrationX5 : UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Counts the runs the handler below has started. Each start takes the next value as its
        /// own number, and only the run whose number is still current may clear the running flag in
        /// the finally block. It starts at 0, so the first run is number 1.
        /// </summary>
        private int tipTestRunId;

        /// <summary>
        /// Works as a start/stop toggle: a click during a run only clears the flag, and the active
        /// run sees this at its next check. It is async void because it is an event handler. Under
        /// WPF's synchronization context the code after each await resumes on the UI thread, so
        /// this method reads and writes the flag and counter from that one thread.
        /// </summary>
        private async void BtnTryAnodeCalibNvm_Click(object sender, RoutedEventArgs e)
        {
            // This is checked before the running flag, so a click with nothing selected shows the
            // message and returns without stopping a run in progress.
            if (this.TipTestType.SelectedIndex == -1)
            {
                MessageBox_HX.ShowDialog(CultureResources.GetValue("Please_select_tip_for_calibration"));
                return;
            }

            // The index is read once here, so changing the selection during a run does not switch
            // programs. Indexes 0 to 5 and 10 have programs. Any other index falls to default and
            // does nothing except release the flag.
            int tipIndex = this.TipTestType.SelectedIndex;
            // This gives the variable a definite value; each step replaces it before its call.
            HxResult result = new HxResult();

            // A click on a running test clears the flag to ask the run to stop. Returning here
            // skips the try/finally, so this click neither takes a run number nor runs the
            // cleanup.
            if (this.isTipTestRunning)
            {
                this.isTipTestRunning = false;
                return;
            }
            // The flag is set before the run number is taken, so this run's cancel checks read
            // true until a stop click clears the flag.
            this.isTipTestRunning = true;
            // Numbers this run: a run stopped and started again while its step runs ends at its
            // next check instead of going on beside the new one.
            int runId = ++this.tipTestRunId;

            // The finally below runs on every exit from the switch. That includes the early
            // returns after a failed or cancelled step, and an exception that an await rethrows
            // from a driver call.
            try
            {
            // Every case follows the same pattern: fill a parameter object, reset result, await
            // the call on a pool thread, then run the failure check and the cancel check.
            switch (tipIndex)
            {
                // Program 0 loads tip 1 once at a single fixed position and then finishes.
                case 0:
                    {
                        LoadTipsMParamWH loadTipsParam = new LoadTipsMParamWH();
                        // Every step in every program uses ArmIds[0], so only that arm is ever
                        // driven here.
                        loadTipsParam.ArmId = MethodAction.Instance.ArmIds[0];
                        loadTipsParam.TipCount = 1;
                        loadTipsParam.PosX = 595.3f;
                        loadTipsParam.PosY = 106.6f;
                        // Gives one Z value per tip. With TipCount 1, Enumerable.Repeat yields
                        // {101.3}, and because the length is taken from TipCount the two stay in
                        // step.
                        loadTipsParam.PosZ = Enumerable.Repeat(101.3f, loadTipsParam.TipCount).ToArray();
                        loadTipsParam.TipIds = new int[] { 1 };
                        loadTipsParam.Speed = 0f;
                        loadTipsParam.Mode = 1;
                        result = new HxResult();
                        // LoadTips blocks until the driver returns, so it runs on a pool thread.
                        // The lambda stores its result in the captured variable, and the await
                        // makes sure that store has happened before the next line reads it.
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.LoadTips(loadTipsParam); });
                        // A failed step ends the program at once, with no message, and no later
                        // step is attempted.
                        if (result.Result != ResultType.Success) return;
                        // This is the cancel check. The flag is false after a stop click, and
                        // runId differs once a newer run has started; in either case this run ends
                        // here.
                        if (!this.isTipTestRunning || runId != this.tipTestRunId) return;
                    }
                    break;

                // Program 1 runs an ultrasonic pass, loads tip 1, then does one pierce Choice with
                // that tip.
                case 1:
                    {
                        // The ultrasonic pass comes first in programs 1 to 5, with the same
                        // parameters each time, before any tip is loaded.
                        UltrasonicMParam ultrasonicParam = new UltrasonicMParam();
                        ultrasonicParam.LiquidName = "";
                        ultrasonicParam.PosX = 75.5f;
                        ultrasonicParam.PosY = 62.65f;
                        ultrasonicParam.Channel = 1;
                        ultrasonicParam.Duration = 2f;
                        ultrasonicParam.Power = 6f;
                        ultrasonicParam.Frequency = 17.6f;
                        ultrasonicParam.Depth = 40f;
                        ultrasonicParam.Amplitude = 25f;
                        ultrasonicParam.Temperature = 25f;
                        // Three X offsets and three Y offsets, -15, 0 and +15, are passed to
                        // Ultrasonic as given around PosX and PosY.
                        ultrasonicParam.OffsetsX = new float[] { -15f, 0f, 15f };
                        ultrasonicParam.OffsetsY = new float[] { -15f, 0f, 15f };
                        // Resetting result before each call means the value checked after the
                        // await is always the one this step's lambda stored.
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.Ultrasonic(ultrasonicParam); });
                        if (result.Result != ResultType.Success) return;
                        if (!this.isTipTestRunning || runId != this.tipTestRunId) return;

                        // Same load as program 0: tip 1 at X 595.3, Y 106.6 and Z 101.3.
                        LoadTipsMParamWH loadTipsParam = new LoadTipsMParamWH();
                        loadTipsParam.ArmId = MethodAction.Instance.ArmIds[0];
                        loadTipsParam.TipCount = 1;
                        loadTipsParam.PosX = 595.3f;
                        loadTipsParam.PosY = 106.6f;
                        loadTipsParam.PosZ = Enumerable.Repeat(101.3f, loadTipsParam.TipCount).ToArray();
                        loadTipsParam.TipIds = new int[] { 1 };
                        loadTipsParam.Speed = 0f;
                        loadTipsParam.Mode = 1;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.LoadTips(loadTipsParam); });
                        if (result.Result != ResultType.Success) return;
                        if (!this.isTipTestRunning || runId != this.tipTestRunId) return;

                        // Choice uses the tip just loaded and targets X 75.5, the same X as the
                        // ultrasonic pass, at Y 30.
                        ChoiceMParamWH choiceParam = new ChoiceMParamWH();
                        choiceParam.ArmId = MethodAction.Instance.ArmIds[0];
                        choiceParam.TipId = 1;
                        choiceParam.PosX = 75.5f;
                        choiceParam.PosY = 30f;
                        choiceParam.PosZ = 50f;
                        choiceParam.Speed = 0f;
                        choiceParam.Depth = 49f;
                        choiceParam.OffsetX = 0f;
                        choiceParam.OffsetY = 0f;
                        choiceParam.LiquidName = "";
                        choiceParam.ContainerName = "";
                        choiceParam.IsPierce = true;
                        choiceParam.Times = 1;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.Choice(choiceParam); });
                        if (result.Result != ResultType.Success) return;
                        if (!this.isTipTestRunning || runId != this.tipTestRunId) return;
                    }
                    break;

                // Program 2 runs one ultrasonic pass, then ten cycles of load, choice and unload,
                // and each cycle takes its tip from a new X position.
                case 2:
                    {
                        UltrasonicMParam ultrasonicParam = new UltrasonicMParam();
                        ultrasonicParam.LiquidName = "";
                        ultrasonicParam.PosX = 75.5f;
                        ultrasonicParam.PosY = 62.65f;
                        ultrasonicParam.Channel = 1;
                        ultrasonicParam.Duration = 2f;
                        ultrasonicParam.Power = 6f;
                        ultrasonicParam.Frequency = 17.6f;
                        ultrasonicParam.Depth = 40f;
                        ultrasonicParam.Amplitude = 25f;
                        ultrasonicParam.Temperature = 25f;
                        ultrasonicParam.OffsetsX = new float[] { -15f, 0f, 15f };
                        ultrasonicParam.OffsetsY = new float[] { -15f, 0f, 15f };
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.Ultrasonic(ultrasonicParam); });
                        if (result.Result != ResultType.Success) return;
                        if (!this.isTipTestRunning || runId != this.tipTestRunId) return;

                        // Ten cycles, with i from 0 to 9. A failed or cancelled step in any cycle
                        // ends the whole program, not just that cycle.
                        for (int i = 0; i < 10; i++)
                        {
                            // A new object is built each cycle, so this cycle's lambda sees only
                            // this cycle's values.
                            LoadTipsMParamWH loadTipsParam = new LoadTipsMParamWH();
                            loadTipsParam.ArmId = MethodAction.Instance.ArmIds[0];
                            loadTipsParam.TipCount = 1;
                            // X steps down by 9 per cycle: i = 0 gives 595.3, i = 1 gives 586.3
                            // and i = 9 gives 514.3, while Y stays at 106.6. This is float
                            // arithmetic, so the last digits may differ slightly.
                            loadTipsParam.PosX = 595.3f - i * 9f;
                            loadTipsParam.PosY = 106.6f;
                            loadTipsParam.PosZ = Enumerable.Repeat(101.3f, loadTipsParam.TipCount).ToArray();
                            loadTipsParam.TipIds = new int[] { 1 };
                            loadTipsParam.Speed = 0f;
                            loadTipsParam.Mode = 1;
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = MethodAction.Instance.LoadTips(loadTipsParam); });
                            if (result.Result != ResultType.Success) return;
                            if (!this.isTipTestRunning || runId != this.tipTestRunId) return;

                            // Same Choice as program 1, repeated once per cycle at a fixed
                            // position.
                            ChoiceMParamWH choiceParam = new ChoiceMParamWH();
                            choiceParam.ArmId = MethodAction.Instance.ArmIds[0];
                            choiceParam.TipId = 1;
                            choiceParam.PosX = 75.5f;
                            choiceParam.PosY = 30f;
                            choiceParam.PosZ = 50f;
                            choiceParam.Speed = 0f;
                            choiceParam.Depth = 49f;
                            choiceParam.OffsetX = 0f;
                            choiceParam.OffsetY = 0f;
                            choiceParam.LiquidName = "";
                            choiceParam.ContainerName = "";
                            choiceParam.IsPierce = true;
                            choiceParam.Times = 1;
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = MethodAction.Instance.Choice(choiceParam); });
                            if (result.Result != ResultType.Success) return;
                            if (!this.isTipTestRunning || runId != this.tipTestRunId) return;

                            // The unload closes each cycle at a position that never changes; only
                            // the load position moves.
                            UnloadTipsMParamWH unloadTipsParam = new UnloadTipsMParamWH();
                            unloadTipsParam.ArmId = MethodAction.Instance.ArmIds[0];
                            unloadTipsParam.TipCount = 1;
                            unloadTipsParam.PosX = 75.5f;
                            unloadTipsParam.PosY = 240f;
                            unloadTipsParam.PosZ = Enumerable.Repeat(100f, unloadTipsParam.TipCount).ToArray();
                            // Enumerable.Range(1, 1) gives {1}, which matches the single tip
                            // loaded in this cycle.
                            unloadTipsParam.TipIds = Enumerable.Range(1, unloadTipsParam.TipCount).ToArray();
                            unloadTipsParam.Speed = 0f;
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = MethodAction.Instance.UnloadTips(unloadTipsParam); });
                            if (result.Result != ResultType.Success) return;
                            if (!this.isTipTestRunning || runId != this.tipTestRunId) return;
                        }
                    }
                    break;

                // Program 3 runs an ultrasonic pass and one tip load, then ten rounds of Reset
                // followed by a pierce Choice. The same tip is kept throughout, and no unload
                // follows.
                case 3:
                    {
                        UltrasonicMParam ultrasonicParam = new UltrasonicMParam();
                        ultrasonicParam.LiquidName = "";
                        ultrasonicParam.PosX = 75.5f;
                        ultrasonicParam.PosY = 62.65f;
                        ultrasonicParam.Channel = 1;
                        ultrasonicParam.Duration = 2f;
                        ultrasonicParam.Power = 6f;
                        ultrasonicParam.Frequency = 17.6f;
                        ultrasonicParam.Depth = 40f;
                        ultrasonicParam.Amplitude = 25f;
                        ultrasonicParam.Temperature = 25f;
                        ultrasonicParam.OffsetsX = new float[] { -15f, 0f, 15f };
                        ultrasonicParam.OffsetsY = new float[] { -15f, 0f, 15f };
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.Ultrasonic(ultrasonicParam); });
                        if (result.Result != ResultType.Success) return;
                        if (!this.isTipTestRunning || runId != this.tipTestRunId) return;

                        // One tip is loaded once, before the rounds, and kept through all ten.
                        LoadTipsMParamWH loadTipsParam = new LoadTipsMParamWH();
                        loadTipsParam.ArmId = MethodAction.Instance.ArmIds[0];
                        loadTipsParam.TipCount = 1;
                        loadTipsParam.PosX = 595.3f;
                        loadTipsParam.PosY = 106.6f;
                        loadTipsParam.PosZ = Enumerable.Repeat(101.3f, loadTipsParam.TipCount).ToArray();
                        loadTipsParam.TipIds = new int[] { 1 };
                        loadTipsParam.Speed = 0f;
                        loadTipsParam.Mode = 1;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.LoadTips(loadTipsParam); });
                        if (result.Result != ResultType.Success) return;
                        if (!this.isTipTestRunning || runId != this.tipTestRunId) return;

                        // Ten rounds, with i from 0 to 9. i is not used inside the loop, so every
                        // round uses the same Choice position.
                        for (int i = 0; i < 10; i++)
                        {
                            result = new HxResult();
                            // Reset takes no parameters and is checked like every other step, so a
                            // failed reset ends the rounds.
                            await Task.Factory.StartNew(() => { result = MethodAction.Instance.Reset(); });
                            if (result.Result != ResultType.Success) return;
                            if (!this.isTipTestRunning || runId != this.tipTestRunId) return;

                            // This differs from program 1's Choice only in Y, 35 instead of 30.
                            ChoiceMParamWH choiceParam = new ChoiceMParamWH();
                            choiceParam.ArmId = MethodAction.Instance.ArmIds[0];
                            choiceParam.TipId = 1;
                            choiceParam.PosX = 75.5f;
                            choiceParam.PosY = 35f;
                            choiceParam.PosZ = 50f;
                            choiceParam.Speed = 0f;
                            choiceParam.Depth = 49f;
                            choiceParam.OffsetX = 0f;
                            choiceParam.OffsetY = 0f;
                            choiceParam.LiquidName = "";
                            choiceParam.ContainerName = "";
                            choiceParam.IsPierce = true;
                            choiceParam.Times = 1;
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = MethodAction.Instance.Choice(choiceParam); });
                            if (result.Result != ResultType.Success) return;
                            if (!this.isTipTestRunning || runId != this.tipTestRunId) return;
                        }
                    }
                    break;

                // Program 4 runs an ultrasonic pass and loads six tips, ids 1 to 6, in one call.
                // It then does one Choice per tip at rising Y, an extra Choice with the first tip,
                // and finally unloads all six.
                case 4:
                    {
                        UltrasonicMParam ultrasonicParam = new UltrasonicMParam();
                        ultrasonicParam.LiquidName = "";
                        ultrasonicParam.PosX = 75.5f;
                        ultrasonicParam.PosY = 62.65f;
                        ultrasonicParam.Channel = 1;
                        ultrasonicParam.Duration = 2f;
                        ultrasonicParam.Power = 6f;
                        ultrasonicParam.Frequency = 17.6f;
                        ultrasonicParam.Depth = 40f;
                        ultrasonicParam.Amplitude = 25f;
                        ultrasonicParam.Temperature = 25f;
                        ultrasonicParam.OffsetsX = new float[] { -15f, 0f, 15f };
                        ultrasonicParam.OffsetsY = new float[] { -15f, 0f, 15f };
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.Ultrasonic(ultrasonicParam); });
                        if (result.Result != ResultType.Success) return;
                        if (!this.isTipTestRunning || runId != this.tipTestRunId) return;

                        LoadTipsMParamWH loadTipsParam = new LoadTipsMParamWH();
                        loadTipsParam.ArmId = MethodAction.Instance.ArmIds[0];
                        loadTipsParam.TipCount = 6;
                        loadTipsParam.PosX = 595.3f;
                        loadTipsParam.PosY = 106.6f;
                        loadTipsParam.PosZ = Enumerable.Repeat(101.3f, loadTipsParam.TipCount).ToArray();
                        // Enumerable.Range(1, 6) gives {1, 2, 3, 4, 5, 6}, and the Z array above
                        // repeats 101.3 six times to match.
                        loadTipsParam.TipIds = Enumerable.Range(1, loadTipsParam.TipCount).ToArray();
                        loadTipsParam.Speed = 0f;
                        loadTipsParam.Mode = 1;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.LoadTips(loadTipsParam); });
                        if (result.Result != ResultType.Success) return;
                        if (!this.isTipTestRunning || runId != this.tipTestRunId) return;

                        // One parameter object is created before the loop and its fields are
                        // overwritten on each pass. This works because each Choice is awaited
                        // before the next pass changes the object.
                        ChoiceMParamWH choiceParam = new ChoiceMParamWH();
                        // The loop bound comes from TipCount, so it matches the six ids in TipIds,
                        // and index i picks both the tip id and the Y offset.
                        for (int i = 0; i < loadTipsParam.TipCount; i++)
                        {
                            choiceParam.ArmId = MethodAction.Instance.ArmIds[0];
                            choiceParam.TipId = loadTipsParam.TipIds[i];
                            choiceParam.PosX = 75.5f;
                            // Y moves up by 2 per tip: tip 1 at 30, tip 2 at 32, and so on up to
                            // tip 6 at 40.
                            choiceParam.PosY = 30f + i * 2f;
                            choiceParam.PosZ = 50f;
                            choiceParam.Speed = 0f;
                            choiceParam.Depth = 49f;
                            choiceParam.OffsetX = 0f;
                            choiceParam.OffsetY = 0f;
                            choiceParam.LiquidName = "";
                            choiceParam.ContainerName = "";
                            choiceParam.IsPierce = true;
                            choiceParam.Times = 1;
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = MethodAction.Instance.Choice(choiceParam); });
                            if (result.Result != ResultType.Success) return;
                            if (!this.isTipTestRunning || runId != this.tipTestRunId) return;
                        }

                        // A fresh object for the extra Choice with the first tip, id 1, at Y = 30
                        // + 6 * 2 = 42. That is the next 2-step after the last tip's 40.
                        choiceParam = new ChoiceMParamWH();
                        choiceParam.ArmId = MethodAction.Instance.ArmIds[0];
                        choiceParam.TipId = loadTipsParam.TipIds[0];
                        choiceParam.PosX = 75.5f;
                        choiceParam.PosY = 30f + loadTipsParam.TipCount * 2f;
                        choiceParam.PosZ = 50f;
                        choiceParam.Speed = 0f;
                        choiceParam.Depth = 49f;
                        choiceParam.OffsetX = 0f;
                        choiceParam.OffsetY = 0f;
                        choiceParam.LiquidName = "";
                        choiceParam.ContainerName = "";
                        choiceParam.IsPierce = true;
                        choiceParam.Times = 1;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.Choice(choiceParam); });
                        if (result.Result != ResultType.Success) return;
                        if (!this.isTipTestRunning || runId != this.tipTestRunId) return;

                        // Unloads at X 75.5 and Y 240 as program 2 does, but with Z 90 per tip
                        // instead of 100.
                        UnloadTipsMParamWH unloadTipsParam = new UnloadTipsMParamWH();
                        unloadTipsParam.ArmId = MethodAction.Instance.ArmIds[0];
                        // The count and ids are taken from the load step, so the unload names the
                        // same six tips that were loaded.
                        unloadTipsParam.TipCount = loadTipsParam.TipCount;
                        unloadTipsParam.PosX = 75.5f;
                        unloadTipsParam.PosY = 240f;
                        unloadTipsParam.PosZ = Enumerable.Repeat(90f, unloadTipsParam.TipCount).ToArray();
                        unloadTipsParam.TipIds = loadTipsParam.TipIds;
                        unloadTipsParam.Speed = 0f;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.UnloadTips(unloadTipsParam); });
                        if (result.Result != ResultType.Success) return;
                        if (!this.isTipTestRunning || runId != this.tipTestRunId) return;
                    }
                    break;

                // Program 5 runs the same steps as program 4, but the six tips are ids 3 to 8.
                case 5:
                    {
                        UltrasonicMParam ultrasonicParam = new UltrasonicMParam();
                        ultrasonicParam.LiquidName = "";
                        ultrasonicParam.PosX = 75.5f;
                        ultrasonicParam.PosY = 62.65f;
                        ultrasonicParam.Channel = 1;
                        ultrasonicParam.Duration = 2f;
                        ultrasonicParam.Power = 6f;
                        ultrasonicParam.Frequency = 17.6f;
                        ultrasonicParam.Depth = 40f;
                        ultrasonicParam.Amplitude = 25f;
                        ultrasonicParam.Temperature = 25f;
                        ultrasonicParam.OffsetsX = new float[] { -15f, 0f, 15f };
                        ultrasonicParam.OffsetsY = new float[] { -15f, 0f, 15f };
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.Ultrasonic(ultrasonicParam); });
                        if (result.Result != ResultType.Success) return;
                        if (!this.isTipTestRunning || runId != this.tipTestRunId) return;

                        LoadTipsMParamWH loadTipsParam = new LoadTipsMParamWH();
                        loadTipsParam.ArmId = MethodAction.Instance.ArmIds[0];
                        loadTipsParam.TipCount = 6;
                        loadTipsParam.PosX = 595.3f;
                        loadTipsParam.PosY = 106.6f;
                        loadTipsParam.PosZ = Enumerable.Repeat(101.3f, loadTipsParam.TipCount).ToArray();
                        // Enumerable.Range(3, 6) gives {3, 4, 5, 6, 7, 8}, because the second
                        // argument is a count, not an end value.
                        loadTipsParam.TipIds = Enumerable.Range(3, loadTipsParam.TipCount).ToArray();
                        loadTipsParam.Speed = 0f;
                        loadTipsParam.Mode = 1;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.LoadTips(loadTipsParam); });
                        if (result.Result != ResultType.Success) return;
                        if (!this.isTipTestRunning || runId != this.tipTestRunId) return;

                        ChoiceMParamWH choiceParam = new ChoiceMParamWH();
                        for (int i = 0; i < loadTipsParam.TipCount; i++)
                        {
                            choiceParam.ArmId = MethodAction.Instance.ArmIds[0];
                            // TipId follows the loaded ids, so the loop runs from tip 3 at Y 30
                            // through tip 8 at Y 40.
                            choiceParam.TipId = loadTipsParam.TipIds[i];
                            choiceParam.PosX = 75.5f;
                            choiceParam.PosY = 30f + i * 2f;
                            choiceParam.PosZ = 50f;
                            choiceParam.Speed = 0f;
                            choiceParam.Depth = 49f;
                            choiceParam.OffsetX = 0f;
                            choiceParam.OffsetY = 0f;
                            choiceParam.LiquidName = "";
                            choiceParam.ContainerName = "";
                            choiceParam.IsPierce = true;
                            choiceParam.Times = 1;
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = MethodAction.Instance.Choice(choiceParam); });
                            if (result.Result != ResultType.Success) return;
                            if (!this.isTipTestRunning || runId != this.tipTestRunId) return;
                        }

                        choiceParam = new ChoiceMParamWH();
                        choiceParam.ArmId = MethodAction.Instance.ArmIds[0];
                        // The extra Choice uses tip 3, the first loaded id, at Y 42.
                        choiceParam.TipId = loadTipsParam.TipIds[0];
                        choiceParam.PosX = 75.5f;
                        choiceParam.PosY = 30f + loadTipsParam.TipCount * 2f;
                        choiceParam.PosZ = 50f;
                        choiceParam.Speed = 0f;
                        choiceParam.Depth = 49f;
                        choiceParam.OffsetX = 0f;
                        choiceParam.OffsetY = 0f;
                        choiceParam.LiquidName = "";
                        choiceParam.ContainerName = "";
                        choiceParam.IsPierce = true;
                        choiceParam.Times = 1;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.Choice(choiceParam); });
                        if (result.Result != ResultType.Success) return;
                        if (!this.isTipTestRunning || runId != this.tipTestRunId) return;

                        UnloadTipsMParamWH unloadTipsParam = new UnloadTipsMParamWH();
                        unloadTipsParam.ArmId = MethodAction.Instance.ArmIds[0];
                        unloadTipsParam.TipCount = loadTipsParam.TipCount;
                        unloadTipsParam.PosX = 75.5f;
                        unloadTipsParam.PosY = 240f;
                        unloadTipsParam.PosZ = Enumerable.Repeat(90f, unloadTipsParam.TipCount).ToArray();
                        // Names the same ids, 3 to 8, that the load step used.
                        unloadTipsParam.TipIds = loadTipsParam.TipIds;
                        unloadTipsParam.Speed = 0f;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.UnloadTips(unloadTipsParam); });
                        if (result.Result != ResultType.Success) return;
                        if (!this.isTipTestRunning || runId != this.tipTestRunId) return;
                    }
                    break;

                // Program 10 loads one tip, does one Choice with a timeout set, then unloads the
                // tip at the load's X and Y.
                case 10:
                    {
                        // row and column are fixed at 0, so X = 600.7 - 0 * 9 = 600.7 and Y =
                        // 419.5 + 0 * 9 = 419.5. A nonzero value would shift the position by 9 per
                        // step, X down and Y up.
                        int row = 0;
                        int column = 0;

                        LoadTipsMParamWH loadTipsParam = new LoadTipsMParamWH();
                        loadTipsParam.ArmId = MethodAction.Instance.ArmIds[0];
                        loadTipsParam.TipCount = 1;
                        loadTipsParam.PosX = 600.7f - column * 9f;
                        loadTipsParam.PosY = 419.5f + row * 9f;
                        loadTipsParam.PosZ = Enumerable.Repeat(99.3f, loadTipsParam.TipCount).ToArray();
                        loadTipsParam.TipIds = new int[] { 1 };
                        loadTipsParam.Speed = 0f;
                        loadTipsParam.Mode = 1;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.LoadTips(loadTipsParam); });
                        if (result.Result != ResultType.Success) return;
                        if (!this.isTipTestRunning || runId != this.tipTestRunId) return;

                        // Only arm, tip, position, speed and Timeout are set here. The other
                        // Choice fields keep the values a new ChoiceMParamWH starts with, unlike
                        // the fully filled objects in the other programs.
                        ChoiceMParamWH choiceParam = new ChoiceMParamWH();
                        choiceParam.ArmId = MethodAction.Instance.ArmIds[0];
                        choiceParam.TipId = 1;
                        choiceParam.PosX = 451.8f;
                        choiceParam.PosY = 420.3f;
                        choiceParam.PosZ = 52.2f;
                        choiceParam.Speed = 0f;
                        choiceParam.Timeout = 5000;
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.Choice(choiceParam); });
                        if (result.Result != ResultType.Success) return;
                        if (!this.isTipTestRunning || runId != this.tipTestRunId) return;

                        // The unload uses the same X and Y expressions as the load, so it targets
                        // the load's X and Y. Only Z differs, 80 against 99.3.
                        UnloadTipsMParamWH unloadTipsParam = new UnloadTipsMParamWH();
                        unloadTipsParam.ArmId = MethodAction.Instance.ArmIds[0];
                        unloadTipsParam.TipCount = 1;
                        unloadTipsParam.PosX = 600.7f - column * 9f;
                        unloadTipsParam.PosY = 419.5f + row * 9f;
                        unloadTipsParam.PosZ = Enumerable.Repeat(80f, unloadTipsParam.TipCount).ToArray();
                        unloadTipsParam.TipIds = new int[] { 1 };
                        unloadTipsParam.Speed = 0f;
                        result = new HxResult();
                        // This is the program's last step. Control leaves the switch after it
                        // whatever the result is, and the finally releases the flag.
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.UnloadTips(unloadTipsParam); });
                    }
                    break;

                // Any index without a case, such as 6, ends here without a driver call.
                default:
                    break;
            }
            }
            finally
            {
                // This point is reached when the selected program ran to the end, stopped on a
                // failed step or a cancel, or when the type matched no case. Clearing the flag
                // lets the next click start a new run. A newer run keeps its flag.
                if (runId == this.tipTestRunId)
                    this.isTipTestRunning = false;
            }
        }
    }
}
