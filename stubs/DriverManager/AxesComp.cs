// Stand-in for the robot driver's axis component (DriverManager.AxesComp): the simulated
// machine's motion axes. A move reaches its target at once; positions are kept by axis name.
using System.Collections.Generic;
using System.Linq;
using DriverLibrary;
using Newtonsoft.Json.Linq;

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

        /// <summary>One jog step of an axis in the given direction; the step is the jog setting.</summary>
        public void Core(string axis, int direction)
        {
            MoveTo(axis, GetPosition(axis) + direction * float.Parse(MotorJogMoveStep.jogMove[0]), 100, true);
        }

        /// <summary>Lifts an axis to its top, position 0.</summary>
        public void StartLift(string axis)
        {
            MoveTo(axis, 0f, 100, true);
        }

        public void MoveAxisRelative(string axis, int distance)
        {
            MoveTo(axis, GetPosition(axis) + distance, 100, true);
        }

        public bool SingleAxMoveAbs(string axis, float position, int speed, bool wait)
        {
            return MoveTo(axis, position, speed, wait);
        }

        /// <summary>Moves the axes together to where they are; the simulated machine has no other target for them.</summary>
        public bool MoveMultAxis(params string[] axes)
        {
            return axes.All(axis => MoveTo(axis, GetPosition(axis), 100, true));
        }

        public void AxesSoftRest()
        {
            GoHome();
        }

        /// <summary>The axes of an arm of the simulated machine: arm 1 on the left, arm 2 on the right.</summary>
        public AxisSet GetAxisSet(int armId)
        {
            bool left = armId != 2;
            var set = new AxisSet
            {
                ArmId = armId,
                Ax1Type = left ? AxisType.TiltL.ToString() : AxisType.TiltR.ToString(),
                Ax2Type = left ? AxisType.Height_L.ToString() : AxisType.Height_R.ToString(),
                Ax3Type = AxisType.Distributor.ToString(),
                Ax4Type = left ? AxisType.Pmove.ToString() : AxisType.Smove.ToString(),
                Ax5Type = AxisType.TiltL.ToString(),
                Ax6Type = AxisType.TiltR.ToString(),
                HeadZAxis = left ? AxisType.ZaxisUp.ToString() : AxisType.ZaxisDown.ToString(),
                HeadPlateXY = new[] { AxisType.Xaxis.ToString(), left ? AxisType.YaxisLeft.ToString() : AxisType.YaxisRight.ToString() },
                FrontPlateXY = new[] { AxisType.Xaxis.ToString(), left ? AxisType.YaxisLeft.ToString() : AxisType.YaxisRight.ToString() },
                AxisGrabUD = AxisType.GrabUD.ToString(),
                AxisZ = left ? AxisType.ZaxisUp.ToString() : AxisType.ZaxisDown.ToString(),
                AxisGrabX = AxisType.Xaxis.ToString(),
                AxisGripMP = AxisType.GrabFB.ToString(),
            };
            foreach (string axis in new[] { set.AxisGrabX, set.HeadPlateXY[1], set.AxisZ, set.AxisGrabUD, set.Ax4Type })
            {
                if (!positions.ContainsKey(axis))
                {
                    positions[axis] = 0f;
                }
            }
            return set;
        }

        public AxisSet GetAxis(int armId) => GetAxisSet(armId);

        public object this[int armId] => GetAxisSet(armId);

        public HXAxis this[string axis] => new HXAxis { Name = axis, Posission = GetPosition(axis) };

        public HXAxis GetAxisByType(string axis) => this[axis];

        private readonly HashSet<string> tilted = new HashSet<string>();

        public bool TiltMove(string axis) => tilted.Add(axis) || true;

        public bool TiltReset(string axis) => tilted.Remove(axis) || true;

        /// <summary>Scans an axis up to a stop; the simulated sensor sees the stop at the target.</summary>
        public bool ScanSingleAbsCheck(string axis, float homePosition, float from, float to, int speed, bool wait)
        {
            return MoveTo(axis, to, speed, wait);
        }

        public bool ScanSingleBlock(string axis, int speed, bool wait, int timeout, float position, float zeroSpeed = 0f)
        {
            return MoveTo(axis, position, speed, wait);
        }

        public bool MoveAbsSingleSync(string axis, float position, int speed, bool wait, int timeout)
        {
            return MoveTo(axis, position, speed, wait);
        }

        public bool MoveAbsSingleSync(string[] axes, float[] positions, int speed, bool wait, int timeout)
        {
            return axes.Select((axis, i) => MoveTo(axis, positions[i], speed, wait)).ToList().All(done => done);
        }

        public bool MoveAbsSingleAsync(string[] axes, float[] positions, int speed)
        {
            return MoveAbsSingleSync(axes, positions, speed, false, 0);
        }

        /// <summary>Named reference positions of the axes; the simulated machine keeps them in memory.</summary>
        public Dictionary<string, JObject> PosData { get; } = new Dictionary<string, JObject>();

        public void SetPosData()
        {
        }
        /// <summary>The motion card of the simulated machine.</summary>
        public AxisCard card { get; } = new AxisCard();
    }
}
