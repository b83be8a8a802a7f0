/*
 * Runs a repeated tip-loading cycle on the first arm, and the same method also stops it through
 * the shared isLoadTips flag. A fresh call homes the device, then runs up to 100 rounds, each
 * sending two identical LoadTips requests on background tasks. The cycle goes on only while each
 * result is a Warning or reports the photoelectric-sensor alarm. The round count is shown in
 * tbGripperCount.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using MahApps.Metro;
using MahApps.Metro.Controls;
using Newtonsoft.Json;
using PropertyChanged;
using DriverLib.Magneto;
using Newtonsoft.Json.Linq;
using System.Linq;


namespace DriverTest.UIView
{
    /// <summary>
    /// Interaction logic for DeviceCalibrationmRNA.xaml
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class DeviceCalibrationmRNA : UserControl
    {
        private async void Load_Tips()
        {
            // A call while a cycle runs only clears the flag, so the running loop returns at its
            // next check instead of partway through a move.
            if (isLoadTips)
            {
                isLoadTips = false;
            }
            else
            {
                isLoadTips = true;
                HxResult itemResult = new HxResult();
                if (!isLoadTips)
                {
                    return;
                }

                var ha = new HomeMParam();
                itemResult = new HxResult();
                // The device call runs on a pool thread so the UI stays responsive, and itemResult
                // is read only after the await.
                var res = Task.Factory.StartNew(() => { itemResult = new MParam().Home(ha); });
                await res;
                // Homing must return a Warning result for the cycle to start, and any other result
                // clears the flag and ends it.
                if (itemResult.Result != ResultType.Warning)
                {
                    isLoadTips = false;
                    return;
                }

                for (int i = 0; i < 100; i++)
                {
                    if (!isLoadTips)
                    {
                        return;
                    }
                    var loadTipsMParamSh = new LoadTipsMParamSH();
                    // Every request uses the first arm at the same fixed X/Y position, with all
                    // channels at the same Z.
                    loadTipsMParamSh.armId = MethodAction.Instance.ArmIds[0];
                    loadTipsMParamSh.channelCount = model.card.TipNum;
                    loadTipsMParamSh.xAxisVal = 167.39699f;
                    loadTipsMParamSh.yAxisVal = 219.693f;
                    loadTipsMParamSh.zAxisVal = Enumerable.Repeat(97.45f, loadTipsMParamSh.channelCount).ToArray();
                    loadTipsMParamSh.channelId = Enumerable.Range(1, loadTipsMParamSh.channelCount).ToArray();
                    loadTipsMParamSh.basezAxisVal = 0.0f;
                    loadTipsMParamSh.loadModel = 3;
                    loadTipsMParamSh.yChannelGapVal = 9;
                    // There is one gap per pair of adjacent channels, so TipNum 8 gives seven
                    // entries of 9.0. TipNum must be at least 1, because Repeat throws on a
                    // negative count.
                    loadTipsMParamSh.yChannelUnequalGapVal = Enumerable.Repeat(9.0f, model.card.TipNum - 1).ToArray();
                    itemResult = new HxResult();
                    var res1 = Task.Factory.StartNew(() => { itemResult = new MParam().LoadTips(loadTipsMParamSh); });
                    await res1;

                    //根据是否存在相关报警判断下一步操作
                    if (itemResult.Result != ResultType.Warning && !itemResult.AlarmInfo.Contains("光电传感器异常，无法取Tip"))
                    {
                        isLoadTips = false;
                        return;
                    }

                    // This is checked again because a stop call may have arrived while the first
                    // load ran.
                    if (!isLoadTips)
                    {
                        return;
                    }
                    loadTipsMParamSh = new LoadTipsMParamSH();
                    loadTipsMParamSh.armId = MethodAction.Instance.ArmIds[0];
                    loadTipsMParamSh.channelCount = model.card.TipNum;
                    loadTipsMParamSh.xAxisVal = 167.39699f;
                    loadTipsMParamSh.yAxisVal = 219.693f;
                    loadTipsMParamSh.zAxisVal = Enumerable.Repeat(97.45f, loadTipsMParamSh.channelCount).ToArray();
                    loadTipsMParamSh.channelId = Enumerable.Range(1, loadTipsMParamSh.channelCount).ToArray();
                    loadTipsMParamSh.basezAxisVal = 0.0f;
                    loadTipsMParamSh.loadModel = 3;
                    loadTipsMParamSh.yChannelGapVal = 9;
                    loadTipsMParamSh.yChannelUnequalGapVal = Enumerable.Repeat(9.0f, model.card.TipNum - 1).ToArray();
                    itemResult = new HxResult();
                    var res2 = Task.Factory.StartNew(() => { itemResult = new MParam().LoadTips(loadTipsMParamSh); });
                    await res2;

                    if (itemResult.Result != ResultType.Warning && !itemResult.AlarmInfo.Contains("光电传感器异常，无法取Tip"))
                    {
                        isLoadTips = false;
                        return;
                    }

                    // This is written only after both loads in a round pass the check, so for i =
                    // 0 it shows 1.
                    tbGripperCount.Text = string.Format("加Tips次数:{0}", i + 1);
                }
            }

            // Reached after a stop call or after all 100 rounds, leaving the flag clear so the
            // next call starts a new cycle.
            isLoadTips = false;
        }
    }
}
