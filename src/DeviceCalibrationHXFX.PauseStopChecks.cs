/*
 * Fills the calibration move-position inputs for the selected arm and plate, and handles the
 * buttons that pause, resume or stop arm axes and check tip sensors. Each axis handler gets its
 * axis numbers from idAxis.GetAxisSet using the 1-based index of the head selection, then asks
 * idAxis to pause, resume or stop those axes. The two tip checks parse the arm number from the
 * head selection text to pick tips1 or tips2, and report the outcome in a message box. The pause
 * buttons keep their toggle state only in their caption text.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using PropertyChanged;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using DriverTest.UIView.Common;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationHXFX : UserControl
    {
        //加载原始移动位置坐标
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadMovePositions()
        {
            // An arm and a plate must both be selected; if either has no selection, the inputs
            // keep their current text.
            if (idArmComboBox.SelectedIndex < 0)
            {
                return;
            }
            if (listviewPlate.SelectedIndex < 0)
            {
                return;
            }

            // Default labels are written first, so a plate with only two names keeps the default
            // labels on the third and fourth radio buttons.
            rbPos1.Content = "工位1-点1";
            rbPos2.Content = "工位1-点2";
            rbPos3.Content = "工位1-点3";
            rbPos4.Content = "工位1-点4";

            PlateInfo plateInfo = null;
            // Plate calibration entries are keyed from 1, so list row 0 looks up key 1.
            bool hasPlateInfo = MethodAction.Instance.PlateCalibrationInfo.ContainsKey(listviewPlate.SelectedIndex + 1);
            if (hasPlateInfo)
            {
                plateInfo = MethodAction.Instance.PlateCalibrationInfo[listviewPlate.SelectedIndex + 1];
            }

            if (plateInfo != null && plateInfo.PositionNames != null && plateInfo.PositionNames.Length > 0)
            {
                rbPos1.Content = plateInfo.PositionNames[0];

                if (plateInfo.PositionNames.Length > 1)
                    rbPos2.Content = plateInfo.PositionNames[1];

                if (plateInfo.PositionNames.Length > 2)
                    rbPos3.Content = plateInfo.PositionNames[2];

                if (plateInfo.PositionNames.Length > 3)
                    rbPos4.Content = plateInfo.PositionNames[3];
            }

            // Single throws if no entry or more than one entry matches the selected plate, so
            // PositionCoords must hold exactly one coordinate set per plate.
            PositionCoord position = listPositionCoord.Single(MatchesSelectedPlate);
            // This indexer throws if the key is absent; only the Pos4 point below is
            // filled in when it is missing.
            Point3D point = position.Points["Pos1"];
            // Values are shown to three decimals, so 12.34567 becomes 12.346, formatted with the
            // current culture.
            tbXMovePos1.Text = Math.Round(point.X, 3).ToString();
            tbYMovePos1.Text = Math.Round(point.Y, 3).ToString();
            tbZMovePos1.Text = Math.Round(point.Z, 3).ToString();
            // The R field is left blank when the first arm entry (index 0) is selected, and shows
            // the R value for any later entry.
            tbRMovePos1.Text = idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(point.R, 3).ToString();

            point = position.Points["Pos2"];
            tbXMovePos2.Text = Math.Round(point.X, 3).ToString();
            tbYMovePos2.Text = Math.Round(point.Y, 3).ToString();
            tbZMovePos2.Text = Math.Round(point.Z, 3).ToString();
            tbRMovePos2.Text = idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(point.R, 3).ToString();

            point = position.Points["Pos3"];
            tbXMovePos3.Text = Math.Round(point.X, 3).ToString();
            tbYMovePos3.Text = Math.Round(point.Y, 3).ToString();
            tbZMovePos3.Text = Math.Round(point.Z, 3).ToString();
            tbRMovePos3.Text = idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(point.R, 3).ToString();

            // A missing Pos4 is added as all zeros to the dictionary held by the list entry, so it
            // stays in listPositionCoord after this call.
            if (!position.Points.ContainsKey("Pos4"))
            {
                position.Points.Add("Pos4", new Point3D(0f, 0f, 0f, 0f));
            }
            point = position.Points["Pos4"];
            tbXMovePos4.Text = Math.Round(point.X, 3).ToString();
            tbYMovePos4.Text = Math.Round(point.Y, 3).ToString();
            tbZMovePos4.Text = Math.Round(point.Z, 3).ToString();
            tbRMovePos4.Text = idArmComboBox.SelectedIndex < 1 ? "" : Math.Round(point.R, 3).ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BtnXYZPause_Click(object sender, RoutedEventArgs e)
        {
            bool axisState = true;
            AxisSet axisInfo = idAxis.GetAxisSet(head.SelectedIndex + 1);
            // The caption doubles as the toggle state, and while paused it shows the resume
            // caption. Any other caption skips both branches and leaves axisState true, so no
            // message appears.
            if (idBtnXYZPause.Content.ToString() == "XYZ暂停")
            {
                idBtnXYZPause.Content = "XYZ恢复";
                // The &= on bools does not short-circuit, so all four axes are paused even if an
                // earlier call returns false.
                axisState &= idAxis.Pause(axisInfo.XAxis);
                axisState &= idAxis.Pause(axisInfo.YAxis);
                axisState &= idAxis.Pause(axisInfo.ZAxis);
                axisState &= idAxis.Pause(axisInfo.RAxis);
            }
            else if (idBtnXYZPause.Content.ToString() == "XYZ恢复")
            {
                // The caption flips before the calls, so it changes even when a resume fails and
                // the error box is shown.
                idBtnXYZPause.Content = "XYZ暂停";
                axisState &= idAxis.Resume(axisInfo.XAxis);
                axisState &= idAxis.Resume(axisInfo.YAxis);
                axisState &= idAxis.Resume(axisInfo.ZAxis);
                axisState &= idAxis.Resume(axisInfo.RAxis);
            }
            if (!axisState)
            {
                MessageBox.Show("轴暂停或恢复失败！");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetAdjustInput()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BtnPumpPause_Click(object sender, RoutedEventArgs e)
        {
            bool axisState = true;
            // The clicked button is read from sender. It toggles with the same captions as the XYZ
            // button but acts on the pump and grip axes of the set.
            Button pauseButton = (Button)sender;
            AxisSet axisInfo = idAxis.GetAxisSet(head.SelectedIndex + 1);
            if (pauseButton.Content.ToString() == "XYZ暂停")
            {
                pauseButton.Content = "XYZ恢复";
                axisState &= idAxis.Pause(axisInfo.PumpAxis);
                axisState &= idAxis.Pause(axisInfo.GripAxis);
            }
            else if (pauseButton.Content.ToString() == "XYZ恢复")
            {
                pauseButton.Content = "XYZ暂停";
                axisState &= idAxis.Resume(axisInfo.PumpAxis);
                axisState &= idAxis.Resume(axisInfo.GripAxis);
            }
            if (!axisState)
            {
                MessageBox.Show("轴暂停或恢复失败！");
            }
        }

        //轴停止命令
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BtnStop_Click(object sender, RoutedEventArgs e)
        {
          
           string[] armXY = new string[] { AxisType.ArmYAxis2Z.ToString(), AxisType.ArmXAxis1Y.ToString() };
           string[] armZR = new string[] { AxisType.ArmRAxis4X.ToString(), AxisType.ArmZAxis3R.ToString() };
            // Stop requests take axis names as strings, two per call.
            idAxis.StopMove(armXY);
            idAxis.StopMove(armZR);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BtnTipMountCheck_Click(object sender, RoutedEventArgs e)
        {
            AxisSet axisInfo = idAxis.GetAxisSet(head.SelectedIndex + 1);
            bool checkResult = false;
            bool tipMounted = false;
            // The channel selection is checked only after the axis set lookup.
            if (channel.SelectedIndex < 0)
            {
                MessageBox.Show("当前机械臂通道超限！");
                return;
            }

            // int.Parse throws if the head item text is not a number. Arm numbers other than 1 or
            // 2 leave checkResult false and fall through to the second message.
            int armNo = int.Parse(head.SelectedItem.ToString());
            if (armNo == 1)
            {
                checkResult = tips1.IsAxisEnabled(axisInfo.RAxis);
                // The result is true only if the R axis is enabled, the check call returns true
                // and the call reports a tip mounted.
                checkResult &= tips1.CheckTipMound(axisInfo.RAxis, true, ref tipMounted);
                checkResult &= tipMounted;
            }
            else if (armNo == 2)
            {
                checkResult = tips2.IsAxisEnabled(axisInfo.RAxis);
                checkResult &= tips2.CheckTipMound(axisInfo.RAxis, true, ref tipMounted);
                checkResult &= tipMounted;
            }

            if (checkResult)
            {
                MessageBox.Show("检查到吸头已加持，请释放末端吸头!");
                return;
            }
            MessageBox.Show("吸头加持检测器未成功设置到位!");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BtnTipStateCheck_Click(object sender, RoutedEventArgs e)
        {
            AxisSet axisInfo = idAxis.GetAxisSet(head.SelectedIndex + 1);
            bool checkResult = false;
            bool tipMounted = false;
            if (channel.SelectedIndex < 0)
            {
                MessageBox.Show("当前机械臂通道超限！");
                return;
            }

            int armNo = int.Parse(head.SelectedItem.ToString());
            if (armNo == 1)
            {
                checkResult = tips1.CheckTipMound(axisInfo.RAxis, true, ref tipMounted);
            }
            else if (armNo == 2)
            {
                checkResult = tips2.CheckTipMound(axisInfo.RAxis, true, ref tipMounted);
            }

            // The single & needs both the call to succeed and tipMounted to be true. A failed call
            // shows the second message even if tipMounted was set.
            if (checkResult & tipMounted)
            {
                MessageBox.Show("吸头加持大霍尔传感器应该处于释放状态，请确认是否将吸头放入吸头架！");
                return;
            }
            MessageBox.Show("大霍尔吸头架检测没有通过!");
        }
    }
}
