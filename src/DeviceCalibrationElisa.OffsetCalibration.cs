/*
 * Offset calibration and related buttons for a WPF calibration control. The calibration handler
 * checks for an arm, a selected plate and a user confirmation. It then reads the typed X, Y, Z and
 * R for the point type chosen by radio button. From these it works back to the grid origin and
 * recomputes that point type for every plate and row from the gaps, direction and per-point
 * heights, then calls SaveData. The other handlers move the gripper's worm gear and stop teaching.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DriverTest.UIView.Common;
using DriverLib.Engine;
using DriverLibrary;

namespace DriverTest.UIView
{
    /// <summary>
    /// Interaction logic for DeviceCalibrationElisa.xaml
    /// </summary>
    public partial class DeviceCalibrationElisa : UserControl
    {
        #region UI相关实现

        #region 偏移量矫准

        /// <summary>
        /// 设备平台矫准
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMethodCalibrationPacification_Click(object sender, RoutedEventArgs e)
        {
            if (this.idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show(Constants.arm_choose);
                return;
            }

            if (this.listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("Please choose a plate!");
                return;
            }

            // Declining the prompt leaves every point untouched.
            if (MessageBox.Show("Apply this calibration to all points of the plate?", Constants.tip_message, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }

            // Single needs exactly one coordinate to match IsSelectedPlate; this runs before the
            // try, so its failure is not reported by the catch below.
            PositionCoord positionCoord = this.hBQvkww0Rf.Single(IsSelectedPlate);
            try
            {
                Point3D pos;
                if (this.rbPos1.IsChecked == true)
                {
                    pos = positionCoord.Points["pkStart"];
                    pos.X = ReadRounded(tbXMovePos1);
                    pos.Y = ReadRounded(tbYMovePos1);
                    pos.Z = ReadRounded(tbZMovePos1);
                    pos.R = ReadRotation(tbRMovePos1);
                }
                else if (this.rbPos2.IsChecked == true)
                {
                    pos = positionCoord.Points["pkEnd"];
                    pos.X = ReadRounded(tbXMovePos2);
                    pos.Y = ReadRounded(tbYMovePos2);
                    pos.Z = ReadRounded(tbZMovePos2);
                    pos.R = ReadRotation(tbRMovePos2);
                }
                else if (this.rbPos3.IsChecked == true)
                {
                    pos = positionCoord.Points["pkElisaStartPoint"];
                    pos.X = ReadRounded(tbXMovePos3);
                    pos.Y = ReadRounded(tbYMovePos3);
                    pos.Z = ReadRounded(tbZMovePos3);
                    pos.R = ReadRotation(tbRMovePos3);
                }
                else if (this.rbPos4.IsChecked == true)
                {
                    // Unlike the other three keys, the drop point may be absent and is created
                    // with zeros before use; a missing start, end or ELISA key throws
                    // KeyNotFoundException, which the catch reports.
                    if (!positionCoord.Points.ContainsKey("pkDrop"))
                    {
                        positionCoord.Points.Add("pkDrop", new Point3D(0f, 0f, 0f, 0f));
                    }
                    pos = positionCoord.Points["pkDrop"];
                    pos.X = ReadRounded(tbXMovePos4);
                    pos.Y = ReadRounded(tbYMovePos4);
                    pos.Z = ReadRounded(tbZMovePos4);
                    pos.R = ReadRotation(tbRMovePos4);
                }
                else
                {
                    // With no radio button checked, nothing is recomputed or saved.
                    return;
                }

                int pointCountPerPlate = MethodAction.Instance.PointCountPerPlate;
                // The flat list index splits into a 1-based plate and row, e.g. with 8 points per
                // plate, index 10 gives plate 2, row 3.
                int plateNum = this.listviewPlate.SelectedIndex / pointCountPerPlate + 1;
                int rowNum = this.listviewPlate.SelectedIndex % pointCountPerPlate + 1;
                float direction = MethodAction.Instance.IsReverse ? -1f : 1f;
                // The origin is found by stepping back over the preceding plates: for plate 2,
                // ColumnGap 9 and no reverse, startX = pos.X - 9; with IsReverse the step is added
                // instead.
                float startX = pos.X - direction * (plateNum - 1) * MethodAction.Instance.ColumnGap;
                float startY = pos.Y - (rowNum - 1) * MethodAction.Instance.RowGap;
                // The heights array is indexed by the 1-based point number, so the selected list
                // index is shifted by one.
                float[] heights = (float[])MethodAction.Instance.PointHeights;
                float startZ = pos.Z + heights[this.listviewPlate.SelectedIndex + 1];
                float startR = pos.R;

                // Points are looked up by name, the decimal string of plate * PointCountPerPlate +
                // row + 1, so names run from "1" to PlateCount * PointCountPerPlate.
                for (int plate = 0; plate < MethodAction.Instance.PlateCount; plate++)
                {
                    for (int row = 0; row < MethodAction.Instance.PointCountPerPlate; row++)
                    {
                        int pointIndex = plate * MethodAction.Instance.PointCountPerPlate + row + 1;
                        string pointName = string.Format("{0}", pointIndex);
                        PositionCoord coord = this.hBQvkww0Rf.Single(c => c.Name == pointName);

                        Point3D point;
                        if (this.rbPos1.IsChecked == true)
                        {
                            point = coord.Points["pkStart"];
                        }
                        else if (this.rbPos2.IsChecked == true)
                        {
                            point = coord.Points["pkEnd"];
                        }
                        else if (this.rbPos3.IsChecked == true)
                        {
                            point = coord.Points["pkElisaStartPoint"];
                        }
                        else if (this.rbPos4.IsChecked == true)
                        {
                            // As on the taught coordinate, a missing drop point is created first.
                            if (!coord.Points.ContainsKey("pkDrop"))
                            {
                                coord.Points.Add("pkDrop", new Point3D(0f, 0f, 0f, 0f));
                            }
                            point = coord.Points["pkDrop"];
                        }
                        else
                        {
                            continue;
                        }

                        // Plate 1 with ColumnGap 9 lands at startX + 9, or startX - 9 when
                        // IsReverse is set; rows step by RowGap in Y only.
                        point.X = startX + (MethodAction.Instance.IsReverse ? -1f : 1f) * plate * MethodAction.Instance.ColumnGap;
                        point.Y = startY + row * MethodAction.Instance.RowGap;
                        point.Z = startZ - heights[pointIndex];
                        // All points share the typed rotation.
                        point.R = startR;
                    }
                }
                // SaveData is reached only when every point was found and updated; any exception
                // earlier skips saving.
                SaveData();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Calibration not applied: " + ex.Message);
            }
        }

        private static float ReadRounded(TextBox textBox)
        {
            // Rounds to 3 decimals; text that does not parse throws FormatException, which the
            // outer catch reports, so nothing is applied.
            return Convert.ToSingle(Math.Round(Convert.ToDouble(textBox.Text), 3).ToString());
        }

        /// <summary>
        /// R is read only for the arm whose combo text is "ArmLeft"; for any other arm it is 0 and
        /// the text box is not parsed, so bad text there cannot throw.
        /// </summary>
        private float ReadRotation(TextBox textBox)
        {
            return Convert.ToSingle((this.idArmComboBox.Text == "ArmLeft" ? Math.Round(Convert.ToDouble(textBox.Text), 3) : 0d).ToString());
        }

        /// <summary>
        /// 机械爪运行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGripGrabRunClick(object sender, RoutedEventArgs e)
        {
            // An empty or non-numeric entry is rejected here.
            if (tbGrabDestPos.Text.Length <= 0)
            {
                MessageBox.Show("Please enter a target position!");
                return;
            }

            float grabDestPos;
            if (!float.TryParse(tbGrabDestPos.Text, out grabDestPos))
            {
                MessageBox.Show("Please enter a target position!");
                return;
            }
            // The axis is fetched by the Wormgear enum name, the same string passed to
            // MoveAbsolute, so its current position can be compared with the target.
            HXAxis axis = (HXAxis)this.grippersComp.GetAxis(AxisType.Wormgear.ToString());
            bool moved;
            // The fourth MoveAbsolute argument is 30 when the target lies below the current
            // position and 100 otherwise; the other arguments are the same in both calls.
            if (grabDestPos < axis.CurrentPosition)
            {
                moved = this.grippersComp.MoveAbsolute("Wormgear", grabDestPos, 100, 30f, 10);
            }
            else
            {
                moved = this.grippersComp.MoveAbsolute("Wormgear", grabDestPos, 100, 100f, 10);
            }
            // The result only reports what MoveAbsolute returned; no retry is made.
            MessageBox.Show(string.Concat("Gripper move ", moved ? "succeeded" : "failed"));
        }
        #endregion 偏移量矫准

        #region 底板矫正
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void listviewPlate_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion 底板矫正

        #region 示教停止
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnTeachStop_Click(object sender, RoutedEventArgs e)
        {
            // The head calibration handler is called directly with null sender and args, then
            // updateEnd is set before MethodAction is stopped.
            CalibrationHeadBasic(null, null);
            updateEnd = true;
            MethodAction.Instance.Stop();
        }
        #endregion 示教停止

        #endregion
    }
}
