/*
 * Moves the arm picked in idArmComboBox to a calibration point of a plate, fills four rows of text
 * boxes with the selected plate's taught points, and flips a button between two captions while
 * applying one of two calls to four axes. Both the move and the display look up an entry of
 * FXrRo5NhQH, by PositionIndex or by MatchesSelectedPlate, and read its Points dictionary keyed by
 * PosEnum names. Arm index 0 is handled apart from every other index, for the move target, the
 * radio labels and the R column. Changing the arm selection syncs the head combo box and then
 * redraws the rows, which stay unchanged until both an arm and a plate are selected.
 */
namespace DriverTest.UIView
{

    using DriverLib.Engine;
    using DriverLibrary;
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// DeviceCalibrationX3.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX3 : UserControl
    {
        /// <summary>
        /// Returns the result of the arm move. With arm index 0 the target is built from Pos1 and
        /// the tip-touch data; otherwise it is the taught point chosen by the radio buttons, and
        /// false is returned without moving if none is checked.
        /// </summary>
        private bool MoveToCalibrationTarget(int plateNo)
        {
            var res = false;
            if (this.idArmComboBox.SelectedIndex == 0)
            {
                var err = "吸头:" + plateNo;
                // Single throws unless exactly one entry has this plate number.
                var pos = this.FXrRo5NhQH.Single(_ => _.PositionIndex == plateNo);
                // X, Y and R come from the plate's Pos1 point; Z is the tip-touch height
                // for the selected arm minus the plate's system parameter, so a touch height of
                // 100 with a parameter of 20 gives Z = 80.
                var pos2 = new Point3D
                {
                    X = pos.Points[PosEnum.Pos1.ToString()].X,
                    Y = pos.Points[PosEnum.Pos1.ToString()].Y,
                    Z = MethodAction.Instance.TipsTouchPlatePos[this.idArmComboBox.SelectedIndex] - MethodAction.Instance.SytemPara[plateNo],
                    R = pos.Points[PosEnum.Pos1.ToString()].R
                };
                // Plates 9 and 21 get Z raised by 35.5, so the Z of 80 from the example above
                // becomes 115.5.
                if (plateNo == 9 || plateNo == 21)
                {
                    pos2.Z += 35.5f;
                }
                // The selected arm's id, the Z1 speed and acceleration, and the two fixed values
                // 14.4 and 11.25 go to the move; the two null arguments are passed as they stand.
                res = MoveArmToPointWithPitch(err, pos2, null, null, MethodAction.Instance.ArmIds[this.idArmComboBox.SelectedIndex],
                    MethodAction.Instance.Axis_Z1_Speed, MethodAction.Instance.Axis_Z1_Acc, 14.4f, 11.25f);
            }
            else
            {
                // The label is built before any remapping, so it names the plate number the caller
                // passed, not its replacement.
                var err = "吸头:" + plateNo;
                // A plate listed in ReplacePlateNo is looked up under its replacement number; for
                // example, a mapping of 5 to 7 makes the move use plate 7's points.
                if (MethodAction.Instance.ReplacePlateNo.ContainsKey(plateNo))
                {
                    plateNo = MethodAction.Instance.ReplacePlateNo[plateNo];
                }
                var pos = this.FXrRo5NhQH.Single(_ => _.PositionIndex == plateNo);
                var posIndex = 1;
                Point3D source;
                // The radio buttons are tested in order from Pos1 to Pos4 and the first checked
                // one wins; a null IsChecked counts as unchecked.
                if (rbPos1.IsChecked != null && rbPos1.IsChecked.Value)
                {
                    posIndex = 1;
                    source = pos.Points[PosEnum.Pos1.ToString()];
                }
                else if (rbPos2.IsChecked != null && rbPos2.IsChecked.Value)
                {
                    posIndex = 2;
                    source = pos.Points[PosEnum.Pos2.ToString()];
                }
                else if (rbPos3.IsChecked != null && rbPos3.IsChecked.Value)
                {
                    posIndex = 3;
                    source = pos.Points[PosEnum.Pos3.ToString()];
                }
                else if (rbPos4.IsChecked != null && rbPos4.IsChecked.Value)
                {
                    posIndex = 4;
                    source = pos.Points[PosEnum.Pos4.ToString()];
                }
                else
                {
                    ShowMessage("请选择移动位置");
                    return false;
                }
                // The move gets a new Point3D with the same four coordinates rather than the
                // stored point object itself.
                var pos2 = new Point3D
                {
                    X = source.X,
                    Y = source.Y,
                    Z = source.Z,
                    R = source.R
                };
                // posIndex, from 1 to 4, tells the move which of the four points was chosen.
                res = MoveArmToPointWithAction(err, pos2, MethodAction.Instance.ArmIds[this.idArmComboBox.SelectedIndex], posIndex, 0, "校准移动", false, false, 0f, 0f);
            }
            return res;
        }

        private void UBkDHmyiES(object sender, SelectionChangedEventArgs e)
        {
        }

        private void idArmComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only arm indices 0 and 1 are mirrored into head; an arm index of -1 is also below 2,
            // so clearing the arm selection clears head too, while indices of 2 or more leave head
            // as it was.
            if (head.SelectedIndex != idArmComboBox.SelectedIndex && idArmComboBox.SelectedIndex < 2)
            {
                head.SelectedIndex = idArmComboBox.SelectedIndex;
            }
            RefreshPointRows();
        }

        private void RefreshPointRows()
        {
            if (this.idArmComboBox.SelectedIndex < 0)
            {
                return;
            }
            if (listviewPlate.SelectedIndex < 0)
            {
                return;
            }

            // Index 0 gets the first set of radio labels; every other index gets the second set.
            if (this.idArmComboBox.SelectedIndex < 1)
            {
                this.rbPos1.Content = "Arm1CenterPos";
                this.rbPos2.Content = "ArmCenterPos";
                this.rbPos3.Content = "ArmCenterPos";
                this.rbPos4.Content = "Arm4Port";
            }
            else
            {
                this.rbPos1.Content = "Arm2CenterPos";
                this.rbPos2.Content = "Arm2BarcodingPos";
                this.rbPos3.Content = "Arm3BarcodingPos";
                this.rbPos4.Content = "Arm3BarcodingPos";
            }

            var point = this.FXrRo5NhQH.Single(MatchesSelectedPlate);

            var p = point.Points[PosEnum.Pos1.ToString()];
            // Values are rounded to three decimals before display, so 12.34567 shows as 12.346;
            // the text follows the current culture's number format.
            tbXMovePos1.Text = Math.Round(p.X, 3).ToString();
            tbYMovePos1.Text = Math.Round(p.Y, 3).ToString();
            tbZMovePos1.Text = Math.Round(p.Z, 3).ToString();
            // For arm index 0 the R box is left blank instead of showing the stored R.
            tbRMovePos1.Text = this.idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(p.R, 3).ToString();

            p = point.Points[PosEnum.Pos2.ToString()];
            tbXMovePos2.Text = Math.Round(p.X, 3).ToString();
            tbYMovePos2.Text = Math.Round(p.Y, 3).ToString();
            tbZMovePos2.Text = Math.Round(p.Z, 3).ToString();
            tbRMovePos2.Text = this.idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(p.R, 3).ToString();

            p = point.Points[PosEnum.Pos3.ToString()];
            tbXMovePos3.Text = Math.Round(p.X, 3).ToString();
            tbYMovePos3.Text = Math.Round(p.Y, 3).ToString();
            tbZMovePos3.Text = Math.Round(p.Z, 3).ToString();
            tbRMovePos3.Text = this.idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(p.R, 3).ToString();

            // A point set without Pos4 gains a zero entry here, which changes the stored data
            // just by being displayed.
            if (!point.Points.ContainsKey(PosEnum.Pos4.ToString()))
            {
                point.Points.Add(PosEnum.Pos4.ToString(), new Point3D(0f, 0f, 0f, 0f));
            }
            p = point.Points[PosEnum.Pos4.ToString()];
            tbXMovePos4.Text = Math.Round(p.X, 3).ToString();
            tbYMovePos4.Text = Math.Round(p.Y, 3).ToString();
            tbZMovePos4.Text = Math.Round(p.Z, 3).ToString();
            tbRMovePos4.Text = this.idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(p.R, 3).ToString();
        }

        private void PauseResume_Click(object sender, RoutedEventArgs e)
        {
            var res = true;
            // The pause caption is on the clicked button, so the motor on/off button keeps its own.
            var idBtnXYZPause = (Button)sender;
            // The axis set is requested with the head selection plus one, so head index 0 asks for
            // set 1.
            var xset = (AxisSet)GetAxisSet(this.e7ZRJCK0qg, this.head.SelectedIndex + 1);
            // The caption is flipped first, then the matching call goes to each of the four axes
            // taken from xset; res stays true only while every call returns true, and any other
            // caption does nothing.
            if (idBtnXYZPause.Content.ToString() == "暂停")
            {
                idBtnXYZPause.Content = "开启";
                res &= XURel5hpyHpWdNV8aoj(this.e7ZRJCK0qg, F7SJBxh5SMH3HwGEyCq(xset));
                res &= XURel5hpyHpWdNV8aoj(this.e7ZRJCK0qg, CKGMTqhUHwYVTyAbtHh(xset));
                res &= XURel5hpyHpWdNV8aoj(this.e7ZRJCK0qg, ojufmmhkcX4E7KAoimZ(xset));
                res &= XURel5hpyHpWdNV8aoj(this.e7ZRJCK0qg, XN71m3hZ55COBw3moSr(xset));
            }
            else if (idBtnXYZPause.Content.ToString() == "开启")
            {
                idBtnXYZPause.Content = "暂停";
                res &= du44BahHBhQlkjVux0b(this.e7ZRJCK0qg, F7SJBxh5SMH3HwGEyCq(xset));
                res &= du44BahHBhQlkjVux0b(this.e7ZRJCK0qg, CKGMTqhUHwYVTyAbtHh(xset));
                res &= du44BahHBhQlkjVux0b(this.e7ZRJCK0qg, ojufmmhkcX4E7KAoimZ(xset));
                res &= du44BahHBhQlkjVux0b(this.e7ZRJCK0qg, XN71m3hZ55COBw3moSr(xset));
            }
        }

        private void g98D3lcGgE()
        {
        }
    }
}
