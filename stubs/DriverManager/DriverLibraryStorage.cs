// Stand-in for the robot driver's component store (DriverLibraryStorage): the simulated machine's
// one axes-and-grippers component, its tips component and its two arms.
using System.Collections.Generic;
using DriverLibrary;

namespace DriverManager
{
    public static class DriverLibraryStorage
    {
        public static GrippersComp gripperComp { get; } = new GrippersComp();
        public static AxesComp axesComp { get; } = gripperComp;
        public static TipsComp tipsComp { get; } = new TipsComp();

        /// <summary>The arms' axis sets, and each arm id's place among them.</summary>
        public static List<AxisSet> axesSet { get; } = new List<AxisSet> { axesComp.GetAxisSet(1), axesComp.GetAxisSet(2) };
        public static Dictionary<int, int> ArmIdIndex { get; } = new Dictionary<int, int> { [1] = 0, [2] = 1 };
    }
}
