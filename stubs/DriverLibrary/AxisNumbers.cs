// Helper of the driver stand-ins (DriverLibrary): the simulated controller's number of each axis,
// given by its name, so an axis group and the axes list agree on an axis's number.
using System.Collections.Generic;

namespace DriverLibrary
{
    internal static class AxisNumbers
    {
        /// <summary>The gripper's jaw is its base axis, 0; the other axes are numbered from 1 as they are asked for.</summary>
        private static readonly Dictionary<string, int> numbers = new Dictionary<string, int> { { "Grab", 0 } };

        public static int Of(string name)
        {
            lock (numbers)
            {
                if (name == null) return -1;
                if (!numbers.TryGetValue(name, out int number))
                {
                    number = numbers.Count;
                    numbers[name] = number;
                }
                return number;
            }
        }
    }
}
