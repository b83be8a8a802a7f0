/*
 * Keeps axis position and moving-state fields of the calibration view current, and copies them
 * into its text boxes. The axis handlers pick which field pair to update from the axis name.
 * OnMotionAxisChanged also checks the selected channel; UpdateGrabAxis and UpdateGrab2Axis write
 * to different gripper fields for the same names. setPos reads those fields, plus the pump state
 * of the selected tip, and formats them for the selected head. The four plate predicates each test
 * a PositionCoord against the arm and plate picked in the UI.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using MahApps.Metro.Controls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationMITAFEN.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationMITAFEN : UserControl
    {
        private void DriveManager_OnMotionAxisChanged(DriverLibrary.HXAxis e)
        {          
            string name = e.Name;
            switch (name)
            {
                case "X处":
                case "X2处":
                case "Y1处":
                case "Z1处":
                case "U处":
                case "Pw-S1-T处":
                case "T2-P处":
                case "T2-R处":
                    // The last character of the axis name, ignoring the trailing "处", is parsed as
                    // an integer and compared with selectedChannel. Names without a digit there (for
                    // example "X处") do not match.
                    string axisName = e.Name.TrimEnd('处');
                    int axisNo;
                    // Only cases whose stripped name ends in a digit can pass here: "Z1处" gives
                    // "Z1", then 1, and matches when selectedChannel is 1. "X2处" with
                    // selectedChannel 2 also passes and writes the same AxisPosZ1/AxisIsMoveZ1
                    // pair.
                    bool isMoving = int.TryParse(axisName.Substring(axisName.Length - 1), out axisNo) && selectedChannel == axisNo;
                    if (isMoving)
                    {
                        AxisPosZ1 = e.Posission;
                        // The moving flag stores InstanceManager.IsMoveDone(e) as returned.
                        AxisIsMoveZ1 = (InstanceManager.IsMoveDone(e));
                    }
                    break;
                // The S2 pump fields are updated for this axis with no check against selectedChannel.
                case "Pw-S2-T处":
                    AxisPosS2 = e.Posission;
                    AxisIsMoveS2 = (InstanceManager.IsMoveDone(e));
                    break;
                default:

                    break;
            }
        }
        /// <summary>
        /// Handles the same two names as UpdateGrab2Axis but writes the first gripper's fields, so
        /// the calling code decides which gripper an event belongs to.
        /// </summary>
        private void UpdateGrabAxis(DriverLibrary.HXAxis e)
        {
            string name = e.Name;
            switch (name)
            {
                case "T-P处":
                    AxisPosGrab = e.Posission;
                    AxisIsMoveGrab = (InstanceManager.IsMoveDone(e));
                    break;
                case "T-R处":
                    AxisPosGrabRotate = e.Posission;
                    AxisIsMoveGrabRotate = (InstanceManager.IsMoveDone(e));
                    break;
                default:

                    break;
            }
        }
        /// <summary>
        /// Writes the second gripper's fields for the "T-P处" and "T-R处" names and ignores any other
        /// axis.
        /// </summary>
        private void UpdateGrab2Axis(DriverLibrary.HXAxis e)
        {
            string name = e.Name;
            switch (name)
            {
                case "T-P处":
                    AxisPosGrab2 = e.Posission;
                    AxisIsMoveGrab2 = (InstanceManager.IsMoveDone(e));
                    break;
                case "T-R处":
                    AxisPosGrabRotate2 = e.Posission;
                    AxisIsMoveGrabRotate2 = (InstanceManager.IsMoveDone(e));
                    break;
                default:

                    break;
            }
        }
        /// <summary>
        /// Returns the result of DeviceBasic.AxisSMoveToIdle for the axis named by AxisType.Ps2 in
        /// airHandleAxes. MoveToIdleS1 differs only in using Ps1.
        /// </summary>
        private bool MoveToIdleS2()
        {
            return DeviceBasic.AxisSMoveToIdle(airHandleAxes, DriverLibrary.AxisType.Ps2.ToString(), 0, 100, true, 60);
        }
        private bool MoveToIdleS1()
        {
            return DeviceBasic.AxisSMoveToIdle(airHandleAxes, DriverLibrary.AxisType.Ps1.ToString(), 0, 100, true, 60);
        }
        private void ResetAxisZ(string axisName)
        {
            DeviceBasic.AxisSMoveZ(airHandleAxes, axisName, 20, 0, 0);
        }

        /// <summary>
        /// Both indexes are zero-based, so 1 is added. With arm index 0 and plate index 2, only
        /// coords with HoldarmId 1 and PlateCode "HXS3" return true. With no selection (index -1),
        /// the values are 0 and "HXS0". The three methods below use the same test.
        /// </summary>
        private bool UpdateCurPlate(Common.PositionCoord e)
        {
            return e.HoldarmId == idArmComboBox.SelectedIndex + 1 && e.PlateCode == ("HXS" + (listviewPlate.SelectedIndex + 1));
        }

        private bool GetPartsBottleByTipId(Common.PositionCoord e)
        {
            return e.HoldarmId == idArmComboBox.SelectedIndex + 1 && e.PlateCode == ("HXS" + (listviewPlate.SelectedIndex + 1));
        }

        private bool ClearTips(Common.PositionCoord e)
        {
            return e.HoldarmId == idArmComboBox.SelectedIndex + 1 && e.PlateCode == ("HXS" + (listviewPlate.SelectedIndex + 1));
        }

        private bool IsSelectedPlate(Common.PositionCoord e)
        {
            return e.HoldarmId == idArmComboBox.SelectedIndex + 1 && e.PlateCode == ("HXS" + (listviewPlate.SelectedIndex + 1));
        }
        /// <summary>
        /// Call after the Axis* fields change, because the text boxes are only refreshed here.
        /// </summary>
        private void setPos()
        {
            HXTip match = null;
            tbConnectStatus.Text = MethodAction.Instance.ConnectStatus;
            if (tipsComp != null)
            {
                if (tipsComp.TipsAll != null)
                {
                    if(channel.SelectedIndex >= 0) { 
                        // Picks the first tip whose HoldCode is "TIP-" followed by the channel's
                        // selected value. If none matches, the S1 and S2 fields keep their earlier
                        // values.
                        match= tipsComp.TipsAll.FirstOrDefault(e => e.HoldCode == "TIP-" + channel.SelectedValue.ToString());
                        if (match != null)
                        {
                            AxisPosS1 = match.Pump.Position;
                            // One pump moving flag is copied into both the S1 and S2 moving
                            // fields. Its position goes only into AxisPosS1.
                            AxisIsMoveS1 = AxisIsMoveS2 = match.Pump.IsMoving;
                        }
                    }

                }
            }
            // The head branches differ only in which Z and pump fields they show. A head value
            // matching none of these strings leaves every position box unchanged; only the connect
            // status is refreshed.
            if (head.SelectedValue.ToString() == "左枪头")
            {
                tbXCurPos.Text = AxisPosX.ToString("0.00");
                tbYCurPos.Text = AxisPosY1.ToString("0.00");
                tbZCurPos.Text = AxisPosZ1.ToString("0.00");
                tbDCurPos.Text = AxisPosS1.ToString("0.00");
                tbXMoveStatus.Text = AxisIsMoveX ? "是" : "否";
                tbYMoveStatus.Text = AxisIsMoveY1 ? "是" : "否";
                tbZMoveStatus.Text = AxisIsMoveZ1 ? "是" : "否";
                tbDMoveStatus.Text = AxisIsMoveS1 ? "是" : "否";
            }
            else if(head.SelectedValue.ToString() == "右枪头")
            {
                tbXCurPos.Text = AxisPosX.ToString("0.00");
                tbYCurPos.Text = AxisPosY1.ToString("0.00");
                tbZCurPos.Text = AxisPosZ2.ToString("0.00");
                tbDCurPos.Text = AxisPosS2.ToString("0.00");
                tbXMoveStatus.Text = AxisIsMoveX ? "是" : "否";
                tbYMoveStatus.Text = AxisIsMoveY1 ? "是" : "否";
                tbZMoveStatus.Text = AxisIsMoveZ2 ? "是" : "否";
                tbDMoveStatus.Text = AxisIsMoveS2 ? "是" : "否";
            }
            else if (head.SelectedValue.ToString() == "无枪头")
            {
                tbXCurPos.Text = AxisPosX.ToString("0.00");
                tbYCurPos.Text = AxisPosY1.ToString("0.00");
                // With no tip head, the Z and pump boxes show dashes and their status shows "否"
                // whatever the fields hold.
                tbZCurPos.Text = "------";
                tbDCurPos.Text = "------";
                tbXMoveStatus.Text = AxisIsMoveX ? "是" : "否";
                tbYMoveStatus.Text = AxisIsMoveY1 ? "是" : "否";
                tbZMoveStatus.Text = "否";
                tbDMoveStatus.Text = "否";
            }
            else if (head.SelectedValue.ToString() == "抓手")
            {
                // The gripper branches fill the tbGrab* boxes and set no move-status text.
                tbXCurPos.Text = AxisPosX.ToString("0.00");
                tbGrabCurPos.Text = AxisPosGrab.ToString("0.00");
                tbGrabYCurPos.Text = AxisPosY1.ToString("0.00");
                tbGrabZCurPos.Text = AxisPosGrabUD.ToString("0.00");
                tbGrabRCurPos.Text = AxisPosGrabRotate.ToString("0.00");
            }
            else if (head.SelectedValue.ToString() == "抓手2")
            {
                // The second gripper shows X2 and Y2. It shows dashes for Z and rotation because
                // no fields for it are read here.
                tbXCurPos.Text = AxisPosX2.ToString("0.00");
                tbGrabCurPos.Text = AxisPosGrab2.ToString("0.00");
                tbGrabYCurPos.Text = AxisPosY2.ToString("0.00");
                tbGrabZCurPos.Text = "------";
                tbGrabRCurPos.Text = "------";
            }

        }
    }
}
