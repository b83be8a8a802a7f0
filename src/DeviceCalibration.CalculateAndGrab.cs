/*
 * Event handlers for a calibration view that teach, move to and record robot positions, all
 * working on the shared positionCoords list, the kvCWc13kJU device object and the settings in
 * MethodAction.Instance. Saving takes the coordinates typed for one plate and one grip position,
 * works back to the values of plate 1 and writes that grip position into every plate of the grid
 * before calling SavePlateConfig. The grab button sends the gantry X axis to a typed position
 * after a limit check. Gripper angle calibration homes the grippers, re-initialises and enables
 * every axis, moves the gripper axes by the stored angle values and records the position they
 * reach.
 */
using DriverLib.Engine;
using DriverLibrary;
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DriverTest.UIView
{
    public partial class DeviceCalibration : UserControl
    {
        /// <summary>
        /// 保存孔位校准参数信息
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void SavePositionButton_Click(object e, RoutedEventArgs o)
        {
            // The arm and plate checks come first, and each failure shows a prompt and leaves
            // every stored coordinate unchanged.
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("Please select the robotic arm first");
                return;
            }
            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("Please select the plate location you want to save");
                return;
            }
            // Answering No ends the handler before any coordinate is read; Yes goes straight on to
            // the save steps below.
            if (MessageBox.Show("It is recommended to initialize each axis before calibration. After confirmation, all axes will be initialized. Are you sure you want to do it?", "Initialize", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                // 用户选择不直接返回
                return;
            }
            // 获取孔板对象
            var posCoord = positionCoords.Single(IsSelectedPlate);
            try
            {
                // 获取选中孔位对应的坐标信息
                Point3D plate1Pos;
                // The checked radio button picks one of four grip positions, and position 4 is
                // stored under the key "Zero", which is created on first use.
                if (rbPos1.IsChecked == true)
                {
                    plate1Pos = posCoord.Points["Pos1"];
                    // Input is rounded to three decimals before storage; a non-numeric field
                    // throws and the catch ends the save with the exception message.
                    plate1Pos.X = float.Parse(Math.Round(double.Parse(tbXMovePos1.Text), 3).ToString());
                    plate1Pos.Y = float.Parse(Math.Round(double.Parse(tbYMovePos1.Text), 3).ToString());
                    plate1Pos.Z = float.Parse(Math.Round(double.Parse(tbZMovePos1.Text), 3).ToString());
                    // R comes from the text box only when the arm is ARM1; any other arm stores 0.
                    plate1Pos.R = float.Parse((idArmComboBox.Text == "ARM1" ? Math.Round(double.Parse(tbRMovePos1.Text), 3) : 0d).ToString());
                }
                else if (rbPos2.IsChecked == true)
                {
                    plate1Pos = posCoord.Points["Pos2"];
                    plate1Pos.X = float.Parse(Math.Round(double.Parse(tbXMovePos2.Text), 3).ToString());
                    plate1Pos.Y = float.Parse(Math.Round(double.Parse(tbYMovePos2.Text), 3).ToString());
                    plate1Pos.Z = float.Parse(Math.Round(double.Parse(tbZMovePos2.Text), 3).ToString());
                    plate1Pos.R = float.Parse((idArmComboBox.Text == "ARM1" ? Math.Round(double.Parse(tbRMovePos2.Text), 3) : 0d).ToString());
                }
                else if (rbPos3.IsChecked == true)
                {
                    plate1Pos = posCoord.Points["Pos3"];
                    plate1Pos.X = float.Parse(Math.Round(double.Parse(tbXMovePos3.Text), 3).ToString());
                    plate1Pos.Y = float.Parse(Math.Round(double.Parse(tbYMovePos3.Text), 3).ToString());
                    plate1Pos.Z = float.Parse(Math.Round(double.Parse(tbZMovePos3.Text), 3).ToString());
                    plate1Pos.R = float.Parse((idArmComboBox.Text == "ARM1" ? Math.Round(double.Parse(tbRMovePos3.Text), 3) : 0d).ToString());
                }
                else if (rbPos4.IsChecked == true)
                {
                    if (!posCoord.Points.ContainsKey("Zero"))
                        posCoord.Points.Add("Zero", new Point3D(0f, 0f, 0f, 0f));
                    plate1Pos = posCoord.Points["Zero"];
                    plate1Pos.X = float.Parse(Math.Round(double.Parse(tbXMovePos4.Text), 3).ToString());
                    plate1Pos.Y = float.Parse(Math.Round(double.Parse(tbYMovePos4.Text), 3).ToString());
                    plate1Pos.Z = float.Parse(Math.Round(double.Parse(tbZMovePos4.Text), 3).ToString());
                    plate1Pos.R = float.Parse((idArmComboBox.Text == "ARM1" ? Math.Round(double.Parse(tbRMovePos4.Text), 3) : 0d).ToString());
                }
                else
                {
                    // With no grip position selected, nothing is changed or saved.
                    return;
                }
                // 设置行数（N）和列数（M）
                int rows = listviewPlate.SelectedIndex / MethodAction.Instance.BoardColumnCount + 1;
                int cols = listviewPlate.SelectedIndex % MethodAction.Instance.BoardColumnCount + 1;

                // 反推第一块孔板的基准坐标
                float xZero = plate1Pos.X - (MethodAction.Instance.YPosCompensateEnable ? -1f : 1f) * (rows - 1) * MethodAction.Instance.YPosCompensate;
                float yZero = plate1Pos.Y - (cols - 1) * MethodAction.Instance.HoleColumnOffset;
                // SelectedIndex + 1 is the taught plate's own 1-based number, so adding its
                // LPosOffsetZ entry here cancels the subtraction in the loop and that plate keeps
                // its entered Z.
                float zZero = plate1Pos.Z + MethodAction.Instance.LPosOffsetZ[listviewPlate.SelectedIndex + 1];
                float rZero = plate1Pos.R;

                // The chosen grip position is overwritten on every plate of the BoardRowCount by
                // BoardColumnCount grid, including the taught one.
                for (int i = 0; i < MethodAction.Instance.BoardRowCount; ++i)
                {
                    for (int j = 0; j < MethodAction.Instance.BoardColumnCount; ++j)
                    {
                        // Plates are numbered from 1 in row-major order, matching the
                        // LPosOffsetZ index used below.
                        int plateNo = i * MethodAction.Instance.BoardColumnCount + j + 1;
                        // Single throws if any plate is absent or duplicated; the catch below
                        // then drops the whole save, so nothing is persisted.
                        var platePosCoord = positionCoords.Single(_posCoord => _posCoord.PositionIndex == plateNo);
                        Point3D holePosCoord;
                        if (rbPos1.IsChecked == true)
                            holePosCoord = platePosCoord.Points["Pos1"];
                        else if (rbPos2.IsChecked == true)
                            holePosCoord = platePosCoord.Points["Pos2"];
                        else if (rbPos3.IsChecked == true)
                            holePosCoord = platePosCoord.Points["Pos3"];
                        else if (rbPos4.IsChecked == true)
                        {
                            // As on the taught plate, a missing grip position 4 is created first.
                            if (!platePosCoord.Points.ContainsKey("Zero"))
                                platePosCoord.Points.Add("Zero", new Point3D(0f, 0f, 0f, 0f));
                            holePosCoord = platePosCoord.Points["Zero"];
                        }
                        else
                            continue;
                        // This reverses the back-computation: with xZero 90, compensation 5
                        // disabled and row index 2, X is 90 + 2*5 = 100, the taught value again.
                        holePosCoord.X = xZero + (MethodAction.Instance.YPosCompensateEnable ? -1f : 1f) * i * MethodAction.Instance.YPosCompensate;
                        holePosCoord.Y = yZero + j * MethodAction.Instance.HoleColumnOffset;
                        // A taught Z of 20 with offset 2 gives zZero 22, and a plate whose offset
                        // is 3 then gets 19.
                        holePosCoord.Z = zZero - MethodAction.Instance.LPosOffsetZ[i * MethodAction.Instance.BoardColumnCount + j + 1];
                        // Rotation is not offset per plate; every plate gets the taught R.
                        holePosCoord.R = rZero;
                    }
                }
                // 将列表中的数据保存
                SavePlateConfig();
            }
            catch (Exception ex)
            {
                // Parse errors, missing point keys, a failing Single and errors from
                // SavePlateConfig all end here as a message.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 移动天车到抓板位置
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void MoveToGrabPositionButton_Click(object e, RoutedEventArgs o)
        {
            bool b;
            float grabDestPos;

            // An empty field is treated as no plate type chosen, and only a prompt is shown.
            if (tbGrabDestPos.Text.Length > 0)
            {
                // Text that is not a number is rejected before any axis is looked up.
                if (!float.TryParse(tbGrabDestPos.Text, out grabDestPos))
                {
                    MessageBox.Show("抓板位置格式错误！");
                    return;
                }
                // The X axis is found in Axs under the name of AxisType.XAxis, and its PosMax is
                // the only limit checked.
                HXAxis xAxis = (HXAxis)kvCWc13kJU.Axs[DriverLibrary.AxisType.XAxis.ToString()];
                b = false;
                // Targets at or beyond the X axis maximum are refused; the others move with the
                // 30f argument.
                bool isLegalValue = grabDestPos < xAxis.PosMax;
                if (!isLegalValue)
                {
                    MessageBox.Show("抓板位置超出X轴最大位置！");
                    return;
                }
                else
                    b = kvCWc13kJU.TimingBeltGantryMoveTo("X", grabDestPos, 100, 30f, 10);
                // b is the result of TimingBeltGantryMoveTo, and false is reported as a timeout.
                MessageBox.Show(string.Format("{0}将天车移动到抓板位置", b ? "成功" : "超时"));
            }
            else
                MessageBox.Show("请在运行参数中，选择板类型!");
        }
        /// <summary>
        /// Homes the grippers and re-initialises the axes on worker threads, then moves the
        /// selected arm's gripper by the stored "摆动角" values and writes the position it reaches
        /// back into that point; exceptions thrown inside either task resurface at the await and
        /// reach the catch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerStepThrough]
        async void GripperAngleCalibrationButton_Click(object e, RoutedEventArgs o)
        {
            // A failure here shows its message.
            try
            {
                //初始化夹手角度
                await Task.Factory.StartNew(() =>
                {
                    // The homing ends before the axes below are re-initialised.
                    HomeHelper.Instance.GrippersHomes(kvCWc13kJU, ((XYAxis)kvCWc13kJU.Axs["XAxis"]).InitSpeed);
                });
                //然后进行夹手角度校准
                await Task.Factory.StartNew(() =>
                {
                    // Each entry in Axs is initialised and then enabled, one axis after another on
                    // the same worker thread.
                    foreach (var key in kvCWc13kJU.Axs.Keys)
                    {
                        (kvCWc13kJU.Axs[key] as Axis).AxisInit();
                        (kvCWc13kJU.Axs[key] as Axis).SetEnable(true);
                    }
                });
                // Single needs exactly one entry with this LPosID, otherwise it throws into the
                // catch.
                Common.PositionCoord gripperCoord = positionCoords.Single(_posCoord => _posCoord.LPosID == "夹手角度");
                // ARM1 uses LGripper011, and any other selection uses LGripper021.
                var _temp = kvCWc13kJU.Grippers[(idArmComboBox.SelectedItem as string) == "ARM1" ? "LGripper011" : "LGripper021"] as LGripper;
                (_temp.MoveArmAob as Axis).Mod_Delta(gripperCoord.Points["摆动角"].X);
                (_temp.MoveArmShell as Axis).Mod_Delta(gripperCoord.Points["摆动角"].Y);
                (_temp.MoveGripper as Axis).Mod_Delta(gripperCoord.Points["摆动角"].Z);
                {
                    // After the three Mod_Delta calls, the gripper's LPosition replaces the stored
                    // X, Y and Z, and its H is kept in R.
                    float kzX = _temp.LPosition.Position[0];
                    float kzY = _temp.LPosition.Position[1];
                    float kzZ = _temp.LPosition.Position[2];
                    float kzH = _temp.LPosition.H;
                    gripperCoord.Points["摆动角"].X = kzX;
                    gripperCoord.Points["摆动角"].Y = kzY;
                    gripperCoord.Points["摆动角"].Z = kzZ;
                    gripperCoord.Points["摆动角"].R = kzH;
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Runs on every mouse move over a text box, but only reads the left button state; any
        /// exception is caught and discarded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void TextBox_MouseMove(object e, MouseEventArgs o)
        {
            try
            {
                // 检查鼠标左键是否被按下
                if (o.LeftButton == MouseButtonState.Pressed)
                {
                }
            }
            catch (Exception) { }
        }
    }
}
