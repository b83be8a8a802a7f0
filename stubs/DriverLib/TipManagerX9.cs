// Stand-in for the robot driver's tip rack bookkeeping of the X9 (DriverLib.Engine): racks, their
// areas and the count held in each cell.
using System.Collections.Generic;

namespace DriverLib.Engine
{
    public class TipManagerX9
    {
        public List<RackX6> mccRackX6List { get; } = new List<RackX6> { new RackX6() };
    }

    public class RackX6
    {
        public List<RackArea> mccRackAreaList { get; } = new List<RackArea> { new RackArea() };
    }

    public class RackArea
    {
        public RackCell[,] Rects { get; } = { { new RackCell(), new RackCell() }, { new RackCell(), new RackCell() } };
    }

    public class RackCell
    {
        public int Data { get; set; }
    }
}
