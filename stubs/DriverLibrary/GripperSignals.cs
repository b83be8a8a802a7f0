// Stand-in for the robot driver's signal names of the loading platform door and its gripper jaws.
namespace DriverLibrary
{
    public enum ESignalName
    {
        X13加载平台门关_到位,
        X14加载平台门关_光电
    }

    public enum EJaw
    {
        左,
        右
    }
}
