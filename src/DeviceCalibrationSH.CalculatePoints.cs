/*
 * Runs the calibration control's R2 reset calibration, a Z-axis jog and a level test. The
 * calibration reads one teach position for the selected plate from its text boxes and backs it out
 * to the grid origin. From that origin it uses MethodAction.Instance's pitches, column count and
 * per-plate stack heights to rewrite the same position on every plate in the row-major grid, then
 * saves. The plate list's selected index doubles as the plate ID and as the grid index.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverTest.UIView.Common;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationSH : UserControl
    {
        private void GoStartR2Calibration(object e, RoutedEventArgs o)
        {
            PositionCoord coord;
            Point3D pos;
            string key;
            TextBox tbX, tbY, tbZ, tbR;

            // All three checks must pass (an arm, a plate and a Yes to the safety prompt) before
            // any coordinate is read or changed.
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("请选择需要校准的机械臂！");
                return;
            }
            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("请选择需要校准的层高！");
                return;
            }
            if (MessageBox.Show("是否开始R2取放复位校准，将移动取放套机最低高度，移除执行器确保安全！", "执行器Node安全提示", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }

            // Matches the selected plate's ID, its list row, as Teach and Edit do; Single throws
            // unless exactly one coordinate matches.
            coord = positionCoords.Single(c => c.ID == listviewPlate.SelectedIndex);

            try
            {
                // The first checked radio button picks both the point key and its four text boxes;
                // with none checked the method returns without changing anything.
                if (rbPos1.IsChecked ?? false)
                {
                    key = "Pos1";
                    tbX = tbXMovePos1; tbY = tbYMovePos1; tbZ = tbZMovePos1; tbR = tbRMovePos1;
                }
                else if (rbPos2.IsChecked ?? false)
                {
                    key = "Pos2";
                    tbX = tbXMovePos2; tbY = tbYMovePos2; tbZ = tbZMovePos2; tbR = tbRMovePos2;
                }
                else if (rbPos3.IsChecked ?? false)
                {
                    key = "Pos3";
                    tbX = tbXMovePos3; tbY = tbYMovePos3; tbZ = tbZMovePos3; tbR = tbRMovePos3;
                }
                else if (rbPos4.IsChecked ?? false)
                {
                    key = "Pos4";
                    // Only Pos4 is created on demand, and only on the selected plate.
                    if (!coord.Points.ContainsKey(key))
                        coord.Points.Add(key, new Point3D(0f, 0f, 0f, 0f));
                    tbX = tbXMovePos4; tbY = tbYMovePos4; tbZ = tbZMovePos4; tbR = tbRMovePos4;
                }
                else
                {
                    return;
                }

                pos = coord.Points[key];
                pos.X = ReadRounded(tbX);
                pos.Y = ReadRounded(tbY);
                pos.Z = ReadRounded(tbZ);
                // Rotation is kept only when the arm box reads "R1"; any other arm stores 0.
                pos.R = idArmComboBox.Text == "R1" ? ReadRounded(tbR) : 0f;

                // Row and column are 1-based and row-major; with ColumnCount 4 and SelectedIndex
                // 6, row is 2 and column is 3.
                int row = listviewPlate.SelectedIndex / MethodAction.Instance.ColumnCount + 1;
                int col = listviewPlate.SelectedIndex % MethodAction.Instance.ColumnCount + 1;
                // These undo the selected plate's offsets to reach the first plate's values. With
                // PitchX 10, row 2 and no ReverseX, a typed X of 120 gives x = 110. Z adds the
                // selected plate's stack height, found at index SelectedIndex + 1.
                float x = pos.X - (MethodAction.Instance.ReverseX ? -1f : 1f) * (row - 1) * MethodAction.Instance.PitchX;
                float y = pos.Y - (col - 1) * MethodAction.Instance.PitchY;
                float z = pos.Z + MethodAction.Instance.StackHeightOfEveryLayer[listviewPlate.SelectedIndex + 1];
                float r = pos.R;

                for (int i = 0; i < MethodAction.Instance.RowCount; i++)
                {
                    for (int j = 0; j < MethodAction.Instance.ColumnCount; j++)
                    {
                        // Plate IDs are the list rows, in the same row-major order as the list
                        // view; Single throws if an ID is absent or duplicated.
                        int plateId = i * MethodAction.Instance.ColumnCount + j;
                        PositionCoord plate = positionCoords.Single(c => c.ID == plateId);
                        // The indexer throws when a plate lacks this key; the seeded plates hold
                        // every key, and only Pos4 is also added on demand, on the selected
                        // plate.
                        Point3D cell = plate.Points[key];

                        // Each cell re-adds its own offsets, so the selected plate gets back
                        // exactly the X, Y and Z that were typed.
                        cell.X = x + (MethodAction.Instance.ReverseX ? -1f : 1f) * i * MethodAction.Instance.PitchX;
                        cell.Y = y + j * MethodAction.Instance.PitchY;
                        cell.Z = z - MethodAction.Instance.StackHeightOfEveryLayer[i * MethodAction.Instance.ColumnCount + j + 1];
                        cell.R = r;
                    }
                }

                // Saving happens only after the whole grid is written. Any exception skips the
                // save, but cells already changed stay changed in memory.
                SaveData();
            }
            catch (Exception ex)
            {
                MessageBox.Show("校准失败：" + ex.Message);
            }
        }

        private static float ReadRounded(TextBox box)
        {
            return Convert.ToSingle(Math.Round(Convert.ToDouble(box.Text), 3).ToString());
        }

        private void BtnGoGrabDestPos_Click(object e, RoutedEventArgs o)
        {
            if (tbGrabDestPos.Text.Length > 0)
            {
                float target;
                if (!float.TryParse(tbGrabDestPos.Text, out target))
                {
                    MessageBox.Show("请输入有效的目标位置！");
                    return;
                }
                HXAxis axis = qWip3wMEKt.GetAxis(AxisType.AX_Z.ToString());
                bool result;
                // A target below the current Z position uses 30 for the fourth argument; any other
                // target uses 100.
                if (target < axis.CurrentPosition)
                    result = qWip3wMEKt.AxisMoveAbs("Z", target, 100, 30f, 10);
                else
                    result = qWip3wMEKt.AxisMoveAbs("Z", target, 100, 100f, 10);

                MessageBox.Show("移动到目标位置" + (result ? "成功" : "失败"));
            }
            else
            {
                MessageBox.Show("请输入目标位置！");
            }
        }

        private void Plate_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void BtnLevelTest_Click(object sender, RoutedEventArgs e)
        {
            // The unload handler is called with null sender and arguments, so it must not rely on
            // them. IsStop is set before MethodAction starts.
            UserControl_Unloaded(null, null);
            IsStop = true;
            MethodAction.Instance.Start();
        }
    }
}
