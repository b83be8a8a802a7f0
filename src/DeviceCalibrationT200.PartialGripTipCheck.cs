/*
 * Runs a single-channel tip sequence on the first arm when the button is clicked: it loads a tip,
 * makes a choice move at a fixed position, then unloads the tip at the load position. Each step
 * fills a parameter object, runs the driver call on a worker task, and awaits it. A failed
 * HxResult or a cleared IsHmiMode ends the sequence early. IsHmiMode is shared state that also
 * acts as a toggle between clicks.
 */
using DriverLib;
using DriverLib.Engine;
using DriverTest.Methods;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationT200 : UserControl
    {
        private async void PartialGripASpinTipsT200_Click(object sender, RoutedEventArgs e)
        {
            HxResult rt = new HxResult();
            // A click while a sequence is running only clears the flag. The running sequence sees
            // this at its next check and returns.
            if (IsHmiMode)
            {
                IsHmiMode = false;
                return;
            }

            IsHmiMode = true;
            var tempr = 0;
            var tempc = 0;

            var loadParameter = new LoadTipsMParamWH();
            loadParameter.armId = MethodAction.Instance.ArmIds[0];
            loadParameter.channelCount = 1;
            // With tempr and tempc both 0, the target is x 600.7, y 419.5. Each unit of tempc
            // moves x by -9, and each unit of tempr moves y by +9.
            loadParameter.xAxisVal = 600.7f - (tempc * 9);
            loadParameter.yAxisVal = 419.5f + (tempr * 9);
            loadParameter.zAxisVal = Enumerable.Repeat(99.30f, loadParameter.channelCount).ToArray();
            loadParameter.channelId = new int[] { 1 };
            loadParameter.basezAxisVal = 0;
            loadParameter.loadModel = 1;
            rt = new HxResult();
            await Task.Factory.StartNew(() =>
            {
                LoadTipsR14H01.Instance.LoadTipsValue(rt, loadParameter);
                // GetResultAsync is called inside the worker task, so any waiting it does stays
                // off the UI thread.
                rt.GetResultAsync();
            });
            if (rt.Result != ResultType.Success)
                return;
            // This is checked after each step, so a second click stops the sequence before the
            // next motion.
            if (!IsHmiMode)
                return;

            var choiceparam = new ChoiceMParamWH();
            choiceparam.armId = MethodAction.Instance.ArmIds[0];
            choiceparam.channelId = 1;
            choiceparam.xAxisVal = 451.8f;
            choiceparam.yAxisVal = 420.3f;
            choiceparam.zAxisVal = 52.2f;
            choiceparam.basezAxisVal = 0;
            choiceparam.choiceAfterDelay = 5000;
            rt = new HxResult();
            await Task.Factory.StartNew(() =>
            {
                ChoiceR22H01.Instance.Choice(rt, choiceparam);
                rt.GetResultAsync();
            });
            if (rt.Result != ResultType.Success)
                return;
            if (!IsHmiMode)
                return;

            //Device指定位置上下料
            var unloadParameter = new UnloadTipsMParamWH();
            unloadParameter.armId = MethodAction.Instance.ArmIds[0];
            unloadParameter.channelCount = 1;
            // The unload uses the same x and y as the load step but a z of 80 instead of 99.30.
            unloadParameter.xAxisVal = 600.7f - (tempc * 9);
            unloadParameter.yAxisVal = 419.5f + (tempr * 9);
            unloadParameter.zAxisVal = Enumerable.Repeat(80f, unloadParameter.channelCount).ToArray();
            unloadParameter.channelId = new int[] { 1 };
            unloadParameter.basezAxisVal = 0;
            rt = new HxResult();
            await Task.Factory.StartNew(() =>
            {
                UnloadTipsR20H01.Instance.UnloadTipsValue(rt, unloadParameter);
                rt.GetResultAsync();
            });
            // This is reached whether or not the unload succeeded, so the next click starts a new
            // sequence.
            IsHmiMode = false;
        }
    }
}
