/*
 * Keeps a calibration grid of positions, one per row and column, in the shared field positionList,
 * stored as indented JSON at positionFilePath. InitializationCoord loads the file, builds the grid
 * when the list is empty or fills gaps when its count differs from UnitRow times UnitColumn, and
 * then writes it back through SaveCoord. Both methods report failure as false instead of throwing.
 * Two button handlers drive JQE4tDlXet: one calls AxesSoftRest on close, the other moves an axis
 * set chosen from the head selection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;
using DriverLibrary;
using DriverTest.UIView.Common;
using Newtonsoft.Json;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationT200.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT200 : UserControl
    {
        /// <summary>
        /// Builds or repairs the calibration grid in positionList, then writes it back to positionFilePath.
        /// Returns false on any exception, and an exception can leave the grid partly filled.
        /// </summary>
        private bool InitializationCoord()
        {
            try
            {
                // When the file is missing, positionList is not reset and keeps whatever entries
                // it already holds.
                if (File.Exists(positionFilePath))
                {
                    var strData = File.ReadAllText(positionFilePath);
                    // A file whose JSON reads as null gives an empty list, so the Count checks
                    // below never see null.
                    positionList = JsonConvert.DeserializeObject<List<PositionCoord>>(strData) ?? new List<PositionCoord>();
                }

                // An empty grid gets one entry per row and column. For example, 3 rows by 4
                // columns gives 12 entries, each with U from "-1" to "-4" and four zeroed points.
                // A row is an arm and a column a plate: each entry names its plate as the plate
                // list, the teach and the calibration lookups find it.
                if (positionList.Count == 0)
                {
                    for (int row = 1; row <= MethodAction.Instance.UnitRow; row++)
                    {
                        for (int column = 1; column <= MethodAction.Instance.UnitColumn; column++)
                        {
                            // U holds the negated column number as text, so column 3 gives "-3";
                            // the gap fill below looks entries up by this string together with Y.
                            var Uindex = "-" + column.ToString();
                            PositionCoord position = new PositionCoord()
                            {
                                X = column,
                                Y = row,
                                U = Uindex,
                                O = "0",
                                PlateNo = column,
                                OidId = "Plate" + column,
                                Remark = "Plate" + column,
                                ID = column,
                                ArmType = row.ToString(),
                            };
                            // Every new entry starts with the four keys P1, Z1, P2 and Z2, all at
                            // zero.
                            position.Points.Add(StringManager.POINT_ON_KEY_STATE_P1, new Point3D(0.0F, 0.0F, 0.0F, 0.0F));
                            position.Points.Add(StringManager.POINT_ON_KEY_STATE_Z1, new Point3D(0.0F, 0.0F, 0.0F, 0.0F));
                            position.Points.Add(StringManager.POINT_ON_KEY_STATE_P2, new Point3D(0.0F, 0.0F, 0.0F, 0.0F));
                            position.Points.Add(StringManager.POINT_ON_KEY_STATE_Z2, new Point3D(0.0F, 0.0F, 0.0F, 0.0F));
                            positionList.Add(position);
                        }
                    }

                    // The new grid is written out at once, so the result reports whether the save
                    // succeeded.
                    return SaveCoord();
                }

                // A list whose count equals UnitRow times UnitColumn is complete: it skips the gap
                // fill and is not saved.
                var isON = positionList.Count != MethodAction.Instance.UnitRow * MethodAction.Instance.UnitColumn;
                if (isON)
                {
                    for (int row = 1; row <= MethodAction.Instance.UnitRow; row++)
                    {
                        for (int column = 1; column <= MethodAction.Instance.UnitColumn; column++)
                        {
                            var Uindex = "-" + column.ToString();
                            // Only Y and U are matched, and entries outside the grid are kept.
                            // With a 2 by 2 grid and five stored entries that cover all four
                            // cells, nothing is added, yet the count still differs and the list is
                            // saved on every call.
                            PositionCoord coord = positionList.FirstOrDefault(cen => cen.Y == row && cen.U == Uindex);
                            if (coord == null)
                            {
                                coord = new PositionCoord()
                                {
                                    X = column,
                                    Y = row,
                                    U = Uindex,
                                    O = "0",
                                    PlateNo = column,
                                    OidId = "Plate" + column,
                                    Remark = "Plate" + column,
                                    ID = column,
                                    ArmType = row.ToString(),
                                };
                                coord.Points.Add(StringManager.POINT_ON_KEY_STATE_P1, new Point3D(0.0F, 0.0F, 0.0F, 0.0F));
                                coord.Points.Add(StringManager.POINT_ON_KEY_STATE_Z1, new Point3D(0.0F, 0.0F, 0.0F, 0.0F));
                                coord.Points.Add(StringManager.POINT_ON_KEY_STATE_P2, new Point3D(0.0F, 0.0F, 0.0F, 0.0F));
                                coord.Points.Add(StringManager.POINT_ON_KEY_STATE_Z2, new Point3D(0.0F, 0.0F, 0.0F, 0.0F));
                                // Missing entries are appended at the end, so after a repair the
                                // list is no longer in row-then-column order.
                                positionList.Add(coord);
                            }
                        }
                    }

                    return SaveCoord();
                }

                // The count matches, so the loaded list is used as it is and the file is left
                // untouched.
                return true;
            }
            catch (Exception ex)
            {
                // Any failure in reading, parsing or saving ends here, and the caller sees only
                // false.
                return false;

            }
        }

        private bool SaveCoord()
        {
            try
            {
                // The whole list is serialized and replaces the file's previous contents.
                var strData = JsonConvert.SerializeObject(positionList, Newtonsoft.Json.Formatting.Indented);
                File.WriteAllText(positionFilePath, strData);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        private void CalibrationClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The null-conditional call skips the reset when JQE4tDlXet is null, and any
                // exception is swallowed so closing never fails.
                JQE4tDlXet?.AxesSoftRest();
            }
            catch (Exception)
            {
            }
        }

        private void btnMovePosition_Click(object sender, RoutedEventArgs e)
        {
            // The head selection must be non-null; any value other than the X axis name, including
            // other heads, takes the second branch.
            bool bOn = head.SelectedValue.ToString() == AxisType.XAxis.ToString();

            if (bOn)
            {
                // The X head moves X, Z and O together and stops R.
                JQE4tDlXet.MoveMultAxis(AxisType.XAxis.ToString(), AxisType.ZAxis.ToString(), AxisType.OAxis.ToString());
                JQE4tDlXet.StopMove(new string[] { AxisType.RAxis.ToString() });
            }
            else
            {
                // Any other head moves X, TT and TTT instead and stops RR.
                JQE4tDlXet.MoveMultAxis(AxisType.XAxis.ToString(), AxisType.TTAxis.ToString(), AxisType.TTTAxis.ToString());
                JQE4tDlXet.StopMove(new string[] { AxisType.RRAxis.ToString() });
            }
        }
    }
}
