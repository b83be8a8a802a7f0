/*
 * Handles the plate-teaching controls of the calibration view. Three handlers each cycle one named
 * axis 200 times between 0 and 60 through BGj5Yhub6n.AxisMoveAbs. A selection handler sets which
 * buttons are enabled and loads area names for the chosen plate entry. An apply handler copies the
 * current axis readings into one stored point of a coordList entry. Applying needs an arm, a plate
 * and an area already chosen, mirrors the values into the position text boxes and ends with
 * CheckJsonIsRight.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using DriverTest.UIView.Common;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationNucleicAcid_1.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_1 : UserControl
    {
        /**
         * 打开NucleicAcidMethod
         */
        private void ButtonEditNucleicAcidMethod_OnClick(object sender, RoutedEventArgs e)
        {
            // ShowDialog opens MethodWindow modally, so this handler returns only after that
            // window closes.
            MethodWindow x = new MethodWindow();
            x.ShowDialog();
        }

        private void BtnCleanTiffs_OnClick(object sender, RoutedEventArgs e)
        {
            // Passes alternate by parity: an even i targets 0 and sleeps 1 s, an odd i targets 60
            // and sleeps 3 s. That gives 100 round trips and 400 s of sleep, and the click handler
            // returns only after all of them.
            for (int i = 0; i < 200; i++)
            {
                bool ck = i % 2 == 0;

                if (ck)
                {
                    BGj5Yhub6n.AxisMoveAbs("ArmX", 0f, 100, true);
                    Thread.Sleep(1000);
                }
                else
                {
                    BGj5Yhub6n.AxisMoveAbs("ArmX", 60f, 100, true);
                    Thread.Sleep(3 * 1000);
                }
            }
        }

        private void BtnClearPipette_OnClick(object sender, RoutedEventArgs e)
        {
            // Same 200-pass alternation between 0 and 60 with 1 s and 3 s pauses, applied to
            // ArmY1.
            for (int i = 0; i < 200; i++)
            {
                bool ck = i % 2 == 0;

                if (ck)
                {
                    BGj5Yhub6n.AxisMoveAbs("ArmY1", 0f, 100, true);
                    Thread.Sleep(1000);
                }
                else
                {
                    BGj5Yhub6n.AxisMoveAbs("ArmY1", 60f, 100, true);
                    Thread.Sleep(3 * 1000);
                }
            }
        }

        private void btnCleanTiffs_Click(object sender, RoutedEventArgs e)
        {
            // Same 200-pass alternation between 0 and 60 with 1 s and 3 s pauses, applied to
            // ArmZ1.
            for (int i = 0; i < 200; i++)
            {
                bool ck = i % 2 == 0;

                if (ck)
                {
                    BGj5Yhub6n.AxisMoveAbs("ArmZ1", 0f, 100, true);
                    Thread.Sleep(1000);
                }
                else
                {
                    BGj5Yhub6n.AxisMoveAbs("ArmZ1", 60f, 100, true);
                    Thread.Sleep(3 * 1000);
                }
            }
        }

        private void BtnCalibrationRun_OnClick(object sender, RoutedEventArgs e)
        {
        }

        private void TbPlate_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void ListviewPlate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection reports index -1, and returning here keeps SelectedItem from
            // being read below.
            if (listviewPlate.SelectedIndex < 0)
                return;

            // The "手动" entry is tested first, so it takes this branch at any index, and only
            // CheckAndApply stays enabled.
            if (listviewPlate.SelectedItem.ToString() == "手动")
            {
                idBtnMoveTo.IsEnabled = false;
                idBtnCalculate.IsEnabled = false;
                idBtnCheckAndApply.IsEnabled = true;
            }
            else if (listviewPlate.SelectedIndex + 1 > MethodAction.Instance.PlateRows * MethodAction.Instance.PlateColumns)
            {
                // Entries past the rows × columns grid allow only moving. For example, with 8 × 12
                // = 96, index 96 gives 96 + 1 > 96.
                idBtnMoveTo.IsEnabled = true;
                idBtnCalculate.IsEnabled = false;
                idBtnCheckAndApply.IsEnabled = false;
            }
            else
            {
                // Entries inside the grid enable all three buttons.
                idBtnMoveTo.IsEnabled = true;
                idBtnCalculate.IsEnabled = true;
                idBtnCheckAndApply.IsEnabled = true;
            }

            tbPlate.Text = listviewPlate.SelectedItem.ToString();

            // Area names are the PointName of every coordList entry matching StepRunning, and the
            // first is preselected before RefreshPositions runs.
            cmbArea.ItemsSource = Enumerable.Select(coordList.FindAll(StepRunning), coord => coord.PointName);

            if (cmbArea.Items != null && cmbArea.Items.Count > 0)
                cmbArea.SelectedIndex = 0;

            RefreshPositions();
        }

        private void BtnApplyCorrectionDate_OnClick(object sender, RoutedEventArgs e)
        {
            // All three selections must exist before any axis value is read, and each missing one
            // shows its own prompt and stops.
            if (idArmComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("请选择机械臂");
                return;
            }

            if (listviewPlate.SelectedIndex < 0)
            {
                MessageBox.Show("请选择板位");
                return;
            }

            if (cmbArea.SelectedIndex < 0)
            {
                MessageBox.Show("请选择区域");
                return;
            }

            float x;
            float y1;
            float z1;
            float w3;

            // Arm index 0 uses X, Y1 and Z1 with a rotation of 0. Any other arm uses X with
            // AxisPosGrabFB, AxisPosGrabUD and AxisPosGrabRotate.
            if (idArmComboBox.SelectedIndex == 0)
            {
                x = AxisPosX;
                y1 = AxisPosY1;
                z1 = AxisPosZ1;
                w3 = 0f;
            }
            else
            {
                x = AxisPosX;
                y1 = AxisPosGrabFB;
                z1 = AxisPosGrabUD;
                w3 = AxisPosGrabRotate;
            }

            // The user confirms the four values before anything is written, and any answer but Yes
            // leaves the data untouched.
            MessageBoxResult userResult = MessageBox.Show(
                string.Format("应用值：{0}\r\n震荡X轴值：{1}\r\n震荡Y1轴值：{2}\r\n震荡Z1轴下探值：{3}\r\n确定应用？", x, y1, z1, w3), "手动应用",
                System.Windows.MessageBoxButton.YesNo);
            if (userResult != MessageBoxResult.Yes)
                return;

            // Single throws unless exactly one coordList entry matches StepRunningGriped.
            PositionCoord point = coordList.Single(StepRunningGriped);
            Point3D pos;

            if (rbPos1.IsChecked == true)
            {
                // The point is read, its four fields are set, and it is reassigned to its key,
                // which stores the change even when Point3D is a value type. The matching text
                // boxes then show the applied values.
                pos = point.Points[PointName.Normal_Aspirate];
                pos.X = x;
                pos.Y = y1;
                pos.Z = z1;
                pos.R = w3;
                point.Points[PointName.Normal_Aspirate] = pos;

                tbXMovePos1.Text = x.ToString();
                tbYMovePos1.Text = y1.ToString();
                tbZMovePos1.Text = z1.ToString();
                tbRMovePos1.Text = w3.ToString();
            }
            else if (rbPos2.IsChecked == true)
            {
                pos = point.Points[PointName.Dispensing_Reagent];
                pos.X = x;
                pos.Y = y1;
                pos.Z = z1;
                pos.R = w3;
                point.Points[PointName.Dispensing_Reagent] = pos;

                tbXMovePos2.Text = x.ToString();
                tbYMovePos2.Text = y1.ToString();
                tbZMovePos2.Text = z1.ToString();
                tbRMovePos2.Text = w3.ToString();
            }
            else if (rbPos3.IsChecked == true)
            {
                pos = point.Points[PointName.Tip_Discard];
                pos.X = x;
                pos.Y = y1;
                pos.Z = z1;
                pos.R = w3;
                point.Points[PointName.Tip_Discard] = pos;

                tbXMovePos3.Text = x.ToString();
                tbYMovePos3.Text = y1.ToString();
                tbZMovePos3.Text = z1.ToString();
                tbRMovePos3.Text = w3.ToString();
            }
            else if (rbPos4.IsChecked == true)
            {
                // Pressure_Point may be absent, so it is first created as all zeros and then
                // overwritten like the other slots.
                if (!point.Points.ContainsKey(PointName.Pressure_Point))
                    point.Points.Add(PointName.Pressure_Point, new Point3D(0f, 0f, 0f, 0f));

                pos = point.Points[PointName.Pressure_Point];
                pos.X = x;
                pos.Y = y1;
                pos.Z = z1;
                pos.R = w3;
                point.Points[PointName.Pressure_Point] = pos;

                tbXMovePos4.Text = x.ToString();
                tbYMovePos4.Text = y1.ToString();
                tbZMovePos4.Text = z1.ToString();
                tbRMovePos4.Text = w3.ToString();
            }
            else
            {
                // With no slot radio button checked, nothing is written and CheckJsonIsRight is
                // skipped, even after a Yes.
                return;
            }

            // Reached only after exactly one slot has been updated.
            CheckJsonIsRight();
        }
    }
}
