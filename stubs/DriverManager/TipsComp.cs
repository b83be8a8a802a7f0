// Stand-in for the robot driver's pipetting-channel component (DriverManager.TipsComp).
namespace DriverManager
{
    public class TipsComp
    {
        /// <summary>Moves end at once on the simulated machine, so nothing is left to stop.</summary>
        public void StopMoveZ(string[] axes)
        {
        }
    }
}
