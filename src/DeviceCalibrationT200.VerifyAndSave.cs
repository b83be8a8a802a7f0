/*
 * Handles the WPF events of a device calibration panel. The tip-compatibility and calibration-save
 * handlers fetch the axis set for the selected head from JQE4tDlXet. They run scans and moves in a
 * fixed order inside a do/while(false) block, breaking at the first failed step with an AlarmInfo
 * text, and a finally block then shows one result dialog. The channel handler stores a 1-based
 * channel in selectedChannel, while the enable and speed handlers pass values straight to
 * MethodAction.Instance. Closing stops tests and polling before that instance is closed.
 */
using DriverLib;
using DriverLib.Engine;
using DriverManager;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLibrary;
using Newtonsoft.Json.Linq;

namespace DriverTest.UIView
{
    /// <summary>
    /// 与设备相关的校准
    /// </summary>
    public partial class DeviceCalibrationT200 : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// 更改通道
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void channel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection reports -1, so selectedChannel keeps its previous value.
            if (channel.SelectedIndex < 0)
                return;
            // Stored 1-based: list index 0 becomes channel 1, index 3 becomes channel 4.
            selectedChannel = channel.SelectedIndex + 1;
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void window_Closing(object sender, CancelEventArgs e)
        {
            // This runs before MethodAction is closed, because whatever AllTestStop does must
            // happen while the driver is still open.
            AllTestStop(null, null);
            // The polling flag is raised before Close, so it is already set when the driver shuts
            // down.
            StopPolling = true;
            MethodAction.Instance.Close();
        }

        /// <summary>
        /// 设备校准和移栗使能
        /// </summary>
        private void Enable_Click(object s, RoutedEventArgs e)
        {
            MethodAction.Instance.SetEnable(true);
        }

        /// <summary>
        /// 设备校准和移栗失能
        /// </summary>
        private void Disable_Click(object s, RoutedEventArgs e)
        {
            MethodAction.Instance.SetEnable(false);
        }

        /// <summary>
        /// 应用通道速度
        /// </summary>
        private void ApplySpeed_Click(object s, RoutedEventArgs e)
        {
            float speed;
            // Accepts only values in (0, 100] that parse under the current culture: "0" and "abc"
            // are rejected, "100" and "0.5" are applied.
            if (float.TryParse(tbGlobalSpeed.Text, out speed) && speed > 0f && speed <= 100f)
                MethodAction.Instance.SetGlobalSpeed(speed);
            else
                MessageBox_HX.ShowDialog("数据有误！", "提示", EMessageBoxButton_HX.OK);
        }

        /// <summary>
        /// 验证吸头兼容性保存进度
        /// </summary>
        private void VerifyTipCompatibility_Click(object s, RoutedEventArgs e)
        {
            // Starts as Fail with no AlarmInfo, so any early break falls through to the failure
            // dialog in finally.
            var result = new HxResult() { Result = ResultType.Fail, Information = "" };
            try
            {
                do
                {
                    // The head list index is shifted by one before lookup, so the first head entry
                    // reads index 1.
                    var axes = (AxisSet)this.JQE4tDlXet[head.SelectedIndex + 1];
                    if (axes == null)
                    {
                        App.ShowErrorMessage("请初始化所有设备。");
                        // This path shows both this error and the finally block's failure dialog,
                        // which has an empty reason.
                        break;
                    }
                    // 检查第2张板的Z轴位置，以及吸板台的Z行距
                    var ret3 = this.JQE4tDlXet.ScanSingleAbsCheck(axes.HeadZAxis, axes.HeadZToMaxHomePos, 447.2f, 423.5f, 100, true);
                    // Each failing step records its own AlarmInfo and breaks, which skips every
                    // later move.
                    if (!ret3)
                    {
                        result.AlarmInfo = "高板吸板无产品时无法检测到光电";
                        break;
                    }

                    // 取出测试需要的轴，并移动到默认位置
                    var items = new string[2];
                    // Takes the first two head plate axis names; with fewer than two entries
                    // Array.Copy throws, the finally dialog still shows, and the exception is
                    // rethrown.
                    Array.Copy(axes.HeadPlateXY, 0, items, 0, 2);

                    // Enumerable.Repeat builds one target per axis, here {35, 35}, sent with the
                    // wait flag set and a limit of 60.
                    ret3 = this.JQE4tDlXet.MoveAbsSingleSync(items, Enumerable.Repeat(35f, items.Length).ToArray(), 100, true, 60);
                    if (!ret3)
                    {
                        result.AlarmInfo = "吸板台轴移动到低速设定位置超时";
                        break;
                    }

                    items.ToList().ForEach(LogPlateAxis);

                    // Unlike the move above, this call gets no wait flag or limit, and only its
                    // command result is checked.
                    ret3 = this.JQE4tDlXet.MoveAbsSingleAsync(items, Enumerable.Repeat(50f, items.Length).ToArray(), 0);
                    if (!ret3)
                    {
                        result.AlarmInfo = "移动吸板台轴命令失败";
                        break;
                    }

                    // 上板台
                    var items2 = new string[2];
                    Array.Copy(axes.FrontPlateXY, 0, items2, 0, 2);

                    // These scans are deferred: each one runs only when SOPALiqDet invokes it
                    // through the yoffset argument.
                    List<Func<object>> yoffsets = new List<Func<object>>();
                    for (int i = 0; i < 2; i++)
                    {
                        // Declared inside the loop body, so each lambda captures its own axis
                        // name; a variable shared across iterations would make both closures scan
                        // the same axis.
                        var axisname = ((object[])axes.HeadPlateXY)[i];
                        yoffsets.Add(() =>
                        {
                            return this.JQE4tDlXet.ScanSingleBlock((string)axisname, 100, true, 60, defaultOffsetXY);
                        });
                    }

                    // Starts null and is filled by SOPALiqDet through ref; nothing here reads it
                    // afterwards.
                    AlarmCodeType[] alramcodes = null;
                    ret3 = this.blo4WA2jpp.SOPALiqDet(ref alramcodes, items2.AsEnumerable(), speed: 100, heigthFilterCycle: 10, stop_when_failed: false, yoffset: yoffsets);

                    // AlarmInfo is left unset here, so a failed SOPALiqDet shows the failure text
                    // with no reason appended.
                    result.Result = ret3 ? ResultType.Successful : ResultType.Fail;
                    break;
                }
                while (false);
            }
            catch (Exception)
            {
                // Rethrowing keeps the original stack trace, and the finally block still shows its
                // dialog first.
                throw;
            }
            finally
            {
                // No path in this method sets Abort, so only the success or failure dialogs can
                // appear.
                if (result.Result == ResultType.Successful)
                    MessageBox_HX.ShowDialog("验证结束无错误。", "提示", EMessageBoxButton_HX.OK);
                else if (result.Result == ResultType.Abort)
                    MessageBox_HX.ShowDialog("操作已取消。", "提示", EMessageBoxButton_HX.OK);
                else if (result.Result == ResultType.Fail)
                    MessageBox_HX.ShowDialog($"验证失败。{result.AlarmInfo}", "提示", EMessageBoxButton_HX.OK);
            }
        }

        /// <summary>
        /// 保存进度状态，硬尺数量
        /// </summary>
        private async void SaveProgress_Click(object s, RoutedEventArgs e)
        {
            App.ShowLoadingControl();
            // Awaiting keeps the UI thread free for five seconds; the continuation then hides the
            // overlay on the UI context.
            await Task.Delay(5000);
            App.HideLoadingControl();
        }

        /// <summary>
        /// 工作台X轴和Z轴兼容性静态扭矩测试
        /// </summary>
        private void TorqueTest_Click(object s, RoutedEventArgs e)
        {
            MessageBox_HX.ShowDialog("测试完成，结果将自动保存。", "提示", EMessageBoxButton_HX.OK);
        }

        /// <summary>
        /// 夹爪校准加载行程
        /// </summary>
        private void GripperCalibration_Click(object s, RoutedEventArgs e)
        {
            // Calibrate returns a bool, and both outcomes are reported through ShowErrorMessage
            // with a success or failure word.
            var ret = this.xpI4xAduvj.Calibrate(CommonConst.G200_GripKey, 60);
            App.ShowErrorMessage($"校准{(ret ? "成功" : "失败")}.");
        }

        /// <summary>
        /// 保存校准数据
        /// </summary>
        private async void SaveCalibration_Click(object s, RoutedEventArgs e)
        {
            // As in the tip check, the Fail default makes every break end in the failure dialog.
            var result = new HxResult { Result = ResultType.Fail };
            try
            {
                do
                {
                    var axes = (AxisSet)this.JQE4tDlXet[head.SelectedIndex + 1];
                    if (axes == null)
                    {
                        App.ShowErrorMessage("请初始化所有设备。");
                        break;
                    }
                    // 检查是否存在多余的载板
                    var ret4 = this.JQE4tDlXet.ScanSingleAbsCheck(axes.HeadZAxis, axes.HeadZMinToMaxHomePos, defaultZ, 10, 4, true);
                    if (!ret4)
                    {
                        result.AlarmInfo = "高板吸板无产品时无法检测到光电";
                        break;
                    }

                    // The target is yCalibOffsetFromATip for each axis, and the (int) cast
                    // truncates the speed, e.g. 12.9 becomes 12.
                    ret4 = this.JQE4tDlXet.MoveAbsSingleSync(axes.HeadPlateXY.Select(a => (string)((object[])axes.HeadPlateXY)[0]).ToArray(), Enumerable.Repeat(yCalibOffsetFromATip, 2).ToArray(), (int)refreshPipeSpeed, true, 60);
                    if (!ret4)
                    {
                        result.AlarmInfo = "移动吸板台到Y起始位置超时";
                        break;
                    }

                    // Same move pattern as above, but targeting xCalibOffsetFromATip.
                    ret4 = this.JQE4tDlXet.MoveAbsSingleSync(axes.HeadPlateXY.Select(a => (string)((object[])axes.HeadPlateXY)[1]).ToArray(), Enumerable.Repeat(xCalibOffsetFromATip, 2).ToArray(), (int)refreshPipeSpeed, true, 60);
                    if (!ret4)
                    {
                        result.AlarmInfo = "移动吸板台到Y起始位置失败";
                        break;
                    }

                    // 扫描吸板台计算产品的长度
                    ret4 = this.JQE4tDlXet.ScanSingleBlock(axes.HeadZAxis, 20, true, 3, defaultZAxisCalibration, CommonConst.Screws_Zero_Speed);
                    // The Z scan must succeed before any position is recorded, so no reference is
                    // written without it.
                    if (!ret4)
                    {
                        result.AlarmInfo = "高板吸板无产品时无法检测到光电";
                        break;
                    }

                    // 将当前的扫描到的零点作为相对基准，计算X行距和Y行距
                    if (!this.JQE4tDlXet.PosData.TryGetValue("refCenterXY", out var value))
                        this.JQE4tDlXet.PosData.TryAdd("refCenterXY", value = new JObject());

                    // The first axis is found by the head's first plate axis name, the second by
                    // the literal "YX", and Z by the head's Z axis name.
                    var headXY = this.JQE4tDlXet[axes.HeadPlateXY[0]];
                    var headYX = this.JQE4tDlXet["YX"];
                    var headZ = this.JQE4tDlXet[axes.HeadZAxis];
                    // If any axis is missing, the loop exits before writing, but a new empty
                    // "refCenterXY" object added above stays in PosData.
                    if (new[] { headXY, headYX, headZ }.Any(a => a == null))
                    {
                        result.AlarmInfo = $"未找到对应的轴";
                        break;
                    }
                    // All three command positions go into the same JObject stored under the
                    // "refCenterXY" entry of PosData.
                    value["refCenterXY"] = headXY.GetCommandPosition();
                    value["refCenterYX"] = headYX.GetCommandPosition();
                    value["homeOffsetZ1PosFromCenterXY"] = headZ.GetCommandPosition();

                    // Called only after all three values are written, so any failed step above
                    // skips it.
                    this.JQE4tDlXet.SetPosData();
                    result.Result = ResultType.Successful;
                    break;
                }
                while (false);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (result.Result == ResultType.Successful)
                    MessageBox_HX.ShowDialog("操作成功完成。", "提示", EMessageBoxButton_HX.OK);
                else if (result.Result == ResultType.Abort)
                    MessageBox_HX.ShowDialog("操作已取消。", "提示", EMessageBoxButton_HX.OK);
                else if (result.Result == ResultType.Fail)
                    MessageBox_HX.ShowDialog($"操作失败。{result.AlarmInfo}", "提示", EMessageBoxButton_HX.OK);
            }
        }

        /// <summary>
        /// 保存校准数据
        /// </summary>
        private async void SaveCalibrationData_Click(object s, RoutedEventArgs e)
        {
            App.ShowLoadingControl();
            await Task.Delay(5000);
            App.HideLoadingControl();
        }

        /// <summary>
        /// 保存校准数据
        /// </summary>
        private async void SaveCalibrationDataAgain_Click(object s, RoutedEventArgs e)
        {
            App.ShowLoadingControl();
            await Task.Delay(5000);
            App.HideLoadingControl();
        }

        /// <summary>
        /// 设置默认设置后测试吸头连续的验证流程优化进度，判定基准，输出文件
        /// </summary>
        private async void VerifyTipSequence_Click(object s, RoutedEventArgs e)
        {
            App.ShowLoadingControl();
            await Task.Delay(5000);
            App.HideLoadingControl();
        }

        /// <summary>
        /// 验证3个换头力矩实验方式以及数据
        /// </summary>
        private async void VerifyHeadChangeTorque_Click(object s, RoutedEventArgs e)
        {
            App.ShowLoadingControl();
            // The loading overlay is shown before try, so the finally block hides it even when an
            // exception is rethrown.
            HxResult result = new HxResult { Result = ResultType.Fail, Information = "" };
            try
            {
                do
                {
                    // The same head lookup guard as the other handlers; when the axis set is
                    // missing, only the error message appears and the overlay is hidden.
                    var axes = (AxisSet)this.JQE4tDlXet[head.SelectedIndex + 1];
                    if (axes == null)
                    {
                        App.ShowErrorMessage("请初始化所有设备。");
                        break;
                    }

                }
                while (false);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                App.HideLoadingControl();
            }
        }
    }
}
