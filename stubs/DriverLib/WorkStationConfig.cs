// Stand-in for the robot driver's work-station layout (DriverLib.Engine.WorkStationConfig) and its
// instrument engine (InstrumentControlManager): the stations of the simulated deck and the
// functions its devices run.
using System.Collections.Generic;
using System.Linq;

namespace DriverLib.Engine
{
    public enum TipType
    {
        Tip200,
    }

    /// <summary>A station holder of the deck, with its tip pick-up and drop positions.</summary>
    public class WorkStationHodle
    {
        public string Name { get; set; }
        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }

        /// <summary>The pick-up positions of the tips of one type: one per rack column.</summary>
        public IEnumerable<Position> GetTipGetPosList(TipType tipType)
        {
            return Enumerable.Range(0, 12).Select(i => new Position { workstationHodle = this, X = X - i * 9f, Y = Y, Z = Z });
        }

        /// <summary>The drop positions of the tips.</summary>
        public IEnumerable<Position> GetTipPutPosList(bool isWaste)
        {
            return new[] { new Position { workstationHodle = this, X = X, Y = Y, Z = Z } };
        }
    }

    /// <summary>A position on a station holder.</summary>
    public class Position
    {
        public WorkStationHodle workstationHodle { get; set; }
        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
    }

    public class WorkStationConfig
    {
        public static WorkStationConfig Instance { get; } = new WorkStationConfig();

        public WorkStationHodle PipetStation { get; } = new WorkStationHodle { Name = "Pipet", X = 600.7f, Y = 419.5f, Z = 99.3f };
        public WorkStationHodle PipettingTestStation { get; } = new WorkStationHodle { Name = "PipettingTest", X = 451.8f, Y = 420.3f, Z = 52.2f };
        public WorkStationHodle ShakeStation { get; } = new WorkStationHodle { Name = "Shake", X = 75.5f, Y = 62.65f, Z = 17.6f };
        public WorkStationHodle IncubationStation { get; } = new WorkStationHodle { Name = "Incubation", X = 75.5f, Y = 240f, Z = 50f };

        public WorkStationHodle GetPipetNo() => PipetStation;
        public WorkStationHodle GetPipettingTestWH() => PipettingTestStation;
        public Position GetShakePosition() => new Position { workstationHodle = ShakeStation, X = ShakeStation.X, Y = ShakeStation.Y, Z = ShakeStation.Z };
        public Position GetProcessIncubationPosition() => new Position { workstationHodle = IncubationStation, X = IncubationStation.X, Y = IncubationStation.Y, Z = IncubationStation.Z };
    }

    /// <summary>Runs a named function of a device of the simulated instrument.</summary>
    public class InstrumentControlManager
    {
        public static InstrumentControlManager Engine { get; } = new InstrumentControlManager();

        /// <summary>The tip loader's functions go to the simulated machine; any other succeeds.</summary>
        public HxResult ExecuteFunctionAsync<T>(int deviceIndex, DeviceType deviceType, string function, T param)
        {
            switch (function)
            {
                case "LoadTips": return MethodAction.Instance.LoadTip(param as LoadTipsMParamWH);
                case "UnloadTips": return MethodAction.Instance.UnloadTip(param as UnloadTipsMParamWH);
                case "SuperSonicChoice": return MethodAction.Instance.Choice(param as ChoiceMParamWH);
                case "GetUltrasonicObjectPoint": return MethodAction.Instance.DistanceMeasure(param as UltrasonicMParam);
                case "XYZHome": return MethodAction.Instance.Home(new HomeMParam());
                default: return HxResult.Passed();
            }
        }
    }
}
