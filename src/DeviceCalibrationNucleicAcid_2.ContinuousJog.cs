/*
 * Runs continuous jogging of the nucleic-extraction X and Y axes: pressing a button starts a jog
 * and releasing it stops that axis. Both handlers act only while the continuous-jog checkbox is
 * checked, and they pick the axis from the sender's Tag, which must match a case label. Pump and
 * needle-plate tags do nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationNucleicAcid_2.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
        private void LocationUp_MouseDown(object sender, MouseButtonEventArgs e)
        {
            bool? chk = chkIsContinuouslyJog.IsChecked;
            // An unchecked or indeterminate checkbox skips the jog; testing for null first keeps
            // bool.Parse from seeing a null value's empty text.
            if (chk == null || !bool.Parse(chk.ToString()))
            {
                return;
            }

            // A null Tag matches no case, and a Tag that is not a string makes the cast throw.
            string name = (string)((FrameworkElement)sender).Tag;

            switch (name)
            {

                case "XLeft":
                    // The sign of the second argument sets the direction: XLeft passes 1 and
                    // XRight passes -1, and YFront and YBack follow the same pattern.
                    YFD9Q36vou.Move_Jog(DriverLibrary.AxisType.Nucleic_Extraction_X.ToString(), 1);
                    break;
                case "XRight":
                    YFD9Q36vou.Move_Jog(DriverLibrary.AxisType.Nucleic_Extraction_X.ToString(), -1);
                    break;
               
                case "YFront":
                    YFD9Q36vou.Move_Jog(DriverLibrary.AxisType.Nucleic_Extraction_Y.ToString(), 1);
                    break;
                case "YBack":
                    YFD9Q36vou.Move_Jog(DriverLibrary.AxisType.Nucleic_Extraction_Y.ToString(), -1);
                    break;

                case "Transferring_Tubes_Pump_Down":
                case "Transferring_Tubes_Pump_Up":
                case "Needle_Plate_Downward":
                case "Needle_Plate_Upward":
                    break;
            }

            isJogging = false;
        }

        private void LocationUp_MouseUp(object sender, MouseButtonEventArgs e)
        {
            bool? chk = chkIsContinuouslyJog.IsChecked;
            if (chk == null || !bool.Parse(chk.ToString()))
            {
                return;
            }

            string name = (string)((FrameworkElement)sender).Tag;

            switch (name)
            {
                case "XLeft":
                case "XRight":
                    // Stopping takes only the axis name, so both X directions share one stop call.
                    YFD9Q36vou.Move_Stop(DriverLibrary.AxisType.Nucleic_Extraction_X.ToString());
                    break;

                case "Transferring_Tubes_Pump_Down":
                case "Transferring_Tubes_Pump_Up":
                    break;

                case "Needle_Plate_Downward":
                case "Needle_Plate_Upward":
                    break;

                case "YFront":
                case "YBack":
                    YFD9Q36vou.Move_Stop(DriverLibrary.AxisType.Nucleic_Extraction_Y.ToString());
                    break;

            }

            isJogging = false;
        }
    }
}
