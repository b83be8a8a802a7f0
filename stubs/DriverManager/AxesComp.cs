// Stand-in for the robot driver's axis component (DriverManager.AxesComp): the simulated
// machine's motion axes. A move reaches its target at once; positions are kept by axis name.
using System.Collections.Generic;
using DriverLibrary;

namespace DriverManager
{
    public class AxesComp
    {
        private readonly Dictionary<string, float> positions = new Dictionary<string, float>();

        public float GetPosition(string axis)
        {
            return positions.TryGetValue(axis, out float pos) ? pos : 0f;
        }

        public object GetMechanicalSet(int armId)
        {
            return new AxisSet
            {
                ArmId = armId,
                PAxisNames = new[] { "PAxisP" + armId },
                ZAxisNames = new[] { "ZAxis" + armId },
            };
        }

        public bool MoveTo(string axis, float position, int speed, bool wait)
        {
            positions[axis] = position;
            return true;
        }

        public void GoHome()
        {
            foreach (string axis in new List<string>(positions.Keys))
            {
                positions[axis] = 0f;
            }
        }

        /// <summary>Moves end at once on the simulated machine, so nothing is left to stop.</summary>
        public void StopMove(params string[] axes)
        {
        }

        public EcatBus Ecat400 { get; } = new EcatBus();

        public IEnumerable<HXAxis> Axes => SimulatedAxes.All;

        public AxisSet this[int armId] => GetAxisSet(armId);

        public AxisSet GetAxisSet(int armId)
        {
            return AxisSet.ForArm(armId);
        }

        public AxisSet HeadAxeses(int headId)
        {
            return AxisSet.ForArm(headId);
        }

        public HXAxis GetAxis(string axis)
        {
            return SimulatedAxes.Get(axis);
        }

        /// <summary>A jog on the simulated machine takes one step of 1 in the direction given.</summary>
        public void JogMove(string axis, int direction = 1)
        {
            SimulatedAxes.MoveTo(axis, SimulatedAxes.Get(axis).CurrentPosition + direction);
        }

        public void StopJog(string axis)
        {
        }

        public void BackToZero(string axis)
        {
            SimulatedAxes.MoveTo(axis, 0f);
        }

        public bool MoveTo(uint axisType, float position, int speed, bool wait)
        {
            return SimulatedAxes.MoveTo(((AxisType)axisType).ToString(), position);
        }

        public bool PauseAxis(string axis) => true;

        public bool ResumeAxis(string axis) => true;

        public bool PauseMove(HXAxis axis) => true;

        public bool ResumeMove(HXAxis axis) => true;

        public bool MoveAbsSingleSync(string axis, int axisId, float position, float safePosition, int speed, bool isWait)
        {
            return SimulatedAxes.MoveTo(axis, position);
        }

        public bool MoveAbsSingleSync(string[] axes, float[] positions, int speed, bool wait, int timeout)
        {
            return SimulatedAxes.MoveTo(axes, positions);
        }

        public bool MoveAbsSingleAsync(string[] axes, float[] positions, int speed)
        {
            return SimulatedAxes.MoveTo(axes, positions);
        }

        /// <summary>Z moves taken as absolute targets from now on.</summary>
        public void SetMoveAbsoluteZ()
        {
            IsMoveAbsoluteZ = true;
        }

        public void SetMoveRelativeZ()
        {
            IsMoveAbsoluteZ = false;
        }

        public bool IsMoveAbsoluteZ { get; private set; }

        public bool GripperHomeAndWait(string axis, float position, int speed, bool wait, int timeout)
        {
            return SimulatedAxes.MoveTo(axis, position);
        }
    }
}
