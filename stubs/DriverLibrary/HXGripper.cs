// Stand-in for the robot driver's gripper of one arm (DriverLibrary.HXGripper): its axes are kept
// by name and reach their targets at once.
using System.Collections.Generic;

// Stand-in for the robot driver's grippers (DriverLibrary.HXGripper, LGripper): a simulated
// gripper's stroke and, for the swivel gripper, its three axes and their positions.
namespace DriverLibrary
{
    public class HXGripper
    {
        private readonly Dictionary<string, float> positions = new Dictionary<string, float>();

        public float YieldStartAxisxPos { get; set; }
        public float YieldAxisYMovetoPos { get; set; }
        public float YieldAxisGrabRotatetoPos { get; set; }
        public float UnitLength { get; set; }
        public float RotateResetPos { get; set; }
        public float ResetPos { get; set; }

        public float GetUnitLengthFromMotor() => UnitLength;

        public float GetRotateResetPos() => RotateResetPos;

        public float GetResetPos() => ResetPos;

        public bool MoveAbsSingleSync(string axisName, float position, int speed, bool wait)
        {
            positions[axisName] = position;
            return true;
        }

        public bool Rotate(string axisName, float angle, int speed, bool wait)
        {
            positions[axisName] = angle;
            return true;
        }
        public string Name { get; set; }
        public float MaxStroke { get; set; } = 100f;
        public float LowerStroke { get; set; }
        public float UpperStroke { get; set; } = 100f;

        /// <summary>Callers that take the gripper as an axis name get its name.</summary>
        public static implicit operator string(HXGripper gripper) => gripper?.Name;
    

        public float SafeX { get; set; }
        public float Z1 { get; set; }
        public float Cz1 { get; set; }
    

        public double BasePosition { get; set; }
        public double HandPosition { get; set; }
        public float YieldAxisxPos { get; set; }
        public float YieldAxisinitPos { get; set; }

        /// <summary>The last grip and rotate modes set, by gripper index.</summary>
        public System.Collections.Generic.Dictionary<int, float> GripModes { get; } = new System.Collections.Generic.Dictionary<int, float>();
        public System.Collections.Generic.Dictionary<int, float> RotateModes { get; } = new System.Collections.Generic.Dictionary<int, float>();

        public bool Grip(string code, float mode, int index, float speed, int timeout)
        {
            GripModes[index] = mode;
            return true;
        }

        public bool Rotate(string code, float mode, int index, float speed, int timeout)
        {
            RotateModes[index] = mode;
            return true;
        }
    

        public float Height { get; set; } = 100f;
        public float Theta { get; set; }
        public float TransferTheta { get; set; }
    

        public float SafeXPos { get; set; }
        public float HomeXPos { get; set; }
        public float WorkXPos { get; set; }

        public float GetSafeXPos() => SafeXPos;
        public float GetHomeXPos() => HomeXPos;
        public float GetWorkXPos() => WorkXPos;
    

        public float SafeXPosition { get; set; }
        public float OpenPosition { get; set; }
        public float RotateHomePosition { get; set; }

        // Members the Elisa screen reads.
        public float RateDiameter { get; set; } = 50f;
        public float GetCurrentCoordinate() => (float)HandPosition;
        public float SafeR { get; set; }
        public float SafeZ { get; set; }

        // Members the X5 screen's gripper calibration uses: the grip flags of the eight fingers,
        // the grip state and the turn of the gripper.
        public int IsGriped { get; set; }
        public int IsGriped2 { get; set; }
        public int IsGriped3 { get; set; }
        public int IsGriped4 { get; set; }
        public int IsGriped5 { get; set; }
        public int IsGriped6 { get; set; }
        public int IsGriped7 { get; set; }
        public int IsGriped8 { get; set; }
        public int GripState { get; set; }
        public float CurRotate { get; set; }
}

    public class LGripper : HXGripper
    {
        public object MoveArmAob { get; } = global::DriverManager.SimulatedAxes.Find("Aob");
        public object MoveArmShell { get; } = global::DriverManager.SimulatedAxes.Find("Shell");
        public object MoveGripper { get; } = global::DriverManager.SimulatedAxes.Find("Gripper");

        /// <summary>Where the gripper's three axes stand.</summary>
        public LPosition LPosition => new LPosition
        {
            Position = new[] { ((Axis)MoveArmAob).Position, ((Axis)MoveArmShell).Position, ((Axis)MoveGripper).Position },
            H = ((Axis)MoveGripper).Position,
        };
    }

    public class LPosition
    {
        public float[] Position { get; set; }
        public float H { get; set; }
    }
}
