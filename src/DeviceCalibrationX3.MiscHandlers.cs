/*
 * Button and event handlers for a device calibration control that drive motors, axes and tip
 * checks, and report the outcome in message boxes. Most handlers look up an AxisSet by the head
 * combo box index plus one, then use its axis names or its CameraHeader entry for the selected
 * channel. Motor handlers act on fixed entries of AxisCollect with constant arguments. Restart
 * runs the longest sequence: it loads gripper parameters, raises and resets two grippers, then
 * runs liquid detection with a per-channel pre-move check, and always shows a result dialog from
 * its finally block.
 */
using DriverLib.Engine;
using DriverLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationX3 : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// The value 1 is passed to SetMotorParamAsync, and any exception is caught and shown in a
        /// dialog, because an exception leaving an async void handler has no caller to receive it.
        /// </summary>
        private async void Start_x3_dianji(object sender, RoutedEventArgs e)
        {
            try
            {
                int set = 1;
                await KcndR89Ww2.SetMotorParamAsync(set);    //设置电机参数
            }
            catch (Exception ex)
            {
                MessageBox_HX.ShowDialog($"设置电机参数失败\r\n{ex.Message}", "异常", EMessageBoxButton_HX.OK);
            }
        }

        /// <summary>
        /// The button caption holds the on/off state. "关闭电机" disables both axes of the selected
        /// AxisSet and flips the caption, "打开电机" enables them and flips it back, and any other
        /// caption does nothing.
        /// </summary>
        private void idBtnXYZPause_Click(object sender, RoutedEventArgs e)
        {
            bool result = true;
            // Head index 0 selects component 1. A component of another type makes the cast throw.
            AxisSet axis = (AxisSet)e7ZRJCK0qg.GetComp(head.SelectedIndex + 1);
            if (idBtnXYZPause.Content.ToString().Equals("关闭电机"))
            {
                idBtnXYZPause.Content = "打开电机";
                result &= e7ZRJCK0qg.DisableAxis(axis.FirstAxis);
                result &= e7ZRJCK0qg.DisableAxis(axis.SecondAxis);
                // Returning here keeps the handler out of the enable branch, which would otherwise
                // match the caption set just above.
                return;
            }
            if (!idBtnXYZPause.Content.ToString().Equals("打开电机"))
            {
                return;
            }
            idBtnXYZPause.Content = "关闭电机";
            result &= e7ZRJCK0qg.EnableAxis(axis.FirstAxis);
            result &= e7ZRJCK0qg.EnableAxis(axis.SecondAxis);
        }

        private void StopMove_Click(object sender, RoutedEventArgs e)
        {
            // Axis names are passed as enum strings: E2 and E1 go to one object, E4 and E3 to the
            // other.
            e7ZRJCK0qg.StopMove(new string[] { AxisType.E2.ToString(), AxisType.E1.ToString() });
            e12RXTCCE3.StopMove(new string[] { AxisType.E4.ToString(), AxisType.E3.ToString() });
        }

        private void UnloadTipCheck_Click(object sender, RoutedEventArgs e)
        {
            AxisSet axis = (AxisSet)e7ZRJCK0qg.GetComp(head.SelectedIndex + 1);
            bool result = false;
            bool mounted = false;
            // SelectedIndex is -1 when no channel is chosen, and using it below to index
            // CameraHeader would throw.
            if (channel.SelectedIndex < 0)
            {
                MessageBox.Show("请选择通道");
                return;
            }
            // The check passes only when UnloadTip succeeds, CheckTipMound succeeds with its false
            // argument, and mounted comes back true.
            result = jfpRfmfIu0.UnloadTip(axis.CameraHeader[channel.SelectedIndex]);
            result &= jfpRfmfIu0.CheckTipMound(axis.CameraHeader[channel.SelectedIndex], false, ref mounted);
            result &= mounted;
            if (result)
            {
                MessageBox.Show("卸载吸头检测通过");
                return;
            }
            MessageBox.Show("卸载吸头检测失败");
        }

        private void TipMountCheck_Click(object sender, RoutedEventArgs e)
        {
            AxisSet axis = (AxisSet)e7ZRJCK0qg.GetComp(head.SelectedIndex + 1);
            bool result = false;
            bool mounted = false;
            if (channel.SelectedIndex < 0)
            {
                MessageBox.Show("请选择通道");
                return;
            }
            // The check passes only when the call succeeds and reports mounted as true.
            result = jfpRfmfIu0.CheckTipMound(axis.CameraHeader[channel.SelectedIndex], ref mounted);
            if (result & mounted)
            {
                MessageBox.Show("吸头装载检测通过");
                return;
            }
            MessageBox.Show("吸头装载检测失败");
        }

        private void Find_x3_dianji(object sender, RoutedEventArgs e)
        {
            // Reads the motor parameters from KcndR89Ww2.
            var set = KcndR89Ww2.GetMotorParam();
        }
        private void Clean_x3_dianji(object sender, RoutedEventArgs e)
        {
            HXAxis xr = KcndR89Ww2.AxisCollect[1];
            // Sends CleanMotorFaultRestAsync to AxisCollect[1] with the value 60.
            int lr = KcndR89Ww2.CleanMotorFaultRestAsync(xr, 60);

        }
        private void Reset_x3_dianji(object sender, RoutedEventArgs e)
        {
            float fr = 90;
            HXAxis xr = KcndR89Ww2.AxisCollect[1];
            // Sends MotorReverseRstAsync to AxisCollect[1] with the value 90.
            int lr = KcndR89Ww2.MotorReverseRstAsync(xr, fr);
        }

        private void SetSpeed_x3_dianji(object sender, RoutedEventArgs e)
        {
            float sx1 = 10;
            HXAxis axis1 = KcndR89Ww2.AxisCollect[1];
            // Sends ModifyMotorSpeed to AxisCollect[1] with 10 and 100.
            int result1 = KcndR89Ww2.ModifyMotorSpeed(axis1, sx1, 100);
        }


        private void Search_x3_dianji(object sender, RoutedEventArgs e)
        {
            var axis2 = KcndR89Ww2.AxisCollect[0];
            // Queries GetMotorLimit for AxisCollect[0], not index 1 as the other motor handlers
            // use.
            int result2 = KcndR89Ww2.GetMotorLimit(axis2);
        }

        private void Instance_Error(object sender, DriverLibrary.SignalChangedEventArgs e)
        {
         
        }

        private void Instance_EventUpdateXAxis(object sender, EventArgs e)
        {
            MethodAction.Instance.UpdateModelCoordinates(true);
        }


        private void Instance_Event(object sender, EventArgs e)
        {
            MethodAction.Instance.UpdateModelCoordinates(false);
        }

        /// <summary>
        /// Stores the channel as a 1-based number, so index 0 becomes channel 1. With no channel
        /// selected, the earlier value is kept.
        /// </summary>
        private void head_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (channel.SelectedIndex < 0)
            {
                return;
            }
            selectedChannel = channel.SelectedIndex + 1;
           
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Axis motion is stopped first, then the flag is set, then the emergency stop is
            // issued.
            StopMove_Click(null, null);
            cYTRKpw4MW = true;
            MethodAction.Instance.EmergencyStop();
        }



        private void LeftButton_Jog_P_Btn(object sender, RoutedEventArgs e)
        {
            MethodAction.Instance.UpdateModelCoordinates(true);
        }

        private void LeftButton_Jog_N_Btn(object sender, RoutedEventArgs e)
        {
            MethodAction.Instance.UpdateModelCoordinates(false);
        }

        private void idTxtGlobalSpeed_TextChanged(object sender, RoutedEventArgs e)
        {
            float speed;
            // Non-numeric text, values of 0 or below, and values above 100 are rejected. For
            // example, "150" shows the range dialog, while "50" reaches SetSpeedGlobal(50).
            if (!float.TryParse(tbGlobalSpeed.Text, out speed) || speed <= 0 || speed > 100)
            {
                MessageBox_HX.ShowDialog("范围：1~100", "异常", EMessageBoxButton_HX.OK);
                return;
            }
            MethodAction.Instance.SetSpeedGlobal(speed);
        }

        private void Restart(object sender, RoutedEventArgs e)
        {
            // Result starts as NG, so every early return below shows the NG dialog with whatever
            // AlarmInfo was set.
            HxResult calibration = new HxResult() { Information = "", Result = ResultType.NG };
            AlarmCodeType[] alarms = null;
            try
            {
                try
                {
                    AxisSet axis = (AxisSet)e7ZRJCK0qg.GetComp(head.SelectedIndex + 1);
                    // Null here means GetComp returned null. A wrong type would already have
                    // thrown in the cast.
                    if (axis == null)
                    {
                        MessageBox.Show($"轴类型为空或类型错误");
                        return;
                    }
                    bool result = e7ZRJCK0qg.PickupTipParam(axis.UploadStab, axis.ClampPitch, 447.2f, 423.5f, 100, true);

                    if (!result)
                    {
                        calibration.AlarmInfo = $"载入夹爪参数失败";
                        return;
                    }

                    // Only the first two stab axes are used. A StabHeader shorter than two entries
                    // makes Array.Copy throw.
                    int row = 2;   //将两个夹爪都提升至最高点,第一个和z轴
                    string[] stabs = new string[row];
                    Array.Copy(axis.StabHeader, 0, stabs, 0, row);

                    // Repeat builds one target per axis, here [35, 35].
                    result = e7ZRJCK0qg.MoveAbsSingleSync(stabs, Enumerable.Repeat(35f, stabs.Length).ToArray(), 100, true, 60);
                    if (!result)
                    {
                        calibration.AlarmInfo = $"吊爪到最高位置出错";
                        return;
                    }
                    //reset
                    stabs.ToList().ForEach(x => { e7ZRJCK0qg.SetEnableState(e7ZRJCK0qg.IndexOf(x), false); });
                    // Each stab axis has its enable state cleared through its index, and then an
                    // asynchronous move to 50 is issued.
                    result = e7ZRJCK0qg.MoveAbsSingleAsync(stabs, Enumerable.Repeat(50f, stabs.Length).ToArray(), 0);
                    if (!result)
                    {
                        calibration.AlarmInfo = $"复位吊爪出错";
                        return;
                    }
                    string[] camera = new string[row];
                    // The first two camera heads are paired with the two stab axes used above.
                    Array.Copy(axis.CameraHeader, 0, camera, 0, row);
                    List<Func<object>> funcs = new List<Func<object>>();
                    for (int i = 0; i < row; i++)
                    {
                        // The name is copied into a local on each pass, so each lambda keeps its
                        // own axis. Reading axis.StabHeader[i] inside the lambda would use i after
                        // the loop ends, when it equals 2.
                        string stab = axis.StabHeader[i];
                        funcs.Add(() =>
                        {
                            // Each check passes the axis name, the string of its component and
                            // fixed values, and returns the bool result as an object.
                            bool preResult = MethodAction.Instance.MovePreCheck(stab,
                                e7ZRJCK0qg.GetComp(stab).ToString(),
                                new float[] { 100f, -325f }, 0, 0.5f, true, true);
                            return preResult;
                        });
                    }
                    // The call fills alarms by reference, and its bool result sets OK or NG.
                    result = jfpRfmfIu0.SOPALiqDet(ref alarms, camera, 100, 10, false, funcs);
                    calibration.Result = result ? ResultType.OK : ResultType.NG;
                }
                catch (Exception)
                {
                    // The exception is rethrown, but the finally block still shows its dialog
                    // before the exception leaves the handler.
                    throw;
                }
            }
            finally
            {
                // The dialog is chosen by Result: OK shows completion, Alarm shows the
                // excess-liquid message, and NG shows AlarmInfo.
                if (calibration.Result == ResultType.OK)
                {
                    MessageBox_HX.ShowDialog($"设备校准完成", "异常", EMessageBoxButton_HX.OK);
                }
                else if (calibration.Result == ResultType.Alarm)
                {
                    MessageBox_HX.ShowDialog($"X轴通道取到提示超量液体", "异常", EMessageBoxButton_HX.OK);
                }
                else if (calibration.Result == ResultType.NG)
                {
                    MessageBox_HX.ShowDialog($"未知错误\r\n{calibration.AlarmInfo}", "异常", EMessageBoxButton_HX.OK);
                }
            }
        }
    }

}
