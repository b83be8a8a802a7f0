/*
 * Shows and saves the calibrated positions of the plates for the arm picked in the arm combo box.
 * Changing the arm or plate selection fills the X, Y, Z and R text boxes from the plate's entry in
 * positionCoords, and the set button sends positions to MethodAction.Instance, either for the
 * selected plate or for every plate in turn. Arm index 0 takes a touch-plate path through
 * PlatePos. Every other arm sends the point picked by the radio buttons through OrderItemPitch.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverTest.UIView.Common;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    using PropertyChanged;
    
    public partial class DeviceCalibrationSH : UserControl
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:命名样式", Justification = "<挂起>")]
        private void head_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        //手针选择改变
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:命名样式", Justification = "<挂起>")]
        private void ArmIdComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only arm indices 0 and 1 are mirrored into the head selection; higher indices leave
            // it as it is.
            if (this.head.SelectedIndex != this.idArmComboBox.SelectedIndex && this.idArmComboBox.SelectedIndex < 2)
                this.head.SelectedIndex = this.idArmComboBox.SelectedIndex;

            // Runs on every arm change, so the labels and R boxes follow the newly selected arm.
            ShowPlatePositions();
        }

        private void ShowPlatePositions()
        {
            // Both an arm and a plate must be selected; otherwise the text boxes keep their old
            // values.
            if (this.idArmComboBox.SelectedIndex < 0)
                return;

            if (this.listviewPlate.SelectedIndex < 0)
                return;

            // Arm 0 shows four plate positions. Other arms show two reference points and mark the
            // last two buttons as unused.
            if (this.idArmComboBox.SelectedIndex < 1)
            {
                this.rbPos1.Content = "Pos1";
                this.rbPos2.Content = "Pos2";
                this.rbPos3.Content = "Pos3";
                this.rbPos4.Content = "Pos4";
            }
            else
            {
                this.rbPos1.Content = "Ref1";
                this.rbPos2.Content = "Ref2";
                this.rbPos3.Content = "-";
                this.rbPos4.Content = "-";
            }

            // Single throws if no entry, or more than one entry, has Plated equal to the selected
            // row.
            PositionCoord coord = this.positionCoords.Single(p => p.Plated == this.listviewPlate.SelectedIndex);

            this.tbXMovePos1.Text = Math.Round(coord.Points["Pos1"].X, 3).ToString();
            this.tbYMovePos1.Text = Math.Round(coord.Points["Pos1"].Y, 3).ToString();
            this.tbZMovePos1.Text = Math.Round(coord.Points["Pos1"].Z, 3).ToString();
            // For arm 0 the R box is left blank, since that arm's rotation is not shown.
            this.tbRMovePos1.Text = (this.idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(coord.Points["Pos1"].R, 3).ToString());

            this.tbXMovePos2.Text = Math.Round(coord.Points["Pos2"].X, 3).ToString();
            this.tbYMovePos2.Text = Math.Round(coord.Points["Pos2"].Y, 3).ToString();
            this.tbZMovePos2.Text = Math.Round(coord.Points["Pos2"].Z, 3).ToString();
            this.tbRMovePos2.Text = (this.idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(coord.Points["Pos2"].R, 3).ToString());

            this.tbXMovePos3.Text = Math.Round(coord.Points["Pos3"].X, 3).ToString();
            this.tbYMovePos3.Text = Math.Round(coord.Points["Pos3"].Y, 3).ToString();
            this.tbZMovePos3.Text = Math.Round(coord.Points["Pos3"].Z, 3).ToString();
            this.tbRMovePos3.Text = (this.idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(coord.Points["Pos3"].R, 3).ToString());

            // A plate without Pos4 gets a zero point added to its shared entry, so the lookups
            // below cannot fail and later reads find it too.
            if (!coord.Points.ContainsKey("Pos4")) coord.Points.Add("Pos4", new Point3D(0, 0, 0, 0));
            this.tbXMovePos4.Text = Math.Round(coord.Points["Pos4"].X, 3).ToString();
            this.tbYMovePos4.Text = Math.Round(coord.Points["Pos4"].Y, 3).ToString();
            this.tbZMovePos4.Text = Math.Round(coord.Points["Pos4"].Z, 3).ToString();
            this.tbRMovePos4.Text = (this.idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(coord.Points["Pos4"].R, 3).ToString());
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:命名样式", Justification = "<挂起>")]
        private void platebtnSetP_Click(object sender, RoutedEventArgs e)
        {
            // The button needs an arm selection in both the batch and the single-plate case.
            if (this.idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show($"请选择不同的机械手");
                return;
            }

            // When checked, every plate is set and the list selection is ignored.
            if (this.chkPitchCheckAndApply.IsChecked == true)
            {
                bool save = true;
                // Plates are numbered from 1 up to columns times rows; for example, 12 columns and
                // 8 rows give P1 to P96.
                for (int i = 1; i <= MethodAction.Instance.PlateColCount * MethodAction.Instance.PlateRowCount; i++)
                {
                    // The loop stops at the first plate that fails, so later plates are not sent
                    // and one failure message is shown.
                    save &= SetPosPlate(i);
                    if (!save) break;
                }

                if (save)
                    MessageBox.Show("设置成功");
                else
                    MessageBox.Show("设置失败");
                return;
            }

            if (this.listviewPlate.SelectedIndex < 0)
            {
                var rs = MessageBox.Show("请选择设置位置板盘");
                return;

            }

            // The list row is 0-based, while SetPosPlate takes a 1-based plate number.
            if (SetPosPlate(this.listviewPlate.SelectedIndex + 1))
                MessageBox.Show("设置成功");
            else
                MessageBox.Show("设置失败");
        }

        /// <summary>
        /// Copies the four fields into a new object, so the point handed on is not the one stored
        /// in positionCoords.
        /// </summary>
        private Point3D ClonePoint(Point3D source)
        {
            return new Point3D
            {
                X = source.X,
                Y = source.Y,
                Z = source.Z,
                R = source.R
            };
        }

        private bool SetPosPlate(int a)
        {
            bool bv = false;

            // For arm index 0 the radio buttons are ignored. X, Y and R come from plate a's Pos1,
            // and Z is the arm's touch height minus the offset for plate a. For example, a touch
            // height of 50 and an offset of 2 give Z = 48.
            if (this.idArmComboBox.SelectedIndex == 0)
            {
                // The name sent to the driver is "P" followed by the 1-based plate number, for
                // example P3 for list row 2.
                string plateNo = string.Format("P{0}", a);
                PositionCoord coord = this.positionCoords.Single(p => p.Plated == a - 1);

                Point3D touchPoint = new Point3D
                {
                    X = coord.Points["Pos1"].X,
                    Y = coord.Points["Pos1"].Y,
                    Z = MethodAction.Instance.TipsTouchPlatePos[this.idArmComboBox.SelectedIndex] - (MethodAction.Instance.ZoffsetPosz)[a],
                    R = coord.Points["Pos1"].R
                };

                // Passes the configured row and column counts and two fixed float values along
                // with the touch point and the arm's id.
                bv = MethodAction.Instance.PlatePos(plateNo, touchPoint, null, null, MethodAction.Instance.ArmIds[this.idArmComboBox.SelectedIndex], MethodAction.Instance.PlateRowCount, MethodAction.Instance.PlateColCount, 14.4f, 11.25f);
                return bv;
            }

            // The name is built before any replacement, so the original plate number is kept even
            // when the coordinates come from another plate.
            string orederHotelOfPlateNo = string.Format("P{0}", a);

            // For example, if ReplacePlateNo maps 3 to 5, the name stays P3 but the point is read
            // from the entry with Plated 4.
            if (MethodAction.Instance.ReplacePlateNo.ContainsKey(a))
            {
                a = MethodAction.Instance.ReplacePlateNo[a];
            }

            // Plate numbers are 1-based and Plated is the list row, as in ShowPlatePositions.
            PositionCoord platcoord = this.positionCoords.Single(p => p.Plated == a - 1);

            // posIndex goes to OrderItemPitch along with the point, so it must match the radio
            // button that chose the point.
            int posIndex = 1;
            Point3D platCoordHaveJob;
            if (this.rbPos1.IsChecked == true)
            {
                posIndex = 1;
                platCoordHaveJob = ClonePoint(platcoord.Points["Pos1"]);
            }
            else if (this.rbPos2.IsChecked == true)
            {
                posIndex = 2;
                platCoordHaveJob = ClonePoint(platcoord.Points["Pos2"]);
            }
            else if (this.rbPos3.IsChecked == true)
            {
                posIndex = 3;
                platCoordHaveJob = ClonePoint(platcoord.Points["Pos3"]);
            }
            else if (this.rbPos4.IsChecked == true)
            {
                posIndex = 4;
                platCoordHaveJob = ClonePoint(platcoord.Points["Pos4"]);
            }
            else
            {
                // With no position chosen the method returns false, which in batch mode stops the
                // loop at the first plate.
                MessageBox.Show("请选择位置");
                return false;
            }

            // The combo box index selects the arm id from ArmIds, so the two lists must stay in
            // the same order.
            int armid = MethodAction.Instance.ArmIds[this.idArmComboBox.SelectedIndex];
            // The plate name, the copied point, the arm id and the position index are passed
            // together with fixed values for the remaining arguments.
            bv = MethodAction.Instance.OrderItemPitch(orederHotelOfPlateNo, platCoordHaveJob, armid, posIndex, 0, "行0列0", false, false, 0f, 0f);
            return bv;
        }
        
    }
}
