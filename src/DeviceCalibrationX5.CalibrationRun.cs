/*
 * Handles the calibration button for one arm or a pair of arms. It reads a target X/Y/Z/R from
 * whichever of four position radio buttons is checked, checks and parses the text, and stores the
 * point in calibrationTarget. It then runs one of two sequences of axis moves, chosen by
 * idArmComboBox. Each long move runs through Task.Factory.StartNew and is awaited, so the UI
 * thread stays free between steps. The first failed step shows a message and ends the run, and
 * isCalibrating blocks a second start until the run finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLibrary;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationX5 : UserControl
    {
        /// <summary>
        /// The handler is async void, so nothing awaits it. Every exception, including those
        /// rethrown by the awaited tasks, has to be caught by the catch below or it would escape to
        /// the dispatcher.
        /// </summary>
        private async void Calibration(Object sender, RoutedEventArgs e)
        {
            // This check sits outside the try on purpose: returning here skips the finally, so a
            // second click cannot clear the flag of the run already in progress.
            if (isCalibrating)
            {
                ShowMsgBox("正在运行中，请勿重复启动");
                return;
            }

            try
            {
                float x=0, y=0, z=0, r=0;
                int posIndex = 0;
                string xStr = "", yStr = "", zStr = "", rStr = "";

                // The first checked radio button wins. If none is checked, posIndex stays 0 and
                // all strings stay empty, so the X check below ends the run.
                if (rbPos1.IsChecked.HasValue && rbPos1.IsChecked.Value)
                {
                    posIndex = 1;
                    xStr = tbXMovePos1.Text;
                    yStr = tbYMovePos1.Text;
                    zStr = tbZMovePos1.Text;
                    rStr = tbRMovePos1.Text;
                }
                else if (rbPos2.IsChecked.HasValue && rbPos2.IsChecked.Value)
                {
                    posIndex = 2;
                    xStr = tbXMovePos2.Text;
                    yStr = tbYMovePos2.Text;
                    zStr = tbZMovePos2.Text;
                    rStr = tbRMovePos2.Text;
                }
                else if (rbPos3.IsChecked.HasValue && rbPos3.IsChecked.Value)
                {
                    posIndex = 3;
                    xStr = tbXMovePos3.Text;
                    yStr = tbYMovePos3.Text;
                    zStr = tbZMovePos3.Text;
                    rStr = tbRMovePos3.Text;
                }
                else if (rbPos4.IsChecked.HasValue && rbPos4.IsChecked.Value)
                {
                    posIndex = 4;
                    xStr = tbXMovePos4.Text;
                    yStr = tbYMovePos4.Text;
                    zStr = tbZMovePos4.Text;
                    rStr = tbRMovePos4.Text;
                }

                if (string.IsNullOrEmpty(xStr))
                {
                    ShowMsgBox("X轴的移动位置为空");
                    return;
                }
                if (string.IsNullOrEmpty(yStr))
                {
                    ShowMsgBox("Y轴的移动位置为空");
                    return;
                }
                if (string.IsNullOrEmpty(zStr))
                {
                    ShowMsgBox("Z轴的移动位置为空");
                    return;
                }

                // R is only required when the third arm entry (index 2) is selected. The other
                // selections may leave R blank.
                if (idArmComboBox.SelectedIndex == 2 && string.IsNullOrEmpty(rStr))
                {
                    ShowMsgBox("臂二出管的R轴的移动位置为空");
                    return;
                }

                // Non-numeric text stops the run. An empty R is allowed where R is not required
                // and is read as 0.
                if (!float.TryParse(xStr, out x) || !float.TryParse(yStr, out y) || !float.TryParse(zStr, out z)
                    || (!float.TryParse(rStr, out r) && !string.IsNullOrEmpty(rStr)))
                {
                    ShowMsgBox("移动位置不是有效数字,停止标定");
                    return;
                }
                // The target is stored before any motion and is not cleared if a later step fails.
                calibrationTarget = new Point3D(x, y, z, r);

                bool ret = false;

                // The flag is set only after all input checks pass. From here on, every return is
                // inside the try, so the finally always resets it.
                isCalibrating = true;
                // Both no selection (-1) and index 0 take this branch. GetAxisSet then receives 0
                // or 1; indexes 1 and 2 go to the two-set branch below.
                if (idArmComboBox.SelectedIndex <= 0)
                {
                    #region 臂一出管
                    AxisSet set = axisDriver.GetAxisSet(idArmComboBox.SelectedIndex + 1);
                    if (set == null)
                    {
                        ShowMsgBox("未获取到AxisSet");
                        return;
                    }

                    // First throws when no axis has the given name. The catch turns that into a
                    // stop message.
                    HXAxis tAx = deviceDriver.Axes.First(o => o.Name == set.Axes.Last());
                    float tAxPos = Calibration_GetAxisPos_Act(tAx);

                    HXAxis tAxZ = axisDriver.Axes.First(o => o.Name == set.Axes[2]);
                    float oldzPos = Calibration_GetAxisPos_Act(tAxZ);
                    // The Z axis is moved back to 0 only when it is above 0 and more than 0.01
                    // away. A Z at or below 0 is left where it is.
                    if (oldzPos > 0 && (Math.Abs(oldzPos) > 0.01))
                    {
                        ret = Calibration_MoveUntilAxisIsReady(axisDriver, set.Axes[2], 0, 100, true, 60);
                        if (!ret) { ShowMsgBox("X轴运动Z轴未回零,停止标定"); return; }
                    }

                    HXAxis grpXAx = axisDriver.Axes.First(o => o.Name == set.Axes[0]);
                    float oldGrpXPos = Calibration_GetAxisPos_Act(grpXAx);

                    // The fourth axis name in the set doubles as the gripper name and, further
                    // down, as the name of the gripper's R axis.
                    string grpName = set.Axes[3];
                    HXGripper grp = GetGripper(deviceDriver, grpName);
                    // The gripper preparation steps run only when the target X lies past the
                    // gripper's safe X position.
                    if (x > grp.GetSafeXPos())
                    {
                        bool checkret = false;
                        // If the in-hand check itself returns false, the R reset is skipped but
                        // the run continues.
                        ret = deviceDriver.CheckObjectInHand(grpName, false, ref checkret, true);
                        if (ret && checkret)
                        {
                            HXAxis grpRAx = deviceDriver.Axes.First(o => o.Name == grpName);
                            // The R axis is returned to 0 only when it is more than 0.1 from 0.
                            if (Math.Abs(Calibration_GetAxisPos_Act(grpRAx)) > 0.1)
                            {
                                ret = deviceDriver.UR_MoveUntilAxisIsReady(grpName, 0, 100, 30, 10);
                                if (!ret) { ShowMsgBox("X轴运动夹爪R轴未回零,停止标定"); return; }
                            }
                        }

                        // 抓手回到母料框
                        if (Math.Abs(oldGrpXPos - grp.GetHomeXPos()) > 0.01)
                        {
                            // The tolerance is 0.01 here but 0.1 for the work-position check
                            // below, so small X offsets trigger a move where larger last-axis
                            // offsets do not.
                            ret = Calibration_MoveUntilAxisIsReady(axisDriver, set.Axes[0], grp.GetHomeXPos(), 100, true, 60);
                            if (!ret) { ShowMsgBox("夹爪的X轴回母料框失败,停止标定"); return; }
                        }

                        // X轴运动到位置
                        if (Math.Abs(tAxPos - grp.GetWorkXPos()) > 0.1)
                        {
                            ret = deviceDriver.UR_MoveUntilAxisIsReady(grpName, grp.GetWorkXPos(), 100, 0, 60);
                            if (!ret) { ShowMsgBox("X轴运动到目的地失败,停止标定"); return; }
                        }
                    }

                    //取出轴名称
                    List<HXAxis> axes = AxisBaseAccess.GetAllAxes(set).Select(o => deviceDriver.GetAxis(o)).ToList();

                    //找出已有的，看是否需要移动
                    List<HXAxis> axesFound = axes.FindAll(o => o.Enable == true);
                    // Only enabled axes of the set are moved. When none are enabled the step is
                    // skipped rather than treated as a failure.
                    if (axesFound.Count > 0)
                    {
                        ret = await Task<bool>.Factory.StartNew(() => Calibration_AxisMove(deviceDriver, axesFound, 100, 60));
                        if (!ret)
                        {
                            ShowMsgBox("运动Axes轴失败,停止标定");
                            return;
                        }
                    }
                    ret= await Task.Factory.StartNew(() => Calibration_XMove(set));
                    if (!ret)
                    {
                        // ret is always false here, so this message always reads as failure. The Z
                        // step below does the same with its own axis name.
                        ShowMsgBox("1,标定系统：X轴设置" + (ret ? "成功" : "失败"));
                        return;
                    }

                    ret = await Task.Factory.StartNew(() => Calibration_ZMove(set));
                    if (!ret)
                    {
                        ShowMsgBox("1,标定系统：Z轴设置" + (ret ? "成功" : "失败"));
                        return;
                    }

                    // The locator axis is counted from the end of the set. With five axes and
                    // channel index 1, index = 5 - 1 - 1 = 3. With no channel selected (-1), index
                    // equals Length, and the resulting out-of-range exception reaches the catch.
                    int index = set.Axes.Length - channel.SelectedIndex - 1;
                    string locatorAxis = set.Axes[index];
                    ret = await Task.Factory.StartNew(() => Calibration_Position1_CorrectPos(set, locatorAxis));
                    if (!ret)
                    {
                        ShowMsgBox("运动轴定位失败,停止标定" + (ret ? "成功" : "失败"));
                        return;
                    }
                    // This line is reached only when every step succeeded, so it always reports
                    // success.
                    ShowMsgBox("标定系统：轴定位" + (ret ? "成功" : "失败"));
                    #endregion
                }
                else
                {
                    #region 臂二取管
                    // The two-set path needs both sets 1 and 2 to exist before it starts. All
                    // moves below are driven from set 1.
                    AxisSet set1 = axisDriver.GetAxisSet(1);
                    if (set1 == null)
                    {
                        ShowMsgBox("未获取到AxisSet");
                        return;
                    }
                    AxisSet set2 = axisDriver.GetAxisSet(2);
                    if (set2 == null)
                    {
                        ShowMsgBox("未获取到AxisSet");
                        return;
                    }

                    List<HXAxis> axes = AxisBaseAccess.GetAllAxes(set1).Select(o => deviceDriver.GetAxis(o)).ToList();

                    //找出已有的，看是否需要移动
                    List<HXAxis> axesFound = axes.FindAll(o => o.Enable == true);
                    if (axesFound.Count > 0)
                    {
                        ret = await Task<bool>.Factory.StartNew(() => Calibration_AxisMove(deviceDriver, axesFound, 100, 60));
                        if (!ret)
                        {
                            ShowMsgBox("运动Axes轴失败,停止标定");
                            return;
                        }
                    }

                    HXAxis org1SetZAx = axisDriver.Axes.First(o => o.Name == set1.Axes[2]);
                    float oldz = Calibration_GetAxisPos_Act(org1SetZAx);
                    float defaultZ = Calibration_GetAxisDefaultPos(org1SetZAx);
                    // Z is moved only when it sits above its default position by more than 0.01.
                    // This step uses the single-axis overload with a limit of 30 instead of 60.
                    if (oldz > defaultZ && Math.Abs(oldz - defaultZ) > 0.01)
                    {
                        ret = await Task<bool>.Factory.StartNew(() => Calibration_AxisMove(axisDriver, org1SetZAx, 100, 30));
                        if (!ret)
                        {
                            ShowMsgBox("X轴运动Z轴未回零,停止标定");
                            return;
                        }
                    }

                    // A null IsChecked counts as unchecked, so the Z preparation runs unless the
                    // box is explicitly checked.
                    if ((chkIsGrabHold.IsChecked.HasValue && chkIsGrabHold.IsChecked.Value)==false)
                    {
                        HXAxis zOrgAx = deviceDriver.Axes.First(o => o.Name == set1.Axes[2]);
                        float zOrgAxPos = Calibration_GetAxisPos_Act(zOrgAx);
                        // posIndex is 1 to 4 here, because an unchecked selection was rejected
                        // earlier. Positions 1 and 2 compare Z with its default position;
                        // positions 3 and 4 compare it with its maximum.
                        float orgZotherZ = posIndex == 1 || posIndex == 2 ? Calibration_GetAxisDefaultPos(zOrgAx) : Calibration_GetAxisMaxPos(zOrgAx);
                        if (Math.Abs(zOrgAxPos - orgZotherZ) > 0.01)
                        {
                            ret = await Task.Factory.StartNew(() => Calibration_ZMove(deviceDriver, set1));
                            if (!ret)
                            {
                                ShowMsgBox($"臂二或者出管的Z轴运动失败,停止标定");
                                return;
                            }
                        }
                    }

                    // Plate entry 36 moves Z before Y. Every other entry moves Y before Z, through
                    // the same two helpers with the same arguments.
                    if (listviewPlate.SelectedIndex == 36)//八管标定流程
                    {
                        ret = await Task.Factory.StartNew(()=>Calibration_SpitArmZMove(set1, 1));
                        if (!ret)
                        {
                            ShowMsgBox($"八管标定-取管Z轴运动失败,停止标定");
                            return;
                        }

                        ret = await Task.Factory.StartNew(() => Calibration_SpitArmYMove(set1,  1));
                        if (!ret)
                        {
                            ShowMsgBox("八管标定-取管Y轴运动失败,停止标定");
                            return;
                        }
                    }
                    else//除八管外的标定流程
                    {
                        ret = await Task.Factory.StartNew(()=>Calibration_SpitArmYMove(set1, 1 ));
                        if (!ret)
                        {
                            ShowMsgBox("八管标定-取管Y轴运动失败,停止标定");
                            return;
                        }

                        ret = await Task.Factory.StartNew(()=>Calibration_SpitArmZMove(set1, 1));
                        if (!ret)
                        {
                            ShowMsgBox("八管标定-取管Z轴运动失败,停止标定");
                            return;
                        }
                    }

                    // This step runs after both orderings.
                    ret = await Task.Factory.StartNew(()=>Calibration_SpitArmOtherZMove(axisDriver, set1));
                    if (!ret)
                    {
                        ShowMsgBox("非八管标定-取管其它轴Z轴运动失败,停止标定");
                        return;
                    }
                    // As in the other branch, this line is reached only on success.
                    ShowMsgBox($"标定系统：轴定位" + (ret ? "成功" : "失败"));
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the awaited tasks arrive here too, because await rethrows them
                // on the UI thread, so the message box runs on the thread that owns the control.
                ShowMsgBox("标定异常,停止标定：" + ex.Message);
            }
            finally
            {
                // The flag is reset on every return inside the try, on exceptions, and on normal
                // completion, so the button can be used again.
                isCalibrating = false;
            }
        }
    }
}
