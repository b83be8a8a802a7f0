// Stand-in for the robot driver's axis group of one arm (DriverLibrary.AxisSet): the names of
// the axes that move together.
using System.Collections.Generic;

namespace DriverLibrary
{
    public class AxisSet
    {
        public int ArmId { get; set; }
        public string[] PAxisNames { get; set; } = new string[0];
        public string[] ZAxisNames { get; set; } = new string[0];

        /// <summary>The set's name and its X, Y, Z and R axes.</summary>
        public string Name { get; set; }
        public string X { get; set; }
        public string Y { get; set; }
        public string Z { get; set; }
        public string R { get; set; }

        /// <summary>The Z axis and the tip (pump) of each channel, in channel order.</summary>
        public string[] AxisNames { get; set; } = new string[0];
        public string[] Tips { get; set; } = new string[0];
        public object[] Channels { get; set; } = new object[0];

        /// <summary>The set's axes in groups of two, as the screens address them.</summary>
        public string[] NameOf1 { get; set; } = new string[0];
        public string[] NameOf2 { get; set; } = new string[0];
        public string[] NameOf3 { get; set; } = new string[0];
        public string[] NameOf5 { get; set; } = new string[0];
        public string[] NameOf6 { get; set; } = new string[0];
        public string AxisOf1 { get; set; }
        public string AxisOf2 { get; set; }
        public string AxisOf3 { get; set; }
        public string AxisOf4 { get; set; }
        public string AxisOf5 { get; set; }
        public string AxisOf6 { get; set; }

        /// <summary>The arm's gripper, its axes, and its lift and turn axes.</summary>
        public string OperationItem { get; set; }
        public List<string> OperationItems { get; set; } = new List<string>();
        public string TAxisName { get; set; }
        public string ThetaAxisName { get; set; }
        public object AxisGrabFB { get; set; }

        /// <summary>Target values of the set's axes, X, Y, Z and D first.</summary>
        public float[] Value { get; set; } = new float[4];

        /// <summary>One channel axis: its region, stored value, position and forward limit.</summary>
        public string Region { get; set; }
        public float Data { get; set; }
        public float CurPos { get; set; }
        public float FsLimit { get; set; } = 200f;
        public object Axis { get; set; }
    }
}
