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

        /// <summary>The axis set of an arm or head, numbered from 1; its axes join the machine at 0.</summary>
        public AxisSet GetAxisSet(int armId)
        {
            string[] tips = Enumerable.Range(1, 8).Select(i => "TIP-" + i).ToArray();
            var axisSet = new AxisSet
            {
                ArmId = armId,
                Name = armId.ToString(),
                X = "X",
                Y = "Y",
                Z = "Z1",
                R = "R",
                AxisNames = Enumerable.Range(1, 8).Select(i => "TipUD" + i).ToArray(),
                Tips = tips,
                Channels = tips,
                NameOf1 = new[] { "X", "Y" },
                NameOf2 = new[] { "Z1", "Z2" },
                NameOf3 = new[] { "S1", "S2" },
                NameOf5 = tips,
                NameOf6 = new[] { "Y2", "R" },
                AxisOf1 = "X",
                AxisOf2 = "Y",
                AxisOf3 = "Z1",
                AxisOf4 = "R",
                AxisOf5 = "GrabFB",
                AxisOf6 = "GrabRotate",
                OperationItem = "Gripper" + armId,
                TAxisName = "T" + armId,
                ThetaAxisName = "Theta" + armId,
                AxisGrabFB = "FrontBackMover",
            };
            axisSet.OperationItems.Add(axisSet.OperationItem + "_Theta");
            axisSet.OperationItems.Add(axisSet.OperationItem + "_T");
            foreach (string axis in new[] { axisSet.X, axisSet.Y, axisSet.Z, axisSet.R, axisSet.TAxisName, axisSet.ThetaAxisName }.Concat(axisSet.AxisNames).Concat(axisSet.OperationItems))
            {
                positions.TryAdd(axis, 0f);
            }
            return axisSet;
        }

        public AxisSet GetArmAxisSet(int armId) => GetAxisSet(armId);

        /// <summary>The axis set named by its number.</summary>
        public object GetAxisSetByName(string name) => GetAxisSet(int.Parse(name));

        /// <summary>The simulated axes raise no alarm.</summary>
        public object HasAlarm(string axis) => false;

        public bool MoveAbsSingleSync(string[] axes, float[] targets, int speed, bool wait, int timeoutSeconds)
        {
            for (int i = 0; i < axes.Length; i++)
            {
                positions[axes[i]] = targets[i];
            }
            return true;
        }

        public bool MoveAbsSingleAsync(string[] axes, float[] targets, int speed) => MoveAbsSingleSync(axes, targets, speed, false, 0);

        public bool AsyncAxisSetMoveAbsSingle(string[] axes, float[] targets, int speed) => MoveAbsSingleSync(axes, targets, speed, false, 0);

        public bool SyncAxisSetMoveAbsSingle(string[] axes, float[] targets, int speed) => MoveAbsSingleSync(axes, targets, speed, true, 60);

        public bool SyncAxisSetMoveAbsSingle(string axis, float target, int speed) => MoveTo(axis, target, speed, true);

        public bool SyncAxisSetZero_AbsSingle(string axis) => MoveTo(axis, 0f, 100, true);

        /// <summary>Makes the axis's present place its zero.</summary>
        public void SyncAxisZero(string axis)
        {
            positions[axis] = 0f;
        }

        /// <summary>Moves end at once on the simulated machine, so a pause or resume has nothing to hold.</summary>
        public bool Pause(string axis) => true;

        public bool Resume(string axis) => true;

        /// <summary>A continuous move or jog goes one step of 1 in its direction; the stop has nothing left to stop.</summary>
        public void ContinuousMove(string axis, int direction)
        {
            positions[axis] = GetPosition(axis) + direction;
        }

        public void ContinuousStop(string axis)
        {
        }

        public void JogMove(string axis, int direction) => ContinuousMove(axis, direction);

        public void StopJog(string axis)
        {
        }

        public void Step(string axis, float distance, int speed, bool wait)
        {
            positions[axis] = GetPosition(axis) + distance;
        }

        /// <summary>Lifts every Z axis of the simulated head to 0.</summary>
        public void UpHead()
        {
            foreach (string axis in positions.Keys.Where(a => a.StartsWith("Z") || a.StartsWith("TipUD")).ToList())
            {
                positions[axis] = 0f;
            }
        }

        public bool SingleMove(int axis, float target, int speed, bool wait) => MoveTo(((AxisEnum)axis).ToString(), target, speed, wait);

        public bool MoveMotorToPosSync(string axis, float target, int speed, bool wait, int timeoutSeconds) => MoveTo(axis, target, speed, wait);

        /// <summary>Moves arm 1 to a taught X, Y, Z and R.</summary>
        public bool MoveToTeachPos(float x, float y, float z, float r)
        {
            AxisSet axisSet = GetAxisSet(1);
            return MoveAbsSingleSync(new[] { axisSet.X, axisSet.Y, axisSet.Z, axisSet.R }, new[] { x, y, z, r }, 100, true, 60);
        }

        public bool MoveArmXY(string armName, float x, float y)
        {
            AxisSet axisSet = GetAxisSet(int.Parse(armName));
            return MoveAbsSingleSync(new[] { axisSet.X, axisSet.Y }, new[] { x, y }, 100, true, 60);
        }

        public bool MoveArmZ(string armName, float z) => MoveTo(GetAxisSet(int.Parse(armName)).Z, z, 100, true);

        public bool MoveArmR(string armName, float r) => MoveTo(GetAxisSet(int.Parse(armName)).R, r, 100, true);
    }
}
