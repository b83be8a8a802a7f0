// Stand-in for the robot driver's kinds of axis (DriverLibrary.AxisCategory).
namespace DriverLibrary
{
    public enum AxisCategory
    {
        Move,
        Init,
    }
}
