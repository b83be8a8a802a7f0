// Stand-in for the robot driver's axis group of one arm (DriverLibrary.AxisSet): the names of
// the axes that move together.
namespace DriverLibrary
{
    public class AxisSet
    {
        public int ArmId { get; set; }
        public string[] PAxisNames { get; set; } = new string[0];
        public string[] ZAxisNames { get; set; } = new string[0];
        public string Ax1Type { get; set; }
        public string Ax2Type { get; set; }
        public string Ax3Type { get; set; }
        public string Ax4Type { get; set; }
        public string Ax5Type { get; set; }
        public string Ax6Type { get; set; }
        public string HeadZAxis { get; set; }
        public float HeadZToMaxHomePos { get; set; }
        public float HeadZMinToMaxHomePos { get; set; }
        public string[] HeadPlateXY { get; set; } = new string[0];
        public string[] FrontPlateXY { get; set; } = new string[0];
        public string AxisGrabUD { get; set; }
        public string AxisZ { get; set; }
        public string AxisGrabX { get; set; }
        public string AxisGripMP { get; set; }
    }
}
