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
        public string Region { get; set; }
    }
}
