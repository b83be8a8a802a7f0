// Stand-in for the robot driver's run log (DriverLib.Engine.LogRecord): lines go to the trace.
using System.Diagnostics;

namespace DriverLib.Engine
{
    public static class LogRecord
    {
        public static void AddLog(string text) => Trace.WriteLine(text);
    }
}
