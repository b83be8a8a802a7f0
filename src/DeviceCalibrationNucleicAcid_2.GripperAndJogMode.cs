/*
 * Handles a calibration control's buttons for running a tip axis, homing and moving the gripper,
 * cleaning up on unload and setting jog-button state. Each action handler reads its inputs from
 * the control's combo boxes and text boxes, calls a driver helper, and reports the boolean result
 * through ShowInfo with decoded message text. Both gripper handlers pass Rrl9HMbCNQ and the same
 * decoded axis name, DecodeText(2874).
 */
using DriverLibrary;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
        private void TipsAxis_Click(object sender, RoutedEventArgs e)
        {
            // The head combo box is zero-based but GetAxisSet receives SelectedIndex + 1, so the
            // first head item is passed as 1.
            AxisSet axisSet = (AxisSet)GetAxisSet(YFD9Q36vou, head.SelectedIndex + 1);
            bool ok = false;
            // SelectedIndex is -1 when nothing is chosen, so this check must run before the index
            // is used on the axis item array below.
            if (channel.SelectedIndex < 0)
            {
                ShowInfo(DecodeText(3714));
                return;
            }
            ok = RunTipsAxis(gFt9smQaQn, ((object[])GetAxisItems(axisSet))[channel.SelectedIndex]);
            if (ok)
            {
                ShowInfo(DecodeText(2606));
            }
            else
            {
                ShowInfo(DecodeText(2620));
            }
        }

        private void GrabHome_Click(object sender, RoutedEventArgs e)
        {
            bool ok = GripperHome(Rrl9HMbCNQ, DecodeText(2874), 60);
            ShowInfo(DecodeText(2894) + (ok ? DecodeText(2910) : DecodeText(2902)));
        }

        private void GrabMove_Click(object sender, RoutedEventArgs e)
        {
            if (tbGrabDestPos.Text.Length > 0)
            {
                // Non-numeric text is rejected here, as an empty box is above.
                float destPos;
                if (!float.TryParse(tbGrabDestPos.Text, out destPos))
                {
                    ShowInfo(DecodeText(2954));
                    return;
                }
                // The axis is fetched only to read its current position, which selects the move
                // profile below.
                HXAxis axis = (HXAxis)GetGripperAxis(Rrl9HMbCNQ, ((AxisType)21).ToString());
                bool ok;
                int force;
                if (!int.TryParse(tbGrabForce.Text, out force))
                {
                    ShowInfo("力度值不合理，请重新设置");
                    return;
                }
                // Force is clamped to the range 20 to 100: for example, 150 becomes 100 and 5
                // becomes 20.
                if (force > 100)
                {
                    force = 100;
                }
                else if (force < 20)
                {
                    force = 20;
                }
                // A target below the current position uses the clamped force with a final argument
                // of 5; any other target ignores the entered force and uses 100 with 10.
                if (destPos < GetCurrentPosition(axis))
                {
                    ok = GripperMoveTo(Rrl9HMbCNQ, DecodeText(2874), destPos, 100, force, 5);
                }
                else
                {
                    ok = GripperMoveTo(Rrl9HMbCNQ, DecodeText(2874), destPos, 100, 100f, 10);
                }
                ShowInfo(DecodeText(2946) + (ok ? DecodeText(2910) : DecodeText(2902)));
            }
            else
            {
                ShowInfo(DecodeText(2954));
            }
        }

        private void CheckBox_Change(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                }
            }
            catch (Exception)
            {
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // The StopAll handler is called directly with null sender and args before UuT9gKqpZS
            // is set and the shared MethodAction instance is released.
            StopAll_Click(null, null);
            UuT9gKqpZS = true;
            ReleaseMethodAction(DriverLib.Engine.MethodAction.Instance);
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any selection change in a combo box wired to this handler refreshes the shown
            // position.
            RefreshPosition();
        }

        private void chkIsContinuouslyJog_Checked(object sender, RoutedEventArgs e)
        {
            UpdateJogButtons();
        }

        private void chkIsContinuouslyJog_Unchecked(object sender, RoutedEventArgs e)
        {
            UpdateJogButtons();
        }

        private void UpdateJogButtons()
        {
            bool? isChecked = chkIsContinuouslyJog.IsChecked;
            // A null IsChecked counts as unchecked, so the eight step buttons stay enabled.
            bool isJog = isChecked.HasValue ? isChecked.Value : false;
            idBtnUpRight.IsEnabled = !isJog;
            idBtnLeftDown.IsEnabled = !isJog;
            idBtnZUp.IsEnabled = !isJog;
            idBtnZDown.IsEnabled = !isJog;
            idBtnGrabClose.IsEnabled = !isJog;
            idBtnGrabOpen.IsEnabled = !isJog;
            idBtnGrabCWRotate.IsEnabled = !isJog;
            idBtnGrabCCWRotate.IsEnabled = !isJog;
        }
    }
}
