/*
 * Teaches hit points for a tip grid and runs a gripper touch move from two button handlers.
 * Teaching reads the X, Y, Z and R typed for one of four positions and writes them into the
 * selected plate's point. It then derives the same position for each cell of the grid from the row
 * and column spacing, reversal flags and per-cell Z offsets held on MethodAction.Instance, and
 * saves the result. The touch move reads a destination and a grab force and drives the gripper
 * group's Z6 axis, reporting success or failure. Both handlers stop with a message on missing or
 * invalid input.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using PropertyChanged;
using DataRWDalDrive;
using DriverLibrary;
using DriverManager;
using System.Windows.Threading;
using DriverLib.Engine;
using DriverTest.UIView.Common;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationmRNA : UserControl
    {
        private void btnTeachHitPoint_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Start teaching the hit points. ");

            // SelectedIndex is -1 when no arm is chosen, which the next check refuses.
            var idArm = idArmComboBox.SelectedIndex;

            if (idArm < 0)
            {
                MessageBox.Show("Please select a teaching arm. ");
                return;
            }
            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("Please select an assembly plate. ");
                return;
            }

            var resMsg = MessageBox.Show("confirm to modify these points ", "Confirm", MessageBoxButton.YesNo);
            if (resMsg != MessageBoxResult.Yes) return;

            // Only the entry of the selected window (plate) and area is used; Single throws when
            // none or several match.
            var curWinPoints = coordList.Single(IsSelectedWindowCoord);

            try
            {
                Point3D point;

                // The checked radio button picks which named position is taught; with none checked
                // the handler returns without saving.
                if (rbPos1.IsChecked == true)
                {
                    point = curWinPoints.Points["Pos1"];
                    // The value is rounded to 3 decimals, turned into text and parsed back to
                    // float; input that does not parse as a number throws, and the catch shows the
                    // error.
                    point.X = Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos1.Text), 3).ToString());
                    point.Y = Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos1.Text), 3).ToString());
                    point.Z = Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos1.Text), 3).ToString());
                    // R is taken from the text box only for an arm after the first (the rotary
                    // one); the first arm stores 0.
                    point.R = Convert.ToSingle((idArmComboBox.SelectedIndex > 0 ? Math.Round(Convert.ToDouble(tbRMovePos1.Text), 3) : 0d).ToString());
                }
                else if (rbPos2.IsChecked == true)
                {
                    point = curWinPoints.Points["Pos2"];
                    point.X = Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos2.Text), 3).ToString());
                    point.Y = Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos2.Text), 3).ToString());
                    point.Z = Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos2.Text), 3).ToString());
                    point.R = Convert.ToSingle((idArmComboBox.SelectedIndex > 0 ? Math.Round(Convert.ToDouble(tbRMovePos2.Text), 3) : 0d).ToString());
                }
                else if (rbPos3.IsChecked == true)
                {
                    point = curWinPoints.Points["Pos3"];
                    point.X = Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos3.Text), 3).ToString());
                    point.Y = Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos3.Text), 3).ToString());
                    point.Z = Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos3.Text), 3).ToString());
                    point.R = Convert.ToSingle((idArmComboBox.SelectedIndex > 0 ? Math.Round(Convert.ToDouble(tbRMovePos3.Text), 3) : 0d).ToString());
                }
                else if (rbPos4.IsChecked == true)
                {
                    // A stored entry may lack Pos4, so it is added at the origin before its fields
                    // are overwritten.
                    if (!curWinPoints.Points.ContainsKey("Pos4"))
                    {
                        curWinPoints.Points.Add("Pos4", new Point3D(0f, 0f, 0f, 0f));
                    }

                    point = curWinPoints.Points["Pos4"];
                    point.X = Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos4.Text), 3).ToString());
                    point.Y = Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos4.Text), 3).ToString());
                    point.Z = Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos4.Text), 3).ToString());
                    point.R = Convert.ToSingle((idArmComboBox.SelectedIndex > 0 ? Math.Round(Convert.ToDouble(tbRMovePos4.Text), 3) : 0d).ToString());
                }
                else
                {
                    return;
                }

                // The selected plate index is split into a 1-based row and column using the row
                // width; with 6 cells per row, index 7 gives row 2 (7/6+1) and column 2 (7%6+1).
                // posNumSideY counts rows and feeds X, while posNumSideX counts columns and feeds
                // Y.
                var posNumSideY = listviewPlate.SelectedIndex / MethodAction.Instance.GridAmountTipsPerRow + 1;
                var posNumSideX = listviewPlate.SelectedIndex % MethodAction.Instance.GridAmountTipsPerRow + 1;

                // The taught point is shifted back to the grid's first cell. Rows step along X by
                // TipsNumRowSpacing and columns along Y by TipsNumColumnSpacing, each negated when
                // its reversed flag is set. For row 2 with spacing 9 and no reversal, moveX =
                // point.X - 9.
                float moveX = point.X - (MethodAction.Instance.TipsRowReversed ? -1f : 1f) * (posNumSideY - 1) * MethodAction.Instance.TipsNumRowSpacing;
                float moveY = point.Y - (MethodAction.Instance.TipsColumnReversed ? -1f : 1f) * (posNumSideX - 1) * MethodAction.Instance.TipsNumColumnSpacing;
                // Z offsets are indexed by the 1-based cell number, so the selected cell's offset
                // (SelectedIndex + 1) is added here and each cell's own offset is subtracted
                // below. For the selected cell the two cancel, and its taught Z comes back
                // unchanged.
                float moveZ = point.Z + MethodAction.Instance.TipsZOffsets[listviewPlate.SelectedIndex + 1];
                float moveR = point.R;

                // Walks the grid row by row; index is the 1-based cell number that forms the names
                // of the stored entries.
                for (int i = 0; i < MethodAction.Instance.GridAmountTipsPerColumn; i++)
                {
                    for (int j = 0; j < MethodAction.Instance.GridAmountTipsPerRow; j++)
                    {
                        int index = i * MethodAction.Instance.GridAmountTipsPerRow + j + 1;

                        // These cell numbers are left out of the update, so their stored points
                        // keep their earlier values.
                        if (index == 9 || index == 21)
                        {
                            continue;
                        }
                        if (index == 15 || index == 27)
                        {
                            continue;
                        }
                        if (index == 25)
                        {
                            continue;
                        }
                        if (index == 19)
                        {
                            continue;
                        }
                        if (index == 22)
                        {
                            continue;
                        }

                        var name = string.Format("tipADEmRNAColumn12_{0}", index);
                        // Every cell that is not skipped must have exactly one entry with this
                        // name, or Single throws and the catch reports it.
                        var cellPoints = coordList.Single(m => m.Name == name);

                        Point3D cell;
                        if (rbPos1.IsChecked == true)
                        {
                            cell = cellPoints.Points["Pos1"];
                        }
                        else if (rbPos2.IsChecked == true)
                        {
                            cell = cellPoints.Points["Pos2"];
                        }
                        else if (rbPos3.IsChecked == true)
                        {
                            cell = cellPoints.Points["Pos3"];
                        }
                        else if (rbPos4.IsChecked == true)
                        {
                            // Only the selected window gets a "Pos4" entry created if absent; a
                            // cell without one throws here.
                            cell = cellPoints.Points["Pos4"];
                        }
                        else
                        {
                            continue;
                        }

                        // Adding i row and j column spacings back to the first-cell origin
                        // rebuilds each cell. In the example above, the selected cell (i = 1, j =
                        // 1) gets the taught X and Y again.
                        cell.X = moveX + (MethodAction.Instance.TipsRowReversed ? -1f : 1f) * i * MethodAction.Instance.TipsNumRowSpacing;
                        cell.Y = moveY + (MethodAction.Instance.TipsColumnReversed ? -1f : 1f) * j * MethodAction.Instance.TipsNumColumnSpacing;
                        cell.Z = moveZ - MethodAction.Instance.TipsZOffsets[i * MethodAction.Instance.GridAmountTipsPerRow + j + 1];
                        // The taught R is copied unchanged to every updated cell.
                        cell.R = moveR;

                        // Cells 4, 5 and 6 are lowered a further 37.4 on Z after the offset step.
                        if (index == 4 || index == 5 || index == 6)
                        {
                            cell.Z = cell.Z - 37.4f;
                        }
                    }
                }

                // This is reached only when every cell was updated without an exception; a failure
                // on any cell skips saving.
                SaveTaughtPoints();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Teaching the hit points failed: " + ex.Message);
            }
        }

        private void btnTouchMove_Click(object sender, RoutedEventArgs e)
        {
            // Empty text gets its own message before any parsing is tried.
            if (tbGrabDestPos.Text.Length <= 0)
            {
                MessageBox.Show("Please enter the destination position. ");
                return;
            }

            // Both fields are parsed with the current culture; non-numeric text is refused with a
            // message.
            float pos;
            if (!float.TryParse(tbGrabDestPos.Text, out pos))
            {
                MessageBox.Show("Please enter a valid destination position. ");
                return;
            }
            // The current position of this axis decides below which force is used.
            var hXAxis = (HXAxis)gripperGroup.GetAxis(AxisType.Z6.ToString());

            bool suc = false;
            int force;
            if (!int.TryParse(tbGrabForce.Text, out force))
            {
                MessageBox.Show("Please enter a valid grab force. ");
                return;
            }
            // The force is clamped to 20..100, so 150 becomes 100 and 5 becomes 20.
            if (force > 100)
            {
                force = 100;
            }
            else if (force < 20)
            {
                force = 20;
            }

            // Only a move to a position lower than the axis's current one uses the entered force;
            // a move to the same or a higher position passes 100. The other MoveTouch arguments
            // are fixed.
            if (pos < hXAxis.Position)
            {
                suc = gripperGroup.MoveTouch("ZAxis", pos, 100, force, 5);
            }
            else
            {
                suc = gripperGroup.MoveTouch("ZAxis", pos, 100, 100f, 5);
            }

            // SUC or FAIL reflects the boolean returned by MoveTouch.
            MessageBox.Show("End of hit position adjustment. " + (suc ? "SUC" : "FAIL"));
        }
    }
}
