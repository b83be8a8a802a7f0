// Stand-in for the robot driver's gripper component (DriverManager.GrippersComp): the simulated
// gripper axes, kept like the other axes.
using DriverLibrary;

namespace DriverManager
{
    public class GrippersComp : AxesComp
    {
        public GrippersComp()
        {
            foreach (var axis in new[] { AxisType.Grab, AxisType.GrabRotate, AxisType.GrabFB, AxisType.Gripper, AxisType.PumpAxis })
            {
                MoveTo(axis.ToString(), 0f, 100, true);
            }
        }

        public void Homing(params AxisType[] axes)
        {
            foreach (var axis in axes)
            {
                MoveTo(axis.ToString(), 0f, 100, true);
            }
        }

        public HXAxis GetAxis(string axis) => this[axis];

        public bool AbsMove(string axis, float position, int speed, float outputPosition, int timeout)
        {
            return MoveTo(axis, position, speed, true);
        }

        public bool Calibrate(string gripKey, int timeout) => true;

        /// <summary>Opens or closes a gripper to the given position.</summary>
        public bool GripAction(int gripperId, int mode, int speed, int acceleration, int position, int force, bool wait)
        {
            return MoveTo(AxisType.Gripper.ToString() + gripperId, position, speed, wait);
        }
    }
}
