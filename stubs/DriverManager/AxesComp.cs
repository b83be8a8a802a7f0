// Stand-in for the robot driver's axis component (DriverManager.AxesComp): the simulated
// machine's motion axes. A move reaches its target at once; positions are kept by axis name.
using System.Collections.Generic;
using System.Linq;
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

        /// <summary>Every axis that has moved, with its position.</summary>
        public IEnumerable<HXAxis> Axes => positions.Select(p => new HXAxis { Name = p.Key, Posission = p.Value }).ToList();
        /// <summary>The motion card of the simulated machine.</summary>
        public AxisCard card { get; } = new AxisCard();

        /// <summary>
        /// The axis group of a head or arm, numbered from 1: X is shared, the other axes carry the
        /// group's number.
        /// </summary>
        public AxisSet GetAxisSet(int id)
        {
            return new AxisSet
            {
                ArmId = id,
                ChId = id,
                X = AxisType.X.ToString(),
                Y = "Y" + id,
                Z = "Z" + id,
                P = "P" + id,
                P2 = AxisType.P2.ToString(),
                Z2 = AxisType.Z2.ToString(),
                AxisX = AxisType.AxisX.ToString(),
                AxisY = "AxisY" + id,
                AxisZ = "AxisZ" + id,
                AxisR = "AxisR" + id,
                AxisGrabUD = AxisType.AxisGrabUD.ToString(),
                AxisNames = new[] { "Z" + id, "P" + id },
            };
        }

        public AxisSet this[int id] => GetAxisSet(id);

        public HXAxis GetAxisByType(string axis)
        {
            return new HXAxis { Name = axis, Posission = GetPosition(axis) };
        }

        /// <summary>A jog moves the axis one step in the direction given.</summary>
        public bool SimpleMove(string axis, int direction) => MoveTo(axis, GetPosition(axis) + direction, 0, true);
        public bool Motion(string axis, int direction) => SimpleMove(axis, direction);
        public bool Stop(string axis) => true;
        public bool Pause(string axis) => true;
        public bool Resume(string axis) => true;
        /// <summary>The simulated axes keep their settings in memory.</summary>
        public bool LoadConfig(string axis) => true;
        public bool SaveConfig(string axis) => true;
        public bool AxisBackToOrigin(string axis) => MoveTo(axis, 0f, 0, true);
        public System.Threading.Tasks.Task InitAxisAsync()
        {
            GoHome();
            return System.Threading.Tasks.Task.CompletedTask;
        }

        /// <summary>Moves the Y axis of a channel; the second target is the other channel's.</summary>
        public bool MoveY(int channelId, string axisY, float position, float otherPosition, int speed, bool wait) => MoveTo(axisY, position, speed, wait);

        public bool MoveAbsSingleSync(string[] axes, float[] positions, int speed)
        {
            bool success = true;
            for (int i = 0; i < axes.Length; i++)
            {
                success &= MoveTo(axes[i], positions[i], speed, true);
            }
            return success;
        }

        public bool MoveAbsSingleSync(string axis, float position, int speed, bool wait, int timeoutSeconds) => MoveTo(axis, position, speed, wait);
        public bool MoveAbsSingleAsync(string[] axes, float[] positions, int speed) => MoveAbsSingleSync(axes, positions, speed);

        public bool MoveIncSingleSync(string[] axes, float distance, int speed)
        {
            bool success = true;
            foreach (string axis in axes)
            {
                success &= MoveTo(axis, GetPosition(axis) + distance, speed, true);
            }
            return success;
        }

        public bool MoveIncSingleAsync(string[] axes, float distance, int speed) => MoveIncSingleSync(axes, distance, speed);
    }
}
