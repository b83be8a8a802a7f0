// Stand-in for the robot driver's X5 combined motions (DriverLib.Engine.Machine.X5.CombinedFunction):
// axis calibration and point moves of the simulated machine, which reach their targets at once.
using DriverLibrary;

namespace DriverLib.Engine
{
    /// <summary>The combined functions nest in Machine, the class that holds the machine-level commands.</summary>
    public static partial class Machine
    {
    public static class X5
    {
    public static class CombinedFunction
    {
    public static class MotionAxisCalibrate
    {
        public const float MaxPositionOffset = 1f;
        public const int AxisCalibrateTimeOut = 60;
    }

    public static class MotionAxisCalibrateGroup
    {
        /// <summary>Calibrates the axes of a group: the simulated axes go back to zero.</summary>
        public static HxResult AxisCalibrate(int axisGroup, float maxPositionOffset, int timeout)
        {
            global::DriverManager.AxesComp axes = MotionUtils.Axes;
            AxisSet set = axes.GetAxisSet(axisGroup);
            axes.MoveXYAbsSync(set.XAxis, set.YAxis, 0f, 0f, 100, true);
            axes.AxisMove(set.ZAxis, 0f, 100, true);
            return HxResult.Passed();
        }
    }

    public static class MotionUtils
    {
        internal static global::DriverManager.AxesComp Axes =>
            Singleton<global::DriverManager.DriverLibrary.ComponentsManager>.Instance.ComponentDic["Axes"] as global::DriverManager.AxesComp;

        /// <summary>Moves the group's X, Y and Z axes to the point, and its pump to the point's D.</summary>
        public static HxResult PointMove(AxisSet axisSet, HxPoint point, bool safeMove, bool wait)
        {
            Axes.MoveXYAbsSync(axisSet.XAxis, axisSet.YAxis, point.X, point.Y, 100, wait);
            Axes.AxisMove(axisSet.ZAxis, point.Z, 100, wait);
            Axes.AxisMove(axisSet.PumpAxis, point.D, 100, wait);
            return HxResult.Passed();
        }
    }

    public static class ChannelTranslation
    {
        /// <summary>The 1-based channel number of a 0-based channel index.</summary>
        public static string ChannelTransForm(string channelIndex)
        {
            return (int.Parse(channelIndex) + 1).ToString();
        }
    }

    public class HxPoint
    {
        public HxPoint(float x, float y, float z, float d)
        {
            X = x; Y = y; Z = z; D = d;
        }

        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
        public float D { get; set; }
    }

    public class Machine
    {
        public static Machine Single { get; } = new Machine();
        public MachineParams Params { get; } = new MachineParams();
    }

    public class MachineParams
    {
        public ZHeightParams ZHeightParams { get; } = new ZHeightParams();
    }

    /// <summary>The calibrated Z height of each channel, as set.</summary>
    public class ZHeightParams
    {
        public float[] PosZ { get; set; } = new float[9];

        public float GetIndexPosZ(int channel) => PosZ[channel];
    }
    }
    }
    }
}
