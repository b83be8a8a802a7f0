// Stand-in for the standard motion library of the two-head pipetting platform
// (Alvator.HXStandard): its speed and machine constants, the machine description (tips and pumps),
// the composite movements, and the tip tests. Movements put the machine's axes at their targets;
// tests of the simulated machine succeed.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DriverManager;

namespace Alvator.HXStandard
{
    public static class ActivityConst
    {
        public const int MovementSpeedGripperHorizontal = 50;
        public const int idMovementPumpSpeed = 50;
        public const float PumpTestAddLiquid = 500f;
        public const float TestTipDelta = 1f;
        public const float TipsPumpMinVelMlPerSec = 10f;
        public const int MovementSpeedTipZVertical = 50;
        public const int MovementSpeedVertical = 50;
        public const int MovementSpeedLeftRightTranslation = 50;
        public const float MaxPumpTestPosition = 1000f;
    }

    public static class SYSConst
    {
        public const int MANIPULATOR_HEAD1 = 0;
    }

    public static class ManipulatorName
    {
        public const int MANIPULATOR_HEAD1 = 0;
    }

    public static class HeadDefine
    {
        public const int HEAD_LEN = 4;
    }

    public static class UriDefines
    {
        public const string UriSplitCode = "/";
        public const string UriHead = "method://";
    }

    public class TipInfo
    {
        public float TipHeight { get; set; } = 100f;
    }

    public class PumpInfo
    {
        public float MaxStroke { get; set; } = 1000f;
    }

    /// <summary>The simulated machine's tips and pumps: an entry for each of the 8 channels the screens list, on
    /// each of the two heads (a pump is found by head * 4 + channel).</summary>
    public class MachineInfoEntity
    {
        public static MachineInfoEntity instance { get; } = new MachineInfoEntity();

        public List<List<TipInfo>> Tips { get; } = Enumerable.Range(0, 2).Select(h => Enumerable.Range(0, 8).Select(c => new TipInfo()).ToList()).ToList();

        public List<PumpInfo> AxisPump { get; } = Enumerable.Range(0, 4 + 8).Select(i => new PumpInfo()).ToList();
    }

    public enum SingleRoute { HEAD1_ONLY, HEAD2_ONLY }

    public enum GridChannelType { COLUMN, ROW }

    public enum PumpRelativeRoute { HEAD_1_ALL = 100, HEAD_2_ALL = 101 }

    public enum VerificationMode { MODE_CHECK_ONLY, MODE_PITCH_N_CHECK, MODE_VERIFIED_OFF }

    public enum DetectReactionType { REACTION_WARN_ONLY }

    public class PumpGroup
    {
        public PumpGroup(PumpRelativeRoute route)
        {
            Route = route;
        }

        public PumpRelativeRoute Route { get; }
    }

    /// <summary>A composite movement of the machine, run to its end.</summary>
    public abstract class Movement
    {
        public abstract Task<bool> Run();
    }

    /// <summary>Moves one head's X, Y, Z and S axes (and its gripper axes) to the given positions.</summary>
    public class XYZSMovement : Movement
    {
        public XYZSMovement(SingleRoute route, float x1, float y1, float z1, float s1, float y2, float z2, float s2, float x2, GridChannelType gridType, int channel, params float[] gripperPositions)
        {
            Route = route;
            Targets = new[] { x1, y1, z1, s1, y2, z2, s2, x2 };
            GripperPositions = gripperPositions;
        }

        public SingleRoute Route { get; }
        public float[] Targets { get; }
        public float[] GripperPositions { get; }

        /// <summary>The slots' axes: head 1's X, Y, Z and S, head 2's Y, Z and S, the second X; and the grippers' UD and FB.</summary>
        private static readonly string[] axes = { "X", "Y1", "Z1", "S1", "Y2", "Z2", "S2", "X2" };
        private static readonly string[] gripperAxes = { "GrabUD", "GrabFB", "GrabUD2", "GrabFB2" };

        /// <summary>Puts the route's axes (head 1: slots 0-3; head 2: X and slots 4-6) and the gripper axes given at their targets.</summary>
        public override Task<bool> Run()
        {
            int[] slots = Route == SingleRoute.HEAD1_ONLY ? new[] { 0, 1, 2, 3 } : new[] { 0, 4, 5, 6 };
            foreach (int i in slots)
                SimulatedAxes.Find(axes[i]).CurPos = Targets[i];
            for (int i = 0; i < GripperPositions.Length && i < gripperAxes.Length; i++)
                SimulatedAxes.Find(gripperAxes[i]).CurPos = GripperPositions[i];
            return Task.FromResult(true);
        }
    }

    /// <summary>The pump's aspirate and dispense cycle.</summary>
    public class LiqPumpMovement : Movement
    {
        public override Task<bool> Run() => Task.FromResult(true);
    }

    public static class NormalChannel
    {
        /// <summary>Whether the channel belongs to head 1 (the first four channels).</summary>
        public static bool GetHead1Channel(short channel) => channel < HeadDefine.HEAD_LEN;
    }

    public class Axes { }

    public class Pumps { }

    public class Tips { }

    public class DropTips
    {
        public static DropTips instance { get; } = new DropTips();

        /// <summary>Drops the tip of the channel (numbered from 0) into the rack.</summary>
        public bool GantryDrop(TipsComp tips, uint rack, float position, short channel, float tipHeight) => tips.DropTip("Tip" + (channel + 1));
    }

    public static class TipTestAction
    {
        public static bool JackTester(int head, short channel, Pumps pumps, Axes axes) => true;

        /// <summary>Tests a pick-up on the channel (numbered from 0): it takes a tip.</summary>
        public static bool PickupTester(int head, short channel, TipsComp tips) => tips.PickTip("Tip" + (channel + 1));

        public static bool Move2TipBox(int head, short channel, Tips tips, float[] positions, uint[] tipRack, Axes axes, Pumps pumps) => true;
    }
}
