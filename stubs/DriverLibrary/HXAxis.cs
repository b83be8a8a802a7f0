// Stand-in for the robot driver's single axis (DriverLibrary.HXAxis): one simulated axis whose
// moves reach their target at once, so every position name reads the same stored position.
namespace DriverLibrary
{
    public enum HXAxisType
    {
        Linear,
        RAxis,
    }

    public enum SetMoveParam
    {
        Speed,
    }

    public class HXAxis
    {
        public string Name { get; set; }
        public string Tag { get; set; }
        public HXAxisType Type { get; set; }

        /// <summary>The axis position; Current, CurrentPosition and Position read it too.</summary>
        public float CurPos { get; set; }
        public float Current => CurPos;
        public float CurrentPosition => CurPos;
        public float Position => CurPos;
        public float Posission => CurPos;

        /// <summary>Moves end at once, so the axis is never seen moving.</summary>
        public bool IsMove { get; set; }

        public float SafePos { get; set; }
        public float SafePos2 { get; set; }
        public float MinLimit { get; set; }
        public float MaxLimit { get; set; } = 1000f;
        public float ResetPos { get; set; }
        public float UnitLength { get; set; }

        public HXAxis(string name)
        {
            Name = name;
            Tag = name;
        }

        public float GetBasePos() => CurPos;

        public float GetResetPos() => ResetPos;

        public float GetUnitLengthFromMotor() => UnitLength;

        public bool MoveAbsSingleSync(string axisName, float position, int speed, bool wait, int timeout = 0)
        {
            CurPos = position;
            return true;
        }

        /// <summary>The axis's name and position as other callers spell them.</summary>
        public string AxisType => Name;
        public float PosCur => CurPos;
        public float CurrentPos => CurPos;

        public float GetCommandPosition() => CurPos;

        /// <summary>The motion card's state of the axis: Done unless the axis is moving.</summary>
        public HXMotiCard MotiCard => new HXMotiCard { State = IsMove ? AxisState.Moving : AxisState.Done };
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
}
