/*
 * Button and event handlers for a calibration test view that drive motion axes through wkfGRk1wBP,
 * qncGrQKhHi, mpwGdTa32Q and DD1GoFJRRV. Most handlers look up the axis set for the chosen head by
 * passing the head selector's one-based index, as a string, to GetAxisSetByName. They then stop,
 * pause or resume, move, zero, or run tip and liquid checks on that set. Tip-check handlers need a
 * channel selection, because the channel index is mapped in reverse onto the set's NameOf5 list.
 * The two initialisation handlers run a chain of moves and zeroings that stops at the first failed
 * step, and the finally block reports the outcome in a dialog.
 */
using DriverLib.BLL;
using DriverManager;
using DriverLib.Engine;
using DriverLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using PropertyChanged;
using DriverManager.HXGripper_HC;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX9.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX9 : UserControl
    {
        private async void DeviceCalibrationX9_Loaded(object sender, RoutedEventArgs e)
        {
            // Awaits loading of the contact settings when the control loads; the returned flag is
            // not inspected here.
            bool flag = await LoadContactSettingsAsync();
        }

        private void Imbus_SignalChangedEvent(object sender, SignalChangedEventArgs e)
        {

        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Axis names are passed as the string forms of the AxisType members. Cup 1 goes to
            // wkfGRk1wBP and gripper 1 to qncGrQKhHi.
            wkfGRk1wBP.StopMove(new string[2]
            {
                AxisType.AxisCup1R.ToString(),
                AxisType.AxisCup1Z.ToString()
            });
            qncGrQKhHi.StopMove(new string[2]
            {
                AxisType.AxisGripper1R.ToString(),
                AxisType.AxisGripper1Z.ToString()
            });
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            bool flag3 = true;
            // Head selector index 0 looks up the axis set named "1", index 1 looks up "2", and so
            // on.
            AxisSet axisSet3 = (AxisSet)wkfGRk1wBP.GetAxisSetByName((head.SelectedIndex + 1).ToString());
            // The button's Tag holds the toggle state. "Pause" pauses axes AxisOf5 and AxisOf6 and
            // flips the Tag to "Resume"; "Resume" resumes them and flips it back; any other Tag
            // value does nothing.
            if (idBtnXYZPause.Tag.ToString() == "Pause")
            {
                idBtnXYZPause.Tag = "Resume";
                flag3 &= PauseAxis(wkfGRk1wBP, axisSet3.AxisOf5);
                flag3 &= PauseAxis(wkfGRk1wBP, axisSet3.AxisOf6);
                // Returning here keeps the Resume branch below from matching the Tag that was just
                // set to "Resume" and undoing the pause in the same click.
                return;
            }
            if (idBtnXYZPause.Tag.ToString() == "Resume")
            {
                idBtnXYZPause.Tag = "Pause";
                flag3 &= ResumeAxis(wkfGRk1wBP, axisSet3.AxisOf5);
                flag3 &= ResumeAxis(wkfGRk1wBP, axisSet3.AxisOf6);
            }
        }

        private void Button_Click_5(object sender, RoutedEventArgs e)
        {
            AxisSet axisSet = (AxisSet)wkfGRk1wBP.GetAxisSetByName((head.SelectedIndex + 1).ToString());
            bool flag5 = false;
            bool result = false;
            // A negative SelectedIndex means no channel is chosen, so the user gets a prompt and
            // no axis is touched.
            if (channel.SelectedIndex < 0)
            {
                know("先移动到耗材安装位");
                return;
            }
            // Channels count from the end of NameOf5. With eight names, channel index 0 maps to
            // element 7 and index 7 maps to element 0.
            int index = axisSet.NameOf5.Length - channel.SelectedIndex - 1;
            flag5 = LoadTipOnChannel(mpwGdTa32Q, axisSet.NameOf5[index]);
            flag5 &= mpwGdTa32Q.CheckTipMound(axisSet.NameOf5[index], false, ref result);
            // Success needs the tip load, the CheckTipMound call and its ref result all to be
            // true.
            flag5 &= result;
            if (flag5)
            {
                know("检测成功");
            }
            else
            {
                know("检测失败");
            }
        }

        private void Button_Click_6(object sender, RoutedEventArgs e)
        {
            AxisSet axisSet2 = (AxisSet)wkfGRk1wBP.GetAxisSetByName((head.SelectedIndex + 1).ToString());
            bool result4 = false;
            bool result3 = false;
            if (channel.SelectedIndex < 0)
            {
                know("先移动到耗材安装位");
                return;
            }
            // Uses the same reverse channel-to-axis mapping as the tip load handler above.
            int index = axisSet2.NameOf5.Length - channel.SelectedIndex - 1;
            result4 = mpwGdTa32Q.CheckTipMound(axisSet2.NameOf5[index], ref result3);
            // The non-short-circuit & combines the call's return value with the ref result; both
            // must be true to pass.
            bool flag8 = result4 & result3;
            if (!flag8)
            {
                know("检测未通过");
            }
            else know("先移动到耗材插入位");
        }

        private async void Button_Click_4(object sender, RoutedEventArgs e)
        {
            AxisSet axisSet = (AxisSet)wkfGRk1wBP.GetAxisSetByName((head.SelectedIndex + 1).ToString());
            bool flag = false;
            // The bool &= operator always evaluates its right side, so every move and the zeroing
            // below are issued in order even after an earlier step returns false.
            flag &= wkfGRk1wBP.SyncAxisSetMoveAbsSingle(axisSet.AxisOf1, 393.2f, 6000);
            flag &= wkfGRk1wBP.SyncAxisSetZero_AbsSingle(axisSet.AxisOf2);
            flag &= wkfGRk1wBP.SyncAxisSetMoveAbsSingle(axisSet.AxisOf3, 450f, 5000);
            flag &= wkfGRk1wBP.SyncAxisSetMoveAbsSingle(axisSet.AxisOf4, 450f, 1000);
            flag &= wkfGRk1wBP.SyncAxisSetMoveAbsSingle(axisSet.AxisOf5, 466.2f, 5000);
            flag &= wkfGRk1wBP.SyncAxisSetMoveAbsSingle(axisSet.AxisOf6, 466.2f, 1000);
        }

        private void Button_Click_7(object sender, RoutedEventArgs e)
        {
            // Takes the second axis of DD1GoFJRRV's collection; the integer returned by Z_Restore
            // is not checked.
            HXAxis driverHX3PumpAxix_PA = DD1GoFJRRV.AxisCollect[1];
            int num = DD1GoFJRRV.Z_Restore(driverHX3PumpAxix_PA, 60);
        }

        private void Button_Click_9(object sender, RoutedEventArgs e)
        {
            float maxSpeed = 90f;
            // Same axis as the Z_Restore handler, with a fixed value of 90 for maxSpeed.
            HXAxis driverHX3PumpAxix_PA = DD1GoFJRRV.AxisCollect[1];
            int num = DD1GoFJRRV.R_Full(driverHX3PumpAxix_PA, maxSpeed);
        }

        private void Button_Click_10(object sender, RoutedEventArgs e)
        {
            float maxSpeed2 = 10f;
            // Same axis again, called with maxSpeed 10 and a fixed argument of 100.
            HXAxis driverHX3PumpAxix_PA2 = DD1GoFJRRV.AxisCollect[1];
            int num2 = DD1GoFJRRV.R_To(driverHX3PumpAxix_PA2, maxSpeed2, 100);
        }

        private void Button_Click_8(object sender, RoutedEventArgs e)
        {
            // Unlike the three handlers above, this one uses the first axis in the collection.
            HXAxis driverHX3PumpAxix_PA = DD1GoFJRRV.AxisCollect[0];
            DD1GoFJRRV.Pump_Z_ReturnZero(driverHX3PumpAxix_PA);
        }

        private async void Button_Click_16(object sender, RoutedEventArgs e)
        {
        }

        private void Button_Click_11(object sender, RoutedEventArgs e)
        {
            // Result starts as Fail with empty Information. Any exit before the final liquid check
            // therefore ends in the failure dialog in the finally block.
            HxResult result = new HxResult
            {
                Information = "",
                Result = ResultType.Fail
            };
            try
            {
                AxisSet axisSet = (AxisSet)wkfGRk1wBP.GetAxisSetByName((head.SelectedIndex + 1).ToString());
                // After a failed lookup only the prompt is shown; Result is still Fail, so the
                // finally block also shows the failure dialog with an empty AlarmInfo.
                if (axisSet == null)
                {
                    know("轴号索引异常");
                }
                else
                {
                    bool flag = MoveAxesTogether(wkfGRk1wBP, axisSet.NameOf2, axisSet.NameOf6, 447.2f, 423.5f, 100, true);
                    if (!flag)
                    {
                        result.AlarmInfo = "复位失败";
                    }
                    else
                    {
                        string[] axis = new string[2];
                        // Takes the first two names of NameOf1. Array.Copy throws if NameOf1 holds
                        // fewer than two entries.
                        Array.Copy(axisSet.NameOf1, 0, axis, 0, 2);
                        // Enumerable.Repeat builds one target per axis, here {35, 35}, so both
                        // axes move to the same position.
                        flag &= wkfGRk1wBP.MoveAbsSingleSync(axis, Enumerable.Repeat(35f, axis.Length).ToArray(), 100, true, 60);
                        if (!flag)
                        {
                            result.AlarmInfo = "移动到复位位置失败";
                        }
                        else
                        {
                            // Each axis is zeroed one at a time once both have reached 35. The
                            // move to 50 that follows is measured from this new zero.
                            axis.ToList().ForEach(delegate (string x)
                      {
                          wkfGRk1wBP.SyncAxisZero(x);
                      });
                            flag &= wkfGRk1wBP.MoveAbsSingleAsync(axis, Enumerable.Repeat(50f, axis.Length).ToArray(), 0);
                            if (!flag)
                            {
                                result.AlarmInfo = "复位失败";
                            }
                            else
                            {
                                string[] axis2 = new string[2];
                                Array.Copy(axisSet.NameOf5, 0, axis2, 0, 2);
                                List<Func<object>> listFuncHandle = new List<Func<object>>();
                                // axisName is declared inside the loop body, so each lambda
                                // captures its own name and not a shared loop variable.
                                for (int i = 0; i < 2; i++)
                                {
                                    string axisName = axisSet.NameOf1[i];
                                    listFuncHandle.Add(() =>
                                    {
                                        return ((AxesComp)wkfGRk1wBP).HasAlarm(axisName);
                                    });
                                }
                                AlarmCodeType[] messageList = null;
                                // The liquid check runs on the first two NameOf5 axes, and the
                                // callbacks report alarms on the two NameOf1 axes. messageList is
                                // filled through the ref parameter.
                                flag &= mpwGdTa32Q.SOPALiqDet(ref messageList, axis2, 100, 10, isStillarm: false, listFuncHandle);
                                // This is the only place Result can become Succ, so only a
                                // completed chain shows the success dialog.
                                result.Result = (flag ? ResultType.Succ : ResultType.Fail);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                if (result.Result == ResultType.Succ)
                {
                    MessageBox_HX.ShowDialog("初始化成功！", "Info", EMessageBoxButton_HX.OK);
                }
                else if (result.Result == ResultType.Alarm)
                {
                    MessageBox_HX.ShowDialog("初始化失败！", "Info", EMessageBoxButton_HX.OK);
                }
                else if (result.Result == ResultType.Fail)
                {
                    MessageBox_HX.ShowDialog("初始化异常" + result.AlarmInfo, "Info", EMessageBoxButton_HX.OK);
                }
            }
        }

        private void SegmentDisplayContol1_Loaded(object sender, EventArgs e)
        {
            // The segment display's Loaded event calls TriggerChannel with true, and a selection
            // change calls it with false.
            TriggerChannel(DriverLib.Engine.MethodAction.Instance, true);
        }

        private void SegmentDisplayContol1_SelectionChangedEvent(object sender, EventArgs e)
        {
            TriggerChannel(DriverLib.Engine.MethodAction.Instance, false);
        }

        private void channel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection (index -1) leaves SelectedChannel at its last value.
            bool flag9 = channel.SelectedIndex >= 0;
            if (!flag9)
            {
                return;
            }
            // SelectedChannel is one-based: list index 2 becomes the string "3", which ToObject
            // and ToInt32 turn back into 3.
            SelectedChannel = ToInt32(ToObject((channel.SelectedIndex + 1).ToString()));
        }

        private void DeviceCalibrationX9_Closing(object sender, CancelEventArgs e)
        {
            // Calls the error handler with null sender and args, then sets nN2G6jpDkX before the
            // engine is stopped.
            Instance_ErrorHappenedEvent(null, null);
            nN2G6jpDkX = true;
            StopEngine(MethodAction.Instance);
        }

        private void Button_Click_12(object sender, RoutedEventArgs e)
        {
            TriggerChannel(MethodAction.Instance, true);
        }

        private void Button_Click_13(object sender, RoutedEventArgs e)
        {
            TriggerChannel(MethodAction.Instance, false);
        }

        private void Button_Click_14(object sender, RoutedEventArgs e)
        {
            float num13 = 0f;
            // Accepts only values with 0 < speed <= 100. For example, "100" passes, while "0",
            // "-5" and non-numeric text are rejected.
            bool num14 = float.TryParse(tbGlobalSpeed.Text, out num13) && num13 > 0f && num13 <= 100f;
            if (!num14)
            {
                MessageBox_HX.ShowDialog("请输入小于100且大于0的数值", "Info", EMessageBoxButton_HX.OK);
            }
            else
            {
                SetGlobalSpeed(MethodAction.Instance, num13);
            }
        }

        private async void Button_Click_15(object sender, RoutedEventArgs e)
        {
            HxResult result = new HxResult
            {
                Information = "",
                Result = ResultType.Fail
            };
            try
            {
                // Resolves the axis set from the head selector, as in the other handlers.
                AxisSet ax = (AxisSet)wkfGRk1wBP.GetAxisSetByName((head.SelectedIndex + 1).ToString());
                if (ax == null)
                {
                    know("请选择移动轴组");
                }
                else
                {
                    // Unlike the earlier initialisation handler, this one moves the first two
                    // NameOf1 axes together, then sends that same pair to 35 and zeroes it.
                    bool result3 = MoveAxesTogether(wkfGRk1wBP, ax.NameOf1[0], ax.NameOf1[1], 447.2f, 423.5f, 100);
                    if (!result3)
                    {
                        result.AlarmInfo = "复位失败";
                    }
                    else
                    {
                        string[] array4 = new string[2];
                        Array.Copy(ax.NameOf1, 0, array4, 0, 2);
                        result3 = wkfGRk1wBP.SyncAxisSetMoveAbsSingle(array4, Enumerable.Repeat(35f, array4.Length).ToArray(), 100);
                        if (!result3)
                        {
                            result.AlarmInfo = "移动到复位位置失败";
                        }
                        else
                        {
                            array4.ToList().ForEach(delegate (string x)
                    {
                        wkfGRk1wBP.SyncAxisZero(x);
                    });
                            string[] array5 = new string[2];
                            Array.Copy(ax.NameOf2, 0, array5, 0, 2);
                            // After zeroing, the first two NameOf2 axes move to 100; if that fails
                            // the chain stops with the same reason text used for the move to the
                            // reset position.
                            result3 = wkfGRk1wBP.SyncAxisSetMoveAbsSingle(array5, Enumerable.Repeat(100f, array5.Length).ToArray(), 100);
                            if (result3)
                            {
                                string[] axis = new string[2];
                                Array.Copy(ax.NameOf3, 0, axis, 0, 2);
                                String_2DGroup_String_Driver axesComp = wkfGRk1wBP;
                                // The awaited move lets the UI thread keep running, and the rest
                                // of the chain continues after the first two NameOf3 axes reach
                                // 10.
                                result3 = await MoveAxesAsync(axesComp, axis, Enumerable.Repeat(10f, axis.Length).ToArray());
                                if (!result3)
                                {
                                    result.AlarmInfo = "移动到复位位置失败";
                                }
                                else
                                {
                                    axis.ToList().ForEach(delegate (string x)
                        {
                            wkfGRk1wBP.SyncAxisZero(x);
                        });
                                    // The NameOf3 axes are zeroed at 10 and then sent to 50 on the
                                    // new scale, with 0 as the third argument.
                                    result3 = wkfGRk1wBP.AsyncAxisSetMoveAbsSingle(axis, Enumerable.Repeat(50f, axis.Length).ToArray(), 0);
                                    if (!result3)
                                    {
                                        result.AlarmInfo = "复位失败";
                                    }
                                    else
                                    {
                                        string[] axis2 = new string[2];
                                        Array.Copy(ax.NameOf6, 0, axis2, 0, 2);
                                        // The callbacks capture ax and read the NameOf6 names only
                                        // when invoked. The liquid check on the NameOf6 pair
                                        // therefore polls alarms on those same two axes.
                                        Func<object>[] listFuncHandle = new Func<object>[2]
                                {
                                    () =>
                                    {
                                        return ((AxesComp)wkfGRk1wBP).HasAlarm(ax.NameOf6[0]);
                                    },
                                    () =>
                                    {
                                        return ((AxesComp)wkfGRk1wBP).HasAlarm(ax.NameOf6[1]);
                                    }
                                };
                                        AlarmCodeType[] messageList = null;
                                        result3 = mpwGdTa32Q.SOPALiqDet(ref messageList, axis2, 100, 10, isStillarm: false, new List<Func<object>>(listFuncHandle));
                                        // As in the other initialisation handler, Succ is set only
                                        // when every earlier step and the liquid check returned
                                        // true.
                                        result.Result = (result3 ? ResultType.Succ : ResultType.Fail);
                                    }
                                }
                            }
                            else
                            {
                                result.AlarmInfo = "移动到复位位置失败";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                if (result.Result == ResultType.Succ)
                {
                    MessageBox_HX.ShowDialog("初始化成功！", Res("Info"), EMessageBoxButton_HX.OK);
                }
                else if (result.Result == ResultType.Alarm)
                {
                    MessageBox_HX.ShowDialog("初始化失败！", Res("Info"), EMessageBoxButton_HX.OK);
                }
                else if (result.Result == ResultType.Fail)
                {
                    // The failure text puts Information in brackets and appends AlarmInfo.
                    // AlarmInfo names the step that failed, or is null when the axis-set lookup
                    // failed.
                    MessageBox_HX.ShowDialog("初始化异常[" + result.Information + "]" + result.AlarmInfo + "！", Res("Info"), EMessageBoxButton_HX.OK);
                }
            }
        }
    }
}
