/*
 * Handles buttons and plate-list selection on an arm calibration view. Two buttons swing the
 * hand-rotate axis back and forth between two positions. Selecting a plate entry enables or
 * disables the move, calculate and check buttons, then shows that plate through OnPlateChanged.
 * The calculate-and-apply handler picks axis readings based on the chosen arm and asks for
 * confirmation. It then writes the readings into the taught point picked by a radio button,
 * mirrors them into that point's text boxes and calls SaveContactSettings.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using MahApps.Metro.Controls;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using DriverTest.UIView.Common;
using PropertyChanged;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX9.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX9 : UserControl
    {
        /// <summary>
        /// Makes 200 moves of the hand-rotate axis, passing 100 and true to each SingleMove call.
        /// Even steps go to 0 and wait 1000; odd steps go to 60 and wait 3000. That is 100 round
        /// trips, and step 199 is odd, so the axis ends at 60.
        /// </summary>
        private void btnFrontMoveStep1_Click(object sender, RoutedEventArgs e)
        {
            int numStep = 0;
            for (; numStep < 200; numStep++)
            {
                if (numStep % 2 == 0)
                {
                    wkfGRk1wBP.SingleMove((int)AxisEnum.Hand_Rotate, 0, 100, true);
                    DelayHelper.Delay(1000);
                }
                else
                {
                    wkfGRk1wBP.SingleMove((int)AxisEnum.Hand_Rotate, 60, 100, true);
                    DelayHelper.Delay(3000);
                }
            }
        }

        /// <summary>
        /// Runs the same 200-step alternation as the front button, again ending at 60 after step
        /// 199.
        /// </summary>
        private void btnBackMoveStep1_Click(object sender, RoutedEventArgs e)
        {
            int numStep = 0;
            for (; numStep < 200; numStep++)
            {
                if (numStep % 2 == 0)
                {
                    wkfGRk1wBP.SingleMove((int)AxisEnum.Hand_Rotate, 0, 100, true);
                    DelayHelper.Delay(1000);
                }
                else
                {
                    wkfGRk1wBP.SingleMove((int)AxisEnum.Hand_Rotate, 60, 100, true);
                    DelayHelper.Delay(3000);
                }
            }
        }


        private void btnReset_Click(object sender, RoutedEventArgs e)
        {

        }

        private void tbRFIDIDArreyToItemEditor_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// Button states are set from the plate list's selection. With no entry selected, the
        /// method returns and nothing changes.
        /// </summary>
        private void idArmComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool ok = listviewPlate.SelectedIndex >= 0;
            if (!ok)
            {
                return;
            }

            // The "SPECIAL_ITEM" entry disables moving and calculating and leaves only
            // check-and-apply enabled.
            bool isSpecialItem = listviewPlate.SelectedItem.ToString() == "SPECIAL_ITEM";
            if (isSpecialItem)
            {
                idBtnMoveTo.IsEnabled = false;
                idBtnCalculate.IsEnabled = false;
                idBtnCheckAndApply.IsEnabled = true;
            }
            else
            {
                // Compares the entry's 1-based position against Lattices * PlateNum. For example,
                // with 4 and 3 the limit is 12: index 11 keeps all three buttons enabled, while
                // index 12 gives position 13, which allows only move-to.
                bool ok2 = listviewPlate.SelectedIndex + 1 > MethodAction.Instance.Lattices * MethodAction.Instance.PlateNum;

                if (!ok2)
                {
                    idBtnMoveTo.IsEnabled = true;
                    idBtnCalculate.IsEnabled = true;
                    idBtnCheckAndApply.IsEnabled = true;
                }
                else
                {
                    idBtnMoveTo.IsEnabled = true;
                    idBtnCalculate.IsEnabled = false;
                    idBtnCheckAndApply.IsEnabled = false;
                }
            }

            // The plate text is set before OnPlateChanged, which shows the plate's taught points.
            tbPlate.Text = listviewPlate.SelectedItem.ToString();
            OnPlateChanged();
        }


        /// <summary>
        /// Copies the current axis readings into one taught point of the selected plate's
        /// coordinate entry, after the user confirms.
        /// </summary>
        private void btnCalculateAndApply_Click(object sender, RoutedEventArgs e)
        {
            // The arm and plate must both be selected before any reading is taken; otherwise the
            // user is told which is missing.
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("Please select an arm.");
                return;
            }
            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("Please select a plate.");
                return;
            }

            float x = 0, y = 0, z = 0, angle = 0;
            // Index 0 takes X, Y1 and Z1 with the angle fixed at 0. Any other arm takes X plus the
            // grab front/back, up/down and rotate readings.
            bool LeftOrRight = (idArmComboBox.SelectedIndex == 0);
            if (LeftOrRight)
            {
                x = AxisPosX;
                y = AxisPosY1;
                z = AxisPosZ1;
                angle = 0;
            }
            else
            {
                x = AxisPosX;
                y = AxisPosGrabFB;
                z = AxisPosGrabUD;
                angle = AxisPosGrabRotate;
            }

            // The dialog shows each value with five decimals, so 12.5 appears as 12.50000. Any
            // answer but Yes leaves everything unchanged.
            MessageBoxResult result = MessageBox.Show($"The calculation result is that *X pos={x:F5}*Y pos={y:F5}*z pos{z:F5}*r pos{angle:F5}.Are you sure you want to change it?", "Calculate Confirmation", MessageBoxButton.YesNo);

            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            // Exactly one coordinate entry must match the plate number (the plate's place in the
            // list, from 1). Otherwise this throws before anything is written.
            PositionCoord positionCoord = v8aGWtmx0N.Single(a => a.Plate == listviewPlate.SelectedIndex + 1);
            // Each branch reads the point stored under its key and sets X, Y, Z and R. It stores
            // the point back under the same key, then fills that position's four text boxes using
            // default float formatting rather than the dialog's five-decimal form.
            Point3D point3D1;
            if (rbPos1.IsChecked == true)
            {
                point3D1 = positionCoord.Points["SitePointA"];
                point3D1.X = x;
                point3D1.Y = y;
                point3D1.Z = z;
                point3D1.R = angle;
                positionCoord.Points["SitePointA"] = point3D1;
                tbXMovePos1.Text = x.ToString();
                tbYMovePos1.Text = y.ToString();
                tbZMovePos1.Text = z.ToString();
                tbRMovePos1.Text = angle.ToString();
            }
            else if (rbPos2.IsChecked == true)
            {
                point3D1 = positionCoord.Points["SitePointB"];
                point3D1.X = x;
                point3D1.Y = y;
                point3D1.Z = z;
                point3D1.R = angle;
                positionCoord.Points["SitePointB"] = point3D1;
                tbXMovePos2.Text = x.ToString();
                tbYMovePos2.Text = y.ToString();
                tbZMovePos2.Text = z.ToString();
                tbRMovePos2.Text = angle.ToString();
            }
            else if (rbPos3.IsChecked == true)
            {
                point3D1 = positionCoord.Points["MpPreLoadPos"];
                point3D1.X = x;
                point3D1.Y = y;
                point3D1.Z = z;
                point3D1.R = angle;
                positionCoord.Points["MpPreLoadPos"] = point3D1;
                tbXMovePos3.Text = x.ToString();
                tbYMovePos3.Text = y.ToString();
                tbZMovePos3.Text = z.ToString();
                tbRMovePos3.Text = angle.ToString();
            }
            else if (rbPos4.IsChecked == true)
            {
                // Only this key is created when absent, starting at (0, 0, 0, 0) before being
                // overwritten. The other three keys must already exist.
                bool IsAdd = !positionCoord.Points.ContainsKey("RobLeftMpPostPos");
                if (IsAdd)
                {
                    positionCoord.Points.Add("RobLeftMpPostPos", new Point3D(0, 0, 0, 0));
                }
                point3D1 = positionCoord.Points["RobLeftMpPostPos"];
                point3D1.X = x;
                point3D1.Y = y;
                point3D1.Z = z;
                point3D1.R = angle;
                positionCoord.Points["RobLeftMpPostPos"] = point3D1;
                tbXMovePos4.Text = x.ToString();
                tbYMovePos4.Text = y.ToString();
                tbZMovePos4.Text = z.ToString();
                tbRMovePos4.Text = angle.ToString();
            }
            else
            {
                // With no position radio button checked, the user may already have confirmed, yet
                // nothing is written or saved.
                return;
            }

            // Saving happens only after one point was updated and its text boxes were filled.
            SaveContactSettings();
        }
    }
}
