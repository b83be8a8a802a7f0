/*
 * Runs a plate calibration move for one plate and keeps the area list in step with the chosen arm.
 * RunPlateCalibration takes the wells whose Name equals "{plateNo}_1" from coordList and picks a
 * path by the arm combo box index. Index 0 sends each well's Pos1 origin to RunTheOrigin, with Y
 * set to tip-touch height minus plate height. Other indexes send the position picked by the radio
 * buttons to RunTheWell. idArmComboBox_SelectionChanged mirrors the arm into head, reloads cmbArea
 * and refreshes the taught points.
 */
using DriverLib.Engine;
using DriverTest.UIView.Common;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationmRNA.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationmRNA : UserControl
    {
        private bool RunPlateCalibration(int plateNo)
        {
            // flag stays false when no well matches, so an empty well list reports failure.
            bool flag = false;

            if (idArmComboBox.SelectedIndex == 0)
            {
                string plateName = $"{plateNo}_1";
                int[] wellFirstRun = coordList.FindAll((PositionCoord a) => a.Name == plateName).Select((PositionCoord a) => a.WellNo).ToArray();

                for (int i = 0; i < wellFirstRun.Length; i++)
                {
                    // Wells are gathered by Name but looked up here by PlateNo and WellNo; Single
                    // throws unless exactly one coordinate matches.
                    PositionCoord item_yx = coordList.Single((PositionCoord a) => a.PlateNo == plateNo && a.WellNo == wellFirstRun[i]);

                    // Y is derived, not taught: a touch position of 100 minus a plate height of 20
                    // gives 80.
                    DriverLibrary.Point3D origin = new DriverLibrary.Point3D
                    {
                        X = item_yx.Points["Pos1"].X,
                        Z = item_yx.Points["Pos1"].Z,
                        Y = MethodAction.Instance.TipsTouchPlatePos[idArmComboBox.SelectedIndex] - MethodAction.Instance.PlateHeights[plateNo],
                        R = item_yx.Points["Pos1"].R
                    };

                    // With no stored calibration info for the plate, fixed offsets 14.4 and 11.25
                    // are passed instead of the first Data2 entry's offsets.
                    if (MethodAction.Instance.PlateCalibrationInfo.ContainsKey(plateNo))
                    {
                        flag = MethodAction.Instance.RunTheOrigin(plateName, origin, null, null, MethodAction.Instance.ArmIds[idArmComboBox.SelectedIndex], MethodAction.Instance.IsEnableAgainstCollision, MethodAction.Instance.IsEnableReSet, MethodAction.Instance.PlateCalibrationInfo[plateNo].Data2[0].VerticalOffset, MethodAction.Instance.PlateCalibrationInfo[plateNo].Data2[0].DefaultVerticalOffset);
                    }
                    else
                    {
                        flag = MethodAction.Instance.RunTheOrigin(plateName, origin, null, null, MethodAction.Instance.ArmIds[idArmComboBox.SelectedIndex], MethodAction.Instance.IsEnableAgainstCollision, MethodAction.Instance.IsEnableReSet, 14.4f, 11.25f);
                    }
                }
                // Only the last well's result is returned, so an earlier failure is overwritten by
                // a later success.
                return flag;
            }

            string name = $"{plateNo}_1";
            int[] wells = coordList.FindAll((PositionCoord a) => a.Name == name).Select((PositionCoord a) => a.WellNo).ToArray();

            for (int j = 0; j < wells.Length; j++)
            {
                // plateNo is reassigned inside the loop, so later lookups use the replacement
                // plate number, while name keeps the original number.
                if (MethodAction.Instance.ReplacePlateNo.ContainsKey(plateNo))
                {
                    plateNo = MethodAction.Instance.ReplacePlateNo[plateNo];
                }

                PositionCoord coord = coordList.Single((PositionCoord a) => a.PlateNo == plateNo && a.WellNo == wells[j]);

                // col and key follow the first checked radio button, in order Pos1 to Pos4; col is
                // the 1-based position number passed to RunTheWell.
                int col;
                string key;
                if (rbPos1.IsChecked.HasValue && rbPos1.IsChecked.Value)
                {
                    col = 1;
                    key = "Pos1";
                }
                else if (rbPos2.IsChecked.HasValue && rbPos2.IsChecked.Value)
                {
                    col = 2;
                    key = "Pos2";
                }
                else if (rbPos3.IsChecked.HasValue && rbPos3.IsChecked.Value)
                {
                    col = 3;
                    key = "Pos3";
                }
                else if (rbPos4.IsChecked.HasValue && rbPos4.IsChecked.Value)
                {
                    col = 4;
                    key = "Pos4";
                }
                else
                {
                    // The check runs on the first iteration, so with wells present and no position
                    // checked the method returns false before any move.
                    MessageBox.Show("请选择位置");
                    return false;
                }

                // Unlike the origin path, the taught Y and motion parameters are used as stored.
                DriverLibrary.Point3D position = new DriverLibrary.Point3D
                {
                    X = coord.Points[key].X,
                    Z = coord.Points[key].Z,
                    Y = coord.Points[key].Y,
                    R = coord.Points[key].R,
                    Speed = coord.Points[key].Speed,
                    Acceleration = coord.Points[key].Acceleration,
                    Deceleration = coord.Points[key].Deceleration,
                    Tolerance = coord.Points[key].Tolerance
                };

                flag = MethodAction.Instance.RunTheWell(name, position, MethodAction.Instance.ArmIds[idArmComboBox.SelectedIndex], col, coord.Rows, coord.Cols, false, false, 0f, 0f);
            }
            return flag;
        }

        private void head_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void idArmComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only indexes 0 and 1 are mirrored into head; higher arm indexes leave head
            // unchanged.
            if (head.SelectedIndex != idArmComboBox.SelectedIndex && idArmComboBox.SelectedIndex < 2)
            {
                head.SelectedIndex = idArmComboBox.SelectedIndex;
            }

            // cmbArea lists the area names of coordinates passing IsPlateArea, and the first one
            // is selected when any exist.
            cmbArea.ItemsSource = coordList.FindAll(IsPlateArea).Select((PositionCoord a) => a.AreaName);

            if (cmbArea.Items != null && cmbArea.Items.Count > 0)
            {
                cmbArea.SelectedIndex = 0;
            }
            // ShowTaughtPoints runs last so it sees the new arm and area selection.
            ShowTaughtPoints();
        }
    }
}
