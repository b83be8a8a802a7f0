// Stand-in for the robot driver's motion bookkeeping (DriverManager.InstanceManager).
using DriverLibrary;

namespace DriverManager
{
    public static class InstanceManager
    {
        /// <summary>Moves of the simulated machine end at once.</summary>
        public static bool IsMoveDone(HXAxis axis)
        {
            return true;
        }
    }
}
