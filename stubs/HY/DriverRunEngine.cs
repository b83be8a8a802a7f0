// Stand-in for the carrier-calibration engine (HY.Pipelines.Device.Model): every channel measures
// its first move point where its gripper stands on the simulated machine; the engine keeps
// the XY offsets it is given (a carrier or channel not yet calibrated has a zero offset) and saves
// the machine configuration to a file beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DriverLibrary;
using Newtonsoft.Json;

namespace HY.Pipelines.Device.Model
{
    public class XYRObject
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float R { get; set; }

        public override string ToString() => $"({X}, {Y}, {R})";
    }

    public class DriverRunEngine
    {
        public static DriverRunEngine Instance { get; } = new DriverRunEngine();

        public CarrierOptimizeManager CarrierOptimizeMgr { get; } = new CarrierOptimizeManager();
        public NineRunManager NineRunMgr { get; } = new NineRunManager();
        public MachineConfiger Configer { get; } = new MachineConfiger();
    }

    public class CarrierOptimizeManager
    {
        /// <summary>The channels still to calibrate; entry 0 is the carrier itself.</summary>
        public List<int> CalibrationChannelNums { get; } = Enumerable.Range(0, 10).ToList();
    }

    public class NineRunManager
    {
        public WashBoardGrabManager WashBoardGrabMgr { get; } = new WashBoardGrabManager();
    }

    public class WashBoardGrabManager
    {
        public XYROffsets CarrierPosXYOffset { get; set; } = new XYROffsets();
        public XYROffsets CarrierCalibratePosOffset { get; set; } = new XYROffsets();

        /// <summary>
        /// Measures each of the nine channels' first move point: where the channel's gripper stands,
        /// the X and gripper forward/back axes of its axis set on the simulated machine.
        /// </summary>
        public Task<bool> MeaureFirstMoveWithPosName(int channelId, string posName, Dictionary<int, Point3D> points)
        {
            var axes = DriverManager.DriverLibraryStorage.axesComp;
            for (int channel = 1; channel <= 9; channel++)
            {
                AxisSet set = axes.GetAxisSet(channel);
                points[channel] = new Point3D(axes.GetPosition(set.X), set.AxisGrabFB.CurPos, 0f, 0f);
            }
            return Task.FromResult(true);
        }

        public float CalculateDistance(Point3D a, Point3D b)
        {
            return (float)Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
        }

        public string GetShortCarrierPosCalibrationRetStr()
        {
            return string.Join("; ", CarrierPosXYOffset.Select(o => $"{o.Key}={o.Value}"));
        }
    }

    /// <summary>XY offsets by carrier type or channel; one not yet calibrated reads zero.</summary>
    public class XYROffsets : Dictionary<int, XYRObject>
    {
        public new XYRObject this[int key]
        {
            get => TryGetValue(key, out XYRObject offset) ? offset : base[key] = new XYRObject();
            set => base[key] = value;
        }
    }

    public class WashConfig
    {
        public Dictionary<int, XYRObject> WashBinaCalibratePos { get; set; }
        public Dictionary<int, XYRObject> WashChannelCaliratePos { get; set; }
    }

    public class MachineConfig
    {
        public WashConfig WashConfig { get; set; } = new WashConfig();
    }

    public class MachineConfiger
    {
        public MachineConfig MachineConfig { get; set; } = new MachineConfig();

        public void ConfigMachineSave()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MachineConfig.json");
            File.WriteAllText(path, JsonConvert.SerializeObject(MachineConfig, Formatting.Indented));
        }
    }
}
