// Stand-in for the robot driver's device names (DriverLib.Engine.DeviceType).
namespace DriverLib.Engine
{
    public enum DeviceType
    {
        PASRET, PASROT,
        Loader_Tip,
    }
}
