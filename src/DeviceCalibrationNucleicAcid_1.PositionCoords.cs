/*
 * Makes sure the calibration position list, PositionCoords, holds an entry for every grid cell,
 * reading it from the JSON file at positionCoordFilePath when the file exists. If the list is
 * empty, the whole column-by-row grid is built. If its count differs from ExpectedPositionCount,
 * only the missing cells are added. Each new entry passes through AddPositionCoords, which gives
 * column 2 rows 1 and 6 several indexed entries and every other cell one entry. Each new entry
 * gets a zero point under each key in PointKeys. After adding entries the method returns
 * CheckJsonIsRight; an exact count returns true and any exception returns false.
 */
namespace DriverTest.UIView
{
    using System.Runtime.CompilerServices;
    using DriverTest.UIView.Common;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using DriverLibrary;
    using System.Windows.Threading;
    using DriverManager;
    using DriverLib.Engine;
    using DataRWDalDrive;
    using Newtonsoft.Json;
    using PropertyChanged;

    public partial class DeviceCalibrationNucleicAcid_1 : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Combined with the row number only, so row 3 gives "Name3" in every column; an entry is
        /// found by Column plus Name.
        /// </summary>
        private const string CoordNamePrefix = "Name";
        private const string CoordType = "Type";
        /// <summary>
        /// Every new entry gets one point under each of these four keys, in this order.
        /// </summary>
        private static readonly string[] PointKeys = { PointName.Normal_Aspirate, PointName.Dispensing_Reagent, PointName.Tip_Discard, PointName.Pressure_Point };
        /// <summary>
        /// Column 2 row 1 becomes three entries, Index 0 to 2, one per description here.
        /// </summary>
        private static readonly string[] FirstGroupDescriptions = { "Position1", "Position2", "Position3" };
        /// <summary>
        /// Column 2 row 6 becomes four entries, Index 0 to 3.
        /// </summary>
        private static readonly string[] SecondGroupDescriptions = { "Position4", "Position5", "Position6", "Position7" };

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool LoadPositionCoords()
        {
            // Holds the method's result, set on every path through the try and catch.
            bool col;
            try
            {
                if (File.Exists(positionCoordFilePath))
                {
                    string json = File.ReadAllText(positionCoordFilePath);
                    PositionCoords = JsonConvert.DeserializeObject<List<PositionCoord>>(json) ?? new List<PositionCoord>();
                }

                // If the file is absent, PositionCoords keeps its current contents. A file holding
                // "null", or nothing, gives an empty list.
                if (PositionCoords.Count == 0)
                {
                    // Columns are outer and rows inner, so entries are appended column by column.
                    // With 2 columns and 6 rows, column 1 gives 6 entries and column 2 gives 3 + 4
                    // + 4 = 11, for 17 in all.
                    for (int x = 1; x <= MethodAction.Instance.ColumnCount; x++)
                    {
                        for (int y = 1; y <= MethodAction.Instance.RowCount; y++)
                        {
                            AddPositionCoords(y, x, CoordNamePrefix + y.ToString());
                        }
                    }
                    col = CheckJsonIsRight();
                }
                else if (PositionCoords.Count != ExpectedPositionCount())
                {
                    // Adds only the cells that have no entry yet, leaving existing entries and
                    // their points unchanged.
                    for (int column = 1; column <= MethodAction.Instance.ColumnCount; column++)
                    {
                        for (int row = 1; row <= MethodAction.Instance.RowCount; row++)
                        {
                            string name = CoordNamePrefix + row.ToString();
                            // A grouped cell counts as present if any one entry matches, even when
                            // fewer than its full set of indexed entries exist.
                            PositionCoord existing = PositionCoords.FirstOrDefault(p => p.Column == column && p.Name == name);
                            if (existing == null)
                            {
                                AddPositionCoords(row, column, name);
                            }
                        }
                    }
                    col = CheckJsonIsRight();
                }
                else
                {
                    // A count equal to the expected one is taken as complete, so nothing is added
                    // or saved.
                    col = true;
                }
            }
            catch (Exception)
            {
                // Entries added before the failure stay in PositionCoords.
                col = false;
            }
            return col;
        }

        private void AddPositionCoords(int row, int column, string name)
        {
            // These two cells match the lookup in the repair loop through their shared Name, not
            // through Index.
            if (column == 2 && row == 1)
            {
                AddPositionCoordGroup(row, column, name, FirstGroupDescriptions);
            }
            else if (column == 2 && row == 6)
            {
                AddPositionCoordGroup(row, column, name, SecondGroupDescriptions);
            }
            else
            {
                AddPositionCoord(CreatePositionCoord(row, column, name));
            }
        }

        private void AddPositionCoordGroup(int row, int column, string name, string[] descriptions)
        {
            for (int i = 0; i < descriptions.Length; i++)
            {
                // Each indexed entry is a separate object carrying the same row, column and name.
                PositionCoord coord = CreatePositionCoord(row, column, name);
                coord.Index = i;
                coord.Description = descriptions[i];
                AddPositionCoord(coord);
            }
        }

        private static PositionCoord CreatePositionCoord(int row, int column, string name)
        {
            PositionCoord coord = new PositionCoord();
            coord.Row = row;
            coord.Column = column;
            coord.Name = name;
            coord.Type = CoordType;
            return coord;
        }

        private void AddPositionCoord(PositionCoord coord)
        {
            // Called on each new entry before its points are added.
            SetCoordKeys(coord);
            foreach (string key in PointKeys)
            {
                // Each point starts with all four components at zero.
                coord.Points.Add(key, new DriverLibrary.Point3D(0f, 0f, 0f, 0f));
            }
            // Appended in creation order, so the list follows the column-then-row loop order.
            PositionCoords.Add(coord);
        }
    }
}
