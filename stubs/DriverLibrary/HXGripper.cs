// Stand-in for the robot driver's gripper of one arm (DriverLibrary.HXGripper): its axes are kept
// by name and reach their targets at once.
using System.Collections.Generic;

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
    }
}
