// Stand-in for the robot driver's pipetting-channel component (DriverManager.TipsComp).
using System.Collections.Generic;
using System.Linq;
using DriverLibrary;

namespace DriverManager
{
    public class TipsComp
    {
        /// <summary>Moves end at once on the simulated machine, so nothing is left to stop.</summary>
        public void StopMoveZ(string[] axes)
        {
        }

        /// <summary>The simulated machine's eight channels, TIP-1 to TIP-8.</summary>
        public List<HXTip> TipsAll { get; } = Enumerable.Range(1, 8).Select(i => new HXTip { HoldCode = "TIP-" + i }).ToList();
    }
}
