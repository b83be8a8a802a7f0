// Stand-in for the robot driver's home command parameters (DriverLib.Engine.HomeMParam).
namespace DriverLib.Engine
{
    public class HomeMParam
    {
    }
}
