// Stand-in for the robot engine's located site (DriverLib.Engine): the arm, region and hole a site
// lookup gives, and the height above it.
namespace DriverLib.Engine
{
    public class LocatedSite
    {
        public int ArmId { get; set; }
        public string Region { get; set; }
        public int Hole { get; set; }
        public float Height { get; set; }
    }

    public enum GripRuleBack
    {
        Transport,
        LocalTransport,
    }
}
