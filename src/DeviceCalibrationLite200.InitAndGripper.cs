/*
 * Event handlers for a device calibration control that drive axis, tip and gripper components.
 * Init fills three component fields that most other handlers use, so it has to run before them;
 * GoOpenGrab, also reached from a selection change, reruns Init and then resets MethodAction.
 * AxisCarry and GoOpenAndSingleAxisUp run machine moves in a fixed order, stop at the first step
 * that returns false, and show the outcome in a dialog from their finally block. GrabDest reads a
 * target and a force from text boxes, clamps the force and chooses move arguments by the axis
 * limit.
 */
using DataRWDalDrive;
using DriverLibrary;
using DriverManager;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationLite200.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationLite200 : UserControl
    {
        private async void Init(object sender, RoutedEventArgs e)
        {
            // Each cast expects GetComponent to return the component type matching the CompType
            // given. The three fields are read by the handlers below.
            BRvNiLc1aE = (AxesComp)GetComponent(CompType.Axes);
            DKrNUjYUDO = (TipsComp)GetComponent(CompType.Tips);
            eMwNpgoZe0 = (GrippersComp)GetComponent(CompType.Grippers);

            // The flag is set only after all three fields have been assigned.
            k2xN9aosup = true;
        }

        private void AxisCarry(object sender, RoutedEventArgs o)
        {
            // Result starts as NG, so each early return below leaves it at NG, and the finally
            // block shows the AlarmInfo set just before that return.
            var res = new DriverLib.Engine.HxResult() { Information = "", Result = DriverLib.Engine.ResultType.NG };

            try
            {
                // 获取当前机械头
                var axisset = BRvNiLc1aE.GetAxisSetByHeadIndex(head.SelectedIndex + 1);
                // The selector index is zero-based and head indices start at 1, so the first entry
                // asks for head 1.
                if (axisset == null)
                {
                    TipBox("当前机械头不存在!");
                    return;
                }

                // 移动z
                var ret = BRvNiLc1aE.MoveAbsSingleSync(axisset.ZAxid, axisset.PipetGetPos.Z, 100, true);
                if (ret == false)
                {
                    res.AlarmInfo = "回吸液位z轴移动失败!";
                    return;
                }

                // 移动x_y
                var movepcekaxid = axisset.DynamicDeepAxids.ToArray();
                // Every axis from DynamicDeepAxids goes to 35.0 in one synchronous call.
                // Enumerable.Repeat builds one target per axis id, so the two arrays line up by
                // index.
                ret = BRvNiLc1aE.MoveAbsSingleSync(movepcekaxid, Enumerable.Repeat(35.0f,movepcekaxid.Length).ToArray());
                if (ret == false)
                {
                    res.AlarmInfo = "回吸液位x_y轴移动失败!";
                    return;
                }

                // x_y 托盘位置
                movepcekaxid.ToList().ForEach(x => BRvNiLc1aE.ResetPeek(x, true));
                // ResetPeek runs on each of those axes first. They are then sent to 50.0 through
                // the asynchronous variant, whose bool is checked the same way as the synchronous
                // calls.
                ret = BRvNiLc1aE.MoveAbsSingleAsync(movepcekaxid, Enumerable.Repeat(50.0f, movepcekaxid.Length).ToArray());
                if (ret == false)
                {
                    res.AlarmInfo = "探针回原点失败!";
                    return;
                }

                // 获取深度探测轴
                var peekaxids = axisset.Peek.ToArray();

                // 构造探测函数
                var methodactions = new List<Func<object>>();
                // One delegate is built per Peek axis. Copying the id into c inside the loop gives
                // each lambda its own value instead of a shared loop variable; each delegate calls
                // ResetSanFeng and returns null.
                for (int i = 0; i < peekaxids.Length; i++)
                {
                    var c = movepcekaxid[i];
                    methodactions.Add(() =>
                    {
                        BRvNiLc1aE.ResetSanFeng(c);
                        return null;
                    });
                }

                // 移动到公差液面
                AlarmCodeType[] errorcodes;
                // SOPALiqDet gets the Peek axes and the delegate list, and its bool alone decides
                // between OK and NG.
                ret = DKrNUjYUDO.SOPALiqDet(out errorcodes, peekaxids, 100, 10, false, methodactions);
                res.Result = ret ? DriverLib.Engine.ResultType.OK : DriverLib.Engine.ResultType.NG;
            }
            catch (Exception)
            {
                // The rethrow keeps the original stack trace, and the finally block still runs as
                // the exception leaves, showing the NG dialog.
                throw;
            }
            finally
            {
                // This runs on every exit, including the early returns, so each failed step shows
                // its own AlarmInfo text.
                if (res.Result == DriverLib.Engine.ResultType.OK)
                    MessageBox_HX.ShowDialog("确定以查看量液深度!", "量液公差", EMessageBoxButton_HX.OK);
                else if (res.Result == DriverLib.Engine.ResultType.Terminated)
                    MessageBox_HX.ShowDialog("公差量液已停止!", "量液公差", EMessageBoxButton_HX.OK);
                else if (res.Result == DriverLib.Engine.ResultType.NG)
                    MessageBox_HX.ShowDialog($"{res.AlarmInfo}", "量液公差", EMessageBoxButton_HX.OK);
            }
        }

        private async void Record(object sender, RoutedEventArgs e)
        {
            // The Pusher13Z axis is looked up by its enum name and sent to its Zero value. The
            // awaited result is shown as text.
            var axis = (HXAxis)BRvNiLc1aE[AxisType.Pusher13Z.ToString()];
            var ret = await BRvNiLc1aE.MoveAbsSingleAsyncNoWait("Pusher13Z", (float)axis.Zero,100);
            MessageBox.Show($"{ret}");
        }

        private void YAxisCarry(object sender, RoutedEventArgs e)
        {
            // This uses the same head mapping as AxisCarry: the selector index plus one.
            var axisset = BRvNiLc1aE.GetAxisSetByHeadIndex(head.SelectedIndex + 1);
            if (axisset == null)
            {
                TipBox("当前机械头不存在!");
                return;
            }

            // DropTip receives only the Z axis id of the selected head.
            var ret = DKrNUjYUDO.DropTip(axisset.ZAxid);
            if (ret == false)
            {
                TipBox("丢tip失败!");
                return;
            }

            TipBox("丢tip成功!");
        }

        /// <summary>
        /// 夹取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="o"></param>
        private void GripEat(object sender, RoutedEventArgs o)
        {
            // The bool result of the grab is turned into success or failure text.
            var a = eMwNpgoZe0.GrabStripTips(AxisType.USBGrabUSBGrabYpos.ToString(), 60);
            TipBox($"夹tip:{(a == true ? "成功" : "失败")}");
        }

        /// <summary>
        /// 吸液位测试
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="o"></param>
        private void AspirationTipHeight(object sender, RoutedEventArgs o)
        {
            // The tips component is fetched again here rather than read from the field, so this
            // handler does not depend on Init having run. The result of Pickup is only logged.
            var m_Tips = (TipsComp)GetComponent(CompType.Tips);
            var xx = m_Tips.GetTipTypeByIndex(1);
            var aa = m_Tips.Pickup(1, 365.5f, 380f);
            Log4NetFramework.Logger.Info(Log4NetFramework.LogType.MainLog, $"aasr:{aa}");
        }

        /// <summary>
        /// 加药
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="o"></param>
        private async void DrugAdded(object sender, RoutedEventArgs o)
        {
        }

        private void GrabDest(object sender, RoutedEventArgs o)
        {
            // The text is parsed as double here and converted to float below. Text that is not
            // numeric, or a non-integer grab force, is reported without moving.
            if (double.TryParse(tbGrabDestPos.Text.ToString(), out var destpos) && destpos > 0)
            {
                var pos = (float)destpos;

                // 获取usb夹爪
                var axis = (HXAxis)eMwNpgoZe0[AxisType.USBGrabUSBGrabYpos.ToString()];
                var ret = false;
                // The force is parsed only after a positive target has been accepted.
                if (!int.TryParse(tbGrabForce.Text.ToString(), out var grabforce))
                {
                    TipBox("夹取力度不正确!");
                    return;
                }
                // The force is clamped to the range 20 to 100. For example, 150 becomes 100, 10
                // becomes 20 and 60 stays 60.
                if (grabforce > 100)
                    grabforce = 100;
                else if (grabforce < 20)
                    grabforce = 20;

                // Below LimitMax the move uses the clamped force with 5 as the last argument; at
                // or above LimitMax it uses 100f and 10, so the entered force is not used. With a
                // LimitMax of 400, a target of 300 takes the first branch and 400 takes the
                // second.
                if (pos < axis.LimitMax)
                    ret = eMwNpgoZe0.MoveAbsSingleSync(AxisType.USBGrabUSBGrabYpos.ToString(), pos, 100, grabforce, 5);
                else
                    ret = eMwNpgoZe0.MoveAbsSingleSync(AxisType.USBGrabUSBGrabYpos.ToString(), pos, 100, 100f, 10);

                TipBox($"移动到Y:{(ret ? "成功" : "失败")}");
            }
            else
            {
                TipBox("目标位置不正确!");
            }
        }

        /// <summary>
        /// 轨道夹爪张开、抓手抬起至90，丢tip
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="o"></param>
        private async void GoOpenAndSingleAxisUp(object sender, RoutedEventArgs o)
        {
            // This follows the same pattern as AxisCarry: a failing step sets AlarmInfo and
            // returns, and the finally block reports it.
            var res = new DriverLib.Engine.HxResult() { Information = "", Result = DriverLib.Engine.ResultType.NG };

            try
            {
                bool ret;

                //呼出轨道夹子张开
                ret = eMwNpgoZe0.GOpen();
                if (ret == false)
                {
                    res.AlarmInfo = "轨道夹子张开失败!";
                    return;
                }

                // The Y rise uses the axes component with a one-element array, not the grippers
                // component.
                var pumpaxes = new[] { AxisType.USBGrabUSBGrabYpos.ToString() };
                //移动y上升
                ret = BRvNiLc1aE.MoveAbsSingleSync(pumpaxes, Enumerable.Repeat(90.0f, pumpaxes.Length).ToArray());
                if (ret == false)
                {
                    res.AlarmInfo = "机械手夹爪y轴移动上升Z90移动失败!";
                    return;
                }

                //移动x到穿刺位，离待机位67.8mm
                ret = BRvNiLc1aE.MoveAbsSingleAsync(AxisType.USBGrabUSBGrabXpos.ToString(), 154.65f);
                if (ret == false)
                {
                    res.AlarmInfo = "偏移针位失败!";
                    return;
                }

                //使抓手回到待机位
                ret = BRvNiLc1aE.MoveAbsSingleSync(AxisType.USBGrabUSBGrabYpos.ToString(), pos: 420f, isAddStats: true);
                if (ret == false)
                {
                    res.AlarmInfo = "机械手回到待机位失败!";
                    return;
                }

                //使夹爪回复张开
                ret = eMwNpgoZe0.GClose();
                if (ret == false)
                {
                    res.AlarmInfo = "轨道夹子恢复成张开状态失败!";
                    return;
                }

                // OK is set only after all five steps succeed in order: GOpen, Y up, X move, Y
                // back, and GClose.
                res.Result = DriverLib.Engine.ResultType.OK;
            }
            catch (Exception e)
            {
                throw;
            }
            finally
            {
                if (res.Result == DriverLib.Engine.ResultType.OK)
                    MessageBox_HX.ShowDialog("确定以查看量液深度!", "量液公差", EMessageBoxButton_HX.OK);
                else if (res.Result == DriverLib.Engine.ResultType.Terminated)
                    MessageBox_HX.ShowDialog("公差量液已停止!", "量液公差", EMessageBoxButton_HX.OK);
                else if (res.Result == DriverLib.Engine.ResultType.NG)
                    MessageBox_HX.ShowDialog($"{res.AlarmInfo}", "量液公差", EMessageBoxButton_HX.OK);
            }
        }

        private void ScrollViewer_PreviewMouseMove(object sender, MouseEventArgs o)
        {
            try
            {
                if (o.LeftButton != MouseButtonState.Pressed)
                    return;
            }
            catch (Exception e)
            {

            }

        }

        private void GoOpenGrab(object sender, RoutedEventArgs o)
        {
            // Init reloads the three component fields; passing null is fine because Init reads
            // neither of its arguments. MethodAction.Instance is reset afterwards.
            Init(null, null);

            k2xN9aosup = true;

            //重置轨道及夹爪
            DriverLib.Engine.MethodAction.Instance.Reset();
        }
        private void m_BuDie_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A selection change runs the same reload and reset as GoOpenGrab.
            GoOpenGrab(null, null);
        }
    }
}
