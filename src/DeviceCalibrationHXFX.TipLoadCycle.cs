/*
 * Runs a one-channel tip cycle on the first arm from a single button: it loads a tip at a fixed
 * rack position, runs the choice step at fixed coordinates, then unloads the tip at the same
 * position it was loaded from. Each device call runs on a background task, and its awaited result
 * decides whether the next step starts. The isTipCycleRunning flag is the shared state: a click
 * toggles it, and it is read after the load and choice steps, so a stop only takes effect between
 * steps.
 */
using DriverLib.Engine;
using PropertyChanged;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationHXFX.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationHXFX : UserControl
    {
        /// <summary>
        /// One button both starts and stops the cycle: the first click sets isTipCycleRunning and runs the
        /// steps, and a click during the cycle clears it so the running click stops at its next
        /// check.
        /// </summary>
        private async void btnInite_Click(object sender, RoutedEventArgs e)
        {
            DriverLib.Engine.HxResult result = new DriverLib.Engine.HxResult();

            // A click during a running cycle only clears the flag and returns. Any step already
            // sent to the device runs to completion.
            if (isTipCycleRunning)
            {
                isTipCycleRunning = false;
            }
            else
            {
                isTipCycleRunning = true;
                // count and ycnt stay 0 here, so both load and unload use X = 600.7 - 0*9 = 600.7
                // and Y = 419.5 + 0*9 = 419.5. Each step of 9 mm would move to the next rack
                // position.
                int count = 0;
                int ycnt = 0;

                #region 装载吸头
                // 声明参数变量
                DriverLib.Engine.LoadTipsMParamWH loadTipsM = new DriverLib.Engine.LoadTipsMParamWH();
                //吸头架号
                loadTipsM.loadModel = 1;

                //被操作的机械臂ID,吸头只能通过机械臂吸取
                loadTipsM.armId = MethodAction.Instance.ArmIds[0];

                //被操作的通道数量
                loadTipsM.channelCount = 1;

                //被操作的通道Id
                loadTipsM.channelId = new int[] { 1 };

                //X坐标点位值,单位mm
                loadTipsM.xAxisVal = 600.7f - ycnt * 9;

                //Y坐标点位值,单位mm
                loadTipsM.yAxisVal = 419.5f + count * 9;

                //Z坐标点位值,单位mm
                loadTipsM.zAxisVal = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Repeat(99.3f, loadTipsM.channelCount));

                //基础Z坐标点位值,单位mm
                loadTipsM.basezAxisVal = 0f;
                #endregion

                // The driver task is awaited with GetAwaiter().GetResult() on a pool thread. The
                // lambda writes the captured result, which is then read on the UI thread after the
                // await.
                result = new DriverLib.Engine.HxResult();
                await Task.Factory.StartNew(() =>
                {
                    var LoadTask = DriverLib.Engine.DeviceManager._DeviceManager.DoLoadTips(loadTipsM).GetAwaiter();
                    result = (DriverLib.Engine.HxResult)LoadTask.GetResult();
                });
                // The cycle stops here if loading failed or the user clicked again while it ran.
                if (result.Result != DriverLib.Engine.ResultType.Success || !isTipCycleRunning)
                {
                    return;
                }

                #region 安装
                // 声明参数变量
                DriverLib.Engine.ChoiceMParamWH choiceMParamWH = new ChoiceMParamWH();
                //操作的机械臂Id
                choiceMParamWH.armId = MethodAction.Instance.ArmIds[0];
                //操作的通道Id
                choiceMParamWH.channelId = 1;
                //X坐标点位值,单位mm
                choiceMParamWH.xAxisVal = 451.8f;
                //Y坐标点位值,单位mm
                choiceMParamWH.yAxisVal = 420.3f;
                //Z坐标点位值,单位mm
                choiceMParamWH.zAxisVal = 52.2f;
                //基础Z坐标点位值,单位mm
                choiceMParamWH.basezAxisVal = 0f;
                //模拟延时时间(毫秒)
                choiceMParamWH.choiceAfterDelay = 5000;
                #endregion

                result = new DriverLib.Engine.HxResult();
                await Task.Factory.StartNew(() =>
                {
                    var ChoiceTask = DriverLib.Engine.DeviceManager._DeviceManager.DoChioce(choiceMParamWH).GetAwaiter();
                    result = (DriverLib.Engine.HxResult)ChoiceTask.GetResult();
                });
                // This is the same gate as after loading. A stop or failure here means the unload
                // step is never sent.
                if (result.Result != DriverLib.Engine.ResultType.Success || !isTipCycleRunning)
                {
                    return;
                }

                #region 换型卸吸头
                // 声明参数变量
                UnloadTipsMParamWH unloadTipsM = new UnloadTipsMParamWH();
                //被操作的机械臂ID,吸头只能通过机械臂吸取
                unloadTipsM.armId = MethodAction.Instance.ArmIds[0];
                //被操作的通道数量
                unloadTipsM.channelCount = 1;
                //被操作的通道Id
                unloadTipsM.channelId = new int[] { 1 };
                //X坐标点位值,单位mm
                unloadTipsM.xAxisVal = 600.7f - ycnt * 9;

                //Y坐标点位值,单位mm
                unloadTipsM.yAxisVal = 419.5f + count * 9;

                //Z坐标点位值,单位mm
                unloadTipsM.zAxisVal = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Repeat(80f, unloadTipsM.channelCount));

                // Unloading uses the load X/Y, but Z is 80 mm instead of 99.3 mm. With
                // channelCount 1, the Repeat call yields a one-element array.
                unloadTipsM.basezAxisVal = 0f;
                #endregion

                result = new DriverLib.Engine.HxResult();
                await Task.Factory.StartNew(() =>
                {
                    var TUnloadTask = DriverLib.Engine.DeviceManager._DeviceManager.DoUnLoadTips(unloadTipsM).GetAwaiter();
                    result = (DriverLib.Engine.HxResult)TUnloadTask.GetResult();
                });

                // This line is reached only after the unload call returns, whatever its result.
                // Clearing the flag makes the next click start a new cycle.
                isTipCycleRunning = false;
            }
        }
    }
}
