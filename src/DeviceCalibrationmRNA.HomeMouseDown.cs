/*
 * Sends a homing command on a mouse press while continuous jogging is on and the first head is
 * selected. The pressed control's Name picks the axis: "HomeCMD" homes X and "HomeZ" homes Z1
 * through aYti701ZTf.MoveHome. Every other name does nothing.
 */
using DriverLibrary;
using DriverManager;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using PropertyChanged;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationmRNA.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationmRNA : UserControl
    {
        /// <summary>
        /// Shared mouse-down handler for several named controls. It acts only when continuous
        /// jogging is on and the first head (index 0) is selected.
        /// </summary>
        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // IsChecked is a nullable bool, so an unchecked or indeterminate box (null) also
            // leaves here.
            if (chkIsContinuouslyJog.IsChecked != true) return;
            if (head.SelectedIndex != 0) { return; }
            // A sender that is not a FrameworkElement makes this cast throw.
            string abc = ((FrameworkElement)sender).Name;
            string xxx = abc;
            switch (xxx)
            {
                // These names are matched but start no action in this handler.
                case "Refresh":
                    break;
                case "start":
                    break;
                case "btRefresh":
                    break;
                case "start1":
                    break;
                case "start2":
                    break;
                case "btRefreshST":
                    break;
                case "HomeCMD":
                    // MoveHome receives the axis as its enum name, for example "X".
                    aYti701ZTf.MoveHome(AxisType.X.ToString());
                    break;
                case "HomeZ":
                    aYti701ZTf.MoveHome(AxisType.Z1.ToString());
                    break;
                default:
                    break;
            }
        }
    }
}
