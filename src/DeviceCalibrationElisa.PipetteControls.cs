/*
 * Event handlers on the calibration control that drive the selected pipette head's axes and liquid
 * handling. Each handler turns the zero-based head selection into a one-based head number, fetches
 * that head's AxisSet from nqvvPl6rFe, then acts on its axes or channels. The two pause handlers
 * keep no field of their own and use idBtnXYZPause's label as their shared state. Liquid and tip
 * handlers check the form inputs first, then call YIRvVobfIP and report the outcome in a message
 * box. The motion buttons issue velocity moves on axes taken from PtIeU7DmPv.AxisCollect.
 */
using DriverLibrary;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationElisa : UserControl
    {
        /// <summary>
        /// Toggles the selected head's X, Y, Z and P axes. A "pause" label pauses them and flips
        /// the label to "continue", and a "continue" label resumes them and flips it back. Any
        /// other label does nothing.
        /// </summary>
        private void btn_liquid_location_point(object sender, RoutedEventArgs e)
        {
            bool res = true;
            // Head items are zero-based but GetAxisSet takes a one-based head number, so index 0
            // gives head 1 and no selection (-1) gives 0.
            AxisSet axis = nqvvPl6rFe.GetAxisSet(head.SelectedIndex + 1);
            if (idBtnXYZPause.Content.ToString() == "pause")
            {
                idBtnXYZPause.Content = "continue";
                res &= nqvvPl6rFe.PauseMove(axis.XAxis);
                res &= nqvvPl6rFe.PauseMove(axis.YAxis);
                res &= nqvvPl6rFe.PauseMove(axis.ZAxis);
                res &= nqvvPl6rFe.PauseMove(axis.PAxis);
                // Without this return the next check would see the new "continue" label and resume
                // the axes just paused.
                return;
            }
            if (idBtnXYZPause.Content.ToString() == "continue")
            {
                idBtnXYZPause.Content = "pause";
                res &= nqvvPl6rFe.ContinueMove(axis.XAxis);
                res &= nqvvPl6rFe.ContinueMove(axis.YAxis);
                res &= nqvvPl6rFe.ContinueMove(axis.ZAxis);
                res &= nqvvPl6rFe.ContinueMove(axis.PAxis);
            }
        }

        private void CalibrationBasic()
        {
        }

        /// <summary>
        /// Same toggle as btn_liquid_location_point but on Z1 and Z2. Both handlers share
        /// idBtnXYZPause's label, so a pause from one can be resumed by the other.
        /// </summary>
        private void btn_liquid_location_point_back(object sender, RoutedEventArgs e)
        {
            bool res = true;
            AxisSet axis = nqvvPl6rFe.GetAxisSet(head.SelectedIndex + 1);
            if (idBtnXYZPause.Content.ToString() == "pause")
            {
                idBtnXYZPause.Content = "continue";
                res &= nqvvPl6rFe.PauseMove(axis.Z1Axis);
                res &= nqvvPl6rFe.PauseMove(axis.Z2Axis);
                // Returns so the freshly set "continue" label is not acted on in the same click.
                return;
            }
            if (idBtnXYZPause.Content.ToString() == "continue")
            {
                idBtnXYZPause.Content = "pause";
                res &= nqvvPl6rFe.ContinueMove(axis.Z1Axis);
                res &= nqvvPl6rFe.ContinueMove(axis.Z2Axis);
            }
        }

        private void CalibrationHeadBasic(object sender, RoutedEventArgs e)
        {
            // X and Y are stopped through nqvvPl6rFe. Both gripper axes are stopped through
            // grippersComp.
            nqvvPl6rFe.StopMove(new string[] {
                    AxisType.XAxis.ToString(),
                    AxisType.YAxis.ToString(),
             });
            // Axis names are passed as the AxisType member names from ToString.
            grippersComp.StopMove(new string[] {
                AxisType.GripUpperAxis.ToString(),
                 AxisType.GripLowerAxis.ToString()
             });
        }

        /// <summary>
        /// Aspirates the typed volume on the selected channel of the selected head. It runs only
        /// when the volume box is checked, and an unchecked or indeterminate box returns with no
        /// message.
        /// </summary>
        private void btn_aspirate_liquid(object sender, RoutedEventArgs e)
        {
            if (!(chkLiquidVolume.IsChecked is bool x && x))
                return;

            if (string.IsNullOrEmpty(txtLiquidVolume.Text))
            {
                MessageBox.Show("体积量不能为空");
                return;
            }

            AxisSet axis = nqvvPl6rFe.GetAxisSet(head.SelectedIndex + 1);
            // Text such as "50" parses to 50.0f. Non-numeric text shows the same message as an
            // empty box.
            if (!float.TryParse(txtLiquidVolume.Text, out float newShort))
            {
                MessageBox.Show("体积量不能为空");
                return;
            }

            // The channel index is used directly into axis.Channels, so -1 (no selection) is
            // rejected here.
            if (channel.SelectedIndex < 0)
            {
                MessageBox.Show("请选择通道");
                return;
            }

            AlarmCodeType error = default;
            // error is passed by ref to Aspirate, but only the boolean result picks the message.
            bool b = YIRvVobfIP.Aspirate(ref error, axis.Channels[channel.SelectedIndex], newShort, false, true);
            if (b)
            {
                MessageBox.Show("吸液完成");
            }
            else
            {
                MessageBox.Show("吸液失败");
            }
        }

        /// <summary>
        /// Mirrors btn_aspirate_liquid with the same checks and order, but calls Dispense and
        /// passes 0f as its fourth argument.
        /// </summary>
        private void btn_dispense_liquid(object sender, RoutedEventArgs e)
        {
            if (!(chkLiquidVolume.IsChecked is bool x && x))
                return;

            if (string.IsNullOrEmpty(txtLiquidVolume.Text))
            {
                MessageBox.Show("体积量不能为空");
                return;
            }

            AxisSet axis = nqvvPl6rFe.GetAxisSet(head.SelectedIndex + 1);
            if (!float.TryParse(txtLiquidVolume.Text, out float newShort))
            {
                MessageBox.Show("体积量不能为空");
                return;
            }

            if (channel.SelectedIndex < 0)
            {
                MessageBox.Show("请选择通道");
                return;
            }

            AlarmCodeType error = default;
            bool b = YIRvVobfIP.Dispense(ref error, axis.Channels[channel.SelectedIndex], newShort, 0f, false);
            if (b)
            {
                MessageBox.Show("吐液完成");
            }
            else
            {
                MessageBox.Show("吐液失败");
            }
        }

        /// <summary>
        /// Mounts a tip on the selected channel, then confirms it with CheckTipMound. Success needs
        /// the mount call, the check call and the detection flag all to be true.
        /// </summary>
        private void btn_check_mound_on(object sender, RoutedEventArgs e)
        {
            AxisSet axis = nqvvPl6rFe.GetAxisSet(head.SelectedIndex + 1);
            bool resAll = false;
            bool res = false;
            if (channel.SelectedIndex < 0)
            {
                MessageBox.Show("请选择通道");
                return;
            }

            resAll = YIRvVobfIP.MountTip(axis.Channels[channel.SelectedIndex]);
            resAll &= YIRvVobfIP.CheckTipMound(axis.Channels[channel.SelectedIndex], false, ref res);
            // res is the detection flag filled by CheckTipMound, so a check call that succeeds but
            // finds no tip still fails.
            resAll &= res;
            if (resAll)
            {
                MessageBox.Show("Tip-盘-结束");
                return;
            }
            MessageBox.Show("Tip-盘，未对操作进行确认");
        }

        /// <summary>
        /// Only detects a tip and mounts nothing. It uses the CheckTipMound overload without the
        /// bool argument.
        /// </summary>
        private void btn_check_tip_off(object sender, RoutedEventArgs e)
        {
            AxisSet axis = nqvvPl6rFe.GetAxisSet(head.SelectedIndex + 1);
            bool resAll = false;
            bool res = false;
            if (channel.SelectedIndex < 0)
            {
                MessageBox.Show("请选择通道");
                return;
            }

            resAll = YIRvVobfIP.CheckTipMound(axis.Channels[channel.SelectedIndex], ref res);
            // Both flags must be true. With two plain locals, & gives the same result as &&.
            if (resAll & res)
            {
                MessageBox.Show("已检测到Tip");
                return;
            }
            MessageBox.Show("未检测到tip");
        }

        private void btn_horizontal_motion_extend(object sender, RoutedEventArgs e)
        {
            // Velocity move at 60 on the axis at AxisCollect index 1.
            HXAxis mF = PtIeU7DmPv.AxisCollect[1];
            var result = PtIeU7DmPv.SpeedMoveVel(mF, 60);
        }

        private void btn_horizontal_motion_narrow(object sender, RoutedEventArgs e)
        {
            // Same axis as the extend button, but at velocity 90.
            float mNarrowValue = 90;
            HXAxis mF = PtIeU7DmPv.AxisCollect[1];
            var result = PtIeU7DmPv.SpeedMoveVel(mF, mNarrowValue);
        }

        private void ButtonMotionBase_Click(object sender, RoutedEventArgs e)
        {
            float vel = 10;
            HXAxis hXAxis = PtIeU7DmPv.AxisCollect[1];
            // Velocity 10 on axis index 1, with 100 passed as an extra argument.
            var result = PtIeU7DmPv.SpeedMoveVel(hXAxis, vel, 100);
        }

        private void ButtonMotionDown_Click(object sender, RoutedEventArgs e)
        {
            // Uses axis index 0 and calls SpeedMoveVel with no speed, so the call's defaults
            // apply.
            HXAxis hXAxis = PtIeU7DmPv.AxisCollect[0];
            var result = PtIeU7DmPv.SpeedMoveVel(hXAxis);
        }
    }
}
