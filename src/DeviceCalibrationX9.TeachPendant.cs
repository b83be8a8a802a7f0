/*
 * Teach-pendant button handlers for the calibration control, working on the plate slot entries in
 * v8aGWtmx0N and the plate layout in MethodAction.Instance. The move handler writes typed
 * coordinates into one of four named points of the selected slot. It then recomputes that point
 * for every slot of the plate grid from the plate spacing, the direction flag and the per-slot
 * height offsets, and saves the result. The other handlers send the Grip axis to a typed position
 * and, when set-master is checked, run the home handler before calling SetMaster.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DriverLibrary;
using DriverManager;
using DriverTest.UIView.Common;
using System.IO.Ports;
using DataRWDalDrive;
using Newtonsoft.Json;
using DriverLib.Engine;
using PropertyChanged;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationX9 : UserControl
    {
        #region 示教板

        /// <summary>
        /// Runs only when an arm and a plate slot are selected and the user answers Yes. The radio
        /// buttons pick which of the four named points is edited for every slot.
        /// </summary>
        private void BtnMove_Click(object sender, RoutedEventArgs e)
        {
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("请选择机器人轴!");
                return;
            }
            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("请选择位置!");
                return;
            }
            // Any answer other than Yes leaves all points unchanged.
            if (MessageBox.Show("是否确定移动?", "确认", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                // Single throws if no entry or more than one entry has this name. The name is
                // "pickN" with N the 1-based list index, as the loop below looks slots up.
                var selectPoi = v8aGWtmx0N.Single(PositionCoord => PositionCoord.Name == $"pick{listviewPlate.SelectedIndex + 1}");
                try
                {
                    // The values are written into the point object taken from the dictionary, not
                    // into a copy, so the later SaveContactSettings sees them. Text that does not
                    // parse as a number throws here and nothing is saved.
                    Point3D pos;
                    if (rbPos1.IsChecked == true)
                    {
                        pos = selectPoi.Points["预夹持点"];
                        // Each value is rounded to 3 decimals, turned into text and parsed back as
                        // a float. For example, 12.34567 becomes 12.346.
                        pos.X = Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos1.Text), 3).ToString());
                        pos.Y = Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos1.Text), 3).ToString());
                        pos.Z = Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos1.Text), 3).ToString());
                        // R is read from its text box only when the arm combo text is exactly
                        // "RAxisArm". For any other arm it is stored as 0.
                        pos.R = Convert.ToSingle((idArmComboBox.Text == "RAxisArm" ? Math.Round(Convert.ToDouble(tbRMovePos1.Text), 3) : 0d).ToString());

                    }
                    else if (rbPos2.IsChecked == true)
                    {
                        pos = selectPoi.Points["夹持点"];
                        pos.X = Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos2.Text), 3).ToString());
                        pos.Y = Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos2.Text), 3).ToString());
                        pos.Z = Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos2.Text), 3).ToString());
                        pos.R = Convert.ToSingle((idArmComboBox.Text == "RAxisArm" ? Math.Round(Convert.ToDouble(tbRMovePos2.Text), 3) : 0d).ToString());

                    }
                    else if (rbPos3.IsChecked == true)
                    {
                        pos = selectPoi.Points["放取料点"];
                        pos.X = Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos3.Text), 3).ToString());
                        pos.Y = Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos3.Text), 3).ToString());
                        pos.Z = Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos3.Text), 3).ToString());
                        pos.R = Convert.ToSingle((idArmComboBox.Text == "RAxisArm" ? Math.Round(Convert.ToDouble(tbRMovePos3.Text), 3) : 0d).ToString());
                    }
                    else if (rbPos4.IsChecked == true)
                    {
                        // The 层 point is created on first use, here and on each slot in the loop
                        // below.
                        if (!selectPoi.Points.ContainsKey("层"))
                        {
                            selectPoi.Points.Add("层", new Point3D(0f, 0f, 0f, 0f));
                        }
                        pos = selectPoi.Points["层"];
                        pos.X = Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos4.Text), 3).ToString());
                        pos.Y = Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos4.Text), 3).ToString());
                        pos.Z = Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos4.Text), 3).ToString());
                        pos.R = Convert.ToSingle((idArmComboBox.Text == "RAxisArm" ? Math.Round(Convert.ToDouble(tbRMovePos4.Text), 3) : 0d).ToString());
                    }
                    else
                    {
                        // With no radio button checked, nothing is changed or saved.
                        return;
                    }
                    // The 1-based row and column come from the 0-based list index and PlateRow.
                    // With PlateRow 4 and index 5, currentRow is 5/4+1 = 2 and currentCol is 5%4+1
                    // = 2.
                    int currentRow = listviewPlate.SelectedIndex / MethodAction.Instance.PlateRow + 1;
                    int currentCol = listviewPlate.SelectedIndex % MethodAction.Instance.PlateRow + 1;
                    // The sign is -1 when PlateIsLeftTopFirstPlace is true and 1 otherwise. The
                    // typed position is stepped back by that sign times the spacing to the origin
                    // of slot 1.
                    float defaultY = pos.Y - (MethodAction.Instance.PlateIsLeftTopFirstPlace ? -1 : 1) * (currentCol - 1) * MethodAction.Instance.PlateColSpace;
                    float defaultX = pos.X - (MethodAction.Instance.PlateIsLeftTopFirstPlace ? -1 : 1) * (currentRow - 1) * MethodAction.Instance.PlateRowSpace;
                    // PlateHeightOffset is indexed by the 1-based slot number. Adding the selected
                    // slot's offset here and subtracting each slot's offset in the loop gives the
                    // selected slot back exactly the typed Z.
                    float defaultZ = pos.Z + MethodAction.Instance.PlateHeightOffset[listviewPlate.SelectedIndex + 1];
                    float defaultR = pos.R;
                    // The outer loop runs PlateLayer times and the inner loop PlateRow times, so
                    // slots pick1 up to pick(PlateLayer*PlateRow) are rewritten, the selected slot
                    // included. A missing name or offset throws partway, after earlier slots have
                    // been changed in memory, and the save below is skipped.
                    for (int i = 0; i < MethodAction.Instance.PlateLayer; i++)
                    {
                        for (int j = 0; j < MethodAction.Instance.PlateRow; j++)
                        {
                            var pickName = $"pick{i * MethodAction.Instance.PlateRow + j + 1}";
                            var selectPot = v8aGWtmx0N.Single(PositionCoord => PositionCoord.Name == pickName);
                            Point3D point;
                            if (rbPos1.IsChecked == true)
                            {
                                point = selectPot.Points["预夹持点"];
                            }
                            else if (rbPos2.IsChecked == true)
                            {
                                point = selectPot.Points["夹持点"];
                            }
                            else if (rbPos3.IsChecked == true)
                            {
                                point = selectPot.Points["放取料点"];
                            }
                            else if (rbPos4.IsChecked == true)
                            {
                                if (!selectPot.Points.ContainsKey("层"))
                                {
                                    selectPot.Points.Add("层", new Point3D(0f, 0f, 0f, 0f));
                                }
                                point = selectPot.Points["层"];
                            }
                            else
                            {
                                continue;
                            }
                            // Tracing the example with the flag true, RowSpace 20 and typed X 100:
                            // defaultX is 100+20 = 120. Then i=0 gives 120, i=1 gives 100 (the
                            // typed value) and i=2 gives 80.
                            point.X = defaultX + (MethodAction.Instance.PlateIsLeftTopFirstPlace ? -1 : 1) * i * MethodAction.Instance.PlateRowSpace;
                            point.Y = defaultY + (MethodAction.Instance.PlateIsLeftTopFirstPlace ? -1 : 1) * j * MethodAction.Instance.PlateColSpace;
                            point.Z = defaultZ - MethodAction.Instance.PlateHeightOffset[i * MethodAction.Instance.PlateRow + j + 1];
                            // Every slot gets the same R as the typed point.
                            point.R = defaultR;
                        }
                    }
                    // The save runs once, after the whole grid has been recomputed.
                    SaveContactSettings();
                }
                catch (Exception err)
                {
                    // Parse, lookup and save exceptions end up here and are only shown as a
                    // message.
                    MessageBox.Show(err.Message);
                }
            }
        }
        #endregion

        #region 示教夹爪
        private void BtnGrabDevMoveTo_Click(object sender, RoutedEventArgs e)
        {
            bool ret = false;
            // The text is parsed before the check. Text that is not a number throws, and this
            // handler does not catch it.
            if (Convert.ToSingle(tbGrabDestPos.Text) <= 0)
            {
                MessageBox.Show("请输入大于 0 的目标位置!");
                return;
            }
            float grabPos = Convert.ToSingle(tbGrabDestPos.Text);
            // The axis is looked up by the name of AxisType.Grip and used through its HXAxis type.
            var grabAxis = qncGrQKhHi.Axis[AxisType.Grip.ToString()] as HXAxis;
            // Targets below the axis's MaxAxisLengthmm pass 30 as the fourth argument, and all
            // others pass 100. The remaining arguments are the same in both calls.
            if (grabPos < grabAxis.MaxAxisLengthmm)
                ret = qncGrQKhHi.HX_Gr_Move("Grip", grabPos, 100, 30f, 10);
            else
                ret = qncGrQKhHi.HX_Gr_Move("Grip", grabPos, 100, 100f, 10);

            // The message reports the boolean returned by HX_Gr_Move.
            MessageBox.Show("夹爪动作" + (ret ? "完成!" : "不完成!"));
        }

        private void GrValueUpDown_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.RightButton != MouseButtonState.Pressed)
                    return;
            }
            catch (Exception)
            {
            }
        }

        private void CmdSetMaster_Checked(object sender, RoutedEventArgs e)
        {
            // The home click handler is called directly with null sender and event args, before
            // the flag is set and SetMaster is called.
            btnCalibHome_Click(null, null);
            nN2G6jpDkX = true;
            MethodAction.Instance.SetMaster();
        }
        #endregion
    }
}
