// Stand-in for the robot driver's number helpers (DriverLib): rounding to a number of digits.
using System;

namespace DriverLib
{
    public static class FloatExtensions
    {
        /// <summary>The value rounded to the given number of decimal digits.</summary>
        public static float Retain(this float value, int digits) => (float)Math.Round(value, digits);
    }

    /// <summary>The application's background tasks.</summary>
    public static class ApplicationClass
    {
        /// <summary>Blows the dropped tips off with gas; the simulated machine has nothing to blow.</summary>
        public static Action DropTipGasTask { get; set; } = () => { };
    }
}
