// Stand-in for the robot driver's axis component (DriverManager.AxesComp): the simulated
// machine's motion axes. A move reaches its target at once; positions are kept by axis name.
using System.Collections.Generic;
using DriverLibrary;
using System.Linq;

namespace DriverManager
{
    public class AxesComp
    {
        private readonly System.Collections.Concurrent.ConcurrentDictionary<string, float> positions = new System.Collections.Concurrent.ConcurrentDictionary<string, float>();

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

        /// <summary>How far one press of a jog button moves an axis on the simulated machine.</summary>
        public const float JogStep = 1f;

        /// <summary>Every axis of the two simulated arms, and any other axis a move has named.</summary>
        public IEnumerable<HXAxis> Axes => new[] { 1, 2 }.SelectMany(arm => GetAxisSet(arm).Axes.Concat(GetAxisSet(arm).ZAxes))
            .Concat(positions.Keys).Distinct().Select(GetAxis).ToList();

        public AxisSet this[int armId] => GetAxisSet(armId);

        /// <summary>The axes of one simulated arm, named after the arm.</summary>
        public AxisSet GetAxisSet(int armId)
        {
            var set = new AxisSet
            {
                ArmId = armId, AxCoordinateNum = armId, ChannelNum = armId,
                XAxis = "X", AxisX = "X", YAxis = "Y" + armId, ZAxis = "Z" + armId, Rotate = "R" + armId,
                Gripper = "Gripper" + armId, AxisChoiceChannelS = "Z" + armId, AxisGrabFB = "GrabFB" + armId,
                AxisGrabRotate = "GrabRotate" + armId, AxisGrabUD = "GrabUD" + armId,
                UX = "X", UW = "Y" + armId, UY = "Z" + armId, UU = "R" + armId,
                PAxisNames = new[] { "P" + armId },
                ZAxes = Enumerable.Range(1, 8).Select(i => "Z" + armId + "_" + i).ToArray(),
                Tips = Enumerable.Range(1, 8).Select(i => "Tip" + armId + "_" + i).ToArray(),
                Tanks = Enumerable.Range(1, 8).Select(i => "Tank" + armId + "_" + i).ToArray(),
            };
            set.Axes = new[] { set.XAxis, set.YAxis, set.ZAxis, set.Rotate };
            set.AxisZ = set.AxisZNames = set.ZAxisNames = set.ZAxes;
            return set;
        }

        public HXAxis GetAxis(string axis)
        {
            return new HXAxis { Name = axis, Origin = axis, Position = GetPosition(axis) };
        }

        /// <summary>The simulated machine keeps all axis types in this one component.</summary>
        public AxesComp GetAxisByType(string type)
        {
            return this;
        }

        public void MoveStartByAxis(string axis)
        {
            MoveTo(axis, GetPosition(axis) + JogStep, 100, true);
        }

        public void StartMoving(string axis, int direction)
        {
            MoveTo(axis, GetPosition(axis) + direction * JogStep, 100, true);
        }

        /// <summary>Moves end at once on the simulated machine, so nothing is left to stop,
        /// pause or resume.</summary>
        public void StopMoving(string axis)
        {
        }

        public void Pause(string axis)
        {
        }

        public void Resume(string axis)
        {
        }

        public bool PauseMove(object axis)
        {
            return true;
        }

        public bool ResumeMove(object axis)
        {
            return true;
        }

        /// <summary>Puts the channel's arm at the given X and Y.</summary>
        public bool MoveToLimit(int channel, int coordinate, float x, float y, int speed, bool wait)
        {
            MoveTo("X", x, speed, wait);
            return MoveTo("Y" + coordinate, y, speed, wait);
        }

        public bool MoveAbsSingleSync(IEnumerable<string> axes, float[] targets, int speed, bool wait, int timeout = 0)
        {
            int i = 0;
            foreach (string axis in axes)
            {
                MoveTo(axis, targets[i++], speed, wait);
            }
            return true;
        }

        public bool MoveAbsSingleSync(string axis, float target)
        {
            return MoveTo(axis, target, 100, true);
        }

        public bool MoveAbsSingleSync(string axis, float target, int speed, bool wait, int timeout)
        {
            return MoveTo(axis, target, speed, wait);
        }

        public bool MoveAbsSingleAsync(string[] axes, float[] targets, int speed)
        {
            return MoveAbsSingleSync(axes, targets, speed, false);
        }

        public bool MoveToXY(string gripper, string xAxis, double x, double y, double speed, int acceleration, bool wait)
        {
            MoveTo(xAxis, (float)x, acceleration, wait);
            return MoveTo(gripper, (float)y, acceleration, wait);
        }

        /// <summary>A Z move is safe on the simulated machine: nothing stands in the way.</summary>
        public bool CheckSafeMoveZ(string[] axes, float[] targets, ref bool isSafe, ref List<int> conflictChannels, ref bool canConfirm, ref string message)
        {
            isSafe = true;
            conflictChannels = new List<int>();
            canConfirm = false;
            message = string.Empty;
            return true;
        }

        /// <summary>Whether the axis's vacuum has closed on an empty nozzle; the simulated nozzle
        /// carries no tip, so it has.</summary>
        public bool isClamped(HXAxis axis)
        {
            return true;
        }
    }
}
