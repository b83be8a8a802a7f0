// Stand-in for the robot driver's axis helpers (DriverUtility.IDriverAxisUtils): pause and resume
// of an axis. Moves end at once on the simulated machine, so both succeed with nothing to do.
using DriverManager;

namespace DriverUtility
{
    public static class IDriverAxisUtils
    {
        public static bool AxisResetImplPause(AxesComp axes, string axis) => true;

        public static bool AxisResetImplRun(AxesComp axes, string axis) => true;
    }
}
