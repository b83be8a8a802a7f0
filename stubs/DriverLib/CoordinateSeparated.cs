// Stand-in for the robot driver's coordinate reset of an arm (DriverLib.Engine.CoordinateSeparated):
// the simulated arm keeps one coordinate system, so the reset completes at once.
using System.Threading.Tasks;

namespace DriverLib.Engine
{
    public static class CoordinateSeparated
    {
        public static Task Coordinate_SeparatedAndreset(int armId) => Task.CompletedTask;
    }
}
