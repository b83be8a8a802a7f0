// Stand-in for the robot driver's pipetting-channel component (DriverManager.TipsComp).
using System.Collections.Generic;

namespace DriverManager
{
    public class TipsComp
    {
        /// <summary>Moves end at once on the simulated machine, so nothing is left to stop.</summary>
        public void StopMoveZ(string[] axes)
        {
        }

        /// <summary>The channel numbers of the tips on the head.</summary>
        public List<int> TipsAll { get; set; } = new List<int>();
    }
}
