/*
 * Handles two save buttons on a robot-arm calibration panel. The position save reads the X, Y, Z
 * and R text boxes for whichever of four radio buttons is checked. It writes them into the
 * matching named point of the selected entry, then calls Refresh. The pitch save passes numbered
 * positions to ApplyPitchPosition, either for every entry of MethodAction.Instance.CurPowder or
 * for the selected list row only. Both saves first require an arm selection and report through
 * message boxes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;
using DriverLibrary;
using DriverTest.UIView.Common;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationMITAFEN.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationMITAFEN : UserControl
    {
        /// <summary>
        /// 保存当前选中图案的机械臂位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonSavePosition_OnClick(object sender, RoutedEventArgs e)
        {
            // The guards run in order (arm, list row, then user confirmation), and any one of them
            // returns before anything is changed.
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show(LocalizationConfig.WarningArmSelection);
                return;
            }

            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show(LocalizationConfig.WarningManuallyPositioningSelection);
                return;
            }

            if (MessageBox.Show(LocalizationConfig.ConfirmSavePosition, LocalizationConfig.Tips, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }

            // Single needs exactly one entry with IsSelect set, and it runs before the try, so
            // zero or several selected entries are not reported as a failed save.
            PositionCoord dto = k7Nusd1kmd.Single(c => c.IsSelect);
            // Records whether this click created the InsideNotStain point, so the catch knows
            // whether to remove it.
            bool add = false;
            try
            {
                Point3D target;
                // IsChecked is a nullable bool, and the null check treats the indeterminate state
                // as unchecked. Radio buttons 1 to 4 map to the keys Inside, OutSide,
                // OutSideNotStain and InsideNotStain.
                if (rbPos1.IsChecked != null && rbPos1.IsChecked.Value)
                {
                    target = dto.Points[LocalizationConfig.Inside];
                    // Text is parsed with the current culture, rounded to three decimals, then
                    // converted to string and back to float; "12.34567" is stored as 12.346f. A
                    // blank or non-numeric box throws here and the catch reports the failed save.
                    target.X = Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos1.Text), 3).ToString());
                    target.Y = Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos1.Text), 3).ToString());
                    target.Z = Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos1.Text), 3).ToString());
                    // Rotation is kept only for the arm at combo index 0, and any other arm stores
                    // R as 0. For example, arm index 1 with "45" in the R box saves 0, and its R
                    // text is never parsed, so it cannot cause a failure.
                    target.R = Convert.ToSingle((idArmComboBox.SelectedIndex == 0 ? Math.Round(Convert.ToDouble(tbRMovePos1.Text), 3) : 0d).ToString());
                }
                else if (rbPos2.IsChecked != null && rbPos2.IsChecked.Value)
                {
                    target = dto.Points[LocalizationConfig.OutSide];
                    target.X = Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos2.Text), 3).ToString());
                    target.Y = Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos2.Text), 3).ToString());
                    target.Z = Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos2.Text), 3).ToString());
                    target.R = Convert.ToSingle((idArmComboBox.SelectedIndex == 0 ? Math.Round(Convert.ToDouble(tbRMovePos2.Text), 3) : 0d).ToString());
                }
                else if (rbPos3.IsChecked != null && rbPos3.IsChecked.Value)
                {
                    target = dto.Points[LocalizationConfig.OutSideNotStain];
                    target.X = Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos3.Text), 3).ToString());
                    target.Y = Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos3.Text), 3).ToString());
                    target.Z = Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos3.Text), 3).ToString());
                    target.R = Convert.ToSingle((idArmComboBox.SelectedIndex == 0 ? Math.Round(Convert.ToDouble(tbRMovePos3.Text), 3) : 0d).ToString());
                }
                else if (rbPos4.IsChecked != null && rbPos4.IsChecked.Value)
                {
                    // Only the fourth point is created when missing; the other three keys are read
                    // without a check.
                    add = !dto.Points.ContainsKey(LocalizationConfig.InsideNotStain);
                    if (add)
                    {
                        // If parsing below fails, the catch removes this zero point again.
                        dto.Points.Add(LocalizationConfig.InsideNotStain, new Point3D(0f, 0f, 0f, 0f));
                    }

                    target = dto.Points[LocalizationConfig.InsideNotStain];
                    target.X = Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos4.Text), 3).ToString());
                    target.Y = Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos4.Text), 3).ToString());
                    target.Z = Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos4.Text), 3).ToString());
                    target.R = Convert.ToSingle((idArmComboBox.SelectedIndex == 0 ? Math.Round(Convert.ToDouble(tbRMovePos4.Text), 3) : 0d).ToString());
                }
                else
                {
                    // With no radio button checked, nothing is saved and no message is shown.
                    return;
                }

                // Refresh runs only after every box has parsed, and no success message is shown
                // here, unlike the pitch save.
                Refresh();
            }
            catch (Exception)
            {
                // Removing the point created by this click keeps a partly parsed new point out of
                // the collection.
                if (add)
                {
                    dto.Points.Remove(LocalizationConfig.InsideNotStain);
                }

                MessageBox.Show(LocalizationConfig.SaveFailed);
            }
        }

        /// <summary>
        /// 按间距保存位置,勾选时应用到全部孔位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonSavePitchPosition_OnClick(object sender, RoutedEventArgs e)
        {
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show(LocalizationConfig.WarningArmSelection);
                return;
            }

            // When the apply-to-all box is checked, the list selection is ignored and positions 1
            // through CurPowder.Count are saved in order.
            bool? pitchChecked = chkPitchCheckAndApply.IsChecked;
            if (pitchChecked.HasValue && chkPitchCheckAndApply.IsChecked.Value)
            {
                bool success = true;
                for (var i = 0; i < MethodAction.Instance.CurPowder.Count; i++)
                {
                    // Positions are 1-based. The loop stops at the first false, so later positions
                    // are not attempted. If CurPowder is empty, success stays true and a success
                    // message is shown.
                    success &= ApplyPitchPosition(i + 1);
                    if (!success)
                    {
                        break;
                    }
                }

                MessageBox.Show(success ? LocalizationConfig.SaveSuccess : LocalizationConfig.SaveFailed);
                return;
            }

            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show(LocalizationConfig.WarningManuallyPositioningSelection);
                return;
            }

            // Row index 0 maps to position 1, matching the numbering of the loop above.
            if (ApplyPitchPosition(listviewPlate.SelectedIndex + 1))
            {
                MessageBox.Show(LocalizationConfig.SaveSuccess);
            }
            else
            {
                MessageBox.Show(LocalizationConfig.SaveFailed);
            }
        }
    }
}
