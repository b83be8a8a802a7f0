/*
 * Handles the teach-and-edit buttons of the T200 calibration control. One button stores the arm's
 * live axis positions into the selected plate's numbered point, and the other applies the values
 * typed into that point's text boxes. Both first require an arm and a plate to be selected and a
 * Yes on a confirmation box. They then look up the plate's entry in positionList through
 * MatchesSelectedPlate1 and pick the point key from whichever of rbPos1 to rbPos4 is checked. The
 * fourth point is created at zero when absent, while the first three must already exist in Points,
 * and both handlers end by calling SaveTaughtPositions.
 */
using DriverLibrary;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationT200.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT200 : UserControl
    {
        /// <summary>
        /// Takes the current axis readings for the chosen arm and shows them in a Yes/No box. It
        /// then copies them into the selected point and its four text boxes before persisting.
        /// </summary>
        private void BtnSave_Click(object e, RoutedEventArgs o)
        {
            // SelectedIndex is -1 when nothing is chosen, so any negative value stops here with a
            // message.
            bool armNotSelected = idArmComboBox.SelectedIndex < 0;
            if (armNotSelected)
            {
                ShowMessage(@lan.gY0XLtGFv0[2230]);
                return;
            }

            bool plateNotSelected = listviewPlate.SelectedIndex < 0;
            if (plateNotSelected)
            {
                ShowMessage(@lan.gY0XLtGFv0[2252]);
                return;
            }

            float posX;
            float posY;
            float posZ;
            float posR;
            // Arm indexes 0 and 1 share the X axis but read their own Y and Z axes and have no
            // rotation, so R is fixed at 0. Every other index uses the grab axes, including
            // rotation.
            if (idArmComboBox.SelectedIndex == 0)
            {
                posX = AxisPosX;
                posY = AxisPosY1;
                posZ = AxisPosZ1;
                posR = 0;
            }
            else if (idArmComboBox.SelectedIndex == 1)
            {
                posX = AxisPosX;
                posY = AxisPosY2;
                posZ = AxisPosZ2;
                posR = 0;
            }
            else
            {
                posX = AxisPosX;
                posY = AxisPosGrabFB;
                posZ = AxisPosGrabUD;
                posR = AxisPosGrabRotate;
            }

            // The four values fill placeholders {0} to {3} of the format text in X, Y, Z, R order.
            // Any answer other than Yes leaves the stored points untouched.
            bool confirmed = MessageBox.Show(string.Format(@lan.gY0XLtGFv0[2288], new object[] { posX, posY, posZ, posR }), @lan.gY0XLtGFv0[2364], MessageBoxButton.YesNo) == MessageBoxResult.Yes;
            if (!confirmed)
            {
                return;
            }

            // The entry of the selected arm and plate, as the other teach jobs find it; Single
            // throws if there is no match or more than one, and this handler has no try/catch
            // around it.
            var coord = positionList.Single(MatchesSelectedPlate1);
            if (rbPos1.IsChecked == true)
            {
                // The indexer throws KeyNotFoundException if this key is missing from Points, and
                // nothing here catches it.
                DriverLibrary.Point3D point = coord.Points[@lan.gY0XLtGFv0[1678]];
                // The four helper calls receive X, Y, Z and R in that order, each applied to the
                // point read above.
                RhbeNctFQXYHEYIP19w(point, posX);
                YCW1kDtRJb1Nb80lQRV(point, posY);
                gjX2EttnG7gKxGQlxiL(point, posZ);
                p9KxwwtjE00FIByi4Pe(point, posR);
                // The point is stored back under the same key, so Points holds whatever the
                // helpers left in it.
                coord.Points[@lan.gY0XLtGFv0[1678]] = point;
                // The text boxes now show the saved values, so a later edit through the move
                // button starts from them.
                tbXMovePos1.Text = posX.ToString();
                tbYMovePos1.Text = posY.ToString();
                tbZMovePos1.Text = posZ.ToString();
                tbRMovePos1.Text = posR.ToString();
            }
            else if (rbPos2.IsChecked == true)
            {
                DriverLibrary.Point3D point = coord.Points[@lan.gY0XLtGFv0[1684]];
                RhbeNctFQXYHEYIP19w(point, posX);
                YCW1kDtRJb1Nb80lQRV(point, posY);
                gjX2EttnG7gKxGQlxiL(point, posZ);
                p9KxwwtjE00FIByi4Pe(point, posR);
                coord.Points[@lan.gY0XLtGFv0[1684]] = point;
                tbXMovePos2.Text = posX.ToString();
                tbYMovePos2.Text = posY.ToString();
                tbZMovePos2.Text = posZ.ToString();
                tbRMovePos2.Text = posR.ToString();
            }
            else if (rbPos3.IsChecked == true)
            {
                DriverLibrary.Point3D point = coord.Points[@lan.gY0XLtGFv0[1690]];
                RhbeNctFQXYHEYIP19w(point, posX);
                YCW1kDtRJb1Nb80lQRV(point, posY);
                gjX2EttnG7gKxGQlxiL(point, posZ);
                p9KxwwtjE00FIByi4Pe(point, posR);
                coord.Points[@lan.gY0XLtGFv0[1690]] = point;
                tbXMovePos3.Text = posX.ToString();
                tbYMovePos3.Text = posY.ToString();
                tbZMovePos3.Text = posZ.ToString();
                tbRMovePos3.Text = posR.ToString();
            }
            else if (rbPos4.IsChecked == true)
            {
                // Only the fourth point is created on demand, starting at (0, 0, 0, 0).
                if (!coord.Points.ContainsKey(@lan.gY0XLtGFv0[1696]))
                {
                    coord.Points.Add(@lan.gY0XLtGFv0[1696], new DriverLibrary.Point3D(0, 0, 0, 0));
                }
                DriverLibrary.Point3D point = coord.Points[@lan.gY0XLtGFv0[1696]];
                RhbeNctFQXYHEYIP19w(point, posX);
                YCW1kDtRJb1Nb80lQRV(point, posY);
                gjX2EttnG7gKxGQlxiL(point, posZ);
                p9KxwwtjE00FIByi4Pe(point, posR);
                coord.Points[@lan.gY0XLtGFv0[1696]] = point;
                tbXMovePos4.Text = posX.ToString();
                tbYMovePos4.Text = posY.ToString();
                tbZMovePos4.Text = posZ.ToString();
                tbRMovePos4.Text = posR.ToString();
            }
            else
            {
                // When no position button is checked, nothing is written and SaveTaughtPositions
                // is not called.
                return;
            }
            // Reached only after one of the four branches has updated a point.
            SaveTaughtPositions();
        }

        /// <summary>
        /// Reads the typed values from the checked point's text boxes, rounds them, and passes them
        /// to the same four helpers before persisting. Parse failures inside the try are shown as
        /// messages.
        /// </summary>
        private void BtnMove_Click(object e, RoutedEventArgs o)
        {
            bool armNotSelected = idArmComboBox.SelectedIndex < 0;
            if (armNotSelected)
            {
                ShowMessage(@lan.gY0XLtGFv0[2230]);
                return;
            }

            bool plateNotSelected = listviewPlate.SelectedIndex < 0;
            if (plateNotSelected)
            {
                ShowMessage(@lan.gY0XLtGFv0[2252]);
                return;
            }

            // Uses a fixed confirmation text, unlike save, which shows the numbers.
            bool confirmed = MessageBox.Show(@lan.gY0XLtGFv0[2372], @lan.gY0XLtGFv0[2364], MessageBoxButton.YesNo) == MessageBoxResult.Yes;
            if (!confirmed)
            {
                return;
            }

            // This lookup sits outside the try below, so a failed match is not turned into a
            // message.
            var coord = positionList.Single(MatchesSelectedPlate1);
            try
            {
                if (rbPos1.IsChecked == true)
                {
                    DriverLibrary.Point3D point = coord.Points[@lan.gY0XLtGFv0[1678]];
                    // Each value is parsed with the current culture, rounded to three decimals,
                    // and passed through a string to float. For example, "12.34567" becomes 12.346
                    // and then 12.346f. Empty or non-numeric text throws FormatException, which is
                    // caught below.
                    RhbeNctFQXYHEYIP19w(point, Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos1.Text), 3).ToString()));
                    YCW1kDtRJb1Nb80lQRV(point, Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos1.Text), 3).ToString()));
                    gjX2EttnG7gKxGQlxiL(point, Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos1.Text), 3).ToString()));
                    // R is taken from the text box only when the arm combo's text equals one
                    // particular entry of the text table. Otherwise 0 is used and the R text box
                    // is not parsed at all.
                    p9KxwwtjE00FIByi4Pe(point, Convert.ToSingle((idArmComboBox.Text == @lan.gY0XLtGFv0[2416] ? Math.Round(Convert.ToDouble(tbRMovePos1.Text), 3) : 0d).ToString()));
                }
                else if (rbPos2.IsChecked == true)
                {
                    DriverLibrary.Point3D point = coord.Points[@lan.gY0XLtGFv0[1684]];
                    RhbeNctFQXYHEYIP19w(point, Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos2.Text), 3).ToString()));
                    YCW1kDtRJb1Nb80lQRV(point, Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos2.Text), 3).ToString()));
                    gjX2EttnG7gKxGQlxiL(point, Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos2.Text), 3).ToString()));
                    p9KxwwtjE00FIByi4Pe(point, Convert.ToSingle((idArmComboBox.Text == @lan.gY0XLtGFv0[2416] ? Math.Round(Convert.ToDouble(tbRMovePos2.Text), 3) : 0d).ToString()));
                }
                else if (rbPos3.IsChecked == true)
                {
                    DriverLibrary.Point3D point = coord.Points[@lan.gY0XLtGFv0[1690]];
                    RhbeNctFQXYHEYIP19w(point, Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos3.Text), 3).ToString()));
                    YCW1kDtRJb1Nb80lQRV(point, Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos3.Text), 3).ToString()));
                    gjX2EttnG7gKxGQlxiL(point, Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos3.Text), 3).ToString()));
                    p9KxwwtjE00FIByi4Pe(point, Convert.ToSingle((idArmComboBox.Text == @lan.gY0XLtGFv0[2416] ? Math.Round(Convert.ToDouble(tbRMovePos3.Text), 3) : 0d).ToString()));
                }
                else if (rbPos4.IsChecked == true)
                {
                    // Same creation rule as in save: the fourth point starts at zero if it is
                    // absent.
                    bool missing = !coord.Points.ContainsKey(@lan.gY0XLtGFv0[1696]);
                    if (missing)
                    {
                        coord.Points.Add(@lan.gY0XLtGFv0[1696], new DriverLibrary.Point3D(0, 0, 0, 0));
                    }
                    DriverLibrary.Point3D point = coord.Points[@lan.gY0XLtGFv0[1696]];
                    RhbeNctFQXYHEYIP19w(point, Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos4.Text), 3).ToString()));
                    YCW1kDtRJb1Nb80lQRV(point, Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos4.Text), 3).ToString()));
                    gjX2EttnG7gKxGQlxiL(point, Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos4.Text), 3).ToString()));
                    p9KxwwtjE00FIByi4Pe(point, Convert.ToSingle((idArmComboBox.Text == @lan.gY0XLtGFv0[2416] ? Math.Round(Convert.ToDouble(tbRMovePos4.Text), 3) : 0d).ToString()));
                }
                else
                {
                    return;
                }
                // Reached only when all four parses succeed. If a later parse throws, the save is
                // skipped, but the helper calls that already ran on the point have taken effect.
                SaveTaughtPositions();
            }
            catch (Exception ex)
            {
                // Shows the exception's own message, which also covers failures thrown from
                // SaveTaughtPositions.
                ShowMessage(ex.Message);
            }
        }
    }
}
