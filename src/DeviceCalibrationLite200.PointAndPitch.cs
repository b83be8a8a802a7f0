#pragma warning disable 1591

namespace DriverTest.UIView {
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using DriverLib.Engine;
    using DriverLibrary;
    
    
    /// <summary>
    /// DeviceCalibrationLite200
    /// </summary>
    public partial class DeviceCalibrationLite200 : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        private void SaveInputValues_Click(object sender, RoutedEventArgs e) {
            if (idArmComboBox.SelectedIndex < 0) {
                MessageBox.Show("");
                return;
            }
            if (listviewPlate.SelectedIndex < 0) {
                MessageBox.Show("");
                return;
            }
            if (cmbArea.SelectedIndex < 0) {
                MessageBox.Show("");
                return;
            }
            if (MessageBox.Show("", "", MessageBoxButton.YesNo) != MessageBoxResult.Yes) {
                return;
            }
            
            var plate = tO3N5eoUiD.Single(IsSelectedArmArea);
            try {
                Point3D point;
                if (rbPos1.IsChecked == true) {
                    point = plate.Points[""];
                    FillPoint(point, tbXMovePos1, tbYMovePos1, tbZMovePos1, tbRMovePos1,
                        tbOffsetXMovePos1, tbOffsetYMovePos1, tbOffsetZMovePos1, tbOffsetRMovePos1);
                }
                else if (rbPos2.IsChecked == true) {
                    point = plate.Points[""];
                    FillPoint(point, tbXMovePos2, tbYMovePos2, tbZMovePos2, tbRMovePos2,
                        tbOffsetXMovePos2, tbOffsetYMovePos2, tbOffsetZMovePos2, tbOffsetRMovePos2);
                }
                else if (rbPos3.IsChecked == true) {
                    point = plate.Points[""];
                    FillPoint(point, tbXMovePos3, tbYMovePos3, tbZMovePos3, tbRMovePos3,
                        tbOffsetXMovePos3, tbOffsetYMovePos3, tbOffsetZMovePos3, tbOffsetRMovePos3);
                }
                else if (rbPos4.IsChecked == true) {
                    if (!plate.Points.ContainsKey("")) {
                        plate.Points.Add("", new Point3D(0f, 0f, 0f, 0f));
                    }
                    point = plate.Points[""];
                    FillPoint(point, tbXMovePos4, tbYMovePos4, tbZMovePos4, tbRMovePos4,
                        tbOffsetXMovePos4, tbOffsetYMovePos4, tbOffsetZMovePos4, tbOffsetRMovePos4);
                }
                else {
                    return;
                }
                SaveCoords();
            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }
        
        private void FillPoint(Point3D point, TextBox x, TextBox y, TextBox z, TextBox r,
            TextBox offsetX, TextBox offsetY, TextBox offsetZ, TextBox offsetR) {
            float newX = RoundedValue(x);
            float newY = RoundedValue(y);
            float newZ = RoundedValue(z);
            float newR = float.Parse((idArmComboBox.Text == "" ? Math.Round(double.Parse(r.Text), 3) : 0d).ToString());
            float newOffsetX = RoundedValue(offsetX);
            float newOffsetY = RoundedValue(offsetY);
            float newOffsetZ = RoundedValue(offsetZ);
            float newOffsetR = RoundedValue(offsetR);
            point.X = newX;
            point.Y = newY;
            point.Z = newZ;
            point.R = newR;
            point.OffsetX = newOffsetX;
            point.OffsetY = newOffsetY;
            point.OffsetZ = newOffsetZ;
            point.OffsetR = newOffsetR;
        }
        
        private static float RoundedValue(TextBox box) {
            return float.Parse(Math.Round(double.Parse(box.Text), 3).ToString());
        }
        
        private void CheckAndApply_Click(object sender, RoutedEventArgs e) {
            if (idArmComboBox.SelectedIndex < 0) {
                MessageBox.Show("");
                return;
            }
            
            if (chkPitchCheckAndApply.IsChecked == true) {
                bool allApplied = true;
                for (int index = 0; index < MethodAction.Instance.RowCount * MethodAction.Instance.ColumnCount; index++) {
                    allApplied &= ApplyPlatePitch(index + 1);
                    if (!allApplied) {
                        break;
                    }
                }
                if (allApplied) {
                    MessageBox.Show("");
                } else {
                    MessageBox.Show("");
                }
                return;
            }
            
            if (listviewPlate.SelectedIndex < 0) {
                MessageBox.Show("");
                return;
            }
            if (ApplyPlatePitch(listviewPlate.SelectedIndex + 1)) {
                MessageBox.Show("");
            } else {
                MessageBox.Show("");
            }
        }
    }
}

#pragma warning restore 1591
