/*
 * Mouse handlers for the manual jog buttons on this calibration control: each handler reads the
 * pressed or released button's Tag string and maps it to a motion axis named by an AxisType value.
 * A press starts a jog on a head 1 axis, with a direction of 1 or -1, or starts a gripper open or
 * close task. The matching release stops that same axis. Head_Mouse_Up also reads the head
 * selector, so one set of buttons can stop the axes of either head. Every handler ends by clearing
 * the shared isJogging flag.
 */
using DriverLib.Engine;
using DriverLibrary;
using PropertyChanged;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DriverManager;
using System.Windows.Media.TextFormatting;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationNucleicAcid_1.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_1 : UserControl
    {
        private void Head_Mouse_Up(object sender, MouseButtonEventArgs e)
        {
            // The first head is Head_1; any other selection falls to the Head_2 axes below.
            if (head.SelectedIndex == 0)
            {
                // The Tag of the control that raised the event names the button. A null Tag
                // matches no case and ends in default, while a Tag that is not a string makes the
                // cast throw.
                string location = (string)((FrameworkElement)sender).Tag;
                switch (location)
                {
                    // Forward and backward stop the same axis because stopping does not depend on
                    // direction; for example, releasing P_Backward with index 0 selected stops
                    // H1P.
                    case "P_Forward":
                        BGj5Yhub6n.StopMove(AxisType.H1P.ToString());
                        break;
                    case "P_Backward":
                        BGj5Yhub6n.StopMove(AxisType.H1P.ToString());
                        break;
                    case "Z_Up":
                        BGj5Yhub6n.StopMove(AxisType.H1Z.ToString());
                        break;
                    case "Z_Down":
                        BGj5Yhub6n.StopMove(AxisType.H1Z.ToString());
                        break;
                    // X is shared by both heads, so the same axis is stopped whichever head is
                    // selected.
                    case "X_Forward":
                        BGj5Yhub6n.StopMove(AxisType.X.ToString());
                        break;
                    case "X_Backward":
                        BGj5Yhub6n.StopMove(AxisType.X.ToString());
                        break;
                    // The reserved buttons have no axis, so releasing them only clears isJogging
                    // below.
                    case "Reserved_1":
                        break;
                    case "Reserved_2":
                        break;
                    default:
                        break;
                }
            }
            else
            {
                string location = (string)((FrameworkElement)sender).Tag;
                switch (location)
                {
                    // The same mapping as above, but with the head 2 axes H2P and H2Z in place of
                    // H1P and H1Z.
                    case "P_Forward":
                        BGj5Yhub6n.StopMove(AxisType.H2P.ToString());
                        break;
                    case "P_Backward":
                        BGj5Yhub6n.StopMove(AxisType.H2P.ToString());
                        break;
                    case "Z_Up":
                        BGj5Yhub6n.StopMove(AxisType.H2Z.ToString());
                        break;
                    case "Z_Down":
                        BGj5Yhub6n.StopMove(AxisType.H2Z.ToString());
                        break;
                    case "X_Forward":
                        BGj5Yhub6n.StopMove(AxisType.X.ToString());
                        break;
                    case "X_Backward":
                        BGj5Yhub6n.StopMove(AxisType.X.ToString());
                        break;
                    case "Reserved_1":
                        break;
                    case "Reserved_2":
                        break;
                    default:
                        break;
                }
            }
            // This is reached after every release, including unmatched tags, so the flag is
            // cleared even when no axis was stopped.
            isJogging = false;
        }
        /// <summary>
        /// Unlike Head_Mouse_Up, this handler never reads the head selector; its A and Z jogs
        /// always drive the head 1 axes H1A and H1Z.
        /// </summary>
        private void Jog_Mouse_Down(object sender, MouseButtonEventArgs e)
        {
            string location = (string)((FrameworkElement)sender).Tag;
            switch (location)
            {
                // The second argument gives the jog direction: -1 for the negative button and 1
                // for the positive one.
                case "Jog_A_Negative":
                    BGj5Yhub6n.JogMove(AxisType.H1A.ToString(), -1);
                    break;
                case "Jog_A_Positive":
                    BGj5Yhub6n.JogMove(AxisType.H1A.ToString(), 1);
                    break;
                case "Jog_Z_Positive":
                    BGj5Yhub6n.JogMove(AxisType.H1Z.ToString(), 1);
                    break;
                case "Jog_Z_Negative":
                    BGj5Yhub6n.JogMove(AxisType.H1Z.ToString(), -1);
                    break;
                case "Gripper2_Open":
                    // The gripper moves run through Task.Factory.StartNew, and the returned
                    // Task<bool> is not awaited. The handler therefore returns at once while the
                    // gripper routine runs on a worker thread.
                    Task.Factory.StartNew<bool>(OpenGripper2);
                    break;
                case "Gripper2_Close":
                    Task.Factory.StartNew<bool>(CloseGripper2);
                    break;
                case "Gripper1_Open":
                    Task.Factory.StartNew<bool>(OpenGripper1);
                    break;
                case "Gripper1_Close":
                    Task.Factory.StartNew<bool>(CloseGripper1);
                    break;
                default:
                    break;
            }
            isJogging = false;
        }
        /// <summary>
        /// Each Tag here is the same as in Jog_Mouse_Down, so releasing a button stops the axis
        /// that its press started.
        /// </summary>
        private void Jog_Mouse_Up(object sender, MouseButtonEventArgs e)
        {
            string location = (string)((FrameworkElement)sender).Tag;
            switch (location)
            {
                case "Jog_A_Negative":
                    BGj5Yhub6n.StopMove(AxisType.H1A.ToString());
                    break;
                case "Jog_A_Positive":
                    BGj5Yhub6n.StopMove(AxisType.H1A.ToString());
                    break;
                case "Jog_Z_Positive":
                    BGj5Yhub6n.StopMove(AxisType.H1Z.ToString());
                    break;
                case "Jog_Z_Negative":
                    BGj5Yhub6n.StopMove(AxisType.H1Z.ToString());
                    break;
                case "Gripper2_Open":
                    // Gripper axes are stopped through gaS53Q8PkS, which takes an array of axis
                    // names, while the other axes are stopped one name at a time through
                    // BGj5Yhub6n.
                    gaS53Q8PkS.StopMove(new string[] { AxisType.Gripper2.ToString() });
                    break;
                case "Gripper2_Close":
                    gaS53Q8PkS.StopMove(new string[] { AxisType.Gripper2.ToString() });
                    break;
                case "Gripper1_Open":
                    gaS53Q8PkS.StopMove(new string[] { AxisType.Gripper1.ToString() });
                    break;
                case "Gripper1_Close":
                    gaS53Q8PkS.StopMove(new string[] { AxisType.Gripper1.ToString() });
                    break;
                default:
                    break;
            }
            isJogging = false;
        }
    }
}
