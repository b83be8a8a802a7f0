// Stand-in for the robot driver's log (DriverLib.Common.LogHelper): writes to the trace output.
using System.Diagnostics;

namespace DriverLib.Common
{
    public static class LogHelper
    {
        public static void WriteError(string message)
        {
            Trace.TraceError(message);
        }
    }
}
