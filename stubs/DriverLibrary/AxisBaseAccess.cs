// Stand-in for the robot driver's axis-group access (DriverLibrary.AxisBaseAccess).
using System.Collections.Generic;

namespace DriverLibrary
{
    public static class AxisBaseAccess
    {
        /// <summary>The names of every axis of the group.</summary>
        public static IEnumerable<string> GetAllAxes(AxisSet set) => set.Axes;
    }
}
