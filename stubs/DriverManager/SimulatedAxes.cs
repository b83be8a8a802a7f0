// Helper of the driver stand-ins (DriverManager): the simulated machine's one store of axes, found
// by name (or by another spelling of that name) and added when first asked for, so every component
// and engine command reads and writes the same axes.
using System.Collections.Generic;
using System.Linq;
using DriverLibrary;

namespace DriverManager
{
    internal static class SimulatedAxes
    {
        /// <summary>The machine's axes: every axes, tips and gripper component and every command shares them.</summary>
        public static List<HXAxis> Store { get; } = new List<HXAxis>();

        /// <summary>Other spellings of an axis: the gantry X and the first arm's Y, Z, R and S axes by their
        /// type names, the second arm's by theirs, and the gripper axes with or without "Axis".</summary>
        private static readonly Dictionary<string, string> aliases = new Dictionary<string, string>
        {
            { "XAxis", "X" }, { "AxisX", "X" }, { "AXIS_X", "X" }, { "Xaxis", "X" },
            { "Y", "Y1" }, { "YAxis", "Y1" }, { "AxisY1", "Y1" }, { "AXIS_Y", "Y1" },
            { "Z", "Z1" }, { "ZAxis", "Z1" }, { "AxisZ1", "Z1" }, { "AXIS_Z", "Z1" },
            { "R", "R1" }, { "RAxis", "R1" }, { "AXIS_R", "R1" },
            { "S", "S1" }, { "AxisS1", "S1" },
            { "AxisY2", "Y2" }, { "AxisZ2", "Z2" }, { "AxisS2", "S2" },
            { "AxisGrab", "Grab" }, { "AxisGrabUD", "GrabUD" }, { "AxisGrabFB", "GrabFB" },
            { "AxisGrabRotate", "GrabRotate" }, { "GripperRotate", "GrabRotate" },
        };

        /// <summary>The name the store keeps the axis under.</summary>
        public static string NameOf(string name) => name != null && aliases.TryGetValue(name, out string kept) ? kept : name;

        public static HXAxis Find(string name)
        {
            name = NameOf(name);
            lock (Store)
            {
                HXAxis axis = Store.FirstOrDefault(a => a.Name == name);
                if (axis == null)
                {
                    axis = new Axis { Name = name, Tag = name, Origin = name, AxisName = name };
                    Store.Add(axis);
                }
                return axis;
            }
        }

        /// <summary>The axis of that name, carrying the tag given.</summary>
        public static HXAxis Find(string name, string tag)
        {
            HXAxis axis = Find(name);
            axis.AxisTag = tag;
            return axis;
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
