/*
 * Handles the operator's motion buttons on the dispense camera calibration view: a direct XYZ
 * move, a move to the camera position, a stop, and press-and-hold jogging of X, Y and Z. A jog
 * press starts motion and the matching release stops it. Both are gated by the continuous-jog
 * checkbox and the XY head selection, so a release only stops what a press started if those
 * settings are unchanged in between. Z jogs compute a clamped target, run a safety check and then
 * start the move on a background task, either directly or through a confirmation path. The
 * calibration point list can be saved as indented JSON to the task path.
 */
using DriverLibrary;
using DriverLib.Engine;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DriverLibrary.Model;

namespace DriverTest.UIView
{
    /// <summary>
    /// 按键点胶模式相机校准
    /// </summary>
    public partial class DeviceCalibrationX3
    {
        #region 私有函数

        /// <summary>
        /// 生成任务文件
        /// </summary>
        /// <returns></returns>
        private bool _WriteTaskIni()
        {
            // Any failure while serializing or writing is caught and reported only as false, so
            // the caller learns nothing about the cause.
            try
            {
                string forList = JsonConvert.SerializeObject(_calibratePoints, Formatting.Indented);
                // WriteAllText creates the file or replaces its whole content.
                File.WriteAllText(_taskPath, forList);

                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        #endregion

        #region 按钮操作
        private void btnMove_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The null-conditional call skips the move silently when the field is null. An
                // exception from the move is shown in a message box instead of leaving the
                // handler.
                e7ZRJCK0qg?.MoveXYZ();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 运动到相机拍照位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void BtnToCamera_Click(object sender, RoutedEventArgs e)
        {
            // The move runs off the UI thread, with the channel read here on the UI thread. A failed
            // result is shown to the operator; success shows nothing.
            int channelIndex = channel.SelectedIndex;
            // If the call returns null, the pattern test fails and no message is shown.
            if (await Task.Run(() => e7ZRJCK0qg.BtnMoveToCamera(channelIndex)) is OperationResult result && !result.Result)
                MessageBox.Show(result.Message);
        }

        /// <summary>
        /// Only acts when the XY head is selected; other head selections make this button do
        /// nothing.
        /// </summary>
        private void btnStopMove_Click(object sender, RoutedEventArgs e)
        {
            //点胶组为XY轴时，需停止XY轴运动
            if (head.SelectedItem.ToString() == CommonConst.XY)
            {
                // The axis group with id 1 supplies the Z axis names, and every Z axis named in it
                // is stopped, not only the selected channel's.
                AxisSet validAxisSet = e7ZRJCK0qg.SetId(1); //获取XY轴轴组
                e7ZRJCK0qg.StopMove(new string[] { AxisType.X.ToString(), AxisType.Y.ToString() });
                jfpRfmfIu0.StopMoveZ(validAxisSet.ZAxisNames);
            }
        }

        /// <summary>
        /// 连续点动按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDots_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var isContinuouslyJog = chkIsContinuouslyJog.IsChecked;
            // IsChecked is a nullable bool, so an indeterminate checkbox is treated like an
            // unchecked one and no jog starts.
            if (isContinuouslyJog == null || (bool)!isContinuouslyJog)
                return;
            if (head.SelectedItem.ToString() != CommonConst.XY)
                return;

            // The button's Tag picks the axis and direction; a Tag matching no case does nothing.
            switch ((string)((FrameworkElement)sender).Tag)
            {
                case "ZMinus":
                    {
                        AxisSet axisSet = e7ZRJCK0qg.SetId(1);
                        HXAxis zAxis = jfpRfmfIu0.GetZAxis(axisSet.ZAxisIds[channel.SelectedIndex]);
                        // A step that is not a number makes float.Parse throw. Example: current
                        // 10, step 2.5 gives 7.5; if the negative soft limit is 8, the target
                        // becomes 8.
                        float target = zAxis.CurrentPosition - float.Parse(tbZJogMoveStep.Text);
                        if (target < zAxis.SoftLimitNegative)
                            target = zAxis.SoftLimitNegative;

                        bool isSafe = false;
                        List<int> riskIndexes = null;
                        bool canConfirm = false;
                        CheckMoveRiskLevel riskLevel = default;
                        // The check sets the ref flags. isSafe starts false, so a move only starts
                        // if the check sets it true.
                        var checkResult = jfpRfmfIu0.CheckSafeMoveZ(new string[] { axisSet.ZAxisNames[channel.SelectedIndex] }, new float[] { target }, ref isSafe, ref riskIndexes, ref canConfirm, ref riskLevel);
                        // A safe target moves directly, and an unsafe but confirmable one goes
                        // through the confirmation path. Otherwise there is no move and no
                        // message.
                        if (isSafe)
                        {
                            // The channel index is read here on the UI thread because the task
                            // must not touch the ComboBox from a worker thread.
                            int index = channel.SelectedIndex;
                            // The handler does not wait for the move, so the UI stays responsive
                            // while Z travels.
                            Task.Factory.StartNew(() => JogMoveZ(axisSet, index, target, checkResult, riskLevel));
                        }
                        else if (canConfirm)
                        {
                            Task.Factory.StartNew(() => ConfirmJogMoveZ(axisSet, target, checkResult, riskLevel));
                        }
                        break;
                    }
                case "ZPlus":
                    {
                        AxisSet axisSet = e7ZRJCK0qg.SetId(1);
                        HXAxis zAxis = jfpRfmfIu0.GetZAxis(axisSet.ZAxisIds[channel.SelectedIndex]);
                        // Mirrors ZMinus with the positive limit. Example: current 10, step 5 and
                        // a positive limit of 12 give a target of 12.
                        float target = zAxis.CurrentPosition + float.Parse(tbZJogMoveStep.Text);
                        if (target > zAxis.SoftLimitPositive)
                            target = zAxis.SoftLimitPositive;

                        bool isSafe = false;
                        List<int> riskIndexes = null;
                        bool canConfirm = false;
                        CheckMoveRiskLevel riskLevel = default;
                        var checkResult = jfpRfmfIu0.CheckSafeMoveZ(new string[] { axisSet.ZAxisNames[channel.SelectedIndex] }, new float[] { target }, ref isSafe, ref riskIndexes, ref canConfirm, ref riskLevel);
                        if (isSafe)
                        {
                            int index = channel.SelectedIndex;
                            Task.Factory.StartNew(() => JogMoveZ(axisSet, index, target, checkResult, riskLevel));
                        }
                        else if (canConfirm)
                        {
                            Task.Factory.StartNew(() => ConfirmJogMoveZ(axisSet, target, checkResult, riskLevel));
                        }
                        break;
                    }
                case "XPlus":
                    // Without reversal XPlus jogs in the -1 direction and XMinus in +1; IsXReverse
                    // swaps both.
                    e7ZRJCK0qg.JogMove(AxisType.X.ToString(), MethodAction.Instance.IsXReverse ? 1 : -1);
                    break;
                case "XMinus":
                    e7ZRJCK0qg.JogMove(AxisType.X.ToString(), MethodAction.Instance.IsXReverse ? -1 : 1);
                    break;
                case "YPlus":
                    // Y follows the same sign rule as X, flipped by IsYReverse.
                    e7ZRJCK0qg.JogMove(AxisType.Y.ToString(), MethodAction.Instance.IsYReverse ? 1 : -1);
                    break;
                case "YMinus":
                    e7ZRJCK0qg.JogMove(AxisType.Y.ToString(), MethodAction.Instance.IsYReverse ? -1 : 1);
                    break;
            }
        }

        /// <summary>
        /// 连续点动松开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDots_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var isContinuouslyJog = chkIsContinuouslyJog.IsChecked;
            // The same gates as the press apply, so a release made after the checkbox or head
            // changes stops nothing.
            if (isContinuouslyJog == null || (bool)!isContinuouslyJog)
                return;
            if (head.SelectedItem.ToString() != CommonConst.XY)
                return;

            switch ((string)((FrameworkElement)sender).Tag)
            {
                case "ZMinus":
                // Either Z button stops every Z axis in group 1.
                case "ZPlus":
                    AxisSet axisSet = e7ZRJCK0qg.SetId(1);
                    jfpRfmfIu0.StopMoveZ(axisSet.ZAxisNames);
                    break;
                case "XPlus":
                case "XMinus":
                    // Either X button stops the X jog, whichever direction was started.
                    e7ZRJCK0qg.StopJog(AxisType.X.ToString());
                    break;
                case "YPlus":
                case "YMinus":
                    e7ZRJCK0qg.StopJog(AxisType.Y.ToString());
                    break;
            }
        }
        #endregion
    }
}
