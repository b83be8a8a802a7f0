// Stand-in for the robot driver's last error code (DriverLib.Tools.DriverOp).
namespace DriverLib.Tools
{
    public static class DriverOp
    {
        public static int lastError;
    }
}
