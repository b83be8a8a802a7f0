/*
 * Drives a calibration screen's hardware test buttons by forwarding each click to driver objects,
 * turning the form's selections into arguments on the way. Head and channel lists are zero-based
 * and become one-based numbers before use; the axis set of the chosen head supplies the X, Y and Z
 * axes for pause, tip and liquid calls. Wash and global speed go through the MethodAction
 * singleton, which the closing handler disposes last. Tip and liquid results are reported through
 * Message.Set, while pause and speed problems open dialogs.
 */
using DriverLibrary;
using DriverManager;
using DriverManager.HXGripper_HC;
using Newtonsoft.Json;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Collections.Concurrent;
using System.ComponentModel;
using DriverLib.Engine;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationNucleicAcid_1 : UserControl
    {
        #region XYZOri标定

        /// <summary>
        /// The button caption is the only pause state: its text picks pause or resume and is
        /// swapped before the calls. Any other caption calls nothing, so ret stays true and no
        /// message appears.
        /// </summary>
        private void idBtnXYZPause_Click(object sender, RoutedEventArgs e)
        {

            // The combined result of the pause or resume calls is gathered; a failed call leaves
            // the caption toggled anyway, and the failure is then shown.
            bool ret = true;
            AxisSet axisSet;
            // Head selection is zero-based and the axis sets are one-based, so the first head
            // (index 0) asks for set 1.
            axisSet = AxesComp.AxesSet(BGj5Yhub6n, head.SelectedIndex + 1);
            if (idBtnXYZPause.Content.ToString() == "暂停轴")
            {
                idBtnXYZPause.Content = "继续运行";
                ret &= BGj5Yhub6n.Pause(axisSet.X);
                ret &= BGj5Yhub6n.Pause(axisSet.Y);
            }
            else
            {
                if (idBtnXYZPause.Content.ToString() == "继续运行")
                {
                    idBtnXYZPause.Content = "暂停轴";
                    ret &= BGj5Yhub6n.Resume(axisSet.X);
                    ret &= BGj5Yhub6n.Resume(axisSet.Y);
                }
            }
            if (!ret)
            {
                MessageBox.Show("轴暂停或恢复失败！");
            }
        }

        /// <summary>
        /// Stops by axis type name, not through the selected head's axis set: X and Y go to
        /// BGj5Yhub6n, and Z and V go to gaS53Q8PkS.
        /// </summary>
        private void StopXYZ_Click(object sender, RoutedEventArgs e)
        {
            BGj5Yhub6n.StopMove(new string[] { AxisType.X.ToString(), AxisType.Y.ToString() });
            gaS53Q8PkS.StopMove(new string[] { AxisType.Z.ToString(), AxisType.V.ToString() });
        }

        #endregion

        #region Calibration
        /// <summary>
        /// Success needs all three: the load call, the mount check and a mounted tip. The &amp;=
        /// operator does not short-circuit, so the mount check still runs after a failed load.
        /// </summary>
        private void LoadAndCheckTip_Click(object sender, RoutedEventArgs e)
        {
            AxisSet axisSet = AxesComp.AxesSet(BGj5Yhub6n, head.SelectedIndex + 1);
            bool tipMounted = false;
            bool ret = tipDriver.LoadTip(axisSet.Z);
            ret &= tipDriver.CheckTipMound(axisSet.Z, false, ref tipMounted);
            ret &= tipMounted;
            if (ret)
                Message.Set("");
            else
                Message.Set("");
        }

        private void CheckTip_Click(object sender, RoutedEventArgs e)
        {
            AxisSet axisSet = AxesComp.AxesSet(BGj5Yhub6n, head.SelectedIndex + 1);
            bool tipMounted = false;
            bool ret = tipDriver.CheckTipMound(axisSet.Z, ref tipMounted);
            // The mount flag counts only if the check call itself succeeded, since a failed call
            // may leave it unset.
            if (ret & tipMounted)
                Message.Set("");
            else
                Message.Set("");
        }
        #endregion

        #region M2000 TowerCalibrationTest
        /// <summary>
        /// Moves tower axis 1 to absolute position 10 with the argument 100. The relative handler
        /// below instead moves the same axis by 90.
        /// </summary>
        private void TowerMoveAbs_Click(object sender, RoutedEventArgs e)
        {
            HXAxis axis = driverBus.AxisCollect[1];
            float move_distance = 10f;
            int result = driverBus.R1MoveToAbsoluteCursor(axis, move_distance, 100);
        }
        private void TowerMoveRel_Click(object sender, RoutedEventArgs e)
        {
            HXAxis axis = driverBus.AxisCollect[1];
            float move_distance = 90f;
            int result = driverBus.R1MoveSpecificDis(axis, move_distance);
        }

        //频道行程复位(旧版)
        private void TowerHomeOld_Click(object sender, RoutedEventArgs e)
        {
            HXAxis axis = driverBus.AxisCollect[1];
            int result = driverBus.R1GoHomeOld(axis, 60);
        }

        //频道行程复位
        private void TowerHome_Click(object sender, RoutedEventArgs e)
        {
            HXAxis axis = driverBus.AxisCollect[0];
            int result = driverBus.R1GoHome(axis);
        }
        #endregion
        private void channel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared list reports -1, which is skipped, so SelectedChannel keeps its last
            // one-based value. Index 2, for example, becomes channel 3.
            if (channel.SelectedIndex >= 0)
            {
                SelectedChannel = channel.SelectedIndex + 1;
            }
        }

        private void Screen_Closing(object sender, CancelEventArgs e)
        {
            // Runs the stop handler with null sender and arguments, then sets the polling flag.
            // MethodAction is disposed only after both steps.
            btnStop_Click(null, null);
            stopPolling = true;
            MethodAction.Instance.Dispose();
        }

        private void SetGlobalSpeed_Click(object sender, RoutedEventArgs e)
        {
            // Accepts only values above 0 and up to 100. For example "50" is applied, while "0",
            // "150" or non-numeric text opens the warning and changes nothing.
            if (float.TryParse(tbGlobalSpeed.Text, out float globalSpeed) && globalSpeed > 0 && globalSpeed <= 100)
            {
                MethodAction.Instance.SetGlobalSpeed(globalSpeed);
            }
            else
            {
                MessageBox_HX.ShowDialog("速度输入应大于0",
                    "警告",
                    EMessageBoxButton_HX.OK);
            }
        }

        #region 清洗槽清洗
        private void WashOn_Click(object sender, RoutedEventArgs e)
        {
            MethodAction.Instance.Wash(true);
        }

        private void WashOff_Click(object sender, RoutedEventArgs e)
        {
            MethodAction.Instance.Wash(false);
        }
        #endregion

        #region M2000清洗槽清洗
        /// <summary>
        /// Takes plain EventArgs but makes the same Wash calls as the handlers above.
        /// </summary>
        private void M2000WashOn_Click(object sender, EventArgs e)
        {
            MethodAction.Instance.Wash(true);
        }

        private void M2000WashOff_Click(object sender, EventArgs e)
        {
            MethodAction.Instance.Wash(false);
        }
        #endregion

        #region 振荡吸打
        private void Aspirate_Click(object sender, RoutedEventArgs e)
        {
            // An unchecked or indeterminate volume box ends the click without any call or message.
            if (!(chkLiquidVolume.IsChecked ?? false))
                return;
            if (string.IsNullOrEmpty(txtLiquidVolume.Text) || !float.TryParse(txtLiquidVolume.Text, out _))
            {
                Message.Set("");
                return;
            }
            AxisSet axisSet = AxesComp.AxesSet(BGj5Yhub6n, head.SelectedIndex + 1);
            // Empty and non-numeric text are rejected above, so the parse below succeeds.
            float liquidVolumeUl = float.Parse(txtLiquidVolume.Text);
            AlarmCodeType alarmCode = default;
            // Aspirates on the selected head's Z axis. The alarm code is filled by reference but
            // only the boolean result picks the message.
            if (tipDriver.Aspirate(ref alarmCode, axisSet.Z, liquidVolumeUl, false, true))
                Message.Set("");
            else
                Message.Set("");
        }

        private void Dispense_Click(object sender, RoutedEventArgs e)
        {
            if (!(chkLiquidVolume.IsChecked ?? false))
                return;
            if (string.IsNullOrEmpty(txtLiquidVolume.Text) || !float.TryParse(txtLiquidVolume.Text, out _))
            {
                Message.Set("");
                return;
            }
            AxisSet axisSet = AxesComp.AxesSet(BGj5Yhub6n, head.SelectedIndex + 1);
            float liquidVolumeUl = float.Parse(txtLiquidVolume.Text);
            AlarmCodeType alarmCode = default;
            // Dispenses the entered volume on the selected head's Z axis, passing 0 and false for
            // the remaining arguments.
            if (tipDriver.Dispense(ref alarmCode, axisSet.Z, liquidVolumeUl, 0f, false))
                Message.Set("");
            else
                Message.Set("");
        }
        #endregion

        private void MethodAction_SignalChanged(object sender, DriverLibrary.SignalChangedEventArgs o)
        {
        }
    }
}
