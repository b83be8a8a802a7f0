/*
 * Handles the plate teaching controls of the calibration view. Choosing a plate sets which action
 * buttons are enabled, fills the plate text box and reloads its move positions. The save handler
 * copies the current axis positions into one of four teach slots for the selected plate, updates
 * that slot's text boxes and then persists the position configuration. It relies on
 * listPositionCoord already holding an entry for the selected plate. Three buttons drive the grab
 * rotate axis back and forth on a background task, and another opens a method window.
 */
using DriverLib.Dao;
using DriverLib.Device;
using DriverLibrary;
using DriverManager;
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationHXFX.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationHXFX : UserControl
    {
        private void ButtonMethod_Click(object sender, RoutedEventArgs e)
        {
            // Show is modeless, so this view stays usable and each click opens another window.
            MethodWindow methodWindow = new MethodWindow();
            methodWindow.Show();
        }

        private async void button8_Click(object sender, RoutedEventArgs e)
        {
            // The loop runs on a pool thread so the window stays responsive; the button stays
            // disabled until it ends.
            ((UIElement)sender).IsEnabled = false;
            await Task.Run(() =>
            {
                // Runs 200 steps. Even steps pass 0 to the grab rotate axis and wait one second;
                // odd steps pass 60 and wait three seconds. A run is 100 back-and-forth cycles
                // with at least 400 seconds of sleep alone.
                int i = 0;
                while (i < 200)
                {
                    if (0 == i % 2)
                    {
                        idAxis.Axes_V_Rotate(Convert.ToInt32(DriverAxisNameHXFX.Axis_GrabRotate), 0, 100, true);
                        Thread.Sleep(1000);
                    }
                    else
                    {
                        idAxis.Axes_V_Rotate(Convert.ToInt32(DriverAxisNameHXFX.Axis_GrabRotate), 60, 100, true);
                        Thread.Sleep(3000);
                    }
                    i++;
                }
            });
            ((UIElement)sender).IsEnabled = true;
        }

        private async void button4_Click(object sender, RoutedEventArgs e)
        {
            // The loop runs on a pool thread so the window stays responsive; the button stays
            // disabled until it ends.
            ((UIElement)sender).IsEnabled = false;
            await Task.Run(() =>
            {
                // Same 200-step alternation between 0 and 60 as the handler above, with the same
                // one and three second waits.
                int i = 0;
                while (i < 200)
                {
                    if (0 == i % 2)
                    {
                        idAxis.Axes_V_Rotate(Convert.ToInt32(DriverAxisNameHXFX.Axis_GrabRotate), 0, 100, true);
                        Thread.Sleep(1000);
                    }
                    else
                    {
                        idAxis.Axes_V_Rotate(Convert.ToInt32(DriverAxisNameHXFX.Axis_GrabRotate), 60, 100, true);
                        Thread.Sleep(3000);
                    }
                    i++;
                }
            });
            ((UIElement)sender).IsEnabled = true;
        }

        private async void button9_Click(object sender, RoutedEventArgs e)
        {
            // The loop runs on a pool thread so the window stays responsive; the button stays
            // disabled until it ends.
            ((UIElement)sender).IsEnabled = false;
            await Task.Run(() =>
            {
                // Same 200-step alternation between 0 and 60, with the same one and three second
                // waits.
                int i = 0;
                while (i < 200)
                {
                    if (0 == i % 2)
                    {
                        idAxis.Axes_V_Rotate(Convert.ToInt32(DriverAxisNameHXFX.Axis_GrabRotate), 0, 100, true);
                        Thread.Sleep(1000);
                    }
                    else
                    {
                        idAxis.Axes_V_Rotate(Convert.ToInt32(DriverAxisNameHXFX.Axis_GrabRotate), 60, 100, true);
                        Thread.Sleep(3000);
                    }
                    i++;
                }
            });
            ((UIElement)sender).IsEnabled = true;
        }

        private void Button10_Click(object sender, RoutedEventArgs e)
        {
        }
        private void listviewPlate_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void listviewPlate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A negative index means nothing is selected, for example after the selection is
            // cleared, so the buttons and plate text keep their previous state.
            if (listviewPlate.SelectedIndex < 0)
            {
                return;
            }

            // The Transit entry can only be checked and applied, so moving to it and calculating
            // are turned off. Every other plate enables all three buttons.
            if (listviewPlate.SelectedItem.ToString().Equals("Transit"))
            {
                idBtnMoveTo.IsEnabled = false;
                idBtnCalculate.IsEnabled = false;
                idBtnCheckAndApply.IsEnabled = true;
            }
            else
            {
                idBtnMoveTo.IsEnabled = true;
                idBtnCalculate.IsEnabled = true;
                idBtnCheckAndApply.IsEnabled = true;
            }

            tbPlate.Text = listviewPlate.SelectedItem.ToString();
            LoadMovePositions();
        }


        private void button11_Click(object sender, RoutedEventArgs e)
        {
            float x, y, z, r;

            // Both an arm and a plate must be chosen first; otherwise a message names what is
            // missing and nothing changes.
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

            // Arm indices 0 to 2 take X with AxisPosY1 and AxisPosZ1 and store R as 0. Any other
            // index takes X with AxisPosGrabFB, AxisPosGrabUD and AxisPosGrabRotate, so index 3
            // stores the grab rotate position as R.
            if (idArmComboBox.SelectedIndex == 0 || idArmComboBox.SelectedIndex == 1 || idArmComboBox.SelectedIndex == 2)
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

            // The values are read before the prompt, so axis movement while the dialog is open
            // does not change what is saved. Any answer other than Yes stops before anything
            // changes.
            if (MessageBox.Show(string.Format("Save Pos: {0}; {1}; {2}; {3};", x, y, z, r), "Notes", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }

            // Single requires exactly one coordinate entry whose plate name equals the selected plate
            // text. Otherwise it throws and nothing is stored.
            DriverTest.UIView.Common.PositionCoord sPositionCoord = listPositionCoord.Single(s => s.PlateName == listviewPlate.SelectedItem.ToString());

            // The first checked radio button picks the slot. Pos1 to Pos3 are read with the
            // indexer, which throws if the plate has no such key.
            if (rbPos1.IsChecked == true)
            {
                Point3D point3d = sPositionCoord.Points[E_ARM_PosType_DAO.Pos1.ToString()];
                point3d.X = x;
                point3d.Y = y;
                point3d.Z = z;
                point3d.R = r;

                // Assigning the point back stores the new coordinates even when Point3D is a value
                // type, whose indexer read is a copy.
                sPositionCoord.Points[E_ARM_PosType_DAO.Pos1.ToString()] = point3d;

                // The slot's text boxes show the saved values, formatted with the current culture.
                tbXMovePos1.Text = x.ToString();
                tbYMovePos1.Text = y.ToString();
                tbZMovePos1.Text = z.ToString();
                tbRMovePos1.Text = r.ToString();
            }
            else if (rbPos2.IsChecked == true)
            {
                Point3D point3d = sPositionCoord.Points[E_ARM_PosType_DAO.Pos2.ToString()];
                point3d.X = x;
                point3d.Y = y;
                point3d.Z = z;
                point3d.R = r;
                sPositionCoord.Points[E_ARM_PosType_DAO.Pos2.ToString()] = point3d;

                tbXMovePos2.Text = x.ToString();
                tbYMovePos2.Text = y.ToString();
                tbZMovePos2.Text = z.ToString();
                tbRMovePos2.Text = r.ToString();
            }
            else if (rbPos3.IsChecked == true)
            {
                Point3D point3d = sPositionCoord.Points[E_ARM_PosType_DAO.Pos3.ToString()];
                point3d.X = x;
                point3d.Y = y;
                point3d.Z = z;
                point3d.R = r;

                sPositionCoord.Points[E_ARM_PosType_DAO.Pos3.ToString()] = point3d;

                tbXMovePos3.Text = x.ToString();
                tbYMovePos3.Text = y.ToString();
                tbZMovePos3.Text = z.ToString();
                tbRMovePos3.Text = r.ToString();
            }
            else if (rbPos4.IsChecked == true)
            {
                // Pos4 alone may be absent from a plate's points, so it is first added as an
                // all-zero point and then overwritten.
                if (!sPositionCoord.Points.ContainsKey(E_ARM_PosType_DAO.Pos4.ToString()))
                {
                    sPositionCoord.Points.Add(E_ARM_PosType_DAO.Pos4.ToString(), new Point3D(0f, 0f, 0f, 0f));
                }

                Point3D point3d = sPositionCoord.Points[E_ARM_PosType_DAO.Pos4.ToString()];
                point3d.X = x;
                point3d.Y = y;
                point3d.Z = z;
                point3d.R = r;

                sPositionCoord.Points[E_ARM_PosType_DAO.Pos4.ToString()] = point3d;

                tbXMovePos4.Text = x.ToString();
                tbYMovePos4.Text = y.ToString();
                tbZMovePos4.Text = z.ToString();
                tbRMovePos4.Text = r.ToString();
            }
            else
            {
                // With no slot checked, nothing is changed and the configuration is not saved.
                return;
            }

            // Persists once, after exactly one slot has been updated in memory.
            SavePositionConfig();
        }
    }
}
