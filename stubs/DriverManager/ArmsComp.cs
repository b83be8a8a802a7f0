// Stand-in for the robot driver's arm component (DriverManager.ArmsComp): the simulated arm's X,
// Y, Z, grab and grab-rotate axes, kept in the machine's one store of axes; a move puts an axis at
// its target at once.
using System.Collections.Generic;
using System.Linq;
using DriverLib.Engine;

namespace DriverManager
{
    public class ArmsComp
    {
        public List<ArmAxesParam> AxesParams { get; } = new List<ArmAxesParam> { new ArmAxesParam(1) };

        public HxResult Home(HomeMParam param)
        {
            AxesParams.SelectMany(arm => arm.All).ToList().ForEach(axis => axis.CurPos = 0f);
            return HxResult.Passed();
        }

        public bool MoveAbsSingleSync(string axis, float position, int speed, bool wait)
        {
            return Find(axis).AbsSingleAxisAction(0, position, speed, wait);
        }

        public bool MoveToZ(string xAxis, string zAxis, float z, float speed, float offset)
        {
            return Find(zAxis).AbsSingleAxisAction(0, z + offset, speed, true);
        }

        public bool MoveToZ(string zAxis, float z, float speed, float offset, bool wait)
        {
            return Find(zAxis).AbsSingleAxisAction(0, z + offset, speed, wait);
        }

        public bool MoveToXY(string xAxis, string yAxis, float x, float y, int speed, bool wait)
        {
            return Find(xAxis).AbsSingleAxisAction(0, x, speed, wait) && Find(yAxis).AbsSingleAxisAction(0, y, speed, wait);
        }

        public bool MoveToXYZ(string xAxis, string yAxis, string zAxis, float x, float y, float z, float speed, bool wait)
        {
            return MoveToXY(xAxis, yAxis, x, y, (int)speed, wait) && Find(zAxis).AbsSingleAxisAction(0, z, speed, wait);
        }

        /// <summary>The machine's axis of that name, as an arm axis.</summary>
        private static ArmAxis Find(string name) => new ArmAxis { Name = name };
    }

    public class ArmAxesParam
    {
        public ArmAxesParam(int armId)
        {
            global::DriverLibrary.AxisSet set = AxesComp.Instance.GetAxisSet(armId);
            AxisX = new ArmAxis { Name = set.X };
            AxisY = new ArmAxis { Name = set.Y };
            AxisZ = new ArmAxis { Name = set.Z };
            AxisGrab = new ArmAxis { Name = set.EffectorName };
            AxisGrabRotate = new ArmAxis { Name = set.RZAxisName };
        }

        public ArmAxis AxisX { get; }
        public ArmAxis AxisY { get; }
        public ArmAxis AxisZ { get; }
        public ArmAxis AxisGrab { get; }
        public ArmAxis AxisGrabRotate { get; }
        public float moveSpeed { get; set; } = 100f;

        internal IEnumerable<ArmAxis> All => new[] { AxisX, AxisY, AxisZ, AxisGrab, AxisGrabRotate };
    }

    /// <summary>An arm axis: the machine's axis of that name.</summary>
    public class ArmAxis
    {
        public string Name { get; set; }
        private global::DriverLibrary.HXAxis Axis => SimulatedAxes.Find(Name);
        public float CurPos { get => Axis.CurPos; set => Axis.CurPos = value; }
        public float FsLimit => Axis.FsLimit;
        public float RsLimit => Axis.RsLimit;

        public bool AbsSingleAxisAction(int mode, float position, float speed, bool wait)
        {
            CurPos = position;
            return true;
        }
    }

    /// <summary>The engine's connection: the simulated machine is always connected.</summary>
    public static class EngineIns
    {
        public static bool IsDeviceConnected => true;
    }

    /// <summary>The calibration points of the consumables, by arm and region; none are taught on the simulated machine.</summary>
    public static class PositionCoordManager
    {
        public static List<PositionCoordInfo> m_PositionCoords { get; } = new List<PositionCoordInfo>();
    }

    public class PositionCoordInfo
    {
        public int ArmId { get; set; }
        public string Region { get; set; }
    }
}
