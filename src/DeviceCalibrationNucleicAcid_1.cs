/*
 * Backs a calibration view with two jobs. One fills four position rows (P1 to P4) from the
 * matching record in positionCoords, keyed on the selected plate, head, arm, area and search text.
 * The other pauses or resets the X, Y, Z and R axes of the selected head through axisService. Both
 * read the current selections of shared controls, so the matching combo boxes and list must be
 * populated before either runs. Reserved has an empty body.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


using System.Linq;
using Newtonsoft.Json.Linq;
using System.Windows.Threading;

using System.Timers;
using System.Runtime.CompilerServices;
using DriverLib;
using Newtonsoft.Json;
using MahApps.Metro.Controls.Dialogs;
using DriverLib.Engine;
using DriverLibrary;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationNucleicAcid_1.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_1 : UserControl
    {

        /// <summary>
        /// Does nothing until both an arm and a plate are selected, then picks the layout and fills
        /// the text boxes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshPositions()
        {
            if (idArmComboBox.SelectedIndex < 0)
                return;

            if (listviewPlate.SelectedIndex < 0)
                return;

            // Stays 0 for arm index 0, so cmbArea is ignored there. Other arms take the area from
            // cmbArea.
            int area = 0;
            // Arm index 0 shows the rows as plain numbers and hides the offset boxes, writing "/"
            // into them first.
            if (idArmComboBox.SelectedIndex < 1)
            {
                rbPos1.Content = "1";
                rbPos2.Content = "2";
                rbPos3.Content = "3";
                rbPos4.Content = "4";
                tbOffsetXMovePos1.Text = "/";
                tbOffsetXMovePos2.Text = "/";
                tbOffsetXMovePos3.Text = "/";
                tbOffsetXMovePos4.Text = "/";
                tbOffsetYMovePos1.Text = "/";
                tbOffsetYMovePos2.Text = "/";
                tbOffsetYMovePos3.Text = "/";
                tbOffsetYMovePos4.Text = "/";
                tbOffsetZMovePos1.Text = "/";
                tbOffsetZMovePos2.Text = "/";
                tbOffsetZMovePos3.Text = "/";
                tbOffsetZMovePos4.Text = "/";
                tbOffsetRMovePos1.Text = "/";
                tbOffsetRMovePos2.Text = "/";
                tbOffsetRMovePos3.Text = "/";
                tbOffsetRMovePos4.Text = "/";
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
                // Any other arm labels row 1 as the base and rows 2 to 4 as offsets, and shows all
                // sixteen offset boxes.
                rbPos1.Content = "Base";
                rbPos2.Content = "Offset";
                rbPos3.Content = "Offset";
                rbPos4.Content = "Offset";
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

                // Returns with the offset boxes visible but their old text kept, until an area is
                // chosen.
                if (cmbArea.SelectedIndex < 0)
                    return;

                area = cmbArea.SelectedIndex;
            }

            {
                // The lookup needs exactly one match, since LINQ Single throws on zero or several
                // matches. An empty search box maps to the item key "Normal". For example, plate
                // 2, head 0, arm 1, area 3 and an empty search look up Bin 2, ArmIdx 0, ArmCombox
                // 1, Area "3", ItemGuid "Normal". The area is compared as a string, so the record
                // must store it as text.
                var obj = positionCoords.Single(x => x.Bin == listviewPlate.SelectedIndex && x.ArmIdx == head.SelectedIndex
                && x.ArmCombox == idArmComboBox.SelectedIndex && x.Area == area.ToString()
                && x.ItemGuid == (textBoxSearch.Text != "" ? textBoxSearch.Text : "Normal"));

                // Every shown value passes through Retain(3) before ToString.
                var s = obj.Points["P1"];
                tbXMovePos1.Text = s.X.Retain(3).ToString();
                tbYMovePos1.Text = s.Y.Retain(3).ToString();
                tbZMovePos1.Text = s.Z.Retain(3).ToString();
                // The R column is left blank for arm index 0, while the offset boxes are still
                // written and stay hidden.
                tbRMovePos1.Text = idArmComboBox.SelectedIndex < 1 ? "" : s.R.Retain(3).ToString();
                tbOffsetXMovePos1.Text = s.XOffset.Retain(3).ToString();
                tbOffsetYMovePos1.Text = s.YOffset.Retain(3).ToString();
                tbOffsetZMovePos1.Text = s.ZOffset.Retain(3).ToString();
                tbOffsetRMovePos1.Text = s.ROffset.Retain(3).ToString();

                s = obj.Points["P2"];
                tbXMovePos2.Text = s.X.Retain(3).ToString();
                tbYMovePos2.Text = s.Y.Retain(3).ToString();
                tbZMovePos2.Text = s.Z.Retain(3).ToString();
                tbRMovePos2.Text = idArmComboBox.SelectedIndex < 1 ? "" : s.R.Retain(3).ToString();
                tbOffsetXMovePos2.Text = s.XOffset.Retain(3).ToString();
                tbOffsetYMovePos2.Text = s.YOffset.Retain(3).ToString();
                tbOffsetZMovePos2.Text = s.ZOffset.Retain(3).ToString();
                tbOffsetRMovePos2.Text = s.ROffset.Retain(3).ToString();

                s = obj.Points["P3"];
                tbXMovePos3.Text = s.X.Retain(3).ToString();
                tbYMovePos3.Text = s.Y.Retain(3).ToString();
                tbZMovePos3.Text = s.Z.Retain(3).ToString();
                tbRMovePos3.Text = idArmComboBox.SelectedIndex < 1 ? "" : s.R.Retain(3).ToString();
                // A record without P4 gets a zero point added here. This changes the shared record
                // in positionCoords, so the read of P4 below does not fail. P3's offsets are still
                // read from s, which is P3, because s is only reassigned afterwards.
                if (!obj.Points.ContainsKey("P4"))
                {
                    obj.Points.Add("P4", new Point3D(0f, 0f, 0f, 0f));
                }
                tbOffsetXMovePos3.Text = s.XOffset.Retain(3).ToString();
                tbOffsetYMovePos3.Text = s.YOffset.Retain(3).ToString();
                tbOffsetZMovePos3.Text = s.ZOffset.Retain(3).ToString();
                tbOffsetRMovePos3.Text = s.ROffset.Retain(3).ToString();

                s = obj.Points["P4"];
                tbXMovePos4.Text = s.X.Retain(3).ToString();
                tbYMovePos4.Text = s.Y.Retain(3).ToString();
                tbZMovePos4.Text = s.Z.Retain(3).ToString();
                tbRMovePos4.Text = idArmComboBox.SelectedIndex < 1 ? "" : s.R.Retain(3).ToString();
                tbOffsetXMovePos4.Text = s.XOffset.Retain(3).ToString();
                tbOffsetYMovePos4.Text = s.YOffset.Retain(3).ToString();
                tbOffsetZMovePos4.Text = s.ZOffset.Retain(3).ToString();
                tbOffsetRMovePos4.Text = s.ROffset.Retain(3).ToString();
            }
        }

        /// <summary>
        /// Toggles between pausing and resetting the selected head's four axes, keyed on the button
        /// caption.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BtnXYZP_Pause(object sender, RoutedEventArgs e)
        {
            // The combined pause or reset result is gathered here; the caption flips even when an
            // axis call fails, and the failure is then shown.
            bool s = true;
            // The combo box index is zero-based, so one is added to get the axis set. For example,
            // head index 0 asks for set 1.
            var x = axisService.GetAxisSet(head.SelectedIndex + 1);

            // The captions read "emergency stop" and "reset". Any other caption leaves s true, so
            // nothing moves and no message appears.
            if (idBtnXYZPause.Content.ToString() == "急停")
            {
                idBtnXYZPause.Content = "复位";
                // The &= operator does not short-circuit, so all four axes are paused even if an
                // earlier call returns false.
                s &= axisService.Pause(x.AxisX);
                s &= axisService.Pause(x.AxisY);
                s &= axisService.Pause(x.AxisZ);
                s &= axisService.Pause(x.AxisR);
            }
            else if (idBtnXYZPause.Content.ToString() == "复位")
            {
                idBtnXYZPause.Content = "急停";
                // Resets run for all four axes in the same way, and any single failure makes s
                // false.
                s &= axisService.Reset(x.AxisX);
                s &= axisService.Reset(x.AxisY);
                s &= axisService.Reset(x.AxisZ);
                s &= axisService.Reset(x.AxisR);
            }
            if (!s)
            {
                MessageBox.Show("轴急停或复位失败！");
            }
        }

        /// <summary>
        /// Has an empty body and runs no code when called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Reserved()
        {

        }

    }
}
