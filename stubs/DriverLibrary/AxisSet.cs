// Stand-in for the robot driver's axis group of one arm (DriverLibrary.AxisSet): the names of
// the axes that move together.
using System.Collections.Generic;
using System.Linq;

namespace DriverLibrary
{
    public class AxisSet
    {
        public int ArmId { get; set; }
        public string[] PAxisNames { get; set; } = new string[0];
        public string[] ZAxisNames { get; set; } = new string[0];

        /// <summary>The channel axes of the arm, one per tip channel (ids, names and points alike).</summary>
        public string[] AxisIds { get; set; } = new string[0];
        public string[] AxisNames { get; set; } = new string[0];
        public string[] AxesPoints { get; set; } = new string[0];
        public ulong Code { get; set; }
        public string CommonZAxisName { get; set; }
        public string EffectorName { get; set; }
        public string RZAxisName { get; set; }

        /// <summary>The arm's own axes by role.</summary>
        public string X { get; set; }
        public string Y { get; set; }
        public string Z { get; set; }
        public string R { get; set; }
        public string AxisOf5 { get; set; }
        public string AxisOf6 { get; set; }

        /// <summary>The gripper and tip-choice axes of the arm.</summary>
        public HXAxis AxisGrabUD { get; set; }
        public HXAxis AxisGrabFB { get; set; }
        public HXAxis AxisChoiceChannelZ { get; set; }
        public HXAxis AxisChoiceChannelS { get; set; }
        public HXGripper Gripper { get; set; }

        public List<string> ToAxisNameList()
        {
            return new[] { X, Y, Z, R }.Where(name => name != null).ToList();
        }

        public string[] ToAxisNameArray()
        {
            return ToAxisNameList().ToArray();
        }

        /// <summary>The arm's axes 1 to 6, and the head's axes, by the names other callers use.</summary>
        public string Ax1Type => X;
        public string Ax2Type => Y;
        public string Ax3Type => Z;
        public string Ax4Type => R;
        public string Ax5Type => AxisOf5;
        public string Ax6Type => AxisOf6;
        public string HeadZAxis => Z;
        public string AxisZ => Z;
        public string AxisGrabX => X;
        public string AxisGripMP => AxisOf6;
        public string[] HeadPlateXY => new[] { X, Y };
        public string[] FrontPlateXY => new[] { X, Y };
        public float HeadZToMaxHomePos { get; set; }
        public float HeadZMinToMaxHomePos { get; set; }
    }
}
