// Stand-in for the robot driver's gripper component (DriverManager.GrippersComp): the simulated
// gripper axes, kept like the other axes.
namespace DriverManager
{
    public class GrippersComp : AxesComp
    {
    }
}
