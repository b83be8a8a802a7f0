// Stand-in for the robot driver's axis group of one arm (DriverLibrary.AxisSet): the names of
// the arm's axes that move together, filled from the machine's one store of axes.
using System.Collections.Generic;
using System.Linq;

namespace DriverLibrary
{
    /// <summary>A channel's stored value, read as a position (float) or as a speed or count (int).</summary>
    public readonly struct ChannelValue
    {
        private readonly float value;
        private ChannelValue(float value) => this.value = value;
        public static implicit operator ChannelValue(float value) => new ChannelValue(value);
        public static implicit operator float(ChannelValue data) => data.value;
        public static implicit operator int(ChannelValue data) => (int)data.value;
    }

    public class AxisSet
    {
        /// <summary>The first arm's set: a set made by the screens is filled like the machine's.</summary>
        public AxisSet() : this(1)
        {
        }

        /// <summary>The axis set of arm armId, filled from the arm's own axes: the gantry X, the arm's Y, Z, R and
        /// pump S, the gripper's axes, and one entry a channel (8) in every per-channel array (a channel's
        /// axis is its tip's Z). Arm 0 (the screens that count arms from 0) has the first arm's axes.</summary>
        internal AxisSet(int armId)
        {
            string N(string name) => global::DriverManager.SimulatedAxes.DeviceName(name);
            string[] channels = Enumerable.Range(1, 8).Select(c => global::DriverManager.SimulatedAxes.NameOf("Tip" + c)).ToArray();
            string[] tips = Enumerable.Range(1, 8).Select(c => "Tip" + c).ToArray();
            string[] pumps = Enumerable.Range(1, 8).Select(c => "P" + c).ToArray();
            ArmId = armId;
            armId = armId == 0 ? 1 : armId;
            Code = (ulong)armId;
            XIndex = (armId - 1) * 6;
            YIndex = XIndex + 1;
            ZIndex = XIndex + 2;
            RIndex = XIndex + 3;
            // On the HXFX the third arm moves the first head's X, Y1 and Z1 (numbers 0 to 2: its action debugging
            // homes 2 and 1, its teach reads them), and arms 4 and 5, the gripper head, the X, front-back (5),
            // up-down (4) and rotation (15) axes that its step jog and read-out show.
            if (global::DriverManager.SimulatedAxes.Device == "HXFX" && armId >= 3)
            {
                XIndex = 0;
                YIndex = armId == 3 ? 1 : 5;
                ZIndex = armId == 3 ? 2 : 4;
                RIndex = armId == 3 ? 3 : 15;
            }
            AxCoordinateNum = armId;
            Name = "Head" + armId;
            // On the T400 the third arm is the grab arm: its Y, Z and R are the gripper's front-back, up-down and
            // rotation axes, which its teach stores and its read-out shows.
            bool grabArm = global::DriverManager.SimulatedAxes.Device == "T400" && armId == 3;
            X = XAxis = AxisX = UX = FirstAxis = Axis1 = AxisOf1 = N("X");
            Y = YAxis = AxisY = UW = SecondAxis = Axis3 = AxisOf2 = N(grabArm ? "GrabFB" : "Y" + armId);
            Z = ZAxis = AxisZ = UY = ZAxisName = AxisOf3 = N(grabArm ? "GrabUD" : "Z" + armId);
            R = RAxis = Rotate = UU = RAxisName = AxisR = AxisOf4 = N(grabArm ? "GrabRotate" : "R" + armId);
            S = P = PumpAxis = N("S" + armId);
            PAxisNames = new[] { S };
            AxisOf5 = CommonZAxisName = VacuumAxis = UploadStab = N("GrabUD");
            AxisOf6 = CrossAxis = ClampPitch = N("GrabFB");
            EffectorName = GripperAxis = GripAxis = AxisGrab = N("Grab");
            RZAxisName = AxisGrabRotate = N("GrabRotate");
            LX = X;
            ZX = CommonZAxisName;
            RX = RZAxisName;
            AxisGrabUD = AxisGripZ = global::DriverManager.SimulatedAxes.Find(CommonZAxisName);
            AxisGrabFB = global::DriverManager.SimulatedAxes.Find(CrossAxis);
            AxisChoiceChannelZ = global::DriverManager.SimulatedAxes.Find("ChoiceChannelZ" + armId);
            XaxisUp = global::DriverManager.SimulatedAxes.Find(X);
            YaxisUp = global::DriverManager.SimulatedAxes.Find(Y);
            ZaxisLeft = global::DriverManager.SimulatedAxes.Find(Z);
            RotaryAxisLeft = global::DriverManager.SimulatedAxes.Find(R);
            AxisIds = AxisNames = AxesPoints = ZAxisNames = AxisZNames = ZAxes = AxisChoiceChannelS = Channels = ChannelAxisIDs
                = StabHeader = CameraHeader = AxisName = NameOf1 = NameOf6 = channels;
            ChannelNames = channels.ToList();
            AxisList = channels.ToList();
            ZAxisIds = Enumerable.Range(1, 8).ToArray();
            Tips = Column = NameOf5 = tips;
            Tanks = Enumerable.Range(1, 8).Select(c => "Tank" + c).ToArray();
            Plunger = PAxisIDs = NameOf3 = pumps;
            NameOf2 = Enumerable.Range(1, 8).Select(c => "TipLR" + c).ToArray();
            Axis = new[] { Z };
            Axes = new[] { X, Y, Z, R }.Concat(channels).ToArray();
            OperationItem = GripperName = "Gripper" + armId;
            OperationItems = new List<string> { OperationItem + "_Theta", OperationItem + "_T" };
            TAxisName = "T" + armId;
            ThetaAxisName = "Theta" + armId;
            Gripper = global::DriverManager.AxesComp.Instance.GetGripper(OperationItem);
            foreach (string name in Axes.Concat(OperationItems).Concat(new[] { S, TAxisName, ThetaAxisName, CommonZAxisName, RZAxisName, EffectorName }))
            {
                global::DriverManager.SimulatedAxes.Find(name);
            }
            global::DriverManager.SimulatedAxes.Find(R).Type = HXAxisType.RAxis;
            global::DriverManager.SimulatedAxes.Find(RZAxisName).Type = HXAxisType.RAxis;
        }

        public int ArmId { get; set; }
        public string[] PAxisNames { get; set; }
        public string[] ZAxisNames { get; set; }

        /// <summary>The channel axes of the arm, one per tip channel (ids, names and points alike).</summary>
        public string[] AxisIds { get; set; }
        public string[] AxisNames { get; set; }
        public string[] AxesPoints { get; set; }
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
        public string[] AxisChoiceChannelS { get; set; }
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
        public string[] Axes { get; set; }
        public string AxisZ { get; set; }
        public string[] AxisZNames { get; set; }
        public string[] ZAxes { get; set; }
        public string[] Tips { get; set; }
        public string[] Tanks { get; set; }

        public object GetAxisXName() => XAxis;
        public object GetAxisYName() => YAxis;
        public object GetAxisZName() => ZAxis;

        /// <summary>The channel axes of the arm, one a channel.</summary>
        public object GetAxisX2Name() => AxisZNames;

        public string RAxis { get; set; }
        public string[] Plunger { get; set; }
        public string[] Axis { get; set; }
        public string[] Channels { get; set; }
        public int AxisChoiceChannelB { get; set; }
        public int TipsType { get; set; }
        public int ArmIdU { get; set; }
        public int ArmIdL { get; set; }
        public string CrossAxis { get; set; }
        public string GripperAxis { get; set; }
        public string VacuumAxis { get; set; }
        public string Name { get; set; }

        /// <summary>Moves a channel (numbered from 0) by the given distances: the X, the arm's Y, the channel's Z and
        /// the head's own pump S (D); the simulated move ends at once.</summary>
        public void MoveChannelDistance(int channel, float step, float x, float y, float z, float d, int mode, bool wait, M50_ReachedEventHandel reached)
        {
            foreach (var (axis, distance) in new[] { (X, x), (Y, y), (ZAxisNames[channel], z), (S, d) })
            {
                global::DriverManager.SimulatedAxes.Find(axis).CurPos += distance;
            }
            reached?.Invoke(DriverLib.Engine.ResultType.Pass);
        }

        public DriverLib.Engine.HxResult MoveChannelHome(int axes)
        {
            return DriverLib.Engine.HxResult.Passed();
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
    
        public string FirstAxis { get; set; }
        public string SecondAxis { get; set; }
        public string AxisY { get; set; }
        public string AxisGrab { get; set; }
        public string UploadStab { get; set; }
        public string ClampPitch { get; set; }
        public string[] StabHeader { get; set; }
        public string[] CameraHeader { get; set; }
        public int[] ZAxisIds { get; set; }

        public HXAxis AxisGripZ { get; set; }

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
        public string[] ChannelAxisIDs { get; set; }



        /// <summary>The set's axes in groups of two, as the screens address them.</summary>
        public string[] NameOf1 { get; set; }
        public string[] NameOf2 { get; set; }
        public string[] NameOf3 { get; set; }
        public string[] NameOf5 { get; set; }
        public string[] NameOf6 { get; set; }
        public string AxisOf1 { get; set; }
        public string AxisOf2 { get; set; }
        public string AxisOf3 { get; set; }
        public string AxisOf4 { get; set; }

        /// <summary>The arm's gripper, its axes, and its lift and turn axes.</summary>
        public string OperationItem { get; set; }
        public List<string> OperationItems { get; set; }
        public string TAxisName { get; set; }
        public string ThetaAxisName { get; set; }

        /// <summary>Target values of the set's axes, X, Y, Z and D first.</summary>
        public float[] Value { get; set; } = new float[4];

        /// <summary>One channel axis: its region, stored value, position and forward limit.</summary>
        public string Region { get; set; }
        public ChannelValue Data { get; set; }
        public float CurPos { get => global::DriverManager.SimulatedAxes.Find(Name).CurPos; set => global::DriverManager.SimulatedAxes.Find(Name).CurPos = value; }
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
        public string[] PAxisIDs { get; set; }
        public string XAxisName => XAxis;
        public string YAxisName => YAxis;

        /// <summary>Moves the arm to X, Y, Z and D; the simulated move ends at once there.</summary>
        public bool MoveToPos(float x, float y, float z, float d)
        {
            Value = new[] { x, y, z, d };
            return global::DriverManager.AxesComp.Instance.MoveAbsSingleSync(new[] { X, Y, Z, P }, Value, 100, true);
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
        public string ZAxisName { get; set; }
        public string RAxisName { get; set; }
        public string GripperName { get; set; }
        public IList<string> ChannelNames { get; set; }

        /// <summary>The gripper's current axis, by name.</summary>
        public string AxisGrabCurrent { get; set; }
        public string PumpAxis { get; set; }
        public string GripAxis { get; set; }
        /// <summary>The gripper head's X, Z (up-down) and rotation axes, as its press-and-hold jog moves them.</summary>
        public string LX { get; set; }
        public string RX { get; set; }
        public string ZX { get; set; }
        /// <summary>The step jog's repeat count and the delay between steps, in ms.</summary>
        public int JogCycle { get; set; } = 1;
        public int JogCycleDelay { get; set; } = 100;
        public string[] AxisName { get; set; }
        public string[] Column { get; set; }
        public List<string> AxisList { get; set; }
        /// <summary>The pipetting (plunger) axis of the head.</summary>
        public string S { get; set; }
        /// <summary>The pipetting robot's arm: its axes, its spread and base Z, and which positions are taught.</summary>
        public HXAxis XaxisUp { get; set; }
        public HXAxis YaxisUp { get; set; }
        public HXAxis ZaxisLeft { get; set; }
        public HXAxis RotaryAxisLeft { get; set; }
        public HXAxis SpreadaxisLeft { get; set; } = global::DriverManager.SimulatedAxes.Find("SpreadaxisLeft");
        public HXAxis SqueezeaxisLeft { get; set; } = global::DriverManager.SimulatedAxes.Find("SqueezeaxisLeft");
        public int Spreadcount { get; set; } = 8;
        public float CurZBasePos { get; set; }
        public float[] CurSpreadList { get; set; } = new float[8];
        public bool PosEnable { get; set; } = true;
        public bool SafeEnable { get; set; } = true;
        /// <summary>The numbers of the arm's X, Y, Z and R axes on their device.</summary>
        public int XIndex { get; set; }
        public int YIndex { get; set; }
        public int ZIndex { get; set; }
        public int RIndex { get; set; }
        /// <summary>The names of the set's first, second and third axes.</summary>
        public string Axis1 { get; set; }
        public string Axis2 { get; set; } = "T";
        public string Axis3 { get; set; }
    }
}
