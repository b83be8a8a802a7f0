// Stand-in for the robot driver's axis state (DriverLibrary.HXAxis): one simulated axis as its
// component reports it.
using System.Collections.Generic;

namespace DriverLibrary
{
    public class HXAxis
    {
        public string Name { get; set; }

        /// <summary>The axis's name in its component; the simulated machine names it as Name.</summary>
        public string Origin { get; set; }

        public float Position { get; set; }
        public float pos => Position;

        /// <summary>0 while the axis stands; the simulated axes never stay in motion.</summary>
        public int status { get; set; }

        public float MaxPosition { get; set; } = 1000f;
        public float MinPosition { get; set; }
        public float PosMax { get; set; } = 1000f;
        public float HomeToLimitDistance { get; set; }
        public float UpperStroke { get; set; }

        public AxCoordinateInfo AxCoordinateInfo { get; set; } = new AxCoordinateInfo();
        public DriverInfo DriverInfo { get; set; } = new DriverInfo();
        public List<AlarmCodeType> AlarmCodeList { get; } = new List<AlarmCodeType>();
        public float FsLimit { get; set; }
    }

    public class AxCoordinateInfo
    {
        public int AxCoordinateNum { get; set; }
    }

    public class DriverInfo
    {
        public int DriverNum { get; set; }
    }

    /// <summary>A driver axis that can be initialised, enabled and shifted.</summary>
    public class Axis : HXAxis
    {
        public bool Enabled { get; private set; }

        public void AxisInit()
        {
            Position = 0f;
        }

        public void SetEnable(bool enable)
        {
            Enabled = enable;
        }

        public void Mod_Delta(float delta)
        {
            Position += delta;
        }
    }

    /// <summary>A gantry axis with its start-up speed.</summary>
    public class XYAxis : Axis
    {
        public int InitSpeed { get; set; } = 100;
    }
}
