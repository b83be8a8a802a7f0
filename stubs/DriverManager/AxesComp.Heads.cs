// Stand-in for the robot driver's axis component (DriverManager.AxesComp), as the two-head
// pipetting platform uses it: axes by number, pumps, liquid tracking, gripper heads and the device
// dictionary. Axes by number are simulated axes named "Axis<number>"; a move reaches its target
// at once.
using System.Collections.Generic;
using System.IO;
using Alvator.HXStandard;
using DriverLibrary;

namespace DriverManager
{
    /// <summary>A gripper head: its grip axis and its rotation axis.</summary>
    public class GrabHead
    {
        public GrabHead(short grip, short rotate)
        {
            Grip = new GrabAxis { AxisNo = grip };
            Rotate = new GrabAxis { AxisNo = rotate };
        }

        public GrabAxis Grip { get; }
        public GrabAxis Rotate { get; }
    }

    public class GrabAxis
    {
        public short AxisNo { get; set; }
    }



}
