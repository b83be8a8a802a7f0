// Stand-in for the robot driver's axis group of one arm (DriverLibrary.AxisSet): the names of
// the axes that move together.
namespace DriverLibrary
{
    public class AxisSet
    {
        public int ArmId { get; set; }
        public string[] PAxisNames { get; set; } = new string[0];
        public string[] ZAxisNames { get; set; } = new string[0];
    }
}
