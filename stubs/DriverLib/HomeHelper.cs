// Stand-in for the robot driver's homing helper (DriverLib.Engine.HomeHelper).
using DriverLibrary;
using DriverManager;

namespace DriverLib.Engine
{
    public class HomeHelper
    {
        public static HomeHelper Instance { get; } = new HomeHelper();

        /// <summary>Puts every axis of the grippers at its home, 0.</summary>
        public bool GrippersHomes(GrippersComp grippers, int speed)
        {
            foreach (HXAxis axis in grippers.Axes)
            {
                axis.Position = 0f;
            }
            return true;
        }
    }
}
