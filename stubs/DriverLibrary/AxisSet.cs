// Stand-in for the robot driver's axis group of one arm (DriverLibrary.AxisSet): the names of
// the axes that move together.
using System.Collections.Generic;
using System.Linq;

namespace DriverLibrary
{
    public class AxisSet
    {
        public int ArmId { get; set; }
        public string[] PAxisNames { get; set; } = new string[0];
        public string[] ZAxisNames { get; set; } = new string[0];

        /// <summary>The channel axes of the arm, one per tip channel (ids, names and points alike).</summary>
        public string[] AxisIds { get; set; } = new string[0];
        public string[] AxisNames { get; set; } = new string[0];
        public string[] AxesPoints { get; set; } = new string[0];
        public ulong Code { get; set; }
        public string CommonZAxisName { get; set; }
        public string EffectorName { get; set; }
        public string RZAxisName { get; set; }

        /// <summary>The arm's own axes by role.</summary>
        public string X { get; set; }
        public string Y { get; set; }
        public string Z { get; set; }
        public string R { get; set; }
        public string AxisOf5 { get; set; }
        public string AxisOf6 { get; set; }

        /// <summary>The gripper and tip-choice axes of the arm.</summary>
        public HXAxis AxisGrabUD { get; set; }
        public HXAxis AxisGrabFB { get; set; }
        public HXAxis AxisChoiceChannelZ { get; set; }
        public string[] AxisChoiceChannelS { get; set; } = new string[0];
        public HXGripper Gripper { get; set; }

        public List<string> ToAxisNameList()
        {
            return new[] { X, Y, Z, R }.Where(name => name != null).ToList();
        }

        public string[] ToAxisNameArray()
        {
            return ToAxisNameList().ToArray();
        }
        public int AxCoordinateNum { get; set; }
        public int ChannelNum { get; set; }
        public string XAxis { get; set; }
        public string YAxis { get; set; }
        public string ZAxis { get; set; }
        public string AxisX { get; set; }
        public string Rotate { get; set; }
        public string AxisGrabRotate { get; set; }
        public string UX { get; set; }
        public string UW { get; set; }
        public string UY { get; set; }
        public string UU { get; set; }
        public string[] Axes { get; set; } = new string[0];
        public string AxisZ { get; set; }
        public string[] AxisZNames { get; set; } = new string[0];
        public string[] ZAxes { get; set; } = new string[0];
        public string[] Tips { get; set; } = new string[0];
        public string[] Tanks { get; set; } = new string[0];

        public object GetAxisXName() => XAxis;
        public object GetAxisYName() => YAxis;
        public object GetAxisZName() => ZAxis;

        /// <summary>The channel axes of the arm, one a channel.</summary>
        public object GetAxisX2Name() => AxisZNames;

        public string RAxis { get; set; }
        public string[] Plunger { get; set; } = new string[0];
        public string[] Axis { get; set; } = new string[0];
        public string[] Channels { get; set; } = new string[0];
        public int AxisChoiceChannelB { get; set; }
        public int TipsType { get; set; }
        public int ArmIdU { get; set; }
        public int ArmIdL { get; set; }
        public string CrossAxis { get; set; }
        public string GripperAxis { get; set; }
        public string VacuumAxis { get; set; }
        public string Name { get; set; }

        /// <summary>Moves a channel by the given distances; the simulated move ends at once.</summary>
        public void MoveChannelDistance(int channel, float step, float x, float y, float z, float d, int mode, bool wait, M50_ReachedEventHandel reached)
        {
            reached?.Invoke(DriverLib.Engine.ResultType.Pass);
        }

        public DriverLib.Engine.HxResult MoveChannelHome(int axes)
        {
            return DriverLib.Engine.HxResult.Passed();
        }

        /// <summary>The axis group of an arm of the simulated machine, numbered from 1.</summary>
        internal static AxisSet ForArm(int armId)
        {
            string[] tips = new string[8];
            string[] plungers = new string[8];
            for (int i = 0; i < tips.Length; i++)
            {
                tips[i] = "Tip" + armId + "_" + (i + 1);
                plungers[i] = "Plunger" + armId + "_" + (i + 1);
            }

            var set = new AxisSet
            {
                ArmId = armId,
                Name = "Arm" + armId,
                XAxis = "X",
                YAxis = "Y" + armId,
                ZAxis = "Z" + armId,
                RAxis = "S" + armId,
                CrossAxis = "GrabFB",
                GripperAxis = "Grab",
                VacuumAxis = "GrabUD",
                Tips = tips,
                Plunger = plungers,
                Channels = tips,
                Axis = new[] { "Z" + armId },
            };
            set.X = set.XAxis;
            set.Y = set.YAxis;
            set.Axes = new[] { set.XAxis, set.YAxis, set.ZAxis, set.RAxis };
            return set;
        }
        /// <summary>The arm's axes 1 to 6, and the head's axes, by the names other callers use.</summary>
        public string Ax1Type => X;
        public string Ax2Type => Y;
        public string Ax3Type => Z;
        public string Ax4Type => R;
        public string Ax5Type => AxisOf5;
        public string Ax6Type => AxisOf6;
        public string HeadZAxis => Z;
        public string AxisGrabX => X;
        public string AxisGripMP => EffectorName;
        public string[] HeadPlateXY => new[] { X, Y };
        public string[] FrontPlateXY => new[] { X, Y };
        public float HeadZToMaxHomePos { get; set; }
        public float HeadZMinToMaxHomePos { get; set; }
    
        public string FirstAxis { get; set; } = "X";
        public string SecondAxis { get; set; } = "Y";
        public string AxisY { get; set; } = "Y";
        public string AxisGrab { get; set; } = "GA";
        public string UploadStab { get; set; } = "X3_GrabZ";
        public string ClampPitch { get; set; } = "X3_GrabY";
        public string[] StabHeader { get; set; } = { "Z1", "Z2" };
        public string[] CameraHeader { get; set; } = { "Z1", "Z2" };
        public int[] ZAxisIds { get; set; } = { 1, 2 };

        public HXAxis AxisGripZ { get; set; } = global::DriverManager.SimulatedAxes.Find("Z");

        /// <summary>Pairs each axis of the arm's gripper with its target, in the order given.</summary>
        public AxisSequence Sequencing(float[] current, float[] targets)
        {
            return new AxisSequence { Axes = new[] { AxisGrabFB, AxisGrabUD }, Targets = targets };
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>Ids of the arm's axes on its robot: base Z and R, hand and hand R, and the channel axes.</summary>
        public int ZAxisID { get; set; }
        public int RAxisID { get; set; }
        public int HandAxisID { get; set; }
        public int HandRAxisID { get; set; }
        public int[] AxisIDs { get; set; } = new int[0];
        public string[] ChannelAxisIDs { get; set; } = { "Z1", "Z2" };



        /// <summary>The set's axes in groups of two, as the screens address them.</summary>
        public string[] NameOf1 { get; set; } = new string[0];
        public string[] NameOf2 { get; set; } = new string[0];
        public string[] NameOf3 { get; set; } = new string[0];
        public string[] NameOf5 { get; set; } = new string[0];
        public string[] NameOf6 { get; set; } = new string[0];
        public string AxisOf1 { get; set; }
        public string AxisOf2 { get; set; }
        public string AxisOf3 { get; set; }
        public string AxisOf4 { get; set; }

        /// <summary>The arm's gripper, its axes, and its lift and turn axes.</summary>
        public string OperationItem { get; set; }
        public List<string> OperationItems { get; set; } = new List<string>();
        public string TAxisName { get; set; }
        public string ThetaAxisName { get; set; }

        /// <summary>Target values of the set's axes, X, Y, Z and D first.</summary>
        public float[] Value { get; set; } = new float[4];

        /// <summary>One channel axis: its region, stored value, position and forward limit.</summary>
        public string Region { get; set; }
        public float Data { get; set; }
        public float CurPos { get; set; }
        public float FsLimit { get; set; } = 200f;

        // The axes of the arm by role, as the X5 screen asks for them.
        public string[] XYAxes => new[] { XAxis, YAxis };

        /// <summary>Calibrates the gripper by hand; the simulated gripper takes the positions given.</summary>
        public bool GripperCalByHand(float grab, float grabR, float grabZ, float x, float grabY, bool isLoosenFirst)
        {
            return true;
        }
        public CoordType AxisCoord { get; set; } = CoordType.COORD_CHANGE;
        public int ChId { get; set; }
        public string P { get; set; }
        public string P2 { get; set; }
        public string Z2 { get; set; }
        public string AxisR { get; set; }
        /// <summary>Offset from the spare laser to the inner-disc laser, in pulses.</summary>
        public float ReadySpot2InnerSpotOffset { get; set; }
        /// <summary>Turn of the spare laser, a JSON number in [-180, 180] degrees.</summary>
        public string RStep1rFormulaPara { get; set; } = "0";

        // The Lite200 screen's names: the controller numbers of the X, Y and Z axes, the Z axis,
        // the pipette's pick-up point, and the axes of the liquid-depth probe.
        public int XAxisIndex => AxisNumbers.Of(XAxis);
        public int YAxisIndex => AxisNumbers.Of(YAxis);
        public int ZAxisIndex => AxisNumbers.Of(ZAxis);
        public string ZAxid => ZAxis;
        public Point3D PipetGetPos { get; set; } = new Point3D();
        public IEnumerable<string> DynamicDeepAxids => new[] { XAxis, YAxis };
        public IEnumerable<string> Peek => new[] { ZAxis };
        /// <summary>The tip, Z and plunger axes by the names the NucleicAcid screens use.</summary>
        public string M1 { get; set; } = "M1";
        public string M3 { get; set; } = "M3";
        public string M6 { get; set; } = "M6";
        public string[] ZAxisIDs => ZAxisNames;
        public string[] PAxisIDs { get; set; } = Enumerable.Range(1, 8).Select(c => "P" + c).ToArray();
        public string XAxisName => XAxis;
        public string YAxisName => YAxis;

        /// <summary>Moves the arm to X, Y, Z and D; the simulated move ends at once there.</summary>
        public bool MoveToPos(float x, float y, float z, float d)
        {
            Value = new[] { x, y, z, d };
            return Owner?.MoveAbsSingleSync(new[] { X, Y, Z, P }, Value, 100, true) ?? true;
        }

        /// <summary>The channels' tip names; the tips of the set.</summary>
        public string[] TipNames { get => Tips; set => Tips = value; }
        /// <summary>The set's X, Y and Z axes.</summary>
        public string[] XYZAxes => new[] { X, Y, Z };
        /// <summary>The set's tip holders, one a channel.</summary>
        public string[] HolderAxes => Tips;

        // Members the Elisa screen reads: the set's named axes and its channel axes.
        public string[] AxisTips => AxisChoiceChannelS;
        public string[] AxisHead => ZAxisNames;
        public string[] AxisType => ZAxisNames;
        public string PAxis => PAxisNames.Length > 0 ? PAxisNames[0] : null;
        public string Z1Axis => ZAxisNames.Length > 0 ? ZAxisNames[0] : null;
        public string Z2Axis => ZAxisNames.Length > 1 ? ZAxisNames[1] : null;
        public string AxisSilver => Y;
        /// <summary>An axis of the set by its short key: x, y, z, r or gripper.</summary>
        public string this[string key] => key == "x" ? X : key == "y" ? Y : key == "z" ? Z : key == "r" ? R : key == "gripper" ? Gripper?.Name ?? EffectorName : key;

        // Members the nucleic-acid screen 2 calls.
        public string OriginalLimitSensor { get; set; } = "OriginalLimitSensor";
        public string FinalLimitSensor { get; set; } = "FinalLimitSensor";
        public string ZAxisName { get; set; } = "Z";
        public string RAxisName { get; set; } = "R";
        public string GripperName { get; set; } = "Gripper";
        public IList<string> ChannelNames { get; set; } = Enumerable.Range(1, 8).Select(c => "Z" + c).ToList();

        /// <summary>The simulated axes component that made the set; MoveToPos moves its X, Y, Z and P axes.</summary>
        internal DriverManager.AxesComp Owner { get; set; }
        /// <summary>The gripper's current axis, by name.</summary>
        public string AxisGrabCurrent { get; set; }
        public string PumpAxis { get; set; } = "Pump";
        public string GripAxis { get; set; } = "Grab";
        public string LX { get; set; } = "LX";
        public string RX { get; set; } = "RX";
        public string ZX { get; set; } = "ZX";
        /// <summary>The step jog's repeat count and the delay between steps, in ms.</summary>
        public int JogCycle { get; set; } = 1;
        public int JogCycleDelay { get; set; } = 100;
        public string[] AxisName { get; set; } = { "Z1", "Z2" };
        public string[] Column { get; set; } = { "Tip1", "Tip2" };
        public List<string> AxisList { get; set; } = new List<string> { "Z1", "Z2" };
        /// <summary>The pipetting (plunger) axis of the head.</summary>
        public string S { get; set; } = "S";
        /// <summary>The pipetting robot's arm: its axes, its spread and base Z, and which positions are taught.</summary>
        public HXAxis XaxisUp { get; set; } = global::DriverManager.SimulatedAxes.Find("XaxisUp");
        public HXAxis YaxisUp { get; set; } = global::DriverManager.SimulatedAxes.Find("YaxisUp");
        public HXAxis ZaxisLeft { get; set; } = global::DriverManager.SimulatedAxes.Find("ZaxisLeft");
        public HXAxis RotaryAxisLeft { get; set; } = global::DriverManager.SimulatedAxes.Find("RotaryAxisLeft");
        public HXAxis SpreadaxisLeft { get; set; } = global::DriverManager.SimulatedAxes.Find("SpreadaxisLeft");
        public HXAxis SqueezeaxisLeft { get; set; } = global::DriverManager.SimulatedAxes.Find("SqueezeaxisLeft");
        public int Spreadcount { get; set; } = 8;
        public float CurZBasePos { get; set; }
        public float[] CurSpreadList { get; set; } = new float[8];
        public bool PosEnable { get; set; } = true;
        public bool SafeEnable { get; set; } = true;
        /// <summary>The numbers of the arm's X, Y, Z and R axes on their device.</summary>
        public int XIndex { get; set; } = 1;
        public int YIndex { get; set; } = 2;
        public int ZIndex { get; set; } = 3;
        public int RIndex { get; set; } = 4;
        /// <summary>The names of the set's first, second and third axes.</summary>
        public string Axis1 { get; set; } = "X";
        public string Axis2 { get; set; } = "T";
        public string Axis3 { get; set; } = "Y";
    }
}
