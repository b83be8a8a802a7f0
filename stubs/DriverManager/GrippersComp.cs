// Stand-in for the robot driver's gripper component (DriverManager.GrippersComp).
using System.Collections.Generic;
using DriverLibrary;

namespace DriverManager
{
    public class GrippersComp
    {
        public EcatBus Ecat400 { get; } = new EcatBus();

        public IEnumerable<HXAxis> Axes => SimulatedAxes.All;

        public HXAxis GetAxis(string axis)
        {
            return SimulatedAxes.Get(axis);
        }

        /// <summary>Moves end at once on the simulated machine, so nothing is left to stop.</summary>
        public void StopMove(string[] axes)
        {
        }

        public bool MoveAbsSingleAsync(string[] axes, float[] positions, int speed)
        {
            return SimulatedAxes.MoveTo(axes, positions);
        }

        public bool CicrulsHorizontal(string axis, float position, int speed, float acceleration, int timeout)
        {
            return SimulatedAxes.MoveTo(axis, position);
        }

        public HXGripper GetGripper(string name)
        {
            return new HXGripper();
        }

        /// <summary>The simulated gripper holds nothing.</summary>
        public bool CheckObjectInHand(string name, bool wait, ref bool haveObject, bool check)
        {
            haveObject = false;
            return true;
        }

        public bool Axismove(string name, float position, int speed, float acceleration, int timeout)
        {
            return SimulatedAxes.MoveTo(AxisSet.ForArm(1).VacuumAxis, position);
        }

        public bool CrossingZoneGripperAndWait(string name, float position, int speed, float offset, int timeout)
        {
            return SimulatedAxes.MoveTo(AxisSet.ForArm(1).CrossAxis, position + offset);
        }

        public bool MoveTo(float x, float y, float z, float w)
        {
            AxisSet set = AxisSet.ForArm(1);
            return SimulatedAxes.MoveTo(new[] { set.XAxis, set.YAxis, set.ZAxis, set.RAxis }, new[] { x, y, z, w });
        }

        public bool GripperClampAndWait(string name, int speed, float force, float position, float timeout)
        {
            return SimulatedAxes.MoveTo(AxisSet.ForArm(1).GripperAxis, position);
        }

        public bool GripperFixedFindInit(string name, float position, int speed)
        {
            return SimulatedAxes.MoveTo(AxisSet.ForArm(1).GripperAxis, position);
        }

        public bool AbsoluteGripperClampAndWait(string name, float position, int speed, float force)
        {
            return SimulatedAxes.MoveTo(AxisSet.ForArm(1).GripperAxis, position);
        }

        public bool GripperAndWait(string name, int speed, float position, int timeout)
        {
            return SimulatedAxes.MoveTo(AxisSet.ForArm(1).GripperAxis, position);
        }
    }
}
