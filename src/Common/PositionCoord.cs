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
        public float X { get; set; }
        public float Y { get; set; }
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

        // Members the Lite200 screen reads and writes: the slot on the deck grid, the arm and
        // area the point belongs to, and the deck area's id.
        public int PositX { get; set; }
        public int PositionY { get; set; }
        public string Arm { get; set; }
        public string Area { get; set; }
        public string TipsParams { get; set; }
        public string IdSite { get; set; }

        // Members the NucleicAcid_1 screen reads and writes: the plate, head, arm, area and search
        // key of a point, its step, and the description of a point in a group.
        public int Bin { get; set; }
        public int ArmIdx { get; set; }
        public int ArmCombox { get; set; }
        public string ItemGuid { get; set; }
        public int NumberCH { get; set; }
        public string stepId { get; set; }
        public int ArearVortex { get; set; }
        public string Description { get; set; }
        public string PointName { get; set; }

        public int AxisNumber { get; set; }
        public string Code { get; set; }
        public string Coords { get; set; }
        public string AreaName { get; set; }
        public int WellNo { get; set; }
        public int Rows { get; set; }
        public int Cols { get; set; }
        public int 行 { get; set; }
        public int 列 { get; set; }

        // Members the Elisa screen reads and writes.
        public int ArmId { get; set; }
        public int PositionId { get; set; }
        public int NumberX { get; set; }
        public int NumberY { get; set; }
        public string PositionName { get; set; }
        public float Z { get; set; }

        /// <summary>The arm coordinate as the named point of a group.</summary>
        public static PositionCoord FormatPosition(PositionCoord armCoordinate, string group, string name)
        {
            return new PositionCoord { Name = name, Region = group, ArmId = armCoordinate.ArmId, X = armCoordinate.X, Y = armCoordinate.Y, Z = armCoordinate.Z };
        }

        /// <summary>The coordinate moved by the offset's X, Y and Z.</summary>
        public static PositionCoord operator /(PositionCoord coordinate, PositionCoord offset)
        {
            return new PositionCoord { Name = coordinate.Name, Region = coordinate.Region, ArmId = coordinate.ArmId, X = coordinate.X + offset.X, Y = coordinate.Y + offset.Y, Z = coordinate.Z + offset.Z };
        }

        /// <summary>The coordinate at the height of the other.</summary>
        public static PositionCoord operator *(PositionCoord coordinate, PositionCoord height)
        {
            return new PositionCoord { Name = coordinate.Name, Region = coordinate.Region, ArmId = coordinate.ArmId, X = coordinate.X, Y = coordinate.Y, Z = height.Z };
        }
        public string LabwareName { get; set; }
        public int Area_Id { get; set; }
        public int ptPoint { get; set; }
        public int SafetyPoint { get; set; }
        public float ResLM { get; set; }

        /// <summary>The hole of the region the point stands at.</summary>
        public int Hole { get; set; }

        // Members the HXFX screen reads and writes.
        public int SiteIndex { get; set; }
        public string PlateName { get; set; }
        public string TipsLoadPos { get; set; } = "0,0";
    }
}
