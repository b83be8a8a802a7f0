/*
 * Handles two button actions of a calibration view for mRNA plate positions. One takes the arm,
 * plate and area chosen in the view and finds the matching entry in coordList. It overwrites one
 * of that entry's named points (Pos1 to Pos4, picked by radio button) with coordinates and offsets
 * typed into text boxes, then persists them through SavePositionCoords. The other runs
 * CheckPosition on the selected plate position or, when the pitch checkbox is ticked, on every
 * position of MethodAction.Instance's row-by-column grid, and shows the result in a message box.
 * Both handlers stop with a message before doing any work when a required selection is missing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using DriverLib.Engine;
using DriverLibrary;
using DriverTest.UIView.Common;
using PropertyChanged;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationmRNA.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationmRNA : UserControl
    {
        /// <summary>
        /// Writes the typed values into one point of the selected coordinate entry and saves them.
        /// The guards run before the confirmation dialog, so the user is asked to confirm only once
        /// arm, plate and area are all chosen.
        /// </summary>
        private void btnMoveMRNA_Click(object sender, RoutedEventArgs e)
        {
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("请选择机械臂");
                return;
            }
            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("请选择耗材");
                return;
            }
            if (cmbArea.SelectedIndex < 0)
            {
                MessageBox.Show("请选择区域");
                return;
            }

            // Answering No returns before any point is looked up or changed.
            if (MessageBox.Show("Ok to save new coordinates", "Yes", MessageBoxButton.YesNo) !=
                MessageBoxResult.Yes)
            {
                return;
            }

            // The entry of the selected plate and area, as the calculation takes it; Single throws
            // if none or several match. The call sits outside the try block, so that exception is
            // not swallowed.
            var item = coordList.Single(IsSelectedCoord);
            try
            {
                Point3D p;
                // Only the first checked radio button counts, tested in order from Pos1 to Pos4.
                if (rbPos1.IsChecked == true)
                {
                    p = item.Points["Pos1"];
                    p.x = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbXMovePos1.Text)), 3).ToString());
                    p.y = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbYMovePos1.Text)), 3).ToString());
                    p.z = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbZMovePos1.Text)), 3).ToString());
                    // Rotation is taken from the text box only for an arm after the first (the
                    // one with a rotation axis). The first arm always stores 0 for r, but its
                    // offsetr is still read from input.
                    p.r = float.Parse((idArmComboBox.SelectedIndex > 0 ? Calculate.ConvertAndRoundUp((Convert.ToDouble(tbRMovePos1.Text)), 3) : 0d).ToString());

                    // Unlike r, the four offsets are read from their text boxes for every arm,
                    // including the first.
                    p.offsetx = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbOffsetXMovePos1.Text)), 3).ToString());
                    p.offsety = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbOffsetYMovePos1.Text)), 3).ToString());
                    p.offsetz = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbOffsetZMovePos1.Text)), 3).ToString());
                    p.offsetr = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbOffsetRMovePos1.Text)), 3).ToString());
                }
                else if (rbPos2.IsChecked == true)
                {
                    p = item.Points["Pos2"];
                    p.x = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbXMovePos2.Text)), 3).ToString());
                    p.y = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbYMovePos2.Text)), 3).ToString());
                    p.z = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbZMovePos2.Text)), 3).ToString());
                    p.r = float.Parse((idArmComboBox.SelectedIndex > 0 ? Calculate.ConvertAndRoundUp((Convert.ToDouble(tbRMovePos2.Text)), 3) : 0d).ToString());

                    p.offsetx = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbOffsetXMovePos2.Text)), 3).ToString());
                    p.offsety = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbOffsetYMovePos2.Text)), 3).ToString());
                    p.offsetz = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbOffsetZMovePos2.Text)), 3).ToString());
                    p.offsetr = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbOffsetRMovePos2.Text)), 3).ToString());
                }
                else if (rbPos3.IsChecked == true)
                {
                    p = item.Points["Pos3"];
                    p.x = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbXMovePos3.Text)), 3).ToString());
                    p.y = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbYMovePos3.Text)), 3).ToString());
                    p.z = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbZMovePos3.Text)), 3).ToString());
                    p.r = float.Parse((idArmComboBox.SelectedIndex > 0 ? Calculate.ConvertAndRoundUp((Convert.ToDouble(tbRMovePos3.Text)), 3) : 0d).ToString());

                    p.offsetx = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbOffsetXMovePos3.Text)), 3).ToString());
                    p.offsety = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbOffsetYMovePos3.Text)), 3).ToString());
                    p.offsetz = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbOffsetZMovePos3.Text)), 3).ToString());
                    p.offsetr = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbOffsetRMovePos3.Text)), 3).ToString());
                }
                else if (rbPos4.IsChecked == true)
                {
                    // Pos1 to Pos3 are indexed without this check, but Pos4 may be absent from an
                    // entry. It is created as a zero point here so the lookup below finds it.
                    if (!item.Points.ContainsKey("Pos4"))
                    {
                        item.Points.Add("Pos4", new Point3D(0f, 0f, 0f, 0f));
                    }

                    p = item.Points["Pos4"];
                    p.x = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbXMovePos4.Text)), 3).ToString());
                    p.y = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbYMovePos4.Text)), 3).ToString());
                    p.z = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbZMovePos4.Text)), 3).ToString());
                    p.r = float.Parse((idArmComboBox.SelectedIndex > 0 ? Calculate.ConvertAndRoundUp((Convert.ToDouble(tbRMovePos4.Text)), 3) : 0d).ToString());

                    p.offsetx = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbOffsetXMovePos4.Text)), 3).ToString());
                    p.offsety = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbOffsetYMovePos4.Text)), 3).ToString());
                    p.offsetz = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbOffsetZMovePos4.Text)), 3).ToString());
                    p.offsetr = float.Parse(Calculate.ConvertAndRoundUp((Convert.ToDouble(tbOffsetRMovePos4.Text)), 3).ToString());
                }
                else
                {
                    // No position button is checked, so the handler returns silently after the
                    // user confirmed, and nothing is saved.
                    return;
                }

                // Reached only when every field of the chosen point parsed.
                SavePositionCoords();
            }
            catch (Exception ex)
            {
                // Any parse or save error ends here with its message shown, and the handler does
                // not rethrow it.
                MessageBox.Show("保存失败: " + ex.Message);
            }
        }
        /// <summary>
        /// Despite its name, this handler saves nothing. It only runs CheckPosition and shows the
        /// outcome.
        /// </summary>
        private void btnSaveMRNA_Click(object sender, RoutedEventArgs e)
        {
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("请选择机械臂");
                return;
            }

            // In grid mode no plate selection is needed. The result is shown and the handler
            // returns before the single-plate check below.
            if (chkPitchCheckAndApply.IsChecked == true)
            {
                bool flag = true;
                // Positions are 1-based: for an 8 by 12 grid, i runs from 0 to 95 and
                // CheckPosition gets 1 to 96. With a zero row or column count the loop never runs,
                // flag stays true, and success is shown.
                for (int i = 0; i < MethodAction.Instance.RowCount * MethodAction.Instance.ColumnCount; i++)
                {
                    // The break stops at the first failing position, so no later positions are
                    // checked.
                    flag &= CheckPosition(i + 1);
                    if (!flag)
                    {
                        break;
                    }
                }

                MessageBox.Show(flag ? "校验成功" : "校验失败");
                return;
            }

            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("请选择耗材");
                return;
            }

            // The list index is 0-based while CheckPosition takes 1-based positions, so the first
            // plate (index 0) is checked as position 1.
            if (CheckPosition(listviewPlate.SelectedIndex + 1))
            {
                MessageBox.Show("校验成功");
            }
            else
            {
                MessageBox.Show("校验失败");
            }
        }
    }
}
