// Stand-in for the pipetting library's log (Pipeline.Log): writes to the trace output.
using System;
using System.Diagnostics;

namespace Pipeline
{
    public class Log
    {
        public static void Info(string message) => Trace.TraceInformation(message);
        public static void Warn(string message) => Trace.TraceWarning(message);
        public static void Response(string message, Exception exception) => Trace.TraceError(message + exception);
        public void Error(string message) => Trace.TraceError(message);
    }
}
