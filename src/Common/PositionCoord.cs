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
        public int Index { get; set; }
        public int Axis { get; set; }
        public string Remark { get; set; }
        public int Plated { get; set; }
        public int ID { get; set; }

        /// <summary>The plate's number on the board, its place in the plate list (from 0) and
        /// its hole name on the board.</summary>
        public int PlateNo { get; set; }
        public int key { get; set; }
        public string LPosID { get; set; }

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
        public int X { get; set; }
        public int Y { get; set; }
        public string U { get; set; }
        public string O { get; set; }
        public string OidId { get; set; }
        public string ArmType { get; set; }
        public string Region { get; set; }
        public int Row { get; set; }
        public int Column { get; set; }
        public int Plate { get; set; }
        public string PlateType { get; set; }

        // Members the X5 screen reads and writes.
        public int PlateIndex { get; set; }
        public int ChannelNum { get; set; }
        public int Item { get; set; }
        public string DisplayName { get; set; }
        public string Comment { get; set; }
        public string PosName { get; set; }
        public string selectName { get; set; }

        // Members the HXFX screen reads and writes.
        public int SiteIndex { get; set; }
        public string PlateName { get; set; }
        public int ArmId { get; set; }
        public string TipsLoadPos { get; set; } = "0,0";
        public float Z { get; set; }
    }
}
