/*
 * Runs one tip cycle on the first arm's channel 1: it loads a tip at a rack position, moves it to
 * a fixed fixture position, then unloads it back at the rack position. Each device call runs on a
 * worker thread that blocks on its result, so the UI stays responsive. The shared IsCalibrating
 * flag lets a second click stop the cycle between steps.
 */
using DriverLib.Engine;
using DriverManager;
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationT400.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT400 : UserControl
    {
        private async void CalibrationT4002_Click(object sender, RoutedEventArgs e)
        {
            HxResult result = new HxResult();

            // A click while a cycle runs only clears the flag; the running cycle sees it at its
            // next check and returns before the next device call.
            if (IsCalibrating)
            {
                IsCalibrating = false;
                return;
            }

            IsCalibrating = true;

            // row and col pick a rack slot on a 9-unit grid; at 0,0 X is 600.7 and Y is 419.5,
            // while col 1 would give X 591.7.
            int row = 0;
            int col = 0;

            LoadTipsMParamWH LoadTipsMParam150T4002 = new LoadTipsMParamWH();
            LoadTipsMParam150T4002.armId = MethodAction.Instance.ArmIds[0];
            LoadTipsMParam150T4002.channelCount = 1;
            LoadTipsMParam150T4002.xAxisVal = 600.7f - col * 9f;
            LoadTipsMParam150T4002.yAxisVal = 419.5f + row * 9f;
            // Z holds one value per channel, so channelCount 1 gives a one-element array of 99.3.
            LoadTipsMParam150T4002.zAxisVal = Enumerable.Repeat(99.3f, LoadTipsMParam150T4002.channelCount).ToArray();
            LoadTipsMParam150T4002.channelId = new int[] { 1 };
            LoadTipsMParam150T4002.basezAxisVal = 0f;
            LoadTipsMParam150T4002.loadModel = 1;
            result = new HxResult();
            // result is assigned on the worker thread and read only after the await completes.
            await Task.Factory.StartNew(() =>
            {
                result = DeviceManager.GetInstance().DoLoadTips(LoadTipsMParam150T4002).Result;
            });
            if (result.Result != ResultType.Success)
            {
                return;
            }
            // Stops here if a second click cleared the flag while the load ran.
            if (!IsCalibrating)
            {
                return;
            }

            #region 夹具位置
            ChoiceMParamWH choiceMPrarm = new ChoiceMParamWH();
            choiceMPrarm.armId = MethodAction.Instance.ArmIds[0];
            choiceMPrarm.channelId = 1;
            choiceMPrarm.xAxisVal = 451.8f;
            choiceMPrarm.yAxisVal = 420.3f;
            choiceMPrarm.zAxisVal = 52.2f;
            choiceMPrarm.basezAxisVal = 0f;
            choiceMPrarm.choiceAfterDelay = 5000;
            result = new HxResult();
            await Task.Factory.StartNew(() =>
            {
                result = DeviceManager.GetInstance().DoChioce(choiceMPrarm).Result;
            });
            #endregion

            if (result.Result != ResultType.Success)
            {
                return;
            }
            if (!IsCalibrating)
            {
                return;
            }

            // Uses the same X and Y as the load, with Z 80 instead of 99.3, so the tip goes back
            // to its slot.
            UnloadTipsMParamWH UnLoadTipsMParam150T4002 = new UnloadTipsMParamWH();
            UnLoadTipsMParam150T4002.armId = MethodAction.Instance.ArmIds[0];
            UnLoadTipsMParam150T4002.channelCount = 1;
            UnLoadTipsMParam150T4002.xAxisVal = 600.7f - col * 9f;
            UnLoadTipsMParam150T4002.yAxisVal = 419.5f + row * 9f;
            UnLoadTipsMParam150T4002.zAxisVal = Enumerable.Repeat(80f, UnLoadTipsMParam150T4002.channelCount).ToArray();
            UnLoadTipsMParam150T4002.channelId = new int[] { 1 };
            UnLoadTipsMParam150T4002.basezAxisVal = 0f;
            result = new HxResult();
            await Task.Factory.StartNew(() =>
            {
                result = DeviceManager.GetInstance().DoUnLoadTips(UnLoadTipsMParam150T4002).Result;
            });

            // Cleared whatever the unload result is, so the next click starts a fresh cycle.
            IsCalibrating = false;
        }
    }
}
