/*
 * Button handlers on a calibration control that exercise tip handling on the head picked in the
 * head selector. Each handler looks up that head's axis set in the driver's HeadBaseSets and then
 * drives motion and tip calls through the driver and tipDriver. The pickup test runs a fixed
 * sequence: move Z, move the first two X/Y/Z axes, enable tips, lower the axes, then run detection
 * on the holder axes. It reports the outcome in a dialog from its finally block. The other two
 * handlers each make one driver or gripper query and write the outcome to the log.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationmRNA : UserControl
    {
        /// <summary>
        /// 吸枪头吸取测试
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TipGetTestClk(object e, RoutedEventArgs o)
        {
            // Result starts as Failure, so any early return makes the finally block show the error
            // dialog with whatever AlarmInfo has been set.
            HxResult result = new HxResult { Information = "", Result = ResultType.Failure };
            try
            {
                // Every step below uses only the first two entries of XYZAxes and HolderAxes.
                const int size = 2;
                // The head selector index is offset by one: selecting head 0 reads entry 1, and
                // with nothing selected (-1) it reads entry 0.
                AxisSet axisSet = (AxisSet)aYti701ZTf.HeadBaseSets[head.SelectedIndex + 1];
                if (axisSet == null)
                {
                    // The return still runs the finally block, so a failure dialog follows this
                    // log entry, with no alarm text because AlarmInfo is unset.
                    WriteLog("待自检轴不存在或未配置！！！.");
                    return;
                }
                //1、
                bool rs = aYti701ZTf.MoveZ(axisSet.X, axisSet.Y, 447.2f, 423.5f, 100, true);
                if (!rs)
                {
                    result.AlarmInfo = "全部吸枪移动到待吸材料盘上方！";
                    return;
                }
                //2、
                string[] axisName = new string[size];
                // Throws if XYZAxes has fewer than two entries or if its first two entries are not
                // strings.
                Array.Copy(axisSet.XYZAxes, axisName, size);
                // Both copied axes go to 35.0 in one call, and a false result stops the test
                // before any tip is enabled.
                rs = aYti701ZTf.MoveAbsSingleSync(axisName, Enumerable.Repeat(35.0f, axisName.Length).ToArray(), 100, true, 60);
                if (!rs)
                {
                    result.AlarmInfo = "X、Y移动至吸枪上方错误！";
                    return;
                }
                //3、
                var nn = axisName.ToList();  //脱离外部对axisName的引用
                // Each of the two axis names gets its tip enabled before the lowering move below.
                nn.ForEach((x) => { tipDriver.EnableTip(x, true); });
                //4、
                rs = aYti701ZTf.MoveAbsSingleAsync(axisName, Enumerable.Repeat(50.0f, axisName.Length).ToArray(), 0);
                if (!rs)
                {
                    result.AlarmInfo = "Z下降到枪头点测试高度错误！";
                    return;
                }
                //5、
                string[] axisNm = new string[size];
                Array.Copy(axisSet.HolderAxes, 0, axisNm, 0, size);
                List<Func<object>> getTasks = new List<Func<object>>();
                for (int i = 0; i < size; i++)
                {
                    // cm is declared inside the loop so that each closure captures its own axis
                    // name. The funcs are only built here and are passed to SOPALiqDet.
                    string cm = (string)((object[])axisSet.XYZAxes)[i];
                    getTasks.Add(() =>
                    {
                        return tipDriver.GetSingleWait(cm, 100, 10);
                    });
                }
                AlarmCodeType[] alarmCodes = null;
                // Detection is given the holder axes plus funcs that wait on the matching XYZ
                // axes. Its boolean alone sets the final result, and alarmCodes is not read
                // afterward.
                rs = tipDriver.SOPALiqDet(ref alarmCodes, axisNm, 100, 10, false, getTasks);
                result.Result = rs ? ResultType.Success : ResultType.Failure;
            }
            catch (Exception)
            {
                // The finally block runs before the exception is rethrown, and because result is
                // still Failure, the error dialog appears first.
                throw;
            }
            finally
            {
                if (result.Result == ResultType.Success)
                {
                    MessageBox_HX.ShowDialog($"吸取枪头成功.", "信息", EMessageBoxButton_HX.OK);
                }
                else if (result.Result == ResultType.CancelUnknown)
                {
                    MessageBox_HX.ShowDialog("吸取枪头中途停止.", "信息", EMessageBoxButton_HX.OK);
                }
                else if (result.Result == ResultType.Failure)
                {
                    MessageBox_HX.ShowDialog($"出现错误:{result.AlarmInfo}.", "信息", EMessageBoxButton_HX.OK);
                }
            }
        }

        /// <summary>
        /// 吸枪测试
        /// 选定通道吸取枪头
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TipGetAllClk(object e, RoutedEventArgs o)
        {
            AxisSet axisSet = (AxisSet)aYti701ZTf.HeadBaseSets[head.SelectedIndex + 1];
            if (axisSet == null)
            {
                WriteLog("待自检轴不存在或未配置！！！.");
                return;
            }
            bool rs = false;
            if (channel.SelectedIndex < 0)
            {
                WriteLog("请选择通道.");
                return;
            }
            // The channel index is used directly on HolderAxes, so an index past the end of the
            // array throws instead of logging.
            rs = tipDriver.GetAll(((object[])axisSet.HolderAxes)[channel.SelectedIndex]);
            if (rs)
            {
                WriteLog("枪头获取成功.");
            }
            else
            {
                WriteLog("枪头获取失败.");
            }
        }

        /// <summary>
        /// 光纤传感器测试
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TipFptrClk(object e, RoutedEventArgs o)
        {
            // Reads the state of the gripper named 左夹爪 with argument 60 and logs whether it holds
            // material.
            bool rs = gripperGroup.GetGripperState("左夹爪", 60);
            WriteLog($"左夹爪状态：{(rs ? "有物料" : "无物料")}.");
        }
    }
}
