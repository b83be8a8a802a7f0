// Stand-in for the robot driver's gripper motor bus (DriverManager.HXGripper_HC).
namespace DriverManager.HXGripper_HC
{
    public class HCMotorDriverBus
    {
    }
}
