/*
 * Keeps a list of per-position calibration coordinates in a JSON file and handles the buttons for
 * homing, stopping and saving. InitData loads the file into the shared list hBQvkww0Rf, builds or
 * fills in a grid of default entries when the list is empty or its size is off, and then calls
 * SaveData to write the list back. SAVE writes the same list from a click. Homing and stopping act
 * on the controller objects nqvvPl6rFe and YIRvVobfIP.
 */
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationElisa : UserControl
    {
        /// <summary>
        /// Returns true when the loaded list already has one entry per grid cell; after building or
        /// filling the grid, it returns SaveData's result. Any exception, including one from
        /// reading or parsing the file, gives false.
        /// </summary>
        private bool InitData()
        {
            try
            {
                bool IsExist = DriverTest.DataOpClass.IOFile.IsExistsFile(positionFilePath);

                // When no file exists, the list keeps whatever it held before this call.
                if (IsExist)
                {
                    string st = DriverTest.DataOpClass.IOFile.LoadFile(positionFilePath);

                    // A file holding "null", or nothing, gives an empty list, so the points below
                    // are built afresh.
                    hBQvkww0Rf = JsonConvert.DeserializeObject<List<UIView.Common.PositionCoord>>(st) ?? new List<UIView.Common.PositionCoord>();
                }

                // An empty list gets a full grid of ClumpNumber columns by LiqNumber rows. For
                // example, 2 and 3 give 6 entries, with rows 1 to 3 in column 1 followed by rows 1
                // to 3 in column 2.
                if (hBQvkww0Rf.Count == 0)
                {
                    for (int column = 1; column <= DriverLib.Engine.MethodAction.Instance.ClumpNumber; column++)
                    {
                        for (int row = 1; row <= DriverLib.Engine.MethodAction.Instance.LiqNumber; row++)
                        {
                            // The name carries only the row number, so entries in different
                            // columns share a name and are told apart by NumberY.
                            string posName = "liquidHeight_Electrode" + row.ToString();

                            var point = new UIView.Common.PositionCoord();
                            point.NumberX = row;
                            point.NumberY = column;

                            point.Name = posName;

                            point.PositionName = "DeleteName";

                            // Every new entry starts with the same four named points, each set to
                            // zero.
                            point.Points.Add("液面", new DriverLibrary.Point3D(0f, 0f, 0f, 0f));
                            point.Points.Add("随机液面", new DriverLibrary.Point3D(0f, 0f, 0f, 0f));
                            point.Points.Add("吸针", new DriverLibrary.Point3D(0f, 0f, 0f, 0f));
                            point.Points.Add("洗针出口", new DriverLibrary.Point3D(0f, 0f, 0f, 0f));

                            hBQvkww0Rf.Add(point);
                        }
                    }

                    // The new grid is written at once, so the next load finds a full file.
                    return SaveData();
                }

                // The count is compared with ClumpNumber times LiqNumber. When it differs, the
                // missing points are filled in and the file is rewritten; otherwise the loaded
                // list is used as is.
                if (hBQvkww0Rf.Count != DriverLib.Engine.MethodAction.Instance.ClumpNumber * DriverLib.Engine.MethodAction.Instance.LiqNumber)
                {
                    for (int column = 1; column <= DriverLib.Engine.MethodAction.Instance.ClumpNumber; column++)
                    {
                        for (int row = 1; row <= DriverLib.Engine.MethodAction.Instance.LiqNumber; row++)
                        {
                            string posName = "liquidHeight_Electrode" + row.ToString();

                            // Entries are matched on name and column, and extra or duplicate
                            // entries are left in place. So a list longer than the grid adds
                            // nothing but is still rewritten. A 2 by 3 grid loaded with 5 entries
                            // gains the one missing cell and ends with 6.
                            var a = hBQvkww0Rf.FirstOrDefault(r => r.Name == posName && r.NumberY == column);

                            if (a == null)
                            {
                                DriverTest.UIView.Common.PositionCoord addPos = new DriverTest.UIView.Common.PositionCoord();
                                addPos.NumberX = row;
                                addPos.NumberY = column;
                                addPos.Name = posName;
                                addPos.PositionName = "DeleteName";

                                addPos.Points.Add("液面", new DriverLibrary.Point3D(0f, 0f, 0f, 0f));
                                addPos.Points.Add("随机液面", new DriverLibrary.Point3D(0f, 0f, 0f, 0f));
                                addPos.Points.Add("吸针", new DriverLibrary.Point3D(0f, 0f, 0f, 0f));
                                addPos.Points.Add("洗针出口", new DriverLibrary.Point3D(0f, 0f, 0f, 0f));

                                this.hBQvkww0Rf.Add(addPos);
                            }
                        }
                    }

                    return SaveData();
                }

                return true;
            }
            catch (Exception ex)
            {


                return false;

            }

        }

        private bool SaveData()
        {
            try
            {
                // The whole list is written as indented JSON to positionFilePath, replacing the
                // file's contents.
                string savestr = JsonConvert.SerializeObject(hBQvkww0Rf, Formatting.Indented);

                DriverTest.DataOpClass.IOFile.SaveFile(positionFilePath, savestr);

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        private void Cuve(object sender, RoutedEventArgs e)
        {
            try
            {
                if (nqvvPl6rFe != null)
                {
                    // Homing is skipped when no controller is set; an error from it shows its
                    // message.
                    nqvvPl6rFe.GoHome();
                }
            }
            catch (Exception ex)
            {
                MessageBoxInvoke(ex.Message);
            }
        }

        private void StopMove(object sender, RoutedEventArgs e)
        {
            // Stopping needs a selected head; with none the click does nothing.
            bool temp = this.head.SelectedItem != null;
            if (!temp)
            {
                return;
            }
            // Axis set 1 is read before the stop calls, and its AxisType is what StopMoveZ
            // receives on the second controller.
            DriverLibrary.AxisSet ss = nqvvPl6rFe.GetAxisSet(1);

            // The X and Z axes are named by the enum's text form.
            this.nqvvPl6rFe.StopMove(new[] { DriverLibrary.AxisType.X.ToString(), DriverLibrary.AxisType.Z.ToString() });
            this.YIRvVobfIP.StopMoveZ(ss.AxisType);
        }

        /// <summary>
        /// Writes the same indented JSON as SaveData. It has no await, so it runs to the end on the
        /// calling thread.
        /// </summary>
        private async void SAVE(object sender, RoutedEventArgs e)
        {
            try
            {
                string savestr = JsonConvert.SerializeObject(hBQvkww0Rf, Formatting.Indented);

                int Saveg = DriverTest.DataOpClass.IOFile.SaveFile(positionFilePath, savestr);

            }
            catch (Exception ex)
            {
            }
        }
    }   
}
