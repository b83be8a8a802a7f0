using System.Collections.Generic;
using DriverLibrary;

namespace DriverTest.UIView.Common
{
    /// <summary>
    /// A taught plate position: its slot and its named points.
    /// </summary>
    public class PositionCoord
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public int PositionIndex { get; set; }
        public int PositionColumn { get; set; }
        public Dictionary<string, Point3D> Points { get; set; } = new Dictionary<string, Point3D>();

        // Members the X5 screen reads and writes.
        public string Remark { get; set; }
        public int PlateIndex { get; set; }
        public string Region { get; set; }
    }
}
