// Stand-in for the robot driver's tip-hit calibration (DriverLib.Engine): the simulated arm drives
// to each tip and hole at its nominal place, and the calibration reads back where its axes stand.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DriverLibrary;

namespace DriverLib.Engine
{
    /// <summary>The racks a tip-hit calibration can run on.</summary>
    public enum TipsCalibrateType
    {
        [Description("96孔枪头盒")] Tips96,
        [Description("384孔枪头盒")] Tips384,
        [Description("8孔条")] Strip8,
        [Description("8联管")] Tube8,
    }

    public enum HitTipsAlg
    {
        hh, hz, hm,
    }

    /// <summary>The tip-hit algorithms the screen chooses from.</summary>
    public static class hitTypeSelect
    {
        public const HitTipsAlg hh = HitTipsAlg.hh;
        public const HitTipsAlg hz = HitTipsAlg.hz;
        public const HitTipsAlg hm = HitTipsAlg.hm;
    }

    public enum ORDERTYPE
    {
        ByRow = -1,
        ByColumn = 0,
    }

    /// <summary>A plate or tip rack and the position of its first well, in mm.</summary>
    public class TipsAndPlateConfig
    {
        public string Name { get; set; }
        public Point3D FirstWell { get; set; } = new Point3D();

        public override string ToString() => Name;
    }

    /// <summary>Where the hits start on a rack and in which order they go.</summary>
    public class DeckLayoutConfig
    {
        public string Name { get; set; }
        public int StartHoleRow { get; set; }
        public int StartHoleCol { get; set; }
        public ORDERTYPE SamplingOrder { get; set; }
        public int NumColumns { get; set; } = 12;
        public int NumRows { get; set; } = 8;

        public override string ToString() => Name;
    }

    /// <summary>The results the screen shows of a device's calibration.</summary>
    public class DeviceControl
    {
        public List<HitTipsRaw> Results { get; } = new List<HitTipsRaw>();
    }

    /// <summary>One measured point of a tip-hit calibration.</summary>
    public class HitTipsRaw
    {
        public Point3D Point { get; set; }

        /// <summary>Adds the point to the device's results; show is what the screen runs to show it.</summary>
        public object appendResult(DeviceControl control, out Action show)
        {
            control.Results.Add(this);
            show = () => { };
            return this;
        }
    }

    public class HitTipsRawList
    {
        public HitTipsRawList(int count)
        {
            Raw = new HitTipsRaw[count];
        }

        public HitTipsRaw[] Raw { get; }
    }

    public class HitTipsResult
    {
        public Point3D TipA { get; set; }
        public Point3D HolesB { get; set; }
        public List<float> Results { get; set; } = new List<float>();
        public HitTipsRaw TrayStartRaw { get; set; }
        public HitTipsRawList RowStartWell { get; set; } = new HitTipsRawList(12);
        public HitTipsRawList RawResults { get; set; } = new HitTipsRawList(12 * 13);
    }

    /// <summary>Offsets of the holes from the tips, in mm.</summary>
    public class R0RawResult
    {
        public float OffsetX { get; set; }
        public float OffsetY { get; set; }
    }

    public class HitTipsCalibrateStrategy
    {
        public bool IsDebug { get; set; }

        /// <summary>
        /// Hits the tips of the source and the holes of the layout: the arm drives to the first tip
        /// at the source's first well, then to the holes from the layout's start well, 9 mm apart,
        /// and each point found is where the arm's axes reached. Without a source or a layout
        /// nothing is found.
        /// </summary>
        public HitTipsResult FastCalibrate(TipsAndPlateConfig source, DeckLayoutConfig locate, int armId, out HitTipsRaw tipA, out HitTipsRaw rack,
            int calibrateType, int tipChannel, float location2X, float location4X, float location5X, float location2Y, float location4Y, float location5Y,
            float dented, float xoffset, bool check, int channel, HitTipsAlg alg)
        {
            if (source == null || locate == null)
            {
                tipA = null;
                rack = null;
                return new HitTipsResult();
            }
            var first = Reach(armId, source.FirstWell.X, source.FirstWell.Y, source.FirstWell.Z);
            var holes = Reach(armId, first.X + locate.StartHoleCol * 9f, first.Y + locate.StartHoleRow * 9f, first.Z);
            tipA = new HitTipsRaw { Point = first };
            rack = new HitTipsRaw { Point = holes };
            return new HitTipsResult { TipA = first, HolesB = holes, TrayStartRaw = new HitTipsRaw { Point = first } };
        }

        /// <summary>Drives the arm's X, Y and Z to the point and reads back where they stand.</summary>
        private static Point3D Reach(int armId, float x, float y, float z)
        {
            DriverManager.AxesComp axes = DriverManager.AxesComp.Instance;
            AxisSet set = axes.GetAxisSet(armId);
            axes.MoveTo(set.X, x, 100, true);
            axes.MoveTo(set.Y, y, 100, true);
            axes.MoveTo(set.Z, z, 100, true);
            return new Point3D(axes.GetPosition(set.X), axes.GetPosition(set.Y), axes.GetPosition(set.Z), 0f);
        }
    }

    public static class MethodServiceBase
    {
        public enum CalibrationItem
        {
            TipA, HolesB, OffsetX, OffsetY,
        }

        public class CalibrationResultItem
        {
            public string Name { get; set; }
        }
    }
}
