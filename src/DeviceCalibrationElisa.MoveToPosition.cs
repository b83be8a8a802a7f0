/*
 * Handles the move button of the calibration control. It reads the target for the checked position
 * from text boxes, checks and parses it, then drives the hardware through a chain of awaited
 * steps. The arm combo box picks one of two paths. Index below 1 prepares one axis set (X back to
 * 0, R aligned, gripper opening set), homes absolute axes, then moves XY and Z with a safety
 * check. Any other index works on axis sets 1 and 2: it homes, restores arm R and Z, closes the
 * gripper in an order chosen by the plate list, then runs the gripper. A failed step shows a
 * message and ends the sequence, and IsMove marks a sequence in progress until the finally block
 * clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.Win32;
using System.Threading.Tasks;
using DriverLibrary;
using System.Windows.Controls.WpfPropertyGrid;
using System.Windows.Markup;
using PropertyChanged;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationElisa.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationElisa : UserControl
    {

        /// <summary>
        /// Runs as async void, so each await returns to the UI thread, where message boxes and
        /// control reads can happen between hardware steps.
        /// </summary>
        private async void btnMovePipor_Click(object sender, RoutedEventArgs e)
        {
            // This check sits outside the try block, so a rejected click returns without reaching
            // the finally block and leaves the running sequence's IsMove flag alone.
            if (IsMove)
            {
                UcMessageBox.Show("请等待当前动作完成！");
                return;
            }
            try
            {
                int moveID = 0;
                float xPos = 0, yPos = 0, zPos = 0, rPos = 0;
                string xMove = "", yMove = "", zMove = "", rMove = "";
                // Radio buttons are tested in order 1 to 4 and the first checked one wins;
                // IsChecked is a nullable bool, so null counts as unchecked. If none is checked,
                // all four strings stay empty and the X check below stops the click, so moveID is
                // 1 to 4 past validation.
                if (rbPos1.IsChecked.HasValue && rbPos1.IsChecked.Value)
                {
                    moveID = 1;
                    xMove = tbXMovePos1.Text;
                    yMove = tbYMovePos1.Text;
                    zMove = tbZMovePos1.Text;
                    rMove = tbRMovePos1.Text;
                }
                else if (rbPos2.IsChecked.HasValue && rbPos2.IsChecked.Value)
                {
                    moveID = 2;
                    xMove = tbXMovePos2.Text;
                    yMove = tbYMovePos2.Text;
                    zMove = tbZMovePos2.Text;
                    rMove = tbRMovePos2.Text;
                }
                else if (rbPos3.IsChecked.HasValue && rbPos3.IsChecked.Value)
                {
                    moveID = 3;
                    xMove = tbXMovePos3.Text;
                    yMove = tbYMovePos3.Text;
                    zMove = tbZMovePos3.Text;
                    rMove = tbRMovePos3.Text;
                }
                else if (rbPos4.IsChecked.HasValue && rbPos4.IsChecked.Value)
                {
                    moveID = 4;
                    xMove = tbXMovePos4.Text;
                    yMove = tbYMovePos4.Text;
                    zMove = tbZMovePos4.Text;
                    rMove = tbRMovePos4.Text;
                }
                if (string.IsNullOrWhiteSpace(xMove))
                {
                    UcMessageBox.Show("移动X轴数值不可为空！");
                    return;
                }
                if (string.IsNullOrWhiteSpace(yMove))
                {
                    UcMessageBox.Show("移动Y轴数值不可为空！");
                    return;
                }
                if (string.IsNullOrWhiteSpace(zMove))
                {
                    UcMessageBox.Show("移动Z轴数值不可为空！");
                    return;
                }
                // R is required only for arm index 2; for other arms a blank R is allowed and rPos
                // keeps its initial 0.
                if (idArmComboBox.SelectedIndex == 2 && string.IsNullOrWhiteSpace(rMove))
                {
                    UcMessageBox.Show("移动R轴数值不可为空！");
                    return;
                }
                // Text that is not blank but is not a number stops the move with a message. An
                // empty R stays 0.
                if (!float.TryParse(xMove, out xPos) || !float.TryParse(yMove, out yPos) || !float.TryParse(zMove, out zPos)
                    || (!string.IsNullOrWhiteSpace(rMove) && !float.TryParse(rMove, out rPos)))
                {
                    UcMessageBox.Show("移动数值格式不正确！");
                    return;
                }
                moveTarget = new Point3D(xPos, yPos, zPos, rPos);
                bool bSuccess = false;
                // From here on any return or exception passes through the finally block, which
                // sets IsMove back to false.
                this.IsMove = true;

                // Index 0 (or -1 when nothing is selected) takes the gripper path with axis set
                // index+1; index 1 and above take the arm path below, which uses axis sets 1 and
                // 2.
                if (idArmComboBox.SelectedIndex < 1)
                {
                    AxisSet axis_set = null;
                    // A null axis set ends the click with a message; IsMove is already true, but
                    // the finally block resets it.
                    axis_set = nqvvPl6rFe.GetAxisSet(idArmComboBox.SelectedIndex + 1);
                    if (axis_set == null)
                    {
                        UcMessageBox.Show("xml轴配置不完整");
                        return;
                    }

                    // First throws when no axis has the configured name; the exception reaches the
                    // catch block and is shown as an action exception message.
                    HXAxis axis_xCPArm = gripperDriver.Axes.First(t => t.Name == (string)axis_set["x"].ToString());
                    float x_axis_xCPArm = axis_xCPArm.GetCurrentCoordinate() ;
                    HXAxis axis_x = nqvvPl6rFe.Axes.First(t => t.Name == (string)axis_set["x"].ToString());
                    float x_axis_x = axis_x.GetCurrentCoordinate() ;

                    // The two tests together mean X is sent to 0 only when above 0.01: at 5.0 it
                    // moves, at 0.005 or any negative value it stays.
                    if (x_axis_x > 0 && Math.Abs(x_axis_x) > 0.01)
                    {
                        bSuccess = nqvvPl6rFe.MoveOneAxisWait((string)axis_set["x"], 0.0f, 100, true, 60);
                        if (!bSuccess)
                        {
                            UcMessageBox.Show("联动机械臂x轴运动未回原点，动作失败！");
                            return;
                        }
                    }

                    HXAxis axis_r = nqvvPl6rFe.Axes.First(t => t.Name == (string)axis_set["r"].ToString());
                    float r_axis_r = axis_r.GetCurrentCoordinate() ;
                    HXGripper gripper = (HXGripper)gripperDriver.GetGripper((string)axis_set["gripper"].ToString());

                    // The open-and-align steps run only when the target X exceeds the gripper's
                    // rated diameter; with a rated diameter of 10, xPos 12 runs them and xPos 8
                    // goes straight to homing.
                    if (xPos > gripper.RateDiameter)
                    {
                        // The gripper axis is moved to 0 only when this check succeeds, bNotInHand
                        // is true and R is more than 0.1 from zero; a failed check skips that move
                        // without stopping the sequence.
                        bSuccess = gripperDriver.CheckObjectInHand((string)axis_set["gripper"].ToString(), false, out bool bNotInHand, true);
                        if (bSuccess && bNotInHand)
                        {
                            HXAxis axisR = gripperDriver.Axes.First(t => t.Name == (string)axis_set["r"]);
                            if (Math.Abs(axisR.GetCurrentCoordinate()) > 0.1f)
                            {
                                bSuccess = gripperDriver.MoveOneAxisWait((string)axis_set["gripper"].ToString(), 0.0f, 100, 30.0f, 10);
                                if (!bSuccess)
                                {
                                    UcMessageBox.Show("单独机械臂夹爪张开，执行动作失败！");
                                    return;
                                }
                            }
                        }

                        // R is driven to the gripper's current coordinate when the two differ by
                        // more than 0.01, so both read the same value before the opening is set.
                        if (Math.Abs(r_axis_r - gripper.GetCurrentCoordinate() ) > 0.01)
                        {
                            bSuccess = nqvvPl6rFe.MoveOneAxisWait((string)axis_set["r"], gripper.GetCurrentCoordinate() , 100, true, 60);
                            if (!bSuccess)
                            {
                                UcMessageBox.Show("机械臂夹爪张开180度，执行动作失败！");
                                return;
                            }
                        }

                        // This uses the gripper's current opening.
                        if (Math.Abs(gripper.GetCurrentCoordinate() - gripper.RateDiameter) > 0.10f)
                        {
                            bSuccess = gripperDriver.MoveOneAxisWait((string)axis_set["gripper"].ToString(), gripper.RateDiameter, 100, 0.0f, 60);
                            if (!bSuccess)
                            {
                                UcMessageBox.Show("机械臂夹爪大于额定直径，执行动作失败！");
                                return;
                            }
                        }

                    }
                    // Each axis name of the set is mapped to its axis and filtered to absolute
                    // axes; homing is started only if at least one is found.
                    List<HXAxis> list = axis_set.AxisNames.Select(GetGripperAxis).ToList();
                    List<HXAxis> homeAxes = list.FindAll(IsAbsoluteAxis);
                    if (homeAxes.Count > 0)
                    {
                        // StartNew runs the blocking driver call on a thread-pool thread so the UI
                        // stays responsive; the await resumes on the UI thread, where the result
                        // is checked and a message can be shown.
                        bSuccess = await Task<bool>.Factory.StartNew(HomeAxisSetAxes);
                        if (!bSuccess)
                        {
                            UcMessageBox.Show("绝对轴机械臂回机械原点，执行动作失败！");
                            return;
                        }
                    }

                    bSuccess = await Task<bool>.Factory.StartNew(MoveAxisSetXY);
                    if (!bSuccess)
                    {
                        UcMessageBox.Show("XY轴移动" + (bSuccess ? "成功" : "失败"));
                        return;
                    }

                    // The Z axis is chosen by the channel index, with one target at zPos. If the
                    // move is neither safe nor liftable, no Z move happens and the message below
                    // reports failure.
                    YIRvVobfIP.CheckSafeMoveZ(new string[] { (string)axis_set.ZAxisNames[channel.SelectedIndex] }, new float[] { zPos }, out bool bSafe, out var unsafeAxes, out bool bNeedLift, out float safeZ);
                    if (bSafe)
                    {
                        // SelectedIndex is copied on the UI thread first, since a WPF control
                        // can't be read from the worker thread the lambda runs on.
                        int channelIndex = channel.SelectedIndex;
                        bSuccess = await Task<bool>.Factory.StartNew(() => MoveAxisSetZ(channelIndex));
                    }
                    else if (bNeedLift)
                    {
                        // When a lift is needed, the move uses the safe height returned by the
                        // check instead of the channel index.
                        bSuccess = await Task<bool>.Factory.StartNew(() => MoveAxisSetZSafe(safeZ));
                    }
                    else
                    {
                        bSuccess = false;
                    }

                    // Reports the Z step's result; every earlier failure on this path has already
                    // returned with its own message.
                    UcMessageBox.Show("夹爪执行结束" + (bSuccess ? "成功" : "失败"));

                    return;
                }

                AxisSet axisSetCP = nqvvPl6rFe.GetAxisSet(1);
                if (axisSetCP == null)
                {
                    UcMessageBox.Show("xml轴配置不完整");
                    return;
                }

                AxisSet axisSetCPArm = nqvvPl6rFe.GetAxisSet(2);
                if (axisSetCPArm == null)
                {
                    UcMessageBox.Show("xml轴配置不完整");
                    return;
                }
                // Homing on the arm path follows the same rule, based only on axis set 1; axis set
                // 2 is only checked for presence here.
                List<HXAxis> list2 = axisSetCP.AxisNames.Select(GetArmAxis).ToList();
                List<HXAxis> homeAxes2 = list2.FindAll(IsArmAbsoluteAxis);
                if (homeAxes2.Count > 0)
                {
                    bSuccess = await Task<bool>.Factory.StartNew(HomeArmAxes);
                    if (!bSuccess)
                    {
                        UcMessageBox.Show("绝对轴机械臂回机械原点，执行动作失败！");
                        return;
                    }
                }

                // First throws if no axis matches IsArmRAxis, and the catch block then reports the
                // exception.
                HXAxis AxisRArm = nqvvPl6rFe.Axes.First(IsArmRAxis);

                float rArmCurPos = AxisRArm.GetCurrentCoordinate();
                float rArmRestPos = READ_RESTORE_POS(AxisRArm);

                // R is restored only when it sits above its restore position by more than 0.01:
                // current 12.0 with restore 10.0 moves it, current 9.0 does not.
                if (rArmCurPos > rArmRestPos && Math.Abs(rArmCurPos - rArmRestPos) > 0.01)
                {
                    bSuccess = await Task<bool>.Factory.StartNew(() => RestoreArmR(rArmRestPos));
                    if (!bSuccess)
                    {
                        UcMessageBox.Show("联动机械臂x轴运动未回原点，动作失败！");
                        return;
                    }
                }

                // Z is reset only when the hold box is unchecked or indeterminate; its target is
                // the restore position for positions 1 and 2 and the axis minimum for positions 3
                // and 4.
                if (!chkIsGrabHold.IsChecked.HasValue || !chkIsGrabHold.IsChecked.Value)
                {
                    HXAxis AxisZCP = gripperDriver.Axes.First(IsArmZAxis);
                    float zCPCurPos = AxisZCP.GetCurrentCoordinate();
                    float zPointPos;
                    if (moveID == 1 || moveID == 2)
                    {
                        zPointPos = READ_RESTORE_POS(AxisZCP);
                    }
                    else
                    {
                        zPointPos = AxisZCP.GetAxisCoordinateMin() ;
                    }

                    // A Z already within 0.01 of its target is left in place.
                    if (Math.Abs(zCPCurPos - zPointPos) > 0.01)
                    {
                        bSuccess = await Task<bool>.Factory.StartNew(() => MoveArmZ(zPointPos));
                        if (!bSuccess)
                        {
                            UcMessageBox.Show("机械臂Z轴回初始位置失败，执行动作失败！");
                            return;
                        }
                    }

                }

                // Plate item 36 reverses the order of the two steps: R returns to origin before
                // the gripper closes, while every other item closes at the target first and then
                // homes R.
                if (listviewPlate.SelectedIndex == 36)
                {
                    bSuccess = await Task<bool>.Factory.StartNew(MoveArmROrigin);
                    if (!bSuccess)
                    {
                        UcMessageBox.Show("机械臂R轴回原点，执行动作失败！");
                        return;
                    }

                    bSuccess = await Task<bool>.Factory.StartNew(CloseArmGripper);
                    if (!bSuccess)
                    {
                        UcMessageBox.Show("单独机械臂夹爪闭合，执行动作失败！");
                        return;
                    }

                }
                else
                {
                    bSuccess = await Task<bool>.Factory.StartNew(CloseArmGripperAtTarget);
                    if (!bSuccess)
                    {
                        UcMessageBox.Show("单独机械臂夹爪闭合，执行动作失败！");
                        return;
                    }
                    bSuccess = await Task<bool>.Factory.StartNew(MoveArmRHome);
                    if (!bSuccess)
                    {
                        UcMessageBox.Show("机械臂R轴回原点，执行动作失败！");
                        return;
                    }
                }

                // The final gripper action runs on every arm-path route that has not already
                // returned.
                bSuccess = await Task<bool>.Factory.StartNew(ExecuteArmGripper);
                if (!bSuccess)
                {
                    UcMessageBox.Show("机械臂夹爪执行动作失败！");
                    return;
                }

                // Exceptions are reported to the user. The finally block still clears IsMove.
                UcMessageBox.Show("夹爪执行结束" + (bSuccess ? "成功" : "失败"));
            }
            catch (Exception ex)
            {
                // Catches failures from lookups, casts and worker tasks alike, since an awaited
                // task rethrows its exception here.
                UcMessageBox.Show("执行动作异常：" + ex.Message);
            }
            finally
            {
                this.IsMove = false;
            }
        }
    }
}
