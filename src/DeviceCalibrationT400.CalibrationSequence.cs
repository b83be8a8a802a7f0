/*
 * Runs one of several fixed calibration motion sequences on an arm, chosen by the tip test type
 * selected in the UI. Each motion is built as a parameter object by a local factory, then sent
 * through StepAsync. StepAsync runs it on a worker task and waits for its HxResult to leave the
 * running state. All steps share the captured result variable and the IsCalibrating flag. A
 * sequence stops at the first step that fails, times out, or finds the flag cleared.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using DriverLib.Engine;

namespace DriverTest.UIView;

/// <summary>
/// DeviceCalibrationT400.xaml 的交互逻辑
/// </summary>
public partial class DeviceCalibrationT400 : UserControl
{
    /// <summary>
    /// The same call starts a sequence, or stops one that is running. A second call clears
    /// IsCalibrating, so the step in progress reports false and the sequence returns after it.
    /// </summary>
    private async Task CalibrationT400()
    {
        var tiptype = -1;
        // Maps the selected item back to its dictionary key. Single throws if more than one key
        // holds an equal value.
        if (TipTestTypeDict.Values.Contains(TipTestType.SelectedItem))
            tiptype = TipTestTypeDict.Single(t => Equals(t.Value, TipTestType.SelectedItem)).Key;
        else
        {
            ShowText(LanguageConverter.Convert(15064));
            return;
        }

        var result = new HxResult();
        // A call made while a sequence runs only clears the flag and exits. The running sequence
        // notices the cleared flag when its current StepAsync returns.
        if (IsCalibrating)
        {
            IsCalibrating = false;
            return;
        }
        IsCalibrating = true;

        switch (tiptype)
        {
            case 0:
                {
                    var loadTips = NewLoadTips(1, 595.3f, 106.6f, 101.3f, new int[] { 1 });
                    if (!await StepAsync(() => MethodAction.Instance.LoadTips400(loadTips)))
                        return;
                    break;
                }
            case 1:
                {
                    var ultrasonic = NewUltrasonic();
                    if (!await StepAsync(() => MethodAction.Instance.Ultrasonic400(ultrasonic)))
                        return;
                    var loadTips = NewLoadTips(1, 595.3f, 106.6f, 101.3f, new int[] { 1 });
                    if (!await StepAsync(() => MethodAction.Instance.LoadTips400(loadTips)))
                        return;
                    var choice = SetChoice(new ChoiceMParamWH(), 1, 30f);
                    if (!await StepAsync(() => MethodAction.Instance.Choice400(choice)))
                        return;
                    break;
                }
            case 2:
                {
                    var ultrasonic = NewUltrasonic();
                    if (!await StepAsync(() => MethodAction.Instance.Ultrasonic400(ultrasonic)))
                        return;
                    // Repeats load, aspirate and unload ten times, moving the pickup X by 9 per
                    // pass: i=0 gives 595.3, i=9 gives 514.3.
                    for (int i = 0; i < 10; i++)
                    {
                        var loadTips = NewLoadTips(1, 595.3f - i * 9f, 106.6f, 101.3f, new int[] { 1 });
                        if (!await StepAsync(() => MethodAction.Instance.LoadTips400(loadTips)))
                            return;
                        var choice = SetChoice(new ChoiceMParamWH(), 1, 30f);
                        if (!await StepAsync(() => MethodAction.Instance.Choice400(choice)))
                            return;
                        // Passing null channels makes NewUnloadTips default to channels 1..count,
                        // here {1}.
                        var unloadTips = NewUnloadTips(1, 75.5f, 240f, 100f, null);
                        if (!await StepAsync(() => MethodAction.Instance.UnloadTips400(unloadTips)))
                            return;
                    }
                    break;
                }
            case 3:
                {
                    var ultrasonic = NewUltrasonic();
                    if (!await StepAsync(() => MethodAction.Instance.Ultrasonic400(ultrasonic)))
                        return;
                    var loadTips = NewLoadTips(1, 595.3f, 106.6f, 101.3f, new int[] { 1 });
                    if (!await StepAsync(() => MethodAction.Instance.LoadTips400(loadTips)))
                        return;
                    for (int i = 0; i < 10; i++)
                    {
                        // The lambda runs on the worker task. It sets up a DownLiquidT for channel
                        // 1 at 89.5, lowers it, starts its height test and returns that test's
                        // result for polling.
                        if (!await StepAsync(() =>
                        {
                            var downLiquidT = new DownLiquidT();
                            downLiquidT.ReWuInit400("", 89.5f, 1, DriverLib.Engine.ETestClassify.eTipT, null, null, null, false, null, false, true, 'R');
                            //下降
                            downLiquidT.LowTidaight400();
                            downLiquidT.HxcdmInstance.BeginHighTest();
                            return downLiquidT.HxcdmInstance.Result;
                        }))
                            return;
                        var choice = SetChoice(new ChoiceMParamWH(), 1, 35f);
                        if (!await StepAsync(() => MethodAction.Instance.Choice400(choice)))
                            return;
                    }
                    break;
                }
            case 4:
            case 5:
                {
                    var ultrasonic = NewUltrasonic();
                    if (!await StepAsync(() => MethodAction.Instance.Ultrasonic400(ultrasonic)))
                        return;
                    // Type 4 uses channels 1..6 and type 5 uses channels 3..8.
                    // Enumerable.Range(firstChannel, 6) gives six consecutive numbers.
                    var firstChannel = tiptype == 4 ? 1 : 3;
                    var loadTips = NewLoadTips(6, 595.3f, 106.6f, 101.3f, Enumerable.Range(firstChannel, 6).ToArray());
                    if (!await StepAsync(() => MethodAction.Instance.LoadTips400(loadTips)))
                        return;
                    var choice = new ChoiceMParamWH();
                    // One choice object is reused and rewritten each pass. Each step is awaited
                    // before the next rewrite, so the lambda never sees a half-set object. Y steps
                    // by 2: 30, 32, ... 40 for i=0..5.
                    for (int i = 0; i < loadTips.Count; i++)
                    {
                        SetChoice(choice, loadTips.Channels[i], 30f + i * 2f);
                        if (!await StepAsync(() => MethodAction.Instance.Choice400(choice)))
                            return;
                    }
                    // A final aspirate on the first channel at Y = 30 + 6*2 = 42, just past the
                    // per-channel positions.
                    choice = SetChoice(new ChoiceMParamWH(), loadTips.Channels[0], 30f + loadTips.Count * 2f);
                    if (!await StepAsync(() => MethodAction.Instance.Choice400(choice)))
                        return;
                    // Unloads all six tips on the same channels they were loaded on, at Z 90.
                    var unloadTips = NewUnloadTips(loadTips.Count, 75.5f, 240f, 90f, loadTips.Channels);
                    if (!await StepAsync(() => MethodAction.Instance.UnloadTips400(unloadTips)))
                        return;
                    break;
                }
            case 10:
                {
                    int column = 0;
                    int row = 0;
                    // Row and column are both 0, so this loads at X 600.7, Y 419.5. Each row
                    // subtracts 9 from X and each column adds 9 to Y.
                    var loadTips = NewLoadTips(1, 600.7f - row * 9f, 419.5f + column * 9f, 99.3f, new int[] { 1 });
                    if (!await StepAsync(() => MethodAction.Instance.LoadTips400(loadTips)))
                        return;
                    var choice = new ChoiceMParamWH();
                    choice.ArmId = MethodAction.Instance.ArmIds[0];
                    choice.Channel = 1;
                    choice.PositionX = 451.8f;
                    choice.PositionY = 420.3f;
                    choice.PositionZ = 52.2f;
                    choice.Offset = 0f;
                    choice.Timeout = 5000;
                    if (!await StepAsync(() => MethodAction.Instance.Choice400(choice)))
                        return;
                    var unloadTips = NewUnloadTips(1, 600.7f - row * 9f, 419.5f + column * 9f, 80f, new int[] { 1 });
                    // The unload result is not checked, because the sequence ends here either way.
                    await StepAsync(() => MethodAction.Instance.UnloadTips400(unloadTips));
                    break;
                }
            default:
                break;
        }
        // Reached only when no step returned false. An early return leaves IsCalibrating set.
        IsCalibrating = false;

        #region Func
        // Blocks the calling thread, so it is only run inside Task.Factory.StartNew. It polls
        // every 10 ms. The loop ends only if the object returned by start has its Result changed
        // elsewhere while polling.
        void HighTestAsyn(Func<HxResult> start)
        {
            int time = 0;
            const int timeout = 30000;
            result = start();
            while (result.Result == ResultType.eRunning)
            {
                Thread.Sleep(10);
                // The check comes before the increment, so the loop gives up after about 3002
                // sleeps, roughly 30 s. It then leaves result still eRunning, which makes
                // StepAsync return false.
                if (time > timeout)
                {
                    ShowText(LanguageConverter.Convert(15065));
                    break;
                }
                time += 10;
            }
        }

        // Resets the shared result first, so a stale success from the previous step can't carry
        // over. A step counts as passed only if it succeeded and no stop request cleared
        // IsCalibrating meanwhile.
        async Task<bool> StepAsync(Func<HxResult> start)
        {
            result = new HxResult();
            await Task.Factory.StartNew(() => HighTestAsyn(start));
            return result.Result == ResultType.eSucceed && IsCalibrating;
        }

        UltrasonicMParam NewUltrasonic()
        {
            var ultrasonic = new UltrasonicMParam();
            ultrasonic.LiquidName = LanguageConverter.Convert(15086);
            ultrasonic.PositionX = 75.5f;
            ultrasonic.PositionY = 62.65f;
            ultrasonic.Count = 1;
            ultrasonic.Duration = 2f;
            ultrasonic.Depth = 6f;
            ultrasonic.Diameter = 17.6f;
            ultrasonic.Power = 40f;
            ultrasonic.InHeight = 25f;
            ultrasonic.OutHeight = 25f;
            ultrasonic.OffsetsX = new float[] { -15f, 0f, 15f };
            ultrasonic.OffsetsY = new float[] { -15f, 0f, 15f };
            return ultrasonic;
        }

        // Fills common load-tip fields for the first arm. Offset is 0 and speed is 1, and the
        // channels array is used as given.
        LoadTipsMParamWH NewLoadTips(int count, float x, float y, float z, int[] channels)
        {
            var loadTips = new LoadTipsMParamWH();
            loadTips.ArmId = MethodAction.Instance.ArmIds[0];
            loadTips.Count = count;
            loadTips.PositionX = x;
            loadTips.PositionY = y;
            // One Z value per tip. A count of 6 gives six copies of z, matching the six channels
            // in cases 4 and 5.
            loadTips.PositionZ = Enumerable.Repeat(z, loadTips.Count).ToArray();
            loadTips.Channels = channels;
            loadTips.Offset = 0f;
            loadTips.Speed = 1;
            return loadTips;
        }

        // Mutates and returns the passed instance. This lets callers use it on a fresh object or
        // rewrite a reused one. X 75.5, Z 50 and a 49 volume are fixed, so only the channel and Y
        // vary.
        ChoiceMParamWH SetChoice(ChoiceMParamWH choice, int channel, float y)
        {
            choice.ArmId = MethodAction.Instance.ArmIds[0];
            choice.Channel = channel;
            choice.PositionX = 75.5f;
            choice.PositionY = y;
            choice.PositionZ = 50f;
            choice.Offset = 0f;
            choice.Volume = 49f;
            choice.StartOffset = 0f;
            choice.EndOffset = 0f;
            choice.LiquidName = LanguageConverter.Convert(15086);
            choice.ContainerName = LanguageConverter.Convert(15096);
            choice.Enable = true;
            choice.Mode = 1;
            return choice;
        }

        UnloadTipsMParamWH NewUnloadTips(int count, float x, float y, float z, int[] channels)
        {
            var unloadTips = new UnloadTipsMParamWH();
            unloadTips.ArmId = MethodAction.Instance.ArmIds[0];
            unloadTips.Count = count;
            unloadTips.PositionX = x;
            unloadTips.PositionY = y;
            unloadTips.PositionZ = Enumerable.Repeat(z, unloadTips.Count).ToArray();
            // When no channels are given, the default is 1..count, e.g. count 1 gives {1}.
            unloadTips.Channels = channels ?? Enumerable.Range(1, unloadTips.Count).ToArray();
            unloadTips.Offset = 0f;
            return unloadTips;
        }
        #endregion
    }
}
