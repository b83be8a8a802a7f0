/*
 * Lets the user jog an axis by holding a button: mouse-down starts continuous motion through
 * wkfGRk1wBP.ContinuousMove and mouse-up calls ContinuousStop on the same axis. Both handlers act
 * only while chkIsContinuouslyJog is checked and pick the axis by the sender's Name, so the button
 * names in the two switch statements must match.
 */
using DataRWDalDrive;
using DriverLibrary;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DriverManager;
using PropertyChanged;
using System.Windows.Threading;
using Application = System.Windows.Application;
using DriverLib.Engine;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX9.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX9 : UserControl
    {
        //松开连续移动按键   
        private void BtnTestContinuousMove_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The cast throws InvalidCastException if this handler is attached to a sender that is
            // not a FrameworkElement.
            string name = ((FrameworkElement)sender).Name;
            // IsChecked is a nullable bool, so an indeterminate (null) checkbox skips the stop
            // just as an unchecked one does.
            if (chkIsContinuouslyJog.IsChecked != true)
                return;

            string btnName = name;
            switch (btnName)
            {
                // The X and R1 buttons only break, so neither pressing nor releasing them moves
                // anything.
                case "btnCalibrationContinuousMoveXIncrease":
                    break;
                case "btnCalibrationContinuousMoveZIncrease":
                    //运动暂停
                    wkfGRk1wBP.ContinuousStop(AxisType.Z1.ToString());
                    break;
                case "btnTestContinuousMoveR1Increase":
                    break;
                case "btnCalibrationContinuousMoveZDecrease":
                    //运动暂停
                    wkfGRk1wBP.ContinuousStop(AxisType.Z1.ToString());
                    break;
                case "btnCalibrationContinuousMoveR1Decrease":
                    break;
                case "btnCalibrationContinousMoveAxisZ2X":
                    // Both Z2 buttons stop the same axis, because on press they differ only in
                    // direction.
                    wkfGRk1wBP.ContinuousStop(AxisType.Z2.ToString());
                    break;
                case "btnCalibrationContinousMoveAxisZ2Y":
                    wkfGRk1wBP.ContinuousStop(AxisType.Z2.ToString());
                    break;
                default:
                    break;
            }
        }

        //按下连续移动按键
        private void BtnTestContinuousMove_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            string name = ((FrameworkElement)sender).Name;
            if (chkIsContinuouslyJog.IsChecked != true)
                return;

            switch (name)
            {
                case "btnCalibrationContinuousMoveXIncrease":
                    break;
                case "btnCalibrationContinuousMoveZIncrease":
                    // The second argument is the direction: 1 for Z increase, -1 for Z decrease.
                    wkfGRk1wBP.ContinuousMove(AxisType.Z1.ToString(), 1);
                    break;
                case "btnTestContinuousMoveR1Increase":
                    break;
                case "btnCalibrationContinuousMoveZDecrease":
                    wkfGRk1wBP.ContinuousMove(AxisType.Z1.ToString(), -1);
                    break;
                case "btnCalibrationContinuousMoveR1Decrease":
                    break;
                case "btnCalibrationContinousMoveAxisZ2X":
                    // The Z2X button drives Z2 at -1 and the Z2Y button at 1.
                    wkfGRk1wBP.ContinuousMove(AxisType.Z2.ToString(), -1);
                    break;
                case "btnCalibrationContinousMoveAxisZ2Y":
                    wkfGRk1wBP.ContinuousMove(AxisType.Z2.ToString(), 1);
                    break;
                default:
                    break;
            }
        }
    }
}
