// Stand-in for the robot driver's basic axis moves (DriverManager.DeviceBasic).
namespace DriverManager
{
    public static class DeviceBasic
    {
        /// <summary>Moves a pump axis to its idle position.</summary>
        public static bool AxisSMoveToIdle(AxesComp axes, string axis, int idlePosition, int speed, bool wait, int timeoutSeconds)
        {
            return axes.MoveTo(axis, idlePosition, speed, wait);
        }

        /// <summary>Moves a Z axis to a height.</summary>
        public static bool AxisSMoveZ(AxesComp axes, string axis, int position, int speed, int acceleration)
        {
            return axes.MoveTo(axis, position, speed, true);
        }
    }
}
