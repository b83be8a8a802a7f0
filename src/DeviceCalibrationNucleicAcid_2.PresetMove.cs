/*
 * Handles the WPF button click that moves a PCR mechanism to a preset position and then to the
 * calibration state for one of four radio-selected presets. It reads target and offset values from
 * the chosen preset's text boxes, then takes one of two motion paths based on the arm combo box.
 * Each blocking driver move runs on a worker task and is awaited in sequence, and any failed step
 * prints a message and stops the run. The shared isStart flag blocks re-entry while a run is in
 * progress, and isOffsetMoved blocks a second offset run on the arm path.
 */
using DriverLibrary;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
        /// <summary>
        /// Async void handler. The UI stays responsive across each await, so the button can be
        /// clicked again mid-run; the isStart check below is what rejects those clicks.
        /// </summary>
        private async void btnNucleicLoss2Position_Click(object sender, RoutedEventArgs e)
        {
            // This check sits outside the try on purpose. Returning here skips the finally, so a
            // rejected click does not clear the flag that the running call still owns.
            if (isStart)
            {
                ViewPrint($"机构狗正在运行中，请稍候！");
                return;
            }

            try
            {
                // Every value starts at zero, so a field left empty or that fails to parse reaches
                // the motion code as 0 and not as garbage.
                float moveX = 0;
                float moveY = 0;
                float moveZ = 0;
                float moveR = 0;
                float offsetX = 0;
                float offsetY = 0;
                float offsetZ = 0;
                float offsetR = 0;
                bool result = false;

                //取料入盘
                string xMovePos = ""; string yMovePos = ""; string zMovePos = ""; string rMovePos = "";
                // These strings stay empty if no radio button is checked. action_mode then stays 0
                // and the empty-X check below stops the run.
                string xOffsetMovePos = ""; string yOffsetMovePos = ""; string zOffsetMovePos = ""; string rOffsetMovePos = "";
                {
                    ushort action_mode = 0; //1: tbXMovePos1\tbYMovePos1\tbZMovePos1 2: tbXMovePos2\tbYMovePos2\tbZMovePos2 3: tbXMovePos3\tbYMovePos3\tbZMovePos3 4: tbXMovePos4\tbYMovePos4\tbZMovePos4

                    // IsChecked is a nullable bool. The null test comes before the cast so an
                    // indeterminate state counts as not checked.
                    if (rbPos1.IsChecked != null && (bool)rbPos1.IsChecked)
                    {
                        action_mode = 1;
                        xMovePos = tbXMovePos1.Text; yMovePos = tbYMovePos1.Text; zMovePos = tbZMovePos1.Text; rMovePos = tbRMovePos1.Text;
                        xOffsetMovePos = tbOffsetXMovePos1.Text; yOffsetMovePos = tbOffsetYMovePos1.Text; zOffsetMovePos = tbOffsetZMovePos1.Text; rOffsetMovePos = tbOffsetRMovePos1.Text;
                    }
                    else if (rbPos2.IsChecked != null && (bool)rbPos2.IsChecked)
                    {
                        action_mode = 2;
                        xMovePos = tbXMovePos2.Text; yMovePos = tbYMovePos2.Text; zMovePos = tbZMovePos2.Text; rMovePos = tbRMovePos2.Text;
                        xOffsetMovePos = tbOffsetXMovePos2.Text; yOffsetMovePos = tbOffsetYMovePos2.Text; zOffsetMovePos = tbOffsetZMovePos2.Text; rOffsetMovePos = tbOffsetRMovePos2.Text;
                    }
                    else if (rbPos3.IsChecked != null && (bool)rbPos3.IsChecked)
                    {
                        action_mode = 3;
                        xMovePos = tbXMovePos3.Text; yMovePos = tbYMovePos3.Text; zMovePos = tbZMovePos3.Text; rMovePos = tbRMovePos3.Text;
                        xOffsetMovePos = tbOffsetXMovePos3.Text; yOffsetMovePos = tbOffsetYMovePos3.Text; zOffsetMovePos = tbOffsetZMovePos3.Text; rOffsetMovePos = tbOffsetRMovePos3.Text;
                    }
                    else if (rbPos4.IsChecked != null && (bool)rbPos4.IsChecked)
                    {
                        action_mode = 4;
                        xMovePos = tbXMovePos4.Text; yMovePos = tbYMovePos4.Text; zMovePos = tbZMovePos4.Text; rMovePos = tbRMovePos4.Text;
                        xOffsetMovePos = tbOffsetXMovePos4.Text; yOffsetMovePos = tbOffsetYMovePos4.Text; zOffsetMovePos = tbOffsetZMovePos4.Text; rOffsetMovePos = tbOffsetRMovePos4.Text;
                    }

                    // These returns happen before isStart is set. The finally still runs and
                    // writes false, which is harmless because the flag was already false.
                    if (string.IsNullOrEmpty(xMovePos))
                    {
                        ViewPrint($"移动位置X 不能为空！");
                        return;
                    }
                    if (string.IsNullOrEmpty(yMovePos))
                    {
                        ViewPrint($"移动位置Y 不能为空！");
                        return;
                    }
                    if (string.IsNullOrEmpty(zMovePos))
                    {
                        ViewPrint($"移动位置Z 不能为空！");
                        return;
                    }

                    // R is required only when the third arm entry (index 2) is selected. For other
                    // arms an empty R field parses to 0.
                    if (idArmComboBox.SelectedIndex == 2 && string.IsNullOrEmpty(rMovePos))
                    {
                        ViewPrint($"移动位置R 不能为空！");
                        return;
                    }

                    // Return values are ignored. Text such as "abc" leaves the target at 0 and the
                    // move still goes ahead with that value.
                    float.TryParse(xMovePos, out moveX);
                    float.TryParse(yMovePos, out moveY);
                    float.TryParse(zMovePos, out moveZ);
                    float.TryParse(rMovePos, out moveR);
                    float.TryParse(xOffsetMovePos, out offsetX);
                    float.TryParse(yOffsetMovePos, out offsetY);
                    float.TryParse(zOffsetMovePos, out offsetZ);
                    float.TryParse(rOffsetMovePos, out offsetR);
                    result = false;

                    // The busy flag is set only after validation passes. From here on, every exit
                    // path goes through the finally, which clears it.
                    isStart = true;


                    // SelectedIndex -1 (nothing selected) and 0 both take this branch. The
                    // AxisSets index is SelectedIndex + 1, so 0 maps to set 1 and -1 maps to set
                    // 0.
                    if (idArmComboBox.SelectedIndex < 1)
                    {
                        var axis = (AxisSet)PCR.AxisSets[idArmComboBox.SelectedIndex + 1];

                        if (axis == null)
                        {
                            ViewPrint($"轴初始化异常！");
                            return;
                        }

                        // The Robot Z position is read once, before any move, and compared with
                        // gripper.SafeZ further down.
                        var actAxisZ = Robot.Axes.First(a => a.Name == "Z");
                        var actZPos = actAxisZ.GetCurrentPosition();

                        var pcrZ = PCR.Axes.First(a => a.Name == "Z").GetCurrentPosition();
                        // Together these tests mean the PCR Z axis is lowered to 0 only when it is
                        // above 0.01. For example, 0.005 is left alone, while 3.2 moves to 0 at
                        // speed 100 with a 60 timeout.
                        if (pcrZ > 0 && Math.Abs(pcrZ) > 0.01)
                        {
                            result = PCR.MoveAxisAbsolute(axis.ZAxisName, 0, 100, true, 60);
                            if (!result)
                            {
                                ViewPrint($"机器狗[上料位]回安全位置失败。");
                                return;
                            }
                        }

                        // The R position is captured here, after the possible Z move and before
                        // any gripper or R move, so the SafeR comparison below uses this snapshot.
                        var actAxisR = PCR.Axes.First(a => a.Name == "R").GetCurrentPosition();
                        var gripper = (HXGripper)Robot.Device(axis.GripperName);

                        // The gripper is straightened and R and Z are brought to their safe values
                        // only when the target X lies beyond the gripper's SafeX. For example,
                        // with SafeX 200, a target of 250 takes this block and a target of 150
                        // skips it.
                        if (moveX > gripper.SafeX)
                        {
                            bool hasObject = false;
                            // hasObject is filled through ref. The gripper is re-angled only when
                            // the check call succeeds and actually reports an object held.
                            result = Robot.CheckObjectInHand(axis.GripperName, false, ref hasObject, true);
                            if (result && hasObject)
                            {
                                var gripAngleAxis = Robot.Axes.First(a => a.Name == "GanriperAngle");
                                // The angle counts as already straight within 0.1 either side of
                                // 0.
                                if (Math.Abs(gripAngleAxis.GetCurrentPosition()) > 0.1)
                                {//波样放抓手抓板[移动r轴回正]
                                    result = Robot.MoveAxisAbsolute(axis.GripperName, 0, 100, 30f, 10);
                                    if (!result)
                                    {
                                        ViewPrint($"机器狗[上料位]回安全位置失败。");
                                        return;
                                    }
                                }
                            }


                            // R uses a 0.01 tolerance and Z below uses 0.1. An R of 0.005 off
                            // SafeR is not moved, and the same holds for a Z of 0.05 off SafeZ.
                            if (Math.Abs(actAxisR - gripper.SafeR) > 0.01)
                            {
                                result = PCR.MoveAxisAbsolute(axis.RAxisName, gripper.SafeR, 100, true, 60);
                                if (!result)
                                {
                                    ViewPrint($"机器人[往左移动]失败[缓慢移动r至0度]。");
                                    return;
                                }
                            }
                            if (Math.Abs(actZPos - gripper.SafeZ) > 0.1)
                            {
                                result = Robot.MoveAxisAbsolute(axis.GripperName, gripper.SafeZ, 100, 0f, 60);
                                if (!result)
                                {
                                    ViewPrint($"机器人[往左移动]失败[移动z轴至上料初始位置]。");
                                    return;
                                }
                            }
                        }

                        // Each axis name in the set is turned into an axis object through GetAxis.
                        // The Z safety move runs only if at least one of them has "Claw" in its
                        // name.
                        var names = axis.AxisNames.Select(GetAxis).ToList();
                        var clawInfos = names.FindAll(a => a.Name.Contains("Claw"));

                        if (clawInfos.Count > 0)
                        {
                            // Task.Factory.StartNew runs the blocking driver call off the UI
                            // thread. Awaiting it keeps the steps strictly in order and returns to
                            // the UI context before ViewPrint.
                            result = await Task.Factory.StartNew(() => MoveArmToSafeZ(axis));
                            if (!result)
                            {
                                ViewPrint($"机构狗[上料位]回安全位置失败[Z轴]。");
                                return;
                            }
                        }

                        // The XY move always runs after the optional Z move, so the arm is raised
                        // before it travels sideways.
                        result = await Task.Factory.StartNew(() => MoveArmToSafeXY(axis));
                        if (!result)
                        {
                            ViewPrint($"机构狗[上料位]回安全位置失败[XY轴]。{(result ? "成功" : "失败")}");
                            return;
                        }

                        result = await Task.Factory.StartNew(() => MoveToSafePosition());
                        if (!result)
                        {
                            ViewPrint($"机构狗[上料位]回安全位置失败[XY轴]。{(result ? "成功" : "失败")}");
                            return;
                        }

                        // Throws if channel.SelectedIndex is outside ChannelNames. That exception
                        // is caught below and its message is printed for the operator.
                        string strAxis = axis.ChannelNames[channel.SelectedIndex];

                        // The channel name is chosen by the channel combo box index into this axis
                        // set's ChannelNames.
                        result = await Task.Factory.StartNew(() => MoveChannel(axis, strAxis));
                        if (!result)
                        {
                            ViewPrint($"机构狗[上料位]移动取料机构状态失败。{(result ? "成功" : "失败")}");
                            return;
                        }

                        // This line is reached only when every step succeeded, so it always prints
                        // the success text.
                        ViewPrint($"机构狗[上料位]回安全位置。{(result ? "成功" : "失败")}");
                    }
                    else
                    {
                        // Once an offset run has set this flag, every later click on this branch
                        // is refused until something clears isOffsetMoved.
                        if (isOffsetMoved)
                        {
                            ViewPrint($"机构狗已执行偏移移动，请先复位！");
                            return;
                        }

                        // This branch uses fixed axis sets 1 and 2 whatever arm is selected, and
                        // it stops if either set is null.
                        var axisArm = (AxisSet)PCR.AxisSets[1];
                        if (axisArm == null)
                        {
                            ViewPrint($"轴初始化异常！");
                            return;
                        }
                        var axisServer = (AxisSet)PCR.AxisSets[2];
                        if (axisServer == null)
                        {
                            ViewPrint($"轴初始化异常！");
                            return;
                        }

                        // Plate entries 18 and 22 ask for confirmation first. Cancel returns
                        // before any motion, and the finally then clears isStart.
                        if (listviewPlate.SelectedIndex == 18 || listviewPlate.SelectedIndex == 22)
                        {
                            if (MessageBox.Show(
                                "识别到当前取料位置为枪头取料位\r\n触发此操作将先回枪头取料安全位置，如果枪头架不在三轴缓慢运动取消本次操作\r\n您确定要执行此操作吗？",
                                "操作确认",
                                MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                                return;
                        }



                        var names = axisArm.AxisNames.Select(GetAxis).ToList();
                        // The Z safety move runs only when the set has at least one axis whose
                        // name contains "Arm".
                        var arms = names.FindAll(a => a.Name.Contains("Arm"));
                        if (arms.Count > 0)
                        {
                            var moveToSafe = await Task.Factory.StartNew(() => MoveArmToSafeZ(axisArm));
                            result = moveToSafe;
                            if (!result)
                            {
                                ViewPrint($"机构狗[上料位]回安全位置失败[Z轴]。");
                                return;
                            }
                        }


                        var actAxisZArm = PCR.Axes.First(a => a.Name == "Z");
                        var actZArmPos = actAxisZArm.GetCurrentPosition();
                        var posZ = actAxisZArm.GetSafePosition();
                        // The arm is raised to its safe height only when PCR Z sits above the safe
                        // position by more than 0.01. For example, with safe 10, a reading of 12.5
                        // moves and a reading of 9 does not.
                        if (actZArmPos > posZ && Math.Abs(actZArmPos - posZ) > 0.01)
                        {
                            result = await Task.Factory.StartNew(() => MoveArmToSafeHeight(axisArm));
                            if (!result)
                            {
                                ViewPrint($"机器狗[上料位]回安全位置失败。");
                                return;
                            }
                        }


                        // Unless the grab-hold box is checked (unchecked or null both count), X is
                        // repositioned first. Presets 1 and 2 go to the X safe position and
                        // presets 3 and 4 go to home.
                        if (chkIsGrabHold.IsChecked != true)
                        {
                            var paxisX = Robot.Axes.First(a => a.Name == "X");
                            var paxisXActPos = paxisX.GetCurrentPosition();

                            var posX = ((action_mode == 1 || action_mode == 2) ? paxisX.GetSafePosition() : paxisX.GetHomePosition());
                            if (Math.Abs(paxisXActPos - posX) > 0.01)
                            {
                                result = await Task.Factory.StartNew(() => MoveArmToX(axisArm, posX));
                                if (!result)
                                {
                                    ViewPrint($"机器狗[上料位]回安全位置[回实验单元X轴到原点前100mm位置]失败。");
                                    return;
                                }
                            }
                        }

                        // Any nonzero X or Y offset selects the double sequence. Z and R offsets
                        // alone do not. For example, offsets (0, 0, 5, 0) take the single sequence
                        // in the else branch.
                        if (offsetX != 0 || offsetY != 0)
                        {
                            // The flag is set before the first move, so it stays set even if a
                            // later step fails and returns early.
                            isOffsetMoved = true;

                            result = await Task.Factory.StartNew(() => MoveTipToPressPosition(axisArm));
                            if (!result)
                            {
                                ViewPrint($"机构狗[赛默飞枪头架取料位]安全位置失败[枪头至AUTO压合位置]。");
                                return;
                            }

                            // The offset path runs press position, init, state, and then the same
                            // three steps again in a different order: init, press, state.
                            result = await Task.Factory.StartNew(() => MoveToInitPosition(axisArm));
                            if (!result)
                            {
                                ViewPrint($"机构狗[赛默飞枪头架取料位]安全位置失败[回初始化位置]。");
                                return;
                            }

                            result = await Task.Factory.StartNew(() => MoveArmState(axisArm));
                            if (!result)
                            {
                                ViewPrint($"机构狗[上料位]移动机构状态失败。");
                                return;
                            }

                            result = await Task.Factory.StartNew(() => MoveToInitPosition(axisArm));
                            if (!result)
                            {
                                ViewPrint($"机构狗[赛默飞枪头架取料位]安全位置失败[回初始化位置]。");
                                return;
                            }

                            result = await Task.Factory.StartNew(() => MoveTipToPressPosition(axisArm));
                            if (!result)
                            {
                                ViewPrint($"机构狗[赛默飞枪头架取料位]安全位置失败[枪头至AUTO压合位置]。");
                                return;
                            }

                            result = await Task.Factory.StartNew(() => MoveArmState(axisArm));
                            if (!result)
                            {
                                ViewPrint($"机构狗[上料位]移动机构状态失败。");
                                return;
                            }

                        }
                        else
                        {
                            // With no X/Y offset, one pass of press position, init position and
                            // mechanism state is made, in that order.
                            result = await Task.Factory.StartNew(() => MoveTipToPressPosition(axisArm));
                            if (!result)
                            {
                                ViewPrint($"机构狗[赛默飞枪头架取料位]安全位置失败[枪头至AUTO压合位置]。");
                                return;
                            }

                            result = await Task.Factory.StartNew(() => MoveToInitPosition(axisArm));
                            if (!result)
                            {
                                ViewPrint($"机构狗[赛默飞枪头架取料位]安全位置失败[回初始化位置]。");
                                return;
                            }

                            result = await Task.Factory.StartNew(() => MoveArmState(axisArm));
                            if (!result)
                            {
                                ViewPrint($"机构狗[上料位]移动机构状态失败。");
                                return;
                            }
                        }

                        ViewPrint($"机构狗[上料位]回安全位置。{(result ? "成功" : "失败")}");
                    }
                }
            }
            catch (Exception ex)
            {
                // This catch covers a ChannelNames index out of range, First finding no axis with
                // the given name, and a failed cast of AxisSets or the gripper device. Only the
                // exception message is shown.
                ViewPrint($"机构狗运行异常，已中止：{ex.Message}");
            }
            finally
            {
                // The flag is cleared on success, on every early return inside the try, and after
                // an exception, so the next click can start a new run.
                isStart = false;
            }
        }
    }
}
