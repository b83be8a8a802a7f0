/*
 * Runs a tip-handling test sequence on the first arm, picked by the TipTestType selection, and
 * works as a start/stop toggle. Test20 builds parameter objects with the static Create and Fill
 * helpers, sends each one to a StepA call inside a started task, awaits it, and then asks
 * CanContinue whether to go on. Steps run strictly in order, and each is sent only after the
 * previous checked step returned success. Shared state is the IsTesting flag and tipTestRunId: a
 * press during a run clears the flag, and the run id lets a replaced run stop without touching the
 * flag of the run that replaced it.
 */
using System.Linq;
using System.Threading.Tasks;
using PropertyChanged;
using System;
using DriverLib.Engine;
using System.Windows.Controls;
using System.Windows;
using DriverManager;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationElisa.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationElisa : UserControl
    {
        /// <summary>
        /// Counts started runs. Only equality with a copy taken at start is tested, so wrapping
        /// past int.MaxValue still tells the current run from older ones.
        /// </summary>
        private int tipTestRunId;

        /// <summary>
        /// Works as a toggle. A press with no run in progress starts the sequence for the selected
        /// index. A press during a run only clears IsTesting and returns, and the running sequence
        /// sees this at its next CanContinue check, after its current step finishes. An index
        /// without a case falls to default, runs no step and clears IsTesting at the end.
        /// </summary>
        public async Task Test20()
        {
            HxResult hxResult;
            // SelectedIndex is -1 when nothing is selected. This check comes before the toggle, so
            // with no selection even a stop press only logs the error and leaves IsTesting as it
            // is.
            if (TipTestType.SelectedIndex == -1)
            {
                Method.Error("2.11.【载入枪头】:枪头测试实验类型配置不正确!");
                return;
            }
            int tipTestType = TipTestType.SelectedIndex; //1-实验方式 2-公共方式 3-废液方式 4-试剂方式 
            hxResult = new HxResult();

            // The stop branch takes no run id, so the running sequence keeps its id and sees
            // IsTesting false in CanContinue.
            if (IsTesting)
            {
                IsTesting = false;
                return;
            }
            // The flag is set before the first await, so a second press during the first step
            // counts as a stop.
            IsTesting = true;
            // Numbers this run: a run stopped and started again while its step runs ends in
            // CanContinue instead of going on beside the new one.
            int runId = ++tipTestRunId;

            switch (tipTestType)
            {
                case 0:
                    {
                        // Loads a single tip into tube 1 with no ultrasonic step first, at the
                        // same X and Y that cases 1, 3, 4 and 5 load at.
                        LoadTipsMParamWH loadTips = CreateLoadTipsParam(1, 595.3f, 106.6f, 101.3f, 1);
                        hxResult = new HxResult();
                        // Every step follows this pattern. The StepA call runs inside the started
                        // task and writes hxResult through the closure, and the await finishes
                        // before CanContinue reads that value.
                        await Task.Factory.StartNew(() => { hxResult = DriverLib.MethodColleciton.StepA.LoadTips(loadTips); });
                        if (!CanContinue(hxResult, runId))
                        {
                            return;
                        }
                        break;
                    }
                // Runs ultrasonic, then loads one tip into tube 1, then does one Choice at Y 30.
                case 1:
                    {
                        UltrasonicMParam ultrasonic = CreateUltrasonicParam();
                        hxResult = new HxResult();
                        await Task.Factory.StartNew(() => { hxResult = DriverLib.MethodColleciton.StepA.Ultrasonic(ultrasonic); });
                        if (!CanContinue(hxResult, runId))
                        {
                            return;
                        }

                        LoadTipsMParamWH loadTips = CreateLoadTipsParam(1, 595.3f, 106.6f, 101.3f, 1);
                        hxResult = new HxResult();
                        await Task.Factory.StartNew(() => { hxResult = DriverLib.MethodColleciton.StepA.LoadTips(loadTips); });
                        if (!CanContinue(hxResult, runId))
                        {
                            return;
                        }

                        ChoiceMParamWH choice = new ChoiceMParamWH();
                        FillChoiceParam(choice, 1, 30f);
                        hxResult = new HxResult();
                        await Task.Factory.StartNew(() => { hxResult = DriverLib.MethodColleciton.StepA.Choice(choice); });
                        if (!CanContinue(hxResult, runId))
                        {
                            return;
                        }
                        break;
                    }
                case 2:
                    {
                        UltrasonicMParam ultrasonic = CreateUltrasonicParam();
                        hxResult = new HxResult();
                        await Task.Factory.StartNew(() => { hxResult = DriverLib.MethodColleciton.StepA.Ultrasonic(ultrasonic); });
                        if (!CanContinue(hxResult, runId))
                        {
                            return;
                        }

                        // Runs ten load, choice and unload cycles with one tip each, and the load
                        // X drops by 9 per cycle: i = 0 loads at 595.3 and i = 9 at 595.3 - 81 =
                        // 514.3. Every unload uses X 75.5, Y 240 and depth 100.
                        for (int i = 0; i < 10; i++)
                        {
                            LoadTipsMParamWH loadTips = CreateLoadTipsParam(1, 595.3f - i * 9f, 106.6f, 101.3f, 1);
                            hxResult = new HxResult();
                            await Task.Factory.StartNew(() => { hxResult = DriverLib.MethodColleciton.StepA.LoadTips(loadTips); });
                            if (!CanContinue(hxResult, runId))
                            {
                                return;
                            }

                            ChoiceMParamWH choice = new ChoiceMParamWH();
                            FillChoiceParam(choice, 1, 30f);
                            hxResult = new HxResult();
                            await Task.Factory.StartNew(() => { hxResult = DriverLib.MethodColleciton.StepA.Choice(choice); });
                            if (!CanContinue(hxResult, runId))
                            {
                                return;
                            }

                            UnloadTipsMParamWH unloadTips = CreateUnloadTipsParam(1, 75.5f, 240f, 100f, new int[] { 1 });
                            hxResult = new HxResult();
                            await Task.Factory.StartNew(() => { hxResult = DriverLib.MethodColleciton.StepA.UnloadTips(unloadTips); });
                            if (!CanContinue(hxResult, runId))
                            {
                                return;
                            }
                        }
                        break;
                    }
                case 3:
                    {
                        UltrasonicMParam ultrasonic = CreateUltrasonicParam();
                        hxResult = new HxResult();
                        await Task.Factory.StartNew(() => { hxResult = DriverLib.MethodColleciton.StepA.Ultrasonic(ultrasonic); });
                        if (!CanContinue(hxResult, runId))
                        {
                            return;
                        }

                        LoadTipsMParamWH loadTips = CreateLoadTipsParam(1, 595.3f, 106.6f, 101.3f, 1);
                        hxResult = new HxResult();
                        await Task.Factory.StartNew(() => { hxResult = DriverLib.MethodColleciton.StepA.LoadTips(loadTips); });
                        if (!CanContinue(hxResult, runId))
                        {
                            return;
                        }

                        // One tip stays loaded for ten rounds of ultrasonic plus Choice at Y 35.
                        // Each round resends the same ultrasonic object built before the load.
                        for (int i = 0; i < 10; i++)
                        {
                            hxResult = new HxResult();
                            await Task.Factory.StartNew(() => { hxResult = DriverLib.MethodColleciton.StepA.Ultrasonic(ultrasonic); });
                            if (!CanContinue(hxResult, runId))
                            {
                                return;
                            }

                            ChoiceMParamWH choice = new ChoiceMParamWH();
                            FillChoiceParam(choice, 1, 35f);
                            hxResult = new HxResult();
                            await Task.Factory.StartNew(() => { hxResult = DriverLib.MethodColleciton.StepA.Choice(choice); });
                            if (!CanContinue(hxResult, runId))
                            {
                                return;
                            }
                        }
                        break;
                    }
                case 4:
                    {
                        UltrasonicMParam ultrasonic = CreateUltrasonicParam();
                        hxResult = new HxResult();
                        await Task.Factory.StartNew(() => { hxResult = DriverLib.MethodColleciton.StepA.Ultrasonic(ultrasonic); });
                        if (!CanContinue(hxResult, runId))
                        {
                            return;
                        }

                        // Loads six tips into tubes 1 to 6, because Range(1, 6) fills TubeSet.
                        LoadTipsMParamWH loadTips = CreateLoadTipsParam(6, 595.3f, 106.6f, 101.3f, 1);
                        hxResult = new HxResult();
                        await Task.Factory.StartNew(() => { hxResult = DriverLib.MethodColleciton.StepA.LoadTips(loadTips); });
                        if (!CanContinue(hxResult, runId))
                        {
                            return;
                        }

                        ChoiceMParamWH choice = new ChoiceMParamWH();
                        // The same choice object is refilled for each tip. FillChoiceParam
                        // rewrites every field it sets, so nothing from the previous tip carries
                        // over in those fields. Y rises by 2 per tip: tube 1 at 30 and tube 6 at
                        // 40.
                        for (int i = 0; i < loadTips.TipCount; i++)
                        {
                            FillChoiceParam(choice, loadTips.TubeSet[i], 30f + i * 2f);
                            hxResult = new HxResult();
                            await Task.Factory.StartNew(() => { hxResult = DriverLib.MethodColleciton.StepA.Choice(choice); });
                            if (!CanContinue(hxResult, runId))
                            {
                                return;
                            }
                        }

                        choice = new ChoiceMParamWH();
                        // One extra Choice goes back to the first tube, with Y continuing the
                        // series: 30 + 6 * 2 = 42.
                        FillChoiceParam(choice, loadTips.TubeSet[0], 30f + loadTips.TipCount * 2f);
                        hxResult = new HxResult();
                        await Task.Factory.StartNew(() => { hxResult = DriverLib.MethodColleciton.StepA.Choice(choice); });
                        if (!CanContinue(hxResult, runId))
                        {
                            return;
                        }

                        // Unloads all the loaded tips with the tube list they were loaded into,
                        // each at depth 90.
                        UnloadTipsMParamWH unloadTips = CreateUnloadTipsParam(loadTips.TipCount, 75.5f, 240f, 90f, loadTips.TubeSet);
                        hxResult = new HxResult();
                        await Task.Factory.StartNew(() => { hxResult = DriverLib.MethodColleciton.StepA.UnloadTips(unloadTips); });
                        if (!CanContinue(hxResult, runId))
                        {
                            return;
                        }
                        break;
                    }
                case 5:
                    {
                        UltrasonicMParam ultrasonic = CreateUltrasonicParam();
                        hxResult = new HxResult();
                        await Task.Factory.StartNew(() => { hxResult = DriverLib.MethodColleciton.StepA.Ultrasonic(ultrasonic); });
                        if (!CanContinue(hxResult, runId))
                        {
                            return;
                        }

                        // Runs the same sequence as case 4 but with firstTube 3, so TubeSet is 3
                        // to 8. The per-tip Choice covers tubes 3 to 8 at Y 30 to 40, and the
                        // extra one goes to tube 3 at Y 42.
                        LoadTipsMParamWH loadTips = CreateLoadTipsParam(6, 595.3f, 106.6f, 101.3f, 3);
                        hxResult = new HxResult();
                        await Task.Factory.StartNew(() => { hxResult = DriverLib.MethodColleciton.StepA.LoadTips(loadTips); });
                        if (!CanContinue(hxResult, runId))
                        {
                            return;
                        }

                        ChoiceMParamWH choice = new ChoiceMParamWH();
                        for (int i = 0; i < loadTips.TipCount; i++)
                        {
                            FillChoiceParam(choice, loadTips.TubeSet[i], 30f + i * 2f);
                            hxResult = new HxResult();
                            await Task.Factory.StartNew(() => { hxResult = DriverLib.MethodColleciton.StepA.Choice(choice); });
                            if (!CanContinue(hxResult, runId))
                            {
                                return;
                            }
                        }

                        choice = new ChoiceMParamWH();
                        FillChoiceParam(choice, loadTips.TubeSet[0], 30f + loadTips.TipCount * 2f);
                        hxResult = new HxResult();
                        await Task.Factory.StartNew(() => { hxResult = DriverLib.MethodColleciton.StepA.Choice(choice); });
                        if (!CanContinue(hxResult, runId))
                        {
                            return;
                        }

                        UnloadTipsMParamWH unloadTips = CreateUnloadTipsParam(loadTips.TipCount, 75.5f, 240f, 90f, loadTips.TubeSet);
                        hxResult = new HxResult();
                        await Task.Factory.StartNew(() => { hxResult = DriverLib.MethodColleciton.StepA.UnloadTips(unloadTips); });
                        if (!CanContinue(hxResult, runId))
                        {
                            return;
                        }
                        break;
                    }
                case 10:
                    {
                        // Row and column are fixed at 0, so the load and the unload both use X
                        // 600.7 and Y 419.5. With other values, each step of column would lower X
                        // by 9 and each step of row would raise Y by 9.
                        int row = 0;
                        int column = 0;

                        LoadTipsMParamWH loadTips = CreateLoadTipsParam(1, 600.7f - column * 9f, 419.5f + row * 9f, 99.3f, 1);
                        hxResult = new HxResult();
                        await Task.Factory.StartNew(() => { hxResult = DriverLib.MethodColleciton.StepA.LoadTips(loadTips); });
                        if (!CanContinue(hxResult, runId))
                        {
                            return;
                        }

                        // This choice is built by hand instead of with FillChoiceParam. It has its
                        // own X, Y and Z and a 5000 Timeout, and leaves SafeHeight, the Y and Z
                        // offsets, Mode and the other fields FillChoiceParam would set at the
                        // values a new ChoiceMParamWH holds.
                        ChoiceMParamWH choice = new ChoiceMParamWH();
                        choice.ArmId = DriverLib.Engine.MethodAction.Instance.ArmIds[0];
                        choice.TubeIndex = 1;
                        choice.PositionX = 451.8f;
                        choice.PositionY = 420.3f;
                        choice.PositionZ = 52.2f;
                        choice.OffsetX = 0f;
                        choice.Timeout = 5000;
                        hxResult = new HxResult();
                        await Task.Factory.StartNew(() => { hxResult = DriverLib.MethodColleciton.StepA.Choice(choice); });
                        if (!CanContinue(hxResult, runId))
                        {
                            return;
                        }

                        // Returns the tip to the position it was loaded from, with depth 80.
                        UnloadTipsMParamWH unloadTips = CreateUnloadTipsParam(1, 600.7f - column * 9f, 419.5f + row * 9f, 80f, new int[] { 1 });
                        hxResult = new HxResult();
                        await Task.Factory.StartNew(() => { hxResult = DriverLib.MethodColleciton.StepA.UnloadTips(unloadTips); });
                        break;
                    }
                default:
                    break;
            }

            // Reached only when every checked step succeeded and the user did not stop the run.
            // Each early return skips this line: a stop has cleared the flag already, and a device
            // failure clears it in CanContinue. A newer run keeps its flag.
            if (runId == tipTestRunId)
            {
                IsTesting = false;
            }
        }

        /// <summary>
        /// Returns false on a device failure, on a user stop or once a newer run has started. Every
        /// caller returns straight away, so no later arm step is sent. A device failure also clears
        /// IsTesting, so the next press starts a run again.
        /// </summary>
        private bool CanContinue(HxResult result, int runId)
        {
            // This check comes first, so a replaced run returns without reading or changing
            // IsTesting, which now belongs to the newer run.
            if (runId != tipTestRunId)
            {
                return false;
            }
            if (result.Result != ResultType.Success)
            {
                IsTesting = false;
            }
            // On success this returns IsTesting itself, so a stop press made while the step ran
            // turns a successful result into false.
            return result.Result == ResultType.Success && IsTesting;
        }

        /// <summary>
        /// Sets fixed ultrasonic parameters at X 75.5, Y 62.65 and Z 17.6 on channel 1. OffsetsX
        /// and OffsetsY each hold three values, -15, 0 and 15. Each call returns a new object,
        /// which case 3 keeps and resends every round.
        /// </summary>
        private static UltrasonicMParam CreateUltrasonicParam()
        {
            UltrasonicMParam ultrasonic = new UltrasonicMParam();
            ultrasonic.Description = "";
            ultrasonic.PositionX = 75.5f;
            ultrasonic.PositionY = 62.65f;
            ultrasonic.Channel = 1;
            ultrasonic.Cycles = 2f;
            ultrasonic.Power = 6f;
            ultrasonic.PositionZ = 17.6f;
            ultrasonic.Frequency = 40f;
            ultrasonic.Duration = 25f;
            ultrasonic.Temperature = 25f;
            ultrasonic.OffsetsY = new float[] { -15f, 0f, 15f };
            ultrasonic.OffsetsX = new float[] { -15f, 0f, 15f };
            return ultrasonic;
        }

        /// <summary>
        /// Builds a load for tipCount tips on the first arm. Healths gets tipCount copies of
        /// health, and TubeSet gets the consecutive tubes from firstTube. For example, (6, 595.3,
        /// 106.6, 101.3, 3) gives TubeSet 3 to 8 and six entries of 101.3. A negative tipCount
        /// makes Enumerable.Repeat throw.
        /// </summary>
        private static LoadTipsMParamWH CreateLoadTipsParam(int tipCount, float positionX, float positionY, float health, int firstTube)
        {
            LoadTipsMParamWH loadTips = new LoadTipsMParamWH();
            loadTips.ArmId = DriverLib.Engine.MethodAction.Instance.ArmIds[0];
            loadTips.TipCount = tipCount;
            loadTips.PositionX = positionX;
            loadTips.PositionY = positionY;
            loadTips.Healths = Enumerable.Repeat(health, loadTips.TipCount).ToArray();
            loadTips.TubeSet = Enumerable.Range(firstTube, loadTips.TipCount).ToArray();
            loadTips.PositionZ = 0f;
            loadTips.MSampleGear = 1;
            return loadTips;
        }

        /// <summary>
        /// Fills an existing choice in place instead of creating one, so one object can be reused
        /// across tips. X 75.5, Z 50 and SafeHeight 49 are the same on every call, and only the
        /// tube and Y vary.
        /// </summary>
        private static void FillChoiceParam(ChoiceMParamWH choice, int tubeIndex, float positionY)
        {
            choice.ArmId = DriverLib.Engine.MethodAction.Instance.ArmIds[0];
            choice.TubeIndex = tubeIndex;
            choice.PositionX = 75.5f;
            choice.PositionY = positionY;
            choice.PositionZ = 50f;
            choice.OffsetX = 0f;
            choice.SafeHeight = 49f;
            choice.OffsetY = 0f;
            choice.OffsetZ = 0f;
            choice.Description = "";
            choice.Name = "";
            choice.Enabled = true;
            choice.Mode = 1;
        }

        /// <summary>
        /// Builds an unload for tipCount tips on the first arm, with tipCount copies of depth.
        /// tubeSet is assigned as given. Callers pass either the loaded tube list (cases 4 and 5)
        /// or a single tube 1.
        /// </summary>
        private static UnloadTipsMParamWH CreateUnloadTipsParam(int tipCount, float positionX, float positionY, float depth, int[] tubeSet)
        {
            UnloadTipsMParamWH unloadTips = new UnloadTipsMParamWH();
            unloadTips.ArmId = DriverLib.Engine.MethodAction.Instance.ArmIds[0];
            unloadTips.TipCount = tipCount;
            unloadTips.PositionX = positionX;
            unloadTips.PositionY = positionY;
            unloadTips.Depths = Enumerable.Repeat(depth, unloadTips.TipCount).ToArray();
            unloadTips.TubeSet = tubeSet;
            unloadTips.PositionZ = 0f;
            return unloadTips;
        }
    }
}
