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
        public bool IsSelect { get; set; }
        public int HoldarmId { get; set; }
        public string PlateCode { get; set; }
        public int ChannelNum { get; set; }
        public int Item { get; set; }
        public string DisplayName { get; set; }
        public string Comment { get; set; }
        public string PosName { get; set; }
        public string selectName { get; set; }
        public int PlateNo { get; set; }
    }
}
