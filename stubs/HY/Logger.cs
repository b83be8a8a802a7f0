// Stand-in for the pipeline log (HY.Pipelines.Logging): lines go to the trace output.
using System.Diagnostics;

namespace HY.Pipelines.Logging
{
    public enum LogLevel
    {
        Info,
    }

    public static class Logger
    {
        public static void PrintLog(LogLevel level, string message) => Trace.WriteLine(message, level.ToString());
    }
}
