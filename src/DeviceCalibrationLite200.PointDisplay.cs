/*
 * Handles two parts of the calibration view: a button that pauses or resumes all four axes of the
 * arm chosen in the head list, and a refresh that fills four rows of point coordinates and offsets
 * from stored calibration data. The pause handler reads its current state only from the button
 * caption, so that caption is the state kept between clicks. The refresh first reads the arm,
 * plate and area selections. It then finds the one PositionCoord in tO3N5eoUiD whose IdSite
 * matches the chosen area's eID in BRvNiLc1aE.seleAreaHost. Finally it copies four named points
 * into the text boxes, rounded to three decimals.
 */
using DriverManager;
using DriverTest.UIView.Common;
using DriverTest.Utils;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DriverLibrary;


namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationLite200.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationLite200 : UserControl
    {
        /// <summary>
        /// Toggles between resuming and pausing the selected arm. The caption is changed before the
        /// axis calls, so it flips even when a call returns false. A caption matching neither text
        /// leaves everything untouched.
        /// </summary>
        private void idBtnXYZPause_Click(object sender, RoutedEventArgs e)
        {
            bool m_Success = true;
            // The head list is zero-based, but the arm dictionary is looked up with the index plus
            // one, so head item 0 reads entry 1. The explicit cast throws if that entry is not an
            // AxisSet.
            AxisSet armSelect = (AxisSet)BRvNiLc1aE.idArmMotionDict[head.SelectedIndex + 1];

            if (this.idBtnXYZPause.Content.ToString().Equals("移动"))
            {
                this.idBtnXYZPause.Content = "暂停";
                // The non-short-circuit &= means each of the X, Y, Z and R axes is continued even
                // after an earlier call returns false.
                m_Success &= BRvNiLc1aE.ContinueAxis(armSelect.XAxis);
                m_Success &= BRvNiLc1aE.ContinueAxis(armSelect.YAxis);
                m_Success &= BRvNiLc1aE.ContinueAxis(armSelect.ZAxis);
                m_Success &= BRvNiLc1aE.ContinueAxis(armSelect.RAxis);
            }
            else if (this.idBtnXYZPause.Content.ToString().Equals("暂停"))
            {
                this.idBtnXYZPause.Content = "移动";
                // Axes are paused in the same X, Y, Z, R order used for continuing, and again
                // every call runs whatever the earlier results were.
                m_Success &= BRvNiLc1aE.PauseAxis(armSelect.XAxis);
                m_Success &= BRvNiLc1aE.PauseAxis(armSelect.YAxis);
                m_Success &= BRvNiLc1aE.PauseAxis(armSelect.ZAxis);
                m_Success &= BRvNiLc1aE.PauseAxis(armSelect.RAxis);
            }
        }

        /// <summary>
        /// Nothing is written unless both an arm and a plate are selected. The plate selection is
        /// not read beyond this check.
        /// </summary>
        private void lvDataBinding()
        {
            int areaIndex;
            PositionCoord posi;
            Point3D pos;

            if (this.idArmComboBox.SelectedIndex < 0)
            {
                return;
            }
            if (this.listviewPlate.SelectedIndex < 0)
            {
                return;
            }

            // Arm index 0 always uses area 0 and ignores cmbArea. Any other arm uses the area
            // chosen in cmbArea.
            areaIndex = 0;
            if (this.idArmComboBox.SelectedIndex < 1)
            {
                // For arm 0 the labels and offset texts come from nuRlIwnom6Tw5I2jlwu and the
                // offset boxes are hidden. The boxes still receive the point offsets further down.
                rbPos1.Content = nuRlIwnom6Tw5I2jlwu(2482);
                rbPos2.Content = nuRlIwnom6Tw5I2jlwu(2490);
                rbPos3.Content = nuRlIwnom6Tw5I2jlwu(2498);
                rbPos4.Content = nuRlIwnom6Tw5I2jlwu(2506);

                tbOffsetXMovePos1.Text = (string)nuRlIwnom6Tw5I2jlwu(2514);
                tbOffsetXMovePos2.Text = (string)nuRlIwnom6Tw5I2jlwu(2514);
                tbOffsetXMovePos3.Text = (string)nuRlIwnom6Tw5I2jlwu(2514);
                tbOffsetXMovePos4.Text = (string)nuRlIwnom6Tw5I2jlwu(2514);
                tbOffsetYMovePos1.Text = (string)nuRlIwnom6Tw5I2jlwu(2514);
                tbOffsetYMovePos2.Text = (string)nuRlIwnom6Tw5I2jlwu(2514);
                tbOffsetYMovePos3.Text = (string)nuRlIwnom6Tw5I2jlwu(2514);
                tbOffsetYMovePos4.Text = (string)nuRlIwnom6Tw5I2jlwu(2514);
                tbOffsetZMovePos1.Text = (string)nuRlIwnom6Tw5I2jlwu(2514);
                tbOffsetZMovePos2.Text = (string)nuRlIwnom6Tw5I2jlwu(2514);
                tbOffsetZMovePos3.Text = (string)nuRlIwnom6Tw5I2jlwu(2514);
                tbOffsetZMovePos4.Text = (string)nuRlIwnom6Tw5I2jlwu(2514);
                tbOffsetRMovePos1.Text = (string)nuRlIwnom6Tw5I2jlwu(2514);
                tbOffsetRMovePos2.Text = (string)nuRlIwnom6Tw5I2jlwu(2514);
                tbOffsetRMovePos3.Text = (string)nuRlIwnom6Tw5I2jlwu(2514);
                tbOffsetRMovePos4.Text = (string)nuRlIwnom6Tw5I2jlwu(2514);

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
                // Rows 2 to 4 share one label value here, while row 1 gets its own.
                rbPos1.Content = nuRlIwnom6Tw5I2jlwu(2524);
                rbPos2.Content = nuRlIwnom6Tw5I2jlwu(2532);
                rbPos3.Content = nuRlIwnom6Tw5I2jlwu(2532);
                rbPos4.Content = nuRlIwnom6Tw5I2jlwu(2532);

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

                // The offset boxes are already made visible at this point. An unselected area
                // therefore leaves them shown with whatever text they held before.
                if (this.cmbArea.SelectedIndex < 0)
                {
                    return;
                }
                areaIndex = this.cmbArea.SelectedIndex;
            }

            // Single throws if no PositionCoord has the area's eID, and also if more than one
            // does. The data must therefore hold exactly one entry for each area.
            posi = this.tO3N5eoUiD.Single(p => p.IdSite.Equals(BRvNiLc1aE.seleAreaHost[areaIndex].eID));

            pos = posi.Points[(string)nuRlIwnom6Tw5I2jlwu(1678)];
            // Example: an X of 12.34567 shows as 12.346. ToString follows the current culture, so
            // the decimal separator can differ between machines.
            tbXMovePos1.Text = Math.Round(pos.X, 3).ToString();
            tbYMovePos1.Text = Math.Round(pos.Y, 3).ToString();
            tbZMovePos1.Text = Math.Round(pos.Z, 3).ToString();
            // R is blanked for arm 0, while X, Y and Z are shown for every arm.
            tbRMovePos1.Text = this.idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(pos.R, 3).ToString();
            tbOffsetXMovePos1.Text = Math.Round(pos.offX, 3).ToString();
            tbOffsetYMovePos1.Text = Math.Round(pos.offY, 3).ToString();
            tbOffsetZMovePos1.Text = Math.Round(pos.offZ, 3).ToString();
            tbOffsetRMovePos1.Text = Math.Round(pos.offR, 3).ToString();

            pos = posi.Points[(string)nuRlIwnom6Tw5I2jlwu(1684)];
            tbXMovePos2.Text = Math.Round(pos.X, 3).ToString();
            tbYMovePos2.Text = Math.Round(pos.Y, 3).ToString();
            tbZMovePos2.Text = Math.Round(pos.Z, 3).ToString();
            tbRMovePos2.Text = this.idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(pos.R, 3).ToString();
            tbOffsetXMovePos2.Text = Math.Round(pos.offX, 3).ToString();
            tbOffsetYMovePos2.Text = Math.Round(pos.offY, 3).ToString();
            tbOffsetZMovePos2.Text = Math.Round(pos.offZ, 3).ToString();
            tbOffsetRMovePos2.Text = Math.Round(pos.offR, 3).ToString();

            pos = posi.Points[(string)nuRlIwnom6Tw5I2jlwu(1690)];
            tbXMovePos3.Text = Math.Round(pos.X, 3).ToString();
            tbYMovePos3.Text = Math.Round(pos.Y, 3).ToString();
            tbZMovePos3.Text = Math.Round(pos.Z, 3).ToString();
            tbRMovePos3.Text = this.idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(pos.R, 3).ToString();
            // Only the fourth point is created on demand. If its key is missing, a Point3D built
            // from zeros is added to posi.Points, which changes the stored collection and not just
            // the display. Rows 1 to 3 have no such check. Here pos still refers to the third
            // point, so the row 3 offsets below come from that point.
            if (!posi.Points.ContainsKey((string)nuRlIwnom6Tw5I2jlwu(1696)))
            {
                posi.Points.Add((string)nuRlIwnom6Tw5I2jlwu(1696), new Point3D(0f, 0f, 0f, 0f));
            }
            tbOffsetXMovePos3.Text = Math.Round(pos.offX, 3).ToString();
            tbOffsetYMovePos3.Text = Math.Round(pos.offY, 3).ToString();
            tbOffsetZMovePos3.Text = Math.Round(pos.offZ, 3).ToString();
            tbOffsetRMovePos3.Text = Math.Round(pos.offR, 3).ToString();

            // After the check above this lookup always finds an entry. A coordinate set with no
            // fourth point shows the values of the zero-built Point3D in row 4.
            pos = posi.Points[(string)nuRlIwnom6Tw5I2jlwu(1696)];
            tbXMovePos4.Text = Math.Round(pos.X, 3).ToString();
            tbYMovePos4.Text = Math.Round(pos.Y, 3).ToString();
            tbZMovePos4.Text = Math.Round(pos.Z, 3).ToString();
            tbRMovePos4.Text = this.idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(pos.R, 3).ToString();
            tbOffsetXMovePos4.Text = Math.Round(pos.offX, 3).ToString();
            tbOffsetYMovePos4.Text = Math.Round(pos.offY, 3).ToString();
            tbOffsetZMovePos4.Text = Math.Round(pos.offZ, 3).ToString();
            tbOffsetRMovePos4.Text = Math.Round(pos.offR, 3).ToString();
        }
    }
}
