/*
 * Shows and moves to the stored target positions for a selected arm and plate, and pauses or
 * resumes the selected head's four axes. RefreshView and v_WriteOnce both look up one entry in
 * v8aGWtmx0N by plate number and read named points from its Points dictionary. Single throws if no
 * entry, or more than one, has that plate number. RefreshView adds the fourth point with zeros
 * when it is missing, so v_WriteOnce can read it afterwards.
 */
using DataRWDalDrive;
using DriverManager;
using DriverTest.UIView.Common;
using DriverLibrary;
using DriverLib;
using DriverLib.Engine;
using Microsoft.Win32;
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationX9 : UserControl
    {
        /// <summary>
        /// Fills the four rows of X, Y, Z and R text boxes from four named points of the plate
        /// given by m_nPlateNo, rounding to three decimals (for example 12.34567 shows as 12.346).
        /// R is left blank while arm index 0 is selected.
        /// </summary>
        private void RefreshView()
        {
            // A SelectedIndex of -1 means nothing is selected, so the view is left as it is.
            if (idArmComboBox.SelectedIndex < 0)
                return;

            if (listviewPlate.SelectedIndex < 0)
                return;

            if (idArmComboBox.SelectedIndex < 1)
            {
                rbPos1.Content = "";
                rbPos2.Content = "";
                rbPos3.Content = "";
                rbPos4.Content = "";
            }
            else
            {
                rbPos1.Content = "";
                rbPos2.Content = "";
                rbPos3.Content = "";
                rbPos4.Content = "";
            }

            int nPlateNo = m_nPlateNo;
            // The plate list selection only guards the call; the plate number itself comes from
            // m_nPlateNo.
            PositionCoord pos1 = v8aGWtmx0N.Single(x => x.PlateNo == nPlateNo);

            // The first three keys are read directly and throw KeyNotFoundException if the entry
            // lacks them; only the fourth key is created on demand below.
            Point3D point1 = pos1.Points["收回Arm1_Arm2移动至目标位置2"];
            tbXMovePos1.Text = Math.Round(point1.X, 3).ToString();
            tbYMovePos1.Text = Math.Round(point1.Y, 3).ToString();
            tbZMovePos1.Text = Math.Round(point1.Z, 3).ToString();
            tbRMovePos1.Text = idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(point1.R, 3).ToString();

            Point3D point2 = pos1.Points["收回Arm1_Arm2移动至目标位置"];
            tbXMovePos2.Text = Math.Round(point2.X, 3).ToString();
            tbYMovePos2.Text = Math.Round(point2.Y, 3).ToString();
            tbZMovePos2.Text = Math.Round(point2.Z, 3).ToString();
            tbRMovePos2.Text = idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(point2.R, 3).ToString();


            Point3D point3 = pos1.Points["Arm3移动至目标位置"];
            tbXMovePos3.Text = Math.Round(point3.X, 3).ToString();
            tbYMovePos3.Text = Math.Round(point3.Y, 3).ToString();
            tbZMovePos3.Text = Math.Round(point3.Z, 3).ToString();
            tbRMovePos3.Text = idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(point3.R, 3).ToString();

            // Adding a zero point here keeps the stored entry from then on, not just for this
            // display.
            if (!pos1.Points.ContainsKey("Arm4移动至目标位置"))
                pos1.Points.Add("Arm4移动至目标位置", new Point3D(0f, 0f, 0f, 0f));

            Point3D point4 = pos1.Points["Arm4移动至目标位置"];
            tbXMovePos4.Text = Math.Round(point4.X, 3).ToString();
            tbYMovePos4.Text = Math.Round(point4.Y, 3).ToString();
            tbZMovePos4.Text = Math.Round(point4.Z, 3).ToString();
            tbRMovePos4.Text = idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(point4.R, 3).ToString();
        }


        /// <summary>
        /// Arm indexes 0 and 1 are mirrored into the head selector; higher arm indexes leave the
        /// head as it is. The view is refreshed in every case.
        /// </summary>
        private void IdArmComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (idArmComboBox.SelectedIndex < 2)
            {
                if (head.SelectedIndex != idArmComboBox.SelectedIndex)
                    head.SelectedIndex = idArmComboBox.SelectedIndex;
            }

            RefreshView();
        }

        private void idBtnXYZPause_Click(object sender, RoutedEventArgs e)
        {
            bool bRet = true;
            // Axis sets are numbered from 1, so head index 0 uses axis set 1.
            DriverLibrary.AxisSet setAxis = wkfGRk1wBP.GetAxisSet(head.SelectedIndex + 1);
            // The caption doubles as the toggle state: one caption pauses, the other resumes. It
            // changes before the axis calls, so it flips even if a call fails.
            if (idBtnXYZPause.Content.ToString() == "正向点动")
            {
                idBtnXYZPause.Content = "";
                // `&=` on bool does not short-circuit, so all four axes are still paused or
                // resumed after one fails, and bRet ends false if any fails.
                bRet &= wkfGRk1wBP.Pause(setAxis.X);
                bRet &= wkfGRk1wBP.Pause(setAxis.Y);
                bRet &= wkfGRk1wBP.Pause(setAxis.Z);
                bRet &= wkfGRk1wBP.Pause(setAxis.R);
            }
            else if (idBtnXYZPause.Content.ToString() == "")
            {
                idBtnXYZPause.Content = "正向点动";
                bRet &= wkfGRk1wBP.Resume(setAxis.X);
                bRet &= wkfGRk1wBP.Resume(setAxis.Y);
                bRet &= wkfGRk1wBP.Resume(setAxis.Z);
                bRet &= wkfGRk1wBP.Resume(setAxis.R);
            }
            if (!bRet)
            {
                MessageBox.Show("轴暂停或恢复失败！");
            }
        }

        /// <summary>
        /// Moves to one position of plate No and returns whether the move call succeeded. Arm index
        /// 0 uses the first point with a computed Z. Other arms use the point chosen by radio
        /// button with a matching nozzle number.
        /// </summary>
        private bool v_WriteOnce(int No)
        {
            bool flag = false;

            if (idArmComboBox.SelectedIndex == 0)
            {
                string strMoveKey = string.Format("", No);
                PositionCoord pos1 = v8aGWtmx0N.Single(x => x.PlateNo == No);
                Point3D source = pos1.Points["收回Arm1_Arm2移动至目标位置2"];
                // Z is TipsTouchPlatePos for the arm minus this plate's ArmOffsetValue; for
                // example 100 and 2.5 give 97.5. X, Y and R come from the stored point.
                Point3D point = new Point3D
                {
                    X = source.X,
                    Y = source.Y,
                    Z = DriverLib.Engine.MethodAction.Instance.TipsTouchPlatePos[idArmComboBox.SelectedIndex] - DriverLib.Engine.MethodAction.Instance.ArmOffsetValue[No],
                    R = source.R
                };

                // When the checkbox is ticked, flag is the result of PitchCheckAndApply.
                if (chkPitchCheckAndApply_Waste.IsChecked == true)
                {
                    flag = DriverLib.Engine.MethodAction.PitchCheckAndApply(strMoveKey, point, null, null, DriverLib.Engine.MethodAction.Instance.ArmIds[idArmComboBox.SelectedIndex], DriverLib.Engine.MethodAction.Instance.XUnitPlateSpaceMM, DriverLib.Engine.MethodAction.Instance.YUnitPlateSpaceMM, 14.4f, 11.25f);
                }
                else if (strMoveKey != "" && strMoveKey != "" && strMoveKey != "" && strMoveKey != "" && strMoveKey != "")
                {
                    flag = DriverLib.Engine.MethodAction.PitchCheckAndApply(strMoveKey, point, null, null, DriverLib.Engine.MethodAction.Instance.ArmIds[idArmComboBox.SelectedIndex], DriverLib.Engine.MethodAction.Instance.XUnitPlateSpaceMM, DriverLib.Engine.MethodAction.Instance.YUnitPlateSpaceMM, 14.4f, 11.25f);
                }
                else
                {
                    // Here no move is made and the method reports success.
                    flag = true;
                }
            }
            else
            {
                string strMoveKey = string.Format("", No);
                // The lookup below uses the replacement plate number when one is registered for
                // No.
                if (DriverLib.Engine.MethodAction.Instance.ReplacePlateNo.ContainsKey(No))
                    No = DriverLib.Engine.MethodAction.Instance.ReplacePlateNo[No];

                PositionCoord pos1 = v8aGWtmx0N.Single(x => x.PlateNo == No);
                int nNozzle = 1;
                Point3D source;

                if (rbPos1.IsChecked == true)
                {
                    nNozzle = 1;
                    source = pos1.Points["收回Arm1_Arm2移动至目标位置2"];
                }
                else if (rbPos2.IsChecked == true)
                {
                    nNozzle = 2;
                    source = pos1.Points["收回Arm1_Arm2移动至目标位置"];
                }
                else if (rbPos3.IsChecked == true)
                {
                    nNozzle = 3;
                    source = pos1.Points["Arm3移动至目标位置"];
                }
                else if (rbPos4.IsChecked == true)
                {
                    nNozzle = 4;
                    source = pos1.Points["Arm4移动至目标位置"];
                }
                else
                {
                    // No position radio button is checked, so nothing moves and false is returned.
                    MessageBox.Show("");
                    return false;
                }

                // All four stored coordinates are used as they are, unlike the arm 0 branch, which
                // computes Z.
                Point3D point = new Point3D
                {
                    X = source.X,
                    Y = source.Y,
                    Z = source.Z,
                    R = source.R
                };

                // The nozzle number (1 to 4) follows the checked radio button, and GuideMove's
                // result becomes the return value.
                flag = DriverLib.Engine.MethodAction.GuideMove(strMoveKey, point, DriverLib.Engine.MethodAction.Instance.ArmIds[idArmComboBox.SelectedIndex], nNozzle, 0, "", false, false, 0f, 0f);
            }

            return flag;
        }
    }
}
