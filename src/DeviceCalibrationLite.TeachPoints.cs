/*
 * Records a teach point into the "Grab" entry of positionCoords, either from the live axis
 * positions or from typed text boxes, and then persists it with SaveCalibrationData. Both button
 * handlers follow the same path: they need an arm and a plate to be selected, they ask for Yes/No
 * confirmation, and then the first checked radio button among rbPos1 to rbPos4 picks which named
 * point to change. The captured path also copies the values into that slot's four text boxes. The
 * typed path reads the boxes through two helpers that round to three decimals, and the rotation
 * helper gives zero unless the arm combo shows one particular entry.
 */
using DriverLibrary;
using DriverTest.UIView.Common;
using MahApps.Metro.Controls;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// 设备校准页面
    /// </summary>
    public partial class DeviceCalibrationLite : UserControl
    {
        #region 页面按钮事件

        /// <summary>
        /// 将当前轴坐标写入选中的点位
        /// </summary>
        private void btnRobotLoad(object sender, RoutedEventArgs e)
        {
            // A negative index means nothing is selected in the combo, so the handler shows a
            // message and stops before reading any axis.
            if (idArmComboBox.SelectedIndex < 0)
            {
                ShowMessage(bd6yp5K5g6nyqXBMMjS(2230));
                return;
            }

            // The plate list also needs a selection, although the point written below does not
            // depend on which plate is chosen.
            if (listviewPlate.SelectedIndex < 0)
            {
                ShowMessage(bd6yp5K5g6nyqXBMMjS(2252));
                return;
            }

            float s;
            float y;
            float mf;
            float x;

            // Arm index 0 takes Y1/Z1 and index 1 takes Y2/Z2, and both use the shared X axis with
            // rotation forced to 0. Any index from 2 up uses the gripper axes, which include a
            // real rotation.
            if (idArmComboBox.SelectedIndex == 0)
            {
                s = AxisPosX;
                y = AxisPosY1;
                mf = AxisPosZ1;
                x = 0f;
            }
            else if (idArmComboBox.SelectedIndex == 1)
            {
                s = AxisPosX;
                y = AxisPosY2;
                mf = AxisPosZ2;
                x = 0f;
            }
            else
            {
                // For example, index 2 with GrabFB=10.5, GrabUD=3, GrabRotate=90 and X=100 gives
                // the values (100, 10.5, 3, 90).
                s = AxisPosX;
                y = AxisPosGrabFB;
                mf = AxisPosGrabUD;
                x = AxisPosGrabRotate;
            }

            // The four values are formatted into the prompt so the operator can check them before
            // anything changes, and any answer other than Yes leaves the data untouched.
            var result = PopBoxView.PopMessageBox(string.Format((string)bd6yp5K5g6nyqXBMMjS(2288), s, y, mf, x), (string)bd6yp5K5g6nyqXBMMjS(2364), System.Windows.MessageBoxButton.YesNo);
            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            // Single throws when positionCoords has no entry named "Grab" or has more than one.
            var info = positionCoords.Single(t => t.PosName == "Grab");

            // The radio buttons are tested in order, so the first checked one decides which point
            // is overwritten.
            if (rbPos1.IsChecked == true)
            {
                var taskpos = info.Points[(string)bd6yp5K5g6nyqXBMMjS(1678)];
                taskpos.X = s;
                taskpos.Y = y;
                taskpos.Z = mf;
                taskpos.R = x;
                // The modified point is stored back under the same key so that the collection
                // holds the new coordinates.
                info.Points[(string)bd6yp5K5g6nyqXBMMjS(1678)] = taskpos;

                // The slot's text boxes are refreshed so that a later typed save starts from the
                // captured values.
                tbXMovePos1.Text = s.ToString();
                tbYMovePos1.Text = y.ToString();
                tbZMovePos1.Text = mf.ToString();
                tbRMovePos1.Text = x.ToString();
            }
            else if (rbPos2.IsChecked == true)
            {
                var grapPos = info.Points[(string)bd6yp5K5g6nyqXBMMjS(1684)];
                grapPos.X = s;
                grapPos.Y = y;
                grapPos.Z = mf;
                grapPos.R = x;
                info.Points[(string)bd6yp5K5g6nyqXBMMjS(1684)] = grapPos;

                tbXMovePos2.Text = s.ToString();
                tbYMovePos2.Text = y.ToString();
                tbZMovePos2.Text = mf.ToString();
                tbRMovePos2.Text = x.ToString();
            }
            else if (rbPos3.IsChecked == true)
            {
                var taskpos = info.Points[(string)bd6yp5K5g6nyqXBMMjS(1690)];
                taskpos.X = s;
                taskpos.Y = y;
                taskpos.Z = mf;
                taskpos.R = x;
                info.Points[(string)bd6yp5K5g6nyqXBMMjS(1690)] = taskpos;

                tbXMovePos3.Text = s.ToString();
                tbYMovePos3.Text = y.ToString();
                tbZMovePos3.Text = mf.ToString();
                tbRMovePos3.Text = x.ToString();
            }
            else if (rbPos4.IsChecked == true)
            {
                // Unlike the first three keys, which are expected to exist already, the fourth
                // point is created as all zeros on first use.
                if (!info.Points.ContainsKey((string)bd6yp5K5g6nyqXBMMjS(1696)))
                {
                    info.Points.Add((string)bd6yp5K5g6nyqXBMMjS(1696), new Point3D(0f, 0f, 0f, 0f));
                }

                var taskpos = info.Points[(string)bd6yp5K5g6nyqXBMMjS(1696)];
                taskpos.X = s;
                taskpos.Y = y;
                taskpos.Z = mf;
                taskpos.R = x;
                info.Points[(string)bd6yp5K5g6nyqXBMMjS(1696)] = taskpos;

                tbXMovePos4.Text = s.ToString();
                tbYMovePos4.Text = y.ToString();
                tbZMovePos4.Text = mf.ToString();
                tbRMovePos4.Text = x.ToString();
            }
            else
            {
                // When no radio button is checked the handler returns before SaveCalibrationData,
                // so nothing is persisted.
                return;
            }

            // The save runs only after one of the four slots has been updated.
            SaveCalibrationData();
        }

        /// <summary>
        /// 将输入框坐标写入选中的点位
        /// </summary>
        private void btnRobotPosInFrom(object e, RoutedEventArgs o)
        {
            if (idArmComboBox.SelectedIndex < 0)
            {
                ShowMessage(bd6yp5K5g6nyqXBMMjS(2230));
                return;
            }

            if (listviewPlate.SelectedIndex < 0)
            {
                ShowMessage(bd6yp5K5g6nyqXBMMjS(2252));
                return;
            }

            var result = PopBoxView.PopMessageBox((string)bd6yp5K5g6nyqXBMMjS(2372), (string)bd6yp5K5g6nyqXBMMjS(2364), System.Windows.MessageBoxButton.YesNo);

            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            // The typed path changes the same "Grab" entry and has the same single-match
            // requirement.
            var info = positionCoords.Single(t => t.PosName == "Grab");

            // A text box that does not parse as a number throws inside this block before the point
            // is changed, so the save at the end is skipped and the error is shown.
            try
            {
                // All four boxes of the checked slot are parsed before any field is assigned, so
                // one bad entry leaves every coordinate unchanged.
                if (rbPos1.IsChecked == true)
                {
                    var point3d = info.Points[(string)bd6yp5K5g6nyqXBMMjS(1678)];
                    (point3d.X, point3d.Y, point3d.Z, point3d.R) = (ReadMovePos(tbXMovePos1),
                        ReadMovePos(tbYMovePos1), ReadMovePos(tbZMovePos1), ReadRotatePos(tbRMovePos1));
                }
                else if (rbPos2.IsChecked == true)
                {
                    var point3d = info.Points[(string)bd6yp5K5g6nyqXBMMjS(1684)];
                    (point3d.X, point3d.Y, point3d.Z, point3d.R) = (ReadMovePos(tbXMovePos2),
                        ReadMovePos(tbYMovePos2), ReadMovePos(tbZMovePos2), ReadRotatePos(tbRMovePos2));
                }
                else if (rbPos3.IsChecked == true)
                {
                    var point3d = info.Points[(string)bd6yp5K5g6nyqXBMMjS(1690)];
                    (point3d.X, point3d.Y, point3d.Z, point3d.R) = (ReadMovePos(tbXMovePos3),
                        ReadMovePos(tbYMovePos3), ReadMovePos(tbZMovePos3), ReadRotatePos(tbRMovePos3));
                }
                else if (rbPos4.IsChecked == true)
                {
                    // The fourth point key is created as all zeros when missing, which mirrors the
                    // captured path.
                    var bool1 = !info.Points.ContainsKey((string)bd6yp5K5g6nyqXBMMjS(1696));
                    if (bool1)
                    {
                        info.Points.Add((string)bd6yp5K5g6nyqXBMMjS(1696), new Point3D(0f, 0f, 0f, 0f));
                    }

                    var point3d = info.Points[(string)bd6yp5K5g6nyqXBMMjS(1696)];
                    (point3d.X, point3d.Y, point3d.Z, point3d.R) = (ReadMovePos(tbXMovePos4),
                        ReadMovePos(tbYMovePos4), ReadMovePos(tbZMovePos4), ReadRotatePos(tbRMovePos4));
                }
                else
                {
                    // This return, with no radio button checked, skips the save and raises no
                    // error.
                    return;
                }

                SaveCalibrationData();
            }
            catch (Exception ex)
            {
                // The exception text is shown in an OK-only box with the same caption as the
                // confirmation, and no save has happened on this path.
                PopBoxView.PopMessageBox(ex.Message, (string)bd6yp5K5g6nyqXBMMjS(2364), System.Windows.MessageBoxButton.OK);
            }
        }

        #endregion

        /// <summary>
        /// 读取输入框坐标（保留三位小数）
        /// </summary>
        private float ReadMovePos(TextBox textBox)
        {
            // The text is parsed as a double, rounded to three decimals and reparsed as a float.
            // For example, "12.34567" becomes 12.346 and then "12.346". Empty or non-numeric text
            // throws, which the caller's catch reports.
            return float.Parse(Math.Round(double.Parse(textBox.Text), 3).ToString());
        }

        /// <summary>
        /// 读取旋转坐标，仅在指定机械手时使用输入框的值
        /// </summary>
        private float ReadRotatePos(TextBox textBox)
        {
            // When the combo text differs from the compared entry, the box is not read at all and
            // 0d becomes "0", which yields 0f, so even invalid text there cannot throw.
            return float.Parse((idArmComboBox.Text == (string)bd6yp5K5g6nyqXBMMjS(2416) ? Math.Round(double.Parse(textBox.Text), 3) : 0d).ToString());
        }
    }
}
