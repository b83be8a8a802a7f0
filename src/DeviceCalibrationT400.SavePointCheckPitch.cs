/*
 * Handles two button clicks on the calibration control. The save handler copies the coordinates
 * typed into the text boxes into one named point of the selected plate's coordinate set, chosen by
 * whichever position radio button is checked, and then writes the calibration file. The
 * pitch-check handler moves through plate coordinates with MovePlateCoord: either every
 * row-by-column position or just the plate selected in the list. Both handlers first require an
 * entry in idArmComboBox, and each reports its outcome in a message box.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DriverLibrary;
using DriverLib.Engine;
using DriverTest.UIView.Common;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationT400 : UserControl
    {
        /// <summary>
        /// Runs three checks in order (an arm is selected, a plate is selected, the user confirms)
        /// and returns quietly if any fails, before reading the plate coordinates.
        /// </summary>
        private void SaveCalibrationPoint_Click(object e, RoutedEventArgs o)
        {
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("请选择机械手！");
                return;
            }

            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("未选中板子");
                return;
            }

            var result = MessageBox.Show("确定要设置当前位置吗？", "提醒", MessageBoxButton.YesNo);
            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            // The selected list index is passed unchanged. Of the four keys, only P3TIPMax is
            // created when it is missing; the other three are read directly.
            var plates = PlateCoord(listviewPlate.SelectedIndex);

            try
            {
                if (Equals(rbPos1.IsChecked, true))
                {
                    var p = plates.Points["P0TCBPush"];

                    // Each value is rounded to 3 decimals and parsed through the current culture's
                    // string form, so "12.34567" is stored as 12.346; non-numeric text throws and
                    // is reported by the catch, leaving earlier fields of this point already
                    // changed.
                    p.X = float.Parse(Math.Round(double.Parse(tbXMovePos1.Text), 3).ToString());
                    p.Y = float.Parse(Math.Round(double.Parse(tbYMovePos1.Text), 3).ToString());
                    p.Z = float.Parse(Math.Round(double.Parse(tbZMovePos1.Text), 3).ToString());
                    // R is taken from its text box only when the selected arm value equals
                    // "Neridium". For example, "90.12345" is stored as 90.123 for that arm, while
                    // any other arm stores 0 whatever the text box holds.
                    p.R = float.Parse((Equals(idArmComboBox.SelectedValue, "Neridium") ? Math.Round(double.Parse(tbRMovePos1.Text), 3) : 0).ToString());
                }
                else if (Equals(rbPos2.IsChecked, true))
                {
                    // Uses the same steps as position 1, with the Pos2 text boxes and key
                    // P1TCBPull.
                    var p = plates.Points["P1TCBPull"];

                    p.X = float.Parse(Math.Round(double.Parse(tbXMovePos2.Text), 3).ToString());
                    p.Y = float.Parse(Math.Round(double.Parse(tbYMovePos2.Text), 3).ToString());
                    p.Z = float.Parse(Math.Round(double.Parse(tbZMovePos2.Text), 3).ToString());
                    p.R = float.Parse((Equals(idArmComboBox.SelectedValue, "Neridium") ? Math.Round(double.Parse(tbRMovePos2.Text), 3) : 0).ToString());
                }
                else if (Equals(rbPos3.IsChecked, true))
                {
                    // Uses the same steps with the Pos3 text boxes and key P2SC2BpPlus.
                    var p = plates.Points["P2SC2BpPlus"];

                    p.X = float.Parse(Math.Round(double.Parse(tbXMovePos3.Text), 3).ToString());
                    p.Y = float.Parse(Math.Round(double.Parse(tbYMovePos3.Text), 3).ToString());
                    p.Z = float.Parse(Math.Round(double.Parse(tbZMovePos3.Text), 3).ToString());
                    p.R = float.Parse((Equals(idArmComboBox.SelectedValue, "Neridium") ? Math.Round(double.Parse(tbRMovePos3.Text), 3) : 0).ToString());
                }
                else if (Equals(rbPos4.IsChecked, true))
                {
                    // P3TIPMax may be absent on a plate, so it is created at the origin before its
                    // fields are written.
                    if (!plates.Points.ContainsKey("P3TIPMax"))
                    {
                        plates.Points.Add("P3TIPMax", new Point3D(0, 0, 0, 0));
                    }
                    var p = plates.Points["P3TIPMax"];

                    p.X = float.Parse(Math.Round(double.Parse(tbXMovePos4.Text), 3).ToString());
                    p.Y = float.Parse(Math.Round(double.Parse(tbYMovePos4.Text), 3).ToString());
                    p.Z = float.Parse(Math.Round(double.Parse(tbZMovePos4.Text), 3).ToString());
                    p.R = float.Parse((Equals(idArmComboBox.SelectedValue, "Neridium") ? Math.Round(double.Parse(tbRMovePos4.Text), 3) : 0).ToString());
                }
                else
                {
                    // With no position radio button checked, nothing is stored and the file is not
                    // written.
                    return;
                }

                // The file is written only after a point was written without an exception.
                WriteCalibrationFile();
            }
            catch (Exception ex)
            {
                // A failure inside WriteCalibrationFile also lands here, after the point's fields
                // have already been changed in memory.
                MessageBox.Show(ex.Message);
                return;
            }
        }

        private void CheckPitch_Click(object e, RoutedEventArgs o)
        {
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("请选择机械手！");
                return;
            }

            bool flag;

            // IsChecked is nullable, so null counts as unchecked and takes the single-plate path
            // below.
            bool? IfTrues = chkPitchCheckAndApply.IsChecked;

            if (IfTrues.HasValue && IfTrues.Value)
            {
                flag = true;

                int num = 0;

                // The row and column counts are read again on every pass. With 8 rows and 12
                // columns, positions 1 through 96 are visited. If the product is 0, the loop never
                // runs and flag stays true.
                while (num < MethodAction.Instance.GetRowCount() * MethodAction.Instance.GetColumnCount())
                {
                    // flag stays true only while every move succeeds. The first failed move ends
                    // the loop, and the remaining positions are not visited.
                    flag &= MovePlateCoord(num + 1);

                    if (!flag)
                    {
                        break;
                    }

                    num++;
                }
            }
            else
            {
                if (listviewPlate.SelectedIndex < 0)
                {
                    MessageBox.Show("未选中板子");
                    return;
                }

                // Converts the zero-based list index to the one-based position that MovePlateCoord
                // receives in the loop above.
                flag = MovePlateCoord(listviewPlate.SelectedIndex + 1);
            }

            MessageBox.Show(flag ? "完成！" : "失败！");
        }
    }
}
