// Stand-in for the robot driver's alarm code (DriverLibrary.AlarmCodeType): what a failed command
// of the simulated machine would report; its commands succeed, so none is raised.
namespace DriverLibrary
{
    public enum AlarmCodeType
    {
        None,
    }
}
