/*
 * Moves a chosen arm to stored plate coordinates and fills the calibration panel with point
 * values. The move button checks that an arm is selected, then calls MoveToPoint for either the
 * selected plate or, in pitch-check mode, every plate in the tip grid. MoveToPoint looks up the
 * plate in the shared positionCoords list and passes one point to HomeAction. Arm index 0 always
 * uses the MoveOffset point through DevMoveToPitchCheck; other arms use the point chosen by the
 * radio buttons through DevMoveToWorkbenchCalibrate. Changing the arm re-labels the radio buttons
 * and refreshes the text boxes from plate 2080 or 2081.
 */
using DataRWDalDrive;
using DriverLib.Engine;
using DriverLibrary;
using DriverTest.UIView.Common;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationLite.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationLite : UserControl
    {
        private void buttonMove_Click(object sender, RoutedEventArgs e)
        {
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("请先选择机械臂");
                return;
            }

            // In pitch-check mode the plate list selection is ignored. Plates 1 through
            // TipCountPerRow*TipCountPerCol are moved in order, so a 2-by-3 grid visits plates 1
            // to 6.
            if (chkPitchCheckAndApply.IsChecked == true)
            {
                bool result = true;
                for (int i = 0; i < MethodAction.Instance.TipCountPerRow * MethodAction.Instance.TipCountPerCol; i++)
                {
                    // Once one move fails, result stays false and the loop breaks, so no later
                    // plates are visited.
                    result &= MoveToPoint(i + 1);
                    if (!result) break;
                }
                MessageBox.Show(result ? "移动完成" : "移动失败");
                return;
            }

            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("请先选择移液板");
                return;
            }
            // The list index is 0-based but plate numbers start at 1, so list row 2 moves to plate
            // 3.
            if (!MoveToPoint(listviewPlate.SelectedIndex + 1))
            {
                MessageBox.Show("移动失败");
                return;
            }
            MessageBox.Show("移动完成");
        }

        /// <summary>
        /// Moves the selected arm to a point of plate plateNo (1-based). Returns false when no
        /// position radio button is chosen on arms other than index 0, when the fourth position is
        /// chosen for a plate with no CalibratePosition, or when the move call reports failure.
        /// </summary>
        private bool MoveToPoint(int plateNo)
        {
            DriverLibrary.Point3D bb;
            bool result = false;

            // Arm 0 ignores the radio buttons and the ReplacePlateNo mapping. Single throws unless
            // exactly one entry matches plateNo.
            if (idArmComboBox.SelectedIndex == 0)
            {
                string name = string.Format("{0}", plateNo);
                var plate = positionCoords.Single(p => p.PlateNo == plateNo);
                var moveinfo = plate.Points["MoveOffset"];
                bb = new DriverLibrary.Point3D();
                bb.X = moveinfo.X;
                bb.Y = moveinfo.Y;
                // The stored MoveOffset Z is not used. Z is the arm's touch height minus the tip
                // length for this plate, so 100 minus 30 gives Z = 70.
                bb.Z = MethodAction.Instance.TipsTouchPlatePos[idArmComboBox.SelectedIndex] - MethodAction.Instance.TipLength[plateNo];
                bb.R = moveinfo.R;
                result = HomeAction.DevMoveToPitchCheck(name, bb, null, null, MethodAction.Instance.ArmIds[idArmComboBox.SelectedIndex],
                    MethodAction.Instance.TipPitchX, MethodAction.Instance.TipPitchY, 14.4f, 11.25f);
                return result;
            }

            // The name is taken before plate replacement. If ReplacePlateNo maps 5 to 7, the move
            // is named "5" but uses plate 7's coordinates.
            string str_2 = string.Format("{0}", plateNo);
            if (MethodAction.Instance.ReplacePlateNo.ContainsKey(plateNo))
            {
                plateNo = MethodAction.Instance.ReplacePlateNo[plateNo];
            }
            var listp = positionCoords.Single(p => p.PlateNo == plateNo);

            int index;
            // The buttons are deliberately crossed: rbPos2 reads PitchCheckPosition2 and rbPos3
            // reads PitchCheckPosition1. The index passed to the move call (1 to 4) records which
            // button was chosen.
            if (rbPos1.IsChecked == true)
            {
                index = 1;
                var mveptinfo = listp.Points["MoveOffset"];
                bb = new DriverLibrary.Point3D();
                bb.X = mveptinfo.X;
                bb.Y = mveptinfo.Y;
                bb.Z = mveptinfo.Z;
                bb.R = mveptinfo.R;
            }
            else if (rbPos2.IsChecked == true)
            {
                index = 2;
                var mveptinfo = listp.Points["PitchCheckPosition2"];
                bb = new DriverLibrary.Point3D();
                bb.X = mveptinfo.X;
                bb.Y = mveptinfo.Y;
                bb.Z = mveptinfo.Z;
                bb.R = mveptinfo.R;
            }
            else if (rbPos3.IsChecked == true)
            {
                index = 3;
                var mveptinfo = listp.Points["PitchCheckPosition1"];
                bb = new DriverLibrary.Point3D();
                bb.X = mveptinfo.X;
                bb.Y = mveptinfo.Y;
                bb.Z = mveptinfo.Z;
                bb.R = mveptinfo.R;
            }
            else if (rbPos4.IsChecked == true)
            {
                index = 4;
                // Only CalibratePosition is checked for existence. A missing MoveOffset or
                // PitchCheckPosition key makes the indexer throw instead of returning false.
                if (!listp.Points.ContainsKey("CalibratePosition")) return false;
                var mveptinfo = listp.Points["CalibratePosition"];
                bb = new DriverLibrary.Point3D();
                bb.X = mveptinfo.X;
                bb.Y = mveptinfo.Y;
                bb.Z = mveptinfo.Z;
                bb.R = mveptinfo.R;
            }
            else
            {
                // The dialog is shown on every call. In the pitch-check loop the false result then
                // stops the loop after the first plate.
                MessageBox.Show("请选择要移动到的位置");
                return false;
            }

            result = HomeAction.DevMoveToWorkbenchCalibrate(str_2, bb, MethodAction.Instance.ArmIds[idArmComboBox.SelectedIndex], index, 0, "", false, false,
               0f, 0f);
            return result;
        }

        private void idArmComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The head selector only follows the arm selection for arm indices 0 and 1; for higher
            // indices it keeps its value.
            if (head.SelectedIndex != idArmComboBox.SelectedIndex && idArmComboBox.SelectedIndex < 2)
            {
                head.SelectedIndex = idArmComboBox.SelectedIndex;
            }

            TheEditPlate(); // 使用下拉框时填充数据
        }


        /// <summary>
        /// Does nothing until both an arm and a plate are selected. The selected plate only gates
        /// the refresh; it is not used to pick the data.
        /// </summary>
        private void TheEditPlate()
        {
            if (idArmComboBox.SelectedIndex < 0) return;
            if (listviewPlate.SelectedIndex < 0) return;

            if (idArmComboBox.SelectedIndex < 1)
            {
                rbPos1.Content = "移动偏移";
                rbPos2.Content = "恢复P2原点";
                rbPos3.Content = "恢复P1原点";
                rbPos4.Content = "恢复原点";
            }
            else
            {
                rbPos1.Content = "移动到该点";
                rbPos2.Content = "移动到该点";
                rbPos3.Content = "移动到该点";
                rbPos4.Content = "移动到该点";
            }

            // The values shown come from fixed entry 2080 for arm 0 and 2081 for every other arm,
            // not from the selected plate.
            PositionCoord pos = positionCoords.Single(p => p.PlateNo == (idArmComboBox.SelectedIndex == 0 ? 2080 : 2081));

            var mo = pos.Points["MoveOffset"];
            {
                tbXMovePos1.Text = Math.Round(mo.X, 3).ToString();
                tbYMovePos1.Text = Math.Round(mo.Y, 3).ToString();
                tbZMovePos1.Text = Math.Round(mo.Z, 3).ToString();
                // The R box is left empty for arm 0 and shows the rounded R for other arms; the
                // same rule applies to all four positions.
                tbRMovePos1.Text = idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(mo.R, 3).ToString();
            }
            var pcp2 = pos.Points["PitchCheckPosition2"];
            {
                tbXMovePos2.Text = Math.Round(pcp2.X, 3).ToString();
                tbYMovePos2.Text = Math.Round(pcp2.Y, 3).ToString();
                tbZMovePos2.Text = Math.Round(pcp2.Z, 3).ToString();
                tbRMovePos2.Text = idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(pcp2.R, 3).ToString();
            }
            var pcp1 = pos.Points["PitchCheckPosition1"];
            {
                tbXMovePos3.Text = Math.Round(pcp1.X, 3).ToString();
                tbYMovePos3.Text = Math.Round(pcp1.Y, 3).ToString();
                tbZMovePos3.Text = Math.Round(pcp1.Z, 3).ToString();
                tbRMovePos3.Text = idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(pcp1.R, 3).ToString();
            }
            // This inserts an all-zero CalibratePosition into the shared positionCoords entry.
            // After that, MoveToPoint with rbPos4 no longer returns false for that plate.
            if (!pos.Points.ContainsKey("CalibratePosition"))
            {
                pos.Points.Add("CalibratePosition", new DriverLibrary.Point3D() { X = 0.0f, Y = 0.0f, Z = 0.0f, R = 0.0f });
            }
            var pc = pos.Points["CalibratePosition"];
            {
                tbXMovePos4.Text = Math.Round(pc.X, 3).ToString();
                tbYMovePos4.Text = Math.Round(pc.Y, 3).ToString();
                tbZMovePos4.Text = Math.Round(pc.Z, 3).ToString();
                tbRMovePos4.Text = idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(pc.R, 3).ToString();
            }
        }
    }
}
