/*
 * Runs the teach-position part of a calibration screen. Three handlers move one named axis back
 * and forth through BRvNiLc1aE.MoveTo. The plate selection handler decides which of the Move,
 * Calculate and Check-and-Apply buttons are enabled, and it refills the area list from tO3N5eoUiD
 * for the chosen arm. The apply handler needs an arm, a plate and an area to be selected. It
 * copies the current axis readings into one named point of the matching tO3N5eoUiD entry and then
 * calls SaveCoords.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using MahApps.Metro;
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationLite200 : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        void RepeatMoveAxis1X_Click(object sender, RoutedEventArgs e)
        {
            // Runs 200 moves, to position 0 when i is even and to 60 when i is odd, which makes
            // 100 round trips. Each move to 0 is followed by a 1 s pause and each move to 60 by a
            // 3 s pause, so the pauses add up to 400 s.
            for (int i = 0; (i < 200); i++)
            {
                bool isEven = (i % 2) == 0;
                if (isEven)
                {
                    BRvNiLc1aE.MoveTo("AXIS_1_X", 0f, 100, true);
                    Thread.Sleep(1000);
                }
                else
                {
                    BRvNiLc1aE.MoveTo("AXIS_1_X", 60f, 100, true);
                    Thread.Sleep(3000);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void RepeatMoveAxis1Z_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same 200-step cycle as the X handler, here for "AXIS_1_Z".
            for (int i = 0; (i < 200); i++)
            {
                bool isEven = (i % 2) == 0;
                if (isEven)
                {
                    BRvNiLc1aE.MoveTo("AXIS_1_Z", 0f, 100, true);
                    Thread.Sleep(1000);
                }
                else
                {
                    BRvNiLc1aE.MoveTo("AXIS_1_Z", 60f, 100, true);
                    Thread.Sleep(3000);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void RepeatMoveAxis2Z_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same cycle again for "AXIS_2_Z"; the axis name is the only difference
            // between the three handlers.
            for (int i = 0; (i < 200); i++)
            {
                bool isEven = (i % 2) == 0;
                if (isEven)
                {
                    BRvNiLc1aE.MoveTo("AXIS_2_Z", 0f, 100, true);
                    Thread.Sleep(1000);
                }
                else
                {
                    BRvNiLc1aE.MoveTo("AXIS_2_Z", 60f, 100, true);
                    Thread.Sleep(3000);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ListviewPlate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A negative index means nothing is selected, so the handler leaves the buttons, the
            // plate text and the area list unchanged.
            bool Check = listviewPlate.SelectedIndex >= 0;
            if (!Check)
            {
                return;
            }

            // The "Reference" entry allows only Check and Apply; Move and Calculate are disabled
            // for it.
            if (listviewPlate.SelectedItem.ToString() == "Reference")
            {
                idBtnMoveTo.IsEnabled = false;
                idBtnCalculate.IsEnabled = false;
                idBtnCheckAndApply.IsEnabled = true;
            }
            else
            {
                // Plates numbered above HandCount × SensorCount can only be moved to. For example,
                // 2 hands and 4 sensors give 8: index 7 (plate 8) gives 8 > 8, which is false, so
                // all three buttons are enabled. Index 8 (plate 9) gives 9 > 8, so Calculate and
                // Check and Apply are disabled.
                bool outOfRange = Convert.ToInt32(listviewPlate.SelectedIndex + 1) > Convert.ToInt32(MethodAction.Instance.HandCount) * Convert.ToInt32(MethodAction.Instance.SensorCount);
                if (outOfRange)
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

            tbPlate.Text = listviewPlate.SelectedItem.ToString();
            // Lists only the Area values of entries whose Arm equals the text of the selected arm.
            cmbArea.ItemsSource = from t in tO3N5eoUiD.FindAll(p => p.Arm == (string)idArmComboBox.SelectedItem) select t.Area;
            // Picks the first area so that lvDataBinding and the apply step have an area to work with.
            if (cmbArea.Items != null && cmbArea.Items.Count > 0)
            {
                cmbArea.SelectedIndex = 0;
            }
            // Called last, after the plate text and the area selection have been updated.
            lvDataBinding();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyCurrentPosition_Click(object sender, RoutedEventArgs e)
        {
            float x;
            float y;
            float z;
            float r;

            // A missing selection stops the handler before any reading is taken or saved, with a
            // message naming what to select.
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
            if (cmbArea.SelectedIndex < 0)
            {
                MessageBox.Show("Please select an area.");
                return;
            }

            // Arm index 0 takes X with the first Y and Z axes and fixes R at 0. Any other arm
            // takes X with AxisPosGrabFB, AxisPosGrabUD and AxisPosGrabRotate.
            if (idArmComboBox.SelectedIndex == 0)
            {
                x = AxisPosX;
                y = AxisPosY1;
                z = AxisPosZ1;
                r = 0f;
            }
            else
            {
                x = AxisPosX;
                y = AxisPosGrabFB;
                z = AxisPosGrabUD;
                r = AxisPosGrabRotate;
            }

            // Any answer other than Yes leaves the stored points and the text boxes untouched.
            if (MessageBox.Show(string.Format("Apply position X={0}, Y={1}, Z={2}, R={3}?", new object[] { x, y, z, r }), "Confirm", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }

            // Single throws unless exactly one entry matches both the arm and the area, so a
            // missing or duplicated arm/area pair ends the apply with an exception.
            var item = tO3N5eoUiD.Single(s => s.Arm == (string)idArmComboBox.SelectedItem && s.Area == (string)cmbArea.SelectedItem);
            DriverLibrary.Point3D point;

            // The checked radio button picks the key: Pos1 is Center, Pos2 is Left, Pos3 is Up and
            // Pos4 is Down. The point is read, all four coordinates are overwritten, it is stored
            // back under the same key and its values are shown in that position's text boxes.
            if (rbPos1.IsChecked == true)
            {
                point = item.Points["Center"];
                point.X = x;
                point.Y = y;
                point.Z = z;
                point.R = r;
                item.Points["Center"] = point;
                tbXMovePos1.Text = x.ToString();
                tbYMovePos1.Text = y.ToString();
                tbZMovePos1.Text = z.ToString();
                tbRMovePos1.Text = r.ToString();
            }
            else if (rbPos2.IsChecked == true)
            {
                point = item.Points["Left"];
                point.X = x;
                point.Y = y;
                point.Z = z;
                point.R = r;
                item.Points["Left"] = point;
                tbXMovePos2.Text = x.ToString();
                tbYMovePos2.Text = y.ToString();
                tbZMovePos2.Text = z.ToString();
                tbRMovePos2.Text = r.ToString();
            }
            else if (rbPos3.IsChecked == true)
            {
                point = item.Points["Up"];
                point.X = x;
                point.Y = y;
                point.Z = z;
                point.R = r;
                item.Points["Up"] = point;
                tbXMovePos3.Text = x.ToString();
                tbYMovePos3.Text = y.ToString();
                tbZMovePos3.Text = z.ToString();
                tbRMovePos3.Text = r.ToString();
            }
            else if (rbPos4.IsChecked == true)
            {
                // Only "Down" is created when absent, with all-zero coordinates; Center, Left and
                // Up are read directly and must already exist.
                if (!item.Points.ContainsKey("Down"))
                {
                    item.Points.Add("Down", new Point3D(0, 0, 0, 0));
                }
                point = item.Points["Down"];
                point.X = x;
                point.Y = y;
                point.Z = z;
                point.R = r;
                item.Points["Down"] = point;
                tbXMovePos4.Text = x.ToString();
                tbYMovePos4.Text = y.ToString();
                tbZMovePos4.Text = z.ToString();
                tbRMovePos4.Text = r.ToString();
            }
            else
            {
                // With no position chosen, nothing is changed and SaveCoords is not called.
                return;
            }

            // Reached only after exactly one point has been updated.
            SaveCoords();
        }
    }
}
