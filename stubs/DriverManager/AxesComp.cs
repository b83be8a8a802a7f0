// Stand-in for the robot driver's axis component (DriverManager.AxesComp): the simulated
// machine's motion axes. A move reaches its target at once; each axis keeps its position.
using System.Collections.Generic;
using System.Linq;
using DriverLib.Engine;
using DriverLibrary;
using Newtonsoft.Json.Linq;
using DriverLibrary.Model;
using System.IO;
using Alvator.HXStandard;

namespace DriverManager
{
    public class AxesComp : DriverLib.BLL.String_2DGroup_String_Driver
    {
        public float GetPosition(string axis)
        {
            return AxisSafeFind(axis).CurPos;
        }

        public object GetMechanicalSet(int armId) => GetAxisSet(armId);

        public bool MoveTo(string axis, float position, int speed, bool wait)
        {
            HXAxis moved = AxisSafeFind(axis);
            // The gripper's jaw closes as it moves up and opens as it moves down: closing grips, opening lets go.
            if (moved == AxisSafeFind("Grab") && position != moved.CurPos)
                GrippersComp.Holding = position > moved.CurPos;
            moved.CurPos = position;
            return true;
        }

        public void GoHome()
        {
            foreach (HXAxis axis in Axes)
            {
                axis.CurPos = 0f;
            }
        }

        /// <summary>Moves end at once on the simulated machine, so nothing is left to stop.</summary>
        public void StopMove(params string[] axes)
        {
        }

        /// <summary>The motion card of the simulated machine.</summary>
        public AxisCard card { get; } = new AxisCard();
        private readonly List<HXAxis> axes;

        public AxesComp() : this(SimulatedAxes.Store)
        {
        }

        /// <summary>A component that lists the given axes (views of the store's) as its own.</summary>
        protected AxesComp(List<HXAxis> axes)
        {
            this.axes = axes;
        }
        private static readonly Dictionary<int, AxisSet> axisSets = new Dictionary<int, AxisSet>();
        private static readonly Dictionary<ulong, object[]> axesCodes = new Dictionary<ulong, object[]>();

        /// <summary>The axes the machine has shown so far; a copy, so pollers may walk it.</summary>
        public List<HXAxis> Axes
        {
            get { lock (axes) return new List<HXAxis>(axes); }
        }

        /// <summary>The axis codes of each arm's axis set, by the set's code.</summary>
        public Dictionary<ulong, object[]> AxesCodes => axesCodes;

        /// <summary>The arms' axis sets by arm number (1-based).</summary>
        public AxisSetTable DeviceEnable => new AxisSetTable(this);

        public class AxisSetTable
        {
            private readonly AxesComp owner;

            public AxisSetTable(AxesComp owner)
            {
                this.owner = owner;
            }

            public AxisSet this[int armNo] => owner.GetAxisSet(armNo);
        }

        /// <summary>The axis of that name; the simulated machine has every axis it is asked for.</summary>
        public HXAxis AxisSafeFind(string name) => SimulatedAxes.Find(name);

        /// <summary>Makes sure the machine has the axis, a rotary one if it is given as one.</summary>
        protected void AddAxis(HXAxis axis)
        {
            if (axis.Type == HXAxisType.RAxis)
                SimulatedAxes.Find(axis.Name).Type = axis.Type;
            else
                SimulatedAxes.Find(axis.Name);
        }

        /// <summary>The axis set of arm armNo, made once (see AxisSet): X, Y{n}, Z{n}, R{n}, S{n}, the gripper
        /// axes, and one channel axis per tip channel (Z1 to Z8).</summary>
        public AxisSet GetAxisSet(int armNo = 0)
        {
            lock (axisSets)
            {
                if (!axisSets.TryGetValue(armNo, out AxisSet set))
                {
                    axisSets[armNo] = set = new AxisSet(armNo);
                    axesCodes[set.Code] = set.AxisIds.Cast<object>().ToArray();
                }
                return set;
            }
        }

        public AxisSet GetNowAxesPosition(int armNo) => GetAxisSet(armNo);

        /// <summary>The ports of the set's X and Y axes.</summary>
        public string[] GetPortNamesByAxisSet(AxisSet set) => new[] { set.X, set.Y };

        /// <summary>The ports of the set's channel axes.</summary>
        public string[] GetPortNamesByAxesSet(AxisSet set) => set.AxisNames;

        private void Place(string name, float position)
        {
            MoveTo(name, position, 100, true);
        }

        /// <summary>A jog moves the axis one unit in the given direction.</summary>
        public void AxisMove(string name, int direction)
        {
            Place(name, AxisSafeFind(name).CurPos + direction);
        }

        public void AxisStop(string name)
        {
        }

        public void JogMove(string name, float value, int speed, bool wait)
        {
            Place(name, value);
        }

        public bool MoveAbsSingleAsync(string[] names, float[] positions, int speed)
        {
            return MoveAbsSingleSync(names, positions, speed, false);
        }

        /// <summary>Moves the named axis to its named (home) position.</summary>
        public void MoveByName(string name, int timeout)
        {
            Place(name, AxisSafeFind(name).ResetPos);
        }

        public void StopAxesMove()
        {
        }

        public bool Pause(string name) => true;

        public bool Resume(string name) => true;

        /// <summary>How far one press of a jog button moves an axis on the simulated machine.</summary>
        public const float JogStep = 1f;


        public AxisSet this[int armId] => GetAxisSet(armId);

        public HXAxis GetAxis(string axis)
        {
            return AxisSafeFind(axis);
        }

        /// <summary>The axis of that type; the simulated machine names its axes by type.</summary>
        public HXAxis GetAxisByType(string type)
        {
            return AxisSafeFind(type);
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

        /// <summary>Moves each axis that a target is given for to its target.</summary>
        public bool MoveAbsSingleSync(IEnumerable<string> axes, float[] targets, int speed, bool wait, int timeout = 0)
        {
            foreach (var (axis, target) in axes.Zip(targets))
            {
                MoveTo(axis, target, speed, wait);
            }
            return true;
        }

        /// <summary>Moves every axis given to the one target.</summary>
        public bool MoveAbsSingleSync(string[] axes, float target, int speed, bool wait, int timeout)
            => MoveAbsSingleSync(axes, axes.Select(a => target).ToArray(), speed, wait, timeout);

        public bool MoveAbsSingleSync(string axis, float target)
        {
            return MoveTo(axis, target, 100, true);
        }

        public bool MoveAbsSingleSync(string axis, float target, int speed, bool wait, int timeout)
        {
            return MoveTo(axis, target, speed, wait);
        }

        /// <summary>Moves the gripper head: X on the axis given, Y on the gripper's front-back axis.</summary>
        public bool MoveToXY(string gripper, string xAxis, double x, double y, double speed, int acceleration, bool wait)
        {
            MoveTo(xAxis, (float)x, acceleration, wait);
            return MoveTo("GrabFB", (float)y, acceleration, wait);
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

        /// <summary>Whether the gripper the axis belongs to is clamped: the gripper's hold record, which its
        /// close and open set.</summary>
        public bool isClamped(HXAxis axis)
        {
            return GrippersComp.Holding;
        }

        public EcatBus Ecat400 { get; } = new EcatBus();


        public AxisSet HeadAxeses(int headId) => GetAxisSet(headId);

        /// <summary>A jog on the simulated machine takes one step of 1 in the direction given.</summary>
        public void JogMove(string axis, int direction = 1)
        {
            MoveTo(axis, AxisSafeFind(axis).CurrentPosition + direction, 100, true);
        }

        public void StopJog(string axis)
        {
        }

        public void BackToZero(string axis)
        {
            MoveTo(axis, 0f, 100, true);
        }

        public bool MoveTo(uint axisType, float position, int speed, bool wait)
        {
            return MoveTo(((AxisType)axisType).ToString(), position, 100, true);
        }

        public bool PauseAxis(string axis) => true;

        public bool ResumeAxis(string axis) => true;

        public bool PauseMove(HXAxis axis) => true;

        public bool ResumeMove(HXAxis axis) => true;

        public bool MoveAbsSingleSync(string axis, int axisId, float position, float safePosition, int speed, bool isWait)
        {
            return MoveTo(axis, position, 100, true);
        }

        public bool MoveAbsSingleSync(string[] axes, float[] positions, int speed, bool wait, int timeout)
        {
            return MoveAbsSingleSync(axes, positions, 100, true);
        }

        /// <summary>Z moves taken as absolute or relative targets from now on; the simulated moves take what they are given.</summary>
        public void SetMoveAbsoluteZ()
        {
        }

        public void SetMoveRelativeZ()
        {
        }

        public bool GripperHomeAndWait(string axis, float position, int speed, bool wait, int timeout)
        {
            return MoveTo(axis, position, 100, true);
        }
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
        public bool MoveMultAxis(params string[] names)
        {
            return names.All(name => MoveTo(name, GetPosition(name), 100, true));
        }

        public void AxesSoftRest()
        {
            GoHome();
        }

        public AxisSet GetAxis(int armNo) => GetAxisSet(armNo);

        public HXAxis this[string name] => AxisSafeFind(name);

        /// <summary>Tilting turns the axis to its tilted stop, 1; a reset turns it back to 0.</summary>
        public bool TiltMove(string axis) => MoveTo(axis, 1f, 100, true);

        public bool TiltReset(string axis) => MoveTo(axis, 0f, 100, true);

        /// <summary>Scans an axis up to a stop; the simulated sensor sees the stop at the target.</summary>
        public bool ScanSingleAbsCheck(string axis, float homePosition, float from, float to, int speed, bool wait)
        {
            return MoveTo(axis, to, speed, wait);
        }

        public bool ScanSingleBlock(string axis, int speed, bool wait, int timeout, float position, float zeroSpeed = 0f)
        {
            return MoveTo(axis, position, speed, wait);
        }

        /// <summary>Named reference positions of the axes; the simulated machine keeps them in memory.</summary>
        public Dictionary<string, JObject> PosData { get; } = new Dictionary<string, JObject>();

        public void SetPosData()
        {
        }

        private readonly Dictionary<string, bool> enabled = new Dictionary<string, bool>();
        /// <summary>An axis of the simulated machine, by name.</summary>
        private HXAxis AxisOf(string axis) => AxisSafeFind(axis);

        public object GetComp(int id) => GetAxisSet(id);

        /// <summary>The axis group that holds the axis.</summary>
        public object GetComp(string axis) => GetAxisSet(1);

        public AxisSet SetId(int id) => GetAxisSet(id);

        public int IndexOf(string axis)
        {
            AxisOf(axis);
            return Axes.FindIndex(a => a.Name == SimulatedAxes.NameOf(axis));
        }

        public void SetEnableState(int index, bool enable) => enabled[Axes[index].Name] = enable;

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
        public bool MoveAbsSingleWait(string axis, float position, float speed, bool wait, int timeout) => MoveTo(axis, position, (int)speed, wait);
        public bool MoveAbsSingleWait(string axis, float position, float speed, bool wait, bool check, int timeout) => MoveTo(axis, position, (int)speed, wait);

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

        public void FreerunAxes(string axis, int direction) => JogMove(axis, direction);
        public void StopAxes(string axis) => StopJog(axis);

        /// <summary>Moves the channel under the camera.</summary>
        public OperationResult BtnMoveToCamera(int channel) => new OperationResult { Result = true, Message = string.Empty };

        public bool MoveAbsMultiSync(string xAxis, string yAxis, float x, float y, int speed, bool wait) => MoveToXY(xAxis, yAxis, x, y, speed, wait);

        public AxisSet GetArmAxisSet(int armId) => GetAxisSet(armId);

        /// <summary>The axis set named by its number.</summary>
        public object GetAxisSetByName(string name) => GetAxisSet(int.Parse(name));

        /// <summary>The simulated axes raise no alarm: null says none, so no probe stops a liquid detection (the channels' Z decides it).</summary>
        public object HasAlarm(string axis) => null;

        public bool AsyncAxisSetMoveAbsSingle(string[] axes, float[] targets, int speed) => MoveAbsSingleSync(axes, targets, speed, false, 0);

        public override bool SyncAxisSetMoveAbsSingle(string[] axes, float[] targets, int speed) => MoveAbsSingleSync(axes, targets, speed, true, 60);

        public bool SyncAxisSetMoveAbsSingle(string axis, float target, int speed) => MoveTo(axis, target, speed, true);

        public bool SyncAxisSetZero_AbsSingle(string axis) => MoveTo(axis, 0f, 100, true);

        /// <summary>Makes the axis's present place its zero.</summary>
        public void SyncAxisZero(string axis)
        {
            AxisOf(axis).CurPos = 0f;
        }

        /// <summary>A continuous move or jog goes one step of 1 in its direction; the stop has nothing left to stop.</summary>
        public void ContinuousMove(string axis, int direction)
        {
            AxisOf(axis).CurPos += direction;
        }

        public void ContinuousStop(string axis)
        {
        }

        public void Step(string axis, float distance, int speed, bool wait)
        {
            AxisOf(axis).CurPos += distance;
        }

        /// <summary>Lifts every Z axis of the simulated head to 0.</summary>
        public void UpHead()
        {
            foreach (HXAxis axis in Axes.Where(a => a.Name.StartsWith("Z") || a.Name.StartsWith("TipUD")))
            {
                axis.CurPos = 0f;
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
            AxisSet axisSet = ArmByName(armName);
            return MoveAbsSingleSync(new[] { axisSet.X, axisSet.Y }, new[] { x, y }, 100, true, 60);
        }

        public bool MoveArmZ(string armName, float z) => MoveTo(ArmByName(armName).Z, z, 100, true);

        public bool MoveArmR(string armName, float r) => MoveTo(ArmByName(armName).R, r, 100, true);

        /// <summary>The arm's set by its name (Head1) or number (1).</summary>
        private AxisSet ArmByName(string armName) => GetAxisSet(int.Parse(new string(armName.Where(char.IsDigit).ToArray())));

        // Members that the X5 screen calls: the simulated motors by name, and the axis group of
        // each arm.
        public Dictionary<int, AxisSet> AxisCollect => new Dictionary<int, AxisSet> { { 1, GetAxisSet(1) }, { 2, GetAxisSet(2) } };

        public bool AxisMove(string axis, float position, int speed, bool wait)
        {
            return MoveTo(axis, position, speed, wait);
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

        private static readonly Dictionary<string, HXGripper> grippers = new Dictionary<string, HXGripper>();

        public HXGripper GetGripper(string name)
        {
            if (!grippers.TryGetValue(name, out HXGripper gripper))
            {
                gripper = new HXGripper { Name = name };
                grippers[name] = gripper;
            }
            return gripper;
        }

        /// <summary>Whether the gripper holds an object.</summary>
        public bool CheckObjectInHand(string gripper, bool moveFirst, ref bool holding, bool wait)
        {
            holding = GrippersComp.Holding;
            return true;
        }

        public bool UR_MoveUntilAxisIsReady(string axis, float position, int speed, float acc, int timeout) => AxisMove(axis, position, speed, true);

        /// <summary>A jog moves the axis one step in the direction given.</summary>
        public bool SimpleMove(string axis, int direction) => MoveTo(axis, GetPosition(axis) + direction, 0, true);
        public bool Motion(string axis, int direction) => SimpleMove(axis, direction);
        public bool Stop(string axis) => true;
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
    
        // Members that the Lite200 screen calls.
        public void Stop() => StopAxesMove();

        public void HomeAxes(params string[] axes)
        {
            foreach (var axis in axes) MoveTo(axis, 0f, 100, true);
        }

        public void MoveContinuous(string axis, int direction) => JogMove(axis, direction);

        public void JogMove(string axis, MotorDirection direction) => JogMove(axis, direction == MotorDirection.Positive ? 1 : -1);

        public bool ContinueAxis(string axis) => true;

        /// <summary>The axis groups by arm number.</summary>
        public AxisSetTable Items => new AxisSetTable(this);
        public AxisSetTable idArmMotionDict => new AxisSetTable(this);

        /// <summary>The areas of the deck the arms work in; the simulated deck has one per plate.</summary>
        public List<SiteArea> seleAreaHost { get; } = Enumerable.Range(1, 6).Select(i => new SiteArea { eID = i.ToString() }).ToList();

        public AxisSet GetAxisSetByHeadIndex(int headIndex) => GetAxisSet(headIndex);
        public AxisSet TryGetAxisSet(int armNo) => GetAxisSet(armNo);

        public bool MoveAbsSingleSync(string axis, float pos, bool isAddStats) => MoveTo(axis, pos, 100, true);

        public bool MoveAbsSingleSync(string axis, float target, int speed, bool wait) => MoveTo(axis, target, speed, wait);

        public bool MoveAbsSingleSync(string[] axes, float[] positions) => MoveAbsSingleSync(axes, positions, 100, true);

        public bool MoveAbsSingleAsync(string axis, float position) => MoveTo(axis, position, 100, false);

        public bool MoveAbsSingleAsync(string[] axes, float[] positions) => MoveAbsSingleSync(axes, positions, 100, false);

        public System.Threading.Tasks.Task<bool> MoveAbsSingleAsyncNoWait(string axis, float position, int speed) => System.Threading.Tasks.Task.FromResult(MoveTo(axis, position, speed, false));

        /// <summary>Clears the liquid-level probe state of an axis; the simulated probe keeps none.</summary>
        public void ResetPeek(string axis, bool wait) { }

        public void ResetSanFeng(string axis) { }

        public int CurrentMoveArmID { get; set; }
        public int CurrentActionType { get; set; }

        /// <summary>The motion mode, state, active axis group and manual mode: the simulated controller moves any
        /// axis asked for in any of them.</summary>
        public void SetMode(int mode)
        {
        }

        public void SetState(int state)
        {
        }

        public void SetActiveGroup(int group)
        {
        }

        public void SetManualMode(bool manual)
        {
        }

        /// <summary>Homes the axis with that number: it goes to the position given.</summary>
        public bool HomeAxis(int axisIndex, float position, int speed, bool wait, int timeoutSeconds)
        {
            var axis = Axes.FirstOrDefault(o => o.BaseAxis == axisIndex);
            if (axis != null) axis.CurPos = position;
            return true;
        }

        public static AxisSet AxesSet(AxesComp comp, int armNo) => comp.GetAxisSet(armNo);

        /// <summary>Jogs, homes X, Y and Z, or stops every axis (the NucleicAcid screen's names).</summary>
        public void AS1L2FJ00O(string axis, int direction) => JogMove(axis, direction);

        public void QX5oQWJAsO(string xAxis, string yAxis, string zAxis)
        {
            MoveTo(zAxis, 0f, 100, true);
            MoveTo(xAxis, 0f, 100, true);
            MoveTo(yAxis, 0f, 100, true);
        }

        public void U39SpNJanq() => StopAxesMove();

        /// <summary>Clears an emergency stop of the axis.</summary>
        public bool Reset(string axis) => true;

        /// <summary>The arm status and work distance the next moves run with: the simulated moves need neither.</summary>
        public void SetStatus(int status)
        {
        }

        public void SetWorkDistance(int distance)
        {
        }

        public bool MoveAbsoluteWait(string axis, float position, int speed, bool wait, int timeout) => MoveTo(axis, position, speed, wait);
        public bool MoveAbsoluteWait(AxisSet set, string axis, float position, int speed, bool wait, int timeout) => MoveTo(axis, position, speed, wait);
        public bool MoveAbsoluteWait(string axis, float position, int speed, bool wait, bool check, int timeout) => MoveTo(axis, position, speed, wait);
        public bool MoveRelativeWait(AxisSet set, string axis, float distance, int speed, bool wait, int timeout) => MoveTo(axis, GetPosition(axis) + distance, speed, wait);

        public bool AxisMoveAbs(string axis, float position, int speed, bool wait) => MoveTo(axis, position, speed, wait);

        /// <summary>Homes two axes to their home positions.</summary>
        public bool HomeSingleSync(string firstAxis, string secondAxis, float firstHome, float secondHome, int speed, bool wait)
        {
            return MoveTo(firstAxis, firstHome, speed, wait) && MoveTo(secondAxis, secondHome, speed, wait);
        }

        public bool MoveAbs(string axis, int position, int speed, int timeout) => MoveTo(axis, position, speed, true);

        /// <summary>The arm's tip, grip and pipetting commands: the arm moves to the command's point.</summary>
        public bool GripTransport(GripTransportMParam param) => param.xAxisVal < 0 || MoveTo("X", param.xAxisVal, (int)param.gripSpeed, true);
        public bool LoadTips(LoadTipsMParamWH param) => MoveTo("X", param.xAxisVal, 100, true) && MoveTo("Y" + param.armId, param.yAxisVal, 100, true) && MethodAction.MountTips(param.channelId, param.channelCount, true, HxResult.Passed());
        public bool DropTipsComplete(ChoiceMParamWH param) => MoveTo("X", param.xAxisVal, 100, true) && MoveTo("Y" + param.armId, param.yAxisVal, 100, true);
        public bool AspirateMParamWH(AspirateMParamWH param) => MoveTo("X", param.xAxisVal, 100, true) && MoveTo("Y" + param.armId, param.yAxisVal, 100, true);
        public bool UnloadTips(UnloadTipsMParamWH param) => MoveTo("X", param.xAxisVal, 100, true) && MoveTo("Y" + param.armId, param.yAxisVal, 100, true) && MethodAction.MountTips(param.channelId, param.channelCount, false, HxResult.Passed());

        /// <summary>The head's axes of the mRNA device: X, Y1, Z1 and the plunger S1.</summary>
        private static readonly string[] headAxes = { "X", "Y1", "Z1", "S1" };

        /// <summary>The axes of the mRNA device's gripper, by its stop index.</summary>
        private static readonly string[] grabAxes = { "Grab", "GrabUD", "GrabFB", "GrabRotate" };

        /// <summary>The head's X, Y1, Z1 and S1 positions on device dev.</summary>
        public float[] GetMotorCoord_Head(int dev) => headAxes.Select(GetPosition).ToArray();

        /// <summary>The head's encoder readings; the simulated encoders read the motor positions.</summary>
        public float[] GetEncoder_Head(int dev) => GetMotorCoord_Head(dev);

        public float GetMotorCoord_Grab(int dev) => GetPosition("Grab");
        public float GetEncoder_Grab(int dev) => GetPosition("Grab");
        public float GetMotorCoord_GrabUD(int dev) => GetPosition("GrabUD");
        public float GetEncoder_GrabUD(int dev) => GetPosition("GrabUD");
        public float GetMotorCoord_GrabFB(int dev) => GetPosition("GrabFB");
        public float GetEncoder_GrabFB(int dev) => GetPosition("GrabFB");
        public float GetMotorCoord_GrabRotate(int dev) => GetPosition("GrabRotate");
        public float GetEncoder_GrabRotate(int dev) => GetPosition("GrabRotate");

        /// <summary>The head reports a move it was sent as working to its first two asks, one for each of the
        /// mRNA screen's askers (its 100 ms poll and the home's wait): the move has ended by the next.</summary>
        public bool IsWorking_Head(int dev)
        {
            lock (headAxes)
            {
                if (headMoveSent > 0) { headMoveSent--; return true; }
            }
            return headAxes.Any(name => AxisSafeFind(name).IsMove);
        }

        private int headMoveSent;

        public bool IsWorking_Grab(int index, int dev) => AxisSafeFind(grabAxes[index]).IsMove;

        /// <summary>Moves the head's X, Y1, Z1 and S1 to the given positions.</summary>
        public bool Move_Idle_Head(int dev, float X, float Y1, float Z1, float S1)
        {
            lock (headAxes) headMoveSent = 2;
            return MoveTo("X", X, 100, true) & MoveTo("Y1", Y1, 100, true) & MoveTo("Z1", Z1, 100, true) & MoveTo("S1", S1, 100, true);
        }

        /// <summary>Stops the head axis of that index (X, Y1, Z1, S1).</summary>
        public void EmergencyStop_Head(int dev, int index) => AxisSafeFind(headAxes[index]).IsMove = false;

        /// <summary>Stops the gripper axis of that index (Grab, GrabUD, GrabFB, GrabRotate).</summary>
        public void EmergencyStop_Grab(int dev, int index) => AxisSafeFind(grabAxes[index]).IsMove = false;

        public bool XMove(float position) => MoveTo("X", position, 100, true);

        /// <summary>The component's axis of a name.</summary>
        public ByName<HXAxis> Axis => new ByName<HXAxis>(AxisSafeFind);

        /// <summary>The X and Y axes of a set.</summary>
        public static string[] GetXYAxes(AxisSet set) => new[] { set.X, set.Y };

        /// <summary>The Z axis of a set.</summary>
        public static string[] GetZAxes(AxisSet set) => new[] { set.Z };

        /// <summary>The channel axes of a set.</summary>
        public static string[] GetChannelAxes(AxisSet set) => set.AxisNames;

        /// <summary>The axis set of each head, by head number.</summary>
        public AxisSetTable HeadBaseSets => DeviceEnable;

        /// <summary>The axis group of a number: the head's axis set.</summary>
        public object Child(int headNo) => GetAxisSet(headNo);

        /// <summary>Moves the X and Y axes to x and y.</summary>
        public bool MoveZ(string xAxis, string yAxis, float x, float y, int speed, bool wait) => MoveTo(xAxis, x, speed, wait) & MoveTo(yAxis, y, speed, wait);

        /// <summary>A continuous jog of the axis: each call moves it one step in the direction.</summary>
        public void JogAutoMoveAction(string axis, int direction) => JogMove(axis, direction);

        public void Move(string axis, int direction) => JogMove(axis, direction);

        public void JogAxisStop(string axis) => StopJog(axis);

        public bool MoveHome(string axis) => MoveTo(axis, 0f, 100, true);

        /// <summary>Puts every axis back at its start: 0.</summary>
        public System.Threading.Tasks.Task ResetStepAsync()
        {
            foreach (HXAxis axis in Axes)
            {
                axis.CurPos = 0f;
            }
            return System.Threading.Tasks.Task.CompletedTask;
        }

        // Members the Elisa screen calls.
        public object GetHeadAxisSet(int headId) => GetAxisSet(headId);
        public AxisSetTable AxisSets => new AxisSetTable(this);
        public bool ContinueMove(string axis) => true;
        public bool AbsMove(string axis, float position, int speed, bool wait) => MoveTo(axis, position, speed, wait);
        public bool MoveAbsSingle(string axis, float position, int speed, bool wait, int timeout) => MoveTo(axis, position, speed, wait);
        /// <summary>Moves X and the first arm's Y to a mapped point.</summary>
        public bool MoveAbsSingleSyncMap(float x, float y, int speed, bool wait) => MoveToXY("X", GetAxisSet(1).Y, x, y, speed, wait);
        public bool MoveOneAxisWait(string axis, float position, int speed, bool wait, int timeout) => MoveTo(axis, position, speed, wait);

        // Members the nucleic-acid screen 2 calls.
        /// <summary>Resets the axes: each goes back to 0.</summary>
        public void Reset()
        {
            GoHome();
        }

        /// <summary>A held jog moves the axis one step of 1 in the direction given; the release stops nothing more.</summary>
        public void Move_Jog(string axis, int direction) => JogMove(axis, direction);

        public void Move_Stop(string axis) => StopJog(axis);

        public bool AbsoluteMove(string axis, float position, int speed, bool wait) => MoveTo(axis, position, speed, wait);

        /// <summary>Moves the sample axis numbered axisId (an AxesType) to the position.</summary>
        public bool DrvMoveAsyn(short axisId, float position, int speed, bool wait) => MoveTo(((Enums.AxesType)axisId).ToString(), position, speed, wait);

        public bool AxisPause(string axis) => true;

        public bool AxisResume(string axis) => true;

        /// <summary>Searches an axis between its two limit sensors; the simulated sensors are found at once.</summary>
        public bool SearchToLimitSyncSafe(string originalSensor, string finalSensor, float originalPosition, float finalPosition, int speed, bool wait) => true;

        public bool MoveAxisAbsolute(string axis, float position, int speed, bool wait, int timeout) => MoveTo(axis, position, speed, wait);

        public bool MoveAxisAbsolute(string axis, float position, int speed, float acceleration, int timeout) => MoveTo(axis, position, speed, true);

        public HXGripper Device(string name) => GetGripper(name);

        // Members the X5 screen's gripper calibration uses: a move to a named point's X and Y, and
        // homing by name.
        public bool MoveAbsSingleSync(string target, float x, float y, bool wait, float speed = 100f) => MoveTo(target + "X", x, (int)speed, wait) && MoveTo(target + "Y", y, (int)speed, wait);

        public bool Home(string name)
        {
            GoHome();
            return true;
        }

        /// <summary>The machine's axes by their numbers on the device (the IDAxis constants below, and 15 the gripper's
        /// rotation, DriverAxisNameHXFX.Axis_GrabRotate); others are "Axis" and the number.</summary>
        private static readonly string[] numberedAxes = { "X", "Y1", "Z1", "S1", "GrabUD", "GrabFB", "X2", "Y2", "Z2", "S2", "GrabUD2", "GrabFB2", "ChannelRotate", "Grab", "Axis14", "GrabRotate" };

        public static AxesComp Instance { get; } = WithNumberedAxes(new AxesComp());

        /// <summary>Gives the component its axes numbered 0 to 17, so that axes found by number exist.</summary>
        protected static T WithNumberedAxes<T>(T component) where T : AxesComp
        {
            for (int axisNo = 0; axisNo <= 17; axisNo++)
            {
                component.AxisByNo(axisNo);
            }
            return component;
        }

        public const short IDAxisHead1X = 0;
        public const short IDAxisHead1Y = 1;
        public const short IDAxisHead1Z = 2;
        public const short IDAxisHead1S = 3;
        public const short IDAxisHead1GripperUD = 4;
        public const short IDAxisHead1GripperFB = 5;
        public const short IDAxisHead2X = 6;
        public const short IDAxisHead2Y = 7;
        public const short IDAxisHead2Z = 8;
        public const short IDAxisHead2S = 9;
        public const short IDAxisHead2GripperUD = 10;
        public const short IDAxisHead2GripperFB = 11;
        public const short IDAxisNormalChannelRotate = 12;
        public const short IDAxisGrab = 13;

        private readonly Dictionary<string, string> dict = new Dictionary<string, string>
        {
            { "MoveEnable", "1" },
            { "liqTraceTestDuration", "10" },
            { "startAndStopVel", "10" },
            { "maxVel", "100" },
            { "minVel", "10" },
            { "upAcc", "100" },
            { "downAcc", "100" },
            { "idleAcc", "100" },
            { "usefullAcc", "100" },
        };

        private readonly Dictionary<short, bool> tipsTestOk = new Dictionary<short, bool>();

        public bool IsConnect { get; private set; }
        public bool IgnoreAllErrCode { get; set; }
        public bool PumpIgnoreCoord { get; set; }
        public bool PumpIgnoreDebug { get; set; }
        public bool PumpIgnoreLiquid { get; set; }

        private HXAxis AxisByNo(int axisNo)
        {
            HXAxis axis = AxisSafeFind(axisNo >= 0 && axisNo < numberedAxes.Length ? numberedAxes[axisNo] : "Axis" + axisNo);
            axis.AxisIndex = axisNo;
            return axis;
        }

        /// <summary>Moves the axis numbered axisNo to the position.</summary>
        public bool MoveAxisByNo(int axisNo, float position)
        {
            AxisByNo(axisNo).CurPos = position;
            return true;
        }

        /// <summary>Reads a digital signal of the simulated machine: an output's state (off until set).</summary>
        public bool GetDO(string name, out bool value, bool wait)
        {
            value = Outputs.TryGetValue(name, out bool on) && on;
            return true;
        }

        public bool Connect(string config)
        {
            IsConnect = true;
            return true;
        }

        public void Disconnect() => IsConnect = false;

        public float GetPos(short axisNo) => AxisByNo(axisNo).CurPos;

        /// <summary>Reports through isOrigin whether the axis may still travel up: 1 while it is below its upper limit.</summary>
        public void DogAndStop(short axisNo, ref short isOrigin) => isOrigin = (short)(AxisByNo(axisNo).CurPos < AxisByNo(axisNo).MaxLimit ? 1 : 0);

        /// <summary>Moves the axis by the step: direction 1 up or forward, 0 down or back.</summary>
        public void JogMove(short axisNo, int direction, float step, int mode, int speed)
        {
            HXAxis axis = AxisByNo(axisNo);
            axis.CurPos += direction == 1 ? step : -step;
        }

        public void MoveAbsolute(short axisNo, int mode, float position, int speed) => AxisByNo(axisNo).CurPos = position;

        public void MoveAbsolute(short axisNo, uint mode, float position) => AxisByNo(axisNo).CurPos = position;

        public bool Stop(short axisNo) => true;

        public void Home(short axisNo) => AxisByNo(axisNo).CurPos = 0f;

        public void SetGloableSpeedToAxis(short axisNo) { }

        public void SetGloableChannelVelAndAccVel(short head, short channel, float speed) { }

        public void PumpMoveAbsolute(short head, short channel, float position, int speed) => AxisSafeFind("Pump" + head + "_" + channel).CurPos = position;

        public void PumpMoveRelative(short head, short channel, float distance, int speed) => AxisSafeFind("Pump" + head + "_" + channel).CurPos += distance;

        /// <summary>Sends the head's pumps to zero: they give out all the liquid, and the head's S axis goes to 0.</summary>
        public void PumpsToZero(PumpGroup pumps)
        {
            int head = pumps.Route == PumpRelativeRoute.HEAD_1_ALL ? 0 : 1;
            foreach (HXAxis pump in Axes.Where(axis => axis.Name.StartsWith("Pump" + head + "_")))
            {
                pump.CurPos = 0f;
            }
            TipsComp.Draw("S" + (head + 1), -float.MaxValue);
            MoveTo("S" + (head + 1), 0f, 100, true);
        }

        public void SetPumpLimitParams(PumpGroup pumps, float startAndStopVel, float minVel, float maxVel, float upAcc, float downAcc) { }

        public void InitTracking() { }

        public void WriteCoordinationCheckMode(VerificationMode mode, DetectReactionType reaction) { }

        public bool CheckTraceVelStart2End(int head, int start, int end, float velocity) => true;

        public bool CheckTraceHeightStart2End(int head, int start, int end, float startHeight, float endHeight) => true;

        public void WritePumpPosTrackingParamMulti(PumpGroup pumps, float duration) { }

        public void WritePumpVelTrackingParamMulti(PumpGroup pumps, float duration) { }

        public void WriteZAxisTrackingParamMulti(PumpGroup pumps, float duration) { }

        public void TracePumpHead1Move(int start, int end, uint startAndStopVel, uint minVel, uint maxVel, uint workVel, uint downAcc, uint upAcc, uint idleAcc, uint usefullAcc, uint workAcc) { }

        public void TracePumpHead2Move(int start, int end, uint startAndStopVel, uint minVel, uint maxVel, uint workVel, uint downAcc, uint upAcc, uint idleAcc, uint usefullAcc, uint workAcc) { }

        /// <summary>A value of the device dictionary; null when the key is missing.</summary>
        public string GetDict(string key) => dict.TryGetValue(key, out string value) ? value : null;

        /// <summary>Writes the text to the named file beside the program.</summary>
        public void WriteDict(string json, string file) => File.WriteAllText(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, file), json);

        public bool IsSwapTipCome1(out string message)
        {
            message = string.Empty;
            return true;
        }

        public bool IsSwapTipCome2(out string message)
        {
            message = string.Empty;
            return true;
        }

        public bool IsTips1TestOk() => tipsTestOk.TryGetValue(1, out bool ok) && ok;

        public bool IsTips2TestOk() => tipsTestOk.TryGetValue(2, out bool ok) && ok;

        public void SetTips1TestOk(bool ok) => tipsTestOk[1] = ok;

        public void SetTips2TestOk(bool ok) => tipsTestOk[2] = ok;

        public void GrabOpen(GrabHead head) => AxisByNo(head.Grip.AxisNo).CurPos = 0f;

        public void GrabClose(GrabHead head) => AxisByNo(head.Grip.AxisNo).CurPos = 1f;

        /// <summary>The axis set last chosen with SelectedModule.</summary>
        public AxisSet currentAxis { get; private set; }

        public bool IsWriteable { get; set; } = true;

        /// <summary>The digital outputs of the simulated machine, by name.</summary>
        public Dictionary<string, bool> Outputs { get; } = new Dictionary<string, bool>();

        public object SelectedModule(int armNo) => currentAxis = GetAxisSet(armNo);

        public object GetCardPulseOut(int armNo) => GetAxisSet(armNo);

        /// <summary>The jog panel's text; the simulated machine has no panel of its own to show it.</summary>
        public void mainform_setText(string text) { }

        public void ServiceOff() => IsConnect = false;

        public void StopAll()
        {
            foreach (HXAxis axis in Axes)
            {
                axis.IsMove = false;
            }
        }

        /// <summary>Jogs the named axis one step in the direction given (1 or -1).</summary>
        public void JogAsync(string axis, int direction) => AxisSafeFind(axis).CurPos += direction * JogStep;

        public bool SetOutput(string output, bool on)
        {
            Outputs[output] = on;
            return true;
        }

        /// <summary>Starts a relative move of the named axis in the direction given (1 or -1): one jog step in the simulated machine.</summary>
        public void StartMoveRel(string axis, int direction) => AxisSafeFind(axis).CurPos += direction * JogStep;

        public void StopAxis(string axis) => AxisSafeFind(axis).IsMove = false;

        /// <summary>Turns the axis numbered axisNo to the angle given.</summary>
        public void Axes_V_Rotate(int axisNo, int angle, int speed, bool wait) => AxisByNo(axisNo).CurPos = angle;

        public void MoveAbsAsync(string[] axes, float[] positions) => MoveAbsSingleSync(axes, positions, 100);

        public bool MoveAbs(string axis, float position) => MoveTo(axis, position, 100, true);

        public bool MoveRel(string axis, float distance) => MoveTo(axis, GetPosition(axis) + distance, 100, true);

        public bool MoveAbsAxis(HXAxis axis, int position)
        {
            axis.CurPos = position;
            return true;
        }
    

        public PipettorRobot PipettorRobot1 { get; } = new PipettorRobot();

        public TransferTask TransITask { get; } = new TransferTask();

        /// <summary>The last task text sent.</summary>
        public string DT_data { get; set; }

        /// <summary>Set when the driver reports the task done: the simulated driver does at once.</summary>
        public bool Task_return { get; set; }

        /// <summary>Writes one "name=value" task variable; a written task is done at once.</summary>
        public bool SetOne(string assignment)
        {
            Task_return = true;
            return true;
        }

        public bool SetDO(string output, bool on) => SetOutput(output, on);
    
}
}
