// Stand-in for the robot driver's component kinds (DriverManager.CompType).
namespace DriverManager
{
    public enum CompType
    {
        Axes,
        Tips,
        Grippers,
    }
}
