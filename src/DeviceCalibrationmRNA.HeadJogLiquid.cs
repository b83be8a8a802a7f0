/*
 * Handles the jog and liquid-test buttons of a WPF calibration control, picking an action from the
 * clicked element's Tag string. For the X, Y and Z jog buttons it adds or subtracts the step typed
 * in that axis's text box from the axis's current position and clamps the result to the axis
 * limits. It then starts the move on a background task so the handler returns at once. Aspirate
 * and Dispense check the typed volume against the selected tip's current liquid and capacity, run
 * synchronously, and report the outcome in a message box.
 */
using DriverLibrary;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationmRNA.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationmRNA : UserControl
    {

        private void imgDeviceTest_Click(object sender, RoutedEventArgs e)
        {
            // Clicks are ignored while the continuous-jog box is checked, so this handler only
            // does stepped moves.
            if (chkIsContinuouslyJog.IsChecked == true)
            {
                return;
            }
            // Only the first head (index 0), the one the head list holds, allows jogging; no
            // head selected leaves the handler doing nothing.
            if (head.SelectedIndex != 0)
            {
                return;
            }
            // The Tag must be a string. A Tag that matches no case falls through the switch with
            // no effect.
            string deviceName = (string)((FrameworkElement)sender).Tag;
            switch (deviceName)
            {
                case "Z-":
                    #region Z-
                    {
                        // Axis set 1 is used directly here; because of the head check above, this
                        // is the same set that Aspirate and Dispense get from head.SelectedIndex +
                        // 1.
                        AxisSet axisSet = axesComp.GetAxisSet(1);
                        if (channel.SelectedIndex < 0)
                        {
                            MessageBox.Show("Please select a channel.");
                            return;
                        }
                        // Channels are counted from the end of the name array: with 8 axis names,
                        // channel 0 maps to index 7 and channel 7 to index 0.
                        int axisIndex = axisSet.AxisNames.Length - channel.SelectedIndex - 1;
                        HXAxis axisZ = tipsComp.Axis[axisSet.AxisNames[axisIndex]];
                        // The step text is parsed without an empty check, so empty or non-numeric
                        // text makes float.Parse throw. A step that would go below the minimum
                        // stops at it; for example, position 3, step 5 and minimum 0 give 0.
                        float target = axisZ.PublicPos - float.Parse(tbZJogMoveStep.Text);
                        if (target < axisZ.MinPublicPos)
                            target = axisZ.MinPublicPos;
                        // The tip is picked with the same reversed count as the axis, so a
                        // channel's axis and tip sit at mirrored positions of their two arrays.
                        int tipIndex = axisSet.TipNames.Length - channel.SelectedIndex - 1;

                        // The target is captured as a local, so the move uses the value computed
                        // now. The handler neither waits for the move nor sees its result.
                        Task.Factory.StartNew(() => tipsComp.ZMove(axisSet.TipNames[tipIndex], target));
                    }
                    #endregion
                    break;
                case "Z+":
                    #region Z+
                    {
                        AxisSet axisSet = axesComp.GetAxisSet(1);
                        if (channel.SelectedIndex < 0)
                        {
                            MessageBox.Show("Please select a channel.");
                            return;
                        }
                        int axisIndex = axisSet.AxisNames.Length - channel.SelectedIndex - 1;
                        HXAxis axisZ = tipsComp.Axis[axisSet.AxisNames[axisIndex]];
                        // Mirror of Z-: the step is added and capped at the maximum, so position
                        // 95, step 10 and maximum 100 give 100.
                        float target = axisZ.PublicPos + float.Parse(tbZJogMoveStep.Text);
                        if (target > axisZ.MaxPublicPos)
                            target = axisZ.MaxPublicPos;
                        int tipIndex = axisSet.TipNames.Length - channel.SelectedIndex - 1;

                        Task.Factory.StartNew(() => tipsComp.ZMove(axisSet.TipNames[tipIndex], target));
                    }
                    #endregion
                    break;
                case "Y+":
                    #region Y+
                    {
                        HXAxis axisY = tipsComp.Axis[AxisType.Y.ToString()];
                        float target;
                        // The direction flag decides which sign "+" means. When it is false, Y+
                        // moves toward the minimum and is clamped there instead.
                        if (DriverLib.Engine.MethodAction.Instance.IsYAxisForward)
                        {
                            target = axisY.PublicPos + float.Parse(tbYJogMoveStep.Text);
                            if (target > axisY.MaxPublicPos)
                                target = axisY.MaxPublicPos;
                        }
                        else
                        {
                            target = axisY.PublicPos - float.Parse(tbYJogMoveStep.Text);
                            if (target < axisY.MinPublicPos)
                                target = axisY.MinPublicPos;
                        }

                        // Y moves go through the tips component, while X moves below go through
                        // the axes component.
                        Task.Factory.StartNew(() => tipsComp.YMove(target));
                    }
                    #endregion
                    break;
                case "Y-":
                    #region Y-
                    {
                        HXAxis axisY = tipsComp.Axis[AxisType.Y.ToString()];
                        float target;
                        // This is the reverse of Y+. Forward subtracts the step and clamps at the
                        // minimum, otherwise it adds the step and clamps at the maximum.
                        if (DriverLib.Engine.MethodAction.Instance.IsYAxisForward)
                        {
                            target = axisY.PublicPos - float.Parse(tbYJogMoveStep.Text);
                            if (target < axisY.MinPublicPos)
                                target = axisY.MinPublicPos;
                        }
                        else
                        {
                            target = axisY.PublicPos + float.Parse(tbYJogMoveStep.Text);
                            if (target > axisY.MaxPublicPos)
                                target = axisY.MaxPublicPos;
                        }

                        Task.Factory.StartNew(() => tipsComp.YMove(target));
                    }
                    #endregion
                    break;
                case "X+":
                    #region X+
                    {
                        HXAxis axisX = axesComp.Axis[AxisType.X.ToString()];
                        float target;
                        // The X flag works like the Y flag: when it is false, X+ lowers the
                        // position and is bounded by the minimum.
                        if (DriverLib.Engine.MethodAction.Instance.IsXAxisForward)
                        {
                            target = axisX.PublicPos + float.Parse(tbXJogMoveStep.Text);
                            if (target > axisX.MaxPublicPos)
                                target = axisX.MaxPublicPos;
                        }
                        else
                        {
                            target = axisX.PublicPos - float.Parse(tbXJogMoveStep.Text);
                            if (target < axisX.MinPublicPos)
                                target = axisX.MinPublicPos;
                        }

                        Task.Factory.StartNew(() => axesComp.XMove(target));
                    }
                    #endregion
                    break;
                case "X-":
                    #region X-
                    {
                        HXAxis axisX = axesComp.Axis[AxisType.X.ToString()];
                        float target;
                        // This is the inverse of X+ under the same flag.
                        if (DriverLib.Engine.MethodAction.Instance.IsXAxisForward)
                        {
                            target = axisX.PublicPos - float.Parse(tbXJogMoveStep.Text);
                            if (target < axisX.MinPublicPos)
                                target = axisX.MinPublicPos;
                        }
                        else
                        {
                            target = axisX.PublicPos + float.Parse(tbXJogMoveStep.Text);
                            if (target > axisX.MaxPublicPos)
                                target = axisX.MaxPublicPos;
                        }

                        Task.Factory.StartNew(() => axesComp.XMove(target));
                    }
                    #endregion
                    break;
                case "Aspirate":
                    #region Aspirate
                    {
                        // Only an empty box is caught here. Text that is not a number still makes
                        // the parse two lines down throw.
                        if (string.IsNullOrEmpty(tbSJogMoveStep.Text))
                        {
                            MessageBox.Show("Please enter a volume.");
                            return;
                        }
                        // The parse runs before the channel check, so bad volume text throws even
                        // when no channel is selected.
                        AxisSet tipSet = axesComp.GetAxisSet(head.SelectedIndex + 1);
                        float volume = float.Parse(tbSJogMoveStep.Text);
                        if (channel.SelectedIndex < 0)
                        {
                            MessageBox.Show("Please select a channel.");
                            return;
                        }
                        int tipIndex = tipSet.TipNames.Length - channel.SelectedIndex - 1;
                        HXTip tip = tipsComp.Tips[tipSet.TipNames[tipIndex]];
                        // This rejects any aspiration that would overfill the tip. For example,
                        // with 150 in a tip of capacity 200, a request of 60 gives 210 and is
                        // refused. Exactly reaching the capacity is allowed.
                        if (tip.Liquid.Volume + volume > tip.MaxVolume)
                        {
                            MessageBox.Show("The volume is out of range.");
                            return;
                        }
                        AlarmCodeType alarmCode = default(AlarmCodeType);
                        // Unlike the jog moves, this call runs on the UI thread, and the result
                        // box appears only after it returns.
                        bool aspirated = tipsComp.Aspirate(ref alarmCode, tipSet.TipNames[tipIndex], volume, false, true);
                        if (aspirated)
                            MessageBox.Show("Aspirate succeeded.");
                        else
                            MessageBox.Show("Aspirate failed.");
                    }
                    #endregion
                    break;
                case "Dispense":
                    #region Dispense
                    {
                        // The same input checks as Aspirate, in the same order.
                        if (string.IsNullOrEmpty(tbSJogMoveStep.Text))
                        {
                            MessageBox.Show("Please enter a volume.");
                            return;
                        }
                        AxisSet tipSet = axesComp.GetAxisSet(head.SelectedIndex + 1);
                        float volume = float.Parse(tbSJogMoveStep.Text);
                        if (channel.SelectedIndex < 0)
                        {
                            MessageBox.Show("Please select a channel.");
                            return;
                        }
                        int tipIndex = tipSet.TipNames.Length - channel.SelectedIndex - 1;
                        HXTip tip = tipsComp.Tips[tipSet.TipNames[tipIndex]];
                        // This refuses to dispense more than the tip holds. For example, 30 held
                        // and 40 requested gives -10 and is refused, while dispensing all 30
                        // passes.
                        if (tip.Liquid.Volume - volume < 0f)
                        {
                            MessageBox.Show("The volume is out of range.");
                            return;
                        }
                        AlarmCodeType alarmCode = default(AlarmCodeType);
                        // This also runs synchronously. Only the boolean result is reported to the
                        // user.
                        bool dispensed = tipsComp.Dispense(ref alarmCode, tipSet.TipNames[tipIndex], volume, 0f, false);
                        if (dispensed)
                            MessageBox.Show("Dispense succeeded.");
                        else
                            MessageBox.Show("Dispense failed.");
                    }
                    #endregion
                    break;
            }
        }
    }
}
