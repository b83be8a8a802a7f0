// Stand-in for the robot driver's axis component (DriverManager.AxesComp): the simulated
// machine's motion axes. A move reaches its target at once; positions are kept by axis name.
using System.Collections.Generic;
using DriverLibrary;
using DriverLibrary.Model;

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

        private readonly Dictionary<string, bool> enabled = new Dictionary<string, bool>();
        private readonly Dictionary<string, int> jogging = new Dictionary<string, int>();
        private readonly List<string> names = new List<string>();

        /// <summary>An axis of the simulated machine; its position is the one kept here by name.</summary>
        private HXAxis AxisOf(string axis)
        {
            lock (names)
            {
                if (!names.Contains(axis))
                {
                    names.Add(axis);
                }
                return new HXAxis(() => GetPosition(axis), value => positions[axis] = value) { Name = axis, ID = names.IndexOf(axis) + 1 };
            }
        }

        /// <summary>The axes asked for so far; a screen may read them while another thread asks for more.</summary>
        public IEnumerable<HXAxis> Axes
        {
            get
            {
                lock (names)
                {
                    return names.ConvertAll(AxisOf);
                }
            }
        }

        public object GetAxis(string axis) => AxisOf(axis);

        /// <summary>The axis group of one arm or head; id 0 is the gripper arm.</summary>
        public AxisSet GetAxisSet(int id = 0)
        {
            return new AxisSet
            {
                ArmId = id,
                Name = "Head" + id,
                ZAxisNames = new[] { "Z1", "Z2" },
                AxisGrabFB = AxisOf("A"),
                AxisGrabUD = AxisOf("X"),
                AxisGripZ = AxisOf("Z"),
            };
        }

        public object GetComp(int id) => GetAxisSet(id);

        /// <summary>The axis group that holds the axis.</summary>
        public object GetComp(string axis) => GetAxisSet(1);

        public AxisSet SetId(int id) => GetAxisSet(id);

        public int IndexOf(string axis) => AxisOf(axis).ID - 1;

        public void SetEnableState(int index, bool enable) => enabled[names[index]] = enable;

        public bool EnableAxis(string axis)
        {
            enabled[axis] = true;
            return true;
        }

        public bool DisableAxis(string axis)
        {
            enabled[axis] = false;
            return true;
        }

        /// <summary>Pause and resume of a move; simulated moves have already ended.</summary>
        public bool PauseMove(string axis) => true;
        public bool ResumeMove(string axis) => true;

        public bool MoveAbs(string axis, float position, int speed, bool wait) => MoveTo(axis, position, speed, wait);
        public bool MoveAxis(string axis, float position, int speed, bool wait) => MoveTo(axis, position, speed, wait);
        public bool MoveAbsSingleSync(string axis, float position, int speed, bool wait, int timeout) => MoveTo(axis, position, speed, wait);
        public bool MoveAbsSingleWait(string axis, float position, float speed, bool wait, int timeout) => MoveTo(axis, position, (int)speed, wait);
        public bool MoveAbsSingleWait(string axis, float position, float speed, bool wait, bool check, int timeout) => MoveTo(axis, position, (int)speed, wait);

        public bool MoveAbsSingleSync(string[] axes, float[] positions, int speed, bool wait, int timeout)
        {
            for (int i = 0; i < axes.Length; i++)
            {
                MoveTo(axes[i], positions[i], speed, wait);
            }
            return true;
        }

        public bool MoveAbsSingleAsync(string[] axes, float[] positions, int speed) => MoveAbsSingleSync(axes, positions, speed, false, 0);

        public bool MoveToXY(string xAxis, string yAxis, float x, float y, int speed, bool wait)
        {
            return MoveTo(xAxis, x, speed, wait) && MoveTo(yAxis, y, speed, wait);
        }

        public bool MoveAbsBySync(AxisSequence sequence, bool wait, int timeout)
        {
            for (int i = 0; i < sequence.Axes.Length && i < sequence.Targets.Length; i++)
            {
                sequence.Axes[i].CurPos = sequence.Targets[i];
            }
            return true;
        }

        /// <summary>Loads the gripper parameters of two axes: their positions become the values given.</summary>
        public bool PickupTipParam(string stab, string pitch, float stabPosition, float pitchPosition, int speed, bool wait)
        {
            return MoveTo(stab, stabPosition, speed, wait) && MoveTo(pitch, pitchPosition, speed, wait);
        }

        /// <summary>Moves X, Y and Z to the positions they were last set to.</summary>
        public void MoveXYZ()
        {
            foreach (string axis in new[] { "X", "Y", "Z" })
            {
                MoveTo(axis, GetPosition(axis), 100, true);
            }
        }

        /// <summary>A continuous jog runs until it is stopped; the simulated axis keeps its position.</summary>
        public void JogMove(string axis, int direction) => jogging[axis] = direction;
        public void StopJog(string axis) => jogging.Remove(axis);
        public void FreerunAxes(string axis, int direction) => JogMove(axis, direction);
        public void StopAxes(string axis) => StopJog(axis);

        /// <summary>The channel that was last moved under the camera.</summary>
        public int CameraChannel { get; private set; } = -1;

        public OperationResult BtnMoveToCamera(int channel)
        {
            CameraChannel = channel;
            return new OperationResult { Result = true, Message = string.Empty };
        }

        public bool MoveAbsMultiSync(string xAxis, string yAxis, float x, float y, int speed, bool wait) => MoveToXY(xAxis, yAxis, x, y, speed, wait);
    }
}
