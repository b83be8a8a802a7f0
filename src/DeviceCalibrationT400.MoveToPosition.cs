/*
 * Handles the move button of the T400 calibration view. It takes one of four stored target
 * positions from the checked radio button, checks and parses its X, Y, Z and W text, and then runs
 * a chain of axis commands for the arm chosen in idArmComboBox. Index 0 or less takes the
 * first-arm path, which pulls back the gripper, Z and cross axes before passing the safe X limit,
 * then moves to (x, y, z, w) and clamps. Any other index takes the second-arm path, which homes
 * the gripper, sets Z by level and moves across to y. Axis groups come from _optList by index, and
 * axes are looked up by name in _optList or _bjList. The shared Busy flag rejects overlapping
 * commands, and each step that returns false stops the chain with a log message.
 */
using MahApps.Metro.Controls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DriverLibrary;
using System.Threading.Tasks;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationT400.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT400 : UserControl
    {
        async void OnMoveClick(object sender, RoutedEventArgs e)
        {
            // Checked outside the try, so a rejected click leaves the running command's Busy flag
            // alone; the finally below only clears Busy for a call that got past this check.
            if (Busy)
            {
                Logger($"机械手同时进行不同调试指令！");
                return;
            }

            try
            {
                int targetLevel = 0;
                float x = 0f;
                float y = 0f;
                float z = 0f;
                float w = 0f;
                bool success;

                // If no radio button is checked, targetLevel stays 0 and all four texts stay
                // empty, so the Tx check below ends the command.
                string TxText = "";
                string TyText = "";
                string TzText = "";
                string TwText = "";
                if (rbPos1.IsChecked == true)
                {
                    targetLevel = 1;
                    TxText = (tbXMovePos1 as TextBox).Text;
                    TyText = (tbYMovePos1 as TextBox).Text;
                    TzText = (tbZMovePos1 as TextBox).Text;
                    TwText = (tbRMovePos1 as TextBox).Text;
                }
                else if(rbPos2.IsChecked == true)
                {
                    targetLevel = 2;
                    TxText = (tbXMovePos2 as TextBox).Text;
                    TyText = (tbYMovePos2 as TextBox).Text;
                    TzText = (tbZMovePos2 as TextBox).Text;
                    TwText = (tbRMovePos2 as TextBox).Text;
                }
                else if (rbPos3.IsChecked == true)
                {
                    targetLevel = 3;
                    TxText = (tbXMovePos3 as TextBox).Text;
                    TyText = (tbYMovePos3 as TextBox).Text;
                    TzText = (tbZMovePos3 as TextBox).Text;
                    TwText = (tbRMovePos3 as TextBox).Text;
                }
                else if (rbPos4.IsChecked == true)
                {
                    targetLevel = 4;
                    TxText = (tbXMovePos4 as TextBox).Text;
                    TyText = (tbYMovePos4 as TextBox).Text;
                    TzText = (tbZMovePos4 as TextBox).Text;
                    TwText = (tbRMovePos4 as TextBox).Text;
                }

                if (string.IsNullOrEmpty(TxText))
                {
                    Logger($"Tx为空！");
                    return;
                }
                if (string.IsNullOrEmpty(TyText))
                {
                    Logger($"Ty为空！");
                    return;
                }
                if (string.IsNullOrEmpty(TzText))
                {
                    Logger($"Tz为空！");
                    return;
                }
                // W is required only when idArmComboBox index 2 is selected; for other selections
                // an empty W passes this check.
                if (idArmComboBox.SelectedIndex == 2 && string.IsNullOrEmpty(TwText))
                {
                    Logger($"Tw为空！");
                    return;
                }

                // TryParse leaves the out value at 0 when the text is not a number. Non-empty but
                // unparsable text therefore stops the command here; an empty W still means 0.
                if (!float.TryParse(TxText, out x) || !float.TryParse(TyText, out y) || !float.TryParse(TzText, out z)
                    || (!float.TryParse(TwText, out w) && !string.IsNullOrEmpty(TwText)))
                {
                    Logger($"坐标格式错误！");
                    return;
                }
                success = false;
                // Set only after every input check has passed; every later return and any
                // exception still reach the finally that clears it.
                Busy = true;
                // SelectedIndex 0 maps to axis group _optList[1], and with nothing selected (-1)
                // the + 1 gives _optList[0]; every other index, including 2, takes the second-arm
                // branch.
                if (idArmComboBox.SelectedIndex < 1)
                {
                    #region 机械手1送出或者接收样品
                    AxisSet cz_dx = _optList[idArmComboBox.SelectedIndex + 1] as AxisSet;
                    if (null == cz_dx)
                    {
                        Logger("找不到对应的CZ轴组！");
                        return;
                    }

                    // First throws when no axis has the configured name; the catch block logs the
                    // exception and the finally still clears Busy.
                    HXAxis crossAxis = _bjList.Axes.First(d => d.Name == cz_dx.CrossAxis);
                    float r_cz = crossAxis.CurrentPos;
                    float gripperPos = _optList.Axes.First(d => d.Name == cz_dx.GripperAxis).CurrentPos;
                    // Together the two conditions mean the gripper is open by more than 0.01. For
                    // example, 0.5 triggers homing to 0, while 0.005 or any negative position does
                    // not.
                    if (gripperPos > 0 && Math.Abs(gripperPos) > 0.01)
                    {
                        // This call and the following pull-back steps run directly on the calling
                        // thread, not through Task.Factory.StartNew like the later moves.
                        success = _optList.GripperHomeAndWait(cz_dx.GripperAxis, 0f, 100, true, 60);
                        if (!success)
                        {
                            Logger("机械手1夹手回零失败！");
                            return;
                        }
                    }

                    float r_z = _optList.Axes.First(d => d.Name == cz_dx.ZAxis).CurrentPos;
                    HXGripper gripper = _bjList.GetGripper(cz_dx.Name);
                    // The pull-back is needed only when the target X lies beyond the gripper's
                    // SafeX; a target at or below SafeX goes straight to the move steps.
                    if (x > gripper.SafeX)
                    {
                        bool haveobjinhand = false;
                        // The vacuum axis is moved back to 0 only when the check succeeds, reports
                        // an object held, and the axis is more than 0.1 from zero.
                        success = _bjList.CheckObjectInHand(cz_dx.Name, false, out haveobjinhand, true);
                        if(success && haveobjinhand)
                        {
                            HXAxis vacuumAxis = _bjList.Axes.First(d => d.Name == cz_dx.VacuumAxis);
                            if (Math.Abs(vacuumAxis.CurrentPos) > 0.1)
                            {
                                success =_bjList.Axismove(cz_dx.Name, 0f, 100,30f,10);
                                if (!success)
                                {
                                    Logger("机械手1真空手向下平移失败！");
                                    return;
                                }
                            }
                        }

                        // r_z and r_cz were read before these moves, so the comparisons use
                        // positions from before the pull-back. With Z1 = 5 and r_z = 5.005, the
                        // difference of 0.005 is within the 0.01 tolerance and Z is not moved; the
                        // cross axis uses a looser 0.1 tolerance.
                        if (Math.Abs(r_z - gripper.Z1) > 0.01)
                        {
                            success = _optList.GripperHomeAndWait(cz_dx.ZAxis, gripper.Z1, 100, true, 60);
                            if (!success)
                            {
                                Logger("机械手1手臂回零失败！");
                                return;
                            }
                        }

                        if (Math.Abs(r_cz - gripper.Cz1) > 0.1)
                        {
                            success = _bjList.CrossingZoneGripperAndWait(cz_dx.Name, gripper.Cz1, 100, 0f, 60);
                            if (!success)
                            {
                                Logger("机械手1横移失败！");
                                return;
                            }
                        }
                    }

                    // Resolves each axis name of the group against _bjList, and homes the gripper
                    // when any of those axes has an AxisType value of 6.
                    var cz_dxXAxis = cz_dx.Axes.Select(name => _bjList.Axes.First(d => d.Name == name)).ToList();
                    var cz_dxBJdx = cz_dxXAxis.FindAll(d => (int)d.AxisType == 6);
                    if (0 < cz_dxBJdx.Count)
                    {
                        success = await Task.Factory.StartNew(() => _optList.GripperHomeAndWait(cz_dx.GripperAxis, 0f, 100, true, 60));
                        if (!success)
                        {
                            Logger("升降夹爪回零失败！");
                            return;
                        }
                    }

                    // The cross axis is driven to y on its own before MoveTo, so it is already at
                    // y when the combined four-coordinate move runs.
                    success = await Task.Factory.StartNew(() => _bjList.CrossingZoneGripperAndWait(cz_dx.Name, y, 100, 0f, 60));
                    if (!success)
                    {
                        // success is false on this path, so the message always reports failure.
                        Logger("机械手移动结果：" + (success ? "成功" : "失败"));
                        return;
                    }

                    success = await Task.Factory.StartNew(() => _bjList.MoveTo(x, y, z, w));
                    if (!success)
                    {
                        Logger("机械手移动结果：" + (success ? "成功" : "失败"));
                        return;
                    }

                    // channel.SelectedIndex picks which of the group's Channels is clamped after
                    // the move.
                    string channelName = cz_dx.Channels[channel.SelectedIndex];
                    success = await Task.Factory.StartNew(() => _bjList.GripperClampAndWait(channelName, 100, 0f, 0f, 0f));
                    if (!success)
                    {
                        Logger("机械手夹爪夹紧结果：" + (success ? "成功" : "失败"));
                        return;
                    }
                    Logger("机械手调试结果：" + (success ? "成功" : "失败"));
                    #endregion
                }
                else
                {
                    #region 机械手2送出或者接收样品
                    // This branch uses the fixed groups _optList[1] and _optList[2], whichever
                    // index selected it; both must be AxisSet or the command stops.
                    AxisSet cz_cz = _optList[1] as AxisSet;
                    if (null == cz_cz)
                    {
                        Logger("找不到对应的CZ轴组！");
                        return;
                    }

                    AxisSet cz_top = _optList[2] as AxisSet;
                    if (null == cz_top)
                    {
                        Logger("找不到对应的CZ轴组！");
                        return;
                    }

                    // Unlike the first arm, axis names here are resolved against _optList.
                    var cz_czXAxis = cz_cz.Axes.Select(name => _optList.Axes.First(d => d.Name == name)).ToList();
                    var cz_czBJdx = cz_czXAxis.FindAll(d => (int)d.AxisType == 6);
                    if (0 < cz_czBJdx.Count)
                    {
                        success = await Task.Factory.StartNew(() => _optList.GripperHomeAndWait(cz_cz.GripperAxis, 0f, 100, true, 60));
                        if (!success)
                        {
                            Logger("升降夹爪回零失败！");
                            return;
                        }
                    }

                    HXAxis gripperAxis = _optList.Axes.First(d => d.Name == cz_cz.GripperAxis);
                    float gripperPos = gripperAxis.CurrentPos;
                    float gripperTarget = gripperAxis.TargetPos;
                    // Homes the gripper to its own TargetPos only when it sits above that target
                    // by more than 0.01. For example, current 3.0 with target 2.0 moves it, while
                    // current 1.5 does not.
                    if (gripperPos > gripperTarget && Math.Abs(gripperPos - gripperTarget) > 0.01)
                    {
                        success = await Task.Factory.StartNew(() => _optList.GripperHomeAndWait(cz_cz.GripperAxis, gripperTarget, 100, true, 60));
                        if (!success)
                        {
                            Logger("机械手2夹手回零失败！");
                            return;
                        }
                    }

                    // When chkIsGrabHold is checked, the Z adjustment is skipped entirely.
                    if (chkIsGrabHold.IsChecked != true)
                    {
                        HXAxis cz_dxXAxis = _bjList.Axes.First(d => d.Name == cz_cz.ZAxis);
                        float cz_dxXAxisCurrentPos = cz_dxXAxis.CurrentPos;
                        // Levels 1 and 2 send Z to its TargetPos, and levels 3 and 4 send it to
                        // its HomePos. For example, level 3 with HomePos 0 and a current position
                        // of 12 moves Z to 0.
                        float zTarget = (targetLevel == 1 || targetLevel == 2) ? cz_dxXAxis.TargetPos : cz_dxXAxis.HomePos;
                        if (Math.Abs(cz_dxXAxisCurrentPos - zTarget) > 0.01)
                        {
                            success = await Task.Factory.StartNew(() => _bjList.Axismove(cz_cz.Name, zTarget, 100, 30f, 10));
                            if (!success)
                            {
                                Logger("机械手2真空手上下移失败！");
                                return;
                            }
                        }
                    }

                    // Plate entry 36 runs GripperFixedFindInit first and then an absolute clamp at
                    // 60. Every other entry runs GripperAndWait first and then
                    // GripperFixedFindInit, the reverse order.
                    if (listviewPlate.SelectedIndex == 36)
                    {
                        success = await Task.Factory.StartNew(() => _bjList.GripperFixedFindInit(cz_cz.Name, 60f, 20));
                        if (!success)
                        {
                            Logger("机械手2真空手向上平移失败！");
                            return;
                        }

                        success = await Task.Factory.StartNew(() => _bjList.AbsoluteGripperClampAndWait(cz_cz.Name, 60f, 100, 0f));
                        if (!success)
                        {
                            Logger("机械手2真空手向下平移失败！");
                            return;
                        }
                    }
                    else
                    {
                        success = await Task.Factory.StartNew(() => _bjList.GripperAndWait(cz_cz.Name, 100, 0f, 60));
                        if (!success)
                        {
                            Logger("机械手2真空手向下平移失败！");
                            return;
                        }

                        success = await Task.Factory.StartNew(() => _bjList.GripperFixedFindInit(cz_cz.Name, 60f, 20));
                        if (!success)
                        {
                            Logger("机械手2真空手向上平移失败！");
                            return;
                        }
                    }

                    // Of the parsed coordinates, only y is used in this branch, as the final cross
                    // move.
                    success = await Task.Factory.StartNew(() => _bjList.CrossingZoneGripperAndWait(cz_cz.Name, y, 100, 30f, 60));
                    if (!success)
                    {
                        Logger("机械手2横移失败！");
                        return;
                    }
                    Logger("机械手调试结果：" + (success ? "成功" : "失败"));
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Exceptions from any step, including First finding no matching axis, end here
                // with only the message logged.
                Logger("机械手调试异常：" + ex.Message);
            }
            finally
            {
                Busy = false;
            }
        }
    }
}
