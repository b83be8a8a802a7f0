/*
 * Handles the calibration buttons of a T400 device panel. The set handler reads one of four kinds
 * of point for the selected plate slot from the X, Y, Z and R text boxes, infers the grid origin
 * from it, and rebuilds that kind of point for every slot before writing the calibration file.
 * Slot spacing and sign come from the shared MethodAction instance, with a per-slot Z table. The
 * gripper handler moves the gripper axis to a typed target, at a speed that depends on direction.
 * The new-plate handler clears the view and then runs a test sequence.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverTest.Common;
using DriverTest.UIView.Common;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationT400 : UserControl
    {
        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSet_OnClick(object sender, RoutedEventArgs e)
        {
            // An arm must be chosen first, because its text later decides whether R is kept or
            // forced to zero.
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBoxExt.Info("请选择手臂");
                return;
            }

            // The selection index also fixes this slot's row and column in the grid, so the
            // handler cannot go on without one.
            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBoxExt.Info("请选择需要操作的动作");
                return;
            }

            // Answering anything but Yes leaves every point and the file untouched.
            if (MessageBox.Show("确定要设置当前位置吗？", "提示", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }

            // The slot is the selected plate's record.
            var it = PlateCoord(listviewPlate.SelectedIndex);

            try
            {
                Point3D point;
                // A branch is entered only when its radio button is checked (true). The buttons
                // are tried from 1 to 4, and the first checked one picks the point key.
                if (rbPos1.IsChecked != null & rbPos1.IsChecked == true)
                {
                    point = it.Points["P0TCBPush"];

                    // Each box is parsed as a double, rounded to three decimals and turned into a
                    // float, so "12.34567" becomes 12.346. Text that is not a number throws, and
                    // the catch below shows the message. R is set from its box only when the arm
                    // text is "R轴"; otherwise it is 0.
                    point.X = Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos1.Text), 3).ToString());
                    point.Y = Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos1.Text), 3).ToString());
                    point.Z = Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos1.Text), 3).ToString());
                    point.R = Convert.ToSingle((idArmComboBox.Text == "R轴" ? Math.Round(Convert.ToDouble(tbRMovePos1.Text), 3) : 0d).ToString());
                }
                else if (rbPos2.IsChecked != null & rbPos2.IsChecked == true)
                {
                    point = it.Points["P1TCBPull"];

                    point.X = Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos2.Text), 3).ToString());
                    point.Y = Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos2.Text), 3).ToString());
                    point.Z = Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos2.Text), 3).ToString());
                    point.R = Convert.ToSingle((idArmComboBox.Text == "R轴" ? Math.Round(Convert.ToDouble(tbRMovePos2.Text), 3) : 0d).ToString());
                }
                else if (rbPos3.IsChecked != null & rbPos3.IsChecked == true)
                {
                    point = it.Points["P2SC2BpPlus"];

                    point.X = Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos3.Text), 3).ToString());
                    point.Y = Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos3.Text), 3).ToString());
                    point.Z = Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos3.Text), 3).ToString());
                    point.R = Convert.ToSingle((idArmComboBox.Text == "R轴" ? Math.Round(Convert.ToDouble(tbRMovePos3.Text), 3) : 0d).ToString());
                }
                else if (rbPos4.IsChecked != null & rbPos4.IsChecked == true)
                {
                    // P3TIPMax may be missing from a slot, so it is created with zeros before it
                    // is edited.
                    if (!it.Points.ContainsKey("P3TIPMax"))
                    {
                        it.Points.Add("P3TIPMax", new Point3D(0f, 0f, 0f, 0f));
                    }

                    point = it.Points["P3TIPMax"];

                    point.X = Convert.ToSingle(Math.Round(Convert.ToDouble(tbXMovePos4.Text), 3).ToString());
                    point.Y = Convert.ToSingle(Math.Round(Convert.ToDouble(tbYMovePos4.Text), 3).ToString());
                    point.Z = Convert.ToSingle(Math.Round(Convert.ToDouble(tbZMovePos4.Text), 3).ToString());
                    point.R = Convert.ToSingle((idArmComboBox.Text == "R轴" ? Math.Round(Convert.ToDouble(tbRMovePos4.Text), 3) : 0d).ToString());
                }
                else
                {
                    return;
                }

                // These give the 1-based row (count) and column (index) of the selected slot. For
                // example, with 8 items per layer, index 10 gives row 2 and column 3. A zero item
                // count throws here and is reported by the catch.
                var count = listviewPlate.SelectedIndex / MethodAction.Instance.PlateLayerItemsCount + 1;
                var index = listviewPlate.SelectedIndex % MethodAction.Instance.PlateLayerItemsCount + 1;

                // This steps back (count-1) pitches to the row-0 origin. For example, with X=100,
                // count 2, pitch 9 and XIsPositive false, startX is 91, and row 1 in the loop
                // gives back 100.
                var startX = point.X - (MethodAction.Instance.XIsPositive ? -1.0f : 1.0f) * (count - 1) * MethodAction.Instance.StartReductions;
                var startY = point.Y - (MethodAction.Instance.YIsPositive ? -1.0f : 1.0f) * (index - 1) * MethodAction.Instance.YStartReductions;
                // The Z table is indexed from 1. Adding the selected slot's entry here, then
                // subtracting each slot's own entry below, gives the selected slot its typed Z
                // back and shifts every other slot by the difference between table entries.
                var z = point.Z + MethodAction.Instance.Z[listviewPlate.SelectedIndex + 1];
                var r = point.R;

                // The loop walks every row and column, including the selected slot, so that slot
                // is recomputed from the same origin too.
                for (int row = 0; row < MethodAction.Instance.PlateLayerCount; row++)
                {
                    for (int column = 0; column < MethodAction.Instance.PlateLayerItemsCount; column++)
                    {
                        // Slots are numbered in row-major order, the same order the selection index
                        // uses.
                        var position = PlateCoord(row * MethodAction.Instance.PlateLayerItemsCount + column);

                        Point3D target;
                        // The radio buttons are checked again for each slot, and the same key as
                        // above is chosen.
                        if (rbPos1.IsChecked != null & rbPos1.IsChecked == true)
                        {
                            target = position.Points["P0TCBPush"];
                        }
                        else if (rbPos2.IsChecked != null & rbPos2.IsChecked == true)
                        {
                            target = position.Points["P1TCBPull"];
                        }
                        else if (rbPos3.IsChecked != null & rbPos3.IsChecked == true)
                        {
                            target = position.Points["P2SC2BpPlus"];
                        }
                        else if (rbPos4.IsChecked != null & rbPos4.IsChecked == true)
                        {
                            // As on the selected slot, a missing P3TIPMax is created first.
                            if (!position.Points.ContainsKey("P3TIPMax"))
                            {
                                position.Points.Add("P3TIPMax", new Point3D(0f, 0f, 0f, 0f));
                            }
                            target = position.Points["P3TIPMax"];
                        }
                        else
                        {
                            continue;
                        }

                        // The sign factor matches the one used for startX, so the offsets undo the
                        // origin shift in the same direction.
                        target.X = startX + (MethodAction.Instance.XIsPositive ? -1.0f : 1.0f) * row * MethodAction.Instance.StartReductions;
                        target.Y = startY + (MethodAction.Instance.YIsPositive ? -1.0f : 1.0f) * column * MethodAction.Instance.YStartReductions;
                        target.Z = z - MethodAction.Instance.Z[row * MethodAction.Instance.PlateLayerItemsCount + column + 1];
                        // R is copied unchanged to every slot.
                        target.R = r;
                    }
                }

                // The file is written only when every slot was written; any failed parse or
                // lookup jumps past it.
                WriteCalibrationFile();
            }
            catch (Exception ex)
            {
                // Any failed parse, missing key or out-of-range Z index lands here, and only the
                // message is shown.
                MessageBoxExt.Info(ex.Message);
            }
        }


        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSetGrip_OnClick(object sender, RoutedEventArgs e)
        {
            // Empty input is refused before parsing.
            if (tbGrabDestPos.Text.Length <= 0)
            {
                MessageBoxExt.Info("请输入夹爪目标位置");
                return;
            }

            // Text that is not a number is refused like empty input.
            if (!float.TryParse(tbGrabDestPos.Text, out float position))
            {
                MessageBoxExt.Info("请输入夹爪目标位置");
                return;
            }
            // The axis's current position is read so the move direction can be found.
            HXAxis hxAxis = (HXAxis)mGripperComp.GetAxis(AxisType.Gripper.ToString());

            float speed;
            // A target below the current position moves at speed 30; any other target moves at
            // 100.
            if (position < hxAxis.Position)
            {
                speed = 30;
            }
            else
            {
                speed = 100;
            }

            bool result = mGripperComp.CicrulsHorizontal("Gripper", position, 100, speed, 10);

            // Only the boolean result of the move is reported to the user.
            MessageBoxExt.Info("设置" + (result ? "成功" : "失败"));
        }

        private void DeviceCalibrationT400_OnMouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                }
            }
            catch (Exception)
            {

            }
        }

        private void Btn_PlateNew_OnClick(object sender, RoutedEventArgs e)
        {
            // The clear handler is called with null arguments, so it must not depend on its sender
            // or event args.
            Btn_PlateClear_OnClick(null, null);

            // The flag is set before TestSequence runs on the shared MethodAction instance.
            isNewOpen = true;

            TestSequence(MethodAction.Instance);
        }

        private void ListviewPlate_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
    }
}
