/*
 * Handles a calibration screen: it saves the position coordinates to a JSON file and wires button
 * handlers to motion calls on Axes and Tops. Jog presses pick an axis and direction from the
 * clicked element's Tag. A matching release handler stops the X2 jog only when continuous jog is
 * checked and Z2 is the selected head. TestCall also writes the shared isSynchronous field.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DTO.ModuleConfigDTO;
using DriverTest.Common;
using DriverLibrary;
using DriverLib.Engine;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX5.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX5 : UserControl
    {
        private bool SaveData()
        {
            try
            {
                // Indented JSON of the whole positionCoords object; the file is deleted and then
                // appended to, so its content is fully replaced rather than added to.
                string json = Newtonsoft.Json.JsonConvert.SerializeObject(positionCoords, Newtonsoft.Json.Formatting.Indented);
                if (FileHelper.Instance.Exists(positionFilePath))
                {
                    FileHelper.Instance.Delete(positionFilePath);
                }
                FileHelper.Instance.AppendAllText(positionFilePath, json);
                return true;
            }
            catch (Exception)
            {
                // Any failure in serializing, deleting or writing is reported only as false, with
                // the exception discarded.
                return false;
            }
        }

        private void JogZAxis(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null Axes makes the click do nothing, and any exception from DisableFixedRange
                // is swallowed.
                var ss = Axes;
                if (ss == null) return;
                ss.DisableFixedRange();
            }
            catch
            {
            }
        }

        private async void SeekDmZPist(object sender, RoutedEventArgs e)
        {
            var dm = DTOManager.Instance.DTO_Params.Dm;
            // Seeking runs on a worker thread so the UI stays responsive while it is awaited; the
            // speed is 5% of the configured value, e.g. Velocity_Speed 200 gives 10.
            await Task.Run(() => { Axes.AutoSeekDM(dm.Velocity_Speed * 0.05, dm.Torque); });
        }

        private void StopXYZ(object sender, RoutedEventArgs e)
        {
            // X1 and Y are stopped through Axes, while the Z axis of the head chosen by headn is
            // stopped through Tops.
            var head = headn();
            Axes.StopMove(new string[] { AxisType.X1.ToString(), AxisType.Y.ToString() });
            Tops.StopMoveZ(new string[] { head });
        }

        private void TestCall(object sender, MouseButtonEventArgs e)
        {
            string station = (string)((FrameworkElement)sender).Tag;
            bool? ischk;
            string head;
            // Tags not listed below fall through and start no motion.
            switch (station)
            {
                case "park":
                    // When GroupHead is 0, park jogs X2 negative and pars jogs X2 positive; any
                    // other GroupHead swaps the two directions.
                    if (MethodAction.Instance.GroupHead == 0)
                        Axes.JogMove(AxisType.X2.ToString(), -1);
                    else
                        Axes.JogMove(AxisType.X2.ToString(), 1);
                    break;
                case "slotY":
                    ischk = chkIsContinuouslyJog.IsChecked;
                    head = headn();
                    // Jogging moves the shared Y axis unless Z2 is the head and continuous jog is
                    // checked, in which case the head's own axis moves instead.
                    if (head == AxisType.Z2.ToString())
                    {
                        isSynchronous = !ischk.Value;
                    }
                    else
                    {
                        isSynchronous = true;
                    }
                    if (isSynchronous)
                    {
                        Axes.JogMove(AxisType.Y.ToString(), 1);
                    }
                    else
                    {
                        Axes.JogMove(head, 1);
                    }
                    break;
                // Same as slotY, but jogs in the negative direction.
                case "slotX":
                    ischk = chkIsContinuouslyJog.IsChecked;
                    head = headn();
                    if (head == AxisType.Z2.ToString())
                    {
                        isSynchronous = !ischk.Value;
                    }
                    else
                    {
                        isSynchronous = true;
                    }
                    if (isSynchronous)
                    {
                        Axes.JogMove(AxisType.Y.ToString(), -1);
                    }
                    else
                    {
                        Axes.JogMove(head, -1);
                    }
                    break;
                case "pars":
                    if (MethodAction.Instance.GroupHead == 0)
                        Axes.JogMove(AxisType.X2.ToString(), 1);
                    else
                        Axes.JogMove(AxisType.X2.ToString(), -1);
                    break;
                // slotZ and Test74 jog X1 in opposite directions.
                case "slotZ":
                    Axes.JogMove(AxisType.X1.ToString(), 1);
                    break;
                case "Test74":
                    Axes.JogMove(AxisType.X1.ToString(), -1);
                    break;
            }
        }

        private void TestCallRelease(object sender, MouseButtonEventArgs e)
        {
            if (chkIsContinuouslyJog.IsChecked != true)
                return;
            // Here head is the selection control, not the local string in TestCall.
            if (head.SelectedValue.ToString() != AxisType.Z2.ToString())
                return;
            string station = (string)((FrameworkElement)sender).Tag;
            // Only the park and pars X2 jogs are stopped on release; the other jogs get no stop
            // here.
            switch (station)
            {
                case "park":
                    Axes.StopMove(AxisType.X2.ToString());
                    break;
                case "pars":
                    Axes.StopMove(AxisType.X2.ToString());
                    break;
            }
        }
    }
}
