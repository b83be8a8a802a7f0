// Stand-in for the robot driver's tip description (DriverLib.Engine.Tip): the tip a grab takes.
namespace DriverLib.Engine
{
    public class Tip
    {
        public string Name { get; set; }
        public float Length { get; set; }
    }
}
