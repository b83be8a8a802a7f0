/*
 * Saves one calibration point and runs auto-matching for the nucleic-acid calibration view. To
 * save, an arm, a plate and a position zone must be chosen and the user must confirm. The X, Y, Z,
 * R and four offset text boxes of whichever of four point radio buttons is checked are then copied
 * into the matching entry of coordList, rounded to three decimals, and CheckJsonIsRight is called.
 * Auto-match calls MatchPlate either for the selected plate or, with the pitch check box ticked,
 * for every plate in the row-by-column grid, stopping at the first failure and reporting the
 * result in a message box.
 */
using DriverLibrary;
using DriverTest.UIView.Common;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationNucleicAcid_1 校准点界面
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_1 : UserControl
    {
        /// <summary>
        /// The checks run in the order arm, plate, zone, then confirmation, and each one returns
        /// before any point changes, so answering No leaves coordList untouched.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("Select a manipulator arm.");
                return;
            }
            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("Please select plate.");
                return;
            }
            if (cmbArea.SelectedIndex < 0)
            {
                MessageBox.Show("Please select the position zone of the point.");
                return;
            }
            else if (MessageBox.Show("Are you sure to save?", "Save Point", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }

            // The entry of the selected arm, plate and area, as the teach button takes it. Single
            // runs outside the try block, so its exception is not swallowed below.
            var checkPointInfo = coordList.Single(StepRunningGriped);
            // Set only in the pressure-point branch, so the catch undoes only a point that this
            // call created and never one that was already stored.
            bool added = false;

            // Any parse failure (empty or non-numeric text) lands in the catch, which tells the
            // user the save failed. Fields assigned before the failing line keep their new values in
            // memory but are not saved.
            try
            {
                if (rbPos1.IsChecked == true)
                {
                    checkPointInfo.Points[PointName.Normal_Aspirate].X = Convert.ToSingle(Math.Round(Convert.ToDouble((tbXMovePos1.Text)), 3).ToString());
                    checkPointInfo.Points[PointName.Normal_Aspirate].Y = Convert.ToSingle(Math.Round(Convert.ToDouble((tbYMovePos1.Text)), 3).ToString());
                    checkPointInfo.Points[PointName.Normal_Aspirate].Z = Convert.ToSingle(Math.Round(Convert.ToDouble((tbZMovePos1.Text)), 3).ToString());
                    // R is only kept for the arms after the first, which have a rotation; for the
                    // first arm it is stored as 0 regardless of the R text box.
                    checkPointInfo.Points[PointName.Normal_Aspirate].R = Convert.ToSingle((idArmComboBox.SelectedIndex > 0 ? Math.Round(Convert.ToDouble((tbRMovePos1.Text)), 3) : 0).ToString());
                    checkPointInfo.Points[PointName.Normal_Aspirate].OffsetX = Convert.ToSingle(Math.Round(Convert.ToDouble((tbOffsetXMovePos1.Text)), 3).ToString());
                    checkPointInfo.Points[PointName.Normal_Aspirate].OffsetY = Convert.ToSingle(Math.Round(Convert.ToDouble((tbOffsetYMovePos1.Text)), 3).ToString());
                    checkPointInfo.Points[PointName.Normal_Aspirate].OffsetZ = Convert.ToSingle(Math.Round(Convert.ToDouble((tbOffsetZMovePos1.Text)), 3).ToString());
                    checkPointInfo.Points[PointName.Normal_Aspirate].OffsetR = Convert.ToSingle(Math.Round(Convert.ToDouble((tbOffsetRMovePos1.Text)), 3).ToString());
                }
                else if (rbPos2.IsChecked == true)
                {
                    // Same conversion and first-arm R rule as the aspirate point, read from the
                    // second set of text boxes.
                    checkPointInfo.Points[PointName.Dispensing_Reagent].X = Convert.ToSingle(Math.Round(Convert.ToDouble((tbXMovePos2.Text)), 3).ToString());
                    checkPointInfo.Points[PointName.Dispensing_Reagent].Y = Convert.ToSingle(Math.Round(Convert.ToDouble((tbYMovePos2.Text)), 3).ToString());
                    checkPointInfo.Points[PointName.Dispensing_Reagent].Z = Convert.ToSingle(Math.Round(Convert.ToDouble((tbZMovePos2.Text)), 3).ToString());
                    checkPointInfo.Points[PointName.Dispensing_Reagent].R = Convert.ToSingle((idArmComboBox.SelectedIndex > 0 ? Math.Round(Convert.ToDouble((tbRMovePos2.Text)), 3) : 0).ToString());
                    checkPointInfo.Points[PointName.Dispensing_Reagent].OffsetX = Convert.ToSingle(Math.Round(Convert.ToDouble((tbOffsetXMovePos2.Text)), 3).ToString());
                    checkPointInfo.Points[PointName.Dispensing_Reagent].OffsetY = Convert.ToSingle(Math.Round(Convert.ToDouble((tbOffsetYMovePos2.Text)), 3).ToString());
                    checkPointInfo.Points[PointName.Dispensing_Reagent].OffsetZ = Convert.ToSingle(Math.Round(Convert.ToDouble((tbOffsetZMovePos2.Text)), 3).ToString());
                    checkPointInfo.Points[PointName.Dispensing_Reagent].OffsetR = Convert.ToSingle(Math.Round(Convert.ToDouble((tbOffsetRMovePos2.Text)), 3).ToString());
                }
                else if (rbPos3.IsChecked == true)
                {
                    // Same conversion and first-arm R rule again, read from the third set of text
                    // boxes.
                    checkPointInfo.Points[PointName.Tip_Discard].X = Convert.ToSingle(Math.Round(Convert.ToDouble((tbXMovePos3.Text)), 3).ToString());
                    checkPointInfo.Points[PointName.Tip_Discard].Y = Convert.ToSingle(Math.Round(Convert.ToDouble((tbYMovePos3.Text)), 3).ToString());
                    checkPointInfo.Points[PointName.Tip_Discard].Z = Convert.ToSingle(Math.Round(Convert.ToDouble((tbZMovePos3.Text)), 3).ToString());
                    checkPointInfo.Points[PointName.Tip_Discard].R = Convert.ToSingle((idArmComboBox.SelectedIndex > 0 ? Math.Round(Convert.ToDouble((tbRMovePos3.Text)), 3) : 0).ToString());
                    checkPointInfo.Points[PointName.Tip_Discard].OffsetX = Convert.ToSingle(Math.Round(Convert.ToDouble((tbOffsetXMovePos3.Text)), 3).ToString());
                    checkPointInfo.Points[PointName.Tip_Discard].OffsetY = Convert.ToSingle(Math.Round(Convert.ToDouble((tbOffsetYMovePos3.Text)), 3).ToString());
                    checkPointInfo.Points[PointName.Tip_Discard].OffsetZ = Convert.ToSingle(Math.Round(Convert.ToDouble((tbOffsetZMovePos3.Text)), 3).ToString());
                    checkPointInfo.Points[PointName.Tip_Discard].OffsetR = Convert.ToSingle(Math.Round(Convert.ToDouble((tbOffsetRMovePos3.Text)), 3).ToString());
                }
                else if (rbPos4.IsChecked == true)
                {
                    // Older point sets may lack a pressure point, so it is created with zeros
                    // before its fields are assigned. The other three point names are indexed
                    // directly and throw KeyNotFoundException if absent, which the catch reports.
                    // If parsing below fails, the catch removes this zero point again.
                    added = !checkPointInfo.Points.ContainsKey(PointName.Pressure_Point);
                    if (added)
                    {
                        checkPointInfo.Points.Add(PointName.Pressure_Point, new Point3D(0, 0, 0, 0));
                    }
                    // From here the entry exists either way, newly added or already stored, so its
                    // eight fields are written in place just as for the other points.
                    checkPointInfo.Points[PointName.Pressure_Point].X = Convert.ToSingle(Math.Round(Convert.ToDouble((tbXMovePos4.Text)), 3).ToString());
                    checkPointInfo.Points[PointName.Pressure_Point].Y = Convert.ToSingle(Math.Round(Convert.ToDouble((tbYMovePos4.Text)), 3).ToString());
                    checkPointInfo.Points[PointName.Pressure_Point].Z = Convert.ToSingle(Math.Round(Convert.ToDouble((tbZMovePos4.Text)), 3).ToString());
                    checkPointInfo.Points[PointName.Pressure_Point].R = Convert.ToSingle((idArmComboBox.SelectedIndex > 0 ? Math.Round(Convert.ToDouble((tbRMovePos4.Text)), 3) : 0).ToString());
                    checkPointInfo.Points[PointName.Pressure_Point].OffsetX = Convert.ToSingle(Math.Round(Convert.ToDouble((tbOffsetXMovePos4.Text)), 3).ToString());
                    checkPointInfo.Points[PointName.Pressure_Point].OffsetY = Convert.ToSingle(Math.Round(Convert.ToDouble((tbOffsetYMovePos4.Text)), 3).ToString());
                    checkPointInfo.Points[PointName.Pressure_Point].OffsetZ = Convert.ToSingle(Math.Round(Convert.ToDouble((tbOffsetZMovePos4.Text)), 3).ToString());
                    checkPointInfo.Points[PointName.Pressure_Point].OffsetR = Convert.ToSingle(Math.Round(Convert.ToDouble((tbOffsetRMovePos4.Text)), 3).ToString());
                }
                else
                {
                    // With no point radio button checked, the handler leaves without a message and
                    // without calling CheckJsonIsRight, even though the user confirmed the save.
                    return;
                }

                // Only reached when every field of the chosen point parsed; persisting is left to
                // CheckJsonIsRight.
                CheckJsonIsRight();
            }
            catch (Exception ex)
            {
                // This also catches an exception thrown by CheckJsonIsRight, so a newly created
                // pressure point is dropped even when all of its fields had parsed. A pressure
                // point that existed before this call is kept.
                if (added)
                {
                    checkPointInfo.Points.Remove(PointName.Pressure_Point);
                }
                // The exception text is shown as it is, for example the FormatException message
                // when a box is empty.
                MessageBox.Show("Save failed: " + ex.Message);
                return;
            }
        }

        /// <summary>
        /// Only an arm is required when the pitch check box is ticked; the plate selection is
        /// checked only on the single-plate path below.
        /// </summary>
        private void btnAutoMatch_Click(object sender, RoutedEventArgs e)
        {
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("Select a manipulator arm.");
                return;
            }

            if (chkPitchCheckAndApply.IsChecked == true)
            {
                var allMatched = true;
                // Plates are numbered from 1 to PlateRowCount times PlateColumnCount, so 2 rows by
                // 3 columns tries plates 1 to 6. If that product is 0, the loop does not run,
                // allMatched stays true and success is reported. The break stops at the first
                // plate that fails, so the plates after it are not tried.
                for (int i = 0; i < DriverLib.Engine.MethodAction.Instance.PlateRowCount * DriverLib.Engine.MethodAction.Instance.PlateColumnCount; i++)
                {
                    allMatched &= MatchPlate(i + 1);
                    if (!allMatched)
                    {
                        break;
                    }
                }

                if (allMatched)
                {
                    MessageBox.Show("Auto match succeeded.");
                }
                else
                {
                    MessageBox.Show("Auto match failed.");
                }
                return;
            }

            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("Please select plate.");
                return;
            }

            // The list position is 0-based while MatchPlate takes a 1-based plate number, so the
            // first row of listviewPlate is plate 1.
            if (MatchPlate(listviewPlate.SelectedIndex + 1))
            {
                MessageBox.Show("Auto match succeeded.");
            }
            else
            {
                MessageBox.Show("Auto match failed.");
            }
        }
    }
}
