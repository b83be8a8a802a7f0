/*
 * Calibrates plates from a device control. The click handler checks that an arm (and usually a
 * plate) is chosen, then calls CalibratePlate either for the selected plate or for every plate in
 * the grid. CalibratePlate finds the stored coordinate for that plate and arm in positionList and
 * returns the success flag of WaitHandleCommand. Changing the arm syncs the head selector and
 * refills the four position text-box groups through UpdatePositionInputs. Entries in positionList
 * are picked with Single, so each lookup needs exactly one match.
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
    /// <summary>
    /// DeviceCalibrationT200.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT200 : UserControl
    {
        private void CalibrateButton_Click(object sender, RoutedEventArgs e)
        {
            bool a = idArmComboBox.SelectedIndex < 0;
            if (a)
            {
                MessageBox.Show("请先选择机械臂");
                return;
            }
            // When the pitch check box is set, the plate list selection is ignored and plates 1 to
            // RowCount*ColumnCount are calibrated in order. For example, with 2 rows and 3 columns
            // that is plates 1 to 6, and if plate 3 fails, plates 4 to 6 are never tried.
            bool flag = chkPitchCheckAndApply.IsChecked == true;
            if (flag == true)
            {
                bool b = true;
                for (int i = 0; i < MethodAction.Instance.RowCount * MethodAction.Instance.ColumnCount; i += 1)
                {
                    b &= CalibratePlate(i + 1);
                    if (!b) break;
                }
                MessageBox.Show(b ? "校准成功" : "校准失败");
                return;
            }
            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("请先选择板位");
                return;
            }
            // The list index is zero-based, but plate numbers start at 1.
            bool isSuccess = CalibratePlate(listviewPlate.SelectedIndex + 1);
            MessageBox.Show(isSuccess ? "校准成功" : "校准失败");
        }
        /// <summary>
        /// Returns false when no calibration point is chosen for a non-zero arm; otherwise it
        /// returns whatever WaitHandleCommand reports.
        /// </summary>
        private bool CalibratePlate(int plateNo)
        {
            bool isSuccess = false;
            // Arm 0 always uses StringManager.POINT_ON_KEY_STATE_P1 and ignores the Pos radio buttons and ReplacePlateNo.
            bool armZero = idArmComboBox.SelectedIndex == 0;
            // The command label is built before any plate replacement, so it keeps the plate
            // number the user asked for.
            string pos = string.Format("Plate{0}", plateNo);
            if (armZero)
            {
                // Single throws unless exactly one stored coordinate of the arm has this plate number.
                PositionCoord posCoord = positionList.Single(p => p.PlateNo == plateNo && Convert.ToInt32(p.ArmType) == idArmComboBox.SelectedIndex + 1);
                // Z is the arm's tip-touch height minus the plate height, and PlateHeights is
                // indexed by the 1-based plate number. For example, 100 minus 14 sends Z = 86. The
                // stored Z of the point is not used.
                isSuccess = WaitHandleCommand(pos,
                    new Point3D()
                    {
                        X = (float)posCoord.Points[StringManager.POINT_ON_KEY_STATE_P1].X,
                        Y = (float)posCoord.Points[StringManager.POINT_ON_KEY_STATE_P1].Y,
                        Z = MethodAction.Instance.TipsTouchPlatePos[idArmComboBox.SelectedIndex] - MethodAction.Instance.PlateHeights[plateNo],
                        R = (float)posCoord.Points[StringManager.POINT_ON_KEY_STATE_P1].R
                    }
                , null, null, MethodAction.Instance.ArmIds[idArmComboBox.SelectedIndex],
                MethodAction.Instance.GetRValueFromJsonValue(),
                MethodAction.Instance.GetPlateWidthFromJsonValue(),
                14.4f, 11.25f
                );
                return isSuccess;
            }
            // Only the coordinate lookup below uses the replacement number; the label in pos still
            // names the original plate.
            if (MethodAction.Instance.ReplacePlateNo.ContainsKey(plateNo))
            { // 替换板号
                plateNo = (MethodAction.Instance.ReplacePlateNo[plateNo]);
            }
            // Arm types are 1-based against the zero-based combo index, so combo index 1 matches
            // ArmType 2.
            var pc = positionList.Single(p => p.PlateNo == plateNo && Convert.ToInt32(p.ArmType) == idArmComboBox.SelectedIndex + 1);
            int posTypeIndex;
            string key;
            // The radio buttons are checked in order and the first checked one wins. Each maps to
            // a position index 1 to 4 and the matching point key.
            if (rbPos1.IsChecked == true)
            {
                posTypeIndex = 1;
                key = StringManager.POINT_ON_KEY_STATE_P1;
            }
            else if (rbPos2.IsChecked == true)
            {
                posTypeIndex = 2;
                key = StringManager.POINT_ON_KEY_STATE_Z1;
            }
            else if (rbPos3.IsChecked == true)
            {
                posTypeIndex = 3;
                key = StringManager.POINT_ON_KEY_STATE_P2;
            }
            else if (rbPos4.IsChecked == true)
            {
                posTypeIndex = 4;
                key = StringManager.POINT_ON_KEY_STATE_Z2;
            }
            else
            {
                MessageBox.Show("请选择校准点位");
                return false;
            }
            // The chosen point's stored X, Y, Z and R are sent unchanged, together with
            // posTypeIndex.
            isSuccess = WaitHandleCommand(pos,
                new Point3D()
                {
                    X = (float)pc.Points[key].X,
                    Y = (float)pc.Points[key].Y,
                    Z = (float)pc.Points[key].Z,
                    R = (float)pc.Points[key].R
                },
                MethodAction.Instance.ArmIds[idArmComboBox.SelectedIndex],
                posTypeIndex, 0, "Calibrate", false, false, 0f, 0f);
            return isSuccess;
        }
        private void IdArmComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The head selector follows only the first two arm indexes; for higher indexes it
            // keeps its current selection.
            if (head.SelectedIndex != idArmComboBox.SelectedIndex && idArmComboBox.SelectedIndex < 2)
            {
                head.SelectedIndex = idArmComboBox.SelectedIndex;
            }
            UpdatePositionInputs();
        }
        /// <summary>
        /// 设置下方的Pos1234坐标输入值.
        /// </summary>
        private void UpdatePositionInputs()
        {
            // Nothing is refreshed until both an arm and a plate are selected.
            if (idArmComboBox.SelectedIndex < 0) return;
            if (listviewPlate.SelectedIndex < 0) return;
            // Arm 0 gets four position labels, while the other arms get one "Pos" label and three
            // "--" labels.
            if (idArmComboBox.SelectedIndex < 1)
            {
                rbPos1.Content = "Pos1";
                rbPos2.Content = "Pos2";
                rbPos3.Content = "Pos3";
                rbPos4.Content = "Pos4";
            }
            else
            {
                rbPos1.Content = "Pos";
                rbPos2.Content = "--";
                rbPos3.Content = "--";
                rbPos4.Content = "--";
            }
            var pc = positionList.Single(MatchesSelectedPlate1);
            var it = pc.Points[StringManager.POINT_ON_KEY_STATE_P1];
            // Values are rounded to three decimals and formatted with the current culture.
            tbXMovePos1.Text = Math.Round(it.X, 3).ToString();
            tbYMovePos1.Text = Math.Round(it.Y, 3).ToString();
            tbZMovePos1.Text = Math.Round(it.Z, 3).ToString();
            // The R box stays empty for arm 0.
            tbRMovePos1.Text = (idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(it.R, 3).ToString());
            it = pc.Points[StringManager.POINT_ON_KEY_STATE_Z1];
            tbXMovePos2.Text = Math.Round(it.X, 3).ToString();
            tbYMovePos2.Text = Math.Round(it.Y, 3).ToString();
            tbZMovePos2.Text = Math.Round(it.Z, 3).ToString();
            tbRMovePos2.Text = (idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(it.R, 3).ToString());

            it = pc.Points[StringManager.POINT_ON_KEY_STATE_P2];
            tbXMovePos3.Text = Math.Round(it.X, 3).ToString();
            tbYMovePos3.Text = Math.Round(it.Y, 3).ToString();
            tbZMovePos3.Text = Math.Round(it.Z, 3).ToString();
            tbRMovePos3.Text = (idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(it.R, 3).ToString());

            // A missing Z2 point is added as all zeros, which changes the shared positionList
            // entry. Later calibration with the fourth radio button then sends this zero point.
            if (pc.Points.ContainsKey(StringManager.POINT_ON_KEY_STATE_Z2) == false)
                pc.Points.Add(StringManager.POINT_ON_KEY_STATE_Z2,
                    new Point3D(0, 0, 0, 0));
            it = pc.Points[StringManager.POINT_ON_KEY_STATE_Z2];
            tbXMovePos4.Text = Math.Round(it.X, 3).ToString();
            tbYMovePos4.Text = Math.Round(it.Y, 3).ToString();
            tbZMovePos4.Text = Math.Round(it.Z, 3).ToString();
            tbRMovePos4.Text = (idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(it.R, 3).ToString());
        }
    }
}
