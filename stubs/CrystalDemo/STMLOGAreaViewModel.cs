// Stand-in for the log area of the maker's debugging window (CrystalDemo.ViewModels): the lines
// it would show go to the trace output.
using System.Diagnostics;

namespace CrystalDemo.ViewModels
{
    public class STMLOGAreaViewModel
    {
        public static void DebugOutput(string message)
        {
            Trace.WriteLine(message, nameof(STMLOGAreaViewModel));
        }
    }
}
