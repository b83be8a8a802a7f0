/*
 * Handles two buttons of the calibration window. Both first require an arm selected in
 * idArmComboBox, and otherwise show a message and stop. One copies the X, Y, Z and R text boxes
 * for whichever of four radio buttons is checked into the matching named point of the single
 * "Plate51" entry in v8aGWtmx0N, then calls SaveContactSettings. The other calls v_WriteOnce with
 * 1-based plate numbers, either for every pallet of every arm when chkPitchCheckAndApply is
 * checked or for the plate selected in listviewPlate. It reports the combined result in a message
 * box.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DriverTest.UIView.Common;
using Microsoft.Win32;
using Newtonsoft.Json;
using PropertyChanged;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;

namespace DriverTest.UIView
{
    /// <summary>
    ///     DeviceCalibrationX9.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX9
    {
        /// <summary>
        /// Needs an arm, a plate and a Yes answer. It then writes the typed values into one
        /// reference point of the "Plate51" entry and saves the teach file.
        /// </summary>
        private void GotoLowestLight(object sender, RoutedEventArgs e)
        {
            // Everything from the checks to the save sits inside this try. A parse failure, a
            // missing point key or a failed Single call therefore shows the exception message and
            // skips SaveContactSettings.
            try
            {
                if (idArmComboBox.SelectedIndex<0)
                {
                    MessageBox.Show("没有选中机械臂 不允许操作！");
                    return;
                }
                if (listviewPlate.SelectedIndex<0)
                {
                    MessageBox.Show("没有选中板材 不允许操作！");
                    return;
                }
                if (MessageBox.Show("是否继续操作该选中机械臂？", "提示", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                {
                    return;
                }
                // Single throws unless exactly one entry has PlateType "Plate51". The catch below
                // then shows the exception message and ends the handler.
                PositionCoord platePoints = this.v8aGWtmx0N.Single(x => x.PlateType == "Plate51");
                DriverLibrary.Point3D thr;

                if (rbPos1.IsChecked == true)
                {
                    thr = platePoints.Points["起点"];
                    // float.Parse throws on empty or non-numeric text. The parsed value is then
                    // rounded to three decimals, so "12.34567" becomes 12.346.
                    thr.X = (float)Math.Round(float.Parse(tbXMovePos1.Text.Trim()), 3);
                    thr.Y = (float)Math.Round(float.Parse(tbYMovePos1.Text.Trim()), 3);
                    thr.Z = (float)Math.Round(float.Parse(tbZMovePos1.Text.Trim()), 3);
                    // R is forced to 0 when the selected arm's text is "1号卡林", so tbRMovePos1 is
                    // not read for that arm. Other arms parse it the same way as X, Y and Z.
                    thr.R = (float)Math.Round(idArmComboBox.SelectedItem.ToString() != "1号卡林" ? float.Parse(tbRMovePos1.Text.Trim()) : 0, 3);
                }
                else if (rbPos2.IsChecked == true)
                {
                    thr = platePoints.Points["基点1"];
                    thr.X = (float)Math.Round(float.Parse(tbXMovePos2.Text.Trim()), 3);
                    thr.Y = (float)Math.Round(float.Parse(tbYMovePos2.Text.Trim()), 3);
                    thr.Z = (float)Math.Round(float.Parse(tbZMovePos2.Text.Trim()), 3);
                    thr.R = (float)Math.Round(idArmComboBox.SelectedItem.ToString() != "1号卡林" ? float.Parse(tbRMovePos2.Text.Trim()) : 0, 3);
                }
                else if (rbPos3.IsChecked == true)
                {
                    thr = platePoints.Points["基点2"];
                    thr.X = (float)Math.Round(float.Parse(tbXMovePos3.Text.Trim()), 3);
                    thr.Y = (float)Math.Round(float.Parse(tbYMovePos3.Text.Trim()), 3);
                    thr.Z = (float)Math.Round(float.Parse(tbZMovePos3.Text.Trim()), 3);
                    thr.R = (float)Math.Round(idArmComboBox.SelectedItem.ToString() != "1号卡林" ? float.Parse(tbRMovePos3.Text.Trim()) : 0, 3);
                }
                else if (rbPos4.IsChecked == true)
                {
                    // Only this fourth point may be missing, and it is created at the origin with
                    // R 0 before being filled. The first three keys must already exist, or the
                    // indexer throws into the catch.
                    if (!platePoints.Points.ContainsKey("姿态基点"))
                    {
                        platePoints.Points.Add("姿态基点", new DriverLibrary.Point3D(0f, 0f, 0f, 0f));
                    }
                    thr = platePoints.Points["姿态基点"];
                    thr.X = (float)Math.Round(float.Parse(tbXMovePos4.Text.Trim()), 3);
                    thr.Y = (float)Math.Round(float.Parse(tbYMovePos4.Text.Trim()), 3);
                    thr.Z = (float)Math.Round(float.Parse(tbZMovePos4.Text.Trim()), 3);
                    thr.R = (float)Math.Round(idArmComboBox.SelectedItem.ToString() != "1号卡林" ? float.Parse(tbRMovePos4.Text.Trim()) : 0, 3);
                }
                else
                {
                    // With no radio button checked, no point is changed and nothing is saved.
                    return;
                }

                // Reached only after one of the four branches has filled its point.
                SaveContactSettings();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                
            }

           
        }

        private void GotoLight(object sender, RoutedEventArgs e)
        {
            if (this.idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("没有选中机械臂 不允许操作！");
                return;
            }

            // When this box is checked, no plate selection is needed and every index is processed.
            // The handler returns after its message, so the single-plate path below does not run.
            if (this.chkPitchCheckAndApply.IsChecked == true)
            {
                bool allPassed = true;
                // The count is arms times pallets per arm. For example, 2 arms with 3 pallets pass
                // indices 1 to 6 to v_WriteOnce.
                for (int index = 0; index < SourceUtil.EngineManager.GetArmCount(MethodAction.Instance) * SourceUtil.EngineManager.GetPalletsPerCock(MethodAction.Instance); index++)
                {
                    allPassed &= v_WriteOnce(index + 1);
                    // As soon as any call returns false the loop breaks, so later indices are not
                    // attempted and the failure message is shown.
                    if (!allPassed)
                    {
                        break;
                    }
                }

                if (allPassed)
                {
                    MessageBox.Show((string)Application.Current.FindResource("Success_Hint"));
                }
                else
                {
                    MessageBox.Show("没有勾选 不允许操作！有放针且没有勾选的则会提示");
                }
                return;
            }

            if (this.listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("没有选中板材 不允许操作！");
                return;
            }

            // The list index is zero-based, so the first row passes 1, matching the numbering the
            // loop uses. Exceptions from v_WriteOnce are not caught in this handler.
            if (v_WriteOnce(this.listviewPlate.SelectedIndex + 1))
            {
                MessageBox.Show((string)Application.Current.FindResource("Success_Hint"));
            }
            else
            {
                MessageBox.Show("没有勾选 不允许操作！有放针且没有勾选的则会提示");
            }
        }
    }
}
