/*
 * Handles the calibration page's buttons for pausing and stopping axes, aspirating and dispensing
 * liquid, dropping and checking tips, and rotating a gripper axis. Most handlers first get the
 * AxisSet for the selected head. Depending on MethodAction.Instance.ModelType, they then address
 * either one channel's name from the X2 name array or the set's Y axis name. Liquid and tip
 * handlers pass the axis name to zNbWrYowfP and show one of two message boxes, chosen by whether
 * the call succeeded. Rotation handlers instead use the second entry of enRWY263v6.AxisCollect.
 */
using DriverLib;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using PropertyChanged;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Interop;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibration.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibration : UserControl
    {
        /// <summary>
        /// The button caption is the only record of pause state. The first caption pauses X and Z
        /// and switches to the second caption; the second resumes them and switches back. Any other
        /// caption leaves the axes untouched.
        /// </summary>
        private void btnXYZJogPress(object sender, RoutedEventArgs e)
        {
            bool isBusy = true;
            // SelectedIndex is zero-based while GetAxisSet takes a one-based number, so head index
            // 0 requests set 1, and an empty selection (-1) requests 0.
            AxisSet axis = (AxisSet)MjVWdabiCj.GetAxisSet(this.head.SelectedIndex + 1);
            if (btnXYZJogPause.Content.ToString() == "XYZ运动正常")
            {
                btnXYZJogPause.Content = "XYZ运动异常";
                isBusy &= this.MjVWdabiCj.PauseMove(axis.GetAxisXName());
                isBusy &= this.MjVWdabiCj.PauseMove(axis.GetAxisZName());
            }
            else if (btnXYZJogPause.Content.ToString() == "XYZ运动异常")
            {
                btnXYZJogPause.Content = "XYZ运动正常";
                isBusy &= this.MjVWdabiCj.ResumeMove(axis.GetAxisXName());
                isBusy &= this.MjVWdabiCj.ResumeMove(axis.GetAxisZName());
            }
        }

        /// <summary>
        /// Stops axes by fixed AxisType names rather than through the selected head's axis set, so
        /// the result does not depend on the head selection. X and Y go through MjVWdabiCj, and the
        /// gripper axes go through kvCWc13kJU.
        /// </summary>
        private void btnStopPress(object sender, RoutedEventArgs e)
        {
            MjVWdabiCj.StopMove(new string[] { AxisType.X.ToString(), AxisType.Y.ToString() });
            kvCWc13kJU.StopMove(new string[] { AxisType.GripperZ.ToString(), AxisType.GripperY.ToString() });
            // The eight Z axes are stopped only on the PCRWeldeVio model; other models return
            // after the X/Y and gripper stop.
            if (MethodAction.Instance.ModelType != ModelType.PCRWeldeVio) return;
            MjVWdabiCj.StopMove(new string[]
            {
                AxisType.Z1.ToString(),
                AxisType.Z2.ToString(),
                AxisType.Z3.ToString(),
                AxisType.Z4.ToString(),
                AxisType.Z5.ToString(),
                AxisType.Z6.ToString(),
                AxisType.Z7.ToString(),
                AxisType.Z8.ToString()
            });
        }
        #region 吸取液体
        /// <summary>
        /// Runs only when the volume checkbox is ticked; otherwise it returns silently without any
        /// message. The typed volume is parsed as a float before being passed to Aspirate.
        /// </summary>
        private void btnTipsPipettePress(object sender, RoutedEventArgs e)
        {
            bool flag;
            AlarmCodeType alarmCodeType = default(AlarmCodeType);
            // IsChecked is a nullable bool, so an indeterminate (null) box counts as unticked
            // here.
            bool chkLiquidVolumeChecked = this.chkLiquidVolume.IsChecked.HasValue && this.chkLiquidVolume.IsChecked.Value;
            if (!chkLiquidVolumeChecked) return;
            if (string.IsNullOrEmpty(txtLiquidVolume.Text))
            {
                MessageBox.Show("");
                return;
            }
            AxisSet axis = (AxisSet)MjVWdabiCj.GetAxisSet(this.head.SelectedIndex + 1);
            // Non-numeric text is rejected here, since only emptiness is checked above.
            float num;
            if (!float.TryParse(txtLiquidVolume.Text, out num))
            {
                MessageBox.Show("");
                return;
            }
            flag = false;
            if (MethodAction.Instance.ModelType == ModelType.PCRWeldeVio)
            {
                // A negative SelectedIndex means no channel is chosen. Without this check, the
                // array index below would be out of range.
                if (this.channel.SelectedIndex < 0)
                {
                    MessageBox.Show("");
                    return;
                }
                // On PCRWeldeVio each channel has its own axis name, taken from the X2 name array
                // by the selected channel index.
                flag = zNbWrYowfP.Aspirate(ref alarmCodeType, (string)((object[])axis.GetAxisX2Name())[this.channel.SelectedIndex], num, false, true);
            }
            else
            {
                flag = zNbWrYowfP.Aspirate(ref alarmCodeType, (string)axis.GetAxisYName(), num, false, true);
            }
            // flag is the Aspirate return value and only selects which of the two messages
            // appears; alarmCodeType is not inspected afterwards.
            if (flag)
                MessageBox.Show("");
            else
                MessageBox.Show("");
        }
        /// <summary>
        /// Mirrors the aspirate handler step for step, with the same checkbox, parse and channel
        /// gating. The difference is that it calls Dispense with 0f and false as the trailing
        /// arguments.
        /// </summary>
        private void btnTipsDispensePress(object sender, RoutedEventArgs e)
        {
            bool flag;
            AlarmCodeType alarmCodeType = default(AlarmCodeType);
            bool chkLiquidVolumeChecked = this.chkLiquidVolume.IsChecked.HasValue && this.chkLiquidVolume.IsChecked.Value;
            if (!chkLiquidVolumeChecked) return;
            if (string.IsNullOrEmpty(txtLiquidVolume.Text))
            {
                MessageBox.Show("");
                return;
            }
            AxisSet axis = (AxisSet)MjVWdabiCj.GetAxisSet(this.head.SelectedIndex + 1);
            float num;
            if (!float.TryParse(txtLiquidVolume.Text, out num))
            {
                MessageBox.Show("");
                return;
            }
            flag = false;
            if (MethodAction.Instance.ModelType == ModelType.PCRWeldeVio)
            {
                if (this.channel.SelectedIndex < 0)
                {
                    MessageBox.Show("");
                    return;
                }
                flag = zNbWrYowfP.Dispense(ref alarmCodeType, (string)((object[])axis.GetAxisX2Name())[this.channel.SelectedIndex], num, 0f, false);
            }
            else
            {
                flag = zNbWrYowfP.Dispense(ref alarmCodeType, (string)axis.GetAxisYName(), num, 0f, false);
            }
            if (flag)
                MessageBox.Show("");
            else
                MessageBox.Show("");
        }
        /// <summary>
        /// Drops the tip and then queries tip status. It reports success only when DropTip returns
        /// true, CheckTipMound returns true and tipStatus comes back true.
        /// </summary>
        private void btnDropTipPress(object sender, RoutedEventArgs e)
        {
            AxisSet axis = (AxisSet)MjVWdabiCj.GetAxisSet(this.head.SelectedIndex + 1);
            bool x = false;
            // tipStatus starts false, so the drop counts as failed if CheckTipMound never sets it.
            bool tipStatus = false;
            ModelType modelType = MethodAction.Instance.ModelType;
            // Symphony also uses per-channel axis names for tip handling, unlike the liquid steps,
            // which treat only PCRWeldeVio that way.
            if (modelType == ModelType.PCRWeldeVio || modelType == ModelType.Symphony)
            {
                if (this.channel.SelectedIndex < 0)
                {
                    MessageBox.Show("");
                    return;
                }
                x = zNbWrYowfP.DropTip(((object[])axis.GetAxisX2Name())[this.channel.SelectedIndex]);
                x &= zNbWrYowfP.CheckTipMound((string)((object[])axis.GetAxisX2Name())[this.channel.SelectedIndex], false, ref tipStatus);
            }
            else
            {
                x = zNbWrYowfP.DropTip(axis.GetAxisYName());
                x &= zNbWrYowfP.CheckTipMound((string)axis.GetAxisYName(), false, ref tipStatus);
            }
            // &= keeps an earlier false, so a failed DropTip cannot be masked by a successful
            // status check.
            x &= tipStatus;
            if (x)
                MessageBox.Show("");
            else
                MessageBox.Show("");
        }
        /// <summary>
        /// Only queries tip status, calling the CheckTipMound overload without the extra bool
        /// argument. It uses the same model-dependent choice of axis name as the drop handler.
        /// </summary>
        private void btnCheckTipPress(object sender, RoutedEventArgs e)
        {
            AxisSet axis = (AxisSet)MjVWdabiCj.GetAxisSet(this.head.SelectedIndex + 1);
            bool x = false;
            bool tipStatus = false;
            ModelType modelType = MethodAction.Instance.ModelType;
            if (modelType == ModelType.PCRWeldeVio || modelType == ModelType.Symphony)
            {
                if (this.channel.SelectedIndex < 0)
                {
                    MessageBox.Show("");
                    return;
                }
                x = zNbWrYowfP.CheckTipMound((string)((object[])axis.GetAxisX2Name())[this.channel.SelectedIndex], ref tipStatus);
            }
            else
            {
                x = zNbWrYowfP.CheckTipMound((string)axis.GetAxisYName(), ref tipStatus);
            }
            // The non-short-circuit & requires both the call result and tipStatus to be true. In
            // every other case the second message is shown.
            if (x & tipStatus)
                MessageBox.Show("");
            else
                MessageBox.Show("检查tips是否在位");
        }
        #endregion
        #region 旋转爪
        /// <summary>
        /// Index 1 selects the second entry of AxisCollect; the same entry is used by all three
        /// rotation handlers. The axis is moved to position 60.
        /// </summary>
        private void btnTurnAroundPress(object sender, RoutedEventArgs e)
        {
            int ret = 0;
            var axis = enRWY263v6.AxisCollect[1];
            ret = enRWY263v6.MoveToPosToMicrostep(axis, 60);
        }
        private void btnTurncCounterclockwisePress(object sender, RoutedEventArgs e)
        {
            int ret = 0;
            float Seted_Angle = 90F;
            var axis = enRWY263v6.AxisCollect[1];
            // Turns the axis counterclockwise by the fixed 90 angle, passing 100 as the third
            // argument.
            ret = enRWY263v6.MoveCounterCW(axis, Seted_Angle, 100);
        }
        private void btnTurncClockwisePress(object sender, RoutedEventArgs e)
        {
            int ret = 0;
            float Seted_Angle = 10F;
            var axis = enRWY263v6.AxisCollect[1];
            // Turns the axis clockwise by the fixed 10 angle, using the overload without a third
            // argument.
            ret = enRWY263v6.MoveCW(axis, Seted_Angle);
        }
        #endregion
    }
}
