/*
 * Loads the taught position list from a JSON file, fills in any missing axis/position entries with
 * zeroed defaults and writes the list back, and also handles the reset, stop and jog buttons.
 * LoadPositionCoords shares the coordList and taughtPositionsFile fields with SavePositionCoords
 * and calls it whenever it adds entries. The expected axis and position counts come from
 * MethodAction.Instance. Both methods report failure as false rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using DriverManager;
using WPG = System.Windows.Controls.WpfPropertyGrid;
using DriverLibrary;
using System.IO;
using Newtonsoft.Json;
using DriverLib.Engine;
using DriverTest.UIView.Common;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationmRNA.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationmRNA : UserControl
    {
        /// <summary>
        /// 读取各轴位置点，缺少的位置点补全后保存。
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool LoadPositionCoords()
        {
            // Any exception from reading, parsing, the count queries or saving ends here as false,
            // so the caller cannot tell which step failed, and coordList may already hold added
            // entries.
            try
            {
                bool isExisted = false;

                isExisted = File.Exists(taughtPositionsFile);

                if (isExisted)
                {
                    string json = File.ReadAllText(taughtPositionsFile);
                    // Deserializing an empty file yields null, which gives an empty list.
                    coordList = JsonConvert.DeserializeObject<List<PositionCoord>>(json) ?? new List<PositionCoord>();
                }

                // If the file is absent, the list keeps whatever it held before this call; when
                // that is empty, a full grid of axes times positions is built.
                if (coordList.Count == 0)
                {
                    // With 3 axes and 4 positions, this builds 12 entries with codes H1 to H4 for
                    // each axis. Id repeats "1" to "4" on every axis, so entries are told apart by
                    // AxisNumber and Code together.
                    for (int axisNumber = 1; axisNumber <= MethodAction.Instance.CheckDeviceAxesCount(); axisNumber++)
                    {
                        for (int index = 1; index <= MethodAction.Instance.CheckDevicePositionCount(); index++)
                        {
                            string position = "H" + index;

                            PositionCoord positionCoord = new PositionCoord()
                            {

                                Id = index.ToString(),

                                AxisNumber = axisNumber,

                                Code = position,

                                Coords = "(X,10), (Y,0), (Z,0), (R,0)"
                            };

                            // Each new entry gets four zeroed points keyed Pos1 to Pos4, matching
                            // the entries built in the repair branch.
                            positionCoord.Points.Add("Pos1", new Point3D(0, 0, 0, 0));
                            positionCoord.Points.Add("Pos2", new Point3D(0, 0, 0, 0));
                            positionCoord.Points.Add("Pos3", new Point3D(0, 0, 0, 0));
                            positionCoord.Points.Add("Pos4", new Point3D(0, 0, 0, 0));

                            coordList.Add(positionCoord);
                        }
                    }

                    // When entries were built, the method's result is the result of the save.
                    return SavePositionCoords();
                }

                // The whole list is compared with the axes times the positions of each; entries
                // already present are kept and only missing axis/code pairs are added before
                // saving again.
                if (coordList.Count != MethodAction.Instance.CheckDeviceAxesCount() * MethodAction.Instance.CheckDevicePositionCount())
                {
                    // With 3 axes and 4 positions the expected count is 12. If the list holds 10,
                    // only the two missing pairs are added. Entries that match no pair are never
                    // removed, so a list longer than 12 is rewritten on every load without change.
                    for (int axisNumber = 1; axisNumber <= MethodAction.Instance.CheckDeviceAxesCount(); axisNumber++)
                    {
                        for (int index = 1; index <= MethodAction.Instance.CheckDevicePositionCount(); index++)
                        {
                            string code = "H" + index;

                            // A match needs both AxisNumber and Code, and Id is ignored. If
                            // duplicates exist, FirstOrDefault takes the first one.
                            PositionCoord axesToSet = coordList.FirstOrDefault(x => x.AxisNumber == axisNumber && x.Code == code);

                            if (axesToSet == null)
                            {

                                axesToSet = new PositionCoord()

                                {

                                    Id = index.ToString(),

                                    AxisNumber = axisNumber,

                                    Code = code,

                                    Coords = "(X,10), (Y,0), (Z,0), (R,0)"
                                };

                                axesToSet.Points.Add("Pos1", new Point3D(0, 0, 0, 0));
                                axesToSet.Points.Add("Pos2", new Point3D(0, 0, 0, 0));
                                axesToSet.Points.Add("Pos3", new Point3D(0, 0, 0, 0));
                                axesToSet.Points.Add("Pos4", new Point3D(0, 0, 0, 0));

                                coordList.Add(axesToSet);
                            }
                        }
                    }

                    return SavePositionCoords();
                }

                // Only the count is checked before this point, so when the count already fits, the
                // file is not rewritten.
                return true;
            }
            catch (Exception)
            {
                return false;

            }
        }

        /// <summary>
        /// 保存三轴接取精度。
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool SavePositionCoords()
        {
            try
            {
                // The whole list is serialized with indenting, and the write replaces the entire
                // file.
                string json = JsonConvert.SerializeObject(coordList, Newtonsoft.Json.Formatting.Indented);
                File.WriteAllText(taughtPositionsFile, json);
                return true;
            }
            catch (Exception)
            {
                // A failed write leaves the entries added to coordList in memory, so they are
                // still there the next time a save is attempted.
                return false;
            }
        }

        /// <summary>
        /// 复位三轴接取精度。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private async void Reset_Click(object e, RoutedEventArgs o)
        {
            try
            {
                // When aYti701ZTf is null, a completed task is awaited, so the click does nothing.
                // Because the handler is async void, an exception must be caught here, since it
                // could not reach a caller.
                await (aYti701ZTf?.ResetStepAsync() ?? System.Threading.Tasks.Task.CompletedTask);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 停止运动。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Stop_Click(object e, RoutedEventArgs o)
        {
            // Stopping only acts on the first head (index 0), the one the head list holds.
            bool isCalibration = head.SelectedIndex == 0;

            if (!isCalibration)
            {
                return;
            }

            AxisSet joggingGroup = null;

            // Axis set 1 is fetched first because its Axes are passed to tipDriver.StopMoveZ after
            // the X and Z stop.
            joggingGroup = aYti701ZTf.GetAxisSet(1);

            // Both axes are named by the string form of AxisType values, and only X and Z are
            // passed here.
            aYti701ZTf.StopMove(new[] { AxisType.XAxis.ToString(), AxisType.ZAxis.ToString() });

            tipDriver.StopMoveZ(joggingGroup.Axes);
        }

        /// <summary>
        /// 按钮按下相应 （控制运动）。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Jog_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Jogging starts on press only in continuous mode and on the first head (index 0).
            if (chkIsContinuouslyJog.IsChecked != true)
            {
                return;
            }

            bool isCalibration = head.SelectedIndex == 0;

            if (!isCalibration)
            {
                return;
            }

            // The pressed element is identified by its Name, and any name other than XMinus or
            // XPositive reaches the default case and starts nothing.
            string name = ((FrameworkElement)sender).Name;

            switch (name)
            {
                case "XMinus":
                    {
                        // When CheckDeviceXDirection returns true, XMinus jogs with +1 and
                        // XPositive with -1. When it returns false, the two signs are swapped, so
                        // the flag flips which button drives which direction.
                        aYti701ZTf.JogAutoMoveAction(AxisType.XAxis.ToString(), MethodAction.Instance.CheckDeviceXDirection() ? 1 : -1);

                        break;
                    }

                case "XPositive":
                    {
                        aYti701ZTf.JogAutoMoveAction(AxisType.XAxis.ToString(), MethodAction.Instance.CheckDeviceXDirection() ? -1 : 1);

                        break;
                    }

                default: break;
            }
        }
    }
}
