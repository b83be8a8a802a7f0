// Stand-in for the maker's station data (Series3DataRWController.Model): the kinds of stations,
// regions and transports, and the end effectors of the simulated machine, which hold none.
using System.Collections.Generic;

namespace Series3DataRWController.Model
{
    public enum RegionTag
    {
        NONE,
        MACHINE,
    }

    public enum StationType : long
    {
        MANUAL_TEACHING = 1,
    }

    public enum ManageStateType
    {
        MANUAL_OFF_LINE,
    }

    /// <summary>Where a station's position lies and the point itself.</summary>
    public class StationPosition
    {
        public RegionTag Region { get; set; }
        public DriverLibrary.Point3D Point { get; set; }
    }

    public class EndEffectorCtrller
    {
        public bool GetEffectorExist() => false;
    }

    public class EndEffectorCtrllerAll
    {
        public static List<EndEffectorCtrller> Instance { get; } = new List<EndEffectorCtrller> { new EndEffectorCtrller() };
    }
}
