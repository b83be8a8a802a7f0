/*
 * Drives one of several fixed device sequences, chosen by the selected index of TipTestType. It
 * builds parameter objects through setter helpers and hands them to MethodAction.Instance calls
 * such as Ultrasonic, LoadTips, Choice, UnloadTips and Reset. Each device call runs on a
 * thread-pool task and is awaited, so the control stays responsive while the hardware works. The
 * same method both starts and stops a run: calling it while isRunning is set only clears that
 * flag, and the running sequence notices after its current step and exits. The runInProgress flag
 * covers the gap between a stop request and the end of the step still in flight, and a finally
 * block resets both flags on every exit of a started run.
 */
namespace DriverTest.UIView
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using DriverLib.Engine;
    using DriverTest.UIView.Common;

    public partial class DeviceCalibrationHXFX : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Set from the moment a run starts until its finally block runs. Unlike isRunning, a stop
        /// request does not clear it, so it stays true while the step that was in flight when the
        /// user stopped is still executing on the worker task.
        /// </summary>
        private bool runInProgress;

        /// <summary>
        /// Toggles a run. The first call with a valid selection starts the sequence for that index
        /// and awaits it to the end, while a call made during a run only asks it to stop and
        /// returns at once. A started run ends at the first step whose status is not OK, at the
        /// first stop check after a stop request, or when its case completes; this method itself
        /// shows nothing to the user on any of these exits.
        /// </summary>
        public async Task StartWorkflow()
        {
            // Shared by every step: each device call replaces it from inside its task lambda, and
            // the caller reads Result after the await, so only the latest step's status is ever
            // checked.
            HxResult result;

            // SelectedIndex is -1 when nothing is selected. Because this check comes before the
            // stop toggle, a call with no selection shows the message and returns without touching
            // isRunning, even while a run is active.
            if (TipTestType.SelectedIndex == -1)
            {
                UIHelper.ShowToastMsg("配置项错误。");
                return;
            }

            // The index is read once into a local, so changing the selection during a run does not
            // switch the case that is running.
            int tipType = TipTestType.SelectedIndex;
            result = new HxResult();

            // A second call while a run is active acts as the stop request. It returns before the
            // try block, so the finally there does not run for this call; the active run clears
            // both flags itself when it next checks isRunning and leaves.
            if (isRunning)
            {
                isRunning = false;
                return;
            }

            // A run that was stopped but whose current step has not finished yet blocks a new start.
            if (runInProgress)
            {
                // Returns with no message and without toggling anything; the user has to call
                // again once the in-flight step has ended and the finally block has cleared this
                // flag.
                return;
            }

            // Both flags are set before the first await, so a call arriving while the first step
            // runs sees isRunning and is treated as a stop request.
            isRunning = true;
            runInProgress = true;
            // Everything after the flags are set sits inside try so that the finally below runs on
            // a normal end, on an early return, and on an exception rethrown by an awaited task.
            try
            {
            // Each case is a linear list of steps. A step builds a fresh parameter object, runs
            // its device call through Task.Factory.StartNew, awaits it, then checks the status
            // first and the stop flag second. A stop request is therefore honoured only between
            // steps and never interrupts a call already running. Indexes 6 to 9 and any index
            // above 10 fall to default and do nothing.
            switch (tipType)
            {
                // Index 0 loads one tip and ends there. The Z array is sized from the count just
                // set: Repeat(101.3f, 1) gives [101.3], and tip index 1 is the only entry.
                case 0:
                    {
                        LoadTipsMParamWH loadParam = new LoadTipsMParamWH();
                        // ArmIds[0] selects the first arm in the list; every step in every case
                        // uses this same arm.
                        SetLoadTipsArm(loadParam, MethodAction.Instance.ArmIds[0]);
                        SetLoadTipsCount(loadParam, 1);
                        SetLoadTipsX(loadParam, 595.3f);
                        SetLoadTipsY(loadParam, 106.6f);
                        // This line reads the count back to size the Z array, so SetLoadTipsCount
                        // has to be called before it.
                        SetLoadTipsZ(loadParam, Enumerable.Repeat(101.3f, GetLoadTipsCount(loadParam)).ToArray());
                        SetLoadTipsIndexes(loadParam, new int[] { 1 });
                        SetLoadTipsOffset(loadParam, 0f);
                        SetLoadTipsMode(loadParam, 1);
                        result = new HxResult();
                        // The lambda runs the blocking LoadTips call on a pool thread and writes
                        // its return value into result; the await resumes this method once the
                        // call returns. If the call throws, the await rethrows and the finally
                        // block still clears the flags.
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.LoadTips(loadParam); });
                        // A non-OK status ends the whole run at once; the later steps of the case
                        // are skipped and the finally block resets the flags.
                        if (result.Result != ResultType.OK)
                        {
                            return;
                        }
                        // Checked after the status, so a stop requested during the call takes
                        // effect here, before any further device call is made.
                        if (!isRunning)
                        {
                            return;
                        }
                        break;
                    }
                // Index 1 runs the ultrasonic step, loads one tip at the same point as index 0,
                // then makes one Choice with tip 1 at X 75.5, Y 30, Z 50.
                case 1:
                    {
                        // The ultrasonic parameters are identical in cases 1 to 5, so a change to
                        // one copy has to be repeated in each of the others to keep the cases
                        // consistent.
                        UltrasonicMParam ultrasonicParam = new UltrasonicMParam();
                        SetUltrasonicSide(ultrasonicParam, "D");
                        SetUltrasonicX(ultrasonicParam, 75.5f);
                        SetUltrasonicY(ultrasonicParam, 62.65f);
                        SetUltrasonicChannel(ultrasonicParam, 1);
                        SetUltrasonicTime(ultrasonicParam, 2f);
                        SetUltrasonicSpeed(ultrasonicParam, 6f);
                        SetUltrasonicDepth(ultrasonicParam, 17.6f);
                        SetUltrasonicHeight(ultrasonicParam, 40f);
                        SetUltrasonicVolume(ultrasonicParam, 25f);
                        SetUltrasonicLevel(ultrasonicParam, 25f);
                        SetUltrasonicOffsetsX(ultrasonicParam, new float[] { -15f, 0f, 15f });
                        SetUltrasonicOffsetsY(ultrasonicParam, new float[] { -15f, 0f, 15f });
                        result = new HxResult();
                        // Ultrasonic is the first step of cases 1 to 5; a failure here ends the
                        // run before any tip is loaded.
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.Ultrasonic(ultrasonicParam); });
                        if (result.Result != ResultType.OK)
                        {
                            return;
                        }
                        if (!isRunning)
                        {
                            return;
                        }

                        LoadTipsMParamWH loadParam = new LoadTipsMParamWH();
                        SetLoadTipsArm(loadParam, MethodAction.Instance.ArmIds[0]);
                        SetLoadTipsCount(loadParam, 1);
                        SetLoadTipsX(loadParam, 595.3f);
                        SetLoadTipsY(loadParam, 106.6f);
                        SetLoadTipsZ(loadParam, Enumerable.Repeat(101.3f, GetLoadTipsCount(loadParam)).ToArray());
                        SetLoadTipsIndexes(loadParam, new int[] { 1 });
                        SetLoadTipsOffset(loadParam, 0f);
                        SetLoadTipsMode(loadParam, 1);
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.LoadTips(loadParam); });
                        if (result.Result != ResultType.OK)
                        {
                            return;
                        }
                        if (!isRunning)
                        {
                            return;
                        }

                        // Choice is given tip index 1, the same index LoadTips just used, and the
                        // same arm.
                        ChoiceMParamWH choiceParam = new ChoiceMParamWH();
                        SetChoiceArm(choiceParam, MethodAction.Instance.ArmIds[0]);
                        SetChoiceTipIndex(choiceParam, 1);
                        SetChoiceX(choiceParam, 75.5f);
                        SetChoiceY(choiceParam, 30f);
                        SetChoiceZ(choiceParam, 50f);
                        SetChoiceOffsetX(choiceParam, 0f);
                        SetChoiceDepth(choiceParam, 49f);
                        SetChoiceOffsetY(choiceParam, 0f);
                        SetChoiceOffsetZ(choiceParam, 0f);
                        SetChoiceSide(choiceParam, "D");
                        SetChoiceMechanismCode(choiceParam, "strMechanismCode");
                        SetChoiceEnabled(choiceParam, true);
                        SetChoiceRackIndex(choiceParam, 1);
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.Choice(choiceParam); });
                        if (result.Result != ResultType.OK)
                        {
                            return;
                        }
                        if (!isRunning)
                        {
                            return;
                        }
                        break;
                    }
                // Index 2 runs the ultrasonic step once, then repeats load, choice and unload ten
                // times, with a new load position on each pass.
                case 2:
                    {
                        UltrasonicMParam ultrasonicParam = new UltrasonicMParam();
                        SetUltrasonicSide(ultrasonicParam, "D");
                        SetUltrasonicX(ultrasonicParam, 75.5f);
                        SetUltrasonicY(ultrasonicParam, 62.65f);
                        SetUltrasonicChannel(ultrasonicParam, 1);
                        SetUltrasonicTime(ultrasonicParam, 2f);
                        SetUltrasonicSpeed(ultrasonicParam, 6f);
                        SetUltrasonicDepth(ultrasonicParam, 17.6f);
                        SetUltrasonicHeight(ultrasonicParam, 40f);
                        SetUltrasonicVolume(ultrasonicParam, 25f);
                        SetUltrasonicLevel(ultrasonicParam, 25f);
                        SetUltrasonicOffsetsX(ultrasonicParam, new float[] { -15f, 0f, 15f });
                        SetUltrasonicOffsetsY(ultrasonicParam, new float[] { -15f, 0f, 15f });
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.Ultrasonic(ultrasonicParam); });
                        if (result.Result != ResultType.OK)
                        {
                            return;
                        }
                        if (!isRunning)
                        {
                            return;
                        }

                        // i runs from 0 to 9, and only the load X depends on it: X = 595.3 - 9i,
                        // so pass 0 loads at 595.3, pass 1 at 586.3 and pass 9 at 514.3, with Y
                        // fixed at 106.6. A failure or stop in any pass leaves the remaining
                        // passes unrun.
                        for (int i = 0; i < 10; i++)
                        {
                            LoadTipsMParamWH loadParam = new LoadTipsMParamWH();
                            SetLoadTipsArm(loadParam, MethodAction.Instance.ArmIds[0]);
                            SetLoadTipsCount(loadParam, 1);
                            SetLoadTipsX(loadParam, 595.3f - i * 9f);
                            SetLoadTipsY(loadParam, 106.6f);
                            SetLoadTipsZ(loadParam, Enumerable.Repeat(101.3f, GetLoadTipsCount(loadParam)).ToArray());
                            SetLoadTipsIndexes(loadParam, new int[] { 1 });
                            SetLoadTipsOffset(loadParam, 0f);
                            SetLoadTipsMode(loadParam, 1);
                            result = new HxResult();
                            // Each pass awaits its own LoadTips before starting its Choice, so no
                            // two device calls of this method ever overlap.
                            await Task.Factory.StartNew(() => { result = MethodAction.Instance.LoadTips(loadParam); });
                            if (result.Result != ResultType.OK)
                            {
                                return;
                            }
                            if (!isRunning)
                            {
                                return;
                            }

                            ChoiceMParamWH choiceParam = new ChoiceMParamWH();
                            SetChoiceArm(choiceParam, MethodAction.Instance.ArmIds[0]);
                            SetChoiceTipIndex(choiceParam, 1);
                            SetChoiceX(choiceParam, 75.5f);
                            SetChoiceY(choiceParam, 30f);
                            SetChoiceZ(choiceParam, 50f);
                            SetChoiceOffsetX(choiceParam, 0f);
                            SetChoiceDepth(choiceParam, 49f);
                            SetChoiceOffsetY(choiceParam, 0f);
                            SetChoiceOffsetZ(choiceParam, 0f);
                            SetChoiceSide(choiceParam, "D");
                            SetChoiceMechanismCode(choiceParam, "strMechanismCode");
                            SetChoiceEnabled(choiceParam, true);
                            SetChoiceRackIndex(choiceParam, 1);
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = MethodAction.Instance.Choice(choiceParam); });
                            if (result.Result != ResultType.OK)
                            {
                                return;
                            }
                            if (!isRunning)
                            {
                                return;
                            }

                            // Unloading ends each pass, so the next pass's LoadTips follows an
                            // UnloadTips rather than another LoadTips.
                            UnloadTipsMParamWH unloadParam = new UnloadTipsMParamWH();
                            SetUnloadTipsArm(unloadParam, MethodAction.Instance.ArmIds[0]);
                            SetUnloadTipsCount(unloadParam, 1);
                            SetUnloadTipsX(unloadParam, 75.5f);
                            SetUnloadTipsY(unloadParam, 240f);
                            SetUnloadTipsZ(unloadParam, Enumerable.Repeat(100f, GetUnloadTipsCount(unloadParam)).ToArray());
                            // Range(1, 1) gives [1] and Repeat(100f, 1) gives [100], both sized
                            // from the count of 1 set just above.
                            SetUnloadTipsIndexes(unloadParam, Enumerable.Range(1, GetUnloadTipsCount(unloadParam)).ToArray());
                            SetUnloadTipsOffset(unloadParam, 0f);
                            result = new HxResult();
                            // A failed unload stops the loop partway; passes already completed are
                            // neither repeated nor undone.
                            await Task.Factory.StartNew(() => { result = MethodAction.Instance.UnloadTips(unloadParam); });
                            if (result.Result != ResultType.OK)
                            {
                                return;
                            }
                            if (!isRunning)
                            {
                                return;
                            }
                        }
                        break;
                    }
                // Index 3 loads a single tip once, then ten times runs Reset followed by a Choice
                // at X 75.5, Y 35, Z 50. No step in this case unloads the tip.
                case 3:
                    {
                        UltrasonicMParam ultrasonicParam = new UltrasonicMParam();
                        SetUltrasonicSide(ultrasonicParam, "D");
                        SetUltrasonicX(ultrasonicParam, 75.5f);
                        SetUltrasonicY(ultrasonicParam, 62.65f);
                        SetUltrasonicChannel(ultrasonicParam, 1);
                        SetUltrasonicTime(ultrasonicParam, 2f);
                        SetUltrasonicSpeed(ultrasonicParam, 6f);
                        SetUltrasonicDepth(ultrasonicParam, 17.6f);
                        SetUltrasonicHeight(ultrasonicParam, 40f);
                        SetUltrasonicVolume(ultrasonicParam, 25f);
                        SetUltrasonicLevel(ultrasonicParam, 25f);
                        SetUltrasonicOffsetsX(ultrasonicParam, new float[] { -15f, 0f, 15f });
                        SetUltrasonicOffsetsY(ultrasonicParam, new float[] { -15f, 0f, 15f });
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.Ultrasonic(ultrasonicParam); });
                        if (result.Result != ResultType.OK)
                        {
                            return;
                        }
                        if (!isRunning)
                        {
                            return;
                        }

                        LoadTipsMParamWH loadParam = new LoadTipsMParamWH();
                        SetLoadTipsArm(loadParam, MethodAction.Instance.ArmIds[0]);
                        SetLoadTipsCount(loadParam, 1);
                        SetLoadTipsX(loadParam, 595.3f);
                        SetLoadTipsY(loadParam, 106.6f);
                        SetLoadTipsZ(loadParam, Enumerable.Repeat(101.3f, GetLoadTipsCount(loadParam)).ToArray());
                        SetLoadTipsIndexes(loadParam, new int[] { 1 });
                        SetLoadTipsOffset(loadParam, 0f);
                        SetLoadTipsMode(loadParam, 1);
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.LoadTips(loadParam); });
                        if (result.Result != ResultType.OK)
                        {
                            return;
                        }
                        if (!isRunning)
                        {
                            return;
                        }

                        // Reset comes before every Choice, including the first, and takes no
                        // parameters; a failed Reset ends the run like any other step.
                        for (int i = 0; i < 10; i++)
                        {
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = MethodAction.Instance.Reset(); });
                            if (result.Result != ResultType.OK)
                            {
                                return;
                            }
                            if (!isRunning)
                            {
                                return;
                            }

                            ChoiceMParamWH choiceParam = new ChoiceMParamWH();
                            SetChoiceArm(choiceParam, MethodAction.Instance.ArmIds[0]);
                            SetChoiceTipIndex(choiceParam, 1);
                            SetChoiceX(choiceParam, 75.5f);
                            SetChoiceY(choiceParam, 35f);
                            SetChoiceZ(choiceParam, 50f);
                            SetChoiceOffsetX(choiceParam, 0f);
                            SetChoiceDepth(choiceParam, 49f);
                            SetChoiceOffsetY(choiceParam, 0f);
                            SetChoiceOffsetZ(choiceParam, 0f);
                            SetChoiceSide(choiceParam, "D");
                            SetChoiceMechanismCode(choiceParam, "strMechanismCode");
                            SetChoiceEnabled(choiceParam, true);
                            SetChoiceRackIndex(choiceParam, 1);
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = MethodAction.Instance.Choice(choiceParam); });
                            if (result.Result != ResultType.OK)
                            {
                                return;
                            }
                            if (!isRunning)
                            {
                                return;
                            }
                        }
                        break;
                    }
                // Index 4 loads six tips at once, makes one Choice per tip at rising Y, makes one
                // extra Choice with the first tip, then unloads all six.
                case 4:
                    {
                        UltrasonicMParam ultrasonicParam = new UltrasonicMParam();
                        SetUltrasonicSide(ultrasonicParam, "D");
                        SetUltrasonicX(ultrasonicParam, 75.5f);
                        SetUltrasonicY(ultrasonicParam, 62.65f);
                        SetUltrasonicChannel(ultrasonicParam, 1);
                        SetUltrasonicTime(ultrasonicParam, 2f);
                        SetUltrasonicSpeed(ultrasonicParam, 6f);
                        SetUltrasonicDepth(ultrasonicParam, 17.6f);
                        SetUltrasonicHeight(ultrasonicParam, 40f);
                        SetUltrasonicVolume(ultrasonicParam, 25f);
                        SetUltrasonicLevel(ultrasonicParam, 25f);
                        SetUltrasonicOffsetsX(ultrasonicParam, new float[] { -15f, 0f, 15f });
                        SetUltrasonicOffsetsY(ultrasonicParam, new float[] { -15f, 0f, 15f });
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.Ultrasonic(ultrasonicParam); });
                        if (result.Result != ResultType.OK)
                        {
                            return;
                        }
                        if (!isRunning)
                        {
                            return;
                        }

                        LoadTipsMParamWH loadParam = new LoadTipsMParamWH();
                        SetLoadTipsArm(loadParam, MethodAction.Instance.ArmIds[0]);
                        // With a count of 6, the Z array becomes six copies of 101.3 and Range(1,
                        // 6) gives tip indexes [1, 2, 3, 4, 5, 6].
                        SetLoadTipsCount(loadParam, 6);
                        SetLoadTipsX(loadParam, 595.3f);
                        SetLoadTipsY(loadParam, 106.6f);
                        SetLoadTipsZ(loadParam, Enumerable.Repeat(101.3f, GetLoadTipsCount(loadParam)).ToArray());
                        SetLoadTipsIndexes(loadParam, Enumerable.Range(1, GetLoadTipsCount(loadParam)).ToArray());
                        SetLoadTipsOffset(loadParam, 0f);
                        SetLoadTipsMode(loadParam, 1);
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.LoadTips(loadParam); });
                        if (result.Result != ResultType.OK)
                        {
                            return;
                        }
                        if (!isRunning)
                        {
                            return;
                        }

                        // One ChoiceMParamWH is reused by every pass of the loop below. Each pass
                        // sets the same fields again, so no pass depends on values left by the
                        // previous one.
                        ChoiceMParamWH choiceParam = new ChoiceMParamWH();
                        // Pass i uses the i-th loaded tip and Y = 30 + 2i: tip 1 at Y 30, tip 2 at
                        // 32, and so on up to tip 6 at 40. The loop bound reads the load count, so
                        // changing that count changes how many choices run.
                        for (int i = 0; i < GetLoadTipsCount(loadParam); i++)
                        {
                            SetChoiceArm(choiceParam, MethodAction.Instance.ArmIds[0]);
                            SetChoiceTipIndex(choiceParam, GetLoadTipsIndexes(loadParam)[i]);
                            SetChoiceX(choiceParam, 75.5f);
                            SetChoiceY(choiceParam, 30f + i * 2f);
                            SetChoiceZ(choiceParam, 50f);
                            SetChoiceOffsetX(choiceParam, 0f);
                            SetChoiceDepth(choiceParam, 49f);
                            SetChoiceOffsetY(choiceParam, 0f);
                            SetChoiceOffsetZ(choiceParam, 0f);
                            SetChoiceSide(choiceParam, "D");
                            SetChoiceMechanismCode(choiceParam, "strMechanismCode");
                            SetChoiceEnabled(choiceParam, true);
                            SetChoiceRackIndex(choiceParam, 1);
                            result = new HxResult();
                            // The lambda captures the shared choiceParam. Each await finishes
                            // before the next pass changes it, so every call sees the values set
                            // for its own pass.
                            await Task.Factory.StartNew(() => { result = MethodAction.Instance.Choice(choiceParam); });
                            if (result.Result != ResultType.OK)
                            {
                                return;
                            }
                            if (!isRunning)
                            {
                                return;
                            }
                        }

                        // A fresh object is used for the extra Choice with the first loaded tip.
                        // Its Y continues the loop's spacing: 30 + 6 * 2 = 42, one step past the
                        // last pass at 40.
                        choiceParam = new ChoiceMParamWH();
                        SetChoiceArm(choiceParam, MethodAction.Instance.ArmIds[0]);
                        SetChoiceTipIndex(choiceParam, GetLoadTipsIndexes(loadParam)[0]);
                        SetChoiceX(choiceParam, 75.5f);
                        SetChoiceY(choiceParam, 30f + GetLoadTipsCount(loadParam) * 2f);
                        SetChoiceZ(choiceParam, 50f);
                        SetChoiceOffsetX(choiceParam, 0f);
                        SetChoiceDepth(choiceParam, 49f);
                        SetChoiceOffsetY(choiceParam, 0f);
                        SetChoiceOffsetZ(choiceParam, 0f);
                        SetChoiceSide(choiceParam, "D");
                        SetChoiceMechanismCode(choiceParam, "strMechanismCode");
                        SetChoiceEnabled(choiceParam, true);
                        SetChoiceRackIndex(choiceParam, 1);
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.Choice(choiceParam); });
                        if (result.Result != ResultType.OK)
                        {
                            return;
                        }
                        if (!isRunning)
                        {
                            return;
                        }

                        // Unload count and indexes both come from loadParam, so all six tips
                        // loaded above are unloaded together. Z is six copies of 90, lower than
                        // the 100 used by index 2.
                        UnloadTipsMParamWH unloadParam = new UnloadTipsMParamWH();
                        SetUnloadTipsArm(unloadParam, MethodAction.Instance.ArmIds[0]);
                        SetUnloadTipsCount(unloadParam, GetLoadTipsCount(loadParam));
                        SetUnloadTipsX(unloadParam, 75.5f);
                        SetUnloadTipsY(unloadParam, 240f);
                        SetUnloadTipsZ(unloadParam, Enumerable.Repeat(90f, GetUnloadTipsCount(unloadParam)).ToArray());
                        SetUnloadTipsIndexes(unloadParam, GetLoadTipsIndexes(loadParam));
                        SetUnloadTipsOffset(unloadParam, 0f);
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.UnloadTips(unloadParam); });
                        if (result.Result != ResultType.OK)
                        {
                            return;
                        }
                        if (!isRunning)
                        {
                            return;
                        }
                        break;
                    }
                // Index 5 matches index 4 step for step, except for the tip indexes that LoadTips
                // receives.
                case 5:
                    {
                        UltrasonicMParam ultrasonicParam = new UltrasonicMParam();
                        SetUltrasonicSide(ultrasonicParam, "D");
                        SetUltrasonicX(ultrasonicParam, 75.5f);
                        SetUltrasonicY(ultrasonicParam, 62.65f);
                        SetUltrasonicChannel(ultrasonicParam, 1);
                        SetUltrasonicTime(ultrasonicParam, 2f);
                        SetUltrasonicSpeed(ultrasonicParam, 6f);
                        SetUltrasonicDepth(ultrasonicParam, 17.6f);
                        SetUltrasonicHeight(ultrasonicParam, 40f);
                        SetUltrasonicVolume(ultrasonicParam, 25f);
                        SetUltrasonicLevel(ultrasonicParam, 25f);
                        SetUltrasonicOffsetsX(ultrasonicParam, new float[] { -15f, 0f, 15f });
                        SetUltrasonicOffsetsY(ultrasonicParam, new float[] { -15f, 0f, 15f });
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.Ultrasonic(ultrasonicParam); });
                        if (result.Result != ResultType.OK)
                        {
                            return;
                        }
                        if (!isRunning)
                        {
                            return;
                        }

                        LoadTipsMParamWH loadParam = new LoadTipsMParamWH();
                        SetLoadTipsArm(loadParam, MethodAction.Instance.ArmIds[0]);
                        SetLoadTipsCount(loadParam, 6);
                        SetLoadTipsX(loadParam, 595.3f);
                        SetLoadTipsY(loadParam, 106.6f);
                        SetLoadTipsZ(loadParam, Enumerable.Repeat(101.3f, GetLoadTipsCount(loadParam)).ToArray());
                        // Range(3, 6) gives [3, 4, 5, 6, 7, 8], so the six tips are numbered from
                        // 3 rather than from 1 as in index 4.
                        SetLoadTipsIndexes(loadParam, Enumerable.Range(3, GetLoadTipsCount(loadParam)).ToArray());
                        SetLoadTipsOffset(loadParam, 0f);
                        SetLoadTipsMode(loadParam, 1);
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.LoadTips(loadParam); });
                        if (result.Result != ResultType.OK)
                        {
                            return;
                        }
                        if (!isRunning)
                        {
                            return;
                        }

                        ChoiceMParamWH choiceParam = new ChoiceMParamWH();
                        // The loop pairs tip 3 with Y 30, tip 4 with Y 32, and so on up to tip 8
                        // at Y 40.
                        for (int i = 0; i < GetLoadTipsCount(loadParam); i++)
                        {
                            SetChoiceArm(choiceParam, MethodAction.Instance.ArmIds[0]);
                            SetChoiceTipIndex(choiceParam, GetLoadTipsIndexes(loadParam)[i]);
                            SetChoiceX(choiceParam, 75.5f);
                            SetChoiceY(choiceParam, 30f + i * 2f);
                            SetChoiceZ(choiceParam, 50f);
                            SetChoiceOffsetX(choiceParam, 0f);
                            SetChoiceDepth(choiceParam, 49f);
                            SetChoiceOffsetY(choiceParam, 0f);
                            SetChoiceOffsetZ(choiceParam, 0f);
                            SetChoiceSide(choiceParam, "D");
                            SetChoiceMechanismCode(choiceParam, "strMechanismCode");
                            SetChoiceEnabled(choiceParam, true);
                            SetChoiceRackIndex(choiceParam, 1);
                            result = new HxResult();
                            await Task.Factory.StartNew(() => { result = MethodAction.Instance.Choice(choiceParam); });
                            if (result.Result != ResultType.OK)
                            {
                                return;
                            }
                            if (!isRunning)
                            {
                                return;
                            }
                        }

                        // The extra Choice uses indexes[0], which is 3 here, at Y 30 + 6 * 2 = 42.
                        choiceParam = new ChoiceMParamWH();
                        SetChoiceArm(choiceParam, MethodAction.Instance.ArmIds[0]);
                        SetChoiceTipIndex(choiceParam, GetLoadTipsIndexes(loadParam)[0]);
                        SetChoiceX(choiceParam, 75.5f);
                        SetChoiceY(choiceParam, 30f + GetLoadTipsCount(loadParam) * 2f);
                        SetChoiceZ(choiceParam, 50f);
                        SetChoiceOffsetX(choiceParam, 0f);
                        SetChoiceDepth(choiceParam, 49f);
                        SetChoiceOffsetY(choiceParam, 0f);
                        SetChoiceOffsetZ(choiceParam, 0f);
                        SetChoiceSide(choiceParam, "D");
                        SetChoiceMechanismCode(choiceParam, "strMechanismCode");
                        SetChoiceEnabled(choiceParam, true);
                        SetChoiceRackIndex(choiceParam, 1);
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.Choice(choiceParam); });
                        if (result.Result != ResultType.OK)
                        {
                            return;
                        }
                        if (!isRunning)
                        {
                            return;
                        }

                        UnloadTipsMParamWH unloadParam = new UnloadTipsMParamWH();
                        SetUnloadTipsArm(unloadParam, MethodAction.Instance.ArmIds[0]);
                        SetUnloadTipsCount(unloadParam, GetLoadTipsCount(loadParam));
                        SetUnloadTipsX(unloadParam, 75.5f);
                        SetUnloadTipsY(unloadParam, 240f);
                        SetUnloadTipsZ(unloadParam, Enumerable.Repeat(90f, GetUnloadTipsCount(unloadParam)).ToArray());
                        // The unload reuses the index list [3..8], so the tips it names are
                        // exactly those loaded above.
                        SetUnloadTipsIndexes(unloadParam, GetLoadTipsIndexes(loadParam));
                        SetUnloadTipsOffset(unloadParam, 0f);
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.UnloadTips(unloadParam); });
                        if (result.Result != ResultType.OK)
                        {
                            return;
                        }
                        if (!isRunning)
                        {
                            return;
                        }
                        break;
                    }
                // Index 10 loads one tip, runs a single Choice with a delay, and unloads the tip
                // at the point where it was loaded.
                case 10:
                    {
                        // row and column stay 0 in this case, so the formulas below reduce to the
                        // base point: X = 600.7 - 0 * 9 = 600.7 and Y = 419.5 + 0 * 9 = 419.5.
                        // Other values would move the point 9 along X per row and 9 along Y per
                        // column.
                        int column = 0;
                        int row = 0;

                        LoadTipsMParamWH loadParam = new LoadTipsMParamWH();
                        SetLoadTipsArm(loadParam, MethodAction.Instance.ArmIds[0]);
                        SetLoadTipsCount(loadParam, 1);
                        SetLoadTipsX(loadParam, 600.7f - row * 9f);
                        SetLoadTipsY(loadParam, 419.5f + column * 9f);
                        SetLoadTipsZ(loadParam, Enumerable.Repeat(99.3f, GetLoadTipsCount(loadParam)).ToArray());
                        SetLoadTipsIndexes(loadParam, new int[] { 1 });
                        SetLoadTipsOffset(loadParam, 0f);
                        SetLoadTipsMode(loadParam, 1);
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.LoadTips(loadParam); });
                        if (result.Result != ResultType.OK)
                        {
                            return;
                        }
                        if (!isRunning)
                        {
                            return;
                        }

                        // Unlike the other cases, this Choice sets only arm, tip, position, X
                        // offset and a delay of 5000. Depth, side, mechanism code, Y and Z
                        // offsets, enabled state and rack index are left as the new object holds
                        // them.
                        ChoiceMParamWH choiceParam = new ChoiceMParamWH();
                        SetChoiceArm(choiceParam, MethodAction.Instance.ArmIds[0]);
                        SetChoiceTipIndex(choiceParam, 1);
                        SetChoiceX(choiceParam, 451.8f);
                        SetChoiceY(choiceParam, 420.3f);
                        SetChoiceZ(choiceParam, 52.2f);
                        SetChoiceOffsetX(choiceParam, 0f);
                        SetChoiceDelay(choiceParam, 5000);
                        result = new HxResult();
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.Choice(choiceParam); });
                        if (result.Result != ResultType.OK)
                        {
                            return;
                        }
                        if (!isRunning)
                        {
                            return;
                        }

                        UnloadTipsMParamWH unloadParam = new UnloadTipsMParamWH();
                        SetUnloadTipsArm(unloadParam, MethodAction.Instance.ArmIds[0]);
                        SetUnloadTipsCount(unloadParam, 1);
                        // Uses the same row and column formulas as the load, so the tip goes back
                        // to X 600.7, Y 419.5, at Z 80 instead of the load's 99.3.
                        SetUnloadTipsX(unloadParam, 600.7f - row * 9f);
                        SetUnloadTipsY(unloadParam, 419.5f + column * 9f);
                        SetUnloadTipsZ(unloadParam, Enumerable.Repeat(80f, GetUnloadTipsCount(unloadParam)).ToArray());
                        SetUnloadTipsIndexes(unloadParam, new int[] { 1 });
                        SetUnloadTipsOffset(unloadParam, 0f);
                        result = new HxResult();
                        // The switch ends right after this call with no status or stop check, so
                        // its outcome does not change what happens next; the finally block clears
                        // the flags either way.
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.UnloadTips(unloadParam); });
                        break;
                    }
                // Reached for indexes 6 to 9 and any index above 10. No device call is made, and
                // the finally block clears the flags that were just set.
                default:
                    break;
            }
            }
            finally
            {
                // Every way out of the run, including a failed step or a thrown error, clears the
                // flags.
                isRunning = false;
                // Clearing runInProgress here, after the last step has returned, is what lets the
                // next call start a new run instead of being turned away.
                runInProgress = false;
            }
        }
    }
}
