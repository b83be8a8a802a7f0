/*
 * Drives the selected arm to one of four stored test poses so the operator can check a motion by
 * hand. The handler takes the X/Y/Z/R text from the checked pose radio button, checks that it is
 * present and numeric, then branches on the arm combo box. Each branch first brings some Z and Y
 * axes to 0 or to a lower limit and sets the Guid1/Guid2 digital outputs, and only then commands
 * the target pose. Motion calls run through Task.Factory.StartNew and are awaited, so blocking
 * moves stay off the UI thread while messages and the isActionDebugging flag are handled back on
 * it. A failed step shows a message and ends the sequence.
 */
using System;
using System.Linq;
using System.Media;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLibrary;
using MahApps.Metro.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationHXFX.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationHXFX : UserControl
    {
        /// <summary>
        /// Runs the whole sequence for one click. It is async void, so no caller can observe a
        /// failure, and every exception has to be handled by the try/catch inside.
        /// </summary>
        private async void btnBeginToChangeToHXDPTXMoveA_Click(object sender, RoutedEventArgs e)
        {
            // This is a re-entrancy guard: a click while a sequence is running only shows a
            // message. The return sits before the try, so the finally does not clear the flag that
            // the running sequence still holds.
            if (this.isActionDebugging)
            {
                MessageBoxWindow.ShowMessageBoxWithWaitSeconds("正在进行动作调试，请稍后~");
                return;
            }
            try
            {
                // The flag is set inside the try so that every later return, including the
                // validation returns, passes through finally and clears it again.
                this.isActionDebugging = true;
                float X = 0.0f;
                float Y = 0.0f;
                float Z = 0.0f;
                float R = 0.0f;
                string x = "";
                string y = "";
                string z = "";
                string r = "";
                // pos records the chosen pose from 1 to 4. It stays 0 only when no radio button is
                // checked; then x is empty and the X message ends the run, so code after
                // validation only sees 1 to 4.
                int pos = 0;

                // The radio buttons are tested in order, so the first checked one wins. IsChecked
                // is a nullable bool, which is why it is tested for null before reading Value.
                if (rbPos1.IsChecked != null && rbPos1.IsChecked.Value == true)
                {
                    pos = 1;
                    x = tbXMovePos1.Text;
                    y = tbYMovePos1.Text;
                    z = tbZMovePos1.Text;
                    r = tbRMovePos1.Text;
                }
                else if (rbPos2.IsChecked != null && rbPos2.IsChecked.Value == true)
                {
                    pos = 2;
                    x = tbXMovePos2.Text;
                    y = tbYMovePos2.Text;
                    z = tbZMovePos2.Text;
                    r = tbRMovePos2.Text;
                }
                else if (rbPos3.IsChecked != null && rbPos3.IsChecked.Value == true)
                {
                    pos = 3;
                    x = tbXMovePos3.Text;
                    y = tbYMovePos3.Text;
                    z = tbZMovePos3.Text;
                    r = tbRMovePos3.Text;
                }
                else if (rbPos4.IsChecked != null && rbPos4.IsChecked.Value == true)
                {
                    pos = 4;
                    x = tbXMovePos4.Text;
                    y = tbYMovePos4.Text;
                    z = tbZMovePos4.Text;
                    r = tbRMovePos4.Text;
                }

                // R is required only for combo index 4 (arm 5), the one arm that uses R. When R is
                // blank, TryParse leaves it at 0.
                if (string.IsNullOrEmpty(x))
                {
                    MessageBoxWindow.ShowMessageBoxWithWaitSeconds("X轴移动位姿未设置，请设置后再执行动作调试！"); return;
                }
                else if (string.IsNullOrEmpty(y))
                {
                    MessageBoxWindow.ShowMessageBoxWithWaitSeconds("Y轴移动位姿未设置，请设置后再执行动作调试！"); return;
                }
                else if (string.IsNullOrEmpty(z))
                {
                    MessageBoxWindow.ShowMessageBoxWithWaitSeconds("Z轴移动位姿未设置，请设置后再执行动作调试！"); return;
                }
                else if (idArmComboBox.SelectedIndex == 4 && string.IsNullOrEmpty(r))
                {
                    MessageBoxWindow.ShowMessageBoxWithWaitSeconds("R轴移动位姿未设置，请设置后再执行动作调试！"); return;
                }

                // Text that is present but not a number is rejected before the arm moves; R is
                // checked only for index 4, the one arm that uses it, and stays 0 otherwise.
                if (!float.TryParse(x, out X) || !float.TryParse(y, out Y) || !float.TryParse(z, out Z)
                    || (!float.TryParse(r, out R) && idArmComboBox.SelectedIndex == 4))
                {
                    MessageBoxWindow.ShowMessageBoxWithWaitSeconds("移动位姿格式错误，请检查后再执行动作调试！"); return;
                }

                bool ret = false;

                // SelectedIndex + 1 is the arm number. This branch covers arms 1 and 2, each moved
                // through its own axis set from GetAxisSet.
                if (idArmComboBox.SelectedIndex + 1 < 3)
                {
                    int armId = idArmComboBox.SelectedIndex + 1;
                    AxisSet armSetA = armId == 1 ? AXIsNameSetA : AXIsNameSetB;
                    AxisSet armSet = this.idAxis.GetAxisSet(armId);
                    // Z is brought to 0 first whenever it is more than 0.01 away from 0 in either
                    // direction. For example, -0.5 or 0.5 causes a move, but 0.005 does not.
                    float zCurrent = ToHXFXCoordinate(this.idAxis.Axes.First(a => a.AxisIndex == armSet.ZIndex));
                    if (Math.Abs(zCurrent) > 0.01f)
                    {
                        ret = await Task.Factory.StartNew(() => this.MoveOneAxis(this.idAxis, armSet.ZIndex, 0f));
                        if (!ret)
                        {
                            MessageBoxWindow.ShowMessageBoxWithWaitSeconds("执行A轴移动指令失败。");
                            return;
                        }
                    }
                    // The outputs are rewritten only when they are not already Guid1 on and Guid2
                    // off. Both DXChangeStatus calls always run because & does not short-circuit,
                    // and ret is true only if both succeed.
                    this.idAxis.GetDO("Guid1", out bool workReady, true);
                    this.idAxis.GetDO("Guid2", out bool safeStatus, true);
                    if (!workReady || safeStatus)
                    {
                        ret = DXChangeStatus(idAxis, "Guid1", true);
                        ret = ret & DXChangeStatus(idAxis, "Guid2", false);
                        if (!ret)
                        {
                            MessageBoxWindow.ShowMessageBoxWithWaitSeconds("执行吸嘴X旋转指令失败。");
                            return;
                        }
                    }
                    float yCurrent = ToHXFXCoordinate(this.idAxis.Axes.First(a => a.AxisIndex == armSet.YIndex));
                    // Unlike Z, Y is sent to 0 only when it is positive. A Y of 3 is driven back
                    // to 0, while -3 is left where it is.
                    if (yCurrent > 0f && Math.Abs(yCurrent) > 0.01)
                    {
                        ret = await Task.Factory.StartNew(() => this.MoveOneAxis(this.idAxis, armSet.YIndex, 0f));
                        if (!ret)
                        {
                            MessageBoxWindow.ShowMessageBoxWithWaitSeconds("执行A轴移动指令失败。");
                            return;
                        }

                    }
                    // MoveToPos receives the arm's axis set and the three targets. R is parsed but
                    // not passed for these arms.
                    ret = await Task.Factory.StartNew(() => this.MoveToPos(armSet, X, Y, Z));
                    if (!ret)
                    {
                        // ret is false at this point, so this message always reads as a failure.
                        // The same interpolation after the block always reads as a success.
                        MessageBoxWindow.ShowMessageBoxWithWaitSeconds($"动作调试{(ret == true ? "成功" : "失败")}！");
                        return;
                    }
                    MessageBoxWindow.ShowMessageBoxWithWaitSeconds($"动作调试{(ret == true ? "成功" : "失败")}！");
                }
                else if (idArmComboBox.SelectedIndex + 1 == 3)
                {
                    // Arm 3 sets the outputs before any axis moves. It then clears axes 2 and 1 by
                    // fixed index rather than through armSet.
                    int armId = idArmComboBox.SelectedIndex + 1;
                    AxisSet armSetB = armId == 1 ? AXIsNameSetA : AXIsNameSetB;
                    AxisSet armSet = this.idAxis.GetAxisSet(armId);
                    this.idAxis.GetDO("Guid1", out bool workReady, true);
                    this.idAxis.GetDO("Guid2", out bool safeStatus, true);
                    if (!workReady || safeStatus)
                    {
                        ret = DXChangeStatus(idAxis, "Guid1", true);
                        ret = ret & DXChangeStatus(idAxis, "Guid2", false);
                        if (!ret)
                        {
                            MessageBoxWindow.ShowMessageBoxWithWaitSeconds("执行吸嘴X旋转指令失败。");
                            return;
                        }
                    }
                    // Axis 2 is handled before axis 1. Each goes to 0 only when it is positive and
                    // above 0.01.
                    float current = ToHXFXCoordinate(this.idAxis.Axes.First(a => a.AxisIndex == 2));
                    if (current > 0f && Math.Abs(current) > 0.01)
                    {
                        ret = await Task.Factory.StartNew(() => this.MoveOneAxis(this.idAxis, 2, 0f));
                        if (!ret)
                        {
                            MessageBoxWindow.ShowMessageBoxWithWaitSeconds("执行A轴移动指令失败。");
                            return;
                        }
                    }
                    current = ToHXFXCoordinate(this.idAxis.Axes.First(a => a.AxisIndex == 1));
                    if (current > 0f && Math.Abs(current) > 0.01)
                    {
                        ret = await Task.Factory.StartNew(() => this.MoveOneAxis(this.idAxis, 1, 0f));
                        if (!ret)
                        {
                            MessageBoxWindow.ShowMessageBoxWithWaitSeconds("执行A轴移动指令失败。");
                            return;
                        }
                    }
                    ret = await Task.Factory.StartNew(() => this.MoveToPos(armSet, X, Y, Z));
                    if (!ret)
                    {
                        MessageBoxWindow.ShowMessageBoxWithWaitSeconds($"动作调试{(ret == true ? "成功" : "失败")}！");
                        return;
                    }

                    // After the move the outputs are switched the opposite way, Guid1 off and
                    // Guid2 on. Any branch that runs next will see this state and rewrite it
                    // before its own move.
                    ret = DXChangeStatus(idAxis, "Guid1", false);
                    ret = ret & DXChangeStatus(idAxis, "Guid2", true);
                    if (!ret)
                    {
                        MessageBoxWindow.ShowMessageBoxWithWaitSeconds("执行吸嘴X旋转指令失败。");
                        return;
                    }
                    MessageBoxWindow.ShowMessageBoxWithWaitSeconds(
                        $"动作调试{(ret == true ? "成功" : "失败")}！");
                }
                else if (idArmComboBox.SelectedIndex + 1 == 4)
                {
                    // Arm 4 needs the axis sets of arms 1 to 4. If any of them is null, the run
                    // stops before anything moves, since arms 1 and 2 supply Z indices below and
                    // arm 4 supplies X, Y, Z and R indices.
                    AxisSet armSet1 = this.idAxis.GetAxisSet(1);
                    if (armSet1 == null)
                    {
                        MessageBoxWindow.ShowMessageBoxWithWaitSeconds("机械手参数异常，请重新连接设备之后再使用~");
                        return;
                    }
                    AxisSet armSet2 = this.idAxis.GetAxisSet(2);
                    if (armSet2 == null)
                    {
                        MessageBoxWindow.ShowMessageBoxWithWaitSeconds("机械手参数异常，请重新连接设备之后再使用~");
                        return;
                    }
                    AxisSet armSet3 = this.idAxis.GetAxisSet(3);
                    if (armSet3 == null)
                    {
                        MessageBoxWindow.ShowMessageBoxWithWaitSeconds("机械手参数异常，请重新连接设备之后再使用~");
                        return;
                    }
                    AxisSet armSet4 = this.idAxis.GetAxisSet(4);
                    if (armSet4 == null)
                    {
                        MessageBoxWindow.ShowMessageBoxWithWaitSeconds("机械手参数异常，请重新连接设备之后再使用~");
                        return;
                    }
                    // Arm 1's Z and then arm 2's Z are brought to 0 when above 0.01. A negative
                    // value is left unchanged.
                    float zSet1 = ToHXFXCoordinate(this.idAxis.Axes.First(a => a.AxisIndex == armSet1.ZIndex));
                    if (zSet1 > 0f && Math.Abs(zSet1) > 0.01)
                    {
                        ret = await Task.Factory.StartNew(() => this.MoveOneAxis(this.idAxis, armSet1.ZIndex, 0f));
                        if (!ret)
                        {
                            MessageBoxWindow.ShowMessageBoxWithWaitSeconds("执行A轴移动指令失败。");
                            return;
                        }
                    }
                    float zSet2 = ToHXFXCoordinate(this.idAxis.Axes.First(a => a.AxisIndex == armSet2.ZIndex));
                    if (zSet2 > 0f && Math.Abs(zSet2) > 0.01)
                    {
                        ret = await Task.Factory.StartNew(() => this.MoveOneAxis(this.idAxis, armSet2.ZIndex, 0f));
                        if (!ret)
                        {
                            MessageBoxWindow.ShowMessageBoxWithWaitSeconds("执行B轴移动指令失败。");
                            return;
                        }
                    }
                    // This is the same output check as the other branches. It runs after arms 1
                    // and 2 are cleared and before arm 4 itself moves.
                    this.idAxis.GetDO("Guid1", out bool workReady, true);
                    this.idAxis.GetDO("Guid2", out bool safeStatus, true);
                    if (!workReady || safeStatus)
                    {
                        ret = DXChangeStatus(idAxis, "Guid1", true);
                        ret = ret & DXChangeStatus(idAxis, "Guid2", false);
                        if (!ret)
                        {
                            MessageBoxWindow.ShowMessageBoxWithWaitSeconds("执行吸嘴X旋转指令失败。");
                            return;
                        }
                    }
                    // Arm 4's Z goes to its axis MinPosition, not to 0, and only when it is above
                    // that limit. With MinPosition -10, a Z of 5 moves to -10, while a Z of -9.995
                    // stays.
                    HXAxis zAxis4 = this.idAxis.Axes.First(a => a.AxisIndex == armSet4.ZIndex);
                    float zSet4 = ToHXFXCoordinate(zAxis4);
                    float zSafe4 = zAxis4.MinPosition;
                    if (zSet4 > zSafe4 && Math.Abs(zSet4 - zSafe4) > 0.01)
                    {
                        ret = await Task.Factory.StartNew(() => this.MoveOneAxis(this.idAxis, armSet4.ZIndex, zSafe4));
                        if (!ret)
                        {
                            MessageBoxWindow.ShowMessageBoxWithWaitSeconds("执行B轴移动指令失败。");
                            return;
                        }
                    }
                    // Unless the grab-hold box is checked, the gripper is set before the arm
                    // travels. A null IsChecked counts as unchecked.
                    if (!(chkIsGrabHold.IsChecked.HasValue && chkIsGrabHold.IsChecked.Value))
                    {
                        // The grab axis is looked up on grips1 by armSet4.RIndex, not on
                        // idAxis.
                        HXAxis grabAxis = this.grips1.Axes.First(a => a.AxisIndex == armSet4.RIndex);
                        float grabCurrent = ToHXFXCoordinate(grabAxis);
                        // Poses 1 and 2 drive the gripper to its MinPosition and poses 3 and 4 to
                        // its MaxPosition. The move is skipped when the gripper is already within
                        // 0.01 of that limit.
                        float grabTarget = (pos == 1 || pos == 2) ? grabAxis.MinPosition : grabAxis.MaxPosition;
                        if (Math.Abs(grabCurrent - grabTarget) > 0.01)
                        {
                            ret = await Task.Factory.StartNew(() => this.MoveOneAxis(this.grips1, armSet4.RIndex, grabTarget));
                            if (!ret)
                            {
                                MessageBoxWindow.ShowMessageBoxWithWaitSeconds("执行吸嘴X旋转指令失败。");
                                return;
                            }
                        }
                    }
                    // X and then Y run in one task, and && skips Y when the X move fails. Z is
                    // sent only after both succeed, so arm 4 reaches the X/Y point before Z goes
                    // to its target.
                    ret = await Task.Factory.StartNew(() => this.MoveOneAxis(this.idAxis, armSet4.XIndex, X) && this.MoveOneAxis(this.idAxis, armSet4.YIndex, Y));
                    if (!ret)
                    {
                        MessageBoxWindow.ShowMessageBoxWithWaitSeconds("执行B轴移动指令失败。");
                        return;
                    }
                    ret = await Task.Factory.StartNew(() => this.MoveOneAxis(this.idAxis, armSet4.ZIndex, Z));
                    if (!ret)
                    {
                        MessageBoxWindow.ShowMessageBoxWithWaitSeconds("执行B轴移动指令失败。");
                        return;
                    }
                    MessageBoxWindow.ShowMessageBoxWithWaitSeconds(
                        $"动作调试{(ret == true ? "成功" : "失败")}！");
                }
                else if (idArmComboBox.SelectedIndex + 1 == 5)
                {
                    // Arm 5 is the only arm whose R target is commanded. Its axis set is
                    // null-checked like arm 4's sets.
                    AxisSet armSetA = this.idAxis.GetAxisSet(5);
                    if (armSetA == null)
                    {
                        MessageBoxWindow.ShowMessageBoxWithWaitSeconds("机械手参数异常，请重新连接设备之后再使用~");
                        return;
                    }
                    // Arm 5's Y and Z are both read from idAxis. Y uses a coarser 0.1 tolerance
                    // than Z's 0.01.
                    var ycurrent = ToHXFXCoordinate(this.idAxis.Axes.First(a => a.AxisIndex == armSetA.YIndex));
                    // Here Y is cleared first, and values of both signs count. For example, a Y of
                    // -0.05 stays, while -0.2 is driven to 0.
                    if (Math.Abs(ycurrent) > 0.1)
                    {
                        ret = await Task.Factory.StartNew(() => this.MoveOneAxis(this.idAxis, armSetA.YIndex, 0f));
                        if (!ret)
                        {
                            MessageBoxWindow.ShowMessageBoxWithWaitSeconds("执行A轴移动指令失败。");
                            return;
                        }
                    }

                    var zcurrent = ToHXFXCoordinate(this.idAxis.Axes.First(a => a.AxisIndex == armSetA.ZIndex));
                    // Z is cleared after Y for this arm, the reverse of the order used for arms 1
                    // and 2.
                    if (Math.Abs(zcurrent) > 0.01)
                    {
                        ret = await Task.Factory.StartNew(() => this.MoveOneAxis(this.idAxis, armSetA.ZIndex, 0f));
                        if (!ret)
                        {
                            MessageBoxWindow.ShowMessageBoxWithWaitSeconds("执行A轴移动指令失败。");
                            return;
                        }
                    }

                    // R is driven only after the X/Y/Z move completes. It is a separate step, and
                    // its failure shows the rotation message.
                    ret = await Task.Factory.StartNew(() => this.MoveToPos(armSetA, X, Y, Z));
                    if (!ret)
                    {
                        MessageBoxWindow.ShowMessageBoxWithWaitSeconds("执行A轴移动指令失败。");
                        return;
                    }
                    ret = await Task.Factory.StartNew(() => this.MoveOneAxis(this.idAxis, armSetA.RIndex, R));
                    if (!ret)
                    {
                        MessageBoxWindow.ShowMessageBoxWithWaitSeconds("执行吸嘴X旋转指令失败。");
                        return;
                    }

                    MessageBoxWindow.ShowMessageBoxWithWaitSeconds(
                        $"动作调试{(ret == true ? "成功" : "失败")}！");
                }
            }
            catch (Exception ex)
            {
                // Awaiting a faulted task rethrows its exception at the await, so errors raised
                // inside MoveOneAxis, MoveToPos or the axis lookups also end here with their
                // message.
                MessageBoxWindow.ShowMessageBoxWithWaitSeconds(ex.Message);
            }
            finally
            {
                // Runs after the catch too, so an exception anywhere, including First() not
                // finding an axis, ends the run with its message and re-enables the button.
                this.isActionDebugging = false;
            }
        }
    }
}
