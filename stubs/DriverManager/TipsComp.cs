// Stand-in for the robot driver's pipetting-channel component (DriverManager.TipsComp): the
// machine's one record of the tip mounted on each channel and the liquid it holds.
using System;
using System.Collections.Generic;
using System.Linq;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager.DriverLibrary;
using System.IO;
using System.Text.RegularExpressions;
using Alvator.HXStandard;

namespace DriverManager
{
    public class TipsComp
    {
        /// <summary>Moves end at once on the simulated machine, so nothing is left to stop.</summary>
        public void StopMoveZ(string[] axes)
        {
        }

        /// <summary>
        /// The simulated machine's eight channels, TIP-1 to TIP-8: the one record of the tip
        /// mounted on each channel and the liquid it holds, which every tips component under every
        /// key, and the engine, read and write.
        /// </summary>
        internal static TipCollection Channels { get; } = new TipCollection(Enumerable.Range(1, 8).Select(i => new HXTip { HoldCode = "TIP-" + i }));

        public TipCollection TipsAll => Channels;
        private readonly List<HXAxis> axes;

        public TipsComp() : this(SimulatedAxes.Store)
        {
        }

        /// <summary>A tips component that lists the given axes (views of the store's) as its own.</summary>
        internal TipsComp(List<HXAxis> axes)
        {
            this.axes = axes;
        }

        /// <summary>
        /// The channels a name stands for. A name of an arm's own axes or of the head ("X", "Y1",
        /// "R1", "S", "Head1", "Arm2") or with no number stands for all of them; any other name
        /// ending in a number names that channel ("Tip3", "TIP-3", "Z3", "P3", "Plunger1_3", "1_3").
        /// </summary>
        internal static IEnumerable<HXTip> ChannelsOf(string name)
        {
            Match number = Regex.Match(name ?? string.Empty, @"(\d+)$");
            if (!number.Success || Regex.IsMatch(name, @"^(X|Y|R|S|Head|Arm)\d*$"))
            {
                return Channels;
            }
            return Channels.Where((tip, index) => index + 1 == int.Parse(number.Value));
        }

        internal static void Mount(string name, bool mounted)
        {
            lock (Channels)
            {
                foreach (HXTip tip in ChannelsOf(name))
                {
                    tip.Mounted = mounted;
                }
            }
        }

        /// <summary>Whether a tip is mounted on the channel, or on any channel of the arm named.</summary>
        internal static bool IsMounted(string name)
        {
            lock (Channels) return ChannelsOf(name).Any(tip => tip.Mounted);
        }

        /// <summary>
        /// Draws (a positive volume) or gives out liquid on the channels named, down to empty, and moves
        /// the pump of the head drawn on: the head named, or the arm whose axis is named (its Y, R or pump S,
        /// as the device spells them), else the head of the one channel named (its tip "Tip3", "TIP-3", or its Z).
        /// </summary>
        internal static float Draw(string name, float volume)
        {
            int arm = Enumerable.Range(1, 2).FirstOrDefault(a => name == "Head" + a || new[] { "Y", "R", "S" }.Any(axis => SimulatedAxes.Spellings.Equals(name, SimulatedAxes.DeviceName(axis + a))));
            List<HXTip> tips = ChannelsOf(name).ToList();
            return Draw(tips, volume, arm == 0 && name != null && tips.Count == 1 ? HeadOf(tips[0]) : arm);
        }

        /// <summary>
        /// Draws or gives out the volume on each tip given, down to empty, and moves the pump of the arm
        /// given (none for 0) once, by the most any channel took or gave.
        /// </summary>
        internal static float Draw(IEnumerable<HXTip> tips, float volume, int arm)
        {
            float drawn = 0f;
            float change = 0f;
            lock (Channels)
            {
                foreach (HXTip tip in tips)
                {
                    float before = tip.Liquid.Volume;
                    tip.Liquid.Volume = drawn = Math.Max(0f, before + volume);
                    if (Math.Abs(drawn - before) > Math.Abs(change)) change = drawn - before;
                }
            }
            if (arm > 0)
            {
                string pump = SimulatedAxes.DeviceName("S" + arm);
                Machine.MoveTo(pump, Math.Max(0f, Machine.GetPosition(pump) + change), 100, true);
            }
            return drawn;
        }

        /// <summary>The head a channel belongs to: on the NucleicAcid_1 each arm's Z is its own channel (channel 2
        /// is the second head's); elsewhere the first head carries the channels.</summary>
        private static int HeadOf(HXTip tip) => SimulatedAxes.Device == "NucleicAcid_1" ? Channels.IndexOf(tip) + 1 : 1;


        /// <summary>The channels' Z axes shown so far; a copy, so pollers may walk it.</summary>
        public List<HXAxis> Axes
        {
            get { lock (axes) return new List<HXAxis>(axes); }
        }

        /// <summary>The channel axis of that name; the simulated machine has every axis it is asked for.</summary>
        public HXAxis AxisSafeFind(string name) => SimulatedAxes.Find(name);

        public HXAxis GetAxis(string name) => AxisSafeFind(name);

        /// <summary>Nothing stands in the way on the simulated machine: every Z move is safe.</summary>
        public bool CheckSafeMoveZ(string[] names, float[] positions, ref bool isSafe, ref List<int> conflicts, ref bool needLift, ref string message)
        {
            isSafe = true;
            conflicts = new List<int>();
            needLift = false;
            message = string.Empty;
            return true;
        }

        /// <summary>The same check, handing back the component that drives those Z axes.</summary>
        public bool CheckSafeMoveZ(string[] names, float[] positions, out bool isSafe, out List<int> conflicts, out bool needLift, out TipsComp device)
        {
            string message = null;
            isSafe = false;
            conflicts = null;
            needLift = false;
            device = this;
            return CheckSafeMoveZ(names, positions, ref isSafe, ref conflicts, ref needLift, ref message);
        }

        public void SetAxisParams(HXAxis axis, SetMoveParam param, int value)
        {
        }

        public HxResult RunToCoordAxis(HXAxis axis, float position, bool wait)
        {
            axis.CurPos = position;
            return HxResult.Passed();
        }

        /// <summary>Picks a tip on the channel: from then on the channel reports a tip mounted.</summary>
        public bool PickTip(string tip)
        {
            Mount(tip, true);
            return true;
        }

        public bool CheckTipMound(string tip, ref bool mounted)
        {
            mounted = IsMounted(tip);
            return true;
        }

        public bool CheckTipMound(string tip, bool wait, ref bool mounted)
        {
            return CheckTipMound(tip, ref mounted);
        }

        /// <summary>Runs the given moves, then the liquid detection: each channel named searches down from where
        /// its Z stands to the liquid height and stops there, having found it; a channel already in the liquid
        /// finds it where it stands, and one whose travel ends above the liquid finds nothing.</summary>
        public bool SOPALiqDet(ref AlarmCodeType[] alarms, string[] names, int speed, int timeout, bool isGoHome, List<Func<object>> moves)
        {
            alarms = names.Select(n => AlarmCodeType.None).ToArray();
            if (!moves.All(move => !(move() is bool done) || done))
            {
                return false;
            }
            List<HXAxis> zAxes = names.SelectMany(ZAxesOf).Distinct().ToList();
            foreach (HXAxis z in zAxes.Where(z => z.CurPos < MethodAction.LiquidHeight && z.SoftLimitPositive >= MethodAction.LiquidHeight))
            {
                z.CurPos = MethodAction.LiquidHeight;
            }
            return zAxes.All(z => z.CurPos >= MethodAction.LiquidHeight);
        }

        /// <summary>The Z axes of the channels a name stands for: a channel's Z (as the device spells it) itself,
        /// else the Z of each channel the name names (a tip, a pump, or a head's all).</summary>
        private IEnumerable<HXAxis> ZAxesOf(string name)
        {
            int channel = Enumerable.Range(1, Channels.Count).FirstOrDefault(c => SimulatedAxes.Spellings.Equals(name, "Tip" + c));
            return channel > 0 ? new[] { GetZAxis(channel) } : ChannelsOf(name).Select(tip => GetZAxis(Channels.IndexOf(tip) + 1));
        }

        /// <summary>The same detection as called with the flag named isStillarm.</summary>
        public bool SOPALiqDet(ref AlarmCodeType[] alarms, string[] names, int speed, int timeout, bool isStillarm, IEnumerable<Func<object>> moves)
            => SOPALiqDet(ref alarms, names, speed, timeout, isGoHome: isStillarm, moves.ToList());

        /// <summary>The same detection as called with its filter cycle, stop flag and offset scans named.</summary>
        public bool SOPALiqDet(ref AlarmCodeType[] alarms, IEnumerable<string> names, int speed, int heigthFilterCycle, bool stop_when_failed, List<Func<object>> yoffset)
            => SOPALiqDet(ref alarms, names.ToArray(), speed, heigthFilterCycle, stop_when_failed, yoffset);

        /// <summary>The same detection, handing its alarms out.</summary>
        public bool SOPALiqDet(out AlarmCodeType[] alarms, IEnumerable<string> names, int speed, int timeout, bool isGoHome, IEnumerable<Func<object>> moves)
        {
            alarms = null;
            return SOPALiqDet(ref alarms, names.ToArray(), speed, timeout, isGoHome, moves.ToList());
        }

        public bool StageInitAsync_1(string[] IOAxesCode, int speed, int timeout, bool wait)
        {
            foreach (string name in IOAxesCode)
            {
                AxisSafeFind(name).CurPos = 0f;
            }
            return true;
        }
        public TipChannel this[string name] => new TipChannel(AxisSafeFind(name), IsMounted(name));

        /// <summary>Z moves end at once, so no Z axis is moving.</summary>
        public bool getAxisZStates() => false;

        /// <summary>Picks up a tip on the channel; it is mounted afterwards.</summary>
        public bool GetTip(string tip) => PickTip(tip);

        public bool MoveAbsZ(string axis, float target, int speed)
        {
            AxisSafeFind(axis).CurPos = target;
            return true;
        }

        public bool Aspirate(ref AlarmCodeType alarm, string channel, float volume, bool detectLiquid, bool wait)
        {
            Draw(channel, volume);
            return true;
        }

        public bool Dispense(ref AlarmCodeType alarm, string channel, float volume, float blowOut, bool wait)
        {
            Draw(channel, -volume);
            return true;
        }

        /// <summary>The liquid in the channel's tip (the fullest tip of a head).</summary>
        public float Volume(string channel)
        {
            lock (Channels) return ChannelsOf(channel).Max(tip => tip.Liquid.Volume);
        }

        public bool DropTip(object channel)
        {
            Mount((string)channel, false);
            return true;
        }

        /// <summary>Runs each channel's wash step over the tanks.</summary>
        public bool DwXPurificationStep(ref AlarmCodeType[] alarmCodes, string[] tanks, int speed, int times, bool wait, List<Func<object>> steps)
        {
            alarmCodes = new AlarmCodeType[0];
            steps.ForEach(step => step());
            return true;
        }

        /// <summary>A Z move is safe on the simulated machine: nothing stands in the way.</summary>
        public bool CheckSafeMoveZ(string[] axes, float[] targets, out bool moveZ, out List<int> moveAxes, out bool liftZ, out float safeZ)
        {
            moveZ = true;
            moveAxes = new List<int>();
            liftZ = false;
            safeZ = 0f;
            return true;
        }

        /// <summary>The tip-pickup, tip-drop, choice and ultrasonic settings last given.</summary>
        public object LoadTipsSettings { get; private set; }
        public object UnloadTipsSettings { get; private set; }
        public ChoiceMParam ChoiceSettings { get; private set; }
        public UltrasonicMParam UltrasonicSettings { get; private set; }

        public bool LoadTipsMParam(LoadTipsMParamWH mparam)
        {
            LoadTipsSettings = mparam;
            return true;
        }

        public bool UnloadTipsMParam(UnloadTipsMParamWH mparam)
        {
            UnloadTipsSettings = mparam;
            return true;
        }

        public bool LoadTipsMParam(LoadTipsMParam mparam)
        {
            LoadTipsSettings = mparam;
            return true;
        }

        public bool UnloadTipsMParam(UnloadTipsMParam mparam)
        {
            UnloadTipsSettings = mparam;
            return true;
        }

        public bool ChoiceMParam(ChoiceMParam mparam)
        {
            ChoiceSettings = mparam;
            return true;
        }

        public bool UltrasonicMove(UltrasonicMParam mparam)
        {
            UltrasonicSettings = mparam;
            return true;
        }

        /// <summary>Picks up tips on the arm's given channels.</summary>
        public bool LoadTipsMove(int armId, int[] channelIds)
        {
            foreach (int channelId in channelIds)
            {
                Mount(armId + "_" + channelId, true);
            }
            return true;
        }
        /// <summary>Drops the channel's tip: from then on the channel reports no tip.</summary>
        public bool UnloadTip(string tip) => DropTip(tip);


        private HXAxis ZAxisOf(string axis) => AxisSafeFind(axis);

        /// <summary>The Z axis of a channel by its 1-based id: the Z its tip names.</summary>
        public HXAxis GetZAxis(int id) => ZAxisOf("Tip" + id);

        /// <summary>Moves every channel given to the one height.</summary>
        public bool MoveAbsZ(string[] axes, float height, int speed) => MoveAbsZ(axes, axes.Select(a => height).ToArray(), speed);

        public bool MoveAbsZ(string[] axes, float[] heights, int speed)
        {
            for (int i = 0; i < axes.Length; i++)
            {
                ZAxisOf(axes[i]).CurPos = heights[i];
            }
            return true;
        }

        /// <summary>Any Z target inside the axis travel is safe to move to directly.</summary>
        public object CheckSafeMoveZ(string[] axes, float[] targets, ref bool isSafe, ref List<int> riskIndexes, ref bool canConfirm, ref CheckMoveRiskLevel riskLevel)
        {
            riskIndexes = new List<int>();
            for (int i = 0; i < axes.Length; i++)
            {
                HXAxis axis = ZAxisOf(axes[i]);
                if (targets[i] < axis.SoftLimitNegative || targets[i] > axis.SoftLimitPositive)
                {
                    riskIndexes.Add(i);
                }
            }
            isSafe = riskIndexes.Count == 0;
            canConfirm = false;
            riskLevel = CheckMoveRiskLevel.None;
            return isSafe;
        }

        /// <summary>Checks Z targets of channels: a target past the soft limits is over Z; nothing is over R.</summary>
        public bool CheckSafeMoveZ(string[] axes, float[] targets, out bool overR, out string breakOriginName, out bool overZ, out List<string> errorAxes)
        {
            errorAxes = new List<string>();
            for (int i = 0; i < axes.Length; i++)
            {
                HXAxis axis = ZAxisOf(axes[i]);
                if (targets[i] < axis.SoftLimitNegative || targets[i] > axis.SoftLimitPositive)
                {
                    errorAxes.Add(axes[i]);
                }
            }
            overR = false;
            overZ = errorAxes.Count > 0;
            breakOriginName = overZ ? errorAxes[0] : string.Empty;
            return !overZ;
        }

        /// <summary>The simulated machine's axes, which the channels share with the axis component.</summary>
        private static AxesComp Machine => (AxesComp)Singleton<ComponentsManager>.Instance.ComponentDic["Axes"];

        /// <summary>The choice (Z) and grab axes of the channels, with their stored values.</summary>
        public List<AxisSet> AxisChoiceChannelS { get; } = Enumerable.Range(1, 12).Select(i => new AxisSet { Name = "Choice" + i, ArmId = 1 + (i - 1) / 6, Region = string.Empty }).ToList();
        public List<AxisSet> AxisGrabChannelS { get; } = Enumerable.Range(1, 6).Select(i => new AxisSet { Name = "Grab" + i, ArmId = 1 }).ToList();

        private bool MoveChannel(string axis, float target)
        {
            Machine.MoveTo(axis, target, 100, true);
            foreach (AxisSet axisSet in AxisChoiceChannelS.Concat(AxisGrabChannelS).Where(a => a.Name == axis))
            {
                axisSet.CurPos = target;
            }
            return true;
        }

        public bool MoveAbsZ(string axis, float target, float speed = 100f, int timeoutSeconds = 60) => MoveChannel(axis, target);

        public bool MoveAbsSingleSync(string axis, float target, float speed, bool wait = true, int timeoutSeconds = 60) => MoveChannel(axis, target);

        public bool MoveToXY(string xAxis, string yAxis, float x, float y, int speed, bool wait) => MoveChannel(xAxis, x) && MoveChannel(yAxis, y);

        public bool Grip(string axis, float target, int speed, int force, int timeoutSeconds = 60) => MoveChannel(axis, target);

        public bool Rotate(string axis, float target, int speed, int acceleration, int timeoutSeconds = 60) => MoveChannel(axis, target);

        /// <summary>Whether the channel holds a tip.</summary>
        public bool CheckTip(string tip) => IsMounted(tip);

        public int ADPCheckTip(int armId, ref bool hasTip, int[] results) => DriverLib.Engine.MethodAction.Instance.ADPCheckTip(armId, ref hasTip, results);

        // Members that the X5 screen calls: the simulated pipetting channels and their tips.
        public bool PickUpTip(string tip) => PickTip(tip);


        /// <summary>Calibrates a channel's axis; the simulated axis is calibrated at once.</summary>
        public bool Calibrate(string axis)
        {
            AxisSafeFind(axis).CurPos = 0f;
            return true;
        }

        // The simulated channels aspirate and dispense at once, find a tip mounted and liquid
        // where they look for it.
        public bool OpenZSensor(string axis) => true;

        /// <summary>
        /// Searches the channel for its tip: found when a tip is mounted; the position is where the
        /// channel's axis stands, the change the liquid its tip holds.
        /// </summary>
        public System.Threading.Tasks.Task<bool> CheckTipOffSearch(string axis, bool deep, out float position, out float change)
        {
            position = Machine.GetPosition(axis);
            change = Volume(axis);
            return System.Threading.Tasks.Task.FromResult(IsMounted(axis));
        }

        public System.Threading.Tasks.Task<bool> F_BeamNoCovered() => System.Threading.Tasks.Task.FromResult(true);
        // Members that the Lite200 screen calls: the tray check, tip types and the tip pickup.
        public bool CheckMaterialTray(string channel) => true;

        public int GetTipTypeByIndex(int index) => index;

        public bool Pickup(int tipIndex, float startHeight, float endHeight) => PickTip("Tip" + tipIndex);
        /// <summary>Loads or drops the tip of a channel (the NucleicAcid screen's names).</summary>
        public bool LoadTip(string channel) => PickTip(channel);
        public bool DropTips(string channel) => DropTip(channel);

        /// <summary>The channel axis of a name.</summary>
        public ByName<HXAxis> Axis => new ByName<HXAxis>(AxisSafeFind);

        /// <summary>The channel of a tip name.</summary>
        public ByName<HXTip> Tips => new ByName<HXTip>(name => ChannelsOf(name).First());

        public bool ZMove(string axis, float position) => MoveChannel(axis, position);

        public bool YMove(float position) => MoveChannel("Y", position);

        /// <summary>Whether the channel carries a tip.</summary>
        public bool CheckTipExist(string axis) => IsMounted(axis);

        /// <summary>Empties the tips of device dev: the channels give out all their liquid.</summary>
        public void TipEmpty(int dev) => Draw(null, -float.MaxValue);

        /// <summary>Drops the disposable tips of device dev.</summary>
        public void TipIsDisposable(int dev) => Mount(null, false);

        /// <summary>Channels enabled for a pick-up.</summary>
        private readonly HashSet<string> enabledTips = new HashSet<string>();

        public void EnableTip(string axis, bool enable)
        {
            lock (enabledTips)
            {
                if (enable) enabledTips.Add(axis); else enabledTips.Remove(axis);
            }
        }

        /// <summary>One channel's pick-up, waited for: the simulated channel takes the tip.</summary>
        public object GetSingleWait(string axis, int speed, int timeoutSeconds) => PickTip(axis);

        /// <summary>Picks up the tip of the channel.</summary>
        public bool GetAll(object channel) => (bool)GetSingleWait(channel?.ToString(), 100, 10);

        // Members the Elisa screen calls.
        public bool MountTip(string tip) => PickTip(tip);
        public bool MoveAbsSingleSync(string axis, float target, bool wait) => MoveAbsZ(axis, target, 100);
        /// <summary>Checks a Z move of the channels; the simulated channels never collide, so the move is safe as asked.</summary>
        public bool CheckSafeMoveZ(IEnumerable<string> names, float[] positions, ref bool isSafe, ref List<int> conflicts, ref bool canAvoid, ref float[] avoidPositions)
        {
            isSafe = true;
            conflicts = new List<int>();
            canAvoid = false;
            avoidPositions = positions;
            return true;
        }
        // Members the X5 screen's calibration wizard uses: the arms' sequence numbers, the tip
        // model in use, and the centring of the tips.
        public List<int> ArmSeqs { get; } = new List<int> { 1, 2 };
        public float TipsBizLength_mm { get; set; } = 50f;
        public string TipsBizType_str { get; set; } = "T";
        public string TipsBizSize_str { get; set; } = "200";
        public int ConcenterCount { get; private set; }

        /// <summary>Works the tips' centre out again from the calibrated sites.</summary>
        public void SetConcenter()
        {
            ConcenterCount++;
        }
    

        public static TipsComp Instance { get; } = new TipsComp();

        private bool tipsConfirmed;

        public bool IsTipsConnect { get; private set; }

        public bool Connect()
        {
            IsTipsConnect = true;
            return true;
        }

        public void Disconnect() => IsTipsConnect = false;

        public void SetGloableChannelVelAndAccVel(short channel, float speed) { }

        public bool AddLiquid(short channel, float tipHeight, float delta, float pumpVelocity, float pumpPosition, int speed) => true;

        public bool CheckTips(bool wait, float tipHeight) => true;

        public bool IsTipsConfirm() => tipsConfirmed;

        public void ConfirmTips() => tipsConfirmed = true;

        public void CancelConfirmTips() => tipsConfirmed = false;

        public bool IsAxisEnabled(string axis) => true;
    }

    /// <summary>One channel of the tips component.</summary>
    public class TipChannel
    {
        private readonly bool tipMounted;

        public TipChannel(HXAxis axis, bool tipMounted)
        {
            this.axis = axis;
            this.tipMounted = tipMounted;
        }

        public HXAxis axis { get; }

        /// <summary>The channel's sensor signal: on when a tip is mounted on it.</summary>
        public static implicit operator bool(TipChannel channel) => channel.tipMounted;

        /// <summary>One wash step of the channel; the simulated channel washes at once.</summary>
        public object OctagonPurificationActionStep(int depth, (float, float, int, int) aspirate, (float, float, int, int) dispense, int times, bool wait)
        {
            return true;
        }


    }
}
