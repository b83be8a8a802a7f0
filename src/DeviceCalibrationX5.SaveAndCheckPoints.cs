/*
 * Two button handlers edit and verify the taught coordinates of calibration holes on a plate.
 * Saving needs a selected arm and plate, a Yes answer and a checked position button; that hole's
 * point in the selected plate is then overwritten from the text boxes and passed to SaveData.
 * Checking needs a selected arm and runs CheckPlatePosition on every grid position or on the
 * selected plate, then reports the result in a message box.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PropertyChanged;
using DriverLib.Engine;
using DriverLibrary;
using Newtonsoft.Json;
using DriverTest.UIView.Common;
namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX5.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX5 
    {
        private void butSavePoint_click(object e, RoutedEventArgs o)
        {
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("Please select an arm.");
                return;
            }

            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("Please select a plate.");
                return;
            }

            if (MessageBox.Show("tip_DoyouwanttosaveCoordinatedata", "Tips", MessageBoxButton.YesNo) != MessageBoxResult.Yes) return;

            // Single needs exactly one plate that IsSelectedPlate accepts; it throws if none or
            // several match, and this call is outside the try block.
            var PositionCoord = platePositions.Single(IsSelectedPlate);

            try
            {
                // The posRecord fields are changed in place and the record is never written back
                // to Points. So SaveData only sees the new values if Point3D is a reference
                // type.
                Point3D posRecord;

                // Only the first checked position in the order 1, 2, 3, 4 is handled.
                if (rbPos1.IsChecked == true)
                {
                    posRecord = PositionCoord.Points["1号孔"];
                    // Each value is parsed as a double, rounded to three decimals, turned into
                    // text and parsed as a float, so "12.34567" becomes 12.346 and then 12.346f;
                    // both parses use the current culture's number format.
                    posRecord.X = float.Parse(Math.Round(Convert.ToDouble(tbXMovePos1.Text), 3).ToString());
                    posRecord.Y = float.Parse(Math.Round(Convert.ToDouble(tbYMovePos1.Text), 3).ToString());
                    posRecord.Z = float.Parse(Math.Round(Convert.ToDouble(tbZMovePos1.Text), 3).ToString());
                    // Arm1 has no R, so it stores R as 0; every other arm takes the typed R value.
                    posRecord.R = float.Parse((idArmComboBox.Text != "Arm1" ? Math.Round(Convert.ToDouble(tbRMovePos1.Text), 3) : 0d).ToString());
                }
                else if (rbPos2.IsChecked == true)
                {
                    posRecord = PositionCoord.Points["2号孔"];
                    posRecord.X = float.Parse(Math.Round(Convert.ToDouble(tbXMovePos2.Text), 3).ToString());
                    posRecord.Y = float.Parse(Math.Round(Convert.ToDouble(tbYMovePos2.Text), 3).ToString());
                    posRecord.Z = float.Parse(Math.Round(Convert.ToDouble(tbZMovePos2.Text), 3).ToString());
                    posRecord.R = float.Parse((idArmComboBox.Text != "Arm1" ? Math.Round(Convert.ToDouble(tbRMovePos2.Text), 3) : 0d).ToString());
                }
                else if (rbPos3.IsChecked == true)
                {
                    posRecord = PositionCoord.Points["3号孔"];
                    posRecord.X = float.Parse(Math.Round(Convert.ToDouble(tbXMovePos3.Text), 3).ToString());
                    posRecord.Y = float.Parse(Math.Round(Convert.ToDouble(tbYMovePos3.Text), 3).ToString());
                    posRecord.Z = float.Parse(Math.Round(Convert.ToDouble(tbZMovePos3.Text), 3).ToString());
                    posRecord.R = float.Parse((idArmComboBox.Text != "Arm1" ? Math.Round(Convert.ToDouble(tbRMovePos3.Text), 3) : 0d).ToString());
                }
                else if (rbPos4.IsChecked == true)
                {
                    // Hole 4 may be absent from a plate's points, so it is added as (0,0,0,0)
                    // before it is looked up. Positions 1 to 3 are read directly and throw if
                    // missing.
                    bool add = PositionCoord.Points.ContainsKey("4号孔") == false;
                    if (add)
                    {
                        PositionCoord.Points.Add("4号孔", new Point3D(0, 0, 0, 0));
                    }

                    posRecord = PositionCoord.Points["4号孔"];
                    posRecord.X = float.Parse(Math.Round(Convert.ToDouble(tbXMovePos4.Text), 3).ToString());
                    posRecord.Y = float.Parse(Math.Round(Convert.ToDouble(tbYMovePos4.Text), 3).ToString());
                    posRecord.Z = float.Parse(Math.Round(Convert.ToDouble(tbZMovePos4.Text), 3).ToString());
                    posRecord.R = float.Parse((idArmComboBox.Text != "Arm1" ? Math.Round(Convert.ToDouble(tbRMovePos4.Text), 3) : 0d).ToString());
                }
                else
                {
                    // With no position button checked, nothing is changed or saved.
                    return;
                }

                // SaveData runs only after all four values of the chosen hole are set; a text box
                // that fails to parse throws first and skips it, though values assigned before the
                // failure stay changed in memory.
                SaveData();
            }
            catch (Exception ex)
            {
                // Parse errors and a missing key for holes 1 to 3 end here, showing only the
                // exception message.
                MessageBox.Show(ex.Message);
            }
        }

        private void butCheckPoint_click(object e, RoutedEventArgs o)
        {
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("Please select an arm.");
                return;
            }

            // With this box ticked no plate selection is needed, because the whole grid is checked
            // instead.
            if (chkPitchCheckAndApply.IsChecked == true)
            {
                bool isPass = true;
                // Positions are numbered from 1, so 8 rows by 12 columns gives 1 to 96, and the
                // loop stops at the first failure.
                for (int index = 0; index < MethodAction.Instance.RowCount * MethodAction.Instance.ColumnCount; index++)
                {
                    isPass &= CheckPlatePosition(index + 1);
                    if (!isPass)
                        break;
                }

                if (isPass)
                    MessageBox.Show("Check passed.");
                else
                    MessageBox.Show("Check failed.");
                return;
            }

            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("Please select a plate.");
                return;
            }

            // SelectedIndex counts from 0, so adding one matches the numbering from 1 used by the
            // grid loop.
            if (CheckPlatePosition(listviewPlate.SelectedIndex + 1))
                MessageBox.Show("Check passed.");
            else
                MessageBox.Show("Check failed.");
        }
    }
    
}
