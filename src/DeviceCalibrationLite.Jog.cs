/*
 * Press-and-hold jog controls for a calibration view. Mouse-down reads the pressed element's Tag
 * and the selected head to pick one axis and a direction, then starts it with SimpleMove on
 * rBY2Jbotao. Mouse-up stops X plus the selected head's Z, Y and P axes, and it is where this code
 * halts a move that mouse-down started. The two click handlers instead await JogAxis on Y1 with
 * direction +1 or -1.
 */
using DriverLib.Engine;
using DriverLibrary;
using MahApps.Metro.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DriverManager;

namespace DriverTest.UIView
{ 
    public partial class DeviceCalibrationLite : UserControl
    {
        #region 液位方向

        /// <summary>
        /// Y1 is passed as its enum value cast to int; the backward handler below differs only in
        /// passing -1.
        /// </summary>
        private async void btnJogY1Forward_Click(object e, RoutedEventArgs o)
        {
            await JogAxis((int)AxisType.Y1, 1);
        }
        /// <summary>
        /// The released button is not checked, so every axis of the selected head is stopped,
        /// whichever one was moving.
        /// </summary>
        private void JogButton_MouseUp(object e, RoutedEventArgs o)
        {
            // The first head (index 0) stops its own axes; any other selection falls to the
            // second head's axes.
            if (head.SelectedIndex == 0)
            {               
                // X is stopped in both branches because both heads use the same X axis.
                rBY2Jbotao.StopMove(AxisType.X.ToString(), AxisType.Z1.ToString(), AxisType.Y1.ToString());
                rBY2Jbotao.StopMove(new string[] { AxisType.P1.ToString() });
            }
            else
            {
                rBY2Jbotao.StopMove(AxisType.X.ToString(), AxisType.Z2.ToString(), AxisType.Y2.ToString());
                rBY2Jbotao.StopMove(new string[] { AxisType.P2.ToString() });
            }
        }

        private async void btnJogY1Backward_Click(object e, RoutedEventArgs o)
        {
            await JogAxis((int)AxisType.Y1, -1);
        }

        #endregion

        /// <summary>
        /// The sender is cast to FrameworkElement and its Tag to string, so either cast throws on a
        /// mismatched type. A null Tag or an unlisted tag matches no case and starts nothing.
        /// </summary>
        private void JogButton_MouseDown(object e, MouseButtonEventArgs o)
        {
            if (head.SelectedIndex == 0)
            {
                var name = (string)((FrameworkElement)e).Tag;
                switch (name)
                {
                    // The "_p" suffix flips the direction of the same axis: for Y the plain tag
                    // moves -1, while for Z the plain tag moves +1.
                    case "Button_Press_BTUp":
                        rBY2Jbotao.SimpleMove(AxisType.Y1.ToString(), -1);
                        break;
                    case "Button_Press_BTUp_p":
                        rBY2Jbotao.SimpleMove(AxisType.Y1.ToString(), 1);
                        break;
                    case "Button_Press_BTDown_p":
                        rBY2Jbotao.SimpleMove(AxisType.Z1.ToString(), -1);
                        break;
                    case "Button_Press_BTDown":
                        rBY2Jbotao.SimpleMove(AxisType.Z1.ToString(), 1);
                        break;
                    case "Button_Press_LRIn":
                        {
                            // The inversion setting flips X only for the first head. The
                            // second head's branch below always uses a fixed direction.
                            bool isfun = MethodAction.Instance.GetXReverse();
                            // With GetXReverse false, "Button_Press_LRIn" moves X by -1. With it
                            // true, the move is +1.
                            rBY2Jbotao.SimpleMove(AxisType.X.ToString(), isfun ? 1 : -1);
                        }
                        break;
                    case "Button_Press_LRIn_p":
                        {
                            bool isfun = MethodAction.Instance.GetXReverse();
                            rBY2Jbotao.SimpleMove(AxisType.X.ToString(), isfun ? -1 : 1);
                        }
                        break;
                    case "Button_Press_PDown_p":
                        // Plunger jogging is blocked while the liquid-volume box is checked. An
                        // indeterminate (null) state counts as unchecked through "?? false", so
                        // the move goes ahead.
                        if (!(chkLiquidVolume.IsChecked ?? false))
                        {
                            rBY2Jbotao.SimpleMove(AxisType.P1.ToString(), 1);
                        }
                        break;
                    case "Button_Press_PUp_p":
                        if (!(chkLiquidVolume.IsChecked ?? false))
                        {
                            rBY2Jbotao.SimpleMove(AxisType.P1.ToString(), -1);
                        }
                        break;
                }
            }
            else
            {
                // This branch repeats the first head's mapping on Y2, Z2 and P2.
                var tag = (string)((FrameworkElement)e).Tag;
                switch (tag)
                {
                    case "Button_Press_BTUp":
                        rBY2Jbotao.SimpleMove(AxisType.Y2.ToString(), -1);
                        break;
                    case "Button_Press_BTUp_p":
                        rBY2Jbotao.SimpleMove(AxisType.Y2.ToString(), 1);
                        break;
                    case "Button_Press_BTDown_p":
                        rBY2Jbotao.SimpleMove(AxisType.Z2.ToString(), -1);
                        break;
                    case "Button_Press_BTDown":
                        rBY2Jbotao.SimpleMove(AxisType.Z2.ToString(), 1);
                        break;
                    case "Button_Press_LRIn":
                        // X here matches the first head only when GetXReverse returns true:
                        // "Button_Press_LRIn" is +1 and "Button_Press_LRIn_p" is -1.
                        rBY2Jbotao.SimpleMove(AxisType.X.ToString(), 1);
                        break;
                    case "Button_Press_LRIn_p":
                        rBY2Jbotao.SimpleMove(AxisType.X.ToString(), -1);
                        break;
                    case "Button_Press_PDown_p":
                        // The same liquid-volume check gates the P2 moves.
                        if (!(chkLiquidVolume.IsChecked ?? false))
                        {
                            rBY2Jbotao.SimpleMove(AxisType.P2.ToString(), 1);
                        }
                        break;
                    case "Button_Press_PUp_p":
                        if (!(chkLiquidVolume.IsChecked ?? false))
                        {
                            rBY2Jbotao.SimpleMove(AxisType.P2.ToString(), -1);
                        }
                        break;
                }
            }
        }

    }
}
