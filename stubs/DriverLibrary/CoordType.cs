// Stand-in for the robot driver's coordinate kinds of an axis group (DriverLibrary).
namespace DriverLibrary
{
    public enum CoordType
    {
        COORD_CHANGE, COORD_CMP,
    }
}
