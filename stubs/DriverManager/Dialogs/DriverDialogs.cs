// Stand-in for the host application's driver dialogs (DriverManager.Dialogs): a window that shows
// the calibration site of an arm, and a message box that returns the button pressed.
using System.Windows;
using System.Windows.Controls;

namespace DriverManager.Dialogs
{
    public enum DriverMultDialogType
    {
        SelectCalibrationCoord,
    }

    public enum DriverMultMessageBoxType
    {
        OKCancel_WARN,
    }

    public class DriverSelectMotorDialog : Window
    {
        private readonly TextBlock siteText = new TextBlock { Margin = new Thickness(10) };

        public DriverSelectMotorDialog(DriverMultDialogType type)
        {
            Title = type.ToString();
            SizeToContent = SizeToContent.WidthAndHeight;
            Content = siteText;
        }

        public int ArmIndex { get; set; }

        /// <summary>Shows the site the arm is to be calibrated at.</summary>
        public void SetSite(int armId, string region, int hole)
        {
            siteText.Text = string.Format("Arm {0} ({1}): region {2}, hole {3}", armId, ArmIndex, region, hole);
        }
    }

    public class DriverMessageBox : Window
    {
        public DriverMessageBox(DriverMultMessageBoxType type, string message)
        {
            Title = type.ToString();
            SizeToContent = SizeToContent.WidthAndHeight;
            Button ok = new Button { Content = "OK", Margin = new Thickness(5), IsDefault = true };
            Button cancel = new Button { Content = "Cancel", Margin = new Thickness(5), IsCancel = true };
            ok.Click += (s, e) => DialogResult = true;
            cancel.Click += (s, e) => DialogResult = false;
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(new TextBlock { Text = message });
            panel.Children.Add(buttons);
            Content = panel;
        }
    }
}
