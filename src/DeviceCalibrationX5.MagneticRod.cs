/*
 * Runs two calibration sequences for the first arm from two buttons. One loads a magnetic rod at a
 * rack slot, moves it to a fixed position and unloads it back to the same slot. The other picks up
 * at that slot with the up-sensor call, moves to the same fixed position and puts down with the
 * down-sensor call. Each device call runs on a background task and is awaited, so the UI thread
 * stays free. The shared IsSuspendDetection flag marks a running sequence, and steps check it
 * between motions.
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
    /// DeviceCalibrationX5.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX5 : UserControl
    {
        /// <summary>
        /// 是否正在检测，再次点击时置为false以停止
        /// </summary>
        bool IsSuspendDetection = false;
        private async void bt_MagneticRodLoad_Click(object sender, RoutedEventArgs e)
        {
            HxResult hxResult = new HxResult();
            // A click while a sequence is running only clears the flag and returns. The running
            // sequence then stops at its next flag check, but the device call already in progress
            // is not interrupted.
            if (IsSuspendDetection)
            {
                IsSuspendDetection = false;
                return;
            }
            IsSuspendDetection = true;
            // row and column are fixed at 0, so the slot is exactly (600.7, 419.5). Each unit
            // moves X down and Y up by 9, so column 1 would give X 591.7.
            int row = 0;
            int column = 0;
            LoadTipsMParamWH loadTipsMParam = new LoadTipsMParamWH()
            {
                armId = MethodAction.Instance.ArmIds[0],
                channelCount = 1,
                xAxisVal = 600.7f - column * 9f,
                yAxisVal = 419.5f + row * 9f,
            };
            // Holds one Z value per channel, so with channelCount 1 this is {99.3}.
            loadTipsMParam.zAxisVal = Enumerable.Repeat(99.3f, loadTipsMParam.channelCount).ToArray();
            loadTipsMParam.channelId = new int[] { 1 };
            loadTipsMParam.basezAxisVal = 0f;
            loadTipsMParam.loadModel = 1;
            hxResult = new HxResult();
            // The lambda assigns hxResult on the worker thread, and it is read here only after the
            // await completes.
            await Task.Factory.StartNew(() => { hxResult = MethodAction.Instance.CommonInstance.ToLoadMagneticStick(loadTipsMParam); });
            if (hxResult.Result != ResultType.Yes)
                return;
            // Checked after each completed step, so a stop click takes effect before the next
            // motion starts.
            if (!IsSuspendDetection)
                return;
            var choiceMParam = new ChoiceMParamWH()
            {
                armId = MethodAction.Instance.ArmIds[0],
                channelId = 1,
                xAxisVal = 451.8f,
                yAxisVal = 420.3f,
                zAxisVal = 52.2f,
                basezAxisVal = 0f,
                choiceAfterDelay = 5000
            };
            hxResult = new HxResult();
            await Task.Factory.StartNew(() => { hxResult = MethodAction.Instance.CommonInstance.ToChoiceMagneticStick(choiceMParam); });
            if (hxResult.Result != ResultType.Yes)
                return;
            if (!IsSuspendDetection)
                return;
            UnloadTipsMParamWH unloadTipsMParamWH = new UnloadTipsMParamWH()
            {
                armId = MethodAction.Instance.ArmIds[0],
                channelCount = 1,
                xAxisVal = 600.7f - column * 9f,
                yAxisVal = 419.5f + row * 9f,
            };
            // The unload height is 80, below the 99.3 used for loading at the same slot.
            unloadTipsMParamWH.zAxisVal = Enumerable.Repeat(80f, unloadTipsMParamWH.channelCount).ToArray();
            unloadTipsMParamWH.channelId = new int[] { 1 };
            unloadTipsMParamWH.basezAxisVal = 0f;
            hxResult = new HxResult();
            await Task.Factory.StartNew(() => { hxResult = MethodAction.Instance.CommonInstance.ToUnloadMagneticStick(unloadTipsMParamWH); });
            // Reached after the unload call whatever its result, so the flag is cleared and the
            // next click starts a fresh run.
            IsSuspendDetection = false;
        }

        private async void bt_MagneticRodGetAndDomove_Click(object sender, RoutedEventArgs e)
        {
            HxResult hxResult = new HxResult();
            if (IsSuspendDetection)
            {
                IsSuspendDetection = false;
                return;
            }
            IsSuspendDetection = true;
            // i offsets both axes at once, so index 1 would move diagonally to (591.7, 428.5).
            int i = 0;
            //抓取Z轴缓存卡池 以下值需要依次类推42张
            UpSensorMParamWH upSensorMParamWH = new UpSensorMParamWH()
            {
                armId = MethodAction.Instance.ArmIds[0],
                channelCount = 1,
                xAxisVal = 600.7f - i * 9f,
                yAxisVal = 419.5f + i * 9f,
                zAxisVal = new float[] { 85f, 85f, 85f, 85f },
                basezAxisVal = 0f,
                unloadModel = 1
            };
            hxResult = new HxResult();
            await Task.Factory.StartNew(() => { hxResult = MethodAction.Instance.CommonInstance.ToUpSensor(upSensorMParamWH); });
            if (hxResult.Result != ResultType.Yes)
                return;
            if (!IsSuspendDetection)
                return;
            //去到制单元起始位置
            var paramWH = new ChoiceMParamWH()
            {
                armId = MethodAction.Instance.ArmIds[0],
                xAxisVal = 451.8f,
                yAxisVal = 420.3f,
                zAxisVal = 52.2f,
                basezAxisVal = 0f,
                choiceAfterDelay = 5000
            };
            hxResult = new HxResult();
            await Task.Factory.StartNew(() => { hxResult = MethodAction.Instance.CommonInstance.ToChoiceMagneticStick(paramWH); });
            if (hxResult.Result != ResultType.Yes)
                return;
            if (!IsSuspendDetection)
                return;

            //放回Z轴缓存卡池
            DownSensorMParamWH downSensorMParamWH = new DownSensorMParamWH()
            {
                armId = MethodAction.Instance.ArmIds[0],
                channelCount = 1,
                xAxisVal = 600.7f - i * 9f,
                yAxisVal = 419.5f + i * 9f,
                zAxisVal = new float[] { 85, 85, 85, 85 },
                channelId = new int[] { 1 },
                basezAxisVal = 0,
            };
            hxResult = new HxResult();
            // Uses the same slot coordinates as the pickup, so the item goes back where it was
            // taken.
            await Task.Factory.StartNew(() => { hxResult = MethodAction.Instance.CommonInstance.ToDownSensor(downSensorMParamWH); });
            // The flag is cleared only when the sequence reaches its end.
            IsSuspendDetection = false;
        }

    }
}
