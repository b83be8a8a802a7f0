/*
 * Runs continuous jogging from button presses: pressing a button starts a jog on the axis and
 * direction named by its Tag, and releasing it stops that axis. Both handlers return early unless
 * the continuous-jog checkbox is checked. The box is read again on release, so its state at
 * mouse-up decides whether StopJog is called. Axes are passed to dkurBmwqcS as AxisType names.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DriverLibrary;

namespace DriverTest.UIView;

public partial class DeviceCalibrationT400 : UserControl
{
    private void Btn_OnMouseDowm(object sender, MouseButtonEventArgs e)
    {
        // A null (indeterminate) IsChecked counts as unchecked.
        if (!chkIsContinuouslyJog.IsChecked.HasValue || !chkIsContinuouslyJog.IsChecked.Value)
            return;
        // A non-string Tag throws InvalidCastException, and an unmatched Tag does nothing.
        var name = (string)((FrameworkElement)sender).Tag;
        switch (name)
        {
            case "btnXadd":
                dkurBmwqcS.JogMove(AxisType.X.ToString());
                break;
            case "btnYadd":
                break;
            case "btnZadd":
                dkurBmwqcS.JogMove(AxisType.Z.ToString()); 
                break;
            case "btnZadd2":
                break;
            case "btnXdown":
                // The -1 argument selects the negative direction; add buttons use the one-argument
                // form.
                dkurBmwqcS.JogMove(AxisType.X.ToString(), -1); 
                break;
            case "btnYdown":
                break;
            case "btnZdown":
                dkurBmwqcS.JogMove(AxisType.Z.ToString(), -1);
                break;
            case "btnZdown2":
                break;
        }
    }

    private void Btn_OnMouseUp(object sender, MouseButtonEventArgs e)
    {
        if (!chkIsContinuouslyJog.IsChecked.HasValue || !chkIsContinuouslyJog.IsChecked.Value)
            return;
        var name = (string)((FrameworkElement)sender).Tag;
        switch (name)
        {
            case "btnXadd":
                dkurBmwqcS.StopJog(AxisType.X.ToString());
                break;
            case "btnYadd":
                break;
            case "btnZadd":
                dkurBmwqcS.StopJog(AxisType.Z.ToString());
                break;
            case "btnZadd2":
                break;
            // StopJog takes only the axis, so both X directions make the same stop call.
            case "btnXdown":
                dkurBmwqcS.StopJog(AxisType.X.ToString());
                break;
            case "btnYdown":
                break;
            case "btnZdown":
                dkurBmwqcS.StopJog(AxisType.Z.ToString());
                break;
            case "btnZdown2":
                break;
        }
    }
}
