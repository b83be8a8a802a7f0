/*
 * Lets an operator set the taught positions of the plate selected in listviewPlate, either by
 * copying the live axis readings (FeedPos_Click1) or by typing numbers into the position text
 * boxes (SavePos_Click). Both handlers first require an arm in idArmComboBox and a plate. They
 * then ask for confirmation and find the plate's entry in positionCoords by its list index. Each
 * updates one of the keys "Pos1" to "Pos4", chosen by the radio buttons. After a change each calls
 * SaveData and then ShowPlatePositions, so the stored .cfg and the shown list stay in step.
 */
using DriverLibrary;
using DriverTest.UIView.Common;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationSH : UserControl
    {
        /// <summary>
        /// Copies the live axis readings into the taught position chosen by the radio buttons and
        /// saves them to the .cfg. The copy happens only after the operator confirms the values
        /// shown in the dialog.
        /// </summary>
        private void FeedPos_Click1(object e, RoutedEventArgs o)
        {
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("请选择一个对象");
                return;
            }
            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("请选择一个模板");
                return;
            }
            float posX, posY, posZ, posR;
            // Arm index 0 reads AxisPosY1 and AxisPosZ1 and has no rotation, so R is fixed at 0.
            // Any other arm reads AxisPosGrabFB, AxisPosGrabUD and AxisPosGrabRotate. Both share
            // AxisPosX.
            if (idArmComboBox.SelectedIndex == 0)
            {
                posX = AxisPosX;
                posY = AxisPosY1;
                posZ = AxisPosZ1;
                posR = 0f;
            }
            else
            {
                posX = AxisPosX;
                posY = AxisPosGrabFB;
                posZ = AxisPosGrabUD;
                posR = AxisPosGrabRotate;
            }
            // Declining leaves the points and text boxes untouched. The values shown in the dialog
            // are exactly the ones written below.
            if (MessageBox.Show(string.Format("确认使用当前坐标？X:{0} Y:{1} Z:{2} R:{3}", posX, posY, posZ, posR), "重要操作", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }
            // The plate's list index is used as its ID. Single throws unless exactly one entry in
            // positionCoords has that ID, and with no try here such an exception leaves the
            // handler.
            var selPos = positionCoords.Single(m => m.ID == listviewPlate.SelectedIndex);
            if (rbPos1.IsChecked == true)
            {
                Point3D p3d;
                // The indexer throws if the plate lacks this key. Only the "Pos4" position is
                // created on demand.
                p3d = selPos.Points["Pos1"];
                p3d.X = posX;
                p3d.Y = posY;
                p3d.Z = posZ;
                p3d.Rotate = posR;
                selPos.Points["Pos1"] = p3d;
                // The text boxes get the same values, so a later SavePos_Click for this position
                // starts from what was just taught.
                tbXMovePos1.Text = posX.ToString();
                tbYMovePos1.Text = posY.ToString();
                tbZMovePos1.Text = posZ.ToString();
                tbRMovePos1.Text = posR.ToString();
            }
            else if (rbPos2.IsChecked == true)
            {
                Point3D p3d;
                p3d = selPos.Points["Pos2"];
                p3d.X = posX;
                p3d.Y = posY;
                p3d.Z = posZ;
                p3d.Rotate = posR;
                selPos.Points["Pos2"] = p3d;
                tbXMovePos2.Text = posX.ToString();
                tbYMovePos2.Text = posY.ToString();
                tbZMovePos2.Text = posZ.ToString();
                tbRMovePos2.Text = posR.ToString();
            }
            else if (rbPos3.IsChecked == true)
            {
                Point3D p3d;
                p3d = selPos.Points["Pos3"];
                p3d.X = posX;
                p3d.Y = posY;
                p3d.Z = posZ;
                p3d.Rotate = posR;
                selPos.Points["Pos3"] = p3d;
                tbXMovePos3.Text = posX.ToString();
                tbYMovePos3.Text = posY.ToString();
                tbZMovePos3.Text = posZ.ToString();
                tbRMovePos3.Text = posR.ToString();
            }
            else if (rbPos4.IsChecked == true)
            {
                Point3D p3d;
                if (!selPos.Points.ContainsKey("Pos4"))
                {
                    // The new entry starts as all zeros, and every field is overwritten just
                    // below.
                    selPos.Points.Add("Pos4", new Point3D(0, 0, 0, 0));
                }
                p3d = selPos.Points["Pos4"];
                p3d.X = posX;
                p3d.Y = posY;
                p3d.Z = posZ;
                p3d.Rotate = posR;
                selPos.Points["Pos4"] = p3d;
                tbXMovePos4.Text = posX.ToString();
                tbYMovePos4.Text = posY.ToString();
                tbZMovePos4.Text = posZ.ToString();
                tbRMovePos4.Text = posR.ToString();
            }
            else
            {
                // With no radio button checked nothing is stored and SaveData is not called, even
                // though the operator already confirmed.
                return;
            }
            SaveData();
            ShowPlatePositions();
        }

        /// <summary>
        /// Saves hand-edited coordinates for the selected position to the .cfg. Each value is parsed
        /// with the current culture and rounded to three decimals, so "12.34567" becomes 12.346.
        /// </summary>
        private void SavePos_Click(object e, RoutedEventArgs o)
        {
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("请选择一个对象");
                return;
            }
            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("请选择一个模板");
                return;
            }
            // Unlike the teach handler, this dialog shows no values. The typed text is read only
            // after Yes.
            if (MessageBox.Show($"确认修改？", "重要操作", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }
            // This is the same lookup as the teach handler: the list index must match exactly one
            // ID, otherwise Single throws and the catch below reports it.
            var selPos = positionCoords.Single(m => m.ID == listviewPlate.SelectedIndex);
            try
            {
                Point3D p3d;
                if (rbPos1.IsChecked == true)
                {
                    p3d = selPos.Points["Pos1"];
                    // Each value goes from text to double, is rounded to three places, goes back
                    // to text and then to float. double.Parse uses the current culture, so text
                    // with a separator that culture does not expect throws FormatException and
                    // nothing is saved.
                    p3d.X = float.Parse(Math.Round(double.Parse(tbXMovePos1.Text), 3).ToString());
                    p3d.Y = float.Parse(Math.Round(double.Parse(tbYMovePos1.Text), 3).ToString());
                    p3d.Z = float.Parse(Math.Round(double.Parse(tbZMovePos1.Text), 3).ToString());
                    // Rotation is parsed only when the arm combo text is "旋转臂". For any other arm
                    // R becomes 0d, giving "0" and then 0f, and its text box is never read, so a
                    // bad R entry cannot make the save fail.
                    p3d.Rotate = float.Parse((idArmComboBox.Text == "旋转臂" ? Math.Round(double.Parse(tbRMovePos1.Text), 3) : 0d).ToString());
                }
                else if (rbPos2.IsChecked == true)
                {
                    p3d = selPos.Points["Pos2"];
                    p3d.X = float.Parse(Math.Round(double.Parse(tbXMovePos2.Text), 3).ToString());
                    p3d.Y = float.Parse(Math.Round(double.Parse(tbYMovePos2.Text), 3).ToString());
                    p3d.Z = float.Parse(Math.Round(double.Parse(tbZMovePos2.Text), 3).ToString());
                    p3d.Rotate = float.Parse((idArmComboBox.Text == "旋转臂" ? Math.Round(double.Parse(tbRMovePos2.Text), 3) : 0d).ToString());
                }
                else if (rbPos3.IsChecked == true)
                {
                    p3d = selPos.Points["Pos3"];
                    p3d.X = float.Parse(Math.Round(double.Parse(tbXMovePos3.Text), 3).ToString());
                    p3d.Y = float.Parse(Math.Round(double.Parse(tbYMovePos3.Text), 3).ToString());
                    p3d.Z = float.Parse(Math.Round(double.Parse(tbZMovePos3.Text), 3).ToString());
                    p3d.Rotate = float.Parse((idArmComboBox.Text == "旋转臂" ? Math.Round(double.Parse(tbRMovePos3.Text), 3) : 0d).ToString());
                }
                else if (rbPos4.IsChecked == true)
                {
                    // A missing "Pos4" entry is created as zeros before its fields are set.
                    if (!selPos.Points.ContainsKey("Pos4"))
                    {
                        // This entry is added before any parsing. If a later field fails, the zero
                        // entry stays in positionCoords in memory, though this call does not save
                        // it.
                        selPos.Points.Add("Pos4", new Point3D(0, 0, 0, 0));
                    }
                    p3d = selPos.Points["Pos4"];
                    p3d.X = float.Parse(Math.Round(double.Parse(tbXMovePos4.Text), 3).ToString());
                    p3d.Y = float.Parse(Math.Round(double.Parse(tbYMovePos4.Text), 3).ToString());
                    p3d.Z = float.Parse(Math.Round(double.Parse(tbZMovePos4.Text), 3).ToString());
                    p3d.Rotate = float.Parse((idArmComboBox.Text == "旋转臂" ? Math.Round(double.Parse(tbRMovePos4.Text), 3) : 0d).ToString());
                }
                else
                {
                    // With no radio button checked the handler returns inside the try, so no save
                    // and no refresh take place.
                    return;
                }
                // The points are saved to the .cfg and the list refreshed only when every field
                // parsed. A bad number or a missing key jumps to the catch below, which shows the
                // error to the operator.
                SaveData();
                ShowPlatePositions();
            }
            catch (Exception ex)
            {
                // Only the exception message is shown, such as a parse FormatException, a
                // KeyNotFoundException for a missing "Pos1" to "Pos3" key, or the error from
                // Single. The selection and text boxes are left as they were.
                MessageBox.Show("保存失败：" + ex.Message);
            }
        }
    }
}
