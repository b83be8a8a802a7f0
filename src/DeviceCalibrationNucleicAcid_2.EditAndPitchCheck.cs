/*
 * Handles two debug buttons of the nucleic-acid calibration view. The first writes hand-typed
 * coordinates into one calibration point of the selected plate type and then applies that point.
 * The second runs a pitch check on either the selected plate or every plate. Both read the arm,
 * plate and option choices straight from the view's controls and report each problem or outcome in
 * a message box instead of throwing. The plate data edited in place comes from the cok97VL9Xn
 * collection, looked up by plate type.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverTest.UIView.DevDebugger;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
        /// <summary>
        /// Runs only once an arm, a plate calibration point and an area are all selected and the
        /// user answers Yes to the debug-type prompt; any earlier exit leaves the stored points
        /// unchanged.
        /// </summary>
        private void btnAutoMove_Click(object sender, RoutedEventArgs e)
        {
            if (idArmComboBox.SelectedIndex < 0)
            {
                this.ShowMessageBox(PromptText.DebugPrompt.user_title1, PromptText.DebugPrompt.PleaseSelectAManipulator);
                return;
            }
            if (listviewPlate.SelectedIndex < 0)
            {
                this.ShowMessageBox(PromptText.DebugPrompt.user_title1, PromptText.DebugPrompt.PleaseSelectAPlateCalibrationPoint);

                return;
            }
            if (cmbArea.SelectedIndex < 0)
            {
                this.ShowMessageBox(PromptText.DebugPrompt.user_title1, PromptText.DebugPrompt.PleaseSelectAreaNumber);
                return;
            }

            var result = this.ShowMessageBox(PromptText.DebugPrompt.user_title1, PromptText.DebugPrompt.pleaseSelectDebugType, MessageBoxButton.YesNo);
            if (result != MessageBoxResult.Yes)
            {
                return;
            }
            // Single needs exactly one entry in cok97VL9Xn whose PlateType equals the selected
            // list text.
            var sourceItem = this.cok97VL9Xn.Single(s => s.PlateType == (string)listviewPlate.SelectedItem);
            try
            {
                // The checked radio button picks which named point is overwritten, and only that
                // one point is changed per click.
                if (rbPos1.IsChecked == true)
                {
                    var _pos1 = sourceItem.Points[CalibrationPostion.CalibrationStart.ToString()];
                    // Each field is parsed as a double, rounded to three places, turned into text
                    // and parsed again as a single. For example, "12.34567" becomes 12.346 and
                    // then 12.346f. Text that is not a number throws a FormatException, which the
                    // catch below shows as a message.
                    _pos1.X = Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos1.Text), 3).ToString());
                    _pos1.Y = Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos1.Text), 3).ToString());
                    _pos1.Z = Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos1.Text), 3).ToString());
                    // R is taken from the text box only when the arm name contains "Arm1"; any
                    // other arm gets 0 whatever was typed.
                    _pos1.R = Convert.ToSingle((idArmComboBox.Text.Contains("Arm1") ? Math.Round(Convert.ToDouble(tbRMovePos1.Text), 3) : 0).ToString());
                    _pos1.OffsetX = Convert.ToSingle(Math.Round(Convert.ToDouble(tbOffsetXMovePos1.Text), 3).ToString());
                    _pos1.OffsetY = Convert.ToSingle(Math.Round(Convert.ToDouble(tbOffsetYMovePos1.Text), 3).ToString());
                    _pos1.OffsetZ = Convert.ToSingle(Math.Round(Convert.ToDouble(tbOffsetZMovePos1.Text), 3).ToString());
                    _pos1.OffsetR = Convert.ToSingle(Math.Round(Convert.ToDouble(tbOffsetRMovePos1.Text), 3).ToString());
                }
                else if (rbPos2.IsChecked == true)
                {
                    var _pos2 = sourceItem.Points[CalibrationPostion.CalibrationMiddle.ToString()];
                    _pos2.X = Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos2.Text), 3).ToString());
                    _pos2.Y = Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos2.Text), 3).ToString());
                    _pos2.Z = Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos2.Text), 3).ToString());
                    _pos2.R = Convert.ToSingle((idArmComboBox.Text.Contains("Arm1") ? Math.Round(Convert.ToDouble(tbRMovePos2.Text), 3) : 0).ToString());
                    _pos2.OffsetX = Convert.ToSingle(Math.Round(Convert.ToDouble(tbOffsetXMovePos2.Text), 3).ToString());
                    _pos2.OffsetY = Convert.ToSingle(Math.Round(Convert.ToDouble(tbOffsetYMovePos2.Text), 3).ToString());
                    _pos2.OffsetZ = Convert.ToSingle(Math.Round(Convert.ToDouble(tbOffsetZMovePos2.Text), 3).ToString());
                    _pos2.OffsetR = Convert.ToSingle(Math.Round(Convert.ToDouble(tbOffsetRMovePos2.Text), 3).ToString());
                }
                else if (rbPos3.IsChecked == true)
                {
                    var _pos3 = sourceItem.Points[CalibrationPostion.CalibrationMiddle2.ToString()];
                    _pos3.X = Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos3.Text), 3).ToString());
                    _pos3.Y = Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos3.Text), 3).ToString());
                    _pos3.Z = Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos3.Text), 3).ToString());
                    _pos3.R = Convert.ToSingle((idArmComboBox.Text.Contains("Arm1") ? Math.Round(Convert.ToDouble(tbRMovePos3.Text), 3) : 0).ToString());
                    _pos3.OffsetX = Convert.ToSingle(Math.Round(Convert.ToDouble(tbOffsetXMovePos3.Text), 3).ToString());
                    _pos3.OffsetY = Convert.ToSingle(Math.Round(Convert.ToDouble(tbOffsetYMovePos3.Text), 3).ToString());
                    _pos3.OffsetZ = Convert.ToSingle(Math.Round(Convert.ToDouble(tbOffsetZMovePos3.Text), 3).ToString());
                    _pos3.OffsetR = Convert.ToSingle(Math.Round(Convert.ToDouble(tbOffsetRMovePos3.Text), 3).ToString());
                }
                else if (rbPos4.IsChecked == true)
                {
                    // Only the end point is created on demand, starting at zeros, so that its
                    // fields can then be set. The start and middle points must already exist in
                    // Points, or the lookup throws and the error is shown.
                    if (!sourceItem.Points.ContainsKey(CalibrationPostion.CalibrationEnd.ToString()))
                    {
                        sourceItem.Points.Add(CalibrationPostion.CalibrationEnd.ToString(), new Point3D(0f, 0f, 0f, 0f));
                    }
                    var _pos4 = sourceItem.Points[CalibrationPostion.CalibrationEnd.ToString()];
                    _pos4.X = Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos4.Text), 3).ToString());
                    _pos4.Y = Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos4.Text), 3).ToString());
                    _pos4.Z = Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos4.Text), 3).ToString());
                    _pos4.R = Convert.ToSingle((idArmComboBox.Text.Contains("Arm1") ? Math.Round(Convert.ToDouble(tbRMovePos4.Text), 3) : 0).ToString());
                    _pos4.OffsetX = Convert.ToSingle(Math.Round(Convert.ToDouble(tbOffsetXMovePos4.Text), 3).ToString());
                    _pos4.OffsetY = Convert.ToSingle(Math.Round(Convert.ToDouble(tbOffsetYMovePos4.Text), 3).ToString());
                    _pos4.OffsetZ = Convert.ToSingle(Math.Round(Convert.ToDouble(tbOffsetZMovePos4.Text), 3).ToString());
                    _pos4.OffsetR = Convert.ToSingle(Math.Round(Convert.ToDouble(tbOffsetRMovePos4.Text), 3).ToString());
                }
                else
                {
                    // With no position radio checked, nothing is written and ApplySelectedPoint is
                    // not called.
                    return;
                }
                // Runs only after one point's fields have all been written, so it sees the edited
                // values.
                ApplySelectedPoint();
            }
            catch (Exception exers)
            {
                this.ShowMessageBox(PromptText.DebugPrompt.user_title1, exers.Message);
            }
        }

        /// <summary>
        /// Needs an arm selection in both modes; a plate selection is needed only when the
        /// check-all box is clear.
        /// </summary>
        private void btnAutoMove_Copy_Click(object sender, RoutedEventArgs e)
        {
            if (idArmComboBox.SelectedIndex < 0)
            {
                this.ShowMessageBox(PromptText.DebugPrompt.user_title1, PromptText.DebugPrompt.PleaseSelectAManipulator);
                return;
            }
            if (chkPitchCheckAndApply.IsChecked.GetValueOrDefault(false))
            {
                bool success = true;
                // Plates are numbered from 1 up to RowCount times ColumnCount. For example, with 2
                // rows and 3 columns PitchCheckAndApply is called for plates 1 to 6. If either
                // count is 0 the loop does not run, and success stays true.
                for (int plateIndex = 0; plateIndex < MethodAction.Instance.RowCount * MethodAction.Instance.ColumnCount; plateIndex++)
                {
                    // Because success is combined with &=, it stays false after the first failure,
                    // and the break skips the remaining plates.
                    success &= PitchCheckAndApply(plateIndex + 1);
                    if (!success)
                    {
                        break;
                    }
                }
                if (success)
                {
                    this.ShowMessageBox(PromptText.DebugPrompt.user_title1, "Operation succeeded.");
                }
                else
                {
                    this.ShowMessageBox(PromptText.DebugPrompt.user_title1, "Operation failed.");
                }
                // Returning here keeps the check-all path from also running the single-plate check
                // below.
                return;
            }
            if (listviewPlate.SelectedIndex < 0)
            {
                this.ShowMessageBox(PromptText.DebugPrompt.user_title1, PromptText.DebugPrompt.PleaseSelectAPlateCalibrationPoint);
                return;
            }
            // The zero-based list index is shifted by one to match the one-based plate numbers
            // used in the loop above.
            if (PitchCheckAndApply(listviewPlate.SelectedIndex + 1))
            {
                this.ShowMessageBox(PromptText.DebugPrompt.user_title1, "Operation succeeded.");
            }
            else
            {
                this.ShowMessageBox(PromptText.DebugPrompt.user_title1, "Operation failed.");
            }
        }
    }
}
