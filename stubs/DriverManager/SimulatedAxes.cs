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
                    axis = new Axis { Name = name, Tag = name, Origin = name, AxisName = name, CurPos = position };
                    axes.Add(axis);
                }
                return axis;
            }
        }
    }

    /// <summary>The EtherCAT bus of a component: its drives and their connection.</summary>
    public class EcatBus
    {
        private readonly HashSet<string> connected = new HashSet<string>();

        public List<HXAxis> Axes => DriverLibraryStorage.axesComp.Axes;

        public bool ConnectMotor(string driveName)
        {
            connected.Add(driveName);
            return true;
        }

        public object GetAxisDefine(string axisName)
        {
            return DriverLibraryStorage.axesComp.AxisSafeFind(axisName);
        }
    }
}
