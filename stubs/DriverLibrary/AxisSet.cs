// Stand-in for the robot driver's axis group of one arm (DriverLibrary.AxisSet): the names of
// the axes that move together.
namespace DriverLibrary
{
    public class AxisSet
    {
        public int ArmId { get; set; }
        public string[] PAxisNames { get; set; } = new string[0];
        public string[] ZAxisNames { get; set; } = new string[0];

        public int AxCoordinateNum { get; set; }
        public int ChannelNum { get; set; }
        public string XAxis { get; set; }
        public string YAxis { get; set; }
        public string ZAxis { get; set; }
        public string AxisX { get; set; }
        public string Gripper { get; set; }
        public string Rotate { get; set; }
        public string AxisChoiceChannelS { get; set; }
        public string AxisGrabFB { get; set; }
        public string AxisGrabRotate { get; set; }
        public string AxisGrabUD { get; set; }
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
    }
}
