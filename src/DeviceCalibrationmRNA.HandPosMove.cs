/*
 * Moves a robot arm to one of four stored positions that the user picks with radio buttons. The
 * handler reads that slot's X, Y, Z and W text boxes, checks and parses them, and parses the four
 * offset boxes leniently. An arm-selector index below 1 takes the single-arm path. That path
 * clears the gripper, releases brakes on EtherCAT axes, checks home, runs the channel config, then
 * moves X, Y and Z in turn. Any other index takes the dual-arm path, which needs arms 1 and 2 to
 * exist but drives only arm 1, with an optional out-and-back offset move. The shared isBusy flag
 * blocks re-entry while moves are awaited, and each failed step shows a message and returns.
 */
#pragma warning disable CS0414
using DriverLib.Engine;
using DriverLibrary;
using MahApps.Metro.Controls.Dialogs;
using Microsoft.Win32;
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.ComponentModel.Design;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationmRNA : System.Windows.Controls.UserControl
    {
        #region
        /// <summary>
        /// 手动移动用户选择位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void HandPos_Click(object sender, RoutedEventArgs e)
        {
            // isBusy stays true across every awaited move below, so a second click during a move
            // is turned away here. This return sits outside the try, so the finally block never
            // clears the flag that another run still owns.
            if (isBusy)
            {
                ShowMessageAsyncOK(Traction.Core.Message.msgStatusBusy);
                return;
            }
            try
            {
                // On a failed parse TryParse sets these outputs to 0, so a bad value never keeps a
                // stale one.
                float thedegreex = default;
                float thedegreey = default;
                float thedegreez = default;
                float thedegreew = default;
                float theOffsetxpos = 0;
                float theOffsetypos = 0;
                float theOffsetzpos = 0;
                float theOffsetwpos = 0;
                // These stay empty when no slot radio button is checked, which makes the X
                // emptiness check below reject the click.
                string text_Positionx = "";
                string text_Positiony = "";
                string text_Positionz = "";
                string text_Positionw = "";
                string text_OffsetPositionx = "";
                string text_OffsetPositiony = "";
                string text_OffsetPositionz = "";
                string text_OffsetPositionw = "";
                int movePosiIndex = 0;//1:Pos1,2:Pos2,3:Pos3,4:Pos4
                // A null IsChecked counts as unchecked. The first checked slot in order 1 to 4
                // wins.
                if (rbPos1.IsChecked.HasValue && rbPos1.IsChecked.Value)
                {
                    movePosiIndex = 1;
                    text_Positionx = tbXMovePos1.Text;
                    text_Positiony = tbYMovePos1.Text;
                    text_Positionz = tbZMovePos1.Text;
                    text_Positionw = tbRMovePos1.Text;
                    text_OffsetPositionx = tbOffsetXMovePos1.Text;
                    text_OffsetPositiony = tbOffsetYMovePos1.Text;
                    text_OffsetPositionz = tbOffsetZMovePos1.Text;
                    text_OffsetPositionw = tbOffsetRMovePos1.Text;
                }
                else if (rbPos2.IsChecked.HasValue && rbPos2.IsChecked.Value)
                {
                    movePosiIndex = 2;
                    text_Positionx = tbXMovePos2.Text;
                    text_Positiony = tbYMovePos2.Text;
                    text_Positionz = tbZMovePos2.Text;
                    text_Positionw = tbRMovePos2.Text;
                    text_OffsetPositionx = tbOffsetXMovePos2.Text;
                    text_OffsetPositiony = tbOffsetYMovePos2.Text;
                    text_OffsetPositionz = tbOffsetZMovePos2.Text;
                    text_OffsetPositionw = tbOffsetRMovePos2.Text;
                }
                else if (rbPos3.IsChecked.HasValue && rbPos3.IsChecked.Value)
                {
                    movePosiIndex = 3;
                    text_Positionx = tbXMovePos3.Text;
                    text_Positiony = tbYMovePos3.Text;
                    text_Positionz = tbZMovePos3.Text;
                    text_Positionw = tbRMovePos3.Text;
                    text_OffsetPositionx = tbOffsetXMovePos3.Text;
                    text_OffsetPositiony = tbOffsetYMovePos3.Text;
                    text_OffsetPositionz = tbOffsetZMovePos3.Text;
                    text_OffsetPositionw = tbOffsetRMovePos3.Text;
                }
                else if (rbPos4.IsChecked.HasValue && rbPos4.IsChecked.Value)
                {
                    movePosiIndex = 4;
                    text_Positionx = tbXMovePos4.Text;
                    text_Positiony = tbYMovePos4.Text;
                    text_Positionz = tbZMovePos4.Text;
                    text_Positionw = tbRMovePos4.Text;
                    text_OffsetPositionx = tbOffsetXMovePos4.Text;
                    text_OffsetPositiony = tbOffsetYMovePos4.Text;
                    text_OffsetPositionz = tbOffsetZMovePos4.Text;
                    text_OffsetPositionw = tbOffsetRMovePos4.Text;
                }
                // X, Y and Z are always required. W is required only for arm-selector index 2,
                // checked below.
                if (string.IsNullOrEmpty(text_Positionx))
                {
                    ShowMessageAsyncOK(Traction.Core.Message.msgPositionXisEmpty);
                    return;
                }
                if (string.IsNullOrEmpty(text_Positiony))
                {
                    ShowMessageAsyncOK(Traction.Core.Message.msgPositionYisEmpty);
                    return;
                }
                if (string.IsNullOrEmpty(text_Positionz))
                {
                    ShowMessageAsyncOK(Traction.Core.Message.msgPositionZisEmpty);
                    return;
                }
                if (idArmComboBox.SelectedIndex == 2 && string.IsNullOrEmpty(text_Positionw))
                {
                    ShowMessageAsyncOK(Traction.Core.Message.msgPositionWisEmpty);
                    return;
                }
                // Non-numeric position text is rejected. Parsing uses the current culture, so the
                // decimal separator follows the system locale.
                if (!float.TryParse(text_Positionx, out thedegreex))
                {
                    // A non-numeric value gets the same message as an empty one.
                    ShowMessageAsyncOK(Traction.Core.Message.msgPositionXisEmpty);
                    return;
                }
                if (!float.TryParse(text_Positiony, out thedegreey))
                {
                    ShowMessageAsyncOK(Traction.Core.Message.msgPositionYisEmpty);
                    return;
                }
                if (!float.TryParse(text_Positionz, out thedegreez))
                {
                    ShowMessageAsyncOK(Traction.Core.Message.msgPositionZisEmpty);
                    return;
                }
                // W is rejected only when it has text that does not parse. Blank W leaves
                // thedegreew at 0.
                if (!float.TryParse(text_Positionw, out thedegreew) && !string.IsNullOrEmpty(text_Positionw))
                {
                    ShowMessageAsyncOK(Traction.Core.Message.msgPositionWisEmpty);
                    return;
                }
                // Offsets are never validated. Blank or non-numeric text parses to 0, the same as
                // no offset. For example, "abc" in the X offset box adds nothing to X.
                float.TryParse(text_OffsetPositionx, out theOffsetxpos);
                float.TryParse(text_OffsetPositiony, out theOffsetypos);
                float.TryParse(text_OffsetPositionz, out theOffsetzpos);
                float.TryParse(text_OffsetPositionw, out theOffsetwpos);
                bool bmovepos = false;
                // Set only after validation succeeds. Every later return still passes through the
                // finally block, which clears it.
                isBusy = true;
                // Index 0, or -1 with nothing selected, takes the single-arm path. The arm is
                // found by ArmId = SelectedIndex + 1, so index -1 looks for ArmId 0.
                if (this.idArmComboBox.SelectedIndex < 1)
                {
                    // single arm
                    var armSet = armDriver.Arms.FirstOrDefault(x => x.ArmId == this.idArmComboBox.SelectedIndex + 1);
                    if (armSet == null)
                    {
                        ShowMessageAsyncOK(Traction.Core.Message.msgNoArm);
                        return;
                    }
                    // First throws InvalidOperationException when nothing matches. The catch block
                    // below turns that into a message dialog.
                    var rZAxis = gripperDriver.Axes.First(x => x.Key == axisZKey);
                    // Both home positions are read once, before any motion, and later comparisons
                    // use these saved readings.
                    double gripArmHomePos = rZAxis.GetHomePosition();
                    double rZAxisHomePos = armDriver.Axes.First(x => x.AxisId == rZAxis.BoardId).GetHomePosition();
                    // This works out to a reading above 0.01. For example, 5.0 triggers a move to
                    // 0 first, while 0.005 or any negative value skips it.
                    if (rZAxisHomePos > 0 && Math.Abs(rZAxisHomePos) > 0.01)
                    {
                        // Unlike the later moves, this call runs directly on the UI thread rather
                        // than through Task.Factory.StartNew.
                        bmovepos = MoveAxisPos(armDriver, armDriver.GetDeviceSet(armSet), 0, 100, IsWait: true, Waittimeout: 60);
                        if (!bmovepos)
                        {
                            ShowMessageAsyncOK(Traction.Core.Message.msgMovePosErr);
                            return;
                        }
                    }

                    // Uses the first IsExpert axis of the arm driver. If there is none, First
                    // throws and the catch reports it.
                    double zUGHAxisHomePos = armDriver.Axes.First(x => x.IsExpert).GetHomePosition();
                    DriverLibrary.HXGripper gripper = gripperDriver.GetGripper(DeviceCalibration.GetGripperAxisProfile(armSet));
                    // The gripper preparation runs only when the target X is past
                    // gripper.SafeXPosition. For example, with SafeXPosition 50, a target of 80
                    // runs it and a target of 30 skips it.
                    if (thedegreex > gripper.SafeXPosition)
                    {
                        bool bValue = false;
                        // The check reports its result through bValue. The wiggle happens only
                        // when the call succeeds and bValue is true. If the call fails, the code
                        // moves on with no message.
                        bmovepos = gripperDriver.CheckObjectInHand(DeviceCalibration.GetGripperAxisProfile(armSet), false, ref bValue, true);
                        if (bmovepos && bValue)
                        {
                            var wAxis = gripperDriver.Axes.First(x => x.IsExpert);
                            // The wiggle is skipped when the gripper's expert axis reads within
                            // 0.1 of zero.
                            if (Math.Abs(wAxis.GetHomePosition()) > 0.1)
                            {
                                bmovepos = gripperDriver.WiggleAxis(DeviceCalibration.GetGripperAxisProfile(armSet), 0, 100, 30, 5);
                                if (!bmovepos)
                                {
                                    ShowMessageAsyncOK(Traction.Core.Message.msgWiggleAxisErr);
                                    return;
                                }
                            }
                        }
                        // Compares the reading taken before motion with the gripper's open
                        // position. A difference above 0.01 sends the grip device set to
                        // OpenPosition.
                        if (Math.Abs(zUGHAxisHomePos - gripper.OpenPosition) > 0.01)
                        {
                            bmovepos = MoveAxisPos(armDriver, armDriver.GetGripDeviceSet(armSet), gripper.OpenPosition, 100, IsWait: true, Waittimeout: 60);
                            if (!bmovepos)
                            {
                                ShowMessageAsyncOK(Traction.Core.Message.msgMovePosErr);
                                return;
                            }
                        }
                        // Uses the gripper Z reading captured before any move, with a 0.1
                        // tolerance against RotateHomePosition.
                        if (Math.Abs(gripArmHomePos - gripper.RotateHomePosition) > 0.1)
                        {
                            bmovepos = gripperDriver.MoveAxis(DeviceCalibration.GetGripperAxisProfile(armSet), gripper.RotateHomePosition, 100, 0, 60);
                            if (!bmovepos)
                            {
                                ShowMessageAsyncOK(Traction.Core.Message.msgMovePosErr);
                                return;
                            }
                        }
                    }

                    // Each axis is mapped through GethowArmAxis, then filtered to EtherCAT axes.
                    // The brake step below runs only if at least one remains.
                    List<DriverLibrary.HXAxis> oHAxes = armDriver.GetAxes(armDriver.GetDeviceSet(armSet)).Select(this.GethowArmAxis).ToList();
                    List<DriverLibrary.HXAxis> armAxes = oHAxes.FindAll((DriverLibrary.HXAxis item) => item.CommunicationType == GoFa_COMMUNICATION_TYPE.COMM_ETHERCAT);
                    if (armAxes.Count > 0)
                    {
                        // StartNew runs the blocking driver call on a pool thread, so the UI stays
                        // responsive. The await resumes on the UI thread before the dialog is
                        // shown.
                        bmovepos = await Task<bool>.Factory.StartNew(() => ZCloseBrake(armDriver, armDriver.GetDeviceSet(armSet)));
                        if (!bmovepos)
                        {
                            ShowMessageAsyncOK(Traction.Core.Message.msgTorqueOffErr);
                            return;
                        }
                    }
                    // The home check must succeed before the config curve check and config
                    // execution run. The order is home, then curve, then config, then motion.
                    bmovepos = await Task<bool>.Factory.StartNew(() => armSet.SlaveSetHome());
                    if (!bmovepos)//HomePosition
                    {
                        // This branch runs only when bmovepos is false, so the appended suffix is
                        // always msgFAIL.
                        ShowMessageAsyncOK(Traction.Core.Message.msgHomeCheckErr + (bmovepos ? Traction.Core.Message.msgSUCESS : Traction.Core.Message.msgFAIL));
                        return;
                    }
                    bmovepos = await Task<bool>.Factory.StartNew(() => armSet.CheckBoardConfigCurve());
                    if (!bmovepos)//HomePosition
                    {
                        ShowMessageAsyncOK(Traction.Core.Message.msgHomeCheckErr + (bmovepos ? Traction.Core.Message.msgSUCESS : Traction.Core.Message.msgFAIL));
                        return;
                    }
                    // The channel list maps to axis names in reverse. With 4 names, index 0 gives
                    // name 3 and index 3 gives name 0. With no channel selected, the index is
                    // Length, so GetValue throws and the catch reports it.
                    int ilia = armSet.AxisNames.Length - channel.SelectedIndex - 1;
                    string axisName = (string)armSet.AxisNames.GetValue(ilia);

                    bmovepos = await Task<bool>.Factory.StartNew(() => DeviceCalibration.ExecuteConfig(armSet, axisName));
                    if (!bmovepos)
                    {
                        ShowMessageAsyncOK(Traction.Core.Message.msgExecuteConfigErr + (bmovepos ? Traction.Core.Message.msgSUCESS : Traction.Core.Message.msgFAIL));
                        return;
                    }
                    // Axes move one at a time in the order X, Y, Z. IsWait makes each move finish,
                    // or time out, before the next starts.
                    bmovepos = await Task<bool>.Factory.StartNew(() => MoveAxisPos(armDriver, DeviceCalibration.GetXDeviceSet(armSet), thedegreex, 100, IsWait: true, Waittimeout: 60));
                    if (!bmovepos)
                    {
                        ShowMessageAsyncOK(Traction.Core.Message.msgMoveXErr);
                        return;
                    }
                    bmovepos = await Task<bool>.Factory.StartNew(() => MoveAxisPos(armDriver, DeviceCalibration.GetYDeviceSet(armSet), thedegreey, 100, IsWait: true, Waittimeout: 60));
                    if (!bmovepos)
                    {
                        ShowMessageAsyncOK(Traction.Core.Message.msgMoveYErr);
                        return;
                    }
                    bmovepos = await Task<bool>.Factory.StartNew(() => MoveAxisPos(armDriver, DeviceCalibration.GetZDeviceSet(armSet), thedegreez, 100, IsWait: true, Waittimeout: 60));
                    if (!bmovepos)
                    {
                        ShowMessageAsyncOK(Traction.Core.Message.msgMoveZErr);
                        return;
                    }
                    // Reached only after all three moves succeed, so the suffix here is msgSUCESS.
                    ShowMessageAsyncOK(Traction.Core.Message.msgSetSDOSearchStatus + (bmovepos ? Traction.Core.Message.msgSUCESS : Traction.Core.Message.msgFAIL));
                    return;
                }

                // dual arm
                var armDual1Set = armDriver.Arms.FirstOrDefault(x => x.ArmId == 1);
                if (armDual1Set == null)
                {
                    ShowMessageAsyncOK(Traction.Core.Message.msgNoArm);
                    return;
                }
                var armDual2Set = armDriver.Arms.FirstOrDefault(x => x.ArmId == 2);
                if (armDual2Set == null)
                {
                    ShowMessageAsyncOK(Traction.Core.Message.msgNoArm);
                    return;
                }
                // Same EtherCAT brake-release step as the single-arm path, applied to arm 1 only.
                List<DriverLibrary.HXAxis> oHAxes2 = armDriver.GetAxes(armDriver.GetDeviceSet(armDual1Set)).Select(this.GethowArmAxis).ToList();

                List<DriverLibrary.HXAxis> armAxes2 = oHAxes2.FindAll((DriverLibrary.HXAxis item) => item.CommunicationType == GoFa_COMMUNICATION_TYPE.COMM_ETHERCAT);
                if (armAxes2.Count > 0)
                {
                    bmovepos = await Task<bool>.Factory.StartNew(() => ZCloseBrake(armDriver, armDriver.GetDeviceSet(armDual1Set)));
                    if (!bmovepos)
                    {
                        ShowMessageAsyncOK(Traction.Core.Message.msgTorqueOffErr);
                        return;
                    }
                }
                var zAxis = armDriver.Axes.First(x => x.Key == DeviceCalibration.GetZAxisKey(armDual1Set));
                float zAxisHomePos = zAxis.GetHomePosition();
                float zSafePos = zAxis.GetSafePosition();
                // Z retracts to its safe position only when it reads above that position by more
                // than 0.01. For example, home 12 and safe 10 moves Z to 10, while home 9 leaves
                // it in place.
                if (zAxisHomePos > zSafePos && Math.Abs(zAxisHomePos - zSafePos) > 0.01)
                {
                    bmovepos = await Task<bool>.Factory.StartNew(() => MoveAxisPos(armDriver, DeviceCalibration.GetZDeviceSet(armDual1Set), zSafePos, 100, IsWait: true, Waittimeout: 60));
                    if (!bmovepos)
                    {
                        ShowMessageAsyncOK(Traction.Core.Message.msgMovePosErr);
                        return;
                    }
                }

                // The gripper step is skipped when the hold checkbox is checked. A null IsChecked
                // counts as unchecked, so the gripper is moved.
                if (!(chkIsGrabHold.IsChecked.HasValue && chkIsGrabHold.IsChecked.Value))
                {
                    var gripAxis = gripperDriver.Axes.First(x => x.Key == DeviceCalibration.GetGripperAxisKey(armDual1Set));
                    float gripAxisHomePos = gripAxis.GetHomePosition();
                    // Slots 1 and 2 send the gripper to its safe position, and slots 3 and 4 to
                    // its work position. movePosiIndex is never 0 here, because an empty slot was
                    // rejected earlier.
                    float gripTargetPos = (movePosiIndex == 1 || movePosiIndex == 2) ? gripAxis.GetSafePosition() : gripAxis.GetWorkPosition();
                    // A gripper already within 0.01 of the target is left alone.
                    if (Math.Abs(gripAxisHomePos - gripTargetPos) > 0.01)
                    {
                        bmovepos = await Task<bool>.Factory.StartNew(() => gripperDriver.MoveAxis(DeviceCalibration.GetGripperAxisProfile(armDual1Set), gripTargetPos, 100, 0, 60));
                        if (!bmovepos)
                        {
                            ShowMessageAsyncOK(Traction.Core.Message.msgMoveGripperErr);
                            return;
                        }
                    }
                }

                // Any nonzero offset, W included, selects the out-and-back sequence. theOffsetwpos
                // only decides this branch, and no axis is moved by it.
                if (theOffsetxpos != 0 || theOffsetypos != 0 || theOffsetzpos != 0 || theOffsetwpos != 0)
                {
                    // Set to true here and still set when the handler returns.
                    isOffsetMove = true;
                    // The arm first goes to the offset point in the order X, Y, Z, then back to
                    // the plain target in the order Y, X, Z. For example, target (100, 50, 20)
                    // with offsets (5, 0, -3) visits X 105, Y 50, Z 17, then Y 50, X 100, Z 20.
                    bmovepos = await Task<bool>.Factory.StartNew(() => MoveAxisPos(armDriver, DeviceCalibration.GetXDeviceSet(armDual1Set), thedegreex + theOffsetxpos, 100, IsWait: true, Waittimeout: 60));
                    if (!bmovepos)
                    {
                        ShowMessageAsyncOK(Traction.Core.Message.msgMoveXErr);
                        return;
                    }
                    bmovepos = await Task<bool>.Factory.StartNew(() => MoveAxisPos(armDriver, DeviceCalibration.GetYDeviceSet(armDual1Set), thedegreey + theOffsetypos, 100, IsWait: true, Waittimeout: 60));
                    if (!bmovepos)
                    {
                        ShowMessageAsyncOK(Traction.Core.Message.msgMoveYErr);
                        return;
                    }
                    bmovepos = await Task<bool>.Factory.StartNew(() => MoveAxisPos(armDriver, DeviceCalibration.GetZDeviceSet(armDual1Set), thedegreez + theOffsetzpos, 100, IsWait: true, Waittimeout: 60));
                    if (!bmovepos)
                    {
                        ShowMessageAsyncOK(Traction.Core.Message.msgMoveZErr);
                        return;
                    }
                    // The return leg starts with Y, then X, and Z comes last.
                    bmovepos = await Task<bool>.Factory.StartNew(() => MoveAxisPos(armDriver, DeviceCalibration.GetYDeviceSet(armDual1Set), thedegreey, 100, IsWait: true, Waittimeout: 60));
                    if (!bmovepos)
                    {
                        ShowMessageAsyncOK(Traction.Core.Message.msgMoveYErr);
                        return;
                    }
                    bmovepos = await Task<bool>.Factory.StartNew(() => MoveAxisPos(armDriver, DeviceCalibration.GetXDeviceSet(armDual1Set), thedegreex, 100, IsWait: true, Waittimeout: 60));
                    if (!bmovepos)
                    {
                        ShowMessageAsyncOK(Traction.Core.Message.msgMoveXErr);
                        return;
                    }
                    bmovepos = await Task<bool>.Factory.StartNew(() => MoveAxisPos(armDriver, DeviceCalibration.GetZDeviceSet(armDual1Set), thedegreez, 100, IsWait: true, Waittimeout: 60));
                    if (!bmovepos)
                    {
                        ShowMessageAsyncOK(Traction.Core.Message.msgMoveZErr);
                        return;
                    }
                }
                else
                {
                    // With all offsets zero, the arm makes one pass straight to the target in the
                    // order X, Y, Z.
                    bmovepos = await Task<bool>.Factory.StartNew(() => MoveAxisPos(armDriver, DeviceCalibration.GetXDeviceSet(armDual1Set), thedegreex, 100, IsWait: true, Waittimeout: 60));
                    if (!bmovepos)
                    {
                        ShowMessageAsyncOK(Traction.Core.Message.msgMoveXErr);
                        return;
                    }
                    bmovepos = await Task<bool>.Factory.StartNew(() => MoveAxisPos(armDriver, DeviceCalibration.GetYDeviceSet(armDual1Set), thedegreey, 100, IsWait: true, Waittimeout: 60));
                    if (!bmovepos)
                    {
                        ShowMessageAsyncOK(Traction.Core.Message.msgMoveYErr);
                        return;
                    }
                    bmovepos = await Task<bool>.Factory.StartNew(() => MoveAxisPos(armDriver, DeviceCalibration.GetZDeviceSet(armDual1Set), thedegreez, 100, IsWait: true, Waittimeout: 60));
                    if (!bmovepos)
                    {
                        ShowMessageAsyncOK(Traction.Core.Message.msgMoveZErr);
                        return;
                    }
                }
                // Only reached when every move succeeded, so the suffix is msgSUCESS.
                ShowMessageAsyncOK(Traction.Core.Message.msgSetSDOSearchStatus + (bmovepos ? Traction.Core.Message.msgSUCESS : Traction.Core.Message.msgFAIL));
                return;

            }
            catch (Exception ex)
            {
                // Exceptions from any step are shown to the user instead of escaping the async
                // void handler. These include a First with no match, an index out of range, and a
                // failing driver call.
                ShowMessageAsyncOK(ex.Message);
            }
            finally
            {
                // Runs on every exit inside the try, including validation returns before isBusy
                // was set, so the control never stays locked after a failure.
                this.isBusy = false;
            }
        }
        #endregion
    }
}
#pragma warning restore  CS0414
