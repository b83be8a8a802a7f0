// Stand-in for the robot driver's single axis (DriverLibrary.HXAxis): one simulated axis whose
// moves reach their target at once, so every position name reads the same stored position.
using System.Collections.Generic;

namespace DriverLibrary
{
    public enum HXAxisType
    {
        Linear,
        RAxis,
        Absolute,
        // The motor types the NucleicAcid_1 screen reads its axes by (SimulatedAxes gives them on that device).
        EMotor_X, EMotor_Y, EMotor_Z, EMotor_S, EMotor_A, EMotor_B, EMotor_C, EMotor_D1, EMotor_D2, EMotor_D3, EMotor_D4,
        // The types the T200 screen reads its axes by (SimulatedAxes gives them on that device).
        Xaxis, YaxisLeft, YaxisRight, ZaxisUp, ZaxisDown, Pmove, Smove, GrabUD, Grab, GrabRotate,
    }

    public enum SetMoveParam
    {
        Speed,
    }

    /// <summary>An axis's moving state: read as a flag, or as the driver's number (0 = stopped).</summary>
    public readonly struct MoveState
    {
        private readonly bool moving;
        private MoveState(bool moving) => this.moving = moving;
        public static implicit operator MoveState(bool moving) => new MoveState(moving);
        public static implicit operator bool(MoveState state) => state.moving;
        public static implicit operator int(MoveState state) => state.moving ? 1 : 0;
    }

    public class HXAxis
    {
        public string Name { get; set; }
        public string Tag { get; set; }
        /// <summary>The axis's kind; on a device whose screen reads its motors by type, the motor's type.</summary>
        public HXAxisType Type { get => global::DriverManager.SimulatedAxes.MotorType(Name) ?? type; set => type = value; }
        private HXAxisType type;

        /// <summary>The axis position; Current, CurrentPosition and Position read it too.</summary>
        public virtual float CurPos { get; set; }
        public float Current => CurPos;
        public float CurrentPosition { get => CurPos; set => CurPos = value; }
        public float CurrentPos => CurPos;
        public float Position { get => CurPos; set => CurPos = value; }
        public float Posission => CurPos;
        public float pos => CurPos;

        /// <summary>Moves end at once, so the axis is never seen moving.</summary>
        public MoveState IsMove { get; set; }

        public float SafePos { get; set; }
        public float SafePos2 { get; set; }
        public float MinLimit { get; set; }
        public float MaxLimit { get; set; } = 1000f;
        public float ResetPos { get; set; }
        public float UnitLength { get; set; }

        /// <summary>The axis's name in its component; the simulated machine names it as Name.</summary>
        public string Origin { get; set; }

        /// <summary>0 while the axis stands; the simulated axes never stay in motion.</summary>
        public int status { get; set; }

        public float MaxPosition { get; set; } = 1000f;
        public float MinPosition { get; set; }
        public float PosMax { get; set; } = 1000f;
        public float HomeToLimitDistance { get; set; }
        public float UpperStroke { get; set; }
        /// <summary>The forward limit: the simulated axes travel 0 to 1000 like the other limits.</summary>
        public float FsLimit { get; set; } = 1000f;

        public AxCoordinateInfo AxCoordinateInfo { get; set; } = new AxCoordinateInfo();
        public DriverInfo DriverInfo { get; set; } = new DriverInfo();
        public List<AlarmCodeType> AlarmCodeList { get; } = new List<AlarmCodeType>();

        public HXAxis()
        {
        }

        /// <summary>Callers that take the axis as an axis name get its name.</summary>
        public static implicit operator string(HXAxis axis) => axis?.Name;

        /// <summary>A platform axis (DeviceCalibration's "X轴") gives the machine's axis sets and moves its axes.</summary>
        public AxisSet GetAxisSet(int armNo) => global::DriverManager.AxesComp.Instance.GetAxisSet(armNo);
        public bool MoveAbsSingleSync(string axis, float target) => global::DriverManager.AxesComp.Instance.MoveAbsSingleSync(axis, target);

        /// <summary>A set's axis list (AxisSet.Axis, AxisChoiceChannelS) taken as an axis is its first axis.</summary>
        public static explicit operator HXAxis(string[] axes) => global::DriverManager.SimulatedAxes.Find(axes[0]);

        public HXAxis(string name)
        {
            Name = name;
            Tag = name;
            AxisName = name;
        }

        public string AxisName { get; set; }
        public int AxisId { get; set; }
        /// <summary>The id of the drive module the axis is on.</summary>
        public byte ModuleID { get; set; }
        /// <summary>The axis's type (AxisX, AxisY1, AxisS1, AxisGrab...), as the Lite screen's status loop reads it.</summary>
        public AxisType AxisType { get; set; }
        public float NegativeLimit { get; set; } = -1000f;
        public float PositiveLimit { get; set; } = 1000f;
        public float TargetPos { get; set; }
        public float HomePos { get; set; }

        public float GetCurrentPosition() => CurPos;

        /// <summary>Moves end at once, so the axis is never busy.</summary>
        public bool GetIsBusy() => false;

        /// <summary>Starts the axis's motion task; the simulated axis needs none.</summary>
        public void StartMotion(bool istest)
        {
        }

        /// <summary>Initialises the axis at its home position, which it reports; 0 is success.</summary>
        public int InitAxis(object bus, object define, ref float startPosition, bool wait)
        {
            CurPos = HomePos;
            startPosition = HomePos;
            return 0;
        }

        public float GetBasePos() => CurPos;

        public float GetResetPos() => ResetPos;

        public float GetUnitLengthFromMotor() => UnitLength;

        public bool MoveAbsSingleSync(string axisName, float position, int speed, bool wait, int timeout = 0)
        {
            CurPos = position;
            return true;
        }
        public float PosCur => CurPos;
        public float GetCommandPosition() => CurPos;

        /// <summary>The motion card's state of the axis: Done unless the axis is moving.</summary>
        public HXMotiCard MotiCard => new HXMotiCard { State = IsMove ? AxisState.Moving : AxisState.Done };
    

        public int ID { get; set; }

        public float CurrnetPositon => CurPos;
        public double CurActPos => CurPos;

        public float SoftLimitNegative { get; set; } = -1000f;
        public float SoftLimitPositive { get; set; } = 1000f;
        public float MaxPos { get; set; } = 1000f;
        public double MinSafetyValue { get; set; }
        public double MaxSafetyValue { get; set; } = 1000d;
        public float Speed { get; set; } = 100f;
        public float Seq { get; set; }
        public bool iskHaveSensor { get; set; }
    

        public float RsLimit { get; set; }
        public float MaxAxisLengthmm { get; set; } = 100f;
        public AxisCategory AxisCategory { get; set; }

        public string AxisTag { get; set; }
        public float AbsolutionPosition => CurrentPosition;
        public float AxisPos => CurrentPosition;
        public bool AxisIsMove => false;
        public bool Enable { get; set; } = true;

        public string GetAxisName() => Name;

        /// <summary>The channel number that the last character of a tip axis name gives.</summary>
        public int TipChangeDIndex(string index) => int.TryParse(index, out int channel) ? channel : 0;

        public bool DoJogSafeMove(float target, int speed)
        {
            CurrentPosition = target;
            return true;
        }

        /// <summary>The names of the X5 hardware page's motors.</summary>
        public const string EM01 = "EM01", EM02 = "EM02", EM03 = "EM03", EM04 = "EM04", EM05 = "EM05", EM06 = "EM06",
            EM08 = "EM08", EM16 = "EM16", EM17 = "EM17", EM18 = "EM18", EM19 = "EM19";
        public float FWLimit { get; set; }
        /// <summary>The Lite200 screen's names: the zero position, the limits, the axis number and the safe position.</summary>
        public float Zero { get; set; }
        public float LimitMax => MaxLimit;
        public int BaseAxis => AxisNumbers.Of(Name);
        public float SafePosition { get => SafePos; set => SafePos = value; }
        public float LowerLimit => MinLimit;
        /// <summary>Reading and moving flag by the names the NucleicAcid screens use, and the soft limits.</summary>
        public float Mpos => CurPos;
        public bool IsMoving => IsMove;
        public float SoftwarePositiveLimit => SoftLimitPositive;
        public float GetHomeOffset() => HomePos;
        public float GetLowerLimit() => SoftLimitNegative;

        /// <summary>Other spellings of the position, and of the soft limits, the mRNA screen uses.</summary>
        public float Postion { get => CurPos; set => CurPos = value; }
        public float PublicPos => CurPos;
        public float FPosition => CurPos;
        public float SoftwareNegLimit { get => SoftLimitNegative; set => SoftLimitNegative = value; }
        public float SoftwarePosLimit { get => SoftLimitPositive; set => SoftLimitPositive = value; }
        public float MinPublicPos => SoftLimitNegative;
        public float MaxPublicPos => SoftLimitPositive;
        public int HXAxisId => AxisId;
        public int HXDeviceId { get; set; }
        /// <summary>The moving signal as a number: 1 while the axis moves.</summary>
        public int NValue => IsMove ? 1 : 0;
        public GoFa_COMMUNICATION_TYPE CommunicationType { get; set; } = GoFa_COMMUNICATION_TYPE.COMM_ETHERCAT;

        /// <summary>Homes the axis: the simulated axis stands at 0 at once.</summary>
        public void HomeAxis()
        {
            CurPos = 0f;
            IsMove = false;
        }

        // Members the Elisa screen reads.
        /// <summary>The axis as a device: a channel's Z axis (Z1 to Z8) is that channel's tip Z axis
        /// ("TipZAxis" and the channel number); any other axis is "Axis" and the axis name (AxisS1...).</summary>
        public AxisDeviceInfo DeviceInfo => new AxisDeviceInfo
        {
            DeviceName = Name != null && System.Text.RegularExpressions.Regex.IsMatch(Name, "^Z[1-8]$") ? "TipZAxis" + Name.Substring(1) : "Axis" + Name,
        };
        public float CorrectStation() => CurPos;
        public float MaxStation => MaxLimit;
        public float MinStation => MinLimit;
        public float GetCurrentCoordinate() => CurPos;
        public float GetAxisCoordinateMin() => MinLimit;

        // Members the nucleic-acid screen 2 calls.
        public float GetCurrentPos() => CurPos;
        public string GetName() => Name;
        public double GetWorldPositionCur() => CurPos;
        public bool GetAxisIsMove() => IsMove;
        public float GetSafePosition() => SafePos;
        public float GetHomePosition() => HomePos;

        // Members the X5 screen's gripper calibration uses: whether the axis is virtual, its home
        // sensor, a move of the simulated axis, and the gripper it carries.
        public bool IsVirtual { get; set; } = true;
        public int CurSensorState { get; set; }
        public InputBitType SensorHomeType { get; set; } = InputBitType.ON;
        private HXGripper gripper;
        [Newtonsoft.Json.JsonIgnore]
        public HXGripper Gripper { get => gripper ??= new HXGripper(); set => gripper = value; }

        /// <summary>Moves the axis by mode, speed, target, acceleration and state; the simulated axis reaches the target at once.</summary>
        public bool Move(int mode, int speed, int target, int acceleration, int state)
        {
            CurPos = target;
            return true;
        }
        /// <summary>The position the axis reports (read back from the drive): the simulated position.</summary>
        public float AxisAbpos => CurPos;
        public float PositionFb => CurPos;
        public float ActPos => CurPos;
        public bool IsPositiveMoving { get; set; }
        public bool IsNegativeMoving { get; set; }
        public float UpperPos { get; set; } = 1000f;
        public float MinPos { get; set; }
        /// <summary>The axis's function name on the platform; its name unless set.</summary>
        public string Property { get => property ?? Name; set => property = value; }
        /// <summary>The axis's coordinate and its safe coordinate.</summary>
        public float Coordinate => CurPos;
        public float SafetyCoordinate { get; set; }
        /// <summary>The number of the axis on its device.</summary>
        public int AxisIndex { get; set; }
        /// <summary>The angle of a rotary axis: its position.</summary>
        public float CurAngle => CurPos;
        private string property;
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

    public class HXMotiCard
    {
        public AxisState State { get; set; }
    }

    public enum AxisState
    {
        Done,
        Moving,
    }

    public class AxisDeviceInfo
    {
        public string DeviceName { get; set; }
    }
}
