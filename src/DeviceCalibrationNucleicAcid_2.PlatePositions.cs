/*
 * Pauses or resumes the four axes of the selected head, and fills four rows of position and offset
 * text boxes from the calibration entry chosen by the arm, plate and area selectors. The pause
 * button's caption serves as the only record of whether the axes are paused. RefreshPlatePositions
 * needs an arm and a plate selection. In single-arm mode it reads plate ID 0 and hides the offset
 * boxes. Otherwise it shows them and reads the ID given by the area selector. Each point's values
 * are rounded to three decimals for display.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DriverLibrary;

namespace DriverTest.UIView
{

    /// <summary>
    /// DeviceCalibrationNucleicAcid_2.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
        #region Events

        private void UpdateState()
        {
        }

        private void idBtnXYZPause_Click(object sender, RoutedEventArgs e)
        {
            bool res = true;
            // The head selector's index is zero-based and the axis sets are numbered from one, so
            // index 0 reads set 1.
            AxisSet axis = (AxisSet)_driver.GetAxisSet(head.SelectedIndex + 1);

            // The pause branch runs only when the caption equals the text from 2540.
            if (idBtnXYZPause.Content.ToString() == DGBqYYs6S5e230bjijZ(2540))
            {
                // The caption is switched only after the driver calls, and only when all of them
                // succeed, so a failed pause or resume leaves the button showing the old state.
                // Axes are paused in the order X, Y, Z, R. Because of the &= chaining, every axis
                // is still called after an earlier one fails.
                res &= _driver.AxisPause(axis.AxisX);
                res &= _driver.AxisPause(axis.AxisY);
                res &= _driver.AxisPause(axis.AxisZ);
                res &= _driver.AxisPause(axis.AxisR);
                if (res)
                    idBtnXYZPause.Content = DGBqYYs6S5e230bjijZ(2548);
            }
            else if (idBtnXYZPause.Content.ToString() == DGBqYYs6S5e230bjijZ(2548))
            {
                // The resume calls follow the same X, Y, Z, R order as the pause calls. res is
                // still true here because the pause branch did not run.
                res &= _driver.AxisResume(axis.AxisX);
                res &= _driver.AxisResume(axis.AxisY);
                res &= _driver.AxisResume(axis.AxisZ);
                res &= _driver.AxisResume(axis.AxisR);
                if (res)
                    idBtnXYZPause.Content = DGBqYYs6S5e230bjijZ(2540);
            }
        }

        #endregion


        #region Methods

        private void RefreshPlatePositions()
        {
            // Without an arm or plate selection the method returns before touching any box, so the
            // previous values stay on screen.
            if (idArmComboBox.SelectedIndex < 0)
            {
                return;
            }
            if (listviewPlate.SelectedIndex < 0)
            {
                return;
            }

            // PlateNo stays 0 in single-arm mode. Only the multi-arm branch replaces it with the
            // area index.
            int PlateNo = 0;
            // Arm index 0 means single arm. Any index of 1 or more takes the multi-arm branch.
            bool bSingleArm = idArmComboBox.SelectedIndex < 1;
            if (bSingleArm)
            {
                rbPos1.Content = DGBqYYs6S5e230bjijZ(2482);
                rbPos2.Content = DGBqYYs6S5e230bjijZ(2490);
                rbPos3.Content = DGBqYYs6S5e230bjijZ(2498);
                rbPos4.Content = DGBqYYs6S5e230bjijZ(2506);

                tbOffsetXMovePos1.Text = DGBqYYs6S5e230bjijZ(2514);
                tbOffsetXMovePos2.Text = DGBqYYs6S5e230bjijZ(2514);
                tbOffsetXMovePos3.Text = DGBqYYs6S5e230bjijZ(2514);
                tbOffsetXMovePos4.Text = DGBqYYs6S5e230bjijZ(2514);
                tbOffsetYMovePos1.Text = DGBqYYs6S5e230bjijZ(2514);
                tbOffsetYMovePos2.Text = DGBqYYs6S5e230bjijZ(2514);
                tbOffsetYMovePos3.Text = DGBqYYs6S5e230bjijZ(2514);
                tbOffsetYMovePos4.Text = DGBqYYs6S5e230bjijZ(2514);
                tbOffsetZMovePos1.Text = DGBqYYs6S5e230bjijZ(2514);
                tbOffsetZMovePos2.Text = DGBqYYs6S5e230bjijZ(2514);
                tbOffsetZMovePos3.Text = DGBqYYs6S5e230bjijZ(2514);
                tbOffsetZMovePos4.Text = DGBqYYs6S5e230bjijZ(2514);
                tbOffsetRMovePos1.Text = DGBqYYs6S5e230bjijZ(2514);
                tbOffsetRMovePos2.Text = DGBqYYs6S5e230bjijZ(2514);
                tbOffsetRMovePos3.Text = DGBqYYs6S5e230bjijZ(2514);
                tbOffsetRMovePos4.Text = DGBqYYs6S5e230bjijZ(2514);

                // The offset boxes are hidden, but their text is still filled from the point data
                // further down.
                tbOffsetXMovePos1.Visibility = Visibility.Hidden;
                tbOffsetXMovePos2.Visibility = Visibility.Hidden;
                tbOffsetXMovePos3.Visibility = Visibility.Hidden;
                tbOffsetXMovePos4.Visibility = Visibility.Hidden;
                tbOffsetYMovePos1.Visibility = Visibility.Hidden;
                tbOffsetYMovePos2.Visibility = Visibility.Hidden;
                tbOffsetYMovePos3.Visibility = Visibility.Hidden;
                tbOffsetYMovePos4.Visibility = Visibility.Hidden;
                tbOffsetZMovePos1.Visibility = Visibility.Hidden;
                tbOffsetZMovePos2.Visibility = Visibility.Hidden;
                tbOffsetZMovePos3.Visibility = Visibility.Hidden;
                tbOffsetZMovePos4.Visibility = Visibility.Hidden;
                tbOffsetRMovePos1.Visibility = Visibility.Hidden;
                tbOffsetRMovePos2.Visibility = Visibility.Hidden;
                tbOffsetRMovePos3.Visibility = Visibility.Hidden;
                tbOffsetRMovePos4.Visibility = Visibility.Hidden;
            }
            else
            {
                // The third and fourth position buttons get the same caption, 2532.
                rbPos1.Content = DGBqYYs6S5e230bjijZ(3758);
                rbPos2.Content = DGBqYYs6S5e230bjijZ(3770);
                rbPos3.Content = DGBqYYs6S5e230bjijZ(2532);
                rbPos4.Content = DGBqYYs6S5e230bjijZ(2532);

                tbOffsetXMovePos1.Visibility = Visibility.Visible;
                tbOffsetXMovePos2.Visibility = Visibility.Visible;
                tbOffsetXMovePos3.Visibility = Visibility.Visible;
                tbOffsetXMovePos4.Visibility = Visibility.Visible;
                tbOffsetYMovePos1.Visibility = Visibility.Visible;
                tbOffsetYMovePos2.Visibility = Visibility.Visible;
                tbOffsetYMovePos3.Visibility = Visibility.Visible;
                tbOffsetYMovePos4.Visibility = Visibility.Visible;
                tbOffsetZMovePos1.Visibility = Visibility.Visible;
                tbOffsetZMovePos2.Visibility = Visibility.Visible;
                tbOffsetZMovePos3.Visibility = Visibility.Visible;
                tbOffsetZMovePos4.Visibility = Visibility.Visible;
                tbOffsetRMovePos1.Visibility = Visibility.Visible;
                tbOffsetRMovePos2.Visibility = Visibility.Visible;
                tbOffsetRMovePos3.Visibility = Visibility.Visible;
                tbOffsetRMovePos4.Visibility = Visibility.Visible;

                // In multi-arm mode, with no area chosen, the method stops after making the offset
                // boxes visible. The boxes then show whatever values they held before.
                if (cmbArea.SelectedIndex < 0)
                {
                    return;
                }
                // The area index is used directly as the calibration ID; for example, area index 2
                // selects the entry whose ID is 2.
                PlateNo = cmbArea.SelectedIndex;
            }

            // Single throws InvalidOperationException when no entry has this ID or when more than
            // one does. The plate list selection is only checked above and is not used for this
            // lookup.
            var item = System.Linq.Enumerable.Single(CalibrationData, coord => coord.ID == PlateNo);

            // The first three point keys are read without a presence check. Only the fourth key
            // gets one.
            Point3D point = item.Points[DGBqYYs6S5e230bjijZ(1678)];
            // Values are rounded to three decimals before display; for example, 12.34567 shows as
            // 12.346. ToString uses the current culture's decimal separator.
            tbXMovePos1.Text = Math.Round(point.X, 3).ToString();
            tbYMovePos1.Text = Math.Round(point.Y, 3).ToString();
            tbZMovePos1.Text = Math.Round(point.Z, 3).ToString();
            // R is left blank in single-arm mode, matching the same index test used to pick the
            // mode.
            tbRMovePos1.Text = idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(point.R, 3).ToString();
            tbOffsetXMovePos1.Text = Math.Round(point.OffsetX, 3).ToString();
            tbOffsetYMovePos1.Text = Math.Round(point.OffsetY, 3).ToString();
            tbOffsetZMovePos1.Text = Math.Round(point.OffsetZ, 3).ToString();
            tbOffsetRMovePos1.Text = Math.Round(point.OffsetR, 3).ToString();

            point = item.Points[DGBqYYs6S5e230bjijZ(1684)];
            tbXMovePos2.Text = Math.Round(point.X, 3).ToString();
            tbYMovePos2.Text = Math.Round(point.Y, 3).ToString();
            tbZMovePos2.Text = Math.Round(point.Z, 3).ToString();
            tbRMovePos2.Text = idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(point.R, 3).ToString();
            tbOffsetXMovePos2.Text = Math.Round(point.OffsetX, 3).ToString();
            tbOffsetYMovePos2.Text = Math.Round(point.OffsetY, 3).ToString();
            tbOffsetZMovePos2.Text = Math.Round(point.OffsetZ, 3).ToString();
            tbOffsetRMovePos2.Text = Math.Round(point.OffsetR, 3).ToString();

            point = item.Points[DGBqYYs6S5e230bjijZ(1690)];
            tbXMovePos3.Text = Math.Round(point.X, 3).ToString();
            tbYMovePos3.Text = Math.Round(point.Y, 3).ToString();
            tbZMovePos3.Text = Math.Round(point.Z, 3).ToString();
            tbRMovePos3.Text = idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(point.R, 3).ToString();
            // When the fourth key is missing, an all-zero point is added to the calibration entry
            // itself. The read below then shows zeros, and the entry keeps that point afterwards.
            if (!item.Points.ContainsKey(DGBqYYs6S5e230bjijZ(1696)))
            {
                item.Points.Add(DGBqYYs6S5e230bjijZ(1696), new Point3D(0f, 0f, 0f, 0f));
            }
            // point still refers to the third position here, so row 3's offsets come from the
            // third point, not the one just added.
            tbOffsetXMovePos3.Text = Math.Round(point.OffsetX, 3).ToString();
            tbOffsetYMovePos3.Text = Math.Round(point.OffsetY, 3).ToString();
            tbOffsetZMovePos3.Text = Math.Round(point.OffsetZ, 3).ToString();
            tbOffsetRMovePos3.Text = Math.Round(point.OffsetR, 3).ToString();

            // This key is present by now, either from the data or from the insertion above.
            point = item.Points[DGBqYYs6S5e230bjijZ(1696)];
            tbXMovePos4.Text = Math.Round(point.X, 3).ToString();
            tbYMovePos4.Text = Math.Round(point.Y, 3).ToString();
            tbZMovePos4.Text = Math.Round(point.Z, 3).ToString();
            // Row 4 follows the same rules as the other rows: R is blank for a single arm, and
            // offsets are filled even when hidden.
            tbRMovePos4.Text = idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(point.R, 3).ToString();
            tbOffsetXMovePos4.Text = Math.Round(point.OffsetX, 3).ToString();
            tbOffsetYMovePos4.Text = Math.Round(point.OffsetY, 3).ToString();
            tbOffsetZMovePos4.Text = Math.Round(point.OffsetZ, 3).ToString();
            tbOffsetRMovePos4.Text = Math.Round(point.OffsetR, 3).ToString();
        }

        #endregion
    }
}
