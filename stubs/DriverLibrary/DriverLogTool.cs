// Stand-in for the robot driver's log (DriverLibrary.DriverLogTool): writes to the debug output.
using System.Diagnostics;

namespace DriverLibrary
{
    public static class DriverLogTool
    {
        public static void Log(object message)
        {
            Debug.WriteLine(message);
        }
    }
}
