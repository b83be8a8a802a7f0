/*
 * Fills four position rows of a calibration panel from a stored entry in positionCoords, and
 * pauses or resumes one head's X, Y, Z and R axes. FindPosition checks the arm and plate
 * selections first. It then sets the row labels and the visibility of the offset boxes from the
 * arm index, picks an entry by plate index and area, and writes its values rounded to three
 * decimals. The pause handler reads the button caption to choose between pausing and resuming. It
 * flips that caption before calling the driver for each of the four axes of the selected head.
 */
namespace DriverTest.UIView
{
    using System;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using DriverLibrary;
    using DriverTest.UIView.Common;

    /// <summary>
    /// DeviceCalibrationmRNA.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationmRNA : UserControl
    {
        /// <summary>
        /// Needs an arm and a plate selected, and for arm index 1 or above also an area. The early
        /// returns can leave the labels and offset-box visibility already changed while the
        /// coordinate boxes keep values from the previous selection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FindPosition()
        {
            if (idArmComboBox.SelectedIndex < 0)
            {
                return;
            }

            if (listviewPlate.SelectedIndex < 0)
            {
                return;
            }

            // Arm index 0 keeps area 0, so the lookup ignores cmbArea for that arm.
            var area = 0;

            // Arm index 0 gets "点位" labels and hidden offset boxes. Any higher index gets "孔位"
            // labels and visible offset boxes.
            if (idArmComboBox.SelectedIndex < 1)
            {
                rbPos1.Content = "点位1";
                rbPos2.Content = "点位2";
                rbPos3.Content = "点位3";
                rbPos4.Content = "点位4";

                // The offsets are zeroed before any lookup, so if no entry is found the hidden
                // boxes hold 0 rather than values from an earlier selection. The else branch does
                // not reset them, so a failed lookup there keeps the old offsets on screen.
                tbOffsetXMovePos1.Text = "0";
                tbOffsetXMovePos2.Text = "0";
                tbOffsetXMovePos3.Text = "0";
                tbOffsetXMovePos4.Text = "0";
                tbOffsetYMovePos1.Text = "0";
                tbOffsetYMovePos2.Text = "0";
                tbOffsetYMovePos3.Text = "0";
                tbOffsetYMovePos4.Text = "0";
                tbOffsetZMovePos1.Text = "0";
                tbOffsetZMovePos2.Text = "0";
                tbOffsetZMovePos3.Text = "0";
                tbOffsetZMovePos4.Text = "0";
                tbOffsetRMovePos1.Text = "0";
                tbOffsetRMovePos2.Text = "0";
                tbOffsetRMovePos3.Text = "0";
                tbOffsetRMovePos4.Text = "0";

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
                rbPos1.Content = "孔位1";
                rbPos2.Content = "孔位2";
                rbPos3.Content = "孔位3";
                rbPos4.Content = "孔位4";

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

                // The area is only needed once the arm index is 1 or above. The visibility changes
                // above have already been applied by this point.
                if (cmbArea.SelectedIndex < 0)
                {
                    return;
                }

                area = cmbArea.SelectedIndex;
            }

            // The entry whose 行 is the plate index and whose 列 is the area is read; a plate with
            // no such entry (not taught yet) leaves the rows as they are. With no arm chosen
            // (index 0) the area is forced to 0, so only the first area of each plate is read.
            var item = positionCoords.SingleOrDefault(t => t.行 == listviewPlate.SelectedIndex && t.列 == area);
            // SingleOrDefault gives null when nothing matches. It throws InvalidOperationException
            // when two entries share the same plate and area, so each pair must appear at most
            // once.
            if (item == null)
            {
                return;
            }

            // Each value is rounded to three decimals and formatted with the current culture, so
            // 12.34567 shows as 12.346. The Points indexer throws KeyNotFoundException if the key
            // is absent.
            tbXMovePos1.Text = Math.Round(item.Points["Pos1"].X, 3).ToString();
            tbYMovePos1.Text = Math.Round(item.Points["Pos1"].Y, 3).ToString();
            tbZMovePos1.Text = Math.Round(item.Points["Pos1"].Z, 3).ToString();
            // For arm index 0 the R box is left empty. The offset boxes below are still filled
            // from the entry even though that branch hid them.
            tbRMovePos1.Text = (idArmComboBox.SelectedIndex < 1) ? "" : Math.Round(item.Points["Pos1"].R, 3).ToString();
            tbOffsetXMovePos1.Text = Math.Round(item.Points["Pos1"].OffsetX, 3).ToString();
            tbOffsetYMovePos1.Text = Math.Round(item.Points["Pos1"].OffsetY, 3).ToString();
            tbOffsetZMovePos1.Text = Math.Round(item.Points["Pos1"].OffsetZ, 3).ToString();
            tbOffsetRMovePos1.Text = Math.Round(item.Points["Pos1"].OffsetR, 3).ToString();

            tbXMovePos2.Text = Math.Round(item.Points["Pos2"].X, 3).ToString();
            tbYMovePos2.Text = Math.Round(item.Points["Pos2"].Y, 3).ToString();
            tbZMovePos2.Text = Math.Round(item.Points["Pos2"].Z, 3).ToString();
            tbRMovePos2.Text = idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(item.Points["Pos2"].R, 3).ToString();
            tbOffsetXMovePos2.Text = Math.Round(item.Points["Pos2"].OffsetX, 3).ToString();
            tbOffsetYMovePos2.Text = Math.Round(item.Points["Pos2"].OffsetY, 3).ToString();
            tbOffsetZMovePos2.Text = Math.Round(item.Points["Pos2"].OffsetZ, 3).ToString();
            tbOffsetRMovePos2.Text = Math.Round(item.Points["Pos2"].OffsetR, 3).ToString();

            // A missing Pos4 is added to the stored entry itself with zero values, so its row
            // shows 0. The entry keeps that point afterwards.
            if (!item.Points.ContainsKey("Pos4"))
            {
                item.Points.Add("Pos4", new Point3D(0f, 0f, 0f, 0f));
            }
            tbXMovePos3.Text = Math.Round(item.Points["Pos3"].X, 3).ToString();
            tbYMovePos3.Text = Math.Round(item.Points["Pos3"].Y, 3).ToString();
            tbZMovePos3.Text = Math.Round(item.Points["Pos3"].Z, 3).ToString();
            tbRMovePos3.Text = idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(item.Points["Pos3"].R, 3).ToString();
            tbOffsetXMovePos3.Text = Math.Round(item.Points["Pos3"].OffsetX, 3).ToString();
            tbOffsetYMovePos3.Text = Math.Round(item.Points["Pos3"].OffsetY, 3).ToString();
            tbOffsetZMovePos3.Text = Math.Round(item.Points["Pos3"].OffsetZ, 3).ToString();
            tbOffsetRMovePos3.Text = Math.Round(item.Points["Pos3"].OffsetR, 3).ToString();

            tbXMovePos4.Text = Math.Round(item.Points["Pos4"].X, 3).ToString();
            tbYMovePos4.Text = Math.Round(item.Points["Pos4"].Y, 3).ToString();
            tbZMovePos4.Text = Math.Round(item.Points["Pos4"].Z, 3).ToString();
            tbRMovePos4.Text = idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(item.Points["Pos4"].R, 3).ToString();
            tbOffsetXMovePos4.Text = Math.Round(item.Points["Pos4"].OffsetX, 3).ToString();
            tbOffsetYMovePos4.Text = Math.Round(item.Points["Pos4"].OffsetY, 3).ToString();
            tbOffsetZMovePos4.Text = Math.Round(item.Points["Pos4"].OffsetZ, 3).ToString();
            tbOffsetRMovePos4.Text = Math.Round(item.Points["Pos4"].OffsetR, 3).ToString();
        }

        /// <summary>
        /// The button caption holds the toggle state. "结束" means the axes are running and the click
        /// pauses them, while "启动" means they are paused and the click resumes them. Any other
        /// caption does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void idBtnXYZPause_Click(object sender, RoutedEventArgs e)
        {
            // The &= operator does not short-circuit, so every axis is still called after an
            // earlier one reports false.
            bool isOk = true;
            // Axis sets are looked up from one upward, so head index 0 maps to set 1 and index 2
            // to set 3.
            AxisSet step = axisDriver.GetAxisSet(head.SelectedIndex + 1);

            if (btnHeadAxesPause.Content.ToString() == "结束")
            {
                // The caption flips before the driver calls and does not depend on their results.
                btnHeadAxesPause.Content = "启动";
                isOk &= axisDriver.PauseAxis(step.X);
                isOk &= axisDriver.PauseAxis(step.Y);
                isOk &= axisDriver.PauseAxis(step.Z);
                isOk &= axisDriver.PauseAxis(step.R);
            }
            else if (btnHeadAxesPause.Content.ToString() == "启动")
            {
                // Resuming mirrors the pause branch, calling the axes in the same X, Y, Z, R
                // order.
                btnHeadAxesPause.Content = "结束";
                isOk &= axisDriver.ResumeAxis(step.X);
                isOk &= axisDriver.ResumeAxis(step.Y);
                isOk &= axisDriver.ResumeAxis(step.Z);
                isOk &= axisDriver.ResumeAxis(step.R);
            }
        }
    }
}
