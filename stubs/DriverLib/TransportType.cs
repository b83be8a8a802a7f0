// Stand-in for the robot driver's transport kinds (DriverLib.TransportType).
namespace DriverLib
{
    public enum TransportType
    {
        Final,
    }
}
