// Helper of the driver stand-ins (DriverManager): a component's simulated axes, found by name and
// added when first asked for, so the simulated machine has every axis it is asked for.
using System.Collections.Generic;
using System.Linq;
using DriverLibrary;

namespace DriverManager
{
    internal static class SimulatedAxes
    {
        public static HXAxis FindOrAdd(List<HXAxis> axes, string name, float position = 0f)
        {
            lock (axes)
            {
                HXAxis axis = axes.FirstOrDefault(a => a.Name == name);
                if (axis == null)
                {
                    axis = new Axis { Name = name, Tag = name, Origin = name, CurPos = position };
                    axes.Add(axis);
                }
                return axis;
            }
        }
    }
}
