/*
 * Handles the buttons and selection events of a plate teaching panel. Two test buttons each drive
 * one sample axis back and forth 200 times through YFD9Q36vou. Selecting a plate in listviewPlate
 * sets which of the move, calculate and apply buttons are enabled, fills cmbArea with the
 * LabwareName of matching entries in cok97VL9Xn and refreshes the taught positions.
 * btnGetData_Click relies on that state: it checks that an arm, a plate and a cmbArea entry are
 * chosen, reads the current axis positions and asks for confirmation. It then stores them under
 * the point picked by the radio buttons, shows them in text boxes and calls nlLLMnbMfX.
 */
using DriverLib.Engine;
using DriverLibrary;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static DriverLibrary.Enums;
using AxesType = DriverLibrary.Enums.AxesType;
using DriverTest.UIView.Common;
using System.Runtime.CompilerServices;
namespace DriverTest.UIView
{
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
        /// <summary>
        /// Even passes move to 0 and wait 1000, and odd passes move to 60 and wait 3000. So 200
        /// passes give 100 round trips, and the last pass (i = 199) ends at 60.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnTest_Click(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < 200; i++)
            {
                bool isEven = i % 2 == 0;
                if (isEven)
                {
                    // Convert.ToInt16 turns the axis enum member into the short axis number the
                    // driver call takes.
                    YFD9Q36vou.DrvMoveAsyn(Convert.ToInt16(AxesType.AxisSample1), 0f, 100, true);
                    Utilities.Delay(1000);
                }
                else
                {
                    YFD9Q36vou.DrvMoveAsyn(Convert.ToInt16(AxesType.AxisSample1), 60, 100, true);
                    Utilities.Delay(3000);
                }
            }
        }
        /// <summary>
        /// Same 200-pass cycle as btnTest_Click, applied to AxisSample2 instead of AxisSample1. A
        /// change to one loop's targets or waits is not mirrored in the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnClampCollapse_Click(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < 200; i++)
            {
                bool isEven = i % 2 == 0;
                if (isEven)
                {
                    YFD9Q36vou.DrvMoveAsyn(Convert.ToInt16(AxesType.AxisSample2), 0f, 100, true);
                    Utilities.Delay(1000);
                }
                else
                {
                    YFD9Q36vou.DrvMoveAsyn(Convert.ToInt16(AxesType.AxisSample2), 60, 100, true);
                    Utilities.Delay(3000);
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PlateListButton_Click(object sender, RoutedEventArgs e)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void plate_TextChanged(object sender, TextChangedEventArgs e)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void listviewPlate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Nothing happens when the selection is cleared (index -1).
            bool flag1 = listviewPlate.SelectedIndex >= 0;
            if (!flag1)
            {
                return;
            }
            // Text containing '-' is checked before the index. Such items can only be checked and
            // applied, never moved to or calculated.
            if (listviewPlate.SelectedItem.ToString().Contains("-"))
            {
                idBtnMoveTo.IsEnabled = false;
                idBtnCalculate.IsEnabled = false;
                idBtnCheckAndApply.IsEnabled = true;
            }
            else if (listviewPlate.SelectedIndex + 1 > MethodAction.Instance.RowCount * MethodAction.Instance.ColumnCount)
            {
                // Items past the first RowCount * ColumnCount entries allow only moving. With 2
                // rows and 3 columns, index 6 gives 7 > 6 and lands here, while index 5 gives 6
                // and falls to the else branch.
                idBtnMoveTo.IsEnabled = true;
                idBtnCalculate.IsEnabled = false;
                idBtnCheckAndApply.IsEnabled = false;
            }
            else
            {
                idBtnMoveTo.IsEnabled = true;
                idBtnCalculate.IsEnabled = true;
                idBtnCheckAndApply.IsEnabled = true;
            }
            tbPlate.Text = listviewPlate.SelectedItem.ToString();
            // IsPositionOfSelectedPlate filters cok97VL9Xn. When any match exists, the first name
            // is preselected so btnGetData_Click has an area to write to.
            cmbArea.ItemsSource = cok97VL9Xn.FindAll(IsPositionOfSelectedPlate).Select(x => x.LabwareName);
            if (cmbArea.Items != null && cmbArea.Items.Count > 0)
            {
                cmbArea.SelectedIndex = 0;
            }
            // Runs last, after tbPlate and cmbArea hold the new plate's values.
            RefreshTaughtPositions();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnGetData_Click(object sender, RoutedEventArgs e)
        {
            #region 选择机械手
            // Each missing choice shows a prompt and stops before any axis value is read or
            // stored.
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("请选择需校准机械手。");
                return;
            }
            #endregion

            #region 板架选择
            bool result = listviewPlate.SelectedIndex < 0;
            if (result)
            {
                MessageBox.Show("请选择需校准的板架。");
                return;
            }
            #endregion

            #region 模组的子板位置
            if (cmbArea.SelectedIndex < 0)
            {
                MessageBox.Show("请选择当前模组的子板Sx。");
                return;
            }
            #endregion

            float position1_x, position1_y1, position1_z1, position1_grab_x;
            // Arm index 0 uses X, Y1 and Z1 with rotation fixed at 0. Any other index uses X with
            // the grab front-back, up-down and rotate axes, so R carries the grab rotation.
            if (idArmComboBox.SelectedIndex == 0)
            {
                position1_x = AxisPosX;
                position1_y1 = AxisPosY1;
                position1_z1 = AxisPosZ1;
                position1_grab_x = 0f;
            }
            else
            {
                position1_x = AxisPosX;
                position1_y1 = AxisPosGrabFB;
                position1_z1 = AxisPosGrabUD;
                position1_grab_x = AxisPosGrabRotate;
            }
            // Answering No leaves all points and text boxes unchanged.
            bool flag = MessageBox.Show($"获取校准轨道位置m1_x,m1_y,m1_z,m1_grab_x:{position1_x},{position1_y1},{position1_z1},{position1_grab_x}", "校准运行位置确认",
                                        MessageBoxButton.YesNo) == MessageBoxResult.Yes;
            if (flag)
            {
                // Single requires exactly one entry in cok97VL9Xn with the selected LabwareName;
                // none or several make it throw.
                PositionCoord positionCoordCurrentModule =
                        cok97VL9Xn.Single(x => x.LabwareName == cmbArea.SelectedValue.ToString());
                Point3D point3D;
                if (rbPos1.IsChecked != null && rbPos1.IsChecked.Value)
                {
                    // D_Safe is read without a ContainsKey check, so it must already exist in
                    // Points. Its fields are overwritten and the point is assigned back under the
                    // same key, as are D_P and D_R below.
                    point3D = positionCoordCurrentModule.Points["D_Safe"];
                    point3D.X = position1_x;
                    point3D.Y = position1_y1;
                    point3D.Z = position1_z1;
                    point3D.R = position1_grab_x;
                    positionCoordCurrentModule.Points["D_Safe"] = point3D;
                    tbXMovePos1.Text = position1_x.ToString();
                    tbYMovePos1.Text = position1_y1.ToString();
                    tbZMovePos1.Text = position1_z1.ToString();
                    tbRMovePos1.Text = position1_grab_x.ToString();
                }
                else if (rbPos2.IsChecked != null && rbPos2.IsChecked.Value)
                {
                    point3D = positionCoordCurrentModule.Points["D_P"];
                    point3D.X = position1_x;
                    point3D.Y = position1_y1;
                    point3D.Z = position1_z1;
                    point3D.R = position1_grab_x;
                    positionCoordCurrentModule.Points["D_P"] = point3D;
                    tbXMovePos2.Text = position1_x.ToString();
                    tbYMovePos2.Text = position1_y1.ToString();
                    tbZMovePos2.Text = position1_z1.ToString();
                    tbRMovePos2.Text = position1_grab_x.ToString();
                }
                else if (rbPos3.IsChecked != null && rbPos3.IsChecked.Value)
                {
                    point3D = positionCoordCurrentModule.Points["D_R"];
                    point3D.X = position1_x;
                    point3D.Y = position1_y1;
                    point3D.Z = position1_z1;
                    point3D.R = position1_grab_x;
                    positionCoordCurrentModule.Points["D_R"] = point3D;
                    tbXMovePos3.Text = position1_x.ToString();
                    tbYMovePos3.Text = position1_y1.ToString();
                    tbZMovePos3.Text = position1_z1.ToString();
                    tbRMovePos3.Text = position1_grab_x.ToString();
                }
                else if (rbPos4.IsChecked != null && rbPos4.IsChecked.Value)
                {
                    // Only D1_Sx_M is created on demand, starting from all zeros before being
                    // overwritten.
                    if (!positionCoordCurrentModule.Points.ContainsKey("D1_Sx_M"))
                    {
                        positionCoordCurrentModule.Points.Add("D1_Sx_M", new Point3D(0f, 0f, 0f, 0f));
                    }
                    point3D = positionCoordCurrentModule.Points["D1_Sx_M"];
                    point3D.X = position1_x;
                    point3D.Y = position1_y1;
                    point3D.Z = position1_z1;
                    point3D.R = position1_grab_x;
                    positionCoordCurrentModule.Points["D1_Sx_M"] = point3D;
                    tbXMovePos4.Text = position1_x.ToString();
                    tbYMovePos4.Text = position1_y1.ToString();
                    tbZMovePos4.Text = position1_z1.ToString();
                    tbRMovePos4.Text = position1_grab_x.ToString();
                }
                else
                {
                    // With no radio button checked, nothing is stored and nlLLMnbMfX is not
                    // called.
                    return;
                }
                // Reached only after one of the four points and its text boxes have been updated.
                nlLLMnbMfX();
            }
        }
    }
}
