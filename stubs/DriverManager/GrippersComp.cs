// Stand-in for the robot driver's gripper component (DriverManager.GrippersComp): the simulated
// gripper axes, kept like the other axes.
using DriverLibrary;

namespace DriverManager
{
    public class GrippersComp : AxesComp
    {
        /// <summary>The gripper axes by name.</summary>
        public AxisByName Axis => new AxisByName(this);

        /// <summary>Runs a gripper test; the simulated gripper passes.</summary>
        public bool Execute(string test, int timeoutSeconds) => true;

        public bool HX_Gr_Move(string axis, float target, int speed, float force, int timeoutSeconds) => MoveTo(axis, target, speed, true);

        /// <summary>One gripper axis as an axis set.</summary>
        public AxisSet GetAxisByType(string axisType)
        {
            return new AxisSet { Name = axisType, CurPos = GetPosition(axisType), Axis = Axis[axisType] };
        }

        public object GetDevice(string name) => new HXGripper { Name = name };

        /// <summary>The simulated gripper holds nothing.</summary>
        public bool CheckObjectInHand(string gripper, bool expected, out bool inHand, bool reset)
        {
            inHand = false;
            return true;
        }

        public bool MoveMotorToPosWithResetParam(string gripper, float target, int speed, float force, int timeoutSeconds) => MoveTo(gripper + "_T", target, speed, true);

        /// <summary>The simulated arm's inverse and forward kinematics agree.</summary>
        public bool VerifyArmIkFk(string gripper, out float heightIk, out float heightFk, float height, float tolerance)
        {
            heightIk = height;
            heightFk = height;
            return true;
        }

        public bool NaniotrCompute(string gripper) => true;

        public bool MoveArmSpecialAxisToTeachPos(string channel) => true;
    }
}
