// Stand-in for the robot driver's gripper component (DriverManager.GrippersComp).
namespace DriverManager
{
    public class GrippersComp
    {
    }
}
