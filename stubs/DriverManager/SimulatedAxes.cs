// Part of the stand-in for the robot driver's components (DriverManager): the simulated motors of
// one component, made when first named and kept by name. A move puts a motor at its target at
// once.
using System.Collections.Generic;
using DriverLibrary;

namespace DriverManager
{
    internal class SimulatedAxes
    {
        private readonly Dictionary<string, HXAxis> axes = new Dictionary<string, HXAxis>();

        public List<HXAxis> All => new List<HXAxis>(axes.Values);

        public HXAxis Get(string name)
        {
            if (!axes.TryGetValue(name, out HXAxis axis))
            {
                axis = new HXAxis(name, "Axis" + (axes.Count + 1));
                axes[name] = axis;
            }
            return axis;
        }

        public bool Move(string name, float position)
        {
            Get(name).CurrentPosition = position;
            return true;
        }
    }
}
