/*
 * Two click handlers record calibration points for the selected plate. One takes the live axis
 * readings of the chosen arm, and the other takes the numbers typed into the slot text boxes. Both
 * need an arm and a plate to be selected and a Yes answer to a confirmation dialog. Each then
 * finds the one entry in positionCoords that matches IsSelectedPlate and updates the point picked
 * by the four radio buttons, where the fourth maps to a "Zero" key that is created on demand. Each
 * ends with SavePlateConfig.
 */
namespace DriverTest.UIView
{
    using DriverLib.Engine;
    using DriverLibrary;
    using DriverTest.UIView.Common;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    // ¡¾×¨ÓÃ¡¿ÉèÖÃ-±ê¶¨ 

    public partial class DeviceCalibration : UserControl
    {
        #region ÉèÖÃ²Û

        /// <summary>
        /// Copies the current axis readings of the chosen arm into the checked slot, shows them in
        /// that slot's text boxes and saves. Nothing changes if a selection is missing, the dialog
        /// is declined or no slot radio is checked.
        /// </summary>
        private void SetSlot_Click(object e, RoutedEventArgs o)
        {
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("úÌúÊ÷÷Ò¢ºúÓºÔÐúÙêúÚ߹Ҳݺà®ÊðùµúÝÊ÷þú§Õúí±õôÆÊêÎþ");
            }
            else if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("÷ú³íúðË÷Ò¢ºúÓºÔÐúÙêúÚ߹Ҳݺà®ÊðùµúÝÊ÷þú§Õòµü¿");
            }
            else
            {
                float posX, posY, posZ, posR;
                // X always comes from AxisPosX. On a DualArm model, index 0 reads Y1/Z1 and any
                // other index reads the grab axes. On other models, index 1 reads Y2/Z2 and index
                // 2 or higher reads the grab axes. For example, a non-dual model with index 2
                // gives AxisPosGrabFB, AxisPosGrabUD and AxisPosGrabRotate. Only the grab axes
                // supply R; every other case stores R as 0.
                if (MethodAction.Instance.ModelType == ModelType.DualArm)
                {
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
                }
                else if (idArmComboBox.SelectedIndex == 0)
                {
                    posX = AxisPosX;
                    posY = AxisPosY1;
                    posZ = AxisPosZ1;
                    posR = 0f;
                }
                else if (idArmComboBox.SelectedIndex == 1)
                {
                    posX = AxisPosX;
                    posY = AxisPosY2;
                    posZ = AxisPosZ2;
                    posR = 0f;
                }
                else
                {
                    posX = AxisPosX;
                    posY = AxisPosGrabFB;
                    posZ = AxisPosGrabUD;
                    posR = AxisPosGrabRotate;
                }

                // The dialog shows X, Y, Z and R in that order, and any answer other than Yes
                // returns before the plate is looked up.
                if (MessageBox.Show(
                              string.Format("õýîÐúðÕðÁô£Ë-üÏÙêÁóÏðõýÊ÷úÌñîúéöõÈð£{0}ñËÔÐöðúôüÏÙêÁóÏðõýÊ÷£{1}£¬Ýà£{2}£¬Ô£{3}", posX, posY, posZ, posR),
                              "úí÷$Ðõö", MessageBoxButton.YesNo) != System.Windows.MessageBoxResult.Yes)
                {
                    return;
                }
                // Single throws if no plate entry, or more than one, is the chosen plate.
                var coord = positionCoords.Single(IsSelectedPlate);

                if (rbPos1.IsChecked == true)
                {
                    // The point is read, changed and written back. If Point3D is a value type, the
                    // indexer returns a copy, so this write-back is what stores the new values.
                    var point = coord.Points["Pos1"];
                    point.X = posX;
                    point.Y = posY;
                    point.Z = posZ;
                    point.R = posR;
                    coord.Points["Pos1"] = point;
                    // The text boxes are refreshed because SetPicking reads these same boxes, so a
                    // later manual edit starts from the taught values.
                    tbXMovePos1.Text = posX.ToString();
                    tbYMovePos1.Text = posY.ToString();
                    tbZMovePos1.Text = posZ.ToString();
                    tbRMovePos1.Text = posR.ToString();
                }
                else if (rbPos2.IsChecked == true)
                {
                    var point = coord.Points["Pos2"];
                    point.X = posX;
                    point.Y = posY;
                    point.Z = posZ;
                    point.R = posR;
                    coord.Points["Pos2"] = point;
                    tbXMovePos2.Text = posX.ToString();
                    tbYMovePos2.Text = posY.ToString();
                    tbZMovePos2.Text = posZ.ToString();
                    tbRMovePos2.Text = posR.ToString();
                }
                else if (rbPos3.IsChecked == true)
                {
                    var point = coord.Points["Pos3"];
                    point.X = posX;
                    point.Y = posY;
                    point.Z = posZ;
                    point.R = posR;
                    coord.Points["Pos3"] = point;
                    tbXMovePos3.Text = posX.ToString();
                    tbYMovePos3.Text = posY.ToString();
                    tbZMovePos3.Text = posZ.ToString();
                    tbRMovePos3.Text = posR.ToString();
                }
                else if (rbPos4.IsChecked == true)
                {
                    // Pos1 to Pos3 are read directly, but a plate entry without Zero first gets
                    // one with zero coordinates, so the fourth slot never reads a missing key.
                    if (!coord.Points.ContainsKey("Zero"))
                    {
                        coord.Points.Add("Zero", new Point3D(0, 0, 0, 0));
                    }
                    var zero = coord.Points["Zero"];
                    zero.X = posX;
                    zero.Y = posY;
                    zero.Z = posZ;
                    zero.R = posR;
                    coord.Points["Zero"] = zero;
                    tbXMovePos4.Text = posX.ToString();
                    tbYMovePos4.Text = posY.ToString();
                    tbZMovePos4.Text = posZ.ToString();
                    tbRMovePos4.Text = posR.ToString();
                }
                else
                {
                    // With no slot radio checked, the method leaves before saving, so a confirmed
                    // dialog can still end with no change.
                    return;
                }
                // Saving comes only after the in-memory entry and the text boxes have been
                // updated.
                SavePlateConfig();
            }
        }
        #endregion

        /// <summary>
        /// Applies the values typed into the checked slot's text boxes instead of live axis
        /// readings, under the same selection and confirmation checks as SetSlot_Click.
        /// </summary>
        private void SetPicking(object e, RoutedEventArgs o)
        {
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("úÌúÊ÷÷Ò¢ºúÓºÔÐúÙêúÚ߹Ҳݺà®ÊðùµúÝÊ÷þú§Õúí±õôÆÊêÎþ");
            }
            else if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("÷ú³íúðË÷Ò¢ºúÓºÔÐúÙêúÚ߹Ҳݺà®ÊðùµúÝÊ÷þú§Õòµü¿");
            }
            else
            {
                if (MessageBox.Show("≈◊◊˘ƒ˚…Ë÷√µƒ◊ÙæÈ∘ÙæÈµƒŒª÷√◊‘∂Ø≈·‘ÿ”À–心漮ŒªÖƒÏÙýòØØä",
                              "úí÷$Ðõö", MessageBoxButton.YesNo) != System.Windows.MessageBoxResult.Yes)
                {
                    return;
                }
                // Single throws when no entry or more than one entry matches the selected plate,
                // and this call sits outside the try, so that exception is not caught here.
                var coord = positionCoords.Single(IsSelectedPlate);

                // A parse failure or a missing key jumps to the catch. Nothing is saved and the
                // exception message is shown.
                try
                {
                    if (rbPos1.IsChecked == true)
                    {
                        var point = coord.Points["Pos1"];
                        // Each value is parsed as a double, rounded to 3 decimals, formatted and
                        // parsed back as a float; for example "12.34567" becomes 12.346. An empty
                        // or non-numeric box throws a FormatException that lands in the catch.
                        // Parse and ToString both use the current culture, so the round trip stays
                        // consistent.
                        point.X = float.Parse(Math.Round(double.Parse(tbXMovePos1.Text), 3).ToString());
                        point.Y = float.Parse(Math.Round(double.Parse(tbYMovePos1.Text), 3).ToString());
                        point.Z = float.Parse(Math.Round(double.Parse(tbZMovePos1.Text), 3).ToString());
                        // R is read from its box only when the arm combo text is exactly
                        // "GrabArm". Any other arm gets 0 whatever the box holds, so a bad R box
                        // then causes no exception.
                        point.R = float.Parse((idArmComboBox.Text == "GrabArm" ? Math.Round(double.Parse(tbRMovePos1.Text), 3) : 0d).ToString());
                    }
                    else if (rbPos2.IsChecked == true)
                    {
                        var point = coord.Points["Pos2"];
                        point.X = float.Parse(Math.Round(double.Parse(tbXMovePos2.Text), 3).ToString());
                        point.Y = float.Parse(Math.Round(double.Parse(tbYMovePos2.Text), 3).ToString());
                        point.Z = float.Parse(Math.Round(double.Parse(tbZMovePos2.Text), 3).ToString());
                        point.R = float.Parse((idArmComboBox.Text == "GrabArm" ? Math.Round(double.Parse(tbRMovePos2.Text), 3) : 0d).ToString());
                    }
                    else if (rbPos3.IsChecked == true)
                    {
                        var point = coord.Points["Pos3"];
                        point.X = float.Parse(Math.Round(double.Parse(tbXMovePos3.Text), 3).ToString());
                        point.Y = float.Parse(Math.Round(double.Parse(tbYMovePos3.Text), 3).ToString());
                        point.Z = float.Parse(Math.Round(double.Parse(tbZMovePos3.Text), 3).ToString());
                        point.R = float.Parse((idArmComboBox.Text == "GrabArm" ? Math.Round(double.Parse(tbRMovePos3.Text), 3) : 0d).ToString());
                    }
                    else if (rbPos4.IsChecked == true)
                    {
                        // As in SetSlot_Click, a missing Zero entry is added first, so the indexer
                        // read that follows cannot miss.
                        if (!coord.Points.ContainsKey("Zero"))
                        {
                            coord.Points.Add("Zero", new Point3D(0, 0, 0, 0));
                        }
                        var zero = coord.Points["Zero"];
                        zero.X = float.Parse(Math.Round(double.Parse(tbXMovePos4.Text), 3).ToString());
                        zero.Y = float.Parse(Math.Round(double.Parse(tbYMovePos4.Text), 3).ToString());
                        zero.Z = float.Parse(Math.Round(double.Parse(tbZMovePos4.Text), 3).ToString());
                        zero.R = float.Parse((idArmComboBox.Text == "GrabArm" ? Math.Round(double.Parse(tbRMovePos4.Text), 3) : 0d).ToString());
                    }
                    else
                    {
                        // With no slot checked, the method leaves inside the try without saving or
                        // showing any message.
                        return;
                    }
                    // Saving sits inside the try, so an exception from SavePlateConfig is also
                    // shown as a message box rather than escaping the handler.
                    SavePlateConfig();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
    }
}
