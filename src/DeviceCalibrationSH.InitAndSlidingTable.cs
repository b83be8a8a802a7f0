/*
 * Runs the startup and button handlers of a motion-control calibration panel. On load it offers
 * homing again and again until InitOK is true or the user declines. It then subscribes a signal
 * handler and a channel-selection callback. It also finds the axes, tips and grippers components
 * by type in RuntimeContext.ComponentList and stores them in three fields that later handlers use.
 * The sliding-table handler chains several axis moves, passes per-axis move closures to
 * SOPALiqDet, and shows the outcome from a finally block.
 */
using DriverLibrary;
using MahApps.Metro.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using DataRWDalDrive;
using System.Windows.Documents;
using DriverManager;
using PropertyChanged;
using DriverLib.Engine;




namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationSH.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationSH : UserControl
    {
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            bool isOk;
            // The loop ends only when InitOK is true or the user answers anything other than Yes;
            // a Home() that returns false leaves InitOK false, so the prompt appears again.
            while (true)
            {
                if (InitOK)
                {
                    break;
                }
                else
                {
                    var rtn = await ShowRFDialog(sender, $"是否初始化?", "选择", EMessageBoxButton_HX.YesNo);
                    if (rtn == EMoveResult.Yes)
                    {
                        // Home runs on a worker task, so the UI thread stays free while the loop
                        // awaits its result.
                        InitOK = await Task.Factory.StartNew(() =>
                        {
                            isOk = MethodAction.Instance.Home();
                            return isOk;
                        });
                    }
                    else
                    {
                        break;
                    }
                }
            }

            #region 事件绑定
            //气缸Z限位信号绑定
            MethodAction.Instance.SignalObj.DI(eDI.AAAA_CylZ上).Signal.SignalChangedEvent += Signal_SignalChangedEvent;

            //通道变化回调
            channel.SelectionChanged += (s, oe) =>
            {
                // SelectedIndex is -1 when nothing is selected, so this check keeps the previous
                // selectedChannel; otherwise the zero-based index becomes a 1-based channel, e.g.
                // index 0 gives channel 1.
                if (channel.SelectedIndex >= 0)
                {
                    selectedChannel = channel.SelectedIndex + 1;
                }
            };
            #endregion

            #region //加载点胶头
            // FirstOrDefault yields null when no component of that type is registered, and the
            // cast then stores null in the field.
            aoGpYJuEsY = (AxesComp)RuntimeContext.ComponentList.FirstOrDefault(x => x is AxesComp);
            OqcpK8h2XZ = (TipsComp)RuntimeContext.ComponentList.FirstOrDefault(x => x is TipsComp);
            qWip3wMEKt = (GrippersComp)RuntimeContext.ComponentList.FirstOrDefault(x => x is GrippersComp);
            #endregion
        }

        private void Signal_SignalChangedEvent(object sender, SignalChangedEventArgs e)
        {
        }

        private void ChannelOpen_Event(object sender, EventArgs e)
        {
            MethodAction.Instance.TriggerChanel(true);
        }

        private void ChannelClose_Event(object sender, EventArgs e)
        {
            MethodAction.Instance.TriggerChanel(false);
        }

        /// <summary>
        /// The unload handler is called directly with null arguments, so its logic runs before
        /// IsStop is set and MethodAction is stopped.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            UserControl_Unloaded(null, null);
            IsStop = true;
            MethodAction.Instance.Stop();
        }

        private void btnChannelSwitch_Click(object sender, RoutedEventArgs e)
        {
            MethodAction.Instance.TriggerChanel(true);
        }

        private void btnChannelSwitch_Click2(object sender, RoutedEventArgs e)
        {
            MethodAction.Instance.TriggerChanel(false);
        }

        #region 滑台轨迹时间标定
        //对中位置标定
        private void BtnSlidingTableCal_Click(object sender, RoutedEventArgs e)
        {
            // Result starts as Fail and only the final SOPALiqDet call can set Success, so every
            // early return leaves Fail and the finally block shows the failure text with
            // AlarmInfo.
            var result = new HxResult() { Information = "", Result = ResultType.Fail };
            try
            {
                // The head list's zero-based index maps to a 1-based axis-set number, e.g. index 1
                // selects set 2.
                int headIndex = head.SelectedIndex + 1;
                //step1.获取轴组轴名
                AxisSet axisSet = (AxisSet)aoGpYJuEsY.GetAxisSet(headIndex);
                if (axisSet == null)
                {
                    MessageBox_HX.ShowDialog("当前福建轴组不存在");
                    return;
                }
                //移动到中间位置
                var r = aoGpYJuEsY.MoveAbsSingleSync(aoGpYJuEsY.GetPortNamesByAxisSet(axisSet), new[] { 447.2f, 423.5f }, 100, true);
                // Each move below is checked in turn, and a false result returns at once, so later
                // moves run only after every earlier one has succeeded.
                if (!r)
                {
                    result.AlarmInfo = "滑台运动到中间位置失败";
                    return;
                }
                string[] paraStr = new string[2];
                //移动到y轴对中位置
                var arrS_Y = aoGpYJuEsY.GetPortNamesByAxesSet(axisSet);
                // Only the first two port names are copied; Array.Copy throws if the returned
                // array has fewer than two entries.
                Array.Copy(arrS_Y, 0, paraStr, 0, 2);
                var r2 = aoGpYJuEsY.MoveAbsSingleSync(paraStr, Enumerable.Repeat(35F, paraStr.Length).ToArray(), 100, true, 60);
                if (!r2)
                {
                    result.AlarmInfo = "滑台容器轴组运动到对中位置失败";
                    return;
                }
                // Each of the two port names is passed to MoveByName with 1000 before both are
                // sent to 50 by the asynchronous move.
                paraStr.ToList().ForEach(x => aoGpYJuEsY.MoveByName(x, 1000));
                //移动到XY安全位置
                var r3 = aoGpYJuEsY.MoveAbsSingleAsync(paraStr, Enumerable.Repeat(50F, paraStr.Length).ToArray(), 0);
                if (!r3)
                {
                    result.AlarmInfo = "滑台容器轴组运动到安全位置失败";
                    return;
                }
                //移动料盘和吸头轴组到相应的位置

                string[] newAxesName = new string[2];
                // The first two codes of this axis set become the axis names handed to SOPALiqDet
                // together with the closures.
                Array.Copy(aoGpYJuEsY.AxesCodes[axisSet.Code], 0, newAxesName, 0, 2);
                //先移动吸头到对应的位置

                List<Func<object>> list = new List<Func<object>>();
                for (int i = 0; i < 2; i++)
                {
                    // temp is built inside each iteration, so each closure captures its own axis
                    // code rather than the shared loop variable i.
                    string temp = $"{((object[])aoGpYJuEsY.AxesCodes[axisSet.Code])[i]}";
                    list.Add(() =>
                            {
                                bool b;
                                // Each closure moves its axis to 0, then to 39 if the set code
                                // equals ulBorradTip and to 52 if it equals ulCtrlSet. It returns
                                // the result of the last move only; e.g. a code matching only
                                // ulCtrlSet moves to 0, then 52, and returns the 52 move's result.
                                b = aoGpYJuEsY.MoveAbsSingleSync(new[] { temp }, new[] { (float)0 }, 100, true, 600);
                                if (_hxSet.ulBorradTip == axisSet.Code)
                                {
                                    b = aoGpYJuEsY.MoveAbsSingleSync(new[] { temp }, new[] { (float)39 }, 50, true, 600);
                                }
                                if (_hxSet.ulCtrlSet == axisSet.Code)
                                {
                                    b = aoGpYJuEsY.MoveAbsSingleSync(new[] { temp }, new[] { (float)52 }, 50, true, 600);
                                }

                                return b;
                            });
                }

                AlarmCodeType[] alarmCodes = null;
                // alarmCodes starts as null and is passed by ref, so SOPALiqDet may assign it.
                var r4 = OqcpK8h2XZ.SOPALiqDet(ref alarmCodes, newAxesName, 100, 10, false, list);
                result.Result = r4 ? ResultType.Success : ResultType.Fail;

            }
            catch (Exception)
            {
                // The rethrow keeps the original stack trace; the finally block still runs first,
                // showing the failure dialog, since Result is still Fail.
                throw;
            }
            finally
            {
                if (result.Result == ResultType.Success)
                    MessageBox_HX.ShowDialog("时间标定点击成功", "提示", EMessageBoxButton_HX.OK);
                else if (result.Result == ResultType.Warning)
                    MessageBox_HX.ShowDialog("Warning", "提示", EMessageBoxButton_HX.OK);
                else if (result.Result == ResultType.Fail)
                    MessageBox_HX.ShowDialog($"滑台轴组标定测试失败！{result.AlarmInfo}", "提示", EMessageBoxButton_HX.OK);
            }
        }
        #endregion

        #region 速度标定
        private void BtnSetGlobalSpeed_Click(object sender, RoutedEventArgs e)
        {
            float MoveSpeed;
            // Accepts any float greater than 0 and at most 100, e.g. "75.5" passes while "0" or
            // "120" shows the dialog.
            if (float.TryParse(tbGlobalSpeed.Text, out MoveSpeed) && MoveSpeed > 0 && MoveSpeed <= 100)
            {
                MethodAction.Instance.GlobalSpeedSize(MoveSpeed);
            }
            else
            {
                MessageBox_HX.ShowDialog("请输入整数数值！", "提示", EMessageBoxButton_HX.OK);
            }
        }

        private async void BtnReadSpeed_Click(object sender, RoutedEventArgs e)
        {

            float nowSpeed;
            // The text goes through the Toint extension and is stored as a float; the check below
            // excludes both 0 and 100.
            nowSpeed = tbGlobalSpeed.Text.Toint();

            if (nowSpeed > 0 && nowSpeed < 100)
            {
                // GlobalSpeedSize runs on the thread pool, so the UI stays responsive while the
                // speed is applied.
                await Task.Run(() =>
                 {
                     MethodAction.Instance.GlobalSpeedSize(nowSpeed);
                 });
            }
            else
            {
                MessageBox_HX.ShowDialog("请设定60-90之间定值！", "提示", EMessageBoxButton_HX.OK);
            }
        }
        #endregion

        private void BtnShowTips_Click(object sender, RoutedEventArgs e)
        {
            MessageBox_HX.ShowDialog("提示信息", "提示", EMessageBoxButton_HX.OK);
        }

        private async void AxisSystem_If293_Click(object sender, RoutedEventArgs e)
        {
            // GrippersInit runs on a worker task; the handler only awaits its completion.
            await Task.Factory.StartNew(() =>
            {
                MethodAction.Instance.GrippersInit();

            });

        }

        private void GrippersInit_Click(object sender, RoutedEventArgs e)
        {
            // The synchronous build runs on the UI thread with the enum member name as a string
            // and argument 60, and its boolean outcome picks the success or failure text.
            bool rst = qWip3wMEKt.BulidByRFID_sync(nameof(VarRFIDType.XHSetMain), 60);
            MessageBox_HX.ShowDialog("创建" + (rst ? "成功" : "失败"));

        }

        /// <summary>
        /// 滑台-吸头取放料
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void SlidingTableTipIO_Click(object sender, RoutedEventArgs e)
        {
            IO_TipPickAndPlaceInitSet set = new IO_TipPickAndPlaceInitSet();
            //收集初始化条件
            //1.获取轴组轴名
            AxisSet axisSet = (AxisSet)aoGpYJuEsY.GetAxisSet(head.SelectedIndex + 1);
            // A missing axis set for the selected head stops the handler before any component
            // call.
            if (axisSet == null)
            {
                MessageBox_HX.ShowDialog("当前福建轴组不存在");
                return;
            }

            //2.获取gripper对象
            var lst = aoGpYJuEsY.GetPortNamesByAxesSet(axisSet);
            // strGrippers is the first port name and name is the first axis code of the set
            // converted to string; both are written to the console.
            string strGrippers = $"{lst[0]}";
            string name = aoGpYJuEsY.AxesCodes[axisSet.Code].ToList()[0].ToType<string>();
            Console.WriteLine($"{strGrippers},{name}");
            var r = OqcpK8h2XZ.StageInitAsync_1(IOAxesCode: new string[] { name }, 100, 10, false); ;



        }


        private async void RFIDSwitch_Click(object sender, RoutedEventArgs e)
        {
            await Task.Factory.StartNew(() =>
            {
            });
        }
    }
}
