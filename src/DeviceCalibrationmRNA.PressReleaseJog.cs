/*
 * Starts and stops continuous jogging of the galvo X and Y center axes from four direction
 * buttons. One handler starts motion on an axis in a signed direction, and the other stops that
 * axis. Both read the clicked element's Tag to choose the axis, and both do nothing unless the
 * continuous-jog checkbox is checked.
 */
using DriverLibrary;
using DriverManager;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationmRNA : UserControl
    {
        private void Button1_Click(object e, MouseButtonEventArgs o)
        {
            bool? isContinuouslyJog = chkIsContinuouslyJog.IsChecked;
            // A null IsChecked, as from a three-state checkbox, counts as unchecked, so no motion
            // starts.
            if (!isContinuouslyJog.HasValue || !chkIsContinuouslyJog.IsChecked.Value)
            {
                return;
            }
            // The sender must be a FrameworkElement whose Tag is a string, or the casts throw; an
            // unknown tag falls to default and moves nothing.
            string name = (string)((FrameworkElement)e).Tag;
            switch (name)
            {
                case "btnPos1":
                    // btnPos1 and btnPos2 drive the X axis in directions 1 and -1; btnPos3 and
                    // btnPos4 do the same for Y.
                    aYti701ZTf.Move(AxisType.GalvoXCenter.ToString(), 1);
                    break;
                case "btnPos2":
                    aYti701ZTf.Move(AxisType.GalvoXCenter.ToString(), -1);


                    break;

                case "btnPos3":
                    aYti701ZTf.Move(AxisType.GalvoYCenter.ToString(), 1);

                    break;

                case "btnPos4":
                    aYti701ZTf.Move(AxisType.GalvoYCenter.ToString(), -1);

                    break;

                default:
                    break;
            }
        }

        private void tbtnLaserOutPut_Click(object e, MouseButtonEventArgs o)
        {

            bool? isContinuouslyJog = chkIsContinuouslyJog.IsChecked;
            if (!isContinuouslyJog.HasValue || !chkIsContinuouslyJog.IsChecked.Value)
            {
                return;
            }
            // Stopping ignores direction, so both tags of a pair stop the same axis.
            string name = (string)((FrameworkElement)e).Tag;
            switch (name)
            {
                case "btnPos1":
                    aYti701ZTf.JogAxisStop(AxisType.GalvoXCenter.ToString());
                    break;
                case "btnPos2":
                    aYti701ZTf.JogAxisStop(AxisType.GalvoXCenter.ToString());

                    break;

                case "btnPos3":
                    aYti701ZTf.JogAxisStop(AxisType.GalvoYCenter.ToString());

                    break;

                case "btnPos4":
                    aYti701ZTf.JogAxisStop(AxisType.GalvoYCenter.ToString());
                    break;

                default:
                    break;
            }
        }


    }
}
