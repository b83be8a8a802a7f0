// Helper of the driver stand-ins (DriverManager): the simulated machine's one store of axes, found
// by name (or by another spelling of that name) and added when first asked for, so every component
// and engine command reads and writes the same axes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataRWDalDrive.Model;
using DriverLibrary;

namespace DriverManager
{
    internal static class SimulatedAxes
    {
        /// <summary>The machine's axes: every axes, tips and gripper component and every command shares them.</summary>
        public static List<HXAxis> Store { get; } = new List<HXAxis>();

        /// <summary>Other spellings of an axis: the gantry X and the first arm's Y, Z, R and S axes by their
        /// type names, the second arm's by theirs, and the gripper axes with or without "Axis" and
        /// by the names of the gripper's own moves (Axis_Gripper, Axis_GrabZ/Y/R, X3_GrabZ/Y/R, GA, and
        /// the first arm's gripper Gripper1 with its rotation Gripper1R; the gripper's X, Y and Z homes); a tip
        /// (Tip1 to Tip8) given as an axis is its channel's Z; the first head's pump S1 is also its D and
        /// ASTACK_PIPET, and its Z ASTACK_Z1.</summary>
        private static readonly Dictionary<string, string> aliases = new Dictionary<string, string>
        {
            // NucleicAcid_1's round trips on the first arm (ArmX, ArmY1, ArmZ1).
            { "ArmX", "X" }, { "ArmY1", "Y1" }, { "ArmZ1", "Z1" },
            // NucleicAcid_1's gripper: its grip GA8 and its rotation motor EMotor_D1; its grab jog's front-back H1A and up-down H1Z.
            { "GA8", "Grab" }, { "EMotor_D1", "GrabRotate" }, { "H1A", "GrabFB" }, { "H1Z", "GrabUD" },
            { "XAxis", "X" }, { "AxisX", "X" }, { "AXIS_X", "X" }, { "Xaxis", "X" },
            { "Y", "Y1" }, { "YAxis", "Y1" }, { "AxisY1", "Y1" }, { "AXIS_Y", "Y1" },
            { "Z", "Z1" }, { "ZAxis", "Z1" }, { "AxisZ1", "Z1" }, { "AXIS_Z", "Z1" },
            { "R", "R1" }, { "RAxis", "R1" }, { "AXIS_R", "R1" },
            { "S", "S1" }, { "AxisS1", "S1" },
            { "AxisY2", "Y2" }, { "AxisZ2", "Z2" }, { "ZAxis2", "Z2" }, { "AxisS2", "S2" },
            { "AxisGrab", "Grab" }, { "AxisGrabUD", "GrabUD" }, { "AxisGrabFB", "GrabFB" }, { "GRAB_FB", "GrabFB" },
            { "AxisGrabRotate", "GrabRotate" }, { "GripperRotate", "GrabRotate" },
            { "Axis_Gripper", "Grab" }, { "Axis_GrabZ", "GrabUD" }, { "Axis_GrabY", "GrabFB" }, { "Axis_GrabR", "GrabRotate" },
            { "X3_GrabZ", "GrabUD" }, { "X3_GrabY", "GrabFB" }, { "X3_GrabR", "GrabRotate" }, { "GA", "Grab" }, { "GrabRotateR", "GrabRotate" },
            { "Gripper1", "Grab" }, { "Gripper1R", "GrabRotate" }, { "GripperX", "X" }, { "GripperY", "GrabFB" }, { "GripperZ", "GrabUD" },
            { "GrabZ", "GrabUD" }, { "GrabY", "GrabFB" }, { "GrabR", "GrabRotate" },
            { "Tip1", "Z1" }, { "Tip2", "Z2" }, { "Tip3", "Z3" }, { "Tip4", "Z4" }, { "Tip5", "Z5" }, { "Tip6", "Z6" }, { "Tip7", "Z7" }, { "Tip8", "Z8" },
            { "D", "S1" },
            { "ASTACK_Z1", "Z1" }, { "ASTACK_PIPET", "S1" },
        };

        /// <summary>The names some devices' screens read these axes by (the device number of
        /// SoftwareInformation.json picks them): the DeviceCalibration devices call the gantry X "S1",
        /// the heads' pumps "XR1" and "SER1" and so on (the jaw its gripper jog moves as U2 is WH);
        /// NucleicAcid_2 reads "Axis" and the arm's name, its channels' Z axes (by their tips' names) as
        /// AxisChoiceChannelZ1 to Z8, apart from the second arm's AxisZ2, and its gripper's axes by their
        /// long names; MITAFEN reads the second pump and its gripper by their place names.</summary>
        private static readonly Dictionary<string, string> deviceCalibrationNames = new Dictionary<string, string>
        {
            { "X", "S1" }, { "Y2", "X1F" }, { "Z1", "CRZ" }, { "Z2", "XPR" }, { "S1", "XR1" }, { "S2", "SER1" },
            { "GrabUD", "CUD" }, { "GrabFB", "XG1" }, { "Grab", "WH" }, { "GrabRotate", "WS" }, { "U2", "WH" },
        };

        private static readonly Dictionary<string, string> deviceCalibrationPumps = new Dictionary<string, string> { { "P", "S1" }, { "P1", "S1" }, { "P2", "S2" } };

        private static readonly Dictionary<string, Dictionary<string, string>> devices = new Dictionary<string, Dictionary<string, string>>
        {
            { "DC", deviceCalibrationNames }, { "RL", deviceCalibrationNames }, { "SC", deviceCalibrationNames },
            { "PCR", deviceCalibrationNames }, { "EN", deviceCalibrationNames },
            {
                "NucleicAcid_2", new[] { "X", "Y1", "Y2", "S1", "Z2", "S2", "GrabUD", "GrabFB" }.ToDictionary(n => n, n => "Axis" + n)
                    .Concat(Enumerable.Range(1, 8).Select(c => new KeyValuePair<string, string>("Z" + c, "AxisChoiceChannelZ" + c)))
                    .Concat(Enumerable.Range(1, 8).Select(c => new KeyValuePair<string, string>("Tip" + c, "AxisChoiceChannelZ" + c)))
                    .Concat(new Dictionary<string, string> { { "Grab", "DeviceCalibration_Grab_LR" }, { "GrabRotate", "DeviceCalibration_Grab_Rotate" } })
                    .GroupBy(p => p.Key).ToDictionary(g => g.Key, g => g.First().Value)
            },
            { "MITAFEN", new Dictionary<string, string> { { "S2", "Pw-S2-T处" }, { "Grab", "T-P处" }, { "GrabRotate", "T-R处" } } },
            // X5: the arm has no R axis; the gripper's R (jogged on the gripper component) is its rotation.
            { "X5", new Dictionary<string, string> { { "R1", "GrabRotate" } } },
            // X3: the gripper's front-back axis is the nozzle axis "A".
            { "X3", new Dictionary<string, string> { { "GrabFB", "A" } } },
        };

        /// <summary>The device number of SoftwareInformation.json; null without the file.</summary>
        public static string Device { get; } = File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DBAccessor.SettingsFile))
            ? ((SoftwareInformation)DBAccessor.GetAvailableSoftwareInformation()).software_device_number : null;

        private static readonly Dictionary<string, string> deviceNames =
            Device != null && devices.TryGetValue(Device, out Dictionary<string, string> names) ? names : new Dictionary<string, string>();

        /// <summary>The motor types the NucleicAcid_1 and T200 screens read the arms' and gripper's axes by (HXAxis.Type).</summary>
        private static readonly Dictionary<string, HXAxisType> motorTypes = Device == "NucleicAcid_1" ? new Dictionary<string, HXAxisType>
        {
            { "X", HXAxisType.EMotor_X }, { "Y1", HXAxisType.EMotor_Y }, { "Z1", HXAxisType.EMotor_Z }, { "S1", HXAxisType.EMotor_S },
            { "Y2", HXAxisType.EMotor_A }, { "Z2", HXAxisType.EMotor_B }, { "S2", HXAxisType.EMotor_C },
            { "GrabRotate", HXAxisType.EMotor_D1 }, { "Grab", HXAxisType.EMotor_D2 }, { "GrabUD", HXAxisType.EMotor_D3 }, { "GrabFB", HXAxisType.EMotor_D4 },
        } : Device == "T200" ? new Dictionary<string, HXAxisType>
        {
            { "X", HXAxisType.Xaxis }, { "Y1", HXAxisType.YaxisLeft }, { "Y2", HXAxisType.YaxisRight }, { "Z1", HXAxisType.ZaxisUp },
            { "Z2", HXAxisType.ZaxisDown }, { "S1", HXAxisType.Pmove }, { "S2", HXAxisType.Smove },
            { "GrabUD", HXAxisType.GrabUD }, { "Grab", HXAxisType.Grab }, { "GrabRotate", HXAxisType.GrabRotate },
        } : new Dictionary<string, HXAxisType>();

        /// <summary>The motor type of the axis of that name on this device; null where the device reads none.</summary>
        public static HXAxisType? MotorType(string name) => name != null && motorTypes.TryGetValue(name, out HXAxisType type) ? type : (HXAxisType?)null;

        /// <summary>Spellings that name an axis on some devices only: the Lite screen jogs and reads its heads'
        /// pumps as P1 and P2, the heads' S1 and S2 that its aspirate and dispense move; the DeviceCalibration
        /// devices jog them as P (the first head's, Head1), P1 and P2, the S1 and S2 their D box shows (XR1, SER1);
        /// the T200's gripper moves front-back on the first arm's Y (Y1), which its read-out shows in both boxes, and
        /// its jaw "Gripper" is Grab, which its read-out shows, as on the T400.</summary>
        private static readonly Dictionary<string, Dictionary<string, string>> deviceAliases = new Dictionary<string, Dictionary<string, string>>
        {
            { "Lite", new Dictionary<string, string> { { "P1", "S1" }, { "P2", "S2" } } },
            { "DC", deviceCalibrationPumps }, { "RL", deviceCalibrationPumps }, { "SC", deviceCalibrationPumps },
            { "PCR", deviceCalibrationPumps }, { "EN", deviceCalibrationPumps },
            { "T200", new Dictionary<string, string> { { "GrabFB", "Y1" }, { "Gripper", "Grab" } } },
            { "T400", new Dictionary<string, string> { { "Gripper", "Grab" } } },
        };

        private static readonly Dictionary<string, string> deviceSpellings =
            Device != null && deviceAliases.TryGetValue(Device, out Dictionary<string, string> spellings) ? spellings : new Dictionary<string, string>();

        /// <summary>The tags (the X5 screen's axis numbers) and platform names (the HXFX screen's) of the axes; the
        /// channels 1 and 2's Z axes are the heads' Z axes, so only channels 3 to 8 carry a tip name.</summary>
        private static readonly Dictionary<string, string> tags = new Dictionary<string, string>
        {
            { "X", "Axis1" }, { "Y1", "Axis2" }, { "Z1", "Axis3" }, { "S1", "Axis4" }, { "Y2", "Axis5" }, { "Z2", "Axis6" }, { "S2", "Axis7" }, { "Grab", "Axis8" },
        };

        private static readonly Dictionary<string, string> properties = new Dictionary<string, string>
        {
            { "X", CommEnum.Hx_JGS_X }, { "Y1", CommEnum.Hx_JGS_Y1 }, { "Y2", CommEnum.Hx_JGS_Y2 }, { "Z1", CommEnum.Hx_JGS_Z1 },
            { "GrabFB", CommEnum.Hx_JGS_Grab_Fband }, { "X2", CommEnum.Hx_Lqhd_X }, { "Z2", CommEnum.Hx_Lqhd_Z }, { "S1", CommEnum.Hx_Lqhd_S },
            { "S2", CommEnum.Hx_Lqhd_Spx }, { "GrabUD", CommEnum.Hx_Stjj }, { "P1", CommEnum.Hx_Bb1 }, { "P2", CommEnum.Hx_Bb2 },
            { "P3", CommEnum.Hx_Bb3 }, { "P4", CommEnum.Hx_Bb4 }, { "Z3", CommEnum.Hx_Tip3 }, { "Z4", CommEnum.Hx_Tip4 },
            { "Z5", CommEnum.Hx_Tip5 }, { "Z6", CommEnum.Hx_Tip6 }, { "Z7", CommEnum.Hx_Tip7 }, { "Z8", CommEnum.Hx_Tip8 },
        };

        /// <summary>The common name of each device name (where two share one, the first).</summary>
        private static readonly Dictionary<string, string> commonNames = deviceNames.GroupBy(p => p.Value).ToDictionary(g => g.Key, g => g.First().Key);

        /// <summary>The name the store keeps the axis under; a device's own name stays as it is, a spelling
        /// the device names itself is not taken for its other spelling, and the device's spellings apply to
        /// the name a spelling stands for too (on the T200, GripperY is GrabFB, which is Y1).</summary>
        public static string NameOf(string name)
        {
            if (name == null || commonNames.ContainsKey(name)) return name;
            if (!deviceNames.ContainsKey(name) && aliases.TryGetValue(name, out string kept)) name = kept;
            if (!deviceNames.ContainsKey(name) && deviceSpellings.TryGetValue(name, out kept)) name = kept;
            return deviceNames.TryGetValue(name, out string named) ? named : name;
        }

        /// <summary>The device's name of an axis given by its common name (X, Y1, S1, GrabUD...).</summary>
        public static string DeviceName(string common) => deviceNames.TryGetValue(common, out string named) ? named : common;

        public static HXAxis Find(string name)
        {
            name = NameOf(name);
            string common = name != null && commonNames.TryGetValue(name, out string c) ? c : name;
            lock (Store)
            {
                HXAxis axis = Store.FirstOrDefault(a => a.Name == name);
                if (axis == null)
                {
                    axis = new XYAxis { Name = name, Tag = name, Origin = name, AxisName = name };
                    axis.AxisTag = common != null && tags.TryGetValue(common, out string tag) ? tag : null;
                    axis.Property = common != null && properties.TryGetValue(common, out string property) ? property : null;
                    if (Enum.TryParse("Axis" + common, out AxisType type)) axis.AxisType = type;
                    Store.Add(axis);
                }
                return axis;
            }
        }

        /// <summary>Compares axis names as the store does: two spellings of one axis are equal.</summary>
        public static IEqualityComparer<string> Spellings { get; } = new SpellingComparer();

        private class SpellingComparer : IEqualityComparer<string>
        {
            public bool Equals(string x, string y) => NameOf(x) == NameOf(y);

            public int GetHashCode(string name) => NameOf(name)?.GetHashCode() ?? 0;
        }

        /// <summary>Views of the named axes carrying the tag given (a component's own list, as the X5 screen reads it).</summary>
        public static IEnumerable<HXAxis> Views(string tag, params string[] names) => names.Select(name => new TaggedAxis(Find(name), tag));

        /// <summary>A store axis seen under another tag: its position is the store axis's.</summary>
        private class TaggedAxis : XYAxis
        {
            private readonly HXAxis axis;

            public TaggedAxis(HXAxis axis, string tag)
            {
                this.axis = axis;
                Name = Tag = Origin = AxisName = axis.Name;
                AxisTag = tag;
            }

            public override float CurPos { get => axis.CurPos; set => axis.CurPos = value; }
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
