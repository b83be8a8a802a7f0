// Stand-in for the robot driver's vision settings (DriverLib.DriverConfig.Model): which axis set,
// front position and camera a vision command uses.
namespace DriverLib.DriverConfig.Model
{
    public enum EAxisSet
    {
        ZeroAxis,
        FirstOrCatCAxis,
        SecondOrFrameAxis,
    }

    public enum EFrontPositionEnum
    {
        ICS_NOZZLE,
    }

    public enum ECameraTypeEnum
    {
        General,
    }
}
