/*
 * Event handlers for a calibration view on a user control. One button runs 200 timed Z-axis moves
 * on a pool thread. Selecting a plate entry shows its text, sets which of three action buttons are
 * enabled and refreshes the point rows. A third handler copies the current axis readings for the
 * chosen arm into the selected plate's Pos1–Pos4 point after a Yes/No confirmation, mirrors them
 * into that point's text boxes, and only then calls TgsDIu1cP3.
 */
using DriverLib.Engine;
using DriverLibrary;
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationX3 : UserControl
    {
        private async void idMoveCenterOne_Btn(object sender, System.Windows.RoutedEventArgs e)
        {
            // Runs on a pool thread, so the screen stays responsive while all 200 moves finish,
            // which is about 100 × 1 s + 100 × 3 s = 400 s of sleep alone; the button stays
            // disabled until they end.
            var index = 0;
            bool isSleep = false;
            bool isLoop = false;
            ((UIElement)sender).IsEnabled = false;
            await System.Threading.Tasks.Task.Run(() =>
            {
            while (true)
            {
                isLoop = index < 200;
                if (!isLoop) break;

                // Even indices (0, 2, …) pause 1 s after the move and odd indices pause 3 s; both
                // branches issue the same MoveAxis call with the same arguments.
                isSleep = index % 2 == 0;
                if (isSleep)
                {
                    e7ZRJCK0qg.MoveAxis("Z", 0f, 100, true);
                    Thread.Sleep(1000);
                }
                else
                {
                    e7ZRJCK0qg.MoveAxis("Z", 0f, 100, true);
                    Thread.Sleep(3000);
                }
                index++;
            }
            });
            ((UIElement)sender).IsEnabled = true;
        }

        //--MethodAction--移动到选定位置
        private void btMoveTo_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        private void TextBoxTextChanged_1(object sender, TextChangedEventArgs e)
        {
        }

        //---MethodAction---当选中一个变化时，显示到界面
        private void onPlateSelectedChanged(object sender, SelectionChangedEventArgs e)
        {
            var positionDef5 = false;

            // SelectedIndex is -1 when the selection is cleared, so the handler then leaves the
            // buttons, the plate text and the point rows unchanged.
            if (listviewPlate.SelectedIndex >= 0)
            {
                // An entry whose text starts with "1,1" leaves only the check-and-apply button
                // enabled, whatever its index.
                var pos1Name = listviewPlate.SelectedValue.ToString().StartsWith("1,1");

                if (pos1Name)
                {
                    idBtnMoveTo.IsEnabled = false;
                    idBtnCalculate.IsEnabled = false;
                    idBtnCheckAndApply.IsEnabled = true;
                }
                else
                {
                    // The grid holds GetLengthY × GetLengthX entries; for example, with 8 and 12
                    // that is 96, so index 95 gives 96 > 96, false, and enables all three buttons,
                    // while index 96 gives 97 > 96, true, and enables only the move button.
                    positionDef5 = listviewPlate.SelectedIndex + 1 >
                                   MethodAction.Instance.GetLengthY() * MethodAction.Instance.GetLengthX();

                    if (positionDef5)
                    {
                        idBtnMoveTo.IsEnabled = true;
                        idBtnCalculate.IsEnabled = false;
                        idBtnCheckAndApply.IsEnabled = false;
                    }
                    else
                    {
                        idBtnMoveTo.IsEnabled = true;
                        idBtnCalculate.IsEnabled = true;
                        idBtnCheckAndApply.IsEnabled = true;
                    }
                }

                tbPlate.Text = listviewPlate.SelectedValue.ToString();
                RefreshPointRows();
            }
        }

        //---MethodAction---把当前轴位置写入选中的点
        private void btnApplyAxisPos_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("Please select an arm.");
                return;
            }

            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("Please select a plate position.");
                return;
            }

            Single posX;
            Single posY;
            Single posZ;
            Single posR;
            // Arm index 0 takes AxisPosY1 and AxisPosZ1 with rotation fixed at 0; any other arm
            // takes the grab front/back, up/down and rotate readings. X is shared by both arms.
            if (idArmComboBox.SelectedIndex == 0)
            {
                posX = AxisPosX;
                posY = AxisPosY1;
                posZ = AxisPosZ1;
                posR = 0f;
            }
            else
            {
                posX = AxisPosX;
                posY = AxisPosGrabFB;
                posZ = AxisPosGrabUD;
                posR = AxisPosGrabRotate;
            }

            var message = string.Format("X: {0}, Y: {1}, Z: {2}, R: {3}", new object[] { posX, posY, posZ, posR });
            // Answering No returns before any point or text box is changed.
            var confirmed = MessageBox.Show(message, "Confirm", MessageBoxButton.YesNo) == MessageBoxResult.Yes;
            if (!confirmed)
                return;

            // LINQ Single throws InvalidOperationException if no entry, or more than one,
            // satisfies MatchesSelectedPlate.
            var positionCoord = FXrRo5NhQH.Single(MatchesSelectedPlate);
            Point3D point;

            // The radio buttons are tested in order Pos1 to Pos4, and the first one checked is
            // written. If none is checked, the handler returns without updating anything or
            // calling TgsDIu1cP3.
            if (rbPos1.IsChecked.HasValue && rbPos1.IsChecked.Value)
            {
                // The point is read, updated and stored back under the same key. Pos1–Pos3 are
                // read without a ContainsKey check, so those keys must already exist.
                point = positionCoord.Points["Pos1"];
                point.X = posX;
                point.Y = posY;
                point.Z = posZ;
                point.R = posR;
                positionCoord.Points["Pos1"] = point;

                // The text boxes receive ToString output of the values just stored, so the visible
                // rows match the updated point.
                tbXMovePos1.Text = posX.ToString();
                tbYMovePos1.Text = posY.ToString();
                tbZMovePos1.Text = posZ.ToString();
                tbRMovePos1.Text = posR.ToString();
            }
            else if (rbPos2.IsChecked.HasValue && rbPos2.IsChecked.Value)
            {
                point = positionCoord.Points["Pos2"];
                point.X = posX;
                point.Y = posY;
                point.Z = posZ;
                point.R = posR;
                positionCoord.Points["Pos2"] = point;

                tbXMovePos2.Text = posX.ToString();
                tbYMovePos2.Text = posY.ToString();
                tbZMovePos2.Text = posZ.ToString();
                tbRMovePos2.Text = posR.ToString();
            }
            else if (rbPos3.IsChecked.HasValue && rbPos3.IsChecked.Value)
            {
                point = positionCoord.Points["Pos3"];
                point.X = posX;
                point.Y = posY;
                point.Z = posZ;
                point.R = posR;
                positionCoord.Points["Pos3"] = point;

                tbXMovePos3.Text = posX.ToString();
                tbYMovePos3.Text = posY.ToString();
                tbZMovePos3.Text = posZ.ToString();
                tbRMovePos3.Text = posR.ToString();
            }
            else if (rbPos4.IsChecked.HasValue && rbPos4.IsChecked.Value)
            {
                // Only Pos4 is created on demand, as a point with all four coordinates at 0 that
                // is then overwritten below.
                if (!positionCoord.Points.ContainsKey("Pos4"))
                    positionCoord.Points.Add("Pos4", new Point3D(0f, 0f, 0f, 0f));

                point = positionCoord.Points["Pos4"];
                point.X = posX;
                point.Y = posY;
                point.Z = posZ;
                point.R = posR;
                positionCoord.Points["Pos4"] = point;

                tbXMovePos4.Text = posX.ToString();
                tbYMovePos4.Text = posY.ToString();
                tbZMovePos4.Text = posZ.ToString();
                tbRMovePos4.Text = posR.ToString();
            }
            else
            {
                return;
            }

            // Reached only after one of the four points has been written.
            TgsDIu1cP3();
        }
    }
}
