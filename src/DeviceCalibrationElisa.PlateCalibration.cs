/*
 * Moves an arm to stored plate positions and shows the stored points for the selected plate. The
 * reset handler calibrates either the selected plate or every grid position in turn, and shows one
 * success or failure message at the end. calibrationPosition takes coordinates from hBQvkww0Rf and
 * picks ElisaPlateMoveTo for arm index 0 or MoveTo for other arms. Selecting a plate calls
 * getLimitPosMin, which relabels the four position radio buttons for the arm and fills the text
 * boxes with that plate's points.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using DriverLibrary;
using DriverLib.Engine;
using DriverTest.UIView.Common;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationElisa : UserControl
    {
        private void btnReset_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            bool noArmSelected = idArmComboBox.SelectedIndex < 0;
            if (noArmSelected)
            {
                MyMessageBox.ShowOk("Please check arm!");
                return;
            }
            // When the box is ticked, the plate list selection is ignored and every grid position
            // is calibrated in turn.
            bool applyToAll = this.chkPitchCheckAndApply.IsChecked == true;
            if (applyToAll)
            {
                bool success = true;
                int index = 0;
                // The loop index is 0-based but position ids are 1-based, so with 12 columns and 8
                // rows, positions 1 to 96 are tried in order.
                while (index < MethodAction.Instance.Columns * MethodAction.Instance.Rows)
                {
                    // The break stops at the first failed move, so no later position is moved to
                    // and success is false exactly when one call failed.
                    success &= this.calibrationPosition(index + 1);
                    if (!success)
                    {
                        break;
                    }
                    index++;
                }
                if (success)
                {
                    MyMessageBox.ShowOk("Calibration succeeded!");
                }
                else
                {
                    MyMessageBox.ShowOk("Calibration failed!");
                }
            }
            else
            {
                if (this.listviewPlate.SelectedIndex < 0)
                {
                    MyMessageBox.ShowOk("Please select the plate that you want to calibrate!");
                    return;
                }
                // List index 0 maps to position id 1, matching the ids used in the loop above.
                if (this.calibrationPosition(this.listviewPlate.SelectedIndex + 1))
                {
                    MyMessageBox.ShowOk("Calibration succeeded!");
                }
                else
                {
                    MyMessageBox.ShowOk("Calibration failed!");
                }
            }
        }

        /// <summary>
        /// Returns the driver's move result, or false when a non-zero arm has no radio button
        /// checked. Single throws unless exactly one stored coordinate has the requested id.
        /// </summary>
        private bool calibrationPosition(int posId)
        {
            bool result = false;
            if (this.idArmComboBox.SelectedIndex == 0)
            {
                // Only the Touch-UpPos X, Y and W are used here, whatever radio button is checked.
                string key = string.Format("P{0}", posId);
                PositionCoord positionCoord = this.hBQvkww0Rf.Single((PositionCoord c) => c.PositionId == posId);
                Point3D point3D = new Point3D();
                point3D.X = positionCoord.Points["Touch-UpPos"].X;
                point3D.Y = positionCoord.Points["Touch-UpPos"].Y;
                // Z is computed, not stored: it is the arm's tip touch height minus LimitPosMin
                // for this position id. For example, a touch height of 100 and a limit of 20 gives
                // Z = 80.
                point3D.Z = MethodAction.Instance.TipsTouchPlatePos[this.idArmComboBox.SelectedIndex] - MethodAction.Instance.LimitPosMin[posId];
                point3D.W = positionCoord.Points["Touch-UpPos"].W;
                result = DriverProvider.ElisaPlateMoveTo(key, point3D, null, null, MethodAction.Instance.ArmIds[this.idArmComboBox.SelectedIndex], MethodAction.Instance.ColumnPitch, MethodAction.Instance.RowPitch, 14.4f, 11.25f);
            }
            else
            {
                // The key is built before any replacement, so the driver gets the requested
                // position name while the coordinates may come from another plate.
                string key = string.Format("P{0}", posId);
                // ReplacePlateNo redirects this position id to another id whose stored coordinates
                // are used instead.
                if (MethodAction.Instance.ReplacePlateNo.ContainsKey(posId))
                {
                    posId = MethodAction.Instance.ReplacePlateNo[posId];
                }
                PositionCoord positionCoord = this.hBQvkww0Rf.Single((PositionCoord c) => c.PositionId == posId);
                int pointNo;
                string pointKey;
                // The first checked button in order 1 to 4 wins, and pointNo is sent with the
                // matching point key.
                if (this.rbPos1.IsChecked == true)
                {
                    pointNo = 1;
                    pointKey = "Touch-UpPos";
                }
                else if (this.rbPos2.IsChecked == true)
                {
                    pointNo = 2;
                    pointKey = "Mid-Position";
                }
                else if (this.rbPos3.IsChecked == true)
                {
                    pointNo = 3;
                    pointKey = "Custom-Pos3";
                }
                else if (this.rbPos4.IsChecked == true)
                {
                    pointNo = 4;
                    pointKey = "Shift-InPos";
                }
                else
                {
                    // This prompt appears on each call, so in apply-to-all mode the first position
                    // returns false, the loop stops and the failure message follows.
                    MyMessageBox.ShowOk("Please select a calibration position!");
                    return false;
                }
                Point3D point3D = new Point3D();
                point3D.X = positionCoord.Points[pointKey].X;
                point3D.Y = positionCoord.Points[pointKey].Y;
                point3D.Z = positionCoord.Points[pointKey].Z;
                point3D.W = positionCoord.Points[pointKey].W;
                result = DriverProvider.MoveTo(key, point3D, MethodAction.Instance.ArmIds[this.idArmComboBox.SelectedIndex], pointNo, 0, "Teaching Calibrate Head0 Position", false, false, 0f, 0f);
            }
            return result;
        }

        private void idArmComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void listviewPlate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The head selection follows the arm only for arm indexes 0 and 1.
            if (this.head.SelectedIndex != this.idArmComboBox.SelectedIndex && this.idArmComboBox.SelectedIndex < 2)
            {
                this.head.SelectedIndex = this.idArmComboBox.SelectedIndex;
            }
            this.getLimitPosMin();
        }

        private void getLimitPosMin()
        {
            if (this.idArmComboBox.SelectedIndex < 0)
            {
                return;
            }
            if (this.listviewPlate.SelectedIndex < 0)
            {
                return;
            }
            // Arm index 0 gets named labels; other arms get generic ones with 3 and 4 marked
            // unused, though all four rows of text boxes are still filled.
            if (this.idArmComboBox.SelectedIndex < 1)
            {
                this.rbPos1.Content = "Touch-Up";
                this.rbPos2.Content = "Mid";
                this.rbPos3.Content = "Custom-P3";
                this.rbPos4.Content = "Shift-In";
            }
            else
            {
                this.rbPos1.Content = "Position 1";
                this.rbPos2.Content = "Position 2";
                this.rbPos3.Content = "Unused";
                this.rbPos4.Content = "Unused";
            }
            // Single throws unless exactly one stored coordinate matches. The first three point
            // keys are read without checks, so a missing key throws KeyNotFoundException.
            PositionCoord positionCoord = this.hBQvkww0Rf.Single(this.IsSelectedPlate);
            Point3D point3D = positionCoord.Points["Touch-UpPos"];
            this.tbXMovePos1.Text = Math.Round(point3D.X, 3).ToString();
            this.tbYMovePos1.Text = Math.Round(point3D.Y, 3).ToString();
            this.tbZMovePos1.Text = Math.Round(point3D.Z, 3).ToString();
            // The W value is shown only for arms other than index 0 and is left blank for arm 0.
            this.tbRMovePos1.Text = ((this.idArmComboBox.SelectedIndex < 1) ? "" : Math.Round(point3D.W, 3).ToString());
            point3D = positionCoord.Points["Mid-Position"];
            this.tbXMovePos2.Text = Math.Round(point3D.X, 3).ToString();
            this.tbYMovePos2.Text = Math.Round(point3D.Y, 3).ToString();
            this.tbZMovePos2.Text = Math.Round(point3D.Z, 3).ToString();
            this.tbRMovePos2.Text = ((this.idArmComboBox.SelectedIndex < 1) ? "" : Math.Round(point3D.W, 3).ToString());
            point3D = positionCoord.Points["Custom-Pos3"];
            this.tbXMovePos3.Text = Math.Round(point3D.X, 3).ToString();
            this.tbYMovePos3.Text = Math.Round(point3D.Y, 3).ToString();
            this.tbZMovePos3.Text = Math.Round(point3D.Z, 3).ToString();
            this.tbRMovePos3.Text = ((this.idArmComboBox.SelectedIndex < 1) ? "" : Math.Round(point3D.W, 3).ToString());
            // A missing Shift-InPos is added as zeros to the stored coordinate itself, so it stays
            // in hBQvkww0Rf. A later position-4 move for this plate then finds the key and gets
            // zeros.
            bool flag = !positionCoord.Points.ContainsKey("Shift-InPos");
            if (flag)
            {
                positionCoord.Points.Add("Shift-InPos", new Point3D(0f, 0f, 0f, 0f));
            }
            point3D = positionCoord.Points["Shift-InPos"];
            this.tbXMovePos4.Text = Math.Round(point3D.X, 3).ToString();
            this.tbYMovePos4.Text = Math.Round(point3D.Y, 3).ToString();
            this.tbZMovePos4.Text = Math.Round(point3D.Z, 3).ToString();
            this.tbRMovePos4.Text = ((this.idArmComboBox.SelectedIndex < 1) ? "" : Math.Round(point3D.W, 3).ToString());
        }
    }
}
