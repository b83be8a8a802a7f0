/*
 * Rewrites one kind of taught point for every gripper plate from coordinates typed for the
 * selected plate, moves the GripperX axis to a typed target, and tidies up when the control
 * unloads. The dispense handler uses rbPos1 to rbPos4 to choose the point key (P1, Z1, P2 or Z2).
 * It strips the selected plate's group and row offsets to get a base coordinate, then adds each
 * plate's own offsets back in a group-by-plate loop and saves once at the end. Plate layout comes
 * from the shared MethodAction.Instance settings: GroupCount, GroupPlate, tip spacing, Y offset
 * and a per-plate Z deviation table.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverTest.UIView.Common;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace DriverTest.UIView
{
    /// <summary>
    /// T200设备校准
    /// </summary>
    public partial class DeviceCalibrationT200 : UserControl
    {
        private void BtnDispenseSample_Click(object sender, RoutedEventArgs e)
        {

            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox_HX.ShowDialog("请选择吸头序列号");
                return;
            }

            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox_HX.ShowDialog("请选择校准板位置");
                return;
            }

            if (MessageBox.Show("是否按当前位置更新所有分液点？", "提示", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }

            // MatchesSelectedPlate1 picks the path of the selected plate; Single throws if none or several
            // match, and that happens before the try block.
            PositionCoord currentPos = positionList.Single(MatchesSelectedPlate1);

            try

            {
                Point3D point;
                if (rbPos1.IsChecked == true)
                {
                    point = currentPos.Points[StringManager.POINT_ON_KEY_STATE_P1];
                    // Each text box value is rounded to three decimals and then passed through a
                    // string to reach float, so 12.34567 becomes 12.346. R is kept only when the
                    // arm text contains 流体 and is 0 otherwise.
                    point.X = Math.Round((tbXMovePos1.Text).ConvertTo<double>(), 3).ToString().ConvertTo<float>();
                    point.Y = Math.Round((tbYMovePos1.Text).ConvertTo<double>(), 3).ToString().ConvertTo<float>();
                    point.Z = Math.Round((tbZMovePos1.Text).ConvertTo<double>(), 3).ToString().ConvertTo<float>();
                    point.R = (idArmComboBox.Text.Contains("流体") ? Math.Round((tbRMovePos1.Text).ConvertTo<double>(), 3) : 0d).ToString().ConvertTo<float>();
                }
                else if (rbPos2.IsChecked == true)
                {
                    point = currentPos.Points[StringManager.POINT_ON_KEY_STATE_Z1];
                    point.X = Math.Round((tbXMovePos2.Text).ConvertTo<double>(), 3).ToString().ConvertTo<float>();
                    point.Y = Math.Round((tbYMovePos2.Text).ConvertTo<double>(), 3).ToString().ConvertTo<float>();
                    point.Z = Math.Round((tbZMovePos2.Text).ConvertTo<double>(), 3).ToString().ConvertTo<float>();
                    point.R = (idArmComboBox.Text.Contains("流体") ? Math.Round((tbRMovePos2.Text).ConvertTo<double>(), 3) : 0d).ToString().ConvertTo<float>();
                }
                else if (rbPos3.IsChecked == true)
                {
                    point = currentPos.Points[StringManager.POINT_ON_KEY_STATE_P2];
                    point.X = Math.Round((tbXMovePos3.Text).ConvertTo<double>(), 3).ToString().ConvertTo<float>();
                    point.Y = Math.Round((tbYMovePos3.Text).ConvertTo<double>(), 3).ToString().ConvertTo<float>();
                    point.Z = Math.Round((tbZMovePos3.Text).ConvertTo<double>(), 3).ToString().ConvertTo<float>();
                    point.R = (idArmComboBox.Text.Contains("流体") ? Math.Round((tbRMovePos3.Text).ConvertTo<double>(), 3) : 0d).ToString().ConvertTo<float>();
                }
                else if (rbPos4.IsChecked == true)
                {
                    // A stored position may lack Z2, so the selected plate gets a zero point under
                    // that key before it is read.
                    if (!currentPos.Points.ContainsKey(StringManager.POINT_ON_KEY_STATE_Z2))
                    {
                        currentPos.Points.Add(StringManager.POINT_ON_KEY_STATE_Z2, new Point3D(0f, 0f, 0f, 0f));
                    }
                    point = currentPos.Points[StringManager.POINT_ON_KEY_STATE_Z2];
                    point.X = Math.Round((tbXMovePos4.Text).ConvertTo<double>(), 3).ToString().ConvertTo<float>();
                    point.Y = Math.Round((tbYMovePos4.Text).ConvertTo<double>(), 3).ToString().ConvertTo<float>();
                    point.Z = Math.Round((tbZMovePos4.Text).ConvertTo<double>(), 3).ToString().ConvertTo<float>();
                    point.R = (idArmComboBox.Text.Contains("流体") ? Math.Round((tbRMovePos4.Text).ConvertTo<double>(), 3) : 0d).ToString().ConvertTo<float>();
                }
                else
                {
                    // With no radio button checked, nothing is changed and nothing is saved.
                    return;
                }

                // The list index is split into 1-based group and plate numbers. With GroupPlate 4,
                // index 6 gives group 2, plate 3.
                int groupNo = listviewPlate.SelectedIndex / MethodAction.Instance.GroupPlate + 1;
                int plateNo = listviewPlate.SelectedIndex % MethodAction.Instance.GroupPlate + 1;
                // These base values undo the selected plate's offsets, giving the values the first
                // plate of the first group would get. The X step changes sign when ZDownDirection
                // is set. In the example, with Y 30 and CoordinateOffsetNum 9, baseY = 30 - 2*9 =
                // 12.
                float baseX = point.X - (MethodAction.Instance.ZDownDirection ? -1f : 1f) * (groupNo - 1) * MethodAction.Instance.ZTravelTipSpacing;
                float baseY = point.Y - (plateNo - 1) * MethodAction.Instance.CoordinateOffsetNum;
                // The Z deviation table is read from index 1 upward, one entry per plate in list
                // order. Adding the selected plate's entry here and subtracting each plate's own
                // entry in the loop leaves the selected plate's Z exactly as typed.
                float baseZ = point.Z + ((float[])MethodAction.Instance.ZLocationDeviationList)[listviewPlate.SelectedIndex + 1];
                float baseR = point.R;

                for (int groupIndex = 0; groupIndex < MethodAction.Instance.GroupCount; groupIndex++)             //循环"组"的次数
                {
                    for (int plateNumorIndex = 0; plateNumorIndex < MethodAction.Instance.GroupPlate; plateNumorIndex++)
                    {
                        // Plates are numbered from 1 to GroupCount*GroupPlate, group by group, the
                        // same numbering the deviation index uses below. The lookup also requires
                        // the arm type to equal the combo index plus one. Single throws inside the
                        // try when the match is not unique.
                        string pathId = string.Format("PathGripper{0}", groupIndex * MethodAction.Instance.GroupPlate + plateNumorIndex + 1);
                        currentPos = positionList.Single(g => ("PathGripper" + g.ID).Equals(pathId) && Convert.ToInt32(g.ArmType) == idArmComboBox.SelectedIndex + 1);

                        if (rbPos1.IsChecked == true)
                        {
                            point = currentPos.Points[StringManager.POINT_ON_KEY_STATE_P1];
                        }
                        else if (rbPos2.IsChecked == true)
                        {
                            point = currentPos.Points[StringManager.POINT_ON_KEY_STATE_Z1];
                        }
                        else if (rbPos3.IsChecked == true)
                        {
                            point = currentPos.Points[StringManager.POINT_ON_KEY_STATE_P2];
                        }
                        else if (rbPos4.IsChecked == true)
                        {
                            point = currentPos.Points[StringManager.POINT_ON_KEY_STATE_Z2];
                        }
                        else
                        {
                            continue;
                        }

                        // Adding this slot's offsets back gives the selected slot its typed X and
                        // Y again. In the example, plate index 0 gets Y 12 and plate index 3 gets
                        // Y 39.
                        point.X = baseX + (MethodAction.Instance.ZDownDirection ? -1f : 1f) * groupIndex * MethodAction.Instance.ZTravelTipSpacing;
                        point.Y = baseY + plateNumorIndex * MethodAction.Instance.CoordinateOffsetNum;
                        point.Z = baseZ - ((float[])MethodAction.Instance.ZLocationDeviationList)[groupIndex * MethodAction.Instance.GroupPlate + plateNumorIndex + 1];
                        point.R = baseR;
                    }
                }

                // Runs only after every plate has been rewritten; any exception skips it and is
                // shown by the catch.
                SaveTaughtPositions();
            }
            catch (Exception ex)
            {
                // Failures from text conversion, position lookups, the deviation array cast or its
                // indexing, and the save all end here as a dialog.
                MessageBox_HX.ShowDialog(ex.Message);
            }


        }




        /// <summary>
        /// Moves GripperX to the typed target. The fourth AxisMoveAbs argument depends on how the
        /// target compares with the current position of the axis returned for PumpAxis: it is 30
        /// when the target is lower and 100 otherwise.
        /// </summary>
        private void BtnGrabDestPos_Click(object sender, RoutedEventArgs e)
        {
            if (tbGrabDestPos.Text.Length > 0)
            {
                float destPos = (tbGrabDestPos.Text).ConvertTo<float>();
                HXAxis axis = (HXAxis)xpI4xAduvj.GetAxis(AxisType.PumpAxis.ToString());
                bool result;
                if (destPos < axis.CurrentPos)
                {
                    result = xpI4xAduvj.AxisMoveAbs("GripperX", destPos, 100, 30f, 10);
                }
                else
                {
                    result = xpI4xAduvj.AxisMoveAbs("GripperX", destPos, 100, 100f, 10);
                }
                // The dialog reports only the boolean returned by AxisMoveAbs.
                MessageBox_HX.ShowDialog("移动到目标位置" + (result ? "成功" : "失败"));
            }
            else
            {
                // Empty text triggers no move, only this prompt.
                MessageBox_HX.ShowDialog("请输入目标位置");
            }
        }

        private void ListviewPlate_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// When the control unloads, running tests are stopped and StopPolling is set. After that,
        /// LoadParameters is called on the shared MethodAction instance.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            AllTestStop(null, null);
            StopPolling = true;
            MethodAction.Instance.LoadParameters();
        }


    }
}
