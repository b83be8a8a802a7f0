/*
 * Button and event handlers for a WPF calibration and test screen that drives device axes, pipette
 * tips and grippers through the V1yhPb51D2, idAxis, tips1, grips1 and grips2 objects. Several
 * calibration handlers share one pattern. They resolve a module from the head combo box (index
 * plus one), drive it to its limit sensors, move to a fixed position and call SetPointDefine with
 * 0. Each of these handlers records the outcome in an HxResult and shows one dialog for it from a
 * finally block. The longer ones run inside Task.Run, so the combo box values they need are copied
 * to locals before the task starts. Shared state touched here includes selectedChannel,
 * stopStatusPoll and idAxis.currentAxis, which SelectedModule fills in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverManager.HXGripper_HC;
using DriverTest.UIView.Common;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationHXFX : UserControl
    {
        /// <summary>
        /// Steps the axis at index 1 of AxisCollect forward once, passing 60 to OneStepForwardAxis,
        /// and stores the returned code in j.
        /// </summary>
        private void Button_Click_21(object sender, RoutedEventArgs e)
        {
            var axis = V1yhPb51D2.AxisCollect[1];
            int j;
            j = V1yhPb51D2.OneStepForwardAxis(axis, 60);
        }

        /// <summary>
        /// Moves the same axis (AxisCollect index 1) to absolute position 90.
        /// </summary>
        private void Button_Click_22(object sender, RoutedEventArgs e)
        {
            float Position = 90;
            var axis = V1yhPb51D2.AxisCollect[1];
        int j = V1yhPb51D2.MoveAbsAxis(axis, Position);
        }

        /// <summary>
        /// Calls MoveLimitedHome on AxisCollect index 1 with position 10 and a third argument of
        /// 100.
        /// </summary>
        private void Button_Click_23(object sender, RoutedEventArgs e)
        {
            float Position = 10;
            var axis = V1yhPb51D2.AxisCollect[1];
        int j = V1yhPb51D2.MoveLimitedHome(axis, Position, 100);
        }

        /// <summary>
        /// Sends the axis at AxisCollect index 0 home; the three handlers above all use index 1
        /// instead.
        /// </summary>
        private void Button_Click_24(object sender, RoutedEventArgs e)
        {
            var axis = V1yhPb51D2.AxisCollect[0];
            int j = V1yhPb51D2.ReturnHome(axis);
        }

        /// <summary>
        /// Each pass of the loop waits 1 s and then 60 s, 61 s in total. The loop has no exit, so
        /// the awaited task does not complete while the process runs.
        /// </summary>
        private async void Button_Click_25(object sender, RoutedEventArgs e)
        {
            await Task.Run(async () =>
            {
                while (true)
                {
                    await Task.Delay(1000);
                    await Task.Delay(60 * 1000);
                }
            });
        }

        private void MachineComp_OnStatusSignalEvent(object sender, SignalChangedEventArgs e)
        {
           
        }
        /// <summary>
        /// A signal record event switches alarm code searching on by passing true; the status
        /// record event below passes false. Button_Click_27 and Button_Click_28 make the same two
        /// calls by hand.
        /// </summary>
        private void MachineComp_OnSignalRecordEvent(object sender, EventArgs e)
        {
            MethodAction.Instance.AlarmCodeSearch(true);
        }

        private void MachineComp_OnStatusRecordEvent(object sender, EventArgs e)
        {
            MethodAction.Instance.AlarmCodeSearch(false);
        }

        private void MachineConfigName_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var isValid = (this.channel.SelectedIndex >= 0);
            // selectedChannel holds the channel as 1-based: the first entry (index 0) stores 1. A
            // cleared selection (-1) leaves the previous value unchanged.
            if (isValid) selectedChannel = this.channel.SelectedIndex + 1;
        }
         
        //名称：ConfigCompForm_Closing
        //功能：窗口关闭事件
        //输入：无
        //输出：无
        //返回：无
        private void ConfigCompForm_Closing(object sender, CancelEventArgs e)
        {
            // Passes null sender and args to the connection close handler, then sets
            // stopStatusPoll, then calls AlarmCodeSearch with no argument, relying on its default
            // value.
            closeConnect_Click(null, null);
            this.stopStatusPoll = true;
            MethodAction.Instance.AlarmCodeSearch();
        }
        private void Button_Click_27(object sender, RoutedEventArgs e)
        {
            MethodAction.Instance.AlarmCodeSearch(true);
        }

        private void Button_Click_28(object sender, RoutedEventArgs e)
        {
            MethodAction.Instance.AlarmCodeSearch(false);
        }

        /// <summary>
        /// Parses the speed text box and starts a grip only for speeds in (0, 100]. For example,
        /// "50" starts a grip and "0" or "120" shows the range dialog. Text that does not parse,
        /// such as "abc", is set to 0 and is rejected the same way.
        /// </summary>
        private void SC_Grip_Click(object sender, RoutedEventArgs e)
        {
            if (!float.TryParse(tbGlobalSpeed.Text, out float speed))
            {
                speed = 0;
            }
            if ((speed > 0) && (speed <= 100))
            {
                // The task from SC_GripAsync is discarded, not awaited, so the handler returns
                // while the grip is still running and its outcome is not reported here.
                _ = V1yhPb51D2.SC_GripAsync(idAxis, speed);
            }
            else
            {
                MessageBox_HX.ShowDialog("您输入的速度不在正确范围内（0-100 mm/s）", "提示", EMessageBoxButton_HX.OK);
                return;
            }
          
        }

        /// <summary>
        /// Runs a tip calibration on the module chosen in the head combo box. The result starts as
        /// 受阻, so any early return makes the finally block show the failure dialog with whatever
        /// AlarmInfo was set. For example, a null module shows its own error box and then the
        /// failure dialog with an empty reason.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            AxisSet axisSet;
            var result = new HxResult() { Information = "", Result = ResultType.受阻 };
            AlarmCodeType[] alarmCodes = null;
            try
            {
                // 设定需要校正的模块
                axisSet = (AxisSet)this.idAxis.SelectedModule(head.SelectedIndex+1);
                if (axisSet == null) {
                    XMessageBox.ShowError("模块信息不正确！");
                    return;
                }
                // Drives the module against its original and final limit sensors with the listed
                // constants. A false return is reported as a limit search timeout.
                bool isOk = this.idAxis.SearchToLimitSyncSafe(axisSet.OriginalLimitSensor, axisSet.FinalLimitSensor, 447.2f, 423.5f, 100, true);
                if (!isOk)
                {
                    result.AlarmInfo = "寻找限位超时！";
                    return;
                }

                var axisNames = new string[2];
                // Copies the first two axis names. Array.Copy throws ArgumentException if AxisName
                // has fewer than two entries.
                Array.Copy(axisSet.AxisName, 0, axisNames, 0, 2);
                // 设定
                var r = this.idAxis.MoveAbsSingleSync(axisNames, Enumerable.Repeat(35f, axisNames.Length).ToArray(), 100, true, 60);
                if (!r)
                {
                    result.AlarmInfo = "移动头部插针超时！";
                    return;
                }
                // Calls SetPointDefine with 0 for each of the two axis names before the move to 50
                // below.
                axisNames.ToList().ForEach(t =>
                {
                    V1yhPb51D2.SetPointDefine(t, 0);
                });
                //设定移动
                isOk = this.idAxis.MoveAbsSingleAsync(axisNames, Enumerable.Repeat(50f, axisNames.Length).ToArray(), 0);
                if (!isOk)
                {
                    result.AlarmInfo = "移动头部插针超时！";
                    return;
                }
                var column = new string[2];
                Array.Copy(axisSet.Column, 0, column, 0, 2);
                // Builds one delegate per axis for SOPALiqDet to call. Because col is declared
                // inside the loop, each closure keeps its own name, AxisName[0] or AxisName[1],
                // instead of both seeing the last value. The delegates use AxisName, while the
                // column array passed beside them comes from axisSet.Column.
                var columnTask = new List<Func<object>>();
                for (int i = 0; i < 2; i++)
                {
                    var col = (string)axisSet.AxisName[i];
                    columnTask.Add(() =>
                    {
                        return V1yhPb51D2.SetPointDefine(col, 0);
                    });
                }

                // alarmCodes starts as null and is passed by ref, so SOPALiqDet can fill it. Only
                // the bool it returns decides between 成功 and 受阻.
                bool b = tips1.SOPALiqDet(ref alarmCodes, column, 100, 10, false, columnTask);
                result.Result = (b) ? ResultType.成功 : ResultType.受阻;
            }
            catch (Exception)
            {
                // The finally block runs before the exception leaves the method, so an exception
                // still shows the 受阻 dialog first.
                throw;
            }
            finally
            {
                if (result.Result == ResultType.成功)
                {
                    MessageBox_HX.ShowDialog("操作成功！", "提示", EMessageBoxButton_HX.OK);
                }
                else if (result.Result== ResultType.报警)
                {
                    MessageBox_HX.ShowDialog("报警发生！", "提示", EMessageBoxButton_HX.OK);
                }
                else if (result.Result == ResultType.受阻)
                {
                    MessageBox_HX.ShowDialog($"校正错误，原因：{result.AlarmInfo}", "提示", EMessageBoxButton_HX.OK);
                } 
            }
        }

        /// <summary>
        /// Homes the selected module on a worker thread. It runs MoveDoMultiAxisAsync with 35 on
        /// all the module's axes, moves the first axis to 103.5, then calls SetPointDefine with 0
        /// for that axis. Success needs both the move and SetPointDefine to return true.
        /// </summary>
        private async void spike_pipetteButton2_Click(object sender, RoutedEventArgs e)
        {
            int headIndex = head.SelectedIndex; // read here: the task below cannot read the screen
            await Task.Run(() =>
            {
                HxResult result = new HxResult() { Information = "", Result = ResultType.空 };

                try
                {
                    AxisSet axisSet;
                     axisSet = (AxisSet)this.idAxis.SelectedModule(headIndex + 1);

                    if (axisSet == null)
                    {
                        result.Result = ResultType.受阻;
                        result.AlarmInfo = "模块信息不正确！";
                        XMessageBox.ShowError("模块信息不正确！");
                        return;
                    } 

                    bool b = this.idAxis.SearchToLimitSyncSafe(axisSet.OriginalLimitSensor, axisSet.FinalLimitSensor, 447.2f, 423.5f, 100, true);
                    var axisList = axisSet.AxisList;
                    var r1 = V1yhPb51D2.MoveDoMultiAxisAsync(axisList, true, 35);
                    var axisNames = new string[1];
                    // Only the first axis name is copied. Array.Copy throws if AxisName is empty.
                    Array.Copy(axisSet.AxisName, 0, axisNames, 0, 1);
                    bool isOk = this.idAxis.MoveAbsSingleSync(axisNames, Enumerable.Repeat(103.5f, axisNames.Length).ToArray());
                    if (!isOk)
                    { 
                        result.Result = ResultType.受阻;
                        result.AlarmInfo = "移动头部插针超时！";
                        return;
                    }
                    b = V1yhPb51D2.SetPointDefine(axisNames[0], 0f);

                    // isOk is always true at this point, because a false move returns early above.
                    // The SetPointDefine result in b therefore decides the outcome.
                    if (isOk && b)
                    {
                        result.Result = ResultType.成功;
                    }
                    else
                    {
                        result.Result = ResultType.受阻;
                    }

                }
                catch (Exception)
                {
                    // Sets 受阻 before rethrowing so the finally block shows the error dialog. The
                    // exception then surfaces from the await in this async void handler.
                    result.Result = ResultType.受阻;
                    throw;
                }
                finally
                {
                    if (result.Result == ResultType.成功)
                    {
                        MessageBox_HX.ShowDialog("操作成功！", "提示", EMessageBoxButton_HX.OK);
                    }
                    else if (result.Result == ResultType.报警)
                    {
                        MessageBox_HX.ShowDialog("报警发生！", "提示", EMessageBoxButton_HX.OK);
                    }
                    else
                    {
                        // This branch also covers a result still at 空.
                        MessageBox_HX.ShowDialog($"操作错误，原因：{result.AlarmInfo}", "提示", EMessageBoxButton_HX.OK);
                    }
                }
            });
        }

        /// <summary>
        /// Checks for a tip in the chosen channel. channel.SelectedIndex is used 0-based as an
        /// index into axisSet.Column, unlike the 1-based selectedChannel. It must stay below the
        /// length of Column.
        /// </summary>
        private void TipCheckButton_Click(object sender, RoutedEventArgs e)
        {
            var axisSet = (AxisSet)this.idAxis.SelectedModule(head.SelectedIndex + 1);
            if (channel.SelectedIndex < 0)
            {
                XMessageBox.ShowError("");
                return;
            }
            bool isOk = this.tips1.CheckTipExist(axisSet.Column[channel.SelectedIndex]);
            if (isOk)
            {
                XMessageBox.ShowError("");
                return;
            }
            XMessageBox.ShowError("");
        }

        /// <summary>
        /// Homes the selected module and sets its first axis's zero. SelectedModule is called for
        /// its effect on idAxis.currentAxis, which is checked right after. IsWriteable is read only
        /// after the moves. When it is false, the result is 受阻 with the manual mode message, even
        /// if SetPointDefine returned true.
        /// </summary>
        private async void Button_Click_26(object sender, RoutedEventArgs e)
        {
            int headIndex = head.SelectedIndex; // read here: the task below cannot read the screen
            await Task.Run(() =>
            {
                HxResult result = new HxResult() { Information = "", Result = ResultType.空 };
                try
                {
                    this.idAxis.SelectedModule(headIndex + 1);

                    if (this.idAxis.currentAxis == null)
                    {
                        result.Result = ResultType.受阻;
                        result.AlarmInfo = "模块信息不正确！";
                        XMessageBox.ShowError("模块信息不正确！");
                        return;
                    }
                    bool b = this.idAxis.SearchToLimitSyncSafe(this.idAxis.currentAxis.OriginalLimitSensor, this.idAxis.currentAxis.FinalLimitSensor, 447.2f, 423.5f, 100, true);

                    // The bool returned by MoveAbsAsync is not read, so only SetPointDefine and
                    // IsWriteable affect the result.
                    this.idAxis.MoveAbsAsync(new[] { this.idAxis.currentAxis.AxisName[0] }, new float[] { 70 });


                        b = V1yhPb51D2.SetPointDefine(this.idAxis.currentAxis.AxisName[0], 0f);
                    if (this.idAxis.IsWriteable&&b)
                    {
                        result.Result = ResultType.成功;
                    }
                    else if (!this.idAxis.IsWriteable)
                    {
                        result.AlarmInfo = "需要在手动模式下进行该操作！";
                        result.Result = ResultType.受阻;
                    }
                    else
                    {
                        result.Result = ResultType.受阻;
                    }
                }
                catch (Exception ex)
                {
                    // The exception is not rethrown. Result stays 空, so the finally block falls to
                    // its last branch and shows ex.Message as the reason.
                    result.AlarmInfo = ex.Message;
                   
                }
                finally
                {
                    if (result.Result == ResultType.成功)
                    {
                        MessageBox_HX.ShowDialog("操作成功！", "提示", EMessageBoxButton_HX.OK);
                    }
                    else if (result.Result == ResultType.报警)
                    {
                        MessageBox_HX.ShowDialog("报警发生！", "提示", EMessageBoxButton_HX.OK);
                    }
                    else
                    {
                        MessageBox_HX.ShowDialog($"操作错误，原因：{result.AlarmInfo}", "提示", EMessageBoxButton_HX.OK);
                    }
                }
            });
        }

        /// <summary>
        /// Selects the gripper by the head combo box's SelectedValue, not its index. A value of 4
        /// checks grips1 and 5 checks grips2, both with argument 60; any other number does nothing.
        /// A value that is not numeric makes Convert.ToInt32 throw, and a null SelectedValue throws
        /// on ToString.
        /// </summary>
        private void GripperCheckButton_Click(object sender, RoutedEventArgs e)
        {
            int headIndex = Convert.ToInt32(head.SelectedValue.ToString());
            if (headIndex == 4)
            {
                bool isOk = this.grips1.LengthCheck("", 60);
                XMessageBox.ShowError("" + (isOk ? "" : ""));
                return;
            }
            if (headIndex == 5)
            {
                bool isOk = this.grips2.LengthCheck("", 60);
                XMessageBox.ShowError("" + (isOk ? "" : ""));
            }
        }

        /// <summary>
        /// Measures the left jaw length with grips1 on a worker thread. Success is set once
        /// Measurement returns, whatever it returns; only an exception produces 受阻.
        /// </summary>
        private async void JcbButton_Click(object sender, RoutedEventArgs e)
        {
            HxResult result = new HxResult() { Information = "", Result = ResultType.空 };
            bool autoCheck = enableAutoCheck.IsChecked.GetValueOrDefault(false); // read here: the task below cannot read the screen
            await Task.Run(() =>
            {
                try
                {
                    // The condition is always true, so both door signal checks run whatever
                    // autoCheck holds. Their results a and b are not compared.
                    if ((!autoCheck)
                    || (true))
                    {
                        bool a = V1yhPb51D2.SignalWithIntention(ESignalName.X14加载平台门关_光电, true);
                        bool b = V1yhPb51D2.SignalWithIntention(ESignalName.X13加载平台门关_到位, false); 
                    }
                    this.grips1.Measurement("左夹手长度校准(mm)",EJaw.左);
                    result.Result = ResultType.成功;
                } catch(Exception ex)
                {
                    result.Result = ResultType.受阻;
                    result.Information = ex.ToString();
                    result.AlarmInfo = ex.Message;
                } finally
                {
                    if (result.Result == ResultType.成功)
                    {
                        MessageBox_HX.ShowDialog("执行成功！", "提示", EMessageBoxButton_HX.OK);
                    }
                    else if (result.Result == ResultType.报警)
                    {
                        MessageBox_HX.ShowDialog("报警发生！", "提示", EMessageBoxButton_HX.OK);
                    }
                    else
                    {
                        MessageBox_HX.ShowDialog($"执行错误，原因：{result.AlarmInfo}", "提示", EMessageBoxButton_HX.OK);
                    }
                }
            });
        }

        /// <summary>
        /// Measures the right jaw length with grips2, but only after both door signals pass through
        /// SignalWithImpeded with argument 5000. X14 must match true and X13 must match false;
        /// otherwise the door sensor failure is reported.
        /// </summary>
        private async void JsButton_Click(object sender, RoutedEventArgs e)
        {
            HxResult result = new HxResult() { Information = "", Result = ResultType.空 };
            await Task.Run(() =>
            {
                try
                {
                         bool a = V1yhPb51D2.SignalWithImpeded(ESignalName.X14加载平台门关_光电,true,5000);
                         bool b = V1yhPb51D2.SignalWithImpeded(ESignalName.X13加载平台门关_到位, false, 5000); 
                        if ( !a || !b) {
                            result.Result = ResultType.受阻;
                            result.AlarmInfo = $"检测加载平台门归零传感器查失败";
                            return;
                        }
                    bool get= this.grips2.Measurement("右夹手长度校准(mm)",EJaw.右);
                    // When Measurement returns false, Result stays 空 with an empty AlarmInfo. The
                    // finally block then shows the failure dialog with an empty reason.
                    if(get)
                        result.Result = ResultType.成功;
                } catch(Exception ex)
                {
                    result.Result = ResultType.受阻;
                    result.Information = ex.ToString();
                    result.AlarmInfo = ex.Message;
                } finally
                {
                    if (result.Result == ResultType.成功)
                    {
                        MessageBox_HX.ShowDialog("执行成功！", "提示", EMessageBoxButton_HX.OK);
                    }
                    else if (result.Result == ResultType.报警)
                    {
                        MessageBox_HX.ShowDialog("报警发生！", "提示", EMessageBoxButton_HX.OK);
                    }
                    else
                    {
                        MessageBox_HX.ShowDialog($"执行错误，原因：{result.AlarmInfo}", "提示", EMessageBoxButton_HX.OK);
                    }
                }
            });
        }

        /// <summary>
        /// Checks the two door signals, then homes the selected head and moves its first axis to
        /// 42. Only the result of MoveAbsSingleSync decides success.
        /// </summary>
        private async void Button_Click_29(object sender, RoutedEventArgs e)
        {
            int headIndex = head.SelectedIndex; // read here: the task below cannot read the screen
            await Task.Run(() => {
            HxResult result = new HxResult() { Information = "", Result = ResultType.空 };
            try
            {
                bool a = V1yhPb51D2.SignalWithIntention(ESignalName.X14加载平台门关_光电, true);
                bool b = V1yhPb51D2.SignalWithIntention(ESignalName.X13加载平台门关_到位, false);
                // Both signals must match: X14 true and X13 false. Either mismatch returns 受阻 with
                // a message asking to calibrate with the left jaw once X13 is true.
                if (!a || !b)
                {
                    result.Result = ResultType.受阻;
                    result.AlarmInfo = "SCGripper未完全回到限位，请将X13真时，用左夹手进行校准。";
                    return;
                }
                //进行头部归零
                    this.idAxis.SelectedModule(headIndex+1);

                // Returning here leaves Result at 空. The finally block below only handles 成功 and
                // 受阻, so no second dialog appears after the error box.
                if (this.idAxis.currentAxis == null)
                {
                    XMessageBox.ShowError("模块信息不正确！");
                    return;
                }
                bool o = this.idAxis.SearchToLimitSyncSafe(this.idAxis.currentAxis.OriginalLimitSensor, this.idAxis.currentAxis.FinalLimitSensor, 447.2f, 423.5f, 100, true);

                // Moves to 42 twice, first through MoveAbsAxis with the HXAxis looked up by name
                // in AxisCollect, then through MoveAbsSingleSync. The second call's result
                // overwrites o.
                o = this.idAxis.MoveAbsAxis((HXAxis)V1yhPb51D2.AxisCollect[this.idAxis.currentAxis.AxisName[0]], 42);

                o = this.idAxis.MoveAbsSingleSync(new[] { this.idAxis.currentAxis.AxisName[0] },new[] { 42.0f });
                if (o)
                {
                    result.Result = ResultType.成功;
                }
                else
                {
                    result.Result = ResultType.受阻;
                }
            }
            catch (Exception ex)
            {
                result.AlarmInfo = ex.Message;
                result.Result = ResultType.受阻;
                
            }
            finally
            {
                // Unlike the other handlers, a 报警 or 空 result shows no dialog here.
                if (result.Result == ResultType.成功)
                {
                    MessageBox_HX.ShowDialog("校准成功！", "提示", EMessageBoxButton_HX.OK);
                }
                else if (result.Result == ResultType.受阻)
                {
                    MessageBox_HX.ShowDialog($"校准失败，原因：{result.AlarmInfo}", "提示", EMessageBoxButton_HX.OK);
                }
            }
            });
        }
    }
}
