// Stand-in for the host application's hardware description (DriverLib.Device, DriverLib.def,
// DriverLib.Structure): the tip positions and axis settings of the simulated machine, all at 0
// and initialised, and the error code of an engine command.
using System.Collections.Generic;
using DriverLib.def;
using DriverLib.Engine;
using DriverLib.Structure;

namespace DriverLib.Device
{
    public class HardwareResources
    {
        public static HardwareResources GC { get; } = new HardwareResources();

        public Struct_TipPosConfig Tip_pos_config { get; } = new Struct_TipPosConfig();

        public bool IsReExit { get; set; }

        private readonly Dictionary<(int, int), AxisConfig> axisConfigs = new Dictionary<(int, int), AxisConfig>();

        public AxisConfig GetAxisConfig(int axisNo, int index)
        {
            lock (axisConfigs)
            {
                if (!axisConfigs.TryGetValue((axisNo, index), out AxisConfig config))
                {
                    config = new AxisConfig();
                    axisConfigs[(axisNo, index)] = config;
                }
                return config;
            }
        }
    }

    /// <summary>An axis's settings; the simulated axes are initialised.</summary>
    public class AxisConfig
    {
        public bool InitializeNotOK { get; set; }
    }
}

namespace DriverLib.def
{
    public enum Enum_PuckType
    {
        IPU
    }

    /// <summary>An engine command's error code; 0 is success.</summary>
    public class ErrorCode
    {
        public int errorCode;

        public static ErrorCode From(HxResult result)
        {
            return new ErrorCode { errorCode = result.Result == ResultType.Pass ? 0 : 1 };
        }
    }
}

namespace DriverLib.Structure
{
    /// <summary>The tip positions by row, column and puck type.</summary>
    public class Struct_TipPosConfig
    {
        private readonly Dictionary<(int, int, Enum_PuckType), Struct_TipLocation> locations = new Dictionary<(int, int, Enum_PuckType), Struct_TipLocation>();

        public Struct_TipLocation GetTipLocation(int row, int column, Enum_PuckType puckType)
        {
            lock (locations)
            {
                if (!locations.TryGetValue((row, column, puckType), out Struct_TipLocation location))
                {
                    location = new Struct_TipLocation();
                    locations[(row, column, puckType)] = location;
                }
                return location;
            }
        }
    }

    public class Struct_TipLocation
    {
        public Struct_LocCoord CalibZeroTip_Z { get; set; } = new Struct_LocCoord();
    }

    public class Struct_LocCoord
    {
        public float z_axis_tip;
    }
}
