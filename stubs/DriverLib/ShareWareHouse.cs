// Stand-in for the robot driver's shared machine data (DriverLib.Engine.ShareWareHouse), the deck
// layout's modules and the tip kinds: what the simulated machine keeps between commands.
using System.Collections.Generic;
using DriverLibrary;

namespace DriverLib.Engine
{
    public class ShareWareHouse
    {
        /// <summary>Leak checks run so far.</summary>
        public int LeakDetectNum { get; set; }

        /// <summary>An offset of a source or target point.</summary>
        public class Offset
        {
            public float X { get; set; }
            public float Y { get; set; }
            public float Z { get; set; }
        }

        /// <summary>The regions a move goes through.</summary>
        public enum Region
        {
            None,
            hand_HandOver_OfDeviceTransfer_3,
            HandAndHand_GrabDisT_621,
            hand_THblock_HandOver,
        }
    }

    /// <summary>A module of the deck layout: its number, its handler and its location points.</summary>
    public class LayoutModule
    {
        public int index { get; set; }
        public object Handler { get; set; }
        public List<Point3D> LocsPos { get; set; } = new List<Point3D> { new Point3D() };
    }

    public class LayoutModules
    {
        public List<LayoutModule> BindingSource { get; } = new List<LayoutModule>();
    }

    public class MachineLayout
    {
        public LayoutModules Modules { get; } = new LayoutModules();
    }

    public enum TipTypes
    {
        TipsSmall,
        TipsLarge,
    }

    public enum TipPipetorCount
    {
        eSigle,
        eMulti,
    }
}
