using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using DriverLib.Engine;
using DriverTest.UIView.MessageView;
using DriverLibrary;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX3.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class DeviceCalibrationX3 : UserControl
    {
        /// <summary>
        /// Saves the edited X/Y/Z/R values into the checked teach point of the selected plate. Points
        /// Pos1 to Pos3 are read directly and must already exist on the plate, while Pos4 is
        /// created on first save.
        /// </summary>
        private void btnSetData_Click(object e, RoutedEventArgs o)
        {
            if (idArmComboBox.SelectedIndex < 0)
            {
                MsgView.execute_Message("Select an arm.");
                return;
            }

            if (listviewPlate.SelectedIndex < 0)
            {
                MsgView.execute_Message("Select the plate where level data is to be stored.");
                return;
            }

            bool isOverWrite = MsgView.MessageBox_Show("do you want to overwrite?",
            "Save", MessageBoxButton.YesNo)== MessageBoxResult.Yes;
            if (!isOverWrite)
                return;

            // Single throws unless exactly one entry matches the selected plate. That exception is
            // raised outside the try below.
            var plate = FXrRo5NhQH.Single(MatchesSelectedPlate);

            try
            {
                // The fields are written through pos and then persisted by TgsDIu1cP3. If Point3D
                // were a struct, these edits would change only a copy.
                Point3D pos;

                if (rbPos1.IsChecked != null && (bool)rbPos1.IsChecked)
                {
                    pos = plate.Points[PosEnum.Pos1.ToString()];
                    // Values are rounded to 3 decimals, then go through a string back to float.
                    // For example, "12.34567" is stored as 12.346.
                    pos.X = Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos1.Text), 3).ToString());
                    pos.Y = Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos1.Text), 3).ToString());
                    pos.Z = Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos1.Text), 3).ToString());
                    // R is kept only for the arm named "R". Every other arm stores 0 regardless of
                    // the text box.
                    pos.R = Convert.ToSingle((idArmComboBox.Text == "R"
                                ? Math.Round(Convert.ToDouble(tbRMovePos1.Text), 3) : 0d).ToString());
                }
                else if (rbPos2.IsChecked != null && (bool)rbPos2.IsChecked)
                {
                    pos = plate.Points[PosEnum.Pos2.ToString()];
                    pos.X = Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos2.Text), 3).ToString());
                    pos.Y = Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos2.Text), 3).ToString());
                    pos.Z = Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos2.Text), 3).ToString());
                    pos.R = Convert.ToSingle((idArmComboBox.Text == "R"
                                ? Math.Round(Convert.ToDouble(tbRMovePos2.Text), 3) : 0d).ToString());
                }
                else if (rbPos3.IsChecked != null && (bool)rbPos3.IsChecked)
                {
                    pos = plate.Points[PosEnum.Pos3.ToString()];
                    pos.X = Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos3.Text), 3).ToString());
                    pos.Y = Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos3.Text), 3).ToString());
                    pos.Z = Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos3.Text), 3).ToString());
                    pos.R = Convert.ToSingle((idArmComboBox.Text == "R"
                                ? Math.Round(Convert.ToDouble(tbRMovePos3.Text), 3) : 0d).ToString());
                }
                else if (rbPos4.IsChecked != null && (bool)rbPos4.IsChecked)
                {
                    // Older plates may hold only three points, so Pos4 is added with zeros
                    // before being overwritten.
                    if (!plate.Points.ContainsKey(PosEnum.Pos4.ToString()))
                        plate.Points.Add(PosEnum.Pos4.ToString(), new Point3D(0f, 0f, 0f, 0f));

                    pos = plate.Points[PosEnum.Pos4.ToString()];
                    pos.X = Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos4.Text), 3).ToString());
                    pos.Y = Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos4.Text), 3).ToString());
                    pos.Z = Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos4.Text), 3).ToString());
                    pos.R = Convert.ToSingle((idArmComboBox.Text == "R"
                                ? Math.Round(Convert.ToDouble(tbRMovePos4.Text), 3) : 0d).ToString());
                }
                else
                {
                    // Nothing is saved when no position radio button is checked.
                    return;
                }

                // This runs only if every parse succeeded. A bad number or a missing key jumps to
                // the catch, so nothing is saved and the error message is shown.
                TgsDIu1cP3();
            }
            catch (Exception ex) { MsgView.execute_Message("Save failed: " + ex.Message); }
        }

        private void btnCalculate_Click(object e, RoutedEventArgs o)
        {
            if (idArmComboBox.SelectedIndex < 0)
            {
                MsgView.execute_Message("Select an arm.");
                return;
            }

            // When checked, every plate is inspected instead of the selected one, and no plate
            // selection is required.
            bool autoApply = chkPitchCheckAndApply.IsChecked.GetValueOrDefault();
            if (autoApply)
            {
                bool allPassed = true;
                // Plate numbers passed to MoveToCalibrationTarget are 1-based, from 1 to cols × rows. For
                // example, 3 × 4 checks plates 1 to 12.
                for (int i = 0; i < MethodAction.Instance.GetMaxCol() * MethodAction.Instance.GetMaxRow(); i++)
                {
                    allPassed &= MoveToCalibrationTarget(i + 1);
                    // The loop stops at the first failing plate, so later plates are not
                    // inspected.
                    if (!allPassed)
                        break;
                }

                if (allPassed)
                    MsgView.execute_Message("The inspection passed.");
                else
                    MsgView.execute_Message("The inspection failed.");
                return;
            }

            if (listviewPlate.SelectedIndex < 0)
            {
                MsgView.execute_Message("Select the plate where level data is to be stored.");
                return;
            }

            if (MoveToCalibrationTarget(listviewPlate.SelectedIndex + 1))
                MsgView.execute_Message("The inspection passed.");
            else
                MsgView.execute_Message("The inspection failed.");
        }
    }
}
