/*
 * When the left mouse button is released on a jog control, with head index 4 or 5 and continuous
 * jog checked, writes a setting of that axis to the main form: JogCycleDelay for up/down arrows,
 * JogCycle otherwise.
 */
using DriverLibrary;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationHXFX.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationHXFX : UserControl
    {
        private void Grid_MouseLeftButtonUp_1(object sender, MouseButtonEventArgs e)
        {
            int mm = (int)head.SelectedIndex;
            if (mm != 4 && mm != 5)
                return;
            var tag = (sender as FrameworkElement).Tag ;
            bool? rs = chkIsContinuouslyJog.IsChecked;
            // An indeterminate (null) checkbox counts as unchecked.
            if (rs == null || rs == false)
                return;
            var tagType = (tag as string);
            
            var cmd = (AxisSet)idAxis.GetCardPulseOut(mm);
            // Any other tag, or a null one from a non-string Tag, takes the JogCycle branch.
            if (tagType == "↓"|| tagType == "↑")
            {
                idAxis.mainform_setText(cmd.JogCycleDelay.ToString());
            }
            else
            {
                idAxis.mainform_setText(cmd.JogCycle.ToString());
            }
        }
    }
}
