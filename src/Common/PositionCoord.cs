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

        public string Id { get; set; }
        public int index { get; set; }
        public string Describle { get; set; }
        public int ActionId { get; set; }
        public int TipNumber { get; set; }
        public string Tag { get; set; }

        public void SetPositionNumber(int number) => PositionIndex = number;

        public void SetTipNumber(int number) => TipNumber = number;

        public void SetPositionName(string name) => Name = name;

        public void SetTag(string tag) => Tag = tag;

        public int GetTipNumber() => TipNumber;

        public string GetPositionName() => Name;
    }
}
