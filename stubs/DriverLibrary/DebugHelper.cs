// Stand-in for the robot driver's debugging helpers (DriverLibrary): checks, the loop radius of
// the coordinate calculator, the hash of axis names and a pause.
using System.Diagnostics;
using System.Text;
using System.Threading;

namespace DriverLibrary
{
    public static class DebugHelper
    {
        public static void Assert(bool condition)
        {
            Debug.Assert(condition);
        }
    }

    public static class CoordinateCalculator
    {
        /// <summary>The radius of the big coating loop, in thousandths of a millimetre.</summary>
        public static float bigLoopR = 5000f;
    }

    public static class HashHelper
    {
        /// <summary>The 32-bit FNV-1a hash of the text's UTF-8 bytes.</summary>
        public static uint Hash32(string text)
        {
            uint hash = 2166136261;
            foreach (byte b in Encoding.UTF8.GetBytes(text ?? string.Empty))
            {
                hash = (hash ^ b) * 16777619;
            }
            return hash;
        }
    }

    public static class Utilities
    {
        /// <summary>
        /// The simulated machine's moves end at once, so there is nothing to wait for: a delay
        /// pauses 10 ms at the most, which keeps a repeat loop from spinning.
        /// </summary>
        public static void Delay(int milliseconds)
        {
            Thread.Sleep(System.Math.Min(milliseconds, 10));
        }
    }

    public static class Enums
    {
        public enum AxesType
        {
            AxisSample1,
            AxisSample2,
        }
    }
}
