/*
 * Event handlers for the lite calibration control. The channel combo box stores a 1-based channel
 * number in selectedChannel, which ReadyMove_Click later uses to look up its axis set. Closing the
 * window tears down signal subscriptions, status polling and worker threads. Most buttons hand off
 * to the MethodAction singleton, tipsComp or the axis object rBY2Jbotao. The two multi-step motion
 * handlers start an HxResult as SystemError, set it to OK only after every step succeeds, and
 * report the outcome from a finally block.
 */
using DriverLib;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using HX_Logic;
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Media3D;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationLite.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationLite : UserControl
    {
        #region ComboBox事件
        private void cb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A SelectedIndex of -1 (nothing selected) leaves selectedChannel unchanged; index 0
            // becomes channel 1.
            if (channel.SelectedIndex >= 0)
            {
                int axisCount = channel.SelectedIndex + 1; //通道号 从1开始
                selectedChannel = axisCount;
            }
        }
        #endregion

        #region Control事件
        private void wnd_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Signal handlers are removed and the poll flag is set before the threads are stopped.
            UnsubscribeSignalChanged(null, null);
            isStatusPollStop = true;
            MethodAction.Instance.StopAllThread_LSRMI();
        }
        #endregion

        #region 按钮事件
        private void StartRecord_Click(object sender, RoutedEventArgs e)
        {
            DriverLib.Engine.MethodAction.Instance.RecordScript(true);
        }

        private void EndRecord_Click(object sender, RoutedEventArgs e)
        {
            DriverLib.Engine.MethodAction.Instance.RecordScript(false);
        }

        /// <summary>
        /// 平面度拟合按钮事件
        /// </summary>
        private void FitPlanarity_Click(object sender, RoutedEventArgs e)
        {
            float inputSpeed = 0.0f;
            // Accepts only speeds in (0, 100]: "0" and "abc" are rejected and "100" passes. The
            // empty check short-circuits before TryParse, so inputSpeed keeps 0 for blank text.
            if ((String.IsNullOrWhiteSpace(tbGlobalSpeed.Text) || float.TryParse(tbGlobalSpeed.Text, out inputSpeed) == false) ||
                inputSpeed <= 0 || inputSpeed > 100)
            {
                MessageBox_HX.ShowDialog("速度参数输入有误，需为大于零的数值，应不大于100！", "提示", EMessageBoxButton_HX.OK);
                return;
            }

            MethodAction.Instance.FitPlane_Point2P435(inputSpeed);
        }

        /// <summary>
        /// 轨道校准按钮事件
        /// </summary>
        private async void CAL_Trace_Click(object sender, RoutedEventArgs e)
        {
            await MethodAction.Instance.CAL_Trace_V12();
        }

        /// <summary>
        /// 拟合法平面激光器按钮事件
        /// </summary>
        private void CAL_LaserSpot_Click(object sender, RoutedEventArgs e)
        {
            var result = new HxResult()
            {
                Information = "",
                Result = ResultType.SystemError,
            };

            try
            {
                int axisCount = 2;
                // The channel comes from head.SelectedIndex + 1, not from selectedChannel.
                var axis = rBY2Jbotao.GetAxisSet(head.SelectedIndex + 1);
                if (axis == null)
                {
                    MessageBox.Show("获取通道通道");
                    return;
                }
                // The sequence is a Y move, a synchronous Z move to 35.00, opening each Z sensor,
                // an asynchronous Z move toward 50.00, then detection while that move runs.
                var moveTogetherFlag = rBY2Jbotao.MoveY(axis.ChId, axis.AxisY, 447.2f, 423.5f, 100, wait: true);

                if (!moveTogetherFlag)
                {
                    result.AlarmInfo = "同时移动到内盘挡激光前失败";
                    return;
                }

                var axisNames = new string[axisCount];

                // Takes the first two axis names. Array.Copy throws if axis.AxisNames has fewer
                // than axisCount entries.
                Array.Copy(axis.AxisNames, 0, axisNames, 0, axisCount);

                // Enumerable.Repeat gives one target per axis, for example [35.00, 35.00] for two
                // axes.
                moveTogetherFlag = rBY2Jbotao.MoveAbsSingleSync(axisNames, Enumerable.Repeat(35.00f, axisNames.Length).ToArray(), 100);

                if (!moveTogetherFlag)
                {
                    result.AlarmInfo = "Z轴移动到35.00失败";
                    return;
                }

                // The sensors are opened before the move to 50.00 starts, so they are active
                // during that motion.
                axisNames.ToList().ForEach(OpenAxisZSensor);
                moveTogetherFlag = rBY2Jbotao.MoveAbsSingleAsync(axisNames, Enumerable.Repeat(50.00f, axisNames.Length).ToArray(), 0);

                if (!moveTogetherFlag)
                {
                    result.AlarmInfo = "Z轴移动到50.00失败";
                    return;
                }

                var axisNames2 = new string[axisCount];

                Array.Copy(axis.AxisNames, 0, axisNames2, 0, axisCount);

                var detectFuncs = new List<Func<object>>();
                for (int i = 0; i < axisCount; i++)
                {
                    // Copying into a local gives each lambda its own axis name. Capturing i
                    // instead would make every delegate see i == 2 after the loop.
                    var axisName = axis.AxisNames[i];
                    detectFuncs.Add(() => ReadAxisPosition(axisName));
                }

                AlarmCodeType[] alarmCodes = null;
                // alarmCodes starts as null and is passed by ref. Only detectFlag decides between
                // OK and SystemError.
                var detectFlag = tipsComp.SOPALiqDet(ref alarmCodes, axisNames2, 100, 10, false, detectFuncs);
                result.Result = detectFlag ? ResultType.OK : ResultType.SystemError;
            }
            catch (Exception ex)
            {
                // The rethrow keeps the original stack. Because finally still runs, the
                // SystemError dialog shows before the exception propagates.
                throw;
            }
            finally
            {
                // Only OK and SystemError are assigned in this method, so the Abort branch is not
                // reached from here.
                switch (result.Result)
                {
                    case ResultType.OK:
                        MessageBox_HX.ShowDialog($"动作执行成功", "提示", EMessageBoxButton_HX.OK);
                        break;
                    case ResultType.Abort:
                        MessageBox_HX.ShowDialog($"无法执行命令, 管路流程停止！", "提示", EMessageBoxButton_HX.OK);
                        break;
                    case ResultType.SystemError:
                        MessageBox_HX.ShowDialog($"动作执行失败,{result.AlarmInfo}, 请查看LOG", "提示", EMessageBoxButton_HX.OK);
                        break;
                    default:
                        break;
                }
            }


        }

        /// <summary>
        /// 1mm擦拭子转过去按钮事件
        /// </summary>
        private async void GetWipeTip_Click(object sender, RoutedEventArgs e)
        {
            await MethodAction.Instance.F_Wipe_Multi_L();
        }

        private void ReadyMove_Click(object sender, RoutedEventArgs e)
        {
            var result = new HxResult()
            {
                Information = "",
                Result = ResultType.SystemError,
            };

            try
            {
                // Uses the channel chosen in the combo box. If none has been chosen, the field
                // keeps its initial value.
                var axisSeq = rBY2Jbotao.GetAxisSet(selectedChannel);
                if (axisSeq == null)
                {
                    result.AlarmInfo = $"获取通道[{selectedChannel}]轴组为空，异常";
                    return;
                }

                //备用激光器到内盘挡激光器距离偏移 单位:脉冲数
                var spotOffsetDis = axisSeq.ReadySpot2InnerSpotOffset;
                //备用激光器转动角度 格式：[-180, 180] 单位：度
                var rStep1rFormulaPara = axisSeq.RStep1rFormulaPara;



                // R rotates first, by the increment that Helper.EditJsonNumeric parses from the
                // formula parameter. The asynchronous call returns before Y is moved.
                var rMoveOk = rBY2Jbotao.MoveIncSingleAsync(new[] { axisSeq.AxisR }, Helper.EditJsonNumeric(rStep1rFormulaPara),
                    100);
                if (!rMoveOk)
                {
                    result.AlarmInfo = "R轴移动失败";
                    return;
                }

                // Y moves synchronously after R; if either call fails, its AlarmInfo is shown in
                // the finally block.
                var yMoveOk = rBY2Jbotao.MoveIncSingleSync(new[] { axisSeq.AxisY }, spotOffsetDis,
                  100);
                if (!yMoveOk)
                {
                    result.AlarmInfo = "Y轴移动失败";
                    return;
                }

                result.Result = ResultType.OK;
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                switch (result.Result)
                {
                    // Success shows no dialog here, unlike CAL_LaserSpot_Click.
                    case ResultType.OK:
                        break;
                    case ResultType.Abort:
                        MessageBox_HX.ShowDialog($"无法执行命令, 管路流程停止！", "提示", EMessageBoxButton_HX.OK);
                        break;

                    case ResultType.NG:
                        MessageBox_HX.ShowDialog($"无法执行命令, 管路流程异常！", "提示", EMessageBoxButton_HX.OK);
                        break;
                    case ResultType.SystemError:
                        MessageBox_HX.ShowDialog($"动作执行失败,{result.AlarmInfo}, 请查看LOG", "提示", EMessageBoxButton_HX.OK);
                        break;
                    default:
                        break;
                }
            }
        }

        private void TryGripperManual_Click(object sender, RoutedEventArgs e)
        {
            var re = fOa2XGCMOl.TwiceGrip("Left", 60);
            // The message reflects only the boolean that TwiceGrip returns.
            MessageBox.Show(string.Format("{0}", re ? "已夹紧" : "启动夹紧吸针动作失败"));
        }

        private async void CAL_BEAMNoCovered_Click(object sender, RoutedEventArgs e)
        {
            var re = await tipsComp.F_BeamNoCovered();
            // The dialog appears only when re is false, so the conditional always yields "失败".
            if (!re)
            {
                MessageBox_HX.ShowDialog(re ? "成功" : "失败", "提示", EMessageBoxButton_HX.OK);
            }
        }

        #endregion

        #region 方法

        private void CAL_LaserSpot_V2_Click(object sender, RoutedEventArgs e)
        {

            // Shows a deprecation notice that points to the SCA-T2D3 action and performs no
            // motion.
            MessageBox_HX.ShowDialog($"该方法已废弃，请用最新动作SCA-T2D3进行相关动作、流程调用", "提示", EMessageBoxButton_HX.OK);
            return;
        }


        #endregion

    }
}
