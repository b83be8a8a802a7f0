// Part of the robot driver stand-in (DriverManager): the axes of the simulated machine, shared by
// the axis, tip and gripper components, kept by name.
using System.Collections.Generic;
using System.Linq;
using DriverLibrary;

namespace DriverManager
{
    internal static class SimulatedAxes
    {
        private static readonly Dictionary<string, HXAxis> axes = new Dictionary<string, HXAxis>();

        static SimulatedAxes()
        {
            foreach (string name in AxisSet.ForArm(1).Axes.Concat(AxisSet.ForArm(2).Axes).Concat(AxisSet.ForArm(1).Tips).Concat(AxisSet.ForArm(2).Tips))
            {
                Get(name);
            }

            foreach (string name in new[] { "Grab", "GrabUD", "GrabFB", "GrabRotate", "GrabY", "GrabZ", "GrabR", "GL", "GR" })
            {
                Get(name);
            }
        }

        public static IEnumerable<HXAxis> All
        {
            get
            {
                lock (axes)
                {
                    return axes.Values.ToList();
                }
            }
        }

        /// <summary>The axis of that name; an axis first named here starts at 0.</summary>
        public static HXAxis Get(string name)
        {
            lock (axes)
            {
                if (!axes.TryGetValue(name, out HXAxis axis))
                {
                    axis = new HXAxis(name) { AxisId = axes.Count };
                    axes[name] = axis;
                }

                return axis;
            }
        }

        public static bool MoveTo(string name, float position)
        {
            Get(name).MoveTo(position);
            return true;
        }

        public static bool MoveTo(string[] names, float[] positions)
        {
            for (int i = 0; i < names.Length && i < positions.Length; i++)
            {
                MoveTo(names[i], positions[i]);
            }

            return true;
        }
    }

    /// <summary>The EtherCAT bus of a component: its drives and their connection.</summary>
    public class EcatBus
    {
        private readonly HashSet<string> connected = new HashSet<string>();

        public List<HXAxis> Axes => SimulatedAxes.All.ToList();

        public bool ConnectMotor(string driveName)
        {
            connected.Add(driveName);
            return true;
        }

        public object GetAxisDefine(string axisName)
        {
            return SimulatedAxes.Get(axisName);
        }
    }
}
