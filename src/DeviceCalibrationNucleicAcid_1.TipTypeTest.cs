/*
 * Runs a tip-type test on the instrument from one button, choosing a fixed script of motion and
 * tip steps from the tip type selected in TipTestType. Each step is a parameter object filled
 * through setter helpers. It runs on a thread-pool task through the matching Run method and is
 * awaited, so the UI thread stays free between steps. After every step the script ends early if
 * the step did not report success or if isRunning has been cleared. A click during a run clears
 * isRunning and so acts as stop. calibrationRunInProgress blocks further starts until the stopped
 * run has returned and its finally block has reset both flags.
 */
using DriverLib.Engine;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationNucleicAcid_1.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_1 : UserControl
    {
        // True from the start of a run until that run has fully returned.
        private bool calibrationRunInProgress;

        /// <summary>
        /// Start/stop toggle for the tip test. The tip type picks a switch case: cases 6 to 9 run
        /// nothing, and a type of -1 shows a message instead. Being async void, the handler hands
        /// control back to WPF at its first await. A later click can therefore enter it while the
        /// first call is still awaiting a step, and the two flags coordinate those overlapping
        /// calls.
        /// </summary>
        private async void Button_Click_4(object sender, RoutedEventArgs e)
        {
            // -1 means no usable tip type is selected. The return sits before the try, so no flag
            // is touched on this path.
            if (GetTipType(TipTestType) == -1)
            {
                // Shows the text stored under resource id 15064 and starts nothing.
                ShowMessage(GetResourceString(15064));
                return;
            }

            // Read again here and used as the switch value below.
            int tipType = GetTipType(TipTestType);
            // Each step overwrites result. This first value only remains if no step runs, as in
            // cases 6 to 9.
            HxResult result = new HxResult();
            // Marks that this call owns the run, so only this call's finally block resets the
            // flags.
            bool started = false;

            try
            {
                // A click during a run is a stop request. It clears isRunning, which the running
                // call checks only after its current step completes; the step already on the
                // thread pool is not interrupted.
                if (isRunning)
                {
                    isRunning = false;
                    // This return leaves started false, so the finally block does nothing for this
                    // call and calibrationRunInProgress stays set until the stopped run itself
                    // returns.
                    return;
                }
                // A cancelled run may still be finishing its current step. A click in that time
                // starts nothing.
                if (calibrationRunInProgress) { return; }
                // All three values are set before the first await, so any click handled after this
                // point sees the run as active.
                isRunning = true;
                calibrationRunInProgress = true;
                started = true;

                // Each case is a fixed script with hard-coded coordinates and settings. Every step
                // follows the same pattern: fresh result, background run, then the success check
                // and the isRunning check.
                switch (tipType)
                {
                    // Tip type 0: a single tip pickup on channel 1 with nothing after it.
                    case 0:
                        {
                            var loadTips = new LoadTipsMParamWH();
                            SetLoadTipsArm(loadTips, MethodAction.Instance.ArmIds[0]);
                            SetLoadTipsType(loadTips, 1);
                            SetLoadTipsX(loadTips, 595.3f);
                            SetLoadTipsY(loadTips, 106.6f);
                            // One height of 101.3 for each channel that GetChannelCount reports
                            // for this parameter object, although only channel 1 is listed below.
                            SetLoadTipsHeights(loadTips, Enumerable.Repeat(101.3f, GetChannelCount(loadTips)).ToArray());
                            SetLoadTipsChannels(loadTips, new int[] { 1 });
                            SetLoadTipsOffset(loadTips, 0f);
                            SetLoadTipsMode(loadTips, 1);
                            result = new HxResult();
                            // The Run call executes on a thread-pool thread and the lambda writes
                            // result there. The await resumes on the UI thread before result is
                            // read.
                            await Task.Factory.StartNew(() => { result = RunLoadTips(loadTips); });
                            // A failed step ends the run, and the finally block clears the flags.
                            // No message is shown here for the failure.
                            if (result.Result != ResultType.Success) { return; }
                            // Checked after each step, so a stop click takes effect between steps.
                            if (!isRunning) { return; }
                        }
                        break;
                    // Tip type 1: an ultrasonic step, a pickup of one tip on channel 1, then one
                    // choice step at X 75.5, Y 30.
                    case 1:
                        {
                            // Cases 1 to 5 all begin with this ultrasonic step, using identical
                            // settings.
                            var ultrasonic = new UltrasonicMParam();
                            SetUltrasonicName(ultrasonic, GetResourceString(15086));
                            SetUltrasonicX(ultrasonic, 75.5f);
                            SetUltrasonicY(ultrasonic, 62.65f);
                            SetUltrasonicMode(ultrasonic, 1);
                            SetUltrasonicValueA(ultrasonic, 2f);
                            SetUltrasonicValueB(ultrasonic, 6f);
                            SetUltrasonicValueC(ultrasonic, 17.6f);
                            SetUltrasonicValueD(ultrasonic, 40f);
                            SetUltrasonicValueE(ultrasonic, 25f);
                            SetUltrasonicValueF(ultrasonic, 25f);
                            // Both offset arrays hold three values placed symmetrically around
                            // zero.
                            SetUltrasonicOffsetsA(ultrasonic, new float[] { -15f, 0f, 15f });
                            SetUltrasonicOffsetsB(ultrasonic, new float[] { -15f, 0f, 15f });
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = RunUltrasonic(ultrasonic); });
                            if (result.Result != ResultType.Success) { return; }
                            if (!isRunning) { return; }

                            var loadTips = new LoadTipsMParamWH();
                            SetLoadTipsArm(loadTips, MethodAction.Instance.ArmIds[0]);
                            SetLoadTipsType(loadTips, 1);
                            SetLoadTipsX(loadTips, 595.3f);
                            SetLoadTipsY(loadTips, 106.6f);
                            SetLoadTipsHeights(loadTips, Enumerable.Repeat(101.3f, GetChannelCount(loadTips)).ToArray());
                            SetLoadTipsChannels(loadTips, new int[] { 1 });
                            SetLoadTipsOffset(loadTips, 0f);
                            SetLoadTipsMode(loadTips, 1);
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = RunLoadTips(loadTips); });
                            if (result.Result != ResultType.Success) { return; }
                            if (!isRunning) { return; }

                            // Channel 1 here matches the single channel given to the pickup step
                            // just above.
                            var choice = new ChoiceMParamWH();
                            SetChoiceArm(choice, MethodAction.Instance.ArmIds[0]);
                            SetChoiceChannel(choice, 1);
                            SetChoiceX(choice, 75.5f);
                            SetChoiceY(choice, 30f);
                            SetChoiceHeight(choice, 50f);
                            SetChoiceOffsetA(choice, 0f);
                            SetChoiceDepth(choice, 49f);
                            SetChoiceOffsetB(choice, 0f);
                            SetChoiceOffsetC(choice, 0f);
                            SetChoiceName(choice, GetResourceString(15086));
                            SetChoiceDescription(choice, GetResourceString(15096));
                            SetChoiceEnabled(choice, true);
                            SetChoiceMode(choice, 1);
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = RunChoice(choice); });
                            if (result.Result != ResultType.Success) { return; }
                            if (!isRunning) { return; }
                        }
                        break;
                    // Tip type 2: one ultrasonic step, then ten rounds of pickup, choice and
                    // unload, each round taking its tip from a new X position.
                    case 2:
                        {
                            var ultrasonic = new UltrasonicMParam();
                            SetUltrasonicName(ultrasonic, GetResourceString(15086));
                            SetUltrasonicX(ultrasonic, 75.5f);
                            SetUltrasonicY(ultrasonic, 62.65f);
                            SetUltrasonicMode(ultrasonic, 1);
                            SetUltrasonicValueA(ultrasonic, 2f);
                            SetUltrasonicValueB(ultrasonic, 6f);
                            SetUltrasonicValueC(ultrasonic, 17.6f);
                            SetUltrasonicValueD(ultrasonic, 40f);
                            SetUltrasonicValueE(ultrasonic, 25f);
                            SetUltrasonicValueF(ultrasonic, 25f);
                            SetUltrasonicOffsetsA(ultrasonic, new float[] { -15f, 0f, 15f });
                            SetUltrasonicOffsetsB(ultrasonic, new float[] { -15f, 0f, 15f });
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = RunUltrasonic(ultrasonic); });
                            if (result.Result != ResultType.Success) { return; }
                            if (!isRunning) { return; }

                            // A failed step or a stop in any round ends the whole run, not only
                            // that round.
                            for (int i = 0; i < 10; i++)
                            {
                                var loadTips = new LoadTipsMParamWH();
                                SetLoadTipsArm(loadTips, MethodAction.Instance.ArmIds[0]);
                                SetLoadTipsType(loadTips, 1);
                                // Pickup X moves by 9 per round. i = 0 gives 595.3, i = 1 gives
                                // 586.3, and i = 9 gives 514.3, while Y stays at 106.6.
                                SetLoadTipsX(loadTips, 595.3f - i * 9f);
                                SetLoadTipsY(loadTips, 106.6f);
                                SetLoadTipsHeights(loadTips, Enumerable.Repeat(101.3f, GetChannelCount(loadTips)).ToArray());
                                SetLoadTipsChannels(loadTips, new int[] { 1 });
                                SetLoadTipsOffset(loadTips, 0f);
                                SetLoadTipsMode(loadTips, 1);
                                result = new HxResult();
                                await Task.Factory.StartNew(() => { result = RunLoadTips(loadTips); });
                                if (result.Result != ResultType.Success) { return; }
                                if (!isRunning) { return; }

                                var choice = new ChoiceMParamWH();
                                SetChoiceArm(choice, MethodAction.Instance.ArmIds[0]);
                                SetChoiceChannel(choice, 1);
                                SetChoiceX(choice, 75.5f);
                                SetChoiceY(choice, 30f);
                                SetChoiceHeight(choice, 50f);
                                SetChoiceOffsetA(choice, 0f);
                                SetChoiceDepth(choice, 49f);
                                SetChoiceOffsetB(choice, 0f);
                                SetChoiceOffsetC(choice, 0f);
                                SetChoiceName(choice, GetResourceString(15086));
                                SetChoiceDescription(choice, GetResourceString(15096));
                                SetChoiceEnabled(choice, true);
                                SetChoiceMode(choice, 1);
                                result = new HxResult();
                                await Task.Factory.StartNew(() => { result = RunChoice(choice); });
                                if (result.Result != ResultType.Success) { return; }
                                if (!isRunning) { return; }

                                // Each round ends by unloading at X 75.5, Y 240 before the next
                                // round's pickup.
                                var unloadTips = new UnloadTipsMParamWH();
                                SetUnloadArm(unloadTips, MethodAction.Instance.ArmIds[0]);
                                SetUnloadCount(unloadTips, 1);
                                SetUnloadX(unloadTips, 75.5f);
                                SetUnloadY(unloadTips, 240f);
                                // The count was set to 1 just above. This therefore yields one
                                // height of 100 and the channel list {1}, matching the single
                                // channel used for the pickup.
                                SetUnloadHeights(unloadTips, Enumerable.Repeat(100f, GetUnloadCount(unloadTips)).ToArray());
                                SetUnloadChannels(unloadTips, Enumerable.Range(1, GetUnloadCount(unloadTips)).ToArray());
                                SetUnloadOffset(unloadTips, 0f);
                                result = new HxResult();
                                await Task.Factory.StartNew(() => { result = RunUnloadTips(unloadTips); });
                                if (result.Result != ResultType.Success) { return; }
                                if (!isRunning) { return; }
                            }
                        }
                        break;
                    // Tip type 3: an ultrasonic step and a single pickup, then ten rounds of
                    // RunStep, each followed by a choice at Y 35.
                    case 3:
                        {
                            var ultrasonic = new UltrasonicMParam();
                            SetUltrasonicName(ultrasonic, GetResourceString(15086));
                            SetUltrasonicX(ultrasonic, 75.5f);
                            SetUltrasonicY(ultrasonic, 62.65f);
                            SetUltrasonicMode(ultrasonic, 1);
                            SetUltrasonicValueA(ultrasonic, 2f);
                            SetUltrasonicValueB(ultrasonic, 6f);
                            SetUltrasonicValueC(ultrasonic, 17.6f);
                            SetUltrasonicValueD(ultrasonic, 40f);
                            SetUltrasonicValueE(ultrasonic, 25f);
                            SetUltrasonicValueF(ultrasonic, 25f);
                            SetUltrasonicOffsetsA(ultrasonic, new float[] { -15f, 0f, 15f });
                            SetUltrasonicOffsetsB(ultrasonic, new float[] { -15f, 0f, 15f });
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = RunUltrasonic(ultrasonic); });
                            if (result.Result != ResultType.Success) { return; }
                            if (!isRunning) { return; }

                            var loadTips = new LoadTipsMParamWH();
                            SetLoadTipsArm(loadTips, MethodAction.Instance.ArmIds[0]);
                            SetLoadTipsType(loadTips, 1);
                            SetLoadTipsX(loadTips, 595.3f);
                            SetLoadTipsY(loadTips, 106.6f);
                            SetLoadTipsHeights(loadTips, Enumerable.Repeat(101.3f, GetChannelCount(loadTips)).ToArray());
                            SetLoadTipsChannels(loadTips, new int[] { 1 });
                            SetLoadTipsOffset(loadTips, 0f);
                            SetLoadTipsMode(loadTips, 1);
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = RunLoadTips(loadTips); });
                            if (result.Result != ResultType.Success) { return; }
                            if (!isRunning) { return; }

                            // The same loaded tip is used across all ten rounds, and no unload
                            // step follows in this case.
                            for (int i = 0; i < 10; i++)
                            {
                                result = new HxResult();
                                // RunStep takes no parameters here and runs before each choice
                                // step.
                                await Task.Factory.StartNew(() => { result = RunStep(); });
                                if (result.Result != ResultType.Success) { return; }
                                if (!isRunning) { return; }

                                var choice = new ChoiceMParamWH();
                                SetChoiceArm(choice, MethodAction.Instance.ArmIds[0]);
                                SetChoiceChannel(choice, 1);
                                SetChoiceX(choice, 75.5f);
                                SetChoiceY(choice, 35f);
                                SetChoiceHeight(choice, 50f);
                                SetChoiceOffsetA(choice, 0f);
                                SetChoiceDepth(choice, 49f);
                                SetChoiceOffsetB(choice, 0f);
                                SetChoiceOffsetC(choice, 0f);
                                SetChoiceName(choice, GetResourceString(15086));
                                SetChoiceDescription(choice, GetResourceString(15096));
                                SetChoiceEnabled(choice, true);
                                SetChoiceMode(choice, 1);
                                result = new HxResult();
                                await Task.Factory.StartNew(() => { result = RunChoice(choice); });
                                if (result.Result != ResultType.Success) { return; }
                                if (!isRunning) { return; }
                            }
                        }
                        break;
                    // Tip type 4: an ultrasonic step and a pickup with tip type 6 on channels
                    // numbered from 1. Then one choice per listed channel, a final choice on the
                    // first channel, and an unload of all listed channels.
                    case 4:
                        {
                            var ultrasonic = new UltrasonicMParam();
                            SetUltrasonicName(ultrasonic, GetResourceString(15086));
                            SetUltrasonicX(ultrasonic, 75.5f);
                            SetUltrasonicY(ultrasonic, 62.65f);
                            SetUltrasonicMode(ultrasonic, 1);
                            SetUltrasonicValueA(ultrasonic, 2f);
                            SetUltrasonicValueB(ultrasonic, 6f);
                            SetUltrasonicValueC(ultrasonic, 17.6f);
                            SetUltrasonicValueD(ultrasonic, 40f);
                            SetUltrasonicValueE(ultrasonic, 25f);
                            SetUltrasonicValueF(ultrasonic, 25f);
                            SetUltrasonicOffsetsA(ultrasonic, new float[] { -15f, 0f, 15f });
                            SetUltrasonicOffsetsB(ultrasonic, new float[] { -15f, 0f, 15f });
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = RunUltrasonic(ultrasonic); });
                            if (result.Result != ResultType.Success) { return; }
                            if (!isRunning) { return; }

                            var loadTips = new LoadTipsMParamWH();
                            SetLoadTipsArm(loadTips, MethodAction.Instance.ArmIds[0]);
                            SetLoadTipsType(loadTips, 6);
                            SetLoadTipsX(loadTips, 595.3f);
                            SetLoadTipsY(loadTips, 106.6f);
                            SetLoadTipsHeights(loadTips, Enumerable.Repeat(101.3f, GetChannelCount(loadTips)).ToArray());
                            // Channels run from 1 up to the channel count. For a count of 8 this
                            // gives 1 through 8.
                            SetLoadTipsChannels(loadTips, Enumerable.Range(1, GetChannelCount(loadTips)).ToArray());
                            SetLoadTipsOffset(loadTips, 0f);
                            SetLoadTipsMode(loadTips, 1);
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = RunLoadTips(loadTips); });
                            if (result.Result != ResultType.Success) { return; }
                            if (!isRunning) { return; }

                            // A single choice object is created before the loop, and its fields
                            // are set again on each pass.
                            var choice = new ChoiceMParamWH();
                            for (int j = 0; j < GetChannelCount(loadTips); j++)
                            {
                                SetChoiceArm(choice, MethodAction.Instance.ArmIds[0]);
                                // Each pass uses the j-th listed channel and moves Y by 2. With
                                // channels 1 to 8, pass 0 uses channel 1 at Y 30 and pass 7 uses
                                // channel 8 at Y 44.
                                SetChoiceChannel(choice, GetChannels(loadTips)[j]);
                                SetChoiceX(choice, 75.5f);
                                SetChoiceY(choice, 30f + j * 2f);
                                SetChoiceHeight(choice, 50f);
                                SetChoiceOffsetA(choice, 0f);
                                SetChoiceDepth(choice, 49f);
                                SetChoiceOffsetB(choice, 0f);
                                SetChoiceOffsetC(choice, 0f);
                                SetChoiceName(choice, GetResourceString(15086));
                                SetChoiceDescription(choice, GetResourceString(15096));
                                SetChoiceEnabled(choice, true);
                                SetChoiceMode(choice, 1);
                                result = new HxResult();
                                await Task.Factory.StartNew(() => { result = RunChoice(choice); });
                                if (result.Result != ResultType.Success) { return; }
                                if (!isRunning) { return; }
                            }

                            // A new object for the last choice, on the first listed channel at Y
                            // one step past the loop. For a count of 8 that is 30 + 8 * 2 = 46.
                            choice = new ChoiceMParamWH();
                            SetChoiceArm(choice, MethodAction.Instance.ArmIds[0]);
                            SetChoiceChannel(choice, GetChannels(loadTips)[0]);
                            SetChoiceX(choice, 75.5f);
                            SetChoiceY(choice, 30f + GetChannelCount(loadTips) * 2f);
                            SetChoiceHeight(choice, 50f);
                            SetChoiceOffsetA(choice, 0f);
                            SetChoiceDepth(choice, 49f);
                            SetChoiceOffsetB(choice, 0f);
                            SetChoiceOffsetC(choice, 0f);
                            SetChoiceName(choice, GetResourceString(15086));
                            SetChoiceDescription(choice, GetResourceString(15096));
                            SetChoiceEnabled(choice, true);
                            SetChoiceMode(choice, 1);
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = RunChoice(choice); });
                            if (result.Result != ResultType.Success) { return; }
                            if (!isRunning) { return; }

                            var unloadTips = new UnloadTipsMParamWH();
                            SetUnloadArm(unloadTips, MethodAction.Instance.ArmIds[0]);
                            // The unload count, heights and channels all follow the pickup, so
                            // every listed channel is named here, each with a height of 90.
                            SetUnloadCount(unloadTips, GetChannelCount(loadTips));
                            SetUnloadX(unloadTips, 75.5f);
                            SetUnloadY(unloadTips, 240f);
                            SetUnloadHeights(unloadTips, Enumerable.Repeat(90f, GetUnloadCount(unloadTips)).ToArray());
                            SetUnloadChannels(unloadTips, GetChannels(loadTips));
                            SetUnloadOffset(unloadTips, 0f);
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = RunUnloadTips(unloadTips); });
                            if (result.Result != ResultType.Success) { return; }
                            if (!isRunning) { return; }
                        }
                        break;
                    // Tip type 5: the same script as type 4, except that channel numbering starts
                    // at 3.
                    case 5:
                        {
                            var ultrasonic = new UltrasonicMParam();
                            SetUltrasonicName(ultrasonic, GetResourceString(15086));
                            SetUltrasonicX(ultrasonic, 75.5f);
                            SetUltrasonicY(ultrasonic, 62.65f);
                            SetUltrasonicMode(ultrasonic, 1);
                            SetUltrasonicValueA(ultrasonic, 2f);
                            SetUltrasonicValueB(ultrasonic, 6f);
                            SetUltrasonicValueC(ultrasonic, 17.6f);
                            SetUltrasonicValueD(ultrasonic, 40f);
                            SetUltrasonicValueE(ultrasonic, 25f);
                            SetUltrasonicValueF(ultrasonic, 25f);
                            SetUltrasonicOffsetsA(ultrasonic, new float[] { -15f, 0f, 15f });
                            SetUltrasonicOffsetsB(ultrasonic, new float[] { -15f, 0f, 15f });
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = RunUltrasonic(ultrasonic); });
                            if (result.Result != ResultType.Success) { return; }
                            if (!isRunning) { return; }

                            var loadTips = new LoadTipsMParamWH();
                            SetLoadTipsArm(loadTips, MethodAction.Instance.ArmIds[0]);
                            SetLoadTipsType(loadTips, 6);
                            SetLoadTipsX(loadTips, 595.3f);
                            SetLoadTipsY(loadTips, 106.6f);
                            SetLoadTipsHeights(loadTips, Enumerable.Repeat(101.3f, GetChannelCount(loadTips)).ToArray());
                            // Channels start at 3. For a count of 4 this gives 3, 4, 5 and 6, and
                            // the choice loop and the unload below use these numbers.
                            SetLoadTipsChannels(loadTips, Enumerable.Range(3, GetChannelCount(loadTips)).ToArray());
                            SetLoadTipsOffset(loadTips, 0f);
                            SetLoadTipsMode(loadTips, 1);
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = RunLoadTips(loadTips); });
                            if (result.Result != ResultType.Success) { return; }
                            if (!isRunning) { return; }

                            var choice = new ChoiceMParamWH();
                            for (int j = 0; j < GetChannelCount(loadTips); j++)
                            {
                                SetChoiceArm(choice, MethodAction.Instance.ArmIds[0]);
                                SetChoiceChannel(choice, GetChannels(loadTips)[j]);
                                SetChoiceX(choice, 75.5f);
                                SetChoiceY(choice, 30f + j * 2f);
                                SetChoiceHeight(choice, 50f);
                                SetChoiceOffsetA(choice, 0f);
                                SetChoiceDepth(choice, 49f);
                                SetChoiceOffsetB(choice, 0f);
                                SetChoiceOffsetC(choice, 0f);
                                SetChoiceName(choice, GetResourceString(15086));
                                SetChoiceDescription(choice, GetResourceString(15096));
                                SetChoiceEnabled(choice, true);
                                SetChoiceMode(choice, 1);
                                result = new HxResult();
                                await Task.Factory.StartNew(() => { result = RunChoice(choice); });
                                if (result.Result != ResultType.Success) { return; }
                                if (!isRunning) { return; }
                            }

                            choice = new ChoiceMParamWH();
                            SetChoiceArm(choice, MethodAction.Instance.ArmIds[0]);
                            // GetChannels(loadTips)[0] is channel 3 in this case, not 1.
                            SetChoiceChannel(choice, GetChannels(loadTips)[0]);
                            SetChoiceX(choice, 75.5f);
                            SetChoiceY(choice, 30f + GetChannelCount(loadTips) * 2f);
                            SetChoiceHeight(choice, 50f);
                            SetChoiceOffsetA(choice, 0f);
                            SetChoiceDepth(choice, 49f);
                            SetChoiceOffsetB(choice, 0f);
                            SetChoiceOffsetC(choice, 0f);
                            SetChoiceName(choice, GetResourceString(15086));
                            SetChoiceDescription(choice, GetResourceString(15096));
                            SetChoiceEnabled(choice, true);
                            SetChoiceMode(choice, 1);
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = RunChoice(choice); });
                            if (result.Result != ResultType.Success) { return; }
                            if (!isRunning) { return; }

                            var unloadTips = new UnloadTipsMParamWH();
                            SetUnloadArm(unloadTips, MethodAction.Instance.ArmIds[0]);
                            SetUnloadCount(unloadTips, GetChannelCount(loadTips));
                            SetUnloadX(unloadTips, 75.5f);
                            SetUnloadY(unloadTips, 240f);
                            SetUnloadHeights(unloadTips, Enumerable.Repeat(90f, GetUnloadCount(unloadTips)).ToArray());
                            SetUnloadChannels(unloadTips, GetChannels(loadTips));
                            SetUnloadOffset(unloadTips, 0f);
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = RunUnloadTips(unloadTips); });
                            if (result.Result != ResultType.Success) { return; }
                            if (!isRunning) { return; }
                        }
                        break;
                    // Types 6 to 9 run no steps. Control goes straight to the end of the run, and
                    // the flags are cleared.
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                        break;
                    // Tip type 10: pickup, choice and unload of one tip on channel 1, with
                    // positions taken from a row and column grid formula.
                    case 10:
                        {
                            // With both values at zero, pickup and unload happen at X 600.7, Y
                            // 419.5. A row of 1 would add 9 to Y, and a column of 1 would subtract
                            // 9 from X.
                            int row = 0;
                            int column = 0;

                            var loadTips = new LoadTipsMParamWH();
                            SetLoadTipsArm(loadTips, MethodAction.Instance.ArmIds[0]);
                            SetLoadTipsType(loadTips, 1);
                            SetLoadTipsX(loadTips, 600.7f - column * 9f);
                            SetLoadTipsY(loadTips, 419.5f + row * 9f);
                            SetLoadTipsHeights(loadTips, Enumerable.Repeat(99.3f, GetChannelCount(loadTips)).ToArray());
                            SetLoadTipsChannels(loadTips, new int[] { 1 });
                            SetLoadTipsOffset(loadTips, 0f);
                            SetLoadTipsMode(loadTips, 1);
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = RunLoadTips(loadTips); });
                            if (result.Result != ResultType.Success) { return; }
                            if (!isRunning) { return; }

                            // This choice step sets only arm, channel, position, height, the first
                            // offset and a timeout of 5000. The fields the other cases set keep
                            // whatever the new object holds.
                            var choice = new ChoiceMParamWH();
                            SetChoiceArm(choice, MethodAction.Instance.ArmIds[0]);
                            SetChoiceChannel(choice, 1);
                            SetChoiceX(choice, 451.8f);
                            SetChoiceY(choice, 420.3f);
                            SetChoiceHeight(choice, 52.2f);
                            SetChoiceOffsetA(choice, 0f);
                            SetChoiceTimeout(choice, 5000);
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = RunChoice(choice); });
                            if (result.Result != ResultType.Success) { return; }
                            if (!isRunning) { return; }

                            var unloadTips = new UnloadTipsMParamWH();
                            SetUnloadArm(unloadTips, MethodAction.Instance.ArmIds[0]);
                            SetUnloadCount(unloadTips, 1);
                            // Same formula as the pickup, so the unload happens at the pickup
                            // position, at a height of 80.
                            SetUnloadX(unloadTips, 600.7f - column * 9f);
                            SetUnloadY(unloadTips, 419.5f + row * 9f);
                            SetUnloadHeights(unloadTips, Enumerable.Repeat(80f, GetUnloadCount(unloadTips)).ToArray());
                            SetUnloadChannels(unloadTips, new int[] { 1 });
                            SetUnloadOffset(unloadTips, 0f);
                            result = new HxResult();
                            // Nothing follows this step, so the case ends and the run is finished
                            // whatever result it returns.
                            await Task.Factory.StartNew(() => { result = RunUnloadTips(unloadTips); });
                        }
                        break;
                }

                // Reached when the chosen case has run all its steps.
                isRunning = false;
            }
            catch (Exception)
            {
                // Rethrows the exception unchanged after the finally block resets the flags.
                // Because the handler is async void, the exception surfaces through the WPF
                // dispatcher.
                throw;
            }
            finally
            {
                // Only the call that started the run clears the flags, and it does so on every
                // exit path: completion, a failed step, a stop, or an exception. Clearing
                // calibrationRunInProgress here is what lets the next click start a new run.
                if (started)
                {
                    isRunning = false;
                    calibrationRunInProgress = false;
                }
            }
        }
    }
}
