/*
 * Event handlers for a calibration control that drives motion hardware through several driver
 * fields. The head combo box's zero-based index plus one picks an axis set from
 * dkurBmwqcS.GetAxisSet, and the channel combo box's index picks an entry in that set's Tips. Some
 * handlers move, pause or stop axes directly. Others toggle the shared
 * MethodAction.Instance.IsDialogShowing flag as the control loads, unloads, activates or
 * deactivates. The pick-pipette handler chains an X move, tip-axis moves and a liquid-detect call,
 * stops at the first failure and reports the outcome from its finally block.
 */
using DataRWDalDrive;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationT400.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT400 : UserControl
    {
        /// <summary>
        /// XYZ暂停/继续
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private void OnXYZPause(object o, RoutedEventArgs e)
        {
            bool s = true;
            AxisSet axisSet = dkurBmwqcS.GetAxisSet(head.SelectedIndex + 1);
            // The button caption holds the state. "Pause" means motion is running, so a click
            // pauses X and Y and flips the caption to "Resume". "Resume" resumes both axes and
            // flips it back. Any other caption does nothing.
            if (idBtnGrabPause.Content.ToString() == "Pause")
            {
                idBtnGrabPause.Content = "Resume";
                s &= dkurBmwqcS.PauseMove(axisSet.X);
                s &= dkurBmwqcS.PauseMove(axisSet.Y);
            }
            else if (idBtnGrabPause.Content.ToString() == "Resume")
            {
                idBtnGrabPause.Content = "Pause";
                s &= dkurBmwqcS.ResumeMove(axisSet.X);
                s &= dkurBmwqcS.ResumeMove(axisSet.Y);
            }
        }

        /// <summary>
        /// 停止移动Z轴
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private void OnStopMove(object o, RoutedEventArgs e)
        {
            // Axes are stopped by name: the two Z axes through dkurBmwqcS and GL/GR through
            // I21rOOogjK. OnClosing calls this with null arguments, so the body must not use o or
            // e.
            dkurBmwqcS.StopMove(new string[2] { AxisType.Z下_R.ToString(), AxisType.Z上_R.ToString() });
            I21rOOogjK.StopMove(new string[2] { AxisType.GL.ToString(), AxisType.GR.ToString() });
        }

        /// <summary>
        /// Reports success only when GetTip succeeds, the mount check succeeds and the check finds
        /// a tip mounted.
        /// </summary>
        private void OnConfirmTipPickup(object o, RoutedEventArgs e)
        {
            AxisSet axisSet = dkurBmwqcS.GetAxisSet(head.SelectedIndex + 1);
            bool s = false;
            bool mounted = false;
            // Nothing selected gives SelectedIndex -1, which is not a valid Tips index, so the
            // handler returns before indexing.
            if (channel.SelectedIndex < 0)
            {
                MessageBox.Show("Please select a channel");
                return;
            }

            s = eAcr8jBqpV.GetTip(axisSet.Tips[channel.SelectedIndex]);
            // The &= steps keep s true only while every call succeeds. Folding in mounted makes a
            // check that succeeds but finds no tip count as a failed pickup.
            s &= eAcr8jBqpV.CheckTipMound(axisSet.Tips[channel.SelectedIndex], false, ref mounted);
            s &= mounted;
            if (s)
            {
                MessageBox.Show("Tip picked up");
                return;
            }

            MessageBox.Show("Tip pickup failed");
        }

        private void OnCheckTipMounted(object o, RoutedEventArgs e)
        {
            AxisSet axisSet = dkurBmwqcS.GetAxisSet(head.SelectedIndex + 1);
            bool s = false;
            bool mounted = false;
            if (channel.SelectedIndex < 0)
            {
                MessageBox.Show("Please select a channel");
                return;
            }

            s = eAcr8jBqpV.CheckTipMound(axisSet.Tips[channel.SelectedIndex], ref mounted);
            // Both operands are already plain bools, so the non-short-circuit & gives the same
            // answer as && here.
            if (s & mounted)
            {
                MessageBox.Show("Tip mounted");
                return;
            }

            MessageBox.Show("No tip mounted");
        }

        #region 控制器移动

        private void OnControllerHome(object sender, RoutedEventArgs e)
        {
            int err = 0;
            // These test handlers drive a fixed entry in AxisCollect (index 1), and stop uses the
            // same index, so stop addresses the same axis.
            DriverLibrary.HXAxis hXAxis = motorDriverBus.AxisCollect[1];
            err = motorDriverBus.HomeSingle(hXAxis, 60);
        }

        private void OnControllerMoveAbs(object sender, RoutedEventArgs e)
        {
            int err = 0;
            // Fixed test targets: this sync move goes to 90 and the async one below goes to 10.
            float position = 90f;
            DriverLibrary.HXAxis hXAxis = motorDriverBus.AxisCollect[1];
            err = motorDriverBus.MoveAbsSingleSync(hXAxis, position);
        }

        private void OnControllerMoveAsync(object sender, RoutedEventArgs e)
        {
            int err = 0;
            float position = 10f;
            DriverLibrary.HXAxis hXAxis = motorDriverBus.AxisCollect[1];
            err = motorDriverBus.MoveAbsSingleAsync(hXAxis, position, 100);
        }

        private void OnControllerStop(object sender, RoutedEventArgs e)
        {
            int err = 0;
            DriverLibrary.HXAxis hXAxis = motorDriverBus.AxisCollect[1];
            err = motorDriverBus.StopMove(hXAxis);
        }

        #endregion

        private void OnSignalChanged(object sender, DriverLibrary.SignalChangedEventArgs e)
        {
        }

        private void OnActivated(object sender, EventArgs e)
        {
            // Activated and Loaded set the engine's IsDialogShowing flag true, and Deactivated and
            // Unloaded clear it.
            DriverLib.Engine.MethodAction.Instance.IsDialogShowing = true;
        }

        private void OnDeactivated(object sender, EventArgs e)
        {
            DriverLib.Engine.MethodAction.Instance.IsDialogShowing = false;
        }

        private void OnChannelSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // selectedChannel is one-based, so index 0 becomes channel 1. Clearing the selection
            // (-1) keeps the previous value.
            if (channel.SelectedIndex >= 0)
            {
                selectedChannel = channel.SelectedIndex + 1;
            }
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            // Axes are stopped before isClosing is set, and the engine-wide StopMove runs last.
            OnStopMove(null, null);
            isClosing = true;
            DriverLib.Engine.MethodAction.Instance.StopMove();
        }

        private void OnLoadIn(object o, RoutedEventArgs e)
        {
            DriverLib.Engine.MethodAction.Instance.IsDialogShowing = true;
        }

        private void OnAfterUnload(object o, RoutedEventArgs e)
        {
            DriverLib.Engine.MethodAction.Instance.IsDialogShowing = false;
        }

        /// <summary>
        /// 全局速度
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private void OnSetGlobalSpeed(object o, RoutedEventArgs e)
        {
            float speed = 0f;
            // Accepts only parsable speeds in (0, 100]. For example, "50" sets RatioSpeed to 50,
            // while "0", "150" or "abc" show the dialog and leave RatioSpeed unchanged.
            if (!float.TryParse(tbGlobalSpeed.Text, out speed) || !(speed > 0f && speed <= 100f))
            {
                MessageBox_HX.ShowDialog("请检查运动速度中全局速度是否设置", "验证", EMessageBoxButton_HX.OK);
                return;
            }

            DriverLib.Engine.MethodAction.Instance.RatioSpeed = speed;
        }

        /// <summary>
        /// 动态移动取移液管
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private void OnPickPipette(object o, RoutedEventArgs e)
        {
            // result starts as Fail, so every early return below falls through to the failure
            // dialog in finally.
            DriverLib.Engine.HxResult result = new DriverLib.Engine.HxResult
            {
                Information = "",
                Result = DriverLib.Engine.ResultType.Fail
            };
            DriverLibrary.AlarmCodeType[] alarmCodes = null;
            try
            {
                int count = 2;
                AxisSet axisSet = dkurBmwqcS.GetAxisSet(head.SelectedIndex + 1);
                if (axisSet == null)
                {
                    MessageBox.Show("null");
                    return;
                }

                // X is moved with isWait set, so the tip axes only start after this move has
                // finished. A false return records the alarm text and exits.
                if (!dkurBmwqcS.MoveAbsSingleSync(axisSet.X, dkurBmwqcS.AxisSafeFind(axisSet.X).AxisId, 447.2f, 423.5f, 100, isWait: true))
                {
                    result.AlarmInfo = "移动轴失败";
                    return;
                }

                string[] tipAxes = new string[count];
                // Only the first count (2) tip names are used. Array.Copy throws if GetTipNames
                // returns fewer than two.
                Array.Copy(GetTipNames(axisSet), 0, tipAxes, 0, count);
                // Both tip axes go to 35 through the synchronous call before the asynchronous move
                // to 50 below.
                if (!dkurBmwqcS.MoveAbsSingleSync(tipAxes, Enumerable.ToArray(Enumerable.Repeat(35f, tipAxes.Length)), 100, true, 60))
                {
                    result.AlarmInfo = "异步移动失败";
                    return;
                }

                // The GL move is issued once per entry in tipAxes, so twice with count 2.
                Enumerable.ToList<string>(tipAxes).ForEach(delegate
                {
                    I21rOOogjK.MoveAbsSingleAsync(new string[1] { AxisType.GL.ToString() }, new float[1] { 35f }, 0);
                });
                if (!dkurBmwqcS.MoveAbsSingleAsync(tipAxes, Enumerable.ToArray(Enumerable.Repeat(50f, tipAxes.Length)), 0))
                {
                    result.AlarmInfo = "异步移动失败";
                    return;
                }

                string[] tips = new string[count];
                Array.Copy(axisSet.Tips, 0, tips, 0, count);
                List<Func<object>> detectFuncs = new List<Func<object>>();
                for (int i = 0; i < count; i++)
                {
                    // tipName is a fresh local on each pass, so each lambda reads its own tip's
                    // signal. Capturing i instead would leave every lambda with the final value 2,
                    // which is out of range.
                    string tipName = GetTipNames(axisSet)[i];
                    detectFuncs.Add(() => ReadTipSignal(tipName));
                }

                // alarmCodes is passed by ref for the call to fill. The bool result is all that
                // decides Success or Fail here.
                bool success = eAcr8jBqpV.SOPALiqDet(ref alarmCodes, tips, 100, 10, isGoHome: false, detectFuncs);
                result.Result = success ? DriverLib.Engine.ResultType.Success : DriverLib.Engine.ResultType.Fail;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // finally also runs after the early returns and before a rethrown exception
                // leaves, so the user sees a dialog on every path. The failure text appends
                // AlarmInfo, which is empty when the detect call itself fails.
                if (result.Result == DriverLib.Engine.ResultType.Success)
                {
                    MessageBox_HX.ShowDialog("取移液管成功", "验证", EMessageBoxButton_HX.OK);
                }
                else if (result.Result == DriverLib.Engine.ResultType.EBL)
                {
                    MessageBox_HX.ShowDialog("取移液管异常,请回到真空测试界面处理", "验证", EMessageBoxButton_HX.OK);
                }
                else if (result.Result == DriverLib.Engine.ResultType.Fail)
                {
                    MessageBox_HX.ShowDialog("取移液管失败:" + result.AlarmInfo, "验证", EMessageBoxButton_HX.OK);
                }
            }
        }
    }
}
