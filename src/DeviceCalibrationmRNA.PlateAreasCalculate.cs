/*
 * Handlers of a calibration control: two buttons drive AxisA or AxisB back and forth between 0 and
 * 60 through aYti701ZTf.MoveAbs. LoadPlateAreas sets which action buttons are enabled for the
 * chosen calibration object and fills its area list. The calculate handler records the arm's
 * current position as one of up to four reference points. LoadPlateAreas fills cmbArea from
 * coordList before FindPosition runs. The calculate handler needs an arm, an object and an area
 * selected so that coordList.Single finds its entry, then shows the stored point in matching text
 * boxes and refreshes through UpdateCalibrationView.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverTest.UIView.Common;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// 交互逻辑接口
    /// </summary>
    public partial class DeviceCalibrationmRNA : UserControl
    {
        #region 轴往复测试
        private void btnCycleTestA_Click(object sender, RoutedEventArgs e)
        {
            // Even passes move to 0 and wait 1 s, odd passes move to 60 and wait 3 s, so 200
            // passes make 100 round trips with 400 s of pauses; the click handler does not return
            // until all of them finish.
            for (int i = 0; i < 200; i++)
            {
                if (i % 2 == 0)
                {
                    aYti701ZTf.MoveAbs("AxisA", 0f, 100, true);
                    Thread.Sleep(1000);
                }
                else
                {
                    aYti701ZTf.MoveAbs("AxisA", 60f, 100, true);
                    Thread.Sleep(3000);
                }
            }
        }

        private void btnCycleTestB_Click(object sender, RoutedEventArgs e)
        {
            // Same cycle and timing as the AxisA test, applied to AxisB.
            for (int i = 0; i < 200; i++)
            {
                if (i % 2 == 0)
                {
                    aYti701ZTf.MoveAbs("AxisB", 0f, 100, true);
                    Thread.Sleep(1000);
                }
                else
                {
                    aYti701ZTf.MoveAbs("AxisB", 60f, 100, true);
                    Thread.Sleep(3000);
                }
            }
        }
        #endregion

        private void btnReserved_Click(object sender, RoutedEventArgs e)
        {
        }

        private void tbMovePos_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        #region 选择标定物
        private void LoadPlateAreas()
        {
            // With nothing selected, the buttons, area list and shown position keep their previous
            // state.
            if (listviewPlate.SelectedIndex < 0)
                return;

            // An item whose text contains 横杆 can only be checked and applied; this test comes
            // first, so it wins over the index rule below.
            if (listviewPlate.SelectedItem.ToString().Contains("横杆"))
            {
                idBtnMoveTo.IsEnabled = false;
                idBtnCalculate.IsEnabled = false;
                idBtnCheckAndApply.IsEnabled = true;
            }
            else if (listviewPlate.SelectedIndex + 1 > MethodAction.Instance.getHangChannelNum() * MethodAction.Instance.getHangChannelRow())
            {
                // Items past the channel grid can be moved to but not calculated or applied; with
                // 4 channels and 2 rows the product is 8, so index 8 onward lands here.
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
            //加载当前标定物的区域
            cmbArea.ItemsSource = coordList.FindAll(IsAreaOfSelectedPlate).Select(p => p.AreaName);
            // Select the first area so FindPosition has an area to show. With no areas the
            // selection stays empty.
            if (cmbArea.Items != null && cmbArea.Items.Count > 0)
                cmbArea.SelectedIndex = 0;
            // FindPosition runs after the area selection above, so it sees the first area, or
            // none.
            FindPosition();
        }
        #endregion

        #region 计算
        /// <summary>
        /// 计算
        /// </summary>
        private void idBtnCalculate_Click(object sender, RoutedEventArgs e)
        {
            // Arm, object and area are checked in that order, and only the first missing one is
            // reported.
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("请选择机械手臂");
                return;
            }
            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("请选择标定物");
                return;
            }
            if (cmbArea.SelectedIndex < 0)
            {
                MessageBox.Show("请选择区域");
                return;
            }

            // Arm 0 uses X with Y1 and Z1 and no rotation; any other arm uses X with the grab
            // forward/back, up/down and rotate values.
            float x, y, z, rotate;
            //第一个机械手臂取三轴坐标 其余取手爪坐标
            if (idArmComboBox.SelectedIndex == 0)
            {
                x = AxisPosX;
                y = AxisPosY1;
                z = AxisPosZ1;
                rotate = 0f;
            }
            else
            {
                x = AxisPosX;
                y = AxisPosGrabFB;
                z = AxisPosGrabUD;
                rotate = AxisPosGrabRotate;
            }

            // Declining the prompt leaves coordList and the text boxes untouched.
            if (MessageBox.Show(string.Format("确认将当前坐标 X={0} Y={1} Z={2} R={3} 作为标定坐标？", x, y, z, rotate), "标定", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                return;

            // Single throws unless exactly one entry of coordList passes IsSelectedCoord.
            PositionCoord coord = coordList.Single(IsSelectedCoord);
            Point3D point;

            #region 赋值卡爪坐标
            if (rbPos1.IsChecked == true)
            {
                // The point is read, given all four values, stored back under its key and echoed
                // in the Pos1 text boxes; Pos2 to Pos4 follow the same steps.
                point = coord.Points["Pos1"];
                point.X = x;
                point.Y = y;
                point.Z = z;
                point.R = rotate;
                coord.Points["Pos1"] = point;
                tbXMovePos1.Text = x.ToString();
                tbYMovePos1.Text = y.ToString();
                tbZMovePos1.Text = z.ToString();
                tbRMovePos1.Text = rotate.ToString();
            }
            else if (rbPos2.IsChecked == true)
            {
                point = coord.Points["Pos2"];
                point.X = x;
                point.Y = y;
                point.Z = z;
                point.R = rotate;
                coord.Points["Pos2"] = point;
                tbXMovePos2.Text = x.ToString();
                tbYMovePos2.Text = y.ToString();
                tbZMovePos2.Text = z.ToString();
                tbRMovePos2.Text = rotate.ToString();
            }
            else if (rbPos3.IsChecked == true)
            {
                point = coord.Points["Pos3"];
                point.X = x;
                point.Y = y;
                point.Z = z;
                point.R = rotate;
                coord.Points["Pos3"] = point;
                tbXMovePos3.Text = x.ToString();
                tbYMovePos3.Text = y.ToString();
                tbZMovePos3.Text = z.ToString();
                tbRMovePos3.Text = rotate.ToString();
            }
            else if (rbPos4.IsChecked == true)
            {
                //第四个点可能不存在 先补上
                if (!coord.Points.ContainsKey("Pos4"))
                    coord.Points.Add("Pos4", new Point3D(0f, 0f, 0f, 0f));
                // The check above guarantees the key exists, so a first Pos4 starts from all zeros
                // before being overwritten.
                point = coord.Points["Pos4"];
                point.X = x;
                point.Y = y;
                point.Z = z;
                point.R = rotate;
                coord.Points["Pos4"] = point;
                tbXMovePos4.Text = x.ToString();
                tbYMovePos4.Text = y.ToString();
                tbZMovePos4.Text = z.ToString();
                tbRMovePos4.Text = rotate.ToString();
            }
            else
            {
                // With no position radio button checked nothing is stored and the view is not
                // refreshed, even after the user confirmed.
                return;
            }
            #endregion

            // Reached only after one of the four points was stored.
            UpdateCalibrationView();
        }
        #endregion

    }
}
