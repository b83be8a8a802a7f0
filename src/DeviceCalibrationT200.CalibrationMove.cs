/*
 * Drives one arm to one of four entered calibration positions when the move is clicked. The
 * checked radio button picks which text boxes supply X, Y, Z and R, and that text is checked and
 * parsed. The arm combo box then chooses between a Z-only move and a full sequence on axis set 1,
 * which first retracts X, lifts the up-down axis and positions the gripper, then moves X, gripper
 * and Z. Each blocking axis move after the checks, except one, runs on a worker task and is
 * awaited, so the UI stays responsive while isBUSY refuses a second click.
 */
using DataRWDalDrive;
using DriverLib.Engine;
using DriverLibrary;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;


namespace DriverTest.UIView
{
    //// <summary>
    /// DeviceCalibrationT200.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT200 : UserControl
    {
        /// <summary>
        /// Handles the calibration move click. It is async void, so it must never throw. The catch
        /// below shows every exception, and the finally always clears isBUSY, whatever path ends
        /// the move.
        /// </summary>
        private async void CalibrationMove(object sender, RoutedEventArgs e)
        {
            // The busy check sits outside the try, so a refused click never reaches the finally
            // and never clears the flag held by the move already running.
            if (isBUSY)
            {
                MessageBox.Show("设备忙不能发送");
                return;
            }

            try
            {
                isBUSY = true;

                // moveType records which of the four positions was chosen and later selects the
                // gripper's safe position. If no radio button is checked it stays 0 and X stays
                // empty, so the empty-X check below ends the click.
                var moveType = 0;
                float pX = 0f;
                float pY = 0f;
                float pZ = 0f;
                float pR = 0f;

                var X = "";
                var Y = "";
                var Z = "";
                var R = "";

                if (rbPos1.IsChecked != null && rbPos1.IsChecked.Value)
                {
                    moveType = 1;
                    X = tbXMovePos1.Text;
                    Y = tbYMovePos1.Text;
                    Z = tbZMovePos1.Text;
                    R = tbRMovePos1.Text;
                }
                else if (rbPos2.IsChecked != null && rbPos2.IsChecked.Value)
                {
                    moveType = 2;
                    X = tbXMovePos2.Text;
                    Y = tbYMovePos2.Text;
                    Z = tbZMovePos2.Text;
                    R = tbRMovePos2.Text;
                }
                else if (rbPos3.IsChecked != null && rbPos3.IsChecked.Value)
                {
                    moveType = 3;
                    X = tbXMovePos3.Text;
                    Y = tbYMovePos3.Text;
                    Z = tbZMovePos3.Text;
                    R = tbRMovePos3.Text;
                }
                else if (rbPos4.IsChecked != null && rbPos4.IsChecked.Value)
                {
                    moveType = 4;
                    X = tbXMovePos4.Text;
                    Y = tbYMovePos4.Text;
                    Z = tbZMovePos4.Text;
                    R = tbRMovePos4.Text;
                }

                if (string.IsNullOrEmpty(X))
                {
                    MessageBox.Show("请输入X值");
                    return;
                }
                if (string.IsNullOrEmpty(Y))
                {
                    MessageBox.Show("请输入Y值");
                    return;
                }
                if (string.IsNullOrEmpty(Z))
                {
                    MessageBox.Show("请输入Z值");
                    return;
                }
                // R is required only when the arm entry at index 2 is selected.
                if (idArmComboBox.SelectedIndex == 2 && string.IsNullOrEmpty(R))
                {
                    MessageBox.Show("请输入R值");
                    return;
                }

                // Text that is not a number is refused before any axis moves. R is refused only
                // when it is required.
                if (!float.TryParse(X, out pX))
                {
                    MessageBox.Show("请输入X值");
                    return;
                }
                if (!float.TryParse(Y, out pY))
                {
                    MessageBox.Show("请输入Y值");
                    return;
                }
                if (!float.TryParse(Z, out pZ))
                {
                    MessageBox.Show("请输入Z值");
                    return;
                }
                // For other arms a failed R parse leaves pR at 0 and is ignored.
                if (!float.TryParse(R, out pR) && idArmComboBox.SelectedIndex == 2)
                {
                    MessageBox.Show("请输入R值");
                    return;
                }
                var ret = false;

                // Index 0, and -1 when nothing is selected, take this Z-only branch. GetAxisSet
                // receives SelectedIndex + 1, so index 0 asks for set 1 and -1 asks for set 0.
                // Index 1 and 2 take the full sequence below.
                if (idArmComboBox.SelectedIndex < 1)
                {
                    var axisSet = axesComp.GetAxisSet(idArmComboBox.SelectedIndex + 1);
                    if (axisSet == null)
                    {
                        MessageBox.Show("手臂未配置");
                        return;
                    }

                    // First throws when no axis has the configured name, and the catch reports
                    // that. The two tests amount to CurPos > 0.01: at 0.005 nothing moves, and at
                    // 0.5 the up-down axis goes to 0 before Z moves. This move is called directly
                    // rather than on a worker task, so the UI waits for it.
                    var currentUD = JQE4tDlXet.Axes.First(p => p.Name == axisSet.AxisGrabUD).CurPos;
                    if (currentUD > 0 && Math.Abs(currentUD) > 0.01)
                    {
                        ret = axesComp.MoveAbsSingleSync(axisSet.AxisGrabUD, 0f, 100, true, 60);
                        if (!ret)
                        {
                            MessageBox.Show("上下运动失败");
                        }
                    }

                    var currentZ = JQE4tDlXet.Axes.First(p => p.Name == axisSet.Z).CurPos;
                    var axisZ = JQE4tDlXet.GetAxis(axisSet.Z);
                    // A Z position higher than SafePos by more than 0.01 is first sent to SafePos.
                    // For example, with SafePos 10, CurPos 25 moves to 10 and then to pZ, while
                    // CurPos 9 goes straight to pZ.
                    if (currentZ > axisZ.SafePos && Math.Abs(currentZ - axisZ.SafePos) > 0.01)
                    {
                        // StartNew runs the blocking move on a pool thread. The await resumes on
                        // the UI thread, so the MessageBox and control access after it stay on the
                        // dispatcher.
                        ret = await Task.Factory.StartNew(() => JQE4tDlXet.MoveAbsSingleSync(axisSet.Z, axisZ.SafePos, 100, true, 60));
                        if (!ret)
                        {
                            MessageBox.Show("Z轴运动失败");
                            return;
                        }
                    }

                    // Only Z is driven in this branch; the parsed X and Y are not used here.
                    ret = await Task.Factory.StartNew(() => JQE4tDlXet.MoveAbsSingleSync(axisSet.Z, pZ, 100, true, 60));
                    MessageBox.Show("执行" + (ret ? "成功" : "失败"));
                }
                else
                {
                    var arm = axesComp.GetAxisSet(1);
                    if (arm == null)
                    {
                        MessageBox.Show("手臂未配置");
                        return;
                    }

                    // Both set 1 and set 2 must be configured before anything moves.
                    var axes = axesComp.GetAxisSet(2);
                    if (axes == null)
                    {
                        MessageBox.Show("手臂未配置");
                        return;
                    }

                    // Retracting X to 0 and lifting the up-down axis to its SafePos run before any
                    // target move. Both use the same 0.01 tolerance and move only when the axis is
                    // above the goal.
                    var curX = JQE4tDlXet.Axes.First(p => p.Name == arm.AxisGrabX).CurPos;
                    if (curX > 0 && Math.Abs(curX) > 0.01)
                    {
                        ret = await Task.Factory.StartNew(() => axesComp.MoveAbsSingleSync(arm.AxisGrabX, 0f, 100, true, 60));
                        if (!ret)
                        {
                            MessageBox.Show("X轴退回运动失败");
                            return;
                        }
                    }

                    var axisUD = JQE4tDlXet.Axes.First(p => p.Name == arm.AxisGrabUD);
                    var curUD = axisUD.CurPos;
                    var udSafePos = axisUD.SafePos;
                    if (curUD > udSafePos && Math.Abs(curUD - udSafePos) > 0.01)
                    {
                        ret = await Task.Factory.StartNew(() => axesComp.MoveAbsSingleSync(arm.AxisGrabUD, udSafePos, 100, true, 60));
                        if (!ret)
                        {
                            MessageBox.Show("上下运动失败");
                            return;
                        }
                    }

                    // With grab-hold unchecked, the grip axis goes to SafePos for positions 1 and
                    // 2, and to SafePos2 for positions 3 and 4. Unlike the X and up-down checks,
                    // it moves whenever it is off by more than 0.01 in either direction. The axis
                    // is read from xpI4xAduvj but moved through gripAxesComp.
                    if (!(chkIsGrabHold.IsChecked != null && chkIsGrabHold.IsChecked.Value))
                    {
                        var axisYy = xpI4xAduvj.Axes.First(p => p.Name == arm.AxisGripMP);
                        var cid = axisYy.CurPos;
                        var movYVal = moveType == 1 || moveType == 2 ? axisYy.SafePos : axisYy.SafePos2;
                        if (Math.Abs(cid - movYVal) > 0.01)
                        {
                            ret = await Task.Factory.StartNew(() => gripAxesComp.MoveAbsSingleSync(arm.AxisGripMP, movYVal, 100, true, 60));
                            if (!ret)
                            {
                                MessageBox.Show("夹爪伸缩运动失败");
                                return;
                            }
                        }
                    }

                    // Target moves follow in order: X, then the grip axis, which takes the Y
                    // entry, then Z. The first failure reports and returns, leaving the later axes
                    // where they are.
                    ret = await Task.Factory.StartNew(() => axesComp.MoveAbsSingleSync(arm.AxisGrabX, pX, 100, true, 60));
                    if (!ret)
                    {
                        MessageBox.Show("X轴运动失败");
                        return;
                    }

                    ret = await Task.Factory.StartNew(() => gripAxesComp.MoveAbsSingleSync(arm.AxisGripMP, pY, 100, true, 60));
                    if (!ret)
                    {
                        MessageBox.Show("Y轴运动失败");
                        return;
                    }

                    ret = await Task.Factory.StartNew(() => JQE4tDlXet.MoveAbsSingleSync(arm.Z, pZ, 100, true, 60));
                    if (!ret)
                    {
                        MessageBox.Show("升降运动失败");
                        return;
                    }

                    // Reaching here means all three target moves returned true.
                    MessageBox.Show("执行" + (ret ? "成功" : "失败"));
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown inside a worker task, such as one from a move call, are
                // rethrown at the await and land here with the lookup failures from First.
                MessageBox.Show("执行失败：" + ex.Message);
            }
            finally
            {
                isBUSY = false;
            }
        }
    }
}
