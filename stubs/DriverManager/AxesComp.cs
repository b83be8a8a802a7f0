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

        // Members that the X5 screen calls: the simulated motors by name, and the axis group of
        // each arm.
        private readonly SimulatedAxes motors = new SimulatedAxes();

        public List<HXAxis> Axes => motors.All;

        public HXAxis GetAxis(string name) => motors.Get(name);

        public AxisSet GetAxisSet(int armId)
        {
            var set = new AxisSet
            {
                ArmId = armId,
                PAxisNames = new[] { "PAxisP" + armId },
                ZAxisNames = new[] { "ZAxis" + armId },
                Axes = new[] { "X", "Y" + armId, "Z" + armId, "Grab" },
                XAxis = "X",
                YAxis = "Y" + armId,
                ZAxis = "Z" + armId,
                RAxis = "R" + armId,
                ZAxes = new[] { "Z" + armId + "1", "Z" + armId + "2", "Z" + armId + "3", "Z" + armId + "4" },
                Tips = new[] { "Tip1", "Tip2", "Tip3", "Tip4" },
            };
            foreach (string axis in set.Axes)
            {
                motors.Get(axis);
            }
            return set;
        }

        public AxisSet this[int armId] => GetAxisSet(armId);

        public Dictionary<int, AxisSet> AxisCollect => new Dictionary<int, AxisSet> { { 1, GetAxisSet(1) }, { 2, GetAxisSet(2) } };

        public bool AxisMove(string axis, float position, int speed, bool wait)
        {
            positions[axis] = position;
            return motors.Move(axis, position);
        }

        public bool SetAxisMoveAbsolute(string axis, float position, int speed, bool wait) => AxisMove(axis, position, speed, wait);

        /// <summary>Inching moves a simulated motor by one step in the direction given.</summary>
        public bool PointInchingControlCW(string axis, int direction) => AxisMove(axis, GetAxis(axis).CurrentPosition + direction, 100, false);

        public bool StopInching(string axis) => true;

        public bool PauseMove(string[] axes) => true;

        public bool ContinueMove(string[] axes) => true;

        public bool MoveXYAbsSync(string xAxis, string yAxis, float x, float y, int speed, bool wait)
        {
            return AxisMove(xAxis, x, speed, wait) & AxisMove(yAxis, y, speed, wait);
        }

        public bool MoveAbsSingleSync(string[] axes, float[] targets, int speed, bool wait, int timeout)
        {
            bool ok = true;
            for (int i = 0; i < axes.Length; i++)
            {
                ok &= AxisMove(axes[i], targets[i], speed, wait);
            }
            return ok;
        }

        public bool MoveAbsSingleAsync(string[] axes, float[] targets, int speed) => MoveAbsSingleSync(axes, targets, speed, false, 0);

        /// <summary>A jog moves the simulated motor by one step in the direction given.</summary>
        public bool JogMove(string axis, int direction) => PointInchingControlCW(axis, direction);

        /// <summary>The simulated motors have no fixed range to lift.</summary>
        public void DisableFixedRange()
        {
        }

        /// <summary>Seeks the DM piston: the simulated piston reaches its seat at zero.</summary>
        public bool AutoSeekDM(double speed, double torque) => AxisMove("DM", 0f, (int)speed, true);

        /// <summary>The axes of the choice channels.</summary>
        public string[] AxisChoiceChannelS { get; set; } = { "EM01", "EM02", "EM03", "EM04", "EM05", "EM06" };

        public bool MoveAbs(string axis, float position, int speed, bool wait, int timeout) => AxisMove(axis, position, speed, wait);

        public bool MoveAbs(string axis, float position, int speed, bool wait, int timeout, ref string message) => AxisMove(axis, position, speed, wait);

        public bool MoveAbs(string[] axes, float position, int speed, bool wait, int timeout, ref string message)
        {
            bool ok = true;
            foreach (string axis in axes)
            {
                ok &= AxisMove(axis, position, speed, wait);
            }
            return ok;
        }

        private readonly Dictionary<string, HXGripper> grippers = new Dictionary<string, HXGripper>();

        public HXGripper GetGripper(string name)
        {
            if (!grippers.TryGetValue(name, out HXGripper gripper))
            {
                gripper = new HXGripper();
                grippers[name] = gripper;
            }
            return gripper;
        }

        /// <summary>Whether the gripper holds an object; the simulated gripper holds nothing.</summary>
        public bool CheckObjectInHand(string gripper, bool moveFirst, ref bool holding, bool wait)
        {
            holding = false;
            return true;
        }

        public bool UR_MoveUntilAxisIsReady(string axis, float position, int speed, float acc, int timeout) => AxisMove(axis, position, speed, true);
    }
}
