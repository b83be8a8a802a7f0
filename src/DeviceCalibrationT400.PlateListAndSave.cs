/*
 * Handles the calibration view's buttons and plate list. Two test handlers move one axis back and
 * forth between 0 and 60 for 200 iterations, with blocking pauses. Selecting a plate-list entry
 * sets which of the move, calculate and check-and-apply buttons are enabled, then refreshes the
 * shown position. Saving copies the current axis readings into one of four named points of the
 * selected plate and then calls WriteCalibrationFile. The save handler reads
 * listviewPlate.SelectedIndex, so a list entry must be selected before it can store anything.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverTest.UIView.Common;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationT400.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT400 : UserControl
    {
        /// <summary>
        /// Even i (0, 2, …, 198) moves the grab-rotate axis to 0 and sleeps 1 s, and odd i moves it
        /// to 60 and sleeps 3 s. That adds up to 100 × 1 + 100 × 3 = 400 s of Thread.Sleep on the
        /// handler's thread. Because the last pass (i = 199) is odd, the axis ends at 60.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void GrabRotateTest_Click(object sender, RoutedEventArgs e)
        {
            bool iseven = false;
            for (int i = 0; i < 200; i++)
            {
                iseven = i % 2 == 0;
                if (iseven)
                {
                    dkurBmwqcS.MoveTo((uint)AxisType.AXIS_GrabRotate, 0f, 100, true);
                    System.Threading.Thread.Sleep(1000);
                }
                else
                {
                    dkurBmwqcS.MoveTo((uint)AxisType.AXIS_GrabRotate, 60f, 100, true);
                    System.Threading.Thread.Sleep(3000);
                }
            }
        }

        /// <summary>
        /// Follows the same even/odd pattern as GrabRotateTest_Click, but drives AXIS_XiJiaFB, so
        /// it also ends at 60 and sleeps 400 s in total.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void XiJiaFBTest_Click(object sender, RoutedEventArgs e)
        {
            // The test alternates 200 times between 0 and 60, pausing 1 s after the move to 0
            // and 3 s after the move to 60.
            bool iseven = false;
            for (int i = 0; i < 200; i++)
            {
                iseven = i % 2 == 0;
                if (iseven)
                {
                    dkurBmwqcS.MoveTo((uint)AxisType.AXIS_XiJiaFB, 0f, 100, true);
                    System.Threading.Thread.Sleep(1000);
                }
                else
                {
                    dkurBmwqcS.MoveTo((uint)AxisType.AXIS_XiJiaFB, 60f, 100, true);
                    System.Threading.Thread.Sleep(3000);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnReserved_Click(object sender, RoutedEventArgs e)
        {

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void listviewPlate_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void listviewPlate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A SelectedIndex of -1 means nothing is selected; returning here keeps the code below
            // from calling ToString on a null SelectedItem.
            if (listviewPlate.SelectedIndex < 0) return;

            // The "Apply" entry is recognised only by its text. Selecting it enables
            // check-and-apply and disables the move and calculate buttons.
            bool isApply = listviewPlate.SelectedItem.ToString() == "Apply";
            if (isApply)
            {
                idBtnMoveTo.IsEnabled = false;
                idBtnCalculate.IsEnabled = false;
                idBtnCheckAndApply.IsEnabled = true;
            }
            else
            {
                // Entries past PlateCount × LayerCount only allow moving. For example, with 4
                // plates and 2 layers, index 8 gives 9 > 8, so calculate and check-and-apply are
                // disabled, while index 7 gives 8 > 8, which is false, so all three buttons are
                // enabled.
                bool isReq = (listviewPlate.SelectedIndex + 1) > (MethodAction.Instance.PlateCount * MethodAction.Instance.LayerCount);
                if (isReq)
                {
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
            }

            // The label is updated before GetPositionAndSetTextData runs.
            tbPlate.Text = listviewPlate.SelectedItem.ToString();
            GetPositionAndSetTextData();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnSavePos_Click(object sender, RoutedEventArgs e)
        {
            // Both checks return before anything is read or written, so a missing arm or plate
            // selection leaves the stored points unchanged.
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("请选择机械手");
                return;
            }

            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("请选择平板");
                return;
            }

            float x;
            float y;
            float z;
            float r;

            // Arm index 0 takes X, Y1 and Z1, with the rotation fixed at 0. Any other arm index
            // takes the grab forward/back, up/down and rotate axes, and both cases share AxisPosX.
            if (idArmComboBox.SelectedIndex == 0)
            {
                x = AxisPosX;
                y = AxisPosY1;
                z = AxisPosZ1;
                r = 0f;
            }
            else
            {
                x = AxisPosX;
                y = AxisPosGrabFB;
                z = AxisPosGrabUD;
                r = AxisPosGrabRotate;
            }

            // Any answer other than Yes leaves the method without changing positionCoord or the
            // file.
            if (MessageBox.Show(string.Format("X轴偏差： {0},drift：{1} ZMove ：{2} 转轴:{3}", x, y, z, r), "坐标保存-校准", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                return;

            // The plate's coordinates are looked up by list index, the same index that the
            // selection handler compares against PlateCount × LayerCount.
            PositionCoord positionCoord = PlateCoord(listviewPlate.SelectedIndex);

            if (rbPos1.IsChecked == true)
            {
                // Each point is read, changed and then stored back under the same key. If Point3D
                // is a value type, this write-back is what makes the change persist in Points.
                Point3D flatpad = positionCoord.Points["P0TCBPush"];
                flatpad.X = x;
                flatpad.Y = y;
                flatpad.Z = z;
                flatpad.R = r;
                positionCoord.Points["P0TCBPush"] = flatpad;

                // The text boxes of the chosen position are updated to match the values just
                // stored.
                tbXMovePos1.Text = x.ToString();
                tbYMovePos1.Text = y.ToString();
                tbZMovePos1.Text = z.ToString();
                tbRMovePos1.Text = r.ToString();
            }
            else if (rbPos2.IsChecked == true)
            {
                Point3D posCheckTwist = positionCoord.Points["P1TCBPull"];
                posCheckTwist.X = x;
                posCheckTwist.Y = y;
                posCheckTwist.Z = z;
                posCheckTwist.R = r;
                positionCoord.Points["P1TCBPull"] = posCheckTwist;

                tbXMovePos2.Text = x.ToString();
                tbYMovePos2.Text = y.ToString();
                tbZMovePos2.Text = z.ToString();
                tbRMovePos2.Text = r.ToString();
            }
            else if (rbPos3.IsChecked == true)
            {
                Point3D posCheckTwist = positionCoord.Points["P2SC2BpPlus"];
                posCheckTwist.X = x;
                posCheckTwist.Y = y;
                posCheckTwist.Z = z;
                posCheckTwist.R = r;
                positionCoord.Points["P2SC2BpPlus"] = posCheckTwist;

                tbXMovePos3.Text = x.ToString();
                tbYMovePos3.Text = y.ToString();
                tbZMovePos3.Text = z.ToString();
                tbRMovePos3.Text = r.ToString();
            }
            else if (rbPos4.IsChecked == true)
            {
                // Unlike the other three points, P3TIPMax may be absent, so it is first added as a
                // zero point before being filled.
                if (!positionCoord.Points.ContainsKey("P3TIPMax"))
                {
                    positionCoord.Points.Add("P3TIPMax", new Point3D(0f, 0f, 0f, 0f));
                }

                Point3D check_ud = positionCoord.Points["P3TIPMax"];
                check_ud.X = x;
                check_ud.Y = y;
                check_ud.Z = z;
                check_ud.R = r;
                positionCoord.Points["P3TIPMax"] = check_ud;

                tbXMovePos4.Text = x.ToString();
                tbYMovePos4.Text = y.ToString();
                tbZMovePos4.Text = z.ToString();
                tbRMovePos4.Text = r.ToString();
            }
            else
            {
                // When no position radio button is checked, the method exits without saving, even
                // though the user already confirmed.
                return;
            }

            // The file is written only after one of the four points has been updated in memory.
            WriteCalibrationFile();
        }
    }
}
