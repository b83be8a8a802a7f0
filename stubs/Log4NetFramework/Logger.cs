// Stand-in for the log4net wrapper the program logs through (Log4NetFramework): writes each line
// to the trace output.
using System.Diagnostics;

namespace Log4NetFramework
{
    public enum LogType
    {
        MainLog,
        UILog,
    }

    public static class Logger
    {
        public static void Info(LogType type, string message)
        {
            Trace.WriteLine(type + ": " + message);
        }

        public static DebugLog Default { get; } = new DebugLog();
    }

    public class DebugLog
    {
        public void Debug(string source, string message) => Trace.WriteLine(source + ": " + message);
    }
}
