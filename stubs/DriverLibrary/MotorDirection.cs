// Stand-in for the robot driver's jog direction (DriverLibrary.MotorDirection).
namespace DriverLibrary
{
    public enum MotorDirection
    {
        Positive,
        Negative,
    }
}
