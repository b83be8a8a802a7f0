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
        public int AxCoordinateNum { get; set; }
        public int ChannelNum { get; set; }
        public string XAxis { get; set; }
        public string YAxis { get; set; }
        public string ZAxis { get; set; }
        public string AxisX { get; set; }
        public string Rotate { get; set; }
        public string AxisGrabRotate { get; set; }
        public string UX { get; set; }
        public string UW { get; set; }
        public string UY { get; set; }
        public string UU { get; set; }
        public string[] Axes { get; set; } = new string[0];
        public string[] AxisZ { get; set; } = new string[0];
        public string[] AxisZNames { get; set; } = new string[0];
        public string[] ZAxes { get; set; } = new string[0];
        public string[] Tips { get; set; } = new string[0];
        public string[] Tanks { get; set; } = new string[0];

        public object GetAxisXName() => XAxis;
        public object GetAxisYName() => YAxis;
        public object GetAxisZName() => ZAxis;

        /// <summary>The channel axes of the arm, one a channel.</summary>
        public object GetAxisX2Name() => AxisZNames;
        /// <summary>The arm's axes 1 to 6, and the head's axes, by the names other callers use.</summary>
        public string Ax1Type => X;
        public string Ax2Type => Y;
        public string Ax3Type => Z;
        public string Ax4Type => R;
        public string Ax5Type => AxisOf5;
        public string Ax6Type => AxisOf6;
        public string HeadZAxis => Z;
        public string AxisGrabX => X;
        public string AxisGripMP => EffectorName;
        public string[] HeadPlateXY => new[] { X, Y };
        public string[] FrontPlateXY => new[] { X, Y };
        public float HeadZToMaxHomePos { get; set; }
        public float HeadZMinToMaxHomePos { get; set; }
    }
}
