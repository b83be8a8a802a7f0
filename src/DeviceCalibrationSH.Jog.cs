/*
 * Handles mouse events from calibration buttons, choosing an action by the sender's DataContext
 * text and starting or stopping axis motion through aoGpYJuEsY and OqcpK8h2XZ. Run_Click and
 * _CancelMove do nothing unless the head selector shows "Head1", and _CancelMove stops the same
 * axis group that Run_Click moves for each label. The two Z test cases compute a clamped target
 * from the axis position and JogMoveStep, ask CheckSafeMoveZ whether the move is allowed, and then
 * run the move on a background task. LobangButton_Click has no head check; it jogs the track and
 * tip axes or starts one of four process routines in the background.
 */
using DataRWDalDrive;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using PropertyChanged;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibration.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationSH : UserControl
    {
        #region 运动相关操作
        private void Run_Click(object sender, MouseButtonEventArgs e)
        {
            if (head.SelectedItem.ToString() != "Head1") return;
            // The sender must be a FrameworkElement with a non-null DataContext. Its text picks
            // the case, and any text that matches no label falls to default and does nothing.
            var header = (sender as FrameworkElement).DataContext.ToString();
            switch (header)
            {
                case "上针测试上Z运动":
                    {
                        // The channel selector's index picks both the axis id and the axis name
                        // from set 1, so AxisIds and AxisNames must be in the same order.
                        var axisSet = aoGpYJuEsY.GetAxisSet(1);
                        var axis = OqcpK8h2XZ.GetAxis(axisSet.AxisIds[channel.SelectedIndex]);
                        // A step that is not a number returns here, before any
                        // motion. Moving up is clamped to MaxLimit, e.g. 95 + 10 with a limit of
                        // 100 gives 100.
                        float step;
                        if (!float.TryParse(JogMoveStep.Text, out step)) return;
                        var target = axis.Position + step;
                        if (target > axis.MaxLimit) target = axis.MaxLimit;
                        // CheckSafeMoveZ fills these flags, the conflict list and the message
                        // through ref. Only isSafe, needLift and the message are used below.
                        bool isSafe = false, needLift = false;
                        List<int> conflicts = null;
                        string message = null;
                        var result = OqcpK8h2XZ.CheckSafeMoveZ(new[] { axisSet.AxisNames[channel.SelectedIndex] }, new[] { target }, ref isSafe, ref conflicts, ref needLift, ref message);
                        if (isSafe)
                        {
                            // The index is copied while still on the UI thread, because the lambda
                            // runs on a worker thread where the WPF control must not be read. The
                            // copy also fixes the channel at click time.
                            var index = channel.SelectedIndex;
                            Task.Factory.StartNew(() => MoveChannelZ(axisSet, index, target, result, message));
                        }
                        else if (needLift)
                        {
                            // An unsafe move that needs a lift passes the whole axis set to
                            // LiftAndMoveZ with no channel index. If neither flag is set, no
                            // motion starts.
                            Task.Factory.StartNew(() => LiftAndMoveZ(axisSet, target, result, message));
                        }
                    }
                    break;
                case "上针测试下Z运动":
                    {
                        var axisSet = aoGpYJuEsY.GetAxisSet(1);
                        var axis = OqcpK8h2XZ.GetAxis(axisSet.AxisIds[channel.SelectedIndex]);
                        float step;
                        if (!float.TryParse(JogMoveStep.Text, out step)) return;
                        // This mirrors the upward case but clamps to MinLimit, e.g. 3 - 10 with a
                        // limit of 0 gives 0.
                        var target = axis.Position - step;
                        if (target < axis.MinLimit) target = axis.MinLimit;
                        bool isSafe = false, needLift = false;
                        List<int> conflicts = null;
                        string message = null;
                        var result = OqcpK8h2XZ.CheckSafeMoveZ(new[] { axisSet.AxisNames[channel.SelectedIndex] }, new[] { target }, ref isSafe, ref conflicts, ref needLift, ref message);
                        if (isSafe)
                        {
                            var index = channel.SelectedIndex;
                            Task.Factory.StartNew(() => MoveChannelZ(axisSet, index, target, result, message));
                        }
                        else if (needLift)
                        {
                            Task.Factory.StartNew(() => LiftAndMoveZ(axisSet, target, result, message));
                        }
                    }
                    break;

                case "液面判定上Z运动":
                    // XAxisReverse flips the sign, so true gives -1 here. The paired case below
                    // uses the opposite sign, which keeps the two buttons moving in opposite
                    // directions.
                    aoGpYJuEsY.AxisMove($"{AxisType.X}", MethodAction.Instance.XAxisReverse ? -1 : 1);
                    break;
                case "液面判定下Z运动":
                    aoGpYJuEsY.AxisMove($"{AxisType.X}", MethodAction.Instance.XAxisReverse ? 1 : -1);
                    break;

                case "扇针Z先运动":
                    // The Z axis gets a fixed +1 here and -1 in the TIP case, with no reverse
                    // setting applied.
                    aoGpYJuEsY.AxisMove($"{AxisType.Z}", 1);
                    break;

                case "TIP仓Z运动":
                    aoGpYJuEsY.AxisMove($"{AxisType.Z}", -1);
                    break;

                default: break;
            }
        }
        #endregion
        #region
        private void _CancelMove(object sender, MouseButtonEventArgs e)
        {
            if (head.SelectedItem.ToString() != "Head1") return;
            var header = (sender as FrameworkElement).DataContext.ToString();
            switch (header)
            {
                case "上针测试上Z运动":
                case "上针测试下Z运动":
                    // Both Z test labels stop every axis name in set 1, not only the selected
                    // channel.
                    OqcpK8h2XZ.StopMoveZ(aoGpYJuEsY.GetAxisSet(1).AxisNames);
                    break;
                case "液面判定上Z运动":
                case "液面判定下Z运动":
                    aoGpYJuEsY.AxisStop($"{AxisType.X}");
                    break;
                case "扇针Z先运动":
                case "TIP仓Z运动":
                    aoGpYJuEsY.AxisStop($"{AxisType.Z}");
                    break;
                default: break;
            }
        }
        #endregion
        #region 抬升运动
        /// <summary>
        /// Unlike the other handlers, this one acts whatever head is selected.
        /// </summary>
        private void LobangButton_Click(object sender, MouseButtonEventArgs e)
        {
            var data = (sender as FrameworkElement).DataContext.ToString();
            switch (data)
            {
                case "轨道双机Z运动":
                    aoGpYJuEsY.AxisMove($"{AxisType.TrackZ}", -1);
                    break;
                case "轨道双机Z回程运动":
                    aoGpYJuEsY.AxisMove($"{AxisType.TrackZ}", 1);
                    break;
                case "TIP仓YZ运动":
                    aoGpYJuEsY.AxisMove($"{AxisType.TipZ}", 1);
                    break;
                case "TIP仓YZ回程运动":
                    aoGpYJuEsY.AxisMove($"{AxisType.TipZ}", -1);
                    break;
                case "流程一":
                    // The returned task is not kept, so the handler returns at once and ignores
                    // the process's bool result.
                    Task.Factory.StartNew<bool>(RunProcess1);
                    break;
                case "流程二":
                    Task.Factory.StartNew<bool>(RunProcess2);
                    break;
                case "流程三":
                    Task.Factory.StartNew<bool>(RunProcess3);
                    break;
                case "流程四":
                    Task.Factory.StartNew<bool>(RunProcess4);
                    break;
                default: break;
            }
        }
        #endregion
    }
}
