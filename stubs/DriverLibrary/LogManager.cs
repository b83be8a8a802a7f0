// Stand-in for the robot driver's UI log (DriverLibrary.LogManager): writes to the trace output.
using System.Diagnostics;

namespace DriverLibrary
{
    public static class LogManager
    {
        public static void UILogPrint(string source, string message)
        {
            Trace.WriteLine(message, source);
        }

        public static void UILogPrint(string source, string title, string message)
        {
            Trace.WriteLine(title + message, source);
        }
    }
}
