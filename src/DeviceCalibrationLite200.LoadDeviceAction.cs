/*
 * Toggles the IsLoadDeviceAction flag and, when the flag turns on, drives the first arm's channel
 * 1 through a fixed sequence: load one tip, run a choice move at fixed coordinates, then unload
 * the tip. Each hardware call runs on a worker task so the UI thread stays free. The flag is
 * re-checked between steps, so a second click stops the sequence before its next step.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationLite200.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationLite200 : UserControl
    {
        private async void btnLoadDeviceAction_Click(object sender, RoutedEventArgs e)
        {
            var res = new HxResult();
            try
            {
                // A click during a running sequence only clears the flag; the step already in
                // progress still finishes.
                if (this.IsLoadDeviceAction)
                {
                    this.IsLoadDeviceAction = false;
                }
                else
                {
                    this.IsLoadDeviceAction = true;

                    // Positions step 9 per row and column from the origin, so row 0, col 0 gives x
                    // 600.7, y 419.5, and col 1 would give x 591.7.
                    int row = 0;
                    int col = 0;

                    //吸头参数
                    LoadTipsMParamWH loadTipsParamWH = new LoadTipsMParamWH();

                    //装载吸头参数
                    loadTipsParamWH.armId = MethodAction.Instance.ArmIds[0];
                    loadTipsParamWH.channelCount = 1;
                    loadTipsParamWH.xAxisVal = 600.7f - col * 9f;
                    loadTipsParamWH.yAxisVal = 419.5f + row * 9f;
                    // One z value per channel, so with channelCount 1 this is {99.3}.
                    loadTipsParamWH.zAxisVal = Enumerable.Repeat(99.3f, loadTipsParamWH.channelCount).ToArray();
                    loadTipsParamWH.channelId = new[] { 1 };
                    loadTipsParamWH.basezAxisVal = 0;
                    loadTipsParamWH.loadModel = 1;
                    res = new HxResult();
                    // res is set inside the lambda and read only after the await, so the result is
                    // in place before it is checked.
                    await Task.Factory.StartNew(() =>
                    {
                        res = MethodAction.Instance.LoadTipsMWH(loadTipsParamWH);
                    });
                    // Returning here leaves IsLoadDeviceAction true, so the next click just clears
                    // it.
                    if (res.Result != ResultType.OK) return;//装载吸头失败
                    if (!this.IsLoadDeviceAction) return;

                    ChoiceMParamWH choiceParamWH = new ChoiceMParamWH();
                    choiceParamWH.armId = MethodAction.Instance.ArmIds[0];
                    choiceParamWH.channelId = 1;
                    choiceParamWH.xAxisVal = 451.8f;
                    choiceParamWH.yAxisVal = 420.3f;
                    choiceParamWH.zAxisVal = 52.2f;
                    choiceParamWH.basezAxisVal = 0;
                    choiceParamWH.choiceAfterDelay = 5000;
                    res = new HxResult();
                    await Task.Factory.StartNew(() =>
                    {
                        res = MethodAction.Instance.ChoiceMWH(choiceParamWH);
                    });
                    if (res.Result != ResultType.OK) return;
                    if (!this.IsLoadDeviceAction) return;

                    //卸载吸头到废弃筐
                    UnloadTipsMParamWH unloadTipsParamWH = new UnloadTipsMParamWH();
                    unloadTipsParamWH.armId = MethodAction.Instance.ArmIds[0];
                    unloadTipsParamWH.channelCount = 1;
                    // Same x and y as the load step, but at z 80 rather than 99.3.
                    unloadTipsParamWH.xAxisVal = 600.7f - col * 9f;
                    unloadTipsParamWH.yAxisVal = 419.5f + row * 9f;
                    unloadTipsParamWH.zAxisVal = Enumerable.Repeat(80f, unloadTipsParamWH.channelCount).ToArray();
                    unloadTipsParamWH.channelId = new[] { 1 };
                    unloadTipsParamWH.basezAxisVal = 0;
                    res = new HxResult();
                    await Task.Factory.StartNew(() =>
                    {
                        res = MethodAction.Instance.UnloadTipsMWH(unloadTipsParamWH);
                    });
                    // Cleared whatever the unload result, so the next click starts a new sequence.
                    this.IsLoadDeviceAction = false;
                }
            }
            catch (Exception)
            {
                // Rethrown unchanged; in an async void handler it surfaces on the UI thread.
                throw;
            }
        }
    }
}
