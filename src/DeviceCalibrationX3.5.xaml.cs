using DriverLib;
using DriverLibrary;
using DriverManager;
using MahApps.Metro.Controls;
using MotionFramework.Configure;
using MotionFramework.Event;
using System.Windows.Controls;
using PropertyChanged;
using System.Windows;
using System.Windows.Threading;
using log4net;
using MotionFramework.Common;
using ConfigFileHelper;
using Config;
using System.Windows.Input;
using ControlLib;
using Newtonsoft.Json;
using Microsoft.Win32;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX3.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX3 : UserControl
    {
        /// <summary>
        /// Starts continuous positive motion on the axis named by the pressed element's Tag, but
        /// only while continuous jogging is checked. The motion keeps running until the matching
        /// release handler calls StopAxes, so each press must be paired with a release on the same
        /// Tag.
        /// </summary>
        private void BtnCaclirationJogPositivePress(object sender, MouseButtonEventArgs e)
        {
            bool? isX = chkIsContinuouslyJog.IsChecked;
            // An indeterminate (null) checkbox counts as unchecked, so a press in that state moves
            // nothing.
            if (isX == null || isX == false)
            {
                return;
            }
            // The cast assumes every wired element's Tag is a string. A non-string Tag throws
            // here, and a null Tag falls through to the default case.
            string axis = (string)((FrameworkElement)sender).Tag;
            switch (axis)
            {
                case "X":
                    {
                        // The second argument is 1 for every case in this handler, which sets the
                        // positive jog direction.
                        selectAxesComp.FreerunAxes(AxisType.X.ToString(), 1);
                    }
                    break;
                case "Y":
                    {
                        selectAxesComp.FreerunAxes(AxisType.Y.ToString(), 1);
                    }
                    break;
                case "Z":
                    {
                        selectAxesComp.FreerunAxes(AxisType.Z.ToString(), 1);
                    }
                    break;
                            case "X1":
                    {
                        selectAxesComp.FreerunAxes(AxisType.X1.ToString(), 1);
                    }
                    break;
                case "Y1":
                    {
                        selectAxesComp.FreerunAxes(AxisType.Y1.ToString(), 1);
                    }
                    break;
                case "Z1":
                    {
                        selectAxesComp.FreerunAxes(AxisType.Z1.ToString(), 1);
                    }
                    break;
                case "X2":
                    {
                        selectAxesComp.FreerunAxes(AxisType.X2.ToString(), 1);
                    }
                    break;
                case "Y2":
                    {
                        selectAxesComp.FreerunAxes(AxisType.Y2.ToString(), 1);
                    }
                    break;
                case "Z2":
                    {
                        selectAxesComp.FreerunAxes(AxisType.Z2.ToString(), 1);
                    }
                    break;
                case "X3":
                    {
                        selectAxesComp.FreerunAxes(AxisType.X3.ToString(), 1);
                    }
                    break;
                case "Y3":
                    {
                        selectAxesComp.FreerunAxes(AxisType.Y3.ToString(), 1);
                    }
                    break;
                case "Z3":
                    {
                        selectAxesComp.FreerunAxes(AxisType.Z3.ToString(), 1);
                    }
                    break;
                // A Tag that matches no case starts no motion. The release handler ignores the
                // same Tag, so nothing is left running.
                default:
                    break;
            }
        }

        /// <summary>
        /// Stops the axis named by the released element's Tag. Its Tag cases must mirror the press
        /// handler's list exactly, or an axis started on press would keep running after release.
        /// </summary>
        private void BtnCaclirationJogPositiveRelease(object sender, MouseButtonEventArgs e)
        {
            bool? isX = chkIsContinuouslyJog.IsChecked;
            // This uses the same checkbox gate as the press handler. If the box is unchecked
            // between a press and its release, this returns early and StopAxes is never called for
            // that press.
            if (isX == null || isX == false)
            {
                return;
            }
            // The Tag is read from the element that raised the release event, which may differ
            // from the pressed element if the pointer moved between press and release.
            string axis = (string)((FrameworkElement)sender).Tag;
            switch (axis)
            {
                case "X":
                    {
                        selectAxesComp.StopAxes(AxisType.X.ToString());
                    }
                    break;
                case "Y":
                    {
                        selectAxesComp.StopAxes(AxisType.Y.ToString());
                    }
                    break;
                case "Z":
                    {
                        selectAxesComp.StopAxes(AxisType.Z.ToString());
                    }
                    break;
                case "X1":
                    {
                        selectAxesComp.StopAxes(AxisType.X1.ToString());
                    }
                    break;
                case "Y1":
                    {
                        selectAxesComp.StopAxes(AxisType.Y1.ToString());
                    }
                    break;
                case "Z1":
                    {
                        selectAxesComp.StopAxes(AxisType.Z1.ToString());
                    }
                    break;
                case "X2":
                    {
                        selectAxesComp.StopAxes(AxisType.X2.ToString());
                    }
                    break;
                case "Y2":
                    {
                        selectAxesComp.StopAxes(AxisType.Y2.ToString());
                    }
                    break;
                case "Z2":
                    {
                        selectAxesComp.StopAxes(AxisType.Z2.ToString());
                    }
                    break;
                case "X3":
                    {
                        selectAxesComp.StopAxes(AxisType.X3.ToString());
                    }
                    break;
                case "Y3":
                    {
                        selectAxesComp.StopAxes(AxisType.Y3.ToString());
                    }
                    break;
                case "Z3":
                    {
                        selectAxesComp.StopAxes(AxisType.Z3.ToString());
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
