/*
 * Loads, completes and saves the per-tip teach positions held as a JSON list in the teach file,
 * and handles the Z-axis controls of the calibration view. BindingData reads the file into
 * posCoords, adds zero-valued entries that the configured tip and position counts call for, and
 * calls WriteCalibrationFile to write the whole list back; both return false instead of throwing.
 * The move-to-position checkbox switches dkurBmwqcS between absolute and relative Z moves, and
 * waits for eAcr8jBqpV to report Z idle before switching back. Jog button press and release start
 * and stop Z moves.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using DriverTest.UIView.Common;

namespace DriverTest.UIView
{
    /// <summary>
    /// Interaction logic for DeviceCalibrationT400.xaml
    /// </summary>
    public partial class DeviceCalibrationT400 : UserControl
    {
        private bool BindingData()
        {
            try
            {
                // When the file is missing, posCoords keeps whatever it already held; a file
                // holding JSON null gives an empty list, so defaults are then built.
                if (File.Exists(teachFilePath))
                {
                    string posCoordsContext = File.ReadAllText(teachFilePath);
                    posCoords = JsonConvert.DeserializeObject<List<PositionCoord>>(posCoordsContext) ?? new List<PositionCoord>();
                }

                // For example, 2 tips and 3 positions give Pos1 to Pos3 for tip 1, then for tip 2,
                // six entries each tagged "20" with zero X, Y, Z and R points, which are then
                // saved.
                if (posCoords.Count() == 0)
                {
                    for (int t = 1; t <= MethodAction.Instance.TipCount; t++)
                    {
                        for (int i = 1; i <= MethodAction.Instance.TipPosCount; i++)
                        {
                            string posName = "Pos" + i.ToString();

                            var positionCoord = new PositionCoord();
                            positionCoord.SetPositionNumber(i);
                            positionCoord.SetTipNumber(t);
                            positionCoord.SetPositionName(posName);
                            positionCoord.SetTag("20");

                            positionCoord.Points.Add("X", new Point3D(0, 0, 0, 0));
                            positionCoord.Points.Add("Y", new Point3D(0, 0, 0, 0));
                            positionCoord.Points.Add("Z", new Point3D(0, 0, 0, 0));
                            positionCoord.Points.Add("R", new Point3D(0, 0, 0, 0));

                            posCoords.Add(positionCoord);
                        }
                    }

                    return WriteCalibrationFile();
                }

                // Compares the total entry count with the tip count times the per-tip position
                // count; only entries missing for a tip and position name are appended.
                if (posCoords.Count() != MethodAction.Instance.TipCount * MethodAction.Instance.TipPosCount)
                {
                    for (int t = 1; t <= MethodAction.Instance.TipCount; t++)
                    {
                        for (int i = 1; i <= MethodAction.Instance.TipPosCount; i++)
                        {
                            string posName = "Pos" + i.ToString();

                            // Entries are matched by tip number and position name, not position
                            // number, so an entry named other than "Pos" plus i counts as missing
                            // and a new one is added.
                            PositionCoord coord = posCoords.FirstOrDefault(p => p.GetTipNumber() == t && p.GetPositionName() == posName);
                            if (coord == null)
                            {
                                var positionCoord = new PositionCoord();
                                positionCoord.SetPositionNumber(i);
                                positionCoord.SetTipNumber(t);
                                positionCoord.SetPositionName(posName);
                                positionCoord.SetTag("20");

                                positionCoord.Points.Add("X", new Point3D(0, 0, 0, 0));
                                positionCoord.Points.Add("Y", new Point3D(0, 0, 0, 0));
                                positionCoord.Points.Add("Z", new Point3D(0, 0, 0, 0));
                                positionCoord.Points.Add("R", new Point3D(0, 0, 0, 0));

                                posCoords.Add(positionCoord);
                            }
                        }
                    }

                    // The file is rewritten even if nothing was appended, such as when it holds
                    // more entries than the counts call for; extra entries are kept.
                    return WriteCalibrationFile();
                }

                // A matching count skips the write, even if entries are duplicated or misnamed.
                return true;
            }
            catch (Exception)
            {
                // Any read, parse or write failure ends here; entries appended before the failure
                // stay in posCoords.
                return false;
            }
        }

        private bool WriteCalibrationFile()
        {
            try
            {
                // The whole list is written indented, replacing the file's contents.
                string posCoordsContext = JsonConvert.SerializeObject(posCoords, Formatting.Indented);

                File.WriteAllText(teachFilePath, posCoordsContext);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void cbMoveToPos_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Exceptions are swallowed, so the checkbox stays checked even if the switch to
                // absolute Z failed.
                dkurBmwqcS?.SetMoveAbsoluteZ();
            }
            catch (Exception ex)
            {
            }
        }

        private async void cbMoveToPos_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (dkurBmwqcS == null) return;

                // After stopping ZZ and MZ, the handler polls every 100 ms until getAxisZStates
                // returns false, then waits another 100 ms before going back to relative moves;
                // each await returns control to the UI thread, so the view stays responsive
                // meanwhile.
                dkurBmwqcS.StopMove(new[] { AxisType.ZZ.ToString(), AxisType.MZ.ToString() });

                while (eAcr8jBqpV.getAxisZStates())
                {
                    await Task.Delay(100);
                }

                await Task.Delay(100);

                dkurBmwqcS?.SetMoveRelativeZ();
            }
            catch (Exception ex)
            {
            }
        }

        private void PPDevice_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Jogging needs both continuous jog checked and head index 1; the button's Tag picks
            // the direction, and IsReverseZ flips the sign, so Up gives 1 normally and -1 when
            // reversed.
            if (chkIsContinuouslyJog.IsChecked != true) return;

            bool isChecked = head.SelectedIndex == 1;
            if (!isChecked) return;

            string selectedAxis = (string)((FrameworkElement)sender).Tag;

            switch (selectedAxis)
            {
                case string j30 when j30.Equals(ButtonTag.btnSensorZUp):
                    dkurBmwqcS.JogMove(AxisType.ZZ.ToString(), MethodAction.Instance.IsReverseZ ? -1 : 1);
                    break;
                case string j31 when j31.Equals(ButtonTag.btnSensorZDown):
                    dkurBmwqcS.JogMove(AxisType.ZZ.ToString(), MethodAction.Instance.IsReverseZ ? 1 : -1);
                    break;
            }
        }

        private void PPDevice_PreviewMouseUp(object sender, RoutedEventArgs e)
        {
            // Unlike mouse-down, this does not check the continuous jog box, so every release
            // stops ZZ and VZ, then Z on eAcr8jBqpV using the axis from GetAxisSet(1).
            bool isChecked = head.SelectedIndex == 1;
            if (!isChecked) return;

            AxisSet axisSet = dkurBmwqcS.GetAxisSet(1);
            dkurBmwqcS.StopMove(new[] { AxisType.ZZ.ToString(), AxisType.VZ.ToString() });
            eAcr8jBqpV.StopMoveZ(axisSet.Axis);
        }

    }
}
