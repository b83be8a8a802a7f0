/*
 * Runs a one-tip calibration sequence for a single arm when the button is clicked, or asks a
 * running sequence to stop when clicked again. The shared calibrationIng flag marks a run in
 * progress. A run loads one tip from a tip-box slot, performs a Choice move at fixed coordinates,
 * then unloads the tip back into the same slot. Each device call runs off the UI thread, and the
 * flag and result are checked between steps.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;
using DriverLibrary;
using PropertyChanged;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationmRNA.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationmRNA : UserControl
    {
        private async void Btn_CalibrationmRNA_Click(object sender, RoutedEventArgs e)
        {
            HxResult hxResult = new HxResult();
            bool calibrationState = calibrationIng;
            // A click during a run only clears the flag; the running sequence sees it at its next
            // check and stops after the current device step.
            if (calibrationState)
            {
                calibrationIng = false;
                return;
            }

            calibrationIng = true;
            int iBaseNumberBox = 0;
            int iBaseBoxmRNA = 0;

            LoadTipsMParamWH loadTipsMParam = new LoadTipsMParamWH();
            loadTipsMParam.armId = MethodAction.Instance.ArmIds[0];
            loadTipsMParam.channelCount = 1;
            //取出的位置
            loadTipsMParam.xAxisVal = 600.7f - iBaseBoxmRNA * 9;
            loadTipsMParam.yAxisVal = 419.5f + iBaseNumberBox * 9;
            // The z array holds one entry per channel, so here it is the single value 99.30.
            loadTipsMParam.zAxisVal = Enumerable.ToArray(Enumerable.Repeat(99.30f, loadTipsMParam.channelCount));
            loadTipsMParam.basezAxisVal = 0;
            //加载tips是否旋转刮离tips
            loadTipsMParam.loadModel = 1;
            //枪头类型
            loadTipsMParam.channelId = Enumerable.ToArray(Enumerable.Repeat(1, loadTipsMParam.channelCount));

            hxResult = new HxResult();
            // The lambda assigns hxResult on a worker thread, and it is read after the await.
            await Task.Factory.StartNew(() => { hxResult = MethodAction.Instance.LoadTips(loadTipsMParam); });
            if (hxResult.Result != ResultType.Success)
            {
                return;
            }

            if (!calibrationIng)
            {
                return;
            }

            ChoiceMParamWH choiceMParam = new ChoiceMParamWH();
            choiceMParam.armId = MethodAction.Instance.ArmIds[0];
            choiceMParam.xAxisVal = 451.8f;
            choiceMParam.yAxisVal = 420.3f;
            choiceMParam.zAxisVal = 52.2f;
            choiceMParam.basezAxisVal = 0;
            choiceMParam.channelId = 1;
            choiceMParam.choiceAfterDelay = 5000;

            hxResult = new HxResult();
            await Task.Factory.StartNew(() => { hxResult = MethodAction.Instance.Choice(choiceMParam); });
            if (hxResult.Result != ResultType.Success)
            {
                return;
            }

            if (!calibrationIng)
            {
                return;
            }

            //卸载tips到tipbox
            UnloadTipsMParamWH unloadTipsMParam = new UnloadTipsMParamWH();
            unloadTipsMParam.armId = MethodAction.Instance.ArmIds[0];
            unloadTipsMParam.channelCount = 1;
            // Unloading reuses the load x/y so the tip goes back to the slot it came from, at z 80
            // instead of 99.30.
            unloadTipsMParam.xAxisVal = 600.7f - iBaseBoxmRNA * 9;
            unloadTipsMParam.yAxisVal = 419.5f + iBaseNumberBox * 9;
            unloadTipsMParam.zAxisVal = Enumerable.ToArray(Enumerable.Repeat(80f, unloadTipsMParam.channelCount));
            unloadTipsMParam.channelId = new int[] { 1 };
            unloadTipsMParam.basezAxisVal = 0;

            hxResult = new HxResult();
            await Task.Factory.StartNew(() => { hxResult = MethodAction.Instance.UnloadTips(unloadTipsMParam); });

            // Clearing the flag here lets the next click start a new run instead of cancelling.
            calibrationIng = false;
        }
    }
}
