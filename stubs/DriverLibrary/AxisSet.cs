// Stand-in for the robot driver's axis group of one arm (DriverLibrary.AxisSet): the names of
// the axes that move together.
namespace DriverLibrary
{
    public class AxisSet
    {
        public int ArmId { get; set; }
        public string[] PAxisNames { get; set; } = new string[0];
        public string[] ZAxisNames { get; set; } = new string[0];

        // The axes of the arm by role, as the X5 screen asks for them.
        public string[] Axes { get; set; } = new string[0];
        public string XAxis { get; set; }
        public string YAxis { get; set; }
        public string ZAxis { get; set; }
        public string RAxis { get; set; }
        public string X => XAxis;
        public string Y => YAxis;
        public string[] XYAxes => new[] { XAxis, YAxis };
        public string[] ZAxes { get; set; } = new string[0];
        public string[] Tips { get; set; } = new string[0];

        /// <summary>Calibrates the gripper by hand; the simulated gripper takes the positions given.</summary>
        public bool GripperCalByHand(float grab, float grabR, float grabZ, float x, float grabY, bool isLoosenFirst)
        {
            return true;
        }
        public CoordType AxisCoord { get; set; } = CoordType.COORD_CHANGE;
    }
}
