/*
 * Calibrates plate positions in the DeviceCalibrationX5 control. It drives the selected arm to a
 * recorded plate point, shows the stored points of the selected plate in text boxes, and pauses or
 * resumes the head's axes. Changing the arm combo box can also change the head combo box, and it
 * refreshes the displayed points and position labels. CheckPlatePosition then reads the same
 * platePositions list and radio buttons. Arm index 0 uses a point-to-point move to hole 1. Other
 * arms use a pipetting-axes command to the checked position.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;
using DriverLibrary;
using DriverTest.UIView.Common;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX5.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX5 : UserControl
    {
        #region 记录Plate位置 (移动XYZ轴前需选择执行头号)

        /// <summary>
        /// Returns the result of the move command for the plate named "Plate{plateNo}", or true
        /// when arm 0 skips the move.
        /// </summary>
        private bool CheckPlatePosition(int plateNo)
        {
            bool bSync = false;

            if (idArmComboBox.SelectedIndex == 0)
            {
                var name = string.Format("Plate{0}", plateNo);
                // Single throws unless exactly one entry has this name.
                var platepos = platePositions.Single(x => x.Name == string.Format("Plate{0}", plateNo));

                // X, Y and Rh come from "1号孔". Z is the arm's TipsTouchPlatePos minus this plate's
                // CreateTipsTouchPlatePos entry. For example, 120 minus 20 gives Z = 100.
                var point = new Point3D
                {
                    X = platepos.Points["1号孔"].X,
                    Y = platepos.Points["1号孔"].Y,
                    Z = MethodAction.Instance.TipsTouchPlatePos[idArmComboBox.SelectedIndex] -
                        ((float[])MethodAction.Instance.CreateTipsTouchPlatePos)[plateNo],
                    Rh = platepos.Points["1号孔"].Rh
                };

                //设置"S"轴到目标位置点
                if (chkPitchCheckAndApply_Waste.IsChecked == true ||
                    (name != "Plate5" && name != "Plate6" && name != "Plate7" && name != "Plate8" && name != "Plate9"))
                {
                    // The arguments are the tip-touch speed, the axis index passed as the "R"
                    // axis, and soft-limit margins of 14.4 and 11.25.
                    bSync = SendAxesPtpCommand(name,
                        point,
                        null,
                        null,
                        MethodAction.Instance.ArmIds[idArmComboBox.SelectedIndex],
                        (int)MethodAction.Instance.TipsTouchSpeed,              //设置轴的移动速度
                        (int)MethodAction.Instance.ArmAxisIndex1,               //"R"轴的轴号
                        14.4f,                                          //软限位正向最近距离
                        11.25f                                          //软限位反向最近距离
                    );
                }
                else
                {
                    // Plates 5 to 9 are not moved unless the waste checkbox is checked, and this
                    // still counts as success.
                    bSync = true;
                }

                return bSync;
            }

            // The name is taken before plateNo is replaced. If ReplacePlateNo maps 3 to 7, the
            // command is named Plate3 but uses Plate7's points.
            var plateName = string.Format("Plate{0}", plateNo);
            if (MethodAction.Instance.ReplacePlateNo.ContainsKey(plateNo))
            {
                plateNo = MethodAction.Instance.ReplacePlateNo[plateNo];
            }

            var item = platePositions.Single(x => x.Name == string.Format("Plate{0}", plateNo));

            int hole;
            Point3D source;
            // The hole number and point key follow the first checked radio button. With none
            // checked, a message is shown and nothing moves.
            if (rbPos1.IsChecked == true)
            {
                hole = 1;
                source = item.Points["1号孔"];
            }
            else if (rbPos2.IsChecked == true)
            {
                hole = 2;
                source = item.Points["2号孔"];
            }
            else if (rbPos3.IsChecked == true)
            {
                hole = 3;
                source = item.Points["3号孔"];
            }
            else if (rbPos4.IsChecked == true)
            {
                hole = 4;
                source = item.Points["4号孔"];
            }
            else
            {
                MessageBox.Show("未选择点");
                return false;
            }

            var target = new Point3D
            {
                X = source.X,
                Y = source.Y,
                Z = source.Z,
                Rh = source.Rh
            };

            // Passes the original plate name, the selected arm id and the hole number. The
            // remaining arguments are fixed values.
            bSync = SendPipAxesCommand(plateName,
                target,
                MethodAction.Instance.ArmIds[idArmComboBox.SelectedIndex],
                hole,
                0,
                StringTable.GetStr(nameof(StringTable.PipAddPipTipAspirateImplName)),
                false,
                false,
                0f,
                0f
            );

            return bSync;
        }

        #endregion

        private void head_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// The head combo follows the arm combo only for arm indices 0 and 1. Higher arm indices
        /// leave the head selection unchanged.
        /// </summary>
        private void idArmComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (head.SelectedIndex != idArmComboBox.SelectedIndex && idArmComboBox.SelectedIndex < 2)
            {
                head.SelectedIndex = idArmComboBox.SelectedIndex;
            }

            RefreshInfo();
        }

        /// <summary>
        /// Shows the selected plate's four points for the selected arm. It does nothing until both
        /// an arm and a plate are selected.
        /// </summary>
        void RefreshInfo()
        {
            if (idArmComboBox.SelectedIndex < 0)
            {
                return;
            }

            if (listviewPlate.SelectedIndex < 0)
            {
                return;
            }

            // Arm 0 labels four numbered positions. Other arms label positions A and B, and the
            // third and fourth labels show "-".
            if (idArmComboBox.SelectedIndex < 1)
            {
                rbPos1.Content = "Position 1";
                rbPos2.Content = "Position 2";
                rbPos3.Content = "Position 3";
                rbPos4.Content = "Position 4";
            }
            else
            {
                rbPos1.Content = "Position A";
                rbPos2.Content = "Position B";
                rbPos3.Content = "-";
                rbPos4.Content = "-";
            }

            // SelectedPlateFilter picks the entry for the list view's selection, and Single throws
            // unless exactly one matches.
            var item = platePositions.Single(SelectedPlateFilter);

            var point = item.Points["1号孔"];
            // Values are rounded to three decimals for display.
            tbXMovePos1.Text = Math.Round(point.X, 3).ToString();
            tbYMovePos1.Text = Math.Round(point.Y, 3).ToString();
            tbZMovePos1.Text = Math.Round(point.Z, 3).ToString();
            // The R box is blank for arm 0, because that arm's moves take Rh straight from the
            // stored point.
            tbRMovePos1.Text = idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(point.Rh, 3).ToString();

            point = item.Points["2号孔"];
            tbXMovePos2.Text = Math.Round(point.X, 3).ToString();
            tbYMovePos2.Text = Math.Round(point.Y, 3).ToString();
            tbZMovePos2.Text = Math.Round(point.Z, 3).ToString();
            tbRMovePos2.Text = idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(point.Rh, 3).ToString();

            point = item.Points["3号孔"];
            tbXMovePos3.Text = Math.Round(point.X, 3).ToString();
            tbYMovePos3.Text = Math.Round(point.Y, 3).ToString();
            tbZMovePos3.Text = Math.Round(point.Z, 3).ToString();
            tbRMovePos3.Text = idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(point.Rh, 3).ToString();

            // A plate without "4号孔" gets a zero point added to its own Points dictionary. The
            // lookups below and in CheckPlatePosition then find it.
            if (!item.Points.ContainsKey("4号孔"))
            {
                item.Points.Add("4号孔", new Point3D(0, 0, 0, 0));
            }

            point = item.Points["4号孔"];
            tbXMovePos4.Text = Math.Round(point.X, 3).ToString();
            tbYMovePos4.Text = Math.Round(point.Y, 3).ToString();
            tbZMovePos4.Text = Math.Round(point.Z, 3).ToString();
            tbRMovePos4.Text = idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(point.Rh, 3).ToString();
        }

        #region 轴移动

        /// <summary>
        /// Toggles pause and run for the axes of the selected head, using axis set
        /// head.SelectedIndex + 1. The button caption serves as the state.
        /// </summary>
        private void BtnXYZMove(object sender, RoutedEventArgs e)
        {
            bool ret = true;
            var axisSet = (AxisSet)Kir6exkpOl.GetAxisSet(head.SelectedIndex + 1);

            // With the stop caption showing, the caption switches to move and Z, Y, X and R are
            // paused in that order. With the move caption showing, the axes run again. Any other
            // caption changes nothing.
            if (idBtnXYZPause.Content.ToString() == StringTable.GetStr(nameof(StringTable.XYZAxisStop)))
            {
                idBtnXYZPause.Content = StringTable.GetStr(nameof(StringTable.XYZAxisMove));
                // Each call's result is ANDed into ret, so one failure leaves ret false.
                ret &= DriverUtility.IDriverAxisUtils.AxisResetImplPause(Kir6exkpOl, axisSet.ZAxis);
                ret &= DriverUtility.IDriverAxisUtils.AxisResetImplPause(Kir6exkpOl, axisSet.YAxis);
                ret &= DriverUtility.IDriverAxisUtils.AxisResetImplPause(Kir6exkpOl, axisSet.XAxis);
                ret &= DriverUtility.IDriverAxisUtils.AxisResetImplPause(Kir6exkpOl, axisSet.RAxis);
            }
            else if (idBtnXYZPause.Content.ToString() == StringTable.GetStr(nameof(StringTable.XYZAxisMove)))
            {
                idBtnXYZPause.Content = StringTable.GetStr(nameof(StringTable.XYZAxisStop));
                ret &= DriverUtility.IDriverAxisUtils.AxisResetImplRun(Kir6exkpOl, axisSet.ZAxis);
                ret &= DriverUtility.IDriverAxisUtils.AxisResetImplRun(Kir6exkpOl, axisSet.YAxis);
                ret &= DriverUtility.IDriverAxisUtils.AxisResetImplRun(Kir6exkpOl, axisSet.XAxis);
                ret &= DriverUtility.IDriverAxisUtils.AxisResetImplRun(Kir6exkpOl, axisSet.RAxis);
            }
        }

        #endregion

        private void NoOp()
        {
        }
    }
}
