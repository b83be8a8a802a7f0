/*
 * Handles button clicks on a three-axis calibration panel. The save handler takes the X, Y, Z and
 * R typed for one of four positions on the selected grid cell. It works back from that cell to the
 * grid's first row and column using the pitch, rewrites that position on every cell of the grid
 * from there, and then calls TgsDIu1cP3. The home handler parses a target value and calls
 * BackToHOME on e12RXTCCE3 with arguments that depend on the head axis's Seq. Another handler
 * stops motion, sets cYTRKpw4MW and starts the method action.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DriverLibrary;

using DriverLib.Engine;
using DriverTest.UIView.Common;

namespace DriverTest.UIView
{
    /// <summary>
    /// 3轴标定试作区
    /// </summary>
    public partial class DeviceCalibrationX3 : UserControl
    {
        /// <summary>
        /// 保存坐标
        /// </summary>
        private void SaveCoordPos_Click(object sender, RoutedEventArgs e)
        {
            // The arm must be chosen first because R is read from its text box only when the combo
            // box shows 左臂.
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("请选择一个取液臂!");
                return;
            }
            // The selected row of listviewPlate is the reference cell, and its index gives the
            // row, column and YPositions entry used below.
            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("请选择一行进行保存坐标操作!");
                return;
            }
            // Answering No leaves every point as it was.
            bool flag = MessageBox.Show("您确定保存当前坐标?", "保存坐标", MessageBoxButton.YesNo) == MessageBoxResult.Yes;
            if (!flag) return;
            // The entry of the selected cell, numbered from 1 like the grid loop below.
            PositionCoord plateSelected = FXrRo5NhQH.Single(MatchesSelectedPlate);
            try
            {
                Point3D ptpos;
                if (rbPos1.IsChecked == true)
                {
                    ptpos = plateSelected.Points[PosEnum.Pos1.ToString()];
                    double doubleX1 = Math.Round(Convert.ToDouble(tbXMovePos1.Text), 3);
                    ptpos.X = Convert.ToSingle($"{doubleX1}");
                    double doubleY1 = Math.Round(Convert.ToDouble(tbYMovePos1.Text), 3);
                    ptpos.Y = Convert.ToSingle($"{doubleY1}");
                    double doubleZ1 = Math.Round(Convert.ToDouble(tbZMovePos1.Text), 3);
                    ptpos.Z = Convert.ToSingle($"{doubleZ1}");
                    double doubleR1 = idArmComboBox.Text == "左臂" ? Math.Round(Convert.ToDouble(tbRMovePos1.Text), 3) : 0;
                    ptpos.R = Convert.ToSingle($"{doubleR1}");
                }
                else if (rbPos2.IsChecked == true)
                {
                    ptpos = plateSelected.Points[PosEnum.Pos2.ToString()];
                    double doubleX2 = Math.Round(Convert.ToDouble(tbXMovePos2.Text), 3);
                    ptpos.X = Convert.ToSingle($"{doubleX2}");
                    double doubleY2 = Math.Round(Convert.ToDouble(tbYMovePos2.Text), 3);
                    ptpos.Y = Convert.ToSingle($"{doubleY2}");
                    double doubleZ2 = Math.Round(Convert.ToDouble(tbZMovePos2.Text), 3);
                    ptpos.Z = Convert.ToSingle($"{doubleZ2}");
                    double doubleR2 = idArmComboBox.Text == "左臂" ? Math.Round(Convert.ToDouble(tbRMovePos2.Text), 3) : 0;
                    ptpos.R = Convert.ToSingle($"{doubleR2}");
                }
                else if (rbPos3.IsChecked == true)
                {
                    ptpos = plateSelected.Points[PosEnum.Pos3.ToString()];
                    double doubleX3 = Math.Round(Convert.ToDouble(tbXMovePos3.Text), 3);
                    ptpos.X = Convert.ToSingle($"{doubleX3}");
                    double doubleY3 = Math.Round(Convert.ToDouble(tbYMovePos3.Text), 3);
                    ptpos.Y = Convert.ToSingle($"{doubleY3}");
                    double doubleZ3 = Math.Round(Convert.ToDouble(tbZMovePos3.Text), 3);
                    ptpos.Z = Convert.ToSingle($"{doubleZ3}");
                    double doubleR3 = idArmComboBox.Text == "左臂" ? Math.Round(Convert.ToDouble(tbRMovePos3.Text), 3) : 0;
                    ptpos.R = Convert.ToSingle($"{doubleR3}");
                }
                else if (rbPos4.IsChecked == true)
                {
                    // Pos4 may be absent in older data, so it is created at zero, here and on each
                    // cell in the loop below. Pos1 to Pos3 must already exist or the lookup throws.
                    if (!plateSelected.Points.ContainsKey(PosEnum.Pos4.ToString()))
                    {
                        plateSelected.Points.Add(PosEnum.Pos4.ToString(), new Point3D(0, 0, 0, 0));
                    }
                    ptpos = plateSelected.Points[PosEnum.Pos4.ToString()];
                    double doubleX4 = Math.Round(Convert.ToDouble(tbXMovePos4.Text), 3);
                    ptpos.X = Convert.ToSingle($"{doubleX4}");
                    double doubleY4 = Math.Round(Convert.ToDouble(tbYMovePos4.Text), 3);
                    ptpos.Y = Convert.ToSingle($"{doubleY4}");
                    double doubleZ4 = Math.Round(Convert.ToDouble(tbZMovePos4.Text), 3);
                    ptpos.Z = Convert.ToSingle($"{doubleZ4}");
                    double doubleR4 = idArmComboBox.Text == "左臂" ? Math.Round(Convert.ToDouble(tbRMovePos4.Text), 3) : 0;
                    ptpos.R = Convert.ToSingle($"{doubleR4}");
                }
                else
                {
                    // With no position checked, nothing is written and TgsDIu1cP3 is not called.
                    return;
                }

                // Cells are numbered row by row with XKWZCount cells per row, and row and column
                // count from 1. With XKWZCount 4 and SelectedIndex 6 this gives row 2, column 3.
                int row = listviewPlate.SelectedIndex / MethodAction.Instance.XKWZCount + 1;
                int columns = listviewPlate.SelectedIndex % MethodAction.Instance.XKWZCount + 1;
                // xPos and yPos step back from the typed point to row 1, column 1. Rows step by
                // XJZ along X and columns step by YJZ along Y, and the sign is -1 when the
                // Increase flag is set, otherwise 1. With XIncrease false, XJZ 9, row 2 and X 100,
                // xPos is 91; with XIncrease true it is 109.
                float xPos = ptpos.X - (MethodAction.Instance.XIncrease ? -1 : 1) * (row - 1) * MethodAction.Instance.XJZ;
                float yPos = ptpos.Y - (MethodAction.Instance.YIncrease ? -1 : 1) * (columns - 1) * MethodAction.Instance.YJZ;
                // The Z height entered for this cell is raised by its own YPositions entry to get
                // a shared base, and each cell below subtracts its own entry. YPositions is keyed
                // from 1, matching PositionIndex.
                float zPos = ptpos.Z + MethodAction.Instance.YPositions[listviewPlate.SelectedIndex + 1];
                // R is copied unchanged to every cell.
                float rPos = ptpos.R;

                // i runs over the YKWZCount rows and j over the columns. At the reference cell,
                // i*XKWZCount+j+1 equals SelectedIndex+1, so that cell gets back exactly the X, Y
                // and Z that were typed.
                for (int i = 0; i < MethodAction.Instance.YKWZCount; i++)
                {
                    for (int j = 0; j < MethodAction.Instance.XKWZCount; j++)
                    {
                        // The 1-based cell number is built as text and compared with
                        // PositionIndex.ToString().
                        string calibrationNum = string.Format("{0}", i * MethodAction.Instance.XKWZCount + j + 1);
                        // Single throws if a cell number is missing or duplicated, and the catch
                        // below shows it. Cells already written in this loop then stay changed and
                        // the save step is skipped.
                        PositionCoord plateNext = FXrRo5NhQH.Single(x => x.PositionIndex.ToString() == calibrationNum);

                        Point3D ptNext;
                        if (rbPos1.IsChecked == true)
                        {
                            ptNext = plateNext.Points[PosEnum.Pos1.ToString()];
                        }
                        else if (rbPos2.IsChecked == true)
                        {
                            ptNext = plateNext.Points[PosEnum.Pos2.ToString()];
                        }
                        else if (rbPos3.IsChecked == true)
                        {
                            ptNext = plateNext.Points[PosEnum.Pos3.ToString()];
                        }
                        else if (rbPos4.IsChecked == true)
                        {
                            if (!plateNext.Points.ContainsKey(PosEnum.Pos4.ToString()))
                            {
                                plateNext.Points.Add(PosEnum.Pos4.ToString(), new Point3D(0, 0, 0, 0));
                            }
                            ptNext = plateNext.Points[PosEnum.Pos4.ToString()];
                        }
                        else
                        {
                            continue;
                        }

                        // Each cell steps forward from the origin by its own row and column times
                        // the pitch. In the example above, i = 1 gives 91 + 9 = 100, the typed X.
                        ptNext.X = xPos + (MethodAction.Instance.XIncrease ? -1 : 1) * i * MethodAction.Instance.XJZ;
                        ptNext.Y = yPos + (MethodAction.Instance.YIncrease ? -1 : 1) * j * MethodAction.Instance.YJZ;
                        ptNext.Z = zPos - MethodAction.Instance.YPositions[i * MethodAction.Instance.XKWZCount + j + 1];
                        ptNext.R = rPos;
                    }
                }

                // TgsDIu1cP3 runs once, and only after every cell has been rewritten without an
                // exception.
                TgsDIu1cP3();
            }
            catch (Exception ex)
            {
                // Failures from text parsing, dictionary lookups and Single all end here, and only
                // the exception message is shown.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 回原点
        /// </summary>
        private void ZeroBtn_Click(object sender, RoutedEventArgs e)
        {
            // Empty text gets its own prompt. Text made only of spaces passes this check and is
            // then refused by TryParse below.
            if (tbGrabDestPos.Text.Length <= 0)
            {
                MessageBox.Show($"请先放好水杯，然后再回原点!");
                return;
            }
            // Text that is not a number is refused before anything moves.
            if (!float.TryParse(tbGrabDestPos.Text, out float grabDestPos))
            {
                MessageBox.Show("请输入坐标位置");
                return;
            }
            // The Head axis is fetched by its enum name, and the direct cast requires the returned
            // object to be an HXAxis.
            HXAxis hx = (HXAxis)this.e12RXTCCE3.GetAxis(AxisType.Head.ToString());
            bool backHOk1 = false;
            // Only the fourth BackToHOME argument differs between the two calls: 30 when the
            // target is below hx.Seq, otherwise 100. With Seq 50, a target of 20 passes 30 and a
            // target of 50 passes 100.
            if (grabDestPos < hx.Seq)
            {
                backHOk1 = e12RXTCCE3.BackToHOME("RatioBySpeed", grabDestPos, 100, 30, 10);
            }
            else
            {
                backHOk1 = e12RXTCCE3.BackToHOME("RatioBySpeed", grabDestPos, 100, 100, 10);
            }
            // The bool returned by BackToHOME picks the success or failure text shown.
            MessageBox.Show($"回原点【{(backHOk1 ? "成功" : "失败")}】");
        }
        #region 窗体动态效果
        private void OwWindow_MouseLeftButtonDown(object sender, MouseEventArgs e)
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
        #endregion

        private void CurrReadDor_Click(object sender, RoutedEventArgs e)
        {
            // Motion is stopped first by calling the stop handler directly with a null sender and
            // null args. cYTRKpw4MW is then set before StartMethodAction, so the flag already
            // holds when that call runs.
            StopMove_Click(null, null);
            cYTRKpw4MW = true;
            MethodAction.Instance.StartMethodAction();
        }

        private void listviewPlate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

    }
}
