using System;

namespace DriverTest.UIView.Common
{
    public static class Calculate
    {
        /// <summary>The value rounded to the given decimals, halves away from zero (1.2345 to 3 decimals gives 1.235).</summary>
        public static double ConvertAndRoundUp(double value, int decimals)
        {
            return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
        }
    }
}
