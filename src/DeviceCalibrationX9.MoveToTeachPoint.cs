/*
 * Handles the teach-start click of a calibration control that moves an arm to one of four typed-in
 * teach positions. It reads the X, Y, Z and R text of the checked position, checks and parses it,
 * then follows one of two motion sequences chosen by idArmComboBox. Both sequences reposition axes
 * through wkfGRk1wBP and qncGrQKhHi, each step in a fixed order that ends the click as soon as one
 * step reports failure. The IsBusy flag keeps a second click out while a sequence runs, and a
 * finally block clears it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverManager;
using DriverLibrary;
using PropertyChanged;
using System.Windows.Media.Animation;
using DataRWDalDrive;


namespace DriverTest.UIView
{
    public partial class DeviceCalibrationX9 : System.Windows.Controls.UserControl
    {

        /// <summary>
        /// Every failure ends the handler with a log line and no exception reaches the caller,
        /// because the catch logs the message. Input checks run before IsBusy is set, so a rejected
        /// input never leaves the control busy.
        /// </summary>
        private async void BtnTeachStart_Click(object sender, RoutedEventArgs e)
        {
            // The busy check sits before the try, so leaving here does not run the finally that
            // clears IsBusy. Another click's sequence keeps the flag.
            if (IsBusy)
            {
                DriverLogTool.Log("Calibration is busy");
                return;
            }
            try
            {
                // posIndex stays 0 and every text stays empty when no position radio button is
                // checked, so the X check below ends the click in that case.
                int posIndex = 0;
                float x = 0f;
                float y = 0f;
                float z = 0f;
                float r = 0f;

                string xText = string.Empty;
                string yText = string.Empty;
                string zText = string.Empty;
                string rText = string.Empty;

                // The first checked button in the order Pos1 to Pos4 decides which text boxes are
                // read.
                if (rbPos1.IsChecked.HasValue && rbPos1.IsChecked.Value)
                {
                    posIndex = 1;
                    xText = tbXMovePos1.Text;
                    yText = tbYMovePos1.Text;
                    zText = tbZMovePos1.Text;
                    rText = tbRMovePos1.Text;
                }
                else if (rbPos2.IsChecked.HasValue && rbPos2.IsChecked.Value)
                {
                    posIndex = 2;
                    xText = tbXMovePos2.Text;
                    yText = tbYMovePos2.Text;
                    zText = tbZMovePos2.Text;
                    rText = tbRMovePos2.Text;
                }
                else if (rbPos3.IsChecked.HasValue && rbPos3.IsChecked.Value)
                {
                    posIndex = 3;
                    xText = tbXMovePos3.Text;
                    yText = tbYMovePos3.Text;
                    zText = tbZMovePos3.Text;
                    rText = tbRMovePos3.Text;
                }
                else if (rbPos4.IsChecked.HasValue && rbPos4.IsChecked.Value)
                {
                    posIndex = 4;
                    xText = tbXMovePos4.Text;
                    yText = tbYMovePos4.Text;
                    zText = tbZMovePos4.Text;
                    rText = tbRMovePos4.Text;
                }

                // X, Y and Z are always required.
                if (string.IsNullOrEmpty(xText))
                {
                    DriverLogTool.Log("X position is empty");
                    return;
                }
                if (string.IsNullOrEmpty(yText))
                {
                    DriverLogTool.Log("Y position is empty");
                    return;
                }
                if (string.IsNullOrEmpty(zText))
                {
                    DriverLogTool.Log("Z position is empty");
                    return;
                }
                // R is required only when SelectedIndex is 2. For any other arm selection an empty
                // R text is allowed, and r then stays 0.
                if ((idArmComboBox.SelectedIndex == 2) && string.IsNullOrEmpty(rText))
                {
                    DriverLogTool.Log("R position is empty");
                    return;
                }

                // Text that does not parse ends the click; an empty R text gives 0. The parse
                // uses the current culture's decimal separator.
                if (!float.TryParse(xText, out x) || !float.TryParse(yText, out y) || !float.TryParse(zText, out z)
                    || (!string.IsNullOrEmpty(rText) && !float.TryParse(rText, out r)))
                {
                    DriverLogTool.Log("Position is not a valid number");
                    return;
                }

                bool result = false;
                // IsBusy is set only after validation passes, and from here every exit, including
                // a thrown exception, goes through the finally.
                IsBusy = true;

                // SelectedIndex 0, and -1 when nothing is selected, take the single-set sequence.
                // SelectedIndex 1 or higher takes the sequence built on axis sets 1 and 2.
                if (idArmComboBox.SelectedIndex < 1)
                {
                    // The set number is SelectedIndex + 1, so index 0 asks for set 1 and -1 asks
                    // for set 0.
                    AxisSet ArmAxisSet = wkfGRk1wBP.GetArmAxisSet(idArmComboBox.SelectedIndex + 1);
                    if (ArmAxisSet == null)
                    {
                        DriverLogTool.Log(AlarmMsg.Alarm_MotionSetError);
                        return;
                    }

                    // This gripper theta is read before any of the moves below, and that earlier
                    // reading is what the transfer-theta comparison further down uses.
                    var gripperTheta = DriverLibraryFunction.GetAxisPosition(qncGrQKhHi.Axes.First(a => a.Name == $"{ArmAxisSet.OperationItem}_Theta"));
                    var ArmAxis = wkfGRk1wBP.Axes.First(a => a.Name == ArmAxisSet.TAxisName);
                    var t = DriverLibraryFunction.GetAxisPosition(ArmAxis);
                    // The T axis is sent to 0 only when it sits above 0 by more than 0.01. A
                    // negative or near-zero position is left as it is.
                    if (t > 0 && Math.Abs(t) > 0.01)
                    {
                        // Unlike the later steps, these repositioning calls run directly on the
                        // click's thread and are not wrapped in a task.
                        result = wkfGRk1wBP.MoveMotorToPosSync(ArmAxisSet.TAxisName, 0f, 100, true, 60);

                        if (!result)
                        {
                            DriverLogTool.Log(AlarmMsg.Alarm_JackedReposError);
                            return;
                        }
                    }

                    var dobotAngle = DriverLibraryFunction.GetAxisPosition(wkfGRk1wBP.Axes.First(a => a.Name == ArmAxisSet.ThetaAxisName));
                    var gripper = (HXGripper)qncGrQKhHi.GetDevice(ArmAxisSet.OperationItem);
                    var gripperHeight = DriverLibraryFunction.GetGripperHeight(gripper);
                    // The gripper steps below run only when the target X is beyond the value
                    // returned for the gripper's height. Example: with x 120 and a height of 100,
                    // they run.
                    if (x > gripperHeight)
                    {
                        // The transfer axis is zeroed only when the check call succeeds and also
                        // reports an object. A failed check skips the zeroing without ending the
                        // click.
                        result = qncGrQKhHi.CheckObjectInHand(ArmAxisSet.OperationItem, false, out var checkResult, reset: true);
                        if (result && checkResult)
                        {
                            var transferAxis = qncGrQKhHi.Axes.First(a => a.Name == $"{ArmAxisSet.OperationItem}_T");
                            var transferPos = DriverLibraryFunction.GetAxisPosition(transferAxis);
                            if (Math.Abs(transferPos) > 0.1)
                            {
                                result = qncGrQKhHi.MoveMotorToPosWithResetParam(ArmAxisSet.OperationItem, 0f, 100, 30f, 10);
                                if (!result)
                                {
                                    DriverLogTool.Log(AlarmMsg.Alarm_GripperExtend);
                                    return;
                                }
                            }
                        }
                        // The Dobot theta axis is brought to the gripper's theta when the two
                        // differ by more than 0.01.
                        if (Math.Abs(dobotAngle - DriverLibraryFunction.GetGripperTheta(gripper)) > 0.01)
                        {
                            result = wkfGRk1wBP.MoveMotorToPosSync(ArmAxisSet.ThetaAxisName, DriverLibraryFunction.GetGripperTheta(gripper), 100, true, 60);

                            if (!result)
                            {
                                DriverLogTool.Log(AlarmMsg.Alarm_JackedReposError);
                                return;
                            }
                        }
                        // The gripper is brought to its transfer theta when the earlier reading
                        // differs from it by more than 0.1.
                        if (Math.Abs(gripperTheta - DriverLibraryFunction.GetTransferTheta(gripper)) > 0.1)
                        {
                            result = qncGrQKhHi.MoveMotorToPosWithResetParam(ArmAxisSet.OperationItem, DriverLibraryFunction.GetTransferTheta(gripper), 100,
                           0f, 60);

                            if (!result)
                            {
                                DriverLogTool.Log(AlarmMsg.Alarm_ArmReposError);
                                return;
                            }
                        }


                    }
                    // First() throws if an operation item has no matching driver axis. The catch
                    // below logs that and ends the click.
                    var axesList = ArmAxisSet.OperationItems.Select(a => qncGrQKhHi.Axes.First(d => d.Name == a)).ToList();

                    // The IK/FK check runs only if at least one of the operation-item axes is in
                    // the Move or Init category.
                    var axes = axesList.FindAll(d => (d.AxisCategory == AxisCategory.Move) || (d.AxisCategory == AxisCategory.Init));
                    if (axes.Count() > 0)
                    {
                        // Each long step runs on a pool thread through Task.Factory.StartNew. The
                        // await resumes on the click's context, so the code after it can read the
                        // controls again.
                        var verifyTask = Task<bool>.Factory.StartNew(() => { return qncGrQKhHi.VerifyArmIkFk(ArmAxisSet.OperationItem, out var heightIk, out var heightFk, 100f, tolerance: 0.1f); });
                        result = await verifyTask;

                        if (!result)
                        {
                            DriverLogTool.Log(AlarmMsg.Alarm_GetHeightError);
                            return;

                        }

                    }
                    var NaniotrComputeTask = Task<bool>.Factory.StartNew(() => { return qncGrQKhHi.NaniotrCompute(ArmAxisSet.OperationItem); });
                    result = await NaniotrComputeTask;
                    if (!result)
                    {
                        // Result is always false at this point, so the ternary appends the
                        // Error_Hint resource.
                        DriverLogTool.Log(AlarmMsg.Error + (result ? Application.Current.FindResource("Success_Hint") : Application.Current.FindResource("Error_Hint")));
                        return;
                    }
                    // r is 0 here when the R text was left empty.
                    var movePosTask = Task<bool>.Factory.StartNew(() => { return wkfGRk1wBP.MoveToTeachPos(x, y, z, r); });
                    result = await movePosTask;
                    if (!result)
                    {
                        DriverLogTool.Log(AlarmMsg.Error + (result ? Application.Current.FindResource("Success_Hint") : Application.Current.FindResource("Error_Hint")));
                        return;
                    }
                    // Channels are indexed in reverse of the combo order. With 4 channels and
                    // SelectedIndex 0, moveIndex is 3, the last channel. A SelectedIndex of -1
                    // ends the click, as it would give Channels.Length, which is out of range.
                    if (channel.SelectedIndex < 0)
                    {
                        DriverLogTool.Log("No channel selected");
                        return;
                    }
                    var moveIndex = ArmAxisSet.Channels.Length - channel.SelectedIndex - 1;
                    var moveChannel = (string)ArmAxisSet.Channels[moveIndex];
                    var alignPosVarTask = Task<bool>.Factory.StartNew(() => { return qncGrQKhHi.MoveArmSpecialAxisToTeachPos(moveChannel); });
                    result = await alignPosVarTask;
                    if (!result)
                    {
                        DriverLogTool.Log("Move to teach position-" + (result ? Application.Current.FindResource("Success_Hint") : Application.Current.FindResource("Error_Hint")));
                        return;
                    }
                    // Reached only after every step returned true, so the Success_Hint resource is
                    // appended.
                    DriverLogTool.Log("教导-" + (result ? Application.Current.FindResource("Success_Hint") : Application.Current.FindResource("Error_Hint")));
                }
                else
                {
                    // Sets 1 and 2 must both exist. A null for either one ends the click before
                    // any motion.
                    AxisSet firstArmAxisSet = wkfGRk1wBP.GetArmAxisSet(1);
                    if (firstArmAxisSet == null)
                    {
                        DriverLogTool.Log(AlarmMsg.Alarm_MotionSetError);
                        return;
                    }

                    AxisSet secondArmAxisSet = wkfGRk1wBP.GetArmAxisSet(2);
                    if (secondArmAxisSet == null)
                    {
                        DriverLogTool.Log(AlarmMsg.Alarm_MotionSetError);
                        return;
                    }

                    // As in the other sequence, the IK/FK check runs only when a Move or Init axis
                    // is present, and here it uses the first set's operation item.
                    var axesList = firstArmAxisSet.OperationItems.Select(a => qncGrQKhHi.Axes.First(d => d.Name == a)).ToList();
                    var axes = axesList.FindAll(d => (d.AxisCategory == AxisCategory.Move) || (d.AxisCategory == AxisCategory.Init));
                    if (axes.Count() > 0)
                    {
                        var verifyTask = Task<bool>.Factory.StartNew(() => { return qncGrQKhHi.VerifyArmIkFk(firstArmAxisSet.OperationItem, out var heightIk, out var heightFk, 100f, tolerance: 0.1f); });
                        result = await verifyTask;

                        if (!result)
                        {
                            DriverLogTool.Log(AlarmMsg.Alarm_GetHeightError);
                            return;
                        }
                    }

                    var armAxis = wkfGRk1wBP.Axes.First(a => a.Name == firstArmAxisSet.TAxisName);
                    var armPos = DriverLibraryFunction.GetAxisPosition(armAxis);
                    var safePos = DriverLibraryFunction.GetSafePosition(armAxis);
                    // The first set's T axis is moved down to its safe position only when it is
                    // above that position by more than 0.01. A position at or below it is left
                    // alone.
                    if ((armPos > safePos) && (Math.Abs(armPos - safePos) > 0.01))
                    {
                        var safePosTask = Task<bool>.Factory.StartNew(() => { return wkfGRk1wBP.MoveMotorToPosSync(firstArmAxisSet.TAxisName, safePos, 100, true, 60); });
                        result = await safePosTask;

                        if (!result)
                        {
                            DriverLogTool.Log(AlarmMsg.Alarm_JackedReposError);
                            return;
                        }
                    }

                    // When the grab-hold box is checked, the transfer axis is not touched.
                    if (!(chkIsGrabHold.IsChecked.HasValue && chkIsGrabHold.IsChecked.Value))
                    {
                        var transferAxis = qncGrQKhHi.Axes.First(a => a.Name == $"{firstArmAxisSet.OperationItem}_T");
                        var transferPos = DriverLibraryFunction.GetAxisPosition(transferAxis);
                        // posIndex is 1 to 4 here, because an unchecked selection was rejected
                        // earlier. Example: position 3 targets the transfer axis's work position,
                        // and positions 1 and 2 target its safe position.
                        var transferTarget = ((posIndex == 1) || (posIndex == 2)) ? DriverLibraryFunction.GetSafePosition(transferAxis) : DriverLibraryFunction.GetWorkPosition(transferAxis);

                        // The transfer move is skipped when the axis is already within 0.01 of its
                        // target.
                        if (Math.Abs(transferPos - transferTarget) > 0.01)
                        {
                            var transferTask = Task<bool>.Factory.StartNew(() => { return qncGrQKhHi.MoveMotorToPosWithResetParam(firstArmAxisSet.OperationItem, transferTarget, 100, 0f, 60); });
                            result = await transferTask;

                            if (!result)
                            {
                                DriverLogTool.Log("Gripper move failed");
                                return;
                            }
                        }
                    }

                    // The plate list entry at index 36 moves Z before XY. Any other selection,
                    // including none, moves XY before Z.
                    if (listviewPlate.SelectedIndex == 36)
                    {
                        var moveZTask = Task<bool>.Factory.StartNew(() => { return wkfGRk1wBP.MoveArmZ(firstArmAxisSet.Name, z); });
                        result = await moveZTask;
                        if (!result)
                        {
                            DriverLogTool.Log("Z move failed");
                            return;
                        }

                        var moveXYTask = Task<bool>.Factory.StartNew(() => { return wkfGRk1wBP.MoveArmXY(firstArmAxisSet.Name, x, y); });
                        result = await moveXYTask;
                        if (!result)
                        {
                            DriverLogTool.Log("XY move failed");
                            return;
                        }
                    }
                    else
                    {
                        var moveXYTask = Task<bool>.Factory.StartNew(() => { return wkfGRk1wBP.MoveArmXY(firstArmAxisSet.Name, x, y); });
                        result = await moveXYTask;
                        if (!result)
                        {
                            DriverLogTool.Log("XY move failed");
                            return;
                        }

                        var moveZTask = Task<bool>.Factory.StartNew(() => { return wkfGRk1wBP.MoveArmZ(firstArmAxisSet.Name, z); });
                        result = await moveZTask;
                        if (!result)
                        {
                            DriverLogTool.Log("Z move failed");
                            return;
                        }
                    }

                    // R is always moved last, after both the XY and the Z move have succeeded.
                    var moveRTask = Task<bool>.Factory.StartNew(() => { return wkfGRk1wBP.MoveArmR(firstArmAxisSet.Name, r); });
                    result = await moveRTask;
                    if (!result)
                    {
                        DriverLogTool.Log("R move failed");
                        return;
                    }
                    DriverLogTool.Log("教导-" + (result ? Application.Current.FindResource("Success_Hint") : Application.Current.FindResource("Error_Hint")));
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the calls above are logged by their message only, for example
                // when First() finds no axis with the requested name.
                DriverLogTool.Log(ex.Message);
            }
            finally
            {
                // Clears the busy flag whether the sequence finished, returned early or threw, so
                // the next click can start.
                IsBusy = false;
            }
        }
    }
}
