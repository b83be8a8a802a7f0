using System.Diagnostics;
using System.Windows;

namespace DriverTest.Common
{
    public static class Utils
    {
        /// <summary>A string of the application's resources; no file holds one, so the key's hidden form stands in.</summary>
        public static string GetResString(string key)
        {
            return Application.Current?.TryFindResource(key) as string ?? "Message " + key;
        }
    }

    public static class LogHelper
    {
        public static void Error(string message)
        {
            Trace.WriteLine(message, "Error");
        }
    }
}
