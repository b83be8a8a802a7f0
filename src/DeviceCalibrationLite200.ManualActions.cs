/*
 * Handles the manual actions on a calibration control: it checks a global speed value, pauses,
 * resumes and stops axis motion, aspirates and dispenses a typed volume, checks material trays and
 * tips, moves axes by fixed offsets or to calibration points, and switches simulation. Most
 * handlers find the active axis set by reading BRvNiLc1aE.Items at head's selected index plus one,
 * so that combo box and the item list must stay aligned. Both liquid handlers act only when
 * chkLiquidVolume is checked and txtLiquidVolume parses as a float. Results reach the user through
 * message boxes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DriverLib.Engine;
using DriverManager.HXGripper_HC;
using DriverLibrary;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationLite200.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationLite200 : UserControl
    {
        /// <summary>
        /// 设置全局参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSetGlobalSpeedConfig_Click(object sender, RoutedEventArgs e)
        {
            float mSpeed = 0;

            // Only values in (0, 100] are accepted. For example, "50" passes, while "0", "-3",
            // "150" or "abc" show the dialog and leave GlobalSpeed unchanged. The negated
            // comparisons also reject NaN, because every comparison with NaN is false.
            if (!float.TryParse(tbGlobalSpeed.Text.ToString(), out mSpeed) || !(mSpeed > 0) || !(mSpeed <= 100))
            {
                MessageBox_HX.ShowDialog("移动速度设定值非数字，或数值小于等于0！", "参数错误", EMessageBoxButton_HX.OK);

                return;
            }

            // The speed is stored on the shared MethodAction.Instance rather than on this control.
            MethodAction.Instance.GlobalSpeed = (float)mSpeed;
        }

        /// <summary>
        /// 暂停/继续运动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnXYZPause_Click(object sender, RoutedEventArgs e)
        {
            bool isSucess = true;

            // A head selection of 0 maps to Items[1]; with nothing selected (-1) it maps to
            // Items[0].
            AxisSet axisSet = (AxisSet)BRvNiLc1aE.Items[head.SelectedIndex + 1];

            // The button caption holds the pause state. "暂停" means the axes will be paused and
            // "继续" means they will be resumed. The caption is switched before the axis calls run.
            if (idBtnXYZPause.Content.ToString() == "暂停")
            {
                idBtnXYZPause.Content = "继续";
                // Only the Y and Z axes of the set are paused. The return stops the "继续" check
                // below from matching the caption just set and resuming at once.
                isSucess &= BRvNiLc1aE.PauseMove(axisSet.YAxis);
                isSucess &= BRvNiLc1aE.PauseMove(axisSet.ZAxis);
                return;
            }

            if (idBtnXYZPause.Content.ToString() == "继续")
            {
                idBtnXYZPause.Content = "暂停";
                isSucess &= BRvNiLc1aE.ResumeMove(axisSet.YAxis);
                isSucess &= BRvNiLc1aE.ResumeMove(axisSet.ZAxis);
            }
        }

        private void move_XY_Stop_Click(object sender, RoutedEventArgs e)
        {
            // Two X arm axes are stopped through BRvNiLc1aE and two GB_UD axes through eMwNpgoZe0,
            // named by their AxisType strings. This does not depend on the head selection.
            BRvNiLc1aE.StopMove(new string[] { AxisType.XArmA.ToString(), AxisType.XArmB.ToString() });
            eMwNpgoZe0.StopMove(new string[] { AxisType.GB_UD_A.ToString(), AxisType.GB_UD_B.ToString() });
        }

        /// <summary>
        /// 手动抽液
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ManextractLiquid_Click(object sender, RoutedEventArgs e)
        {
            // GetValueOrDefault treats an unset (null) checkbox as false, so the handler returns
            // silently with no message.
            bool isDispenseVolume = chkLiquidVolume.IsChecked.GetValueOrDefault();
            if (!isDispenseVolume)
                return;

            float volume;
            // Empty text and unparseable text both get the same prompt.
            if (string.IsNullOrEmpty(txtLiquidVolume.Text) || !float.TryParse(txtLiquidVolume.Text, out volume))
            {
                MessageBox.Show("请输入液体体积！");
                return;
            }

            AxisSet axisSet = (AxisSet)BRvNiLc1aE.Items[head.SelectedIndex + 1];

            AlarmCodeType alarmCodeType = default(AlarmCodeType);
            bool isSucess;

            // The axis set is passed by its ToString() form. alarmCodeType starts at its default
            // value and is passed by ref so the call can set it.
            isSucess = DKrNUjYUDO.Aspirate(ref alarmCodeType, axisSet.ToString(), volume, false, true);


            if (!isSucess)
            {
                MessageBox.Show("抽液操作失败");
                return;
            }

            MessageBox.Show("抽液操作完成");
        }

        /// <summary>
        /// 手动排液
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Manualout_liquid_Click(object sender, RoutedEventArgs e)
        {
            bool isDispenseVolume = chkLiquidVolume.IsChecked.GetValueOrDefault();
            if (!isDispenseVolume)
                return;

            float volume;
            if (string.IsNullOrEmpty(txtLiquidVolume.Text) || !float.TryParse(txtLiquidVolume.Text, out volume))
            {
                MessageBox.Show("请输入液体体积！");
                return;
            }

            AxisSet axisSet = (AxisSet)BRvNiLc1aE.Items[head.SelectedIndex + 1];

            AlarmCodeType alarmCodeType = default(AlarmCodeType);
            bool isSucess;

            // The same volume field and axis-set string used for aspirating drive this dispense
            // call.
            isSucess = DKrNUjYUDO.Dispense(ref alarmCodeType, axisSet.ToString(), volume, 0, false);

            if (!isSucess)
            {
                MessageBox.Show("排液操作失败");
                return;
            }

            MessageBox.Show("排液操作完成");
        }

      

        /// <summary>
        /// 检测物料盘
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DetectMaterialTrays_Click(object sender, RoutedEventArgs e)
        {
            AxisSet axisSet = (AxisSet)BRvNiLc1aE.Items[head.SelectedIndex + 1];
            bool isTestFinish = false;
            // The tray check and the tip check both always run, because &= on bool does not
            // short-circuit.
            bool isFound = DKrNUjYUDO.CheckMaterialTray(axisSet.ToString());
            isFound &= DKrNUjYUDO.CheckTipMound(axisSet.ToString(), false, ref isTestFinish);
            // The check passes only if the tray is found, the tip check returns true and
            // isTestFinish comes back true. For example, true, true, false fails.
            isFound &= isTestFinish;

            if (isFound == false)
            {
                MessageBox.Show("物料盘检测未通过！");
                return;
            }

            MessageBox.Show("物料盘检测通过！");
        }

        /// <summary>
        ///  检测针尖
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DetectTips_Click(object sender, RoutedEventArgs e)
        {
            AxisSet axisSet = (AxisSet)BRvNiLc1aE.Items[head.SelectedIndex + 1];
            bool isTestFinish = false;
            // This call uses the CheckTipMound overload without the boolean argument. It passes
            // only when both the result and isTestFinish are true.
            bool isFound = DKrNUjYUDO.CheckTipMound(axisSet.ToString(), ref isTestFinish);

            if (isFound == false || isTestFinish == false)
            {
                MessageBox.Show("针尖检测未通过！");
                return;
            }

            MessageBox.Show("针尖检测通过！");
        }

        private void EquipSetBus_SignalChanged(object sender, SignalChangedEventArgs e)
        {
            
        }


        /// <summary>
        /// 杯子旋转到标定零点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void renot_turning_0_point_Click(object sender, RoutedEventArgs e)
        {
            // Uses the second AxisCollect entry and passes 60 to MoveAxisGoCaliPoint.
            HXAxis axis = tJHNObbZgx.AxisCollect[1];
            int ret_code = tJHNObbZgx.MoveAxisGoCaliPoint(axis, 60);
        }

        /// <summary>
        /// 往0点偏移10
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void The_offset_XMinus10_Click(object sender, RoutedEventArgs e)
        {
            // This is a relative move of +10 on the same second AxisCollect entry, with 100 as the
            // third argument. The 90 offset handler below omits that argument.
            float DisAdp = 10;
            HXAxis axis = tJHNObbZgx.AxisCollect[1];

            int ret_code = tJHNObbZgx.AxisRelationMoveEx(axis, DisAdp, 100);
        }

        /// <summary>
        /// 往5点偏移90 X
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void The_offset_point5_90_Click(object sender, RoutedEventArgs e)
        {
            float DisAdp = 90;
            HXAxis axis = tJHNObbZgx.AxisCollect[1];

            int ret_code = tJHNObbZgx.AxisRelationMoveEx(axis, DisAdp);
        }

        /// <summary>
        /// 轴回到标定零点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ZOffset10_Click(object sender, RoutedEventArgs e)
        {
            // This one moves the first AxisCollect entry, not the second used by the offset
            // handlers, to its calibration point with default arguments.
            HXAxis axis = tJHNObbZgx.AxisCollect[0];
            int ret_code = tJHNObbZgx.MoveAxisGoCaliPoint(axis);

        }

        private void OnCloseSimulate(object sender, EventArgs e)
        {
            // OnCloseSimulate passes true and OnOpenSimulate passes false to the same
            // CloseSimulate method. CloseSimulate_Click and OpenSimulate_Click below make the
            // identical calls.
            MethodAction.Instance.CloseSimulate(true);
        }

        private void OnOpenSimulate(object sender, EventArgs e)
        {
            MethodAction.Instance.CloseSimulate(false);
        }

        private void channel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // selectedChannel is one-based, so index 0 becomes channel 1. A cleared selection (-1)
            // keeps the previous channel.
            if ((channel.SelectedIndex >= 0))
            {
                this.selectedChannel = (channel.SelectedIndex + 1);
            }
        }

        private void UserControl_Closing(object sender, CancelEventArgs e)
        {
            // The unload handler is called directly with null sender and args so its cleanup runs
            // on closing. It must therefore not use either argument. Setting k2xN9aosup and
            // closing MethodAction follow that cleanup.
            UserControl_Unloaded(null, null);
            k2xN9aosup = true;
            MethodAction.Instance.Close();
        }

        /// <summary>
        /// 把要退出的页面关掉
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseSimulate_Click(object sender, RoutedEventArgs e)
        {
            MethodAction.Instance.CloseSimulate(true);
        }

        private void OpenSimulate_Click(object sender, RoutedEventArgs e)
        {
            MethodAction.Instance.CloseSimulate(false);
        }

        
    }
}
