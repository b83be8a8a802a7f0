/*
 * Holding the mouse on one of four tagged ellipses jogs the X or Y axis through Kir6exkpOl, while
 * continuous jog is checked. MouseDown starts inching on the axis, and MouseUp stops that same
 * axis, so each press relies on a matching release.
 */
using DataRWDalDrive;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using MahApps.Metro.Controls;
using PropertyChanged;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationX5 : UserControl
    {
        /// <summary>
        /// Starts inching only when the checkbox is exactly true; an unchecked or null
        /// (indeterminate) state does nothing.
        /// </summary>
        private void Ellipse_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var isContinuouslyJog = chkIsContinuouslyJog.IsChecked;
            if (isContinuouslyJog !=null &&isContinuouslyJog.Value == true)
            {
                // The Tag must be a string, or the cast throws; tags other than "1" to "4" fall
                // through the switch.
                var tag = (string)((FrameworkElement)sender).Tag;

                switch ( tag)
                {
                    // Tags "1" and "2" pass +1 and -1 for X; tags "3" and "4" do the same for Y.
                    case "1":
                        Kir6exkpOl.PointInchingControlCW(AxisType.X.ToString(), 1);
                        break;
                    case "2":
                        Kir6exkpOl.PointInchingControlCW(AxisType.X.ToString(), -1);
                        break;
                    case "3":
                        Kir6exkpOl.PointInchingControlCW(AxisType.Y.ToString(), 1);
                        break;
                    case "4":
                        Kir6exkpOl.PointInchingControlCW(AxisType.Y.ToString(), -1);
                        break;
                }
            }

        }

        /// <summary>
        /// The checkbox is read again at release, so unchecking it mid-press skips StopInching.
        /// </summary>
        private void Ellipse_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var isContinuouslyJog = chkIsContinuouslyJog.IsChecked;
            if (isContinuouslyJog != null && isContinuouslyJog.Value == true)
            {
                var tag = (string)((FrameworkElement)sender).Tag;

                switch (tag)
                {
                    // Both tags of an axis stop the whole axis, so the jog sign plays no part
                    // here.
                    case "1":
                        Kir6exkpOl.StopInching(AxisType.X.ToString() );
                        break;
                    case "2":
                        Kir6exkpOl.StopInching(AxisType.X.ToString() );
                        break;
                    case "3":
                        Kir6exkpOl.StopInching(AxisType.Y.ToString());
                        break;
                    case "4":
                        Kir6exkpOl.StopInching(AxisType.Y.ToString());
                        break;
                }
            }
        }
    }
}
