// Stand-in for the robot driver's jog control (DriverLib.Engine.MoveControl): jogs an axis of the
// simulated machine by one step in the given direction.
using DriverLibrary;
using DriverManager;

namespace DriverLib.Engine
{
    public static class MoveControl
    {
        public static bool SingleActionAsync(string axis, int direction)
        {
            DriverLibraryStorage.axesComp.StartMoving(axis, direction);
            return true;
        }

        public static AxisSet GetAxisSet(int armId)
        {
            return DriverLibraryStorage.axesComp.GetAxisSet(armId);
        }
    }
}
