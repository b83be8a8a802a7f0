/*
 * Mouse-button handlers drive motors by press-and-hold jogging: each handler reads the string Tag
 * of the clicked element and maps it to an axis name and, on press, a direction. Press handlers
 * start motion and release handlers stop the same axis, so each button needs both handlers wired
 * for motion to end. Pipetter Z and plunger axes are chosen between unit 1 and unit 2 from the
 * head selection. Disc S and Z jogs run on background tasks and are stopped through eMwNpgoZe0
 * instead of BRvNiLc1aE. Every handler ends by clearing viiNkyTptw.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DriverLibrary;
using DriverManager;
using Newtonsoft.Json.Linq;
using PropertyChanged;
using System.Windows.Media.Animation;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationLite200 : UserControl
    {
        private void axisJogMoveMouseUp(object sender, MouseButtonEventArgs e)
        {
            // A Tag that is not a string throws here; a null Tag matches no case, so nothing is
            // stopped but viiNkyTptw is still cleared.
            string target = (string)((System.Windows.FrameworkElement)sender).Tag;
            // Only the exact text "PlatformPippeter1" selects unit 1; any other selected item
            // stops the unit 2 axis.
            string axisType = head.SelectedItem.ToString();
            switch (target)
            {
                case "XAdd":
                case "XSub":
                    // The X buttons stop PipetterX1 whichever unit is selected.
                    BRvNiLc1aE.StopMove(AxisType.PipetterX1.ToString());
                    break;
                case "ZAdd":
                case "ZSub":
                    if (axisType == "PlatformPippeter1")
                    {
                        BRvNiLc1aE.StopMove(AxisType.PipetterZ1.ToString());
                    }
                    else
                    {
                        BRvNiLc1aE.StopMove(AxisType.PipetterZ2.ToString());
                    }
                    break;
                case "SpAdd":
                case "SpSub":
                    if (axisType == "PlatformPippeter1")
                    {
                        BRvNiLc1aE.StopMove(AxisType.PipetterS1.ToString());
                    }
                    else
                    {
                        BRvNiLc1aE.StopMove(AxisType.PipetterS2.ToString());
                    }
                    break;      //柱塞
            }
            viiNkyTptw = false;
        }

        private void auxiliaryJogMoveMouseDown(object sender, MouseButtonEventArgs e)
        {
            string target = (string)((System.Windows.FrameworkElement)sender).Tag;
            switch (target)
            {
                case "DiscXAdd":
                    BRvNiLc1aE.JogMove(AxisType.ReactionDisc_X.ToString(), MotorDirection.Positive);
                    break;
                case "DiscXSub":
                    BRvNiLc1aE.JogMove(AxisType.ReactionDisc_X.ToString(), MotorDirection.Negative);
                    break;
                case "PipetterZAdd":
                    BRvNiLc1aE.JogMove(AxisType.PipetterZ1.ToString(), MotorDirection.Positive);
                    break;
                case "PipetterZSub":
                    BRvNiLc1aE.JogMove(AxisType.PipetterZ1.ToString(), MotorDirection.Negative);
                    break;
                case "DiscSpAdd":
                    // Started on a task so the UI thread returns at once; the returned bool is not
                    // awaited or read here.
                    Task.Factory.StartNew<bool>(JogDiscSPositive);
                    break;
                case "DiscSpSub":
                    Task.Factory.StartNew<bool>(JogDiscSNegative);
                    break;
                case "DiscZAdd":
                    Task.Factory.StartNew<bool>(JogDiscZPositive);
                    break;
                case "DiscZSub":
                    Task.Factory.StartNew<bool>(JogDiscZNegative);
                    break;
            }
            viiNkyTptw = false;
        }

        private void auxiliaryJogMoveMouseUp(object sender, MouseButtonEventArgs e)
        {
            string target = (string)((System.Windows.FrameworkElement)sender).Tag;
            switch (target)
            {
                case "DiscXAdd":
                case "DiscXSub":
                    BRvNiLc1aE.StopMove(AxisType.ReactionDisc_X.ToString());
                    break;
                case "PipetterZAdd":
                case "PipetterZSub":
                    BRvNiLc1aE.StopMove(AxisType.PipetterZ1.ToString());
                    break;
                case "DiscSpAdd":
                case "DiscSpSub":
                    // Takes an array of axis names, here holding just the one disc axis.
                    eMwNpgoZe0.StopMove(new string[] { AxisType.ReactionDisc_S.ToString() });
                    break;
                case "DiscZAdd":
                case "DiscZSub":
                    eMwNpgoZe0.StopMove(new string[] { AxisType.ReactionDisc_Z.ToString() });
                    break;
            }
            viiNkyTptw = false;
        }

        private void openMethodWindowClick(object sender, RoutedEventArgs e)
        {
            MethodWindow methodWindow = new MethodWindow();
            // Show is non-modal, so each click opens another independent window.
            methodWindow.Show();
        }
    }
}
