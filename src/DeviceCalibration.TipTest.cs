/*
 * Runs one of several fixed tip-handling test sequences on the liquid-handling arm when the tip
 * test button is clicked, and a second click stops a sequence that is running. The index chosen in
 * TipTestType selects a switch case. Each case builds parameter objects with fixed coordinates and
 * runs MethodAction.Instance calls such as Ultrasonic, LoadTips, Choice, UnloadTips and Reset one
 * after another, awaiting each one through the UI dispatcher. The IsTipTesting flag is shared by
 * the start and stop clicks. It is checked after every step, so stopping takes effect only at the
 * next step boundary, and any non-success result also ends the sequence early.
 */
using DriverLib.Engine;
using PropertyChanged;
using System;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibration.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibration : UserControl
    {
        /// <summary>
        /// 吸头测试（再次点击停止）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void TipTest_Click(object sender, RoutedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected in TipTestType, so the test cannot
            // start without a chosen sequence.
            if (TipTestType.SelectedIndex == -1)
            {
                // A message box is shown and the method returns before IsTipTesting is touched, so
                // a run already in progress is not stopped by this click.
                MessageBox.Show("");
                return;
            }
            // The index maps straight onto the switch labels 0 to 5 and 10. Any other index falls
            // into default, which does nothing but clear the flag again.
            int testType = TipTestType.SelectedIndex;
            // Each step replaces result with a new HxResult before its call, so a later check
            // never reads the outcome of an earlier step.
            HxResult result = new HxResult();
            // This click acts as a stop request when a sequence is already running. Clearing the
            // flag does not interrupt the hardware call in progress. The running handler sees the
            // change at its next "if (!IsTipTesting) return" check and exits there.
            if (IsTipTesting)
            {
                IsTipTesting = false;
                return;
            }
            // The flag is set before the first await, so a click that arrives while this sequence
            // is suspended takes the stop branch above instead of starting a second sequence.
            IsTipTesting = true;
            switch (testType)
            {
                #region 吸取吸头
                // Loads a single tip on channel 1 at one fixed rack position, and does nothing
                // else.
                case 0:
                    {
                        LoadTipsMParamWH loadTips = new LoadTipsMParamWH();
                        // Every step in every case uses the first entry of ArmIds.
                        loadTips.ArmId = MethodAction.Instance.ArmIds[0];
                        loadTips.ChannelCount = 1;
                        loadTips.X = 595.3f;
                        loadTips.Y = 106.6f;
                        // Z holds one height per channel. With ChannelCount 1 this gives the
                        // one-element array {101.3}.
                        loadTips.Z = Enumerable.Repeat(101.3f, loadTips.ChannelCount).ToArray();
                        loadTips.Channels = new int[] { 1 };
                        loadTips.Offset = 0f;
                        loadTips.Count = 1;
                        result = new HxResult();
                        // InvokeAsync runs the lambda on the UI dispatcher, and the lambda writes
                        // into the captured local result, so the value is available once the await
                        // completes. The await also gives the dispatcher a chance to process
                        // queued input, such as the stop click, between steps.
                        await Application.Current.Dispatcher.InvokeAsync(() => { result = MethodAction.Instance.LoadTips(loadTips); });
                        // A non-success result ends the whole test at once, and none of the later
                        // steps run.
                        if (result.Result != ResultType.Success) return;
                        // This is a stop check. The work already done by the step stays done, and
                        // the sequence simply goes no further.
                        if (!IsTipTesting) return;
                    }
                    break;
                #endregion
                #region 超声、吸取吸头、吸液
                // Runs ultrasonic once, loads one tip on channel 1, then runs one Choice step with
                // volume 49 at X 75.5, Y 30.
                case 1:
                    {
                        UltrasonicMParam ultrasonic = new UltrasonicMParam();
                        ultrasonic.LiquidClass = "";
                        ultrasonic.X = 75.5f;
                        ultrasonic.Y = 62.65f;
                        ultrasonic.Count = 1;
                        ultrasonic.Duration = 2f;
                        ultrasonic.Power = 6f;
                        ultrasonic.Depth = 17.6f;
                        ultrasonic.Z = 40f;
                        ultrasonic.Speed = 25f;
                        ultrasonic.Acceleration = 25f;
                        // XOffsets and YOffsets each hold three values and are passed to
                        // Ultrasonic unchanged. The same ultrasonic block is repeated in cases 1
                        // to 5.
                        ultrasonic.XOffsets = new float[] { -15f, 0f, 15f };
                        ultrasonic.YOffsets = new float[] { -15f, 0f, 15f };
                        result = new HxResult();
                        await Application.Current.Dispatcher.InvokeAsync(() => { result = MethodAction.Instance.Ultrasonic(ultrasonic); });
                        if (result.Result != ResultType.Success) return;
                        if (!IsTipTesting) return;

                        LoadTipsMParamWH loadTips = new LoadTipsMParamWH();
                        loadTips.ArmId = MethodAction.Instance.ArmIds[0];
                        loadTips.ChannelCount = 1;
                        loadTips.X = 595.3f;
                        loadTips.Y = 106.6f;
                        loadTips.Z = Enumerable.Repeat(101.3f, loadTips.ChannelCount).ToArray();
                        loadTips.Channels = new int[] { 1 };
                        loadTips.Offset = 0f;
                        loadTips.Count = 1;
                        result = new HxResult();
                        await Application.Current.Dispatcher.InvokeAsync(() => { result = MethodAction.Instance.LoadTips(loadTips); });
                        if (result.Result != ResultType.Success) return;
                        if (!IsTipTesting) return;

                        // The tip loaded just above must still be on channel 1, because this step
                        // uses the same channel.
                        ChoiceMParamWH choice = new ChoiceMParamWH();
                        choice.ArmId = MethodAction.Instance.ArmIds[0];
                        choice.Channel = 1;
                        choice.X = 75.5f;
                        choice.Y = 30f;
                        choice.Z = 50f;
                        choice.ZOffset = 0f;
                        choice.Volume = 49f;
                        choice.XOffset = 0f;
                        choice.YOffset = 0f;
                        choice.LiquidClass = "";
                        choice.MethodName = "";
                        choice.Enabled = true;
                        choice.Count = 1;
                        result = new HxResult();
                        await Application.Current.Dispatcher.InvokeAsync(() => { result = MethodAction.Instance.Choice(choice); });
                        if (result.Result != ResultType.Success) return;
                        if (!IsTipTesting) return;
                    }
                    break;
                #endregion
                #region 超声后逐列吸头、吸液、丢弃吸头
                // Runs ultrasonic, then ten cycles in which one tip is loaded, a Choice step runs
                // and the tip is unloaded. Each cycle takes its tip from the next column position.
                case 2:
                    {
                        UltrasonicMParam ultrasonic = new UltrasonicMParam();
                        ultrasonic.LiquidClass = "";
                        ultrasonic.X = 75.5f;
                        ultrasonic.Y = 62.65f;
                        ultrasonic.Count = 1;
                        ultrasonic.Duration = 2f;
                        ultrasonic.Power = 6f;
                        ultrasonic.Depth = 17.6f;
                        ultrasonic.Z = 40f;
                        ultrasonic.Speed = 25f;
                        ultrasonic.Acceleration = 25f;
                        ultrasonic.XOffsets = new float[] { -15f, 0f, 15f };
                        ultrasonic.YOffsets = new float[] { -15f, 0f, 15f };
                        result = new HxResult();
                        await Application.Current.Dispatcher.InvokeAsync(() => { result = MethodAction.Instance.Ultrasonic(ultrasonic); });
                        if (result.Result != ResultType.Success) return;
                        if (!IsTipTesting) return;

                        // The loop runs exactly ten times, for i from 0 to 9, and a failure or
                        // stop in any cycle ends all remaining cycles.
                        for (int i = 0; i < 10; i++)
                        {
                            LoadTipsMParamWH loadTips = new LoadTipsMParamWH();
                            loadTips.ArmId = MethodAction.Instance.ArmIds[0];
                            loadTips.ChannelCount = 1;
                            // X moves 9 per cycle while Y stays fixed: i=0 gives 595.3, i=1 gives
                            // 586.3, and i=9 gives 514.3.
                            loadTips.X = 595.3f - i * 9f;
                            loadTips.Y = 106.6f;
                            loadTips.Z = Enumerable.Repeat(101.3f, loadTips.ChannelCount).ToArray();
                            loadTips.Channels = new int[] { 1 };
                            loadTips.Offset = 0f;
                            loadTips.Count = 1;
                            result = new HxResult();
                            await Application.Current.Dispatcher.InvokeAsync(() => { result = MethodAction.Instance.LoadTips(loadTips); });
                            if (result.Result != ResultType.Success) return;
                            if (!IsTipTesting) return;

                            // Each cycle builds a new Choice object, using the same position and
                            // volume as case 1.
                            ChoiceMParamWH choice = new ChoiceMParamWH();
                            choice.ArmId = MethodAction.Instance.ArmIds[0];
                            choice.Channel = 1;
                            choice.X = 75.5f;
                            choice.Y = 30f;
                            choice.Z = 50f;
                            choice.ZOffset = 0f;
                            choice.Volume = 49f;
                            choice.XOffset = 0f;
                            choice.YOffset = 0f;
                            choice.LiquidClass = "";
                            choice.MethodName = "";
                            choice.Enabled = true;
                            choice.Count = 1;
                            result = new HxResult();
                            await Application.Current.Dispatcher.InvokeAsync(() => { result = MethodAction.Instance.Choice(choice); });
                            if (result.Result != ResultType.Success) return;
                            if (!IsTipTesting) return;

                            // The unload position (X 75.5, Y 240, Z 100) is the same in every
                            // cycle, unlike the load position.
                            UnloadTipsMParamWH unloadTips = new UnloadTipsMParamWH();
                            unloadTips.ArmId = MethodAction.Instance.ArmIds[0];
                            unloadTips.ChannelCount = 1;
                            unloadTips.X = 75.5f;
                            unloadTips.Y = 240f;
                            unloadTips.Z = Enumerable.Repeat(100f, unloadTips.ChannelCount).ToArray();
                            // Range(1, 1) yields {1}, which matches the single channel the tip was
                            // loaded on in this cycle.
                            unloadTips.Channels = Enumerable.Range(1, unloadTips.ChannelCount).ToArray();
                            unloadTips.Offset = 0f;
                            result = new HxResult();
                            await Application.Current.Dispatcher.InvokeAsync(() => { result = MethodAction.Instance.UnloadTips(unloadTips); });
                            if (result.Result != ResultType.Success) return;
                            if (!IsTipTesting) return;
                        }
                    }
                    break;
                #endregion
                #region 超声、吸取吸头后循环复位和吸液
                // Runs ultrasonic and loads one tip, then alternates Reset and Choice ten times
                // while keeping the same tip. No unload step is part of this case.
                case 3:
                    {
                        UltrasonicMParam ultrasonic = new UltrasonicMParam();
                        ultrasonic.LiquidClass = "";
                        ultrasonic.X = 75.5f;
                        ultrasonic.Y = 62.65f;
                        ultrasonic.Count = 1;
                        ultrasonic.Duration = 2f;
                        ultrasonic.Power = 6f;
                        ultrasonic.Depth = 17.6f;
                        ultrasonic.Z = 40f;
                        ultrasonic.Speed = 25f;
                        ultrasonic.Acceleration = 25f;
                        ultrasonic.XOffsets = new float[] { -15f, 0f, 15f };
                        ultrasonic.YOffsets = new float[] { -15f, 0f, 15f };
                        result = new HxResult();
                        await Application.Current.Dispatcher.InvokeAsync(() => { result = MethodAction.Instance.Ultrasonic(ultrasonic); });
                        if (result.Result != ResultType.Success) return;
                        if (!IsTipTesting) return;

                        LoadTipsMParamWH loadTips = new LoadTipsMParamWH();
                        loadTips.ArmId = MethodAction.Instance.ArmIds[0];
                        loadTips.ChannelCount = 1;
                        loadTips.X = 595.3f;
                        loadTips.Y = 106.6f;
                        loadTips.Z = Enumerable.Repeat(101.3f, loadTips.ChannelCount).ToArray();
                        loadTips.Channels = new int[] { 1 };
                        loadTips.Offset = 0f;
                        loadTips.Count = 1;
                        result = new HxResult();
                        await Application.Current.Dispatcher.InvokeAsync(() => { result = MethodAction.Instance.LoadTips(loadTips); });
                        if (result.Result != ResultType.Success) return;
                        if (!IsTipTesting) return;

                        // Each of the ten cycles runs Reset first and then the Choice step, and
                        // the stop and failure checks follow each of the two calls.
                        for (int i = 0; i < 10; i++)
                        {
                            result = new HxResult();
                            // Reset takes no parameters and returns an HxResult that is checked in
                            // the same way as the other steps.
                            await Application.Current.Dispatcher.InvokeAsync(() => { result = MethodAction.Instance.Reset(); });
                            if (result.Result != ResultType.Success) return;
                            if (!IsTipTesting) return;

                            ChoiceMParamWH choice = new ChoiceMParamWH();
                            choice.ArmId = MethodAction.Instance.ArmIds[0];
                            choice.Channel = 1;
                            choice.X = 75.5f;
                            // Y is 35 here, while cases 1 and 2 use Y 30 for their Choice step.
                            choice.Y = 35f;
                            choice.Z = 50f;
                            choice.ZOffset = 0f;
                            choice.Volume = 49f;
                            choice.XOffset = 0f;
                            choice.YOffset = 0f;
                            choice.LiquidClass = "";
                            choice.MethodName = "";
                            choice.Enabled = true;
                            choice.Count = 1;
                            result = new HxResult();
                            await Application.Current.Dispatcher.InvokeAsync(() => { result = MethodAction.Instance.Choice(choice); });
                            if (result.Result != ResultType.Success) return;
                            if (!IsTipTesting) return;
                        }
                    }
                    break;
                #endregion
                #region 多通道吸头、逐通道吸液、丢弃吸头
                // Runs ultrasonic and loads tips on six channels at once. Each channel then runs
                // its own Choice step, one extra Choice step follows on the first channel, and all
                // six tips are unloaded together.
                case 4:
                    {
                        UltrasonicMParam ultrasonic = new UltrasonicMParam();
                        ultrasonic.LiquidClass = "";
                        ultrasonic.X = 75.5f;
                        ultrasonic.Y = 62.65f;
                        ultrasonic.Count = 1;
                        ultrasonic.Duration = 2f;
                        ultrasonic.Power = 6f;
                        ultrasonic.Depth = 17.6f;
                        ultrasonic.Z = 40f;
                        ultrasonic.Speed = 25f;
                        ultrasonic.Acceleration = 25f;
                        ultrasonic.XOffsets = new float[] { -15f, 0f, 15f };
                        ultrasonic.YOffsets = new float[] { -15f, 0f, 15f };
                        result = new HxResult();
                        await Application.Current.Dispatcher.InvokeAsync(() => { result = MethodAction.Instance.Ultrasonic(ultrasonic); });
                        if (result.Result != ResultType.Success) return;
                        if (!IsTipTesting) return;

                        LoadTipsMParamWH loadTips = new LoadTipsMParamWH();
                        loadTips.ArmId = MethodAction.Instance.ArmIds[0];
                        // ChannelCount drives the Z array length, the channel list, the loop below
                        // and the unload step, so changing it here changes all of them.
                        loadTips.ChannelCount = 6;
                        loadTips.X = 595.3f;
                        loadTips.Y = 106.6f;
                        loadTips.Z = Enumerable.Repeat(101.3f, loadTips.ChannelCount).ToArray();
                        // Range(1, 6) yields the channels {1, 2, 3, 4, 5, 6}.
                        loadTips.Channels = Enumerable.Range(1, loadTips.ChannelCount).ToArray();
                        loadTips.Offset = 0f;
                        loadTips.Count = 1;
                        result = new HxResult();
                        await Application.Current.Dispatcher.InvokeAsync(() => { result = MethodAction.Instance.LoadTips(loadTips); });
                        if (result.Result != ResultType.Success) return;
                        if (!IsTipTesting) return;

                        // One Choice object is reused for every iteration. Each call is awaited
                        // before the next iteration overwrites its fields.
                        ChoiceMParamWH choice = new ChoiceMParamWH();
                        for (int i = 0; i < loadTips.ChannelCount; i++)
                        {
                            choice.ArmId = MethodAction.Instance.ArmIds[0];
                            // Channels[i] ties each Choice step to the tip loaded on that channel,
                            // in load order.
                            choice.Channel = loadTips.Channels[i];
                            choice.X = 75.5f;
                            // Y moves 2 per channel: i=0 gives 30, and i=5 gives 40.
                            choice.Y = 30f + i * 2f;
                            choice.Z = 50f;
                            choice.ZOffset = 0f;
                            choice.Volume = 49f;
                            choice.XOffset = 0f;
                            choice.YOffset = 0f;
                            choice.LiquidClass = "";
                            choice.MethodName = "";
                            choice.Enabled = true;
                            choice.Count = 1;
                            result = new HxResult();
                            await Application.Current.Dispatcher.InvokeAsync(() => { result = MethodAction.Instance.Choice(choice); });
                            if (result.Result != ResultType.Success) return;
                            if (!IsTipTesting) return;
                        }
                        // A fresh object is built for one extra Choice step on the first loaded
                        // channel. Its Y is 30 + 6 * 2 = 42, one position past the last loop
                        // position.
                        choice = new ChoiceMParamWH();
                        choice.ArmId = MethodAction.Instance.ArmIds[0];
                        choice.Channel = loadTips.Channels[0];
                        choice.X = 75.5f;
                        choice.Y = 30f + loadTips.ChannelCount * 2f;
                        choice.Z = 50f;
                        choice.ZOffset = 0f;
                        choice.Volume = 49f;
                        choice.XOffset = 0f;
                        choice.YOffset = 0f;
                        choice.LiquidClass = "";
                        choice.MethodName = "";
                        choice.Enabled = true;
                        choice.Count = 1;
                        result = new HxResult();
                        await Application.Current.Dispatcher.InvokeAsync(() => { result = MethodAction.Instance.Choice(choice); });
                        if (result.Result != ResultType.Success) return;
                        if (!IsTipTesting) return;

                        UnloadTipsMParamWH unloadTips = new UnloadTipsMParamWH();
                        unloadTips.ArmId = MethodAction.Instance.ArmIds[0];
                        // The unload step covers the same channels that were loaded, taken from
                        // loadTips.
                        unloadTips.ChannelCount = loadTips.ChannelCount;
                        unloadTips.X = 75.5f;
                        unloadTips.Y = 240f;
                        // Every channel gets an unload height of 90, while the single-channel
                        // unload in case 2 uses 100.
                        unloadTips.Z = Enumerable.Repeat(90f, unloadTips.ChannelCount).ToArray();
                        // This assigns the same array instance that loadTips uses, so both objects
                        // hold identical channel lists.
                        unloadTips.Channels = loadTips.Channels;
                        unloadTips.Offset = 0f;
                        result = new HxResult();
                        await Application.Current.Dispatcher.InvokeAsync(() => { result = MethodAction.Instance.UnloadTips(unloadTips); });
                        if (result.Result != ResultType.Success) return;
                        if (!IsTipTesting) return;
                    }
                    break;
                #endregion
                #region 多通道吸头（从第3通道起）、逐通道吸液、丢弃吸头
                // Follows the same steps as case 4, but the six channels start at channel 3
                // instead of channel 1.
                case 5:
                    {
                        UltrasonicMParam ultrasonic = new UltrasonicMParam();
                        ultrasonic.LiquidClass = "";
                        ultrasonic.X = 75.5f;
                        ultrasonic.Y = 62.65f;
                        ultrasonic.Count = 1;
                        ultrasonic.Duration = 2f;
                        ultrasonic.Power = 6f;
                        ultrasonic.Depth = 17.6f;
                        ultrasonic.Z = 40f;
                        ultrasonic.Speed = 25f;
                        ultrasonic.Acceleration = 25f;
                        ultrasonic.XOffsets = new float[] { -15f, 0f, 15f };
                        ultrasonic.YOffsets = new float[] { -15f, 0f, 15f };
                        result = new HxResult();
                        await Application.Current.Dispatcher.InvokeAsync(() => { result = MethodAction.Instance.Ultrasonic(ultrasonic); });
                        if (result.Result != ResultType.Success) return;
                        if (!IsTipTesting) return;

                        LoadTipsMParamWH loadTips = new LoadTipsMParamWH();
                        loadTips.ArmId = MethodAction.Instance.ArmIds[0];
                        loadTips.ChannelCount = 6;
                        loadTips.X = 595.3f;
                        loadTips.Y = 106.6f;
                        loadTips.Z = Enumerable.Repeat(101.3f, loadTips.ChannelCount).ToArray();
                        // Range(3, 6) yields {3, 4, 5, 6, 7, 8}. It is six channels starting at 3,
                        // not channels 3 through 6.
                        loadTips.Channels = Enumerable.Range(3, loadTips.ChannelCount).ToArray();
                        loadTips.Offset = 0f;
                        loadTips.Count = 1;
                        result = new HxResult();
                        await Application.Current.Dispatcher.InvokeAsync(() => { result = MethodAction.Instance.LoadTips(loadTips); });
                        if (result.Result != ResultType.Success) return;
                        if (!IsTipTesting) return;

                        ChoiceMParamWH choice = new ChoiceMParamWH();
                        // The loop runs Choice on channel 3 at Y 30 through channel 8 at Y 40, 2
                        // apart.
                        for (int i = 0; i < loadTips.ChannelCount; i++)
                        {
                            choice.ArmId = MethodAction.Instance.ArmIds[0];
                            choice.Channel = loadTips.Channels[i];
                            choice.X = 75.5f;
                            choice.Y = 30f + i * 2f;
                            choice.Z = 50f;
                            choice.ZOffset = 0f;
                            choice.Volume = 49f;
                            choice.XOffset = 0f;
                            choice.YOffset = 0f;
                            choice.LiquidClass = "";
                            choice.MethodName = "";
                            choice.Enabled = true;
                            choice.Count = 1;
                            result = new HxResult();
                            await Application.Current.Dispatcher.InvokeAsync(() => { result = MethodAction.Instance.Choice(choice); });
                            if (result.Result != ResultType.Success) return;
                            if (!IsTipTesting) return;
                        }
                        choice = new ChoiceMParamWH();
                        choice.ArmId = MethodAction.Instance.ArmIds[0];
                        // Channels[0] is 3 here, so the extra Choice step at Y 42 runs on channel
                        // 3.
                        choice.Channel = loadTips.Channels[0];
                        choice.X = 75.5f;
                        choice.Y = 30f + loadTips.ChannelCount * 2f;
                        choice.Z = 50f;
                        choice.ZOffset = 0f;
                        choice.Volume = 49f;
                        choice.XOffset = 0f;
                        choice.YOffset = 0f;
                        choice.LiquidClass = "";
                        choice.MethodName = "";
                        choice.Enabled = true;
                        choice.Count = 1;
                        result = new HxResult();
                        await Application.Current.Dispatcher.InvokeAsync(() => { result = MethodAction.Instance.Choice(choice); });
                        if (result.Result != ResultType.Success) return;
                        if (!IsTipTesting) return;

                        UnloadTipsMParamWH unloadTips = new UnloadTipsMParamWH();
                        unloadTips.ArmId = MethodAction.Instance.ArmIds[0];
                        unloadTips.ChannelCount = loadTips.ChannelCount;
                        unloadTips.X = 75.5f;
                        unloadTips.Y = 240f;
                        unloadTips.Z = Enumerable.Repeat(90f, unloadTips.ChannelCount).ToArray();
                        // The unload step reuses the shifted channel list {3 to 8}, so the same
                        // channels that took tips release them.
                        unloadTips.Channels = loadTips.Channels;
                        unloadTips.Offset = 0f;
                        result = new HxResult();
                        await Application.Current.Dispatcher.InvokeAsync(() => { result = MethodAction.Instance.UnloadTips(unloadTips); });
                        if (result.Result != ResultType.Success) return;
                        if (!IsTipTesting) return;
                    }
                    break;
                #endregion
                #region 单个吸头吸取、吸液、放回
                // Picks up one tip from a rack position given by row and column, runs a Choice
                // step with a delay, and puts the tip back at that same position.
                case 10:
                    {
                        // Both row and column are fixed at 0, so the formulas below give X 600.7
                        // and Y 419.5. Each column step lowers X by 9 and each row step raises Y
                        // by 9.
                        int row = 0;
                        int column = 0;
                        LoadTipsMParamWH loadTips = new LoadTipsMParamWH();
                        loadTips.ArmId = MethodAction.Instance.ArmIds[0];
                        loadTips.ChannelCount = 1;
                        loadTips.X = 600.7f - column * 9f;
                        loadTips.Y = 419.5f + row * 9f;
                        loadTips.Z = Enumerable.Repeat(99.3f, loadTips.ChannelCount).ToArray();
                        loadTips.Channels = new int[] { 1 };
                        loadTips.Offset = 0f;
                        loadTips.Count = 1;
                        result = new HxResult();
                        await Application.Current.Dispatcher.InvokeAsync(() => { result = MethodAction.Instance.LoadTips(loadTips); });
                        if (result.Result != ResultType.Success) return;
                        if (!IsTipTesting) return;

                        // Only the channel, position, ZOffset and Delay are set. Volume, Enabled,
                        // Count and the other properties keep whatever ChoiceMParamWH gives them
                        // by default.
                        ChoiceMParamWH choice = new ChoiceMParamWH();
                        choice.ArmId = MethodAction.Instance.ArmIds[0];
                        choice.Channel = 1;
                        choice.X = 451.8f;
                        choice.Y = 420.3f;
                        choice.Z = 52.2f;
                        choice.ZOffset = 0f;
                        // Delay is 5000, and this is the only case that sets Delay.
                        choice.Delay = 5000;
                        result = new HxResult();
                        await Application.Current.Dispatcher.InvokeAsync(() => { result = MethodAction.Instance.Choice(choice); });
                        if (result.Result != ResultType.Success) return;
                        if (!IsTipTesting) return;

                        // The unload position uses the same row and column formulas as the load
                        // step, so the tip returns to the rack position it came from, released at
                        // Z 80.
                        UnloadTipsMParamWH unloadTips = new UnloadTipsMParamWH();
                        unloadTips.ArmId = MethodAction.Instance.ArmIds[0];
                        unloadTips.ChannelCount = 1;
                        unloadTips.X = 600.7f - column * 9f;
                        unloadTips.Y = 419.5f + row * 9f;
                        unloadTips.Z = Enumerable.Repeat(80f, unloadTips.ChannelCount).ToArray();
                        unloadTips.Channels = new int[] { 1 };
                        unloadTips.Offset = 0f;
                        result = new HxResult();
                        // This result is not checked. The case ends whatever the unload returns,
                        // and the flag is cleared below.
                        await Application.Current.Dispatcher.InvokeAsync(() => { result = MethodAction.Instance.UnloadTips(unloadTips); });
                    }
                    break;
                #endregion
                // Any index that has no case of its own reaches this label and runs no hardware
                // step.
                default:
                    break;
            }
            // This line is reached when a case runs to completion or default is taken. Clearing
            // the flag means the next click starts a new test instead of being treated as a stop.
            IsTipTesting = false;
        }
    }
}
