/*
 * Handles the execute button of a calibration screen by reading one of four target positions and
 * their offsets from text boxes, checking and parsing them, and then driving the motion controller
 * to that point. The first arm selection homes X and lifts Z if needed, then makes one combined
 * move. Any other selection uses axis sets 1 and 2: it homes and lifts that set, may return the
 * gripper, and then moves X/Y, Z and R in turn. Each blocking motion call runs on a worker task
 * and is awaited, while isExecuting refuses overlapping clicks and isOffsetApplied lets the offset
 * sequence run only once.
 */
using DriverLibrary;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace DriverTest.UIView
{
    /// <summary>
    /// Interaction logic for DeviceCalibrationLite200.xaml
    /// </summary>
    public partial class DeviceCalibrationLite200 : UserControl
    {
        /// <summary>
        /// An async void handler returns to WPF at its first await, so a second click can arrive
        /// while motion is still running. The isExecuting flag is the only thing that stops that
        /// second click.
        /// </summary>
        private async void OnBtnExecuteClicked(object sender, RoutedEventArgs e)
        {
            // A click that arrives while a previous run is still awaiting a move is refused here,
            // before any input is read.
            if (isExecuting)
            {
                MessageBox.Show("当前操作未完成不可重复触发");
                return;
            }
            try
            {
                var targetX = 0f;
                var targetY = 0f;
                var targetZ = 0f;
                var targetR = 0f;
                var offsetX = 0f;
                var offsetY = 0f;
                var offsetZ = 0f;
                var offsetR = 0f;

                int movePosIndex = 0;

                string tarPosX = "";
                string tarPosY = "";
                string tarPosZ = "";
                string tarPosR = "";
                string moveOffsetX = "";
                string moveOffsetY = "";
                string moveOffsetZ = "";
                string moveOffsetR = "";

                // IsChecked is a nullable bool, so both HasValue and Value are tested. The first
                // checked row of the four wins. If no row is checked, every string stays empty and
                // the X check below rejects the click.
                if (rbPos1.IsChecked.HasValue && rbPos1.IsChecked.Value)
                {
                    movePosIndex = 1;
                    tarPosX = tbXMovePos1.Text;
                    tarPosY = tbYMovePos1.Text;
                    tarPosZ = tbZMovePos1.Text;
                    tarPosR = tbRMovePos1.Text;
                    moveOffsetX = tbOffsetXMovePos1.Text;
                    moveOffsetY = tbOffsetYMovePos1.Text;
                    moveOffsetZ = tbOffsetZMovePos1.Text;
                    moveOffsetR = tbOffsetRMovePos1.Text;
                }
                else if (rbPos2.IsChecked.HasValue && rbPos2.IsChecked.Value)
                {
                    movePosIndex = 2;
                    tarPosX = tbXMovePos2.Text;
                    tarPosY = tbYMovePos2.Text;
                    tarPosZ = tbZMovePos2.Text;
                    tarPosR = tbRMovePos2.Text;
                    moveOffsetX = tbOffsetXMovePos2.Text;
                    moveOffsetY = tbOffsetYMovePos2.Text;
                    moveOffsetZ = tbOffsetZMovePos2.Text;
                    moveOffsetR = tbOffsetRMovePos2.Text;
                }
                else if (rbPos3.IsChecked.HasValue && rbPos3.IsChecked.Value)
                {
                    movePosIndex = 3;
                    tarPosX = tbXMovePos3.Text;
                    tarPosY = tbYMovePos3.Text;
                    tarPosZ = tbZMovePos3.Text;
                    tarPosR = tbRMovePos3.Text;
                    moveOffsetX = tbOffsetXMovePos3.Text;
                    moveOffsetY = tbOffsetYMovePos3.Text;
                    moveOffsetZ = tbOffsetZMovePos3.Text;
                    moveOffsetR = tbOffsetRMovePos3.Text;
                }
                else if (rbPos4.IsChecked.HasValue && rbPos4.IsChecked.Value)
                {
                    movePosIndex = 4;
                    tarPosX = tbXMovePos4.Text;
                    tarPosY = tbYMovePos4.Text;
                    tarPosZ = tbZMovePos4.Text;
                    tarPosR = tbRMovePos4.Text;
                    moveOffsetX = tbOffsetXMovePos4.Text;
                    moveOffsetY = tbOffsetYMovePos4.Text;
                    moveOffsetZ = tbOffsetZMovePos4.Text;
                    moveOffsetR = tbOffsetRMovePos4.Text;
                }

                // Target X, Y and Z text must be present for every arm selection. Offsets may be
                // left blank and then count as 0.
                if (string.IsNullOrWhiteSpace(tarPosX))
                {
                    MessageBox.Show("X偏移量不可为空");
                    return;
                }
                if (string.IsNullOrWhiteSpace(tarPosY))
                {
                    MessageBox.Show("Y偏移量不可为空");
                    return;
                }
                if (string.IsNullOrWhiteSpace(tarPosZ))
                {
                    MessageBox.Show("Z偏移量不可为空");
                    return;
                }
                // Target R is required only when the third arm entry (index 2) is selected. For
                // other selections a blank R passes and parses to 0.
                if (idArmComboBox.SelectedIndex == 2 && string.IsNullOrWhiteSpace(tarPosR))
                {
                    MessageBox.Show("旋转角度偏移量不可为空");
                    return;
                }

                // Unparsable text is refused before any move; only an empty R or offset (allowed
                // above) stays 0. Parsing uses the current culture.
                if (!float.TryParse(tarPosX, out targetX) || !float.TryParse(tarPosY, out targetY)
                    || !float.TryParse(tarPosZ, out targetZ)
                    || (!float.TryParse(tarPosR, out targetR) && !string.IsNullOrWhiteSpace(tarPosR))
                    || (!float.TryParse(moveOffsetX, out offsetX) && !string.IsNullOrWhiteSpace(moveOffsetX))
                    || (!float.TryParse(moveOffsetY, out offsetY) && !string.IsNullOrWhiteSpace(moveOffsetY))
                    || (!float.TryParse(moveOffsetZ, out offsetZ) && !string.IsNullOrWhiteSpace(moveOffsetZ))
                    || (!float.TryParse(moveOffsetR, out offsetR) && !string.IsNullOrWhiteSpace(moveOffsetR)))
                {
                    MessageBox.Show("坐标或偏移量不是有效数值");
                    return;
                }

                // isSuccess carries the result of the latest step, and the final message reports
                // it.
                var isSuccess = false;
                // The flag is raised only once the input is valid. From here on, every await keeps
                // it up, and the finally block lowers it on every exit.
                isExecuting = true;

                // Index 0, or -1 when nothing is selected, takes this branch and asks for axis set
                // SelectedIndex + 1. For example, index 0 asks for set 1.
                if (idArmComboBox.SelectedIndex < 1)
                {
                    var axisSet = controlModel.GetAxisSet(idArmComboBox.SelectedIndex + 1);
                    if (axisSet == null)
                    {
                        MessageBox.Show("运行平台未链接");
                        return;
                    }
                    // Group 1 is made active and manual mode is switched off before any position
                    // is read or any axis moves.
                    controlModel.SetActiveGroup(1);
                    controlModel.SetManualMode(false);
                    var axisX = controlModel.Axes.First((HXAxis o) => axisSet.XAxisIndex == o.BaseAxis).Position;
                    // Because both parts must hold, X is homed only when its position is above
                    // 0.01. A reading of 0.005 or any negative value skips homing, while 0.5
                    // triggers it.
                    if (axisX > 0 && Math.Abs(axisX) > 0.01)
                    {
                        // If HomeAxis returns false, the run stops here and no further axis is
                        // touched.
                        isSuccess = controlModel.HomeAxis(axisSet.XAxisIndex, 0f, 100, true, 60);
                        if (!isSuccess)
                        {
                            MessageBox.Show("回零等待超时");
                            return;
                        }
                    }
                    var axisY = controlModel.Axes.First((HXAxis o) => axisSet.YAxisIndex == o.BaseAxis).Position;
                    // The whole Z axis object is kept, not just its position, because both
                    // Position and SafePosition are compared and the axis itself is passed to
                    // MoveZToSafeHeight.
                    var axisZ = BRvNiLc1aE.Axes.First((HXAxis o) => axisSet.ZAxisIndex == o.BaseAxis);
                    // Z is raised only when its position lies above its safe position by more
                    // than 0.01; the 0.01 band absorbs encoder jitter so a move isn't issued for a
                    // negligible difference.
                    if (axisZ.Position > axisZ.SafePosition && Math.Abs(axisZ.Position - axisZ.SafePosition) > 0.01)
                    {
                        // Task.Factory.StartNew runs the blocking move on a thread-pool thread so
                        // the UI stays responsive. The await resumes on the UI thread, so the
                        // MessageBox calls and field writes that follow run there.
                        var reZ = await Task<bool>.Factory.StartNew(() => MoveZToSafeHeight(axisZ, true));
                        isSuccess = reZ;
                        if (!isSuccess)
                        {
                            MessageBox.Show("Z轴抬到安全高度失败");
                            return;
                        }
                    }
                    // Only the X, Y and Z targets and offsets are passed to this move. Unlike the
                    // other branch, its result goes straight to the final message without an early
                    // return.
                    var reMove = await Task<bool>.Factory.StartNew(() => MoveArmToTarget(axisSet, targetX, targetY, targetZ, offsetX, offsetY, offsetZ, 10000, 100, 60));
                    isSuccess = reMove;
                    MessageBox.Show("校准" + (isSuccess ? "完成" : "失败"));
                }
                else
                {
                    // Once the offset sequence has started, this branch refuses every later run
                    // while the flag stays set. This holds even if that earlier sequence failed
                    // partway, because the flag is set before the first move.
                    if (isOffsetApplied)
                    {
                        MessageBox.Show("偏移校准已执行，不可重复执行");
                        return;
                    }

                    // Both axis set 1 and axis set 2 must be available. If either is missing, the
                    // run stops before any motion.
                    var axisSet = controlModel.GetAxisSet(1);
                    if (axisSet == null)
                    {
                        MessageBox.Show("运行平台未链接");
                        return;
                    }

                    var axisSetArm = controlModel.GetAxisSet(2);
                    if (axisSetArm == null)
                    {
                        MessageBox.Show("运行平台未链接");
                        return;
                    }

                    // For plate list entries 11, 12 and 17 the user must confirm before motion.
                    // Only Cancel aborts, and it does so with nothing moved.
                    if ((listviewPlate.SelectedIndex == 11
                     || listviewPlate.SelectedIndex == 12)
                     || listviewPlate.SelectedIndex == 17)
                    {
                        if (MessageBox.Show("是否已安装标定板", "提示", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                        {
                            return;
                        }
                    }
                    // This branch activates group 2, not group 1, before reading positions.
                    controlModel.SetActiveGroup(2);
                    controlModel.SetManualMode(false);
                    // The same positive-X rule applies as in the first branch, but here the whole
                    // axis set is homed through HomeAxisSet.
                    var axisX = controlModel.Axes.First((HXAxis o) => axisSet.XAxisIndex == o.BaseAxis).Position;
                    if (axisX > 0 && Math.Abs(axisX) > 0.01)
                    {
                        var rez = await Task<bool>.Factory.StartNew(() => HomeAxisSet(axisSet, true));
                        isSuccess = rez;
                        if (!isSuccess)
                        {
                            MessageBox.Show("参数组零点归位等待超时");
                            return;
                        }
                    }
                    // The axis matched by YAxisIndex is raised to its safe position when it sits
                    // more than 0.01 above it. Its safe position is captured first and passed to
                    // MoveAxisToSafeHeight.
                    var axis1 = controlModel.Axes.First((HXAxis o) => axisSet.YAxisIndex == o.BaseAxis);
                    var axis1pos = axis1.Position;
                    var axis1sfpos = axis1.SafePosition;
                    if (axis1pos > axis1sfpos && Math.Abs(axis1pos - axis1sfpos) > 0.01)
                    {
                        var rez = await Task<bool>.Factory.StartNew(() => MoveAxisToSafeHeight(axisSet, axis1sfpos));
                        isSuccess = rez;
                        if (!isSuccess)
                        {
                            MessageBox.Show("回零等待超时");
                            return;
                        }
                    }
                    // The gripper step is skipped only when the checkbox is explicitly checked. An
                    // unchecked or indeterminate box runs it.
                    if (chkIsGrabHold.IsChecked == null || chkIsGrabHold.IsChecked == false)
                    {
                        // For plate entry 15 the lambda matches the gripper axis whose BaseAxis is
                        // -1, because 0 == BaseAxis + 1, and targets its LowerLimit. Every other
                        // entry matches BaseAxis 0 and targets its SafePosition. If no axis
                        // matches, First throws InvalidOperationException, and the catch block
                        // shows it.
                        var axisHold = gripControlModel.Axes.First((HXAxis o) => listviewPlate.SelectedIndex != 15 ? 0 == o.BaseAxis : 0 == o.BaseAxis + 1);
                        var axisholdpos = axisHold.Position;
                        var axisholdsfpos = listviewPlate.SelectedIndex != 15 ? axisHold.SafePosition : axisHold.LowerLimit;
                        // Unlike the X and Z checks, this test uses the distance in either
                        // direction. The gripper is moved whenever it is more than 0.01 away from
                        // its target, above or below.
                        if (Math.Abs(axisholdpos - axisholdsfpos) > 0.01)
                        {
                            var rez = await Task<bool>.Factory.StartNew(() => HomeGrab(axisholdsfpos));
                            isSuccess = rez;
                            if (!isSuccess)
                            {
                                MessageBox.Show("机械手抓手归零等待超时");
                                return;
                            }
                        }
                    }
                    // Any nonzero offset selects the six-step sequence. For offsets (0, 0, 0.5, 0)
                    // the axes first reach the plain targets in the order X/Y, Z, R. They then
                    // apply the offsets in the order Z, X/Y, R.
                    if (offsetX != 0 || offsetY != 0 || offsetZ != 0 || offsetR != 0)
                    {
                        // The flag is set before the first move, so a failure in any of the six
                        // steps still blocks a rerun.
                        isOffsetApplied = true;
                        var re1 = await Task<bool>.Factory.StartNew(() => MoveXYToTarget(axisSet, targetX, targetY, 0f, 0f, 10000, 100, 60));
                        isSuccess = re1;
                        if (!isSuccess)
                        {
                            MessageBox.Show("参数组移动到目标失败");
                            return;
                        }
                        var re2 = await Task<bool>.Factory.StartNew(() => MoveZToTarget(axisSet, targetZ, 0f, 10000, 100, 60));
                        isSuccess = re2;
                        if (!isSuccess)
                        {
                            MessageBox.Show("参数组Z移动到目标失败");
                            return;
                        }
                        var re3 = await Task<bool>.Factory.StartNew(() => MoveRToTarget(axisSet, targetR, 0f, 10000, true, 100, 60));
                        isSuccess = re3;
                        if (!isSuccess)
                        {
                            MessageBox.Show("参数组旋转移动到目标失败");
                            return;
                        }
                        var re4 = await Task<bool>.Factory.StartNew(() => MoveZToTarget(axisSet, targetZ, offsetZ, 10000, 100, 60));
                        isSuccess = re4;
                        if (!isSuccess)
                        {
                            MessageBox.Show("参数组Z移动到目标失败");
                            return;
                        }
                        var re5 = await Task<bool>.Factory.StartNew(() => MoveXYToTarget(axisSet, targetX, targetY, offsetX, offsetY, 10000, 100, 60));
                        isSuccess = re5;
                        if (!isSuccess)
                        {
                            MessageBox.Show("参数组移动到目标失败");
                            return;
                        }
                        var re6 = await Task<bool>.Factory.StartNew(() => MoveRToTarget(axisSet, targetR, offsetR, 10000, true, 100, 60));
                        isSuccess = re6;
                        if (!isSuccess)
                        {
                            MessageBox.Show("参数组旋转移动到目标失败");
                            return;
                        }
                    }
                    else
                    {
                        // This path is reached only when all four offsets are zero, so each move
                        // here goes to the plain target.
                        var reMove = await Task<bool>.Factory.StartNew(() => MoveXYToTarget(axisSet, targetX, targetY, offsetX, offsetY, 10000, 100, 60));
                        isSuccess = reMove;
                        if (!isSuccess)
                        {
                            MessageBox.Show("参数组移动到目标失败");
                            return;
                        }
                        var reMove2 = await Task<bool>.Factory.StartNew(() => MoveZToTarget(axisSet, targetZ, offsetZ, 10000, 100, 60));
                        isSuccess = reMove2;
                        if (!isSuccess)
                        {
                            MessageBox.Show("参数组Z移动到目标失败");
                            return;
                        }
                        var reMove3 = await Task<bool>.Factory.StartNew(() => MoveRToTarget(axisSet, targetR, offsetR, 10000, true, 100, 60));
                        isSuccess = reMove3;
                        if (!isSuccess)
                        {
                            MessageBox.Show("参数组旋转移动到目标失败");
                            return;
                        }
                    }
                    // Every failing step above returns early, so the message shown here always
                    // reports completion.
                    MessageBox.Show("校准" + (isSuccess ? "完成" : "失败"));
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown inside a worker task reach this point through await, as do
                // errors from First. The finally block then clears isExecuting.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Runs on every exit path, including the early returns and exceptions shown by
                // the catch, so the screen never stays locked.
                isExecuting = false;
            }
        }
    }
}
