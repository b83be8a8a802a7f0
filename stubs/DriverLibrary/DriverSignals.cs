// Stand-in for the robot driver's alarm codes, signal events, logs and conversion helpers
// (DriverLibrary).
using System;
using System.Diagnostics;
using DriverLib.Engine;

namespace DriverLibrary
{
    /// <summary>The axis-set codes of the tip board and of the control board.</summary>
    public class HXSet
    {
        public ulong ulBorradTip { get; set; }
        public ulong ulCtrlSet { get; set; }
    }

    /// <summary>The driver's logs write to the trace output.</summary>
    public static class DriverLog
    {
        public static void Log(string message) => Trace.WriteLine(message);
    }

    public static class LogHlp
    {
        public static void Error(string message) => Trace.WriteLine(message, "Error");
    }

    public static class DriverExtensions
    {
        /// <summary>The whole number in the text; text that is no number gives 0.</summary>
        public static int Toint(this string text)
        {
            return int.TryParse(text, out int value) ? value : 0;
        }

        public static T ToType<T>(this object value)
        {
            return (T)Convert.ChangeType(value, typeof(T));
        }

        public static bool ChkOK(this HxResult result)
        {
            return result.Result == ResultType.Pass;
        }
    }
}
