/*
 * Handles the grid calibration and gripper buttons of the X5 device calibration control. The
 * calibration handler takes coordinates typed in for one hole of the selected plate slot and
 * derives a base position from the row and column pitches and height offsets in
 * MethodAction.Instance. It then recomputes that hole on every slot of the grid from the base and
 * calls SaveData. The home handler moves the gripper's Grab axis to an entered absolute position.
 * The release handler runs the unload cleanup, sets statusLoopStopped and stops MethodAction.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO.Ports;
using DriverLibrary;
using DriverManager;
using DriverTest.UIView.Common;
using DriverLib.Engine;
using PropertyChanged;


namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX5.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX5 : UserControl
    {
        private void btnCalibrationPostion_Click(object sender, RoutedEventArgs e)
        {
            // An arm and a plate slot must both be chosen before anything is read; each missing
            // choice shows a prompt and returns without changing any data.
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("请选择对应的机械手！");
                return;
            }

            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("请在校准板位中选择板位位置！");
                return;
            }

            // Answering No returns before any stored coordinate is read or changed.
            bool yes = MessageBox.Show("请确认已打开相机软件、并调整\n好相机位置及参数？", "操作确认", MessageBoxButton.YesNo) == MessageBoxResult.Yes;
            if (!yes)
            {
                return;
            }

            // Single throws if no coordinate, or more than one, is stored for the selected slot;
            // this lookup is outside the try block.
            PositionCoord posCoord = platePositions.Single(IsSelectedPlate);

            try
            {
                Point3D point;
                // Only one hole is handled per click, taken from the first checked radio button in
                // the order 1 to 4; the same hole keys are used again in the loop below.
                if (rbPos1.IsChecked == true)
                {
                    point = posCoord.Points["1号孔"];
                    // Entered values are rounded to three decimals before conversion to float; a
                    // non-numeric entry throws and the catch below drops the whole update and
                    // shows the error.
                    point.X = float.Parse(Math.Round(double.Parse(tbXMovePos1.Text), 3).ToString());
                    point.Y = float.Parse(Math.Round(double.Parse(tbYMovePos1.Text), 3).ToString());
                    point.Z = float.Parse(Math.Round(double.Parse(tbZMovePos1.Text), 3).ToString());
                    // W is taken from input only for Arm2, the arm with R; other arms always get
                    // 0.
                    point.W = float.Parse((idArmComboBox.Text == "Arm2" ? Math.Round(double.Parse(tbRMovePos1.Text), 3) : 0d).ToString());
                }
                else if (rbPos2.IsChecked == true)
                {
                    point = posCoord.Points["2号孔"];
                    point.X = float.Parse(Math.Round(double.Parse(tbXMovePos2.Text), 3).ToString());
                    point.Y = float.Parse(Math.Round(double.Parse(tbYMovePos2.Text), 3).ToString());
                    point.Z = float.Parse(Math.Round(double.Parse(tbZMovePos2.Text), 3).ToString());
                    point.W = float.Parse((idArmComboBox.Text == "Arm2" ? Math.Round(double.Parse(tbRMovePos2.Text), 3) : 0d).ToString());
                }
                else if (rbPos3.IsChecked == true)
                {
                    point = posCoord.Points["3号孔"];
                    point.X = float.Parse(Math.Round(double.Parse(tbXMovePos3.Text), 3).ToString());
                    point.Y = float.Parse(Math.Round(double.Parse(tbYMovePos3.Text), 3).ToString());
                    point.Z = float.Parse(Math.Round(double.Parse(tbZMovePos3.Text), 3).ToString());
                    point.W = float.Parse((idArmComboBox.Text == "Arm2" ? Math.Round(double.Parse(tbRMovePos3.Text), 3) : 0d).ToString());
                }
                else if (rbPos4.IsChecked == true)
                {
                    // Hole 4 may be absent on a slot, so it is created at zero for the selected
                    // slot only; the loop below looks it up on every slot and throws if another
                    // slot lacks it.
                    if (!posCoord.Points.ContainsKey("4号孔"))
                    {
                        posCoord.Points.Add("4号孔", new Point3D(0f, 0f, 0f, 0f));
                    }
                    point = posCoord.Points["4号孔"];
                    point.X = float.Parse(Math.Round(double.Parse(tbXMovePos4.Text), 3).ToString());
                    point.Y = float.Parse(Math.Round(double.Parse(tbYMovePos4.Text), 3).ToString());
                    point.Z = float.Parse(Math.Round(double.Parse(tbZMovePos4.Text), 3).ToString());
                    point.W = float.Parse((idArmComboBox.Text == "Arm2" ? Math.Round(double.Parse(tbRMovePos4.Text), 3) : 0d).ToString());
                }
                else
                {
                    // With no hole radio button checked, the handler returns before any slot is
                    // recalculated or saved.
                    return;
                }

                // getStationRow() is the number of slots per row, so the 0-based list index splits
                // into a 1-based row and column; with 4 slots per row, index 6 gives row 2 and
                // column 3.
                int row = listviewPlate.SelectedIndex / MethodAction.Instance.getStationRow() + 1;
                int col = listviewPlate.SelectedIndex % MethodAction.Instance.getStationRow() + 1;
                // The entered point is stepped back by one pitch per row and per column, giving
                // the hole's position on slot 1; a Reversed flag flips the sign of that step.
                float baseX = point.X - (MethodAction.Instance.IsXReversed ? -1f : 1f) * (row - 1) * MethodAction.Instance.XPitch;
                float baseY = point.Y - (MethodAction.Instance.IsYReversed ? -1f : 1f) * (col - 1) * MethodAction.Instance.YPitch;
                // HeightOffsets is indexed by 1-based slot number; the selected slot's offset is
                // added here and each slot's own offset is subtracted in the loop, so a slot ends
                // up at the entered Z plus the selected offset minus its own.
                float baseZ = point.Z + MethodAction.Instance.HeightOffsets[listviewPlate.SelectedIndex + 1];
                float baseW = point.W;

                // i runs over getStationNum() rows and j over getStationRow() slots per row, so
                // slot i*getStationRow()+j+1 sits i X pitches and j Y pitches away from the base.
                for (int i = 0; i < MethodAction.Instance.getStationNum(); i++)
                {
                    for (int j = 0; j < MethodAction.Instance.getStationRow(); j++)
                    {
                        // Slot numbers run 1-based in row-major order, matching the plate picked in
                        // the list, so the slot entered maps back to itself.
                        string id = string.Format("{0}", i * MethodAction.Instance.getStationRow() + j + 1);
                        // Single throws if a generated slot name has no matching entry or more
                        // than one; the catch then shows the error and SaveData is not reached.
                        posCoord = platePositions.Single((p) => p.Name == string.Concat("Plate", id));

                        if (rbPos1.IsChecked == true)
                        {
                            point = posCoord.Points["1号孔"];
                        }
                        else if (rbPos2.IsChecked == true)
                        {
                            point = posCoord.Points["2号孔"];
                        }
                        else if (rbPos3.IsChecked == true)
                        {
                            point = posCoord.Points["3号孔"];
                        }
                        else if (rbPos4.IsChecked == true)
                        {
                            point = posCoord.Points["4号孔"];
                        }
                        else
                        {
                            continue;
                        }

                        // For the selected slot, i and j equal row-1 and col-1, so X, Y and Z come
                        // back as the entered values; in the index 6 example, slot 7 has i=1 and
                        // j=2 and cancels exactly. W is copied unchanged to every slot.
                        point.X = baseX + (MethodAction.Instance.IsXReversed ? -1f : 1f) * i * MethodAction.Instance.XPitch;
                        point.Y = baseY + (MethodAction.Instance.IsYReversed ? -1f : 1f) * j * MethodAction.Instance.YPitch;
                        point.Z = baseZ - MethodAction.Instance.HeightOffsets[i * MethodAction.Instance.getStationRow() + j + 1];
                        point.W = baseW;
                    }
                }

                // Called only after all slots are recalculated; any exception earlier skips it, so
                // nothing is saved and the error is shown.
                SaveData();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Moves the Grab axis to the absolute position typed in tbGrabDestPos and reports whether
        /// MoveAbs returned true.
        /// </summary>
        private void btnHXHome_Click(object sender, RoutedEventArgs e)
        {
            if (tbGrabDestPos.Text.Length > 0)
            {
                float destPos = float.Parse(tbGrabDestPos.Text);
                // The axis is cast to HXAxis to read its CurrentPosition, which sets the direction
                // check below.
                HXAxis axis = (HXAxis)gripperDriver.GetAxis(AxisType.Grab.ToString());
                bool result = false;
                // The two MoveAbs calls differ only in the fourth argument: 30f when the target is
                // below the current position and 100f otherwise.
                if (destPos < axis.CurrentPosition)
                {
                    result = gripperDriver.MoveAbs("Grab", destPos, 100, 30f, 10);
                }
                else
                {
                    result = gripperDriver.MoveAbs("Grab", destPos, 100, 100f, 10);
                }
                MessageBox.Show("[DeviceCalibration]机头回Home" + (result ? "成功" : "失败"));
            }
            else
            {
                MessageBox.Show("请输入目标位置！");
            }
        }

        private void Button_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.RightButton == MouseButtonState.Pressed)
                {
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Runs the same cleanup as unloading the control, passing null for both sender and
        /// arguments, then sets statusLoopStopped and calls Stop on MethodAction.
        /// </summary>
        private void Button_Released(object sender, RoutedEventArgs e)
        {
            UserControl_Unloaded(null, null);
            statusLoopStopped = true;
            MethodAction.Instance.Stop();
        }
    }
}
