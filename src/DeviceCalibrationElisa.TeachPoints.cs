/*
 * Two click handlers of the calibration control record teach points for the plate selected in
 * listviewPlate. GetGetXYZPosition takes the current axis readings, chosen by the arm picked in
 * idArmComboBox, and copies them into the point named by the checked radio button (Tray1,
 * Station1, Wash1 or Gear1). It then mirrors them in that position's text boxes and calls
 * SaveData. CalibrationGripperPosition instead parses the four text boxes of the checked position,
 * rounded to three decimals, before calling SaveData. Both first require an arm and a list row,
 * ask for Yes/No confirmation and locate the item through hBQvkww0Rf.Single(IsSelectedPlate).
 */
using DriverLib;
using DriverLib.Engine;
using DriverTest.UIView.Common;

using MahApps.Metro.Controls.Dialogs;
using PropertyChanged;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationElisa.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationElisa : UserControl
    {
        /// <summary>
        /// 获取位置列表中点位的坐标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GetGetXYZPosition(object sender, RoutedEventArgs e)
        {
            #region 安全检查
            // A negative index means no arm is chosen; the handler shows the message and stops
            // before reading any axis.
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("1号机械臂级联了3号机械臂，不允许单独操作");
                return;
            }


            // Without a selected row IsSelectedPlate has nothing to match, so the handler stops
            // here.
            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("请先选中一个坐标点再获取坐标");
                return;
            }

            #endregion "安全检查"

            float posX;
            float posY;
            float posZ;
            float posR;
            // Index 0 reads the Y1 and Z1 axes and has no rotation, so R is fixed at 0. Any other
            // arm index reads the grab front/back, up/down and rotate axes. X comes from AxisPosX
            // in both cases.
            if (idArmComboBox.SelectedIndex == 0)
            {
                posX = AxisPosX;
                posY = AxisPosY1;
                posZ = AxisPosZ1;
                posR = 0;
            }
            else
            {
                posX = AxisPosX;
                posY = AxisPosGrabFB;
                posZ = AxisPosGrabUD;
                posR = AxisPosGrabRotate;
            }

            // Values are shown before any change; any answer but Yes leaves points, text boxes and
            // saved data untouched.
            if (MessageBoxResult.Yes != MessageBox.Show(string.Format("点位展示内容：抓手X：{0} mm，抓手Y：{1} mm，抓手Z：{2} mm，旋转：{3} " +
                       "确定当前点位保存坐标？", posX, posY, posZ, posR),
                       "数据修改二次确认", MessageBoxButton.YesNo))
            {
                return;
            }

            // Single throws if no item, or more than one item, satisfies IsSelectedPlate.
            var selectItem = hBQvkww0Rf.Single(IsSelectedPlate);
            DriverLibrary.Point3D point;

            // Each branch reads the existing point by key, overwrites X, Y, Z and R1, and assigns
            // it back under the same key, so the change is kept even if Point3D is a value type.
            // Tray1, Station1 and Wash1 must already exist or the indexer throws.
            if (rbPos1.IsChecked == true)
            {
                #region 复制坐标
                point = selectItem.Points["Tray1"];
                point.X = posX;
                point.Y = posY;
                point.Z = posZ;
                point.R1 = posR;
                selectItem.Points["Tray1"] = point;
                #endregion
                #region 显示坐标
                tbXMovePos1.Text = posX.ToString();
                tbYMovePos1.Text = posY.ToString();
                tbZMovePos1.Text = posZ.ToString();
                tbRMovePos1.Text = posR.ToString();
                #endregion
            }
            else if (rbPos2.IsChecked == true)
            {
                point = selectItem.Points["Station1"];
                point.X = posX;
                point.Y = posY;
                point.Z = posZ;
                point.R1 = posR;
                selectItem.Points["Station1"] = point;
                tbXMovePos2.Text = posX.ToString();
                tbYMovePos2.Text = posY.ToString();
                tbZMovePos2.Text = posZ.ToString();
                tbRMovePos2.Text = posR.ToString();
            }
            else if (rbPos3.IsChecked == true)
            {
                point = selectItem.Points["Wash1"];
                point.X = posX;
                point.Y = posY;
                point.Z = posZ;
                point.R1 = posR;
                selectItem.Points["Wash1"] = point;
                tbXMovePos3.Text = posX.ToString();
                tbYMovePos3.Text = posY.ToString();
                tbZMovePos3.Text = posZ.ToString();
                tbRMovePos3.Text = posR.ToString();
            }
            else if (rbPos4.IsChecked == true)
            {
                // Only Gear1 is created on demand, starting at all zeros, so items saved without
                // that key can still take a fourth position.
                if (!selectItem.Points.ContainsKey("Gear1"))
                {
                    selectItem.Points.Add("Gear1", new DriverLibrary.Point3D(0, 0, 0, 0));
                }

                point = selectItem.Points["Gear1"];
                point.X = posX;
                point.Y = posY;
                point.Z = posZ;
                point.R1 = posR;
                selectItem.Points["Gear1"] = point;
                tbXMovePos4.Text = posX.ToString();
                tbYMovePos4.Text = posY.ToString();
                tbZMovePos4.Text = posZ.ToString();
                tbRMovePos4.Text = posR.ToString();
            }
            else
            {
                // If no position radio button is checked, nothing is written and SaveData is not
                // called.
                return;
            }

            // Runs once, after exactly one point has been updated.
            SaveData();
        }



        /// <summary>
        /// 校正抓手位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CalibrationGripperPosition(object sender, RoutedEventArgs e)
        {

            #region 安全检查
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("1号机械臂级联了3号机械臂，不允许单独操作");
                return;
            }


            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("请先选中一个坐标点再获取坐标");
                return;
            }


            // Picks the four text boxes of the checked position, falling back to position 1 when
            // none is checked; they only feed the confirmation text.
            TextBox[] shown = rbPos2.IsChecked == true ? new[] { tbXMovePos2, tbYMovePos2, tbZMovePos2, tbRMovePos2 } : rbPos3.IsChecked == true ? new[] { tbXMovePos3, tbYMovePos3, tbZMovePos3, tbRMovePos3 } : rbPos4.IsChecked == true ? new[] { tbXMovePos4, tbYMovePos4, tbZMovePos4, tbRMovePos4 } : new[] { tbXMovePos1, tbYMovePos1, tbZMovePos1, tbRMovePos1 };
            // The index is shown one-based, so SelectedIndex 2 appears as 点位3.
            if (MessageBoxResult.Yes != MessageBox.Show(string.Format("点位{0}展示内容：y1轴：{1}, z1轴：{2}, xdrug轴：{3}, ydrug：{4}", listviewPlate.SelectedIndex + 1, shown[0].Text, shown[1].Text, shown[2].Text, shown[3].Text) +
                       "确定当前点位保存坐标？",
                       "数据修改二次确认", MessageBoxButton.YesNo))
            {
                return;
            }
            #endregion

            // As above, this throws unless exactly one item matches; the call sits outside the
            // try, so that exception is not caught here.
            var selectItem = hBQvkww0Rf.Single(IsSelectedPlate);
            // Empty or non-numeric text makes double.Parse throw FormatException. The catch below
            // ends the handler, so SaveData is skipped for that click.
            try
            {
                DriverLibrary.Point3D point;
                if (rbPos1.IsChecked == true)
                {
                    point = selectItem.Points["Tray1"];
                    // Rounds to three decimals through a string, e.g. "12.34567" becomes 12.346
                    // and then 12.346f. ToString and float.Parse both use the current culture, so
                    // the round trip stays consistent.
                    point.X = float.Parse(Math.Round(double.Parse(tbXMovePos1.Text), 3).ToString());
                    point.Y = float.Parse(Math.Round(double.Parse(tbYMovePos1.Text), 3).ToString());
                    point.Z = float.Parse(Math.Round(double.Parse(tbZMovePos1.Text), 3).ToString());
                    // R1 takes the rotation box only when the arm combo text is exactly
                    // "ArmWithRotation"; otherwise it is 0 and the R text is not parsed at all.
                    point.R1 = float.Parse((idArmComboBox.Text == "ArmWithRotation" ? Math.Round(double.Parse(tbRMovePos1.Text), 3) : 0d).ToString());
                }
                else if (rbPos2.IsChecked == true)
                {
                    point = selectItem.Points["Station1"];
                    point.X = float.Parse(Math.Round(double.Parse(tbXMovePos2.Text), 3).ToString());
                    point.Y = float.Parse(Math.Round(double.Parse(tbYMovePos2.Text), 3).ToString());
                    point.Z = float.Parse(Math.Round(double.Parse(tbZMovePos2.Text), 3).ToString());
                    point.R1 = float.Parse((idArmComboBox.Text == "ArmWithRotation" ? Math.Round(double.Parse(tbRMovePos2.Text), 3) : 0d).ToString());
                }
                else if (rbPos3.IsChecked == true)
                {
                    point = selectItem.Points["Wash1"];
                    point.X = float.Parse(Math.Round(double.Parse(tbXMovePos3.Text), 3).ToString());
                    point.Y = float.Parse(Math.Round(double.Parse(tbYMovePos3.Text), 3).ToString());
                    point.Z = float.Parse(Math.Round(double.Parse(tbZMovePos3.Text), 3).ToString());
                    point.R1 = float.Parse((idArmComboBox.Text == "ArmWithRotation" ? Math.Round(double.Parse(tbRMovePos3.Text), 3) : 0d).ToString());
                }
                else if (rbPos4.IsChecked == true)
                {
                    // Same on-demand creation of Gear1 at all zeros as in GetGetXYZPosition.
                    if (!selectItem.Points.ContainsKey("Gear1"))
                    {
                        selectItem.Points.Add("Gear1", new DriverLibrary.Point3D(0, 0, 0, 0));
                    }

                    point = selectItem.Points["Gear1"];
                    point.X = float.Parse(Math.Round(double.Parse(tbXMovePos4.Text), 3).ToString());
                    point.Y = float.Parse(Math.Round(double.Parse(tbYMovePos4.Text), 3).ToString());
                    point.Z = float.Parse(Math.Round(double.Parse(tbZMovePos4.Text), 3).ToString());
                    point.R1 = float.Parse((idArmComboBox.Text == "ArmWithRotation" ? Math.Round(double.Parse(tbRMovePos4.Text), 3) : 0d).ToString());
                }
                else
                {
                    // No position is checked, so nothing is parsed and SaveData is skipped.
                    return;
                }

                SaveData();
            }
            catch (Exception ex)
            {
                // Any exception inside the try lands here with its message appended, including
                // KeyNotFoundException for a missing Tray1, Station1 or Wash1 key and anything
                // thrown by SaveData.
                MessageBox.Show("坐标保存失败，请输入有效数字：" + ex.Message);
            }
        }
    }
}
