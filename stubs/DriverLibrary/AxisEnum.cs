// Stand-in for the robot driver's numbered axes (DriverLibrary.AxisEnum).
namespace DriverLibrary
{
    public enum AxisEnum
    {
        X,
        Y,
        Z,
        Hand_Rotate,
    }
}
