/*
 * Loads, completes and saves a grid of position coordinates kept as indented JSON at the path in
 * NruNLxghap, and turns button events into stop, homing and continuous jog calls on BRvNiLc1aE.
 * InitCoords reads the file into tO3N5eoUiD, rebuilds or completes that list against
 * MethodAction.Instance.XCount and YCount, and writes it back through SaveCoords, which serialises
 * the same list. The Home and jog handlers pick their axes from whether head's selected value
 * matches one fixed string, and the jog handler picks axis and sign from the sender's Tag. Both
 * file methods report failure by returning false instead of throwing.
 */
using DriverLib.Engine;
using DriverLibrary;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationLite200 : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Returns true when the list already has the expected count or has been saved, and false
        /// when reading, parsing or the save fails; a read or parse error leaves tO3N5eoUiD as it
        /// was before the call.
        /// </summary>
        private bool InitCoords()
        {
            try
            {
                if (File.Exists(NruNLxghap))
                {
                    string json = File.ReadAllText(NruNLxghap);
                    // When the file exists its contents replace the list held in this field; an
                    // empty file gives an empty list.
                    tO3N5eoUiD = JsonConvert.DeserializeObject<List<Common.PositionCoord>>(json) ?? new List<Common.PositionCoord>();
                }

                // An empty list is rebuilt from scratch, for example when the file held an empty
                // array. With XCount 2 and YCount 3 the nested loops add six entries, x-major,
                // each with four points at zero. Names come from y alone, so the two entries named
                // for y = 1 differ only in PositX.
                if (tO3N5eoUiD.Count == 0)
                {
                    for (int x = 1; x <= MethodAction.Instance.XCount; x++)
                    {
                        for (int y = 1; y <= MethodAction.Instance.YCount; y++)
                        {
                            string name = (string)nuRlIwnom6Tw5I2jlwu(1662) + y.ToString();
                            Common.PositionCoord coord = new Common.PositionCoord
                            {
                                PositionY = y,
                                PositX = x,
                                Name = name,
                                Type = (string)nuRlIwnom6Tw5I2jlwu(1668)
                            };
                            coord.Points.Add((string)nuRlIwnom6Tw5I2jlwu(1678), new DriverLibrary.Point3D(0, 0, 0, 0));
                            coord.Points.Add((string)nuRlIwnom6Tw5I2jlwu(1684), new DriverLibrary.Point3D(0, 0, 0, 0));
                            coord.Points.Add((string)nuRlIwnom6Tw5I2jlwu(1690), new DriverLibrary.Point3D(0, 0, 0, 0));
                            coord.Points.Add((string)nuRlIwnom6Tw5I2jlwu(1696), new DriverLibrary.Point3D(0, 0, 0, 0));
                            tO3N5eoUiD.Add(coord);
                        }
                    }
                    // The rebuilt list is written back at once so the file matches it, and the
                    // method returns the save's result.
                    return SaveCoords();
                }

                // A count different from XCount x YCount triggers completion: every expected (x, y) slot is
                // checked and only the missing ones are added, so existing entries and their
                // points are kept. The result is saved even when nothing was added.
                if (tO3N5eoUiD.Count != MethodAction.Instance.XCount * MethodAction.Instance.YCount)
                {
                    // Entries outside the expected grid are never removed, so a list longer than
                    // XCount x YCount stays longer and reaches this branch again on every call.
                    for (int x = 1; x <= MethodAction.Instance.XCount; x++)
                    {
                        for (int y = 1; y <= MethodAction.Instance.YCount; y++)
                        {
                            string name = (string)nuRlIwnom6Tw5I2jlwu(1662) + y.ToString();
                            // An entry counts as present when both PositX and Name match;
                            // PositionY is not compared.
                            Common.PositionCoord coord = tO3N5eoUiD.FirstOrDefault(p => p.PositX == x && p.Name == name);
                            if (coord == null)
                            {
                                coord = new Common.PositionCoord
                                {
                                    PositionY = y,
                                    PositX = x,
                                    Name = name,
                                    Type = (string)nuRlIwnom6Tw5I2jlwu(1668)
                                };
                                coord.Points.Add((string)nuRlIwnom6Tw5I2jlwu(1678), new DriverLibrary.Point3D(0, 0, 0, 0));
                                coord.Points.Add((string)nuRlIwnom6Tw5I2jlwu(1684), new DriverLibrary.Point3D(0, 0, 0, 0));
                                coord.Points.Add((string)nuRlIwnom6Tw5I2jlwu(1690), new DriverLibrary.Point3D(0, 0, 0, 0));
                                coord.Points.Add((string)nuRlIwnom6Tw5I2jlwu(1696), new DriverLibrary.Point3D(0, 0, 0, 0));
                                tO3N5eoUiD.Add(coord);
                            }
                        }
                    }
                    return SaveCoords();
                }

                // Only the count is checked here: a list of the right length is accepted without
                // comparing its entries to the grid, and nothing is written.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Serialises the whole of tO3N5eoUiD and overwrites the file. Any serialisation or IO
        /// exception yields false, and the caller decides what follows.
        /// </summary>
        private bool SaveCoords()
        {
            try
            {
                string json = JsonConvert.SerializeObject(tO3N5eoUiD, Formatting.Indented);
                File.WriteAllText(NruNLxghap, json);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void Stop_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The null-conditional call and the empty catch make this a no-op when BRvNiLc1aE
                // is null or Stop throws.
                BRvNiLc1aE?.Stop();
            }
            catch (Exception)
            {
            }
        }

        private void Home_Click(object sender, RoutedEventArgs e)
        {
            // The choice between the two axis sets rests only on this string comparison. The first
            // two axes passed to HomeAxes are the same in both branches, and only the third
            // differs (4 versus 18).
            bool selected = head.SelectedValue.ToString() == (string)nuRlIwnom6Tw5I2jlwu(792);
            if (selected)
            {
                BRvNiLc1aE.HomeAxes(((AxisType)0).ToString(), ((AxisType)2).ToString(), ((AxisType)4).ToString());
            }
            else
            {
                BRvNiLc1aE.HomeAxes(((AxisType)0).ToString(), ((AxisType)2).ToString(), ((AxisType)18).ToString());
            }
        }

        private void JogButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            bool selected = head.SelectedValue.ToString() == (string)nuRlIwnom6Tw5I2jlwu(792);
            if (selected)
            {
                // The Tag decides axis and direction; a Tag that matches none of the six strings
                // starts no motion.
                string tag = (string)((FrameworkElement)sender).Tag;
                if (tag == (string)nuRlIwnom6Tw5I2jlwu(1722))
                {
                    BRvNiLc1aE.MoveContinuous(((AxisType)4).ToString(), 1);
                }
                else if (tag == (string)nuRlIwnom6Tw5I2jlwu(1702))
                {
                    BRvNiLc1aE.MoveContinuous(((AxisType)4).ToString(), -1);
                }
                else if (tag == (string)nuRlIwnom6Tw5I2jlwu(1804))
                {
                    // Only this branch consults IsXReversed: when it is false, the 1804 tag gives
                    // -1 and the 1828 tag gives +1.
                    BRvNiLc1aE.MoveContinuous(((AxisType)0).ToString(), MethodAction.Instance.IsXReversed ? 1 : -1);
                }
                else if (tag == (string)nuRlIwnom6Tw5I2jlwu(1828))
                {
                    BRvNiLc1aE.MoveContinuous(((AxisType)0).ToString(), MethodAction.Instance.IsXReversed ? -1 : 1);
                }
                else if (tag == (string)nuRlIwnom6Tw5I2jlwu(1746))
                {
                    BRvNiLc1aE.MoveContinuous(((AxisType)2).ToString(), -1);
                }
                else if (tag == (string)nuRlIwnom6Tw5I2jlwu(1774))
                {
                    BRvNiLc1aE.MoveContinuous(((AxisType)2).ToString(), 1);
                }
            }
            else
            {
                string tag = (string)((FrameworkElement)sender).Tag;
                if (tag == (string)nuRlIwnom6Tw5I2jlwu(1722))
                {
                    BRvNiLc1aE.MoveContinuous(((AxisType)5).ToString(), 1);
                }
                else if (tag == (string)nuRlIwnom6Tw5I2jlwu(1702))
                {
                    BRvNiLc1aE.MoveContinuous(((AxisType)5).ToString(), -1);
                }
                else if (tag == (string)nuRlIwnom6Tw5I2jlwu(1804))
                {
                    // Here the X signs are fixed and ignore IsXReversed: the 1804 tag gives +1 and
                    // the 1828 tag gives -1.
                    BRvNiLc1aE.MoveContinuous(((AxisType)0).ToString(), 1);
                }
                else if (tag == (string)nuRlIwnom6Tw5I2jlwu(1828))
                {
                    BRvNiLc1aE.MoveContinuous(((AxisType)0).ToString(), -1);
                }
                else if (tag == (string)nuRlIwnom6Tw5I2jlwu(1746))
                {
                    BRvNiLc1aE.MoveContinuous(((AxisType)3).ToString(), -1);
                }
                else if (tag == (string)nuRlIwnom6Tw5I2jlwu(1774))
                {
                    BRvNiLc1aE.MoveContinuous(((AxisType)3).ToString(), 1);
                }
            }
            // viiNkyTptw is cleared after every press, whichever branch ran and even when no tag
            // matched.
            viiNkyTptw = false;
        }
    }
}
