// Stand-in for the robot driver's component kinds (DriverLibrary.DriverType): the names the
// component registry is keyed by.
namespace DriverLibrary
{
    public enum DriverType
    {
        AxesCard,
    }
}
