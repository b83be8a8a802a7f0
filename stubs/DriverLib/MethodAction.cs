// Stand-in for the robot driver's engine (DriverLib.Engine.MethodAction): a simulated machine
// whose commands succeed at once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DriverManager;
using DriverManager.DriverLibrary;
using DriverLibrary;

namespace DriverLib.Engine
{
    public class MethodAction : MachineBase
    {
        public static MethodAction Instance { get; } = new MethodAction();

        /// <summary>The simulated machine is of no real model.</summary>
        public ModelType ModelType { get; set; } = ModelType.Simulate;

        /// <summary>Plate magazines and plates in each, as the simulated machine is set up: as many plate positions as the largest deck a screen lists (the mRNA screen's 29).</summary>
        public int DeviceCount { get; set; } = 1;
        public int PlateCount { get; set; } = 29;

        public bool IsInitialized { get; private set; }

        public HxResult Initialize()
        {
            IsInitialized = true;
            return HxResult.Passed();
        }

        public string ConnectStatus => IsInitialized ? "Connected" : "Not connected";

        /// <summary>The engine as the status line shows it: its connection state.</summary>
        public override string ToString() => ConnectStatus;

        /// <summary>The powder in each plate slot of the simulated machine; none is loaded yet.</summary>
        public List<string> CurPowder { get; set; }

        public MethodAction()
        {
            CurPowder = new List<string>(new string[PlateCount]);
        }
        /// <summary>The simulated machine's arms: its two heads, and on the T400 device the grab arm numbered
        /// after them (3), as the T400's arm list ends with it.</summary>
        public List<int> ArmIds { get; } = SimulatedAxes.Device == "T400" ? new List<int> { 1, 2, 3 } : new List<int> { 1, 2 };

        public string Language { get; set; }
        public bool FFUStatus { get; private set; }
        public int FFUSpeedValue { get; private set; }
        public bool FloodlightStatus { get; private set; }
        public bool SterilizingLampStatus { get; private set; }

        private static AxesComp Axes => ComponentsManager.Instance.ComponentDic[HXConstant.Component_Axes] as AxesComp;

        private int FirstArm => ArmIds[0];

        /// <summary>Homes the first arm: its channels' Z axes and its pump to 0, then X, Y and Z to the command's values.</summary>
        public HxResult Home(HomeMParam param)
        {
            AxisSet set = Axes.GetAxisSet(FirstArm);
            Axes.MoveAbsSingleSync(set.ZAxisNames.Append(set.S).ToArray(), new float[set.ZAxisNames.Length + 1]);
            return MoveArm(FirstArm, param.xAxisVal, param.yAxisVal, param.zAxisVal);
        }
        public HxResult HomeZ(int armId) => MoveArm(armId, null, null, 0f);
        public HxResult TestLanguage() => HxResult.Passed(Language);

        public HxResult Move(float x, float y, int armId) => MoveArm(armId, x, y, null);
        public HxResult MoveSafetyPosition(int armId, bool inPositionCheckEnable, float x, float y) => MoveArm(armId, x, y, 0f);
        public HxResult GripperRotate(float angle, int speed) { Axes.MoveTo("GripperRotate", angle, speed, true); return HxResult.Passed(); }
        public HxResult Shake(float speed, float time) => HxResult.Passed();
        public HxResult ShakerMove(float angle, int speed) { Axes.MoveTo("Shaker", angle, speed, true); return HxResult.Passed(); }

        public HxResult StatusLamp(int status) => HxResult.Passed();
        public HxResult Floodlight(int status, int id) { FloodlightStatus = status != 0; return HxResult.Passed(); }
        public HxResult SterilizingLamp(int status, int id) { SterilizingLampStatus = status != 0; return HxResult.Passed(); }
        public HxResult FFU(int status) { FFUStatus = status != 0; return HxResult.Passed(); }
        public HxResult FFUSpeed(int speed) { FFUSpeedValue = speed; return HxResult.Passed(); }

        /// <summary>The simulated air stands still.</summary>
        public HxResult Anemograph(int id) => Completed("0");
        /// <summary>Whether the thing named holds its item: a gripper ("Grip...", "Grab...") an object, else the channel (or arm) named a tip.</summary>
        public HxResult GetExistStatus(string name)
        {
            bool exists = name?.Contains("Gr") == true ? GrippersComp.Holding : TipsComp.IsMounted(name);
            return Completed(name + ": " + exists);
        }

        /// <summary>
        /// The deck: its surface lies 100 mm below the home of the Z axes (which count down from
        /// home), the liquid in its wells 20 mm above that.
        /// </summary>
        internal const float SurfaceHeight = 100f;
        internal const float LiquidHeight = 80f;

        public HxResult DistanceMeasure() => DistanceMeasure(null);

        /// <summary>
        /// Measures from the first arm's Z axis down to the deck's surface, once per point given:
        /// the distance comes back in the details, as the Z of the measured point (ParamOut) and in
        /// the sensor's data frame.
        /// </summary>
        public HxResult DistanceMeasure(UltrasonicMParam param)
        {
            float x = Axes.GetPosition("X"), y = Axes.GetPosition("Y" + FirstArm), distance = SurfaceHeight - Axes.GetPosition("Z" + FirstArm);
            ReadSensor.Write(x, y, distance);
            HxResult result = Completed(Enumerable.Repeat(distance.ToString(CultureInfo.InvariantCulture), Math.Max(1, param?.objectDividePointXVal.Length ?? 0)).ToArray());
            result.ParamOut = new Point3D(x, y, distance);
            return result;
        }

        /// <summary>Loads tips on the channels given (all the head's if none): the arm goes to the point and the channels hold tips.</summary>
        public HxResult LoadTip(LoadTipsMParam param) => MountTips(param.channelId, param.channelCount, true, MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal));
        public HxResult LoadTip(LoadTipsMParamWH param)
        {
            if (param == null) return HxResult.Passed();
            SetTipType(param.Axes, param.Type);
            return MountTips(Listed(param.channelId, param.TipIds), Given(param.channelCount, param.TipCount, param.ChannelCount), true,
                MoveArm(Given(param.armId, param.ArmNo, param.AxisSet?.ArmId ?? 0, param.Axes?.ArmId ?? 0, FirstArm), Given(param.xAxisVal, param.PosX, param.PositionX), Given(param.yAxisVal, param.PosY, param.PositionY),
                    Listed(param.zAxisVal, param.PosZ, param.PositionZ, param.Z).FirstOrDefault()));
        }
        public HxResult LoadTip(LoadTipsMParamSH param) => LoadTip((LoadTipsMParamWH)param);
        public HxResult UnloadTip(UnloadTipsMParam param) => MountTips(param.channelId, param.channelCount, false, MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal));
        public HxResult UnloadTip(UnloadTipsMParamWH param)
        {
            if (param == null) return HxResult.Passed();
            SetTipType(param.Axes, 0);
            return MountTips(Listed(param.channelId, param.TipIds), Given(param.channelCount, param.TipCount, param.ChannelCount), false,
                MoveArm(Given(param.armId, param.ArmNo, param.Axes?.ArmId ?? 0, FirstArm), Given(param.xAxisVal, param.PosX, param.PositionX), Given(param.yAxisVal, param.PosY, param.PositionY),
                    Listed(param.zAxisVal, param.PosZ, param.PositionZ, param.Z).FirstOrDefault()));
        }
        public HxResult UnloadTip(UnloadTipsMParamSH param) => UnloadTip((UnloadTipsMParamWH)param);

        /// <summary>The first value a screen set of the spellings a parameter has (0 if none).</summary>
        private static T Given<T>(params T[] values) => values.FirstOrDefault(value => !EqualityComparer<T>.Default.Equals(value, default));

        private static T[] Listed<T>(params T[][] values) => values.FirstOrDefault(value => value?.Length > 0) ?? new T[0];

        /// <summary>The channels a tip command names: those listed (numbered from 1; a 0 is a slot left unset), else the first
        /// count of them, else all the head's.</summary>
        private static IEnumerable<string> TipsOf(int[] channelIds, int count) =>
            (channelIds?.Any(id => id > 0) == true ? channelIds.Where(id => id > 0) : Enumerable.Range(1, count > 0 ? count : TipsComp.Channels.Count)).Select(id => "Tip" + id);

        /// <summary>Marks the channels as holding a tip or not.</summary>
        internal static HxResult MountTips(int[] channelIds, int count, bool mounted, HxResult result)
        {
            foreach (string tip in TipsOf(channelIds, count))
            {
                TipsComp.Mount(tip, mounted);
            }
            return result;
        }

        /// <summary>Draws the volume into (a negative one out of) each channel's tip; the arm's pump moves once, by the volume each took or gave.</summary>
        private static HxResult DrawTips(int armId, int[] channelIds, int count, float volume, HxResult result)
        {
            TipsComp.Draw(TipsOf(channelIds, count).SelectMany(TipsComp.ChannelsOf).ToList(), volume, armId == 0 ? 1 : armId);
            return result;
        }

        /// <summary>The arm a liquid command names: its armId, else the arm its axis set was chosen for (ArmIdU).</summary>
        private int ArmOf(int armId, AxisSet axes) => Given(armId, axes?.ArmIdU ?? 0, FirstArm);
        public HxResult Choice(ChoiceMParam param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal);
        public HxResult Choice(ChoiceMParamWH param) { if (param == null) return HxResult.Passed(); ReadTipType(param.Axes); return MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal); }
        public HxResult Choice(ChoiceMParamSH param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal.FirstOrDefault());
        public HxResult MultiChoice(ChoiceByArrayMParamSH param) => MoveArm(param.armId, param.xAxisVal.FirstOrDefault(), param.yAxisVal.FirstOrDefault(), param.zAxisVal.FirstOrDefault());
        /// <summary>Aspirates (dispenses) at the point: the channels' tips gain (lose) the volume, the plunger's travel where no volume is given.</summary>
        public HxResult Aspirate(AspirateMParam param) => DrawTips(param.armId, null, 0, param.pAxisVal, MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal));
        public HxResult Aspirate(AspirateMParamWH param) => DrawTips(ArmOf(param.armId, param.Axes), param.channelId, param.channelCount, Given(param.Vol, param.Volume, param.pAxisVal.FirstOrDefault()), MoveArm(ArmOf(param.armId, param.Axes), param.xAxisVal, param.yAxisVal, param.zAxisVal.FirstOrDefault()));
        public HxResult Aspirate(AspirateMParamSH param) => Aspirate((AspirateMParamWH)param);
        public HxResult Dispense(DispenseMParam param) => DrawTips(param.armId, null, 0, -param.pAxisVal, MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal));
        public HxResult Dispense(DispenseMParamWH param) => DrawTips(ArmOf(param.armId, param.Axes), param.channelId, param.channelCount, -Given(param.Volume, param.pAxisVal.FirstOrDefault()), MoveArm(ArmOf(param.armId, param.Axes), param.xAxisVal, param.yAxisVal, param.zAxisVal.FirstOrDefault()));
        public HxResult Dispense(DispenseMParamSH param) => Dispense((DispenseMParamWH)param);
        public HxResult AddLiquid(AddLiquidMParamSH param) => MoveArm(FirstArm, param?.xAxisVal.FirstOrDefault(), param?.yAxisVal.FirstOrDefault(), null);
        public HxResult Coating(CoatingMParam param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal);
        public HxResult Coating(CoatingMParamWH param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal.FirstOrDefault());
        public HxResult Coating(CoatingMParamSH param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal.FirstOrDefault());
        /// <summary>Picks at the point: the gripper holds the object; a place lets it go.</summary>
        public HxResult Pick(GripTransportMParam param) { GrippersComp.Holding = true; return MoveArm(FirstArm, param.xAxisVal, param.yAxisVal, param.zAxisVal); }
        public HxResult Place(GripTransportMParam param) { GrippersComp.Holding = false; return MoveArm(FirstArm, param.xAxisVal, param.yAxisVal, param.zAxisVal); }
        public HxResult PullAndPress(PullAndPressMParam param) => MoveArm(param.armId, param.xAxisVal + param.pull_offset_x, param.yAxisVal + param.pull_offset_y, param.zAxisVal + param.press_offset_z);
        public HxResult PullAndPress(PullAndPressMParamSH param) => MoveArm(param.armId, param.xAxisVal + param.pull_offset_x, param.yAxisVal + param.pull_offset_y, param.zAxisVal.FirstOrDefault() + param.press_offset_z);
        public HxResult OpenTubeCap(ScrewTubeCapMParam param) => MoveArm(FirstArm, param.xAxisVal, param.yAxisVal, param.zAxisVal);
        public HxResult CloseTubeCap(ScrewTubeCapMParam param) => MoveArm(FirstArm, param.xAxisVal, param.yAxisVal, param.zAxisVal);

        public HxResult Interrupt(int code, bool immediate = false, double timeout = 30) => HxResult.Passed();
        public HxResult Interrupt(InterruptType type, bool immediate) => Interrupt((int)type, immediate);

        public HxResult ADPXHome(int armId) => MoveArm(armId, 0f, null, null);
        public HxResult ADPYHome(int armId) => MoveArm(armId, null, 0f, null);
        public HxResult ADPZHome(int armId) => MoveArm(armId, null, null, 0f);
        public HxResult ADPSHome(int armId) { Axes.MoveTo(Axes.GetAxisSet(armId).S, 0f, 0, true); return HxResult.Passed(); }
        public HxResult GripperXHome(int armId) { Axes.MoveTo("GripperX", 0f, 0, true); return HxResult.Passed(); }
        public HxResult GripperYHome(int armId) { Axes.MoveTo("GripperY", 0f, 0, true); return HxResult.Passed(); }
        public HxResult GripperZHome(int armId) { Axes.MoveTo("GripperZ", 0f, 0, true); return HxResult.Passed(); }
        public HxResult GripperRotateHome(int armId) { Axes.MoveTo("GripperRotate", 0f, 0, true); return HxResult.Passed(); }

        /// <summary>The simulated machine raises no alarm, so a reset always succeeds.</summary>
        public HxResult ADPXAlarmReset(int armId) => HxResult.Passed();
        public HxResult ADPYAlarmReset(int armId, int[] channels = null) => HxResult.Passed();
        public HxResult ADPZAlarmReset(int armId, int[] channels = null) => HxResult.Passed();
        public HxResult ADPSAlarmReset(int armId, int[] channels = null) => HxResult.Passed();
        public HxResult ADPCAlarmReset(int armId, int[] channels) => HxResult.Passed();
        public HxResult GripperXAlarmReset(int armId) => HxResult.Passed();
        public HxResult GripperYAlarmReset(int armId) => HxResult.Passed();
        public HxResult GripperZAlarmReset(int armId) => HxResult.Passed();
        public HxResult GripperRotateAlarmReset(int armId) => HxResult.Passed();
        public HxResult GripperGrabAlarmReset(int armId) => HxResult.Passed();
        /// <summary>The layout of the simulated machine's deck and arms.</summary>
        public int RowCount { get; set; } = 2;
        /// <summary>The machine's columns; on the NucleicAcid_1 one an arm, its two.</summary>
        public int ColumnCount { get; set; } = global::DriverManager.SimulatedAxes.Device == "NucleicAcid_1" ? 2 : 3;
        public int PlateRowCount { get; set; } = 2;
        public int PlateColCount { get; set; } = 3;
        public int SimplifiedMode { get; set; } = 1;
        public int ForMovePoints { get; set; } = 6;
        public List<int> HighPlates { get; set; } = new List<int>();
        public bool IsSimulate { get; set; }
        public bool XAxisReverse { get; set; }
        public bool ReverseX { get; set; }
        public float PitchX { get; set; } = 9f;
        public float PitchY { get; set; } = 9f;
        public float[] StackHeightOfEveryLayer { get; set; } = new float[64];
        public float[] TipsTouchPlatePos { get; set; } = new float[64];
        public float[] ZoffsetPosz { get; set; } = new float[64];
        public Dictionary<int, int> ReplacePlateNo { get; set; } = new Dictionary<int, int>();

        public float GlobalSpeed { get; set; } = 100f;
        public bool IsRunning { get; private set; }

        /// <summary>Plate and pitch positions the screens set, by plate name.</summary>
        public Dictionary<string, Point3D> PlatePositions { get; } = new Dictionary<string, Point3D>();

        public SignalObject SignalObj { get; } = new SignalObject();

        public event SignalChangedEventHandler SignalChanged;
        public event SignalChangedEventHandler SignalChange { add => SignalChanged += value; remove => SignalChanged -= value; }

        /// <summary>Loads the instrument configuration; the simulated one is already loaded.</summary>
        public HxResult OfflineLoad() => HxResult.Passed();

        /// <summary>The kind of controller board; the simulated machine has board 2, whose two
        /// arms are the heads, the first two ArmIds.</summary>
        public int JudgeCPU() => 2;

        /// <summary>Starts the engine and homes the first arm (see Home(HomeMParam)).</summary>
        public HxResult Home()
        {
            Initialize();
            return Home(new HomeMParam());
        }

        public void Start() => IsRunning = true;

        public void Stop() => IsRunning = false;

        public void GrippersInit()
        {
        }

        public void GlobalSpeedSize(float speed) => GlobalSpeed = speed;

        public void TriggerChanel(bool on)
        {
            SignalChanged?.Invoke(this, new SignalChangedEventArgs());
        }

        public bool PlatePos(string plateNo, Point3D point, object rows, object columns, int armId, int rowCount, int columnCount, float pitchX, float pitchY)
        {
            PlatePositions[plateNo] = point;
            return true;
        }

        public bool OrderItemPitch(string plateNo, Point3D point, int armId, int posIndex, int pitch, string cell, bool checkPitch, bool apply, float pitchX, float pitchY)
        {
            PlatePositions[plateNo + "/" + posIndex] = point;
            return true;
        }

        /// <summary>Runs one station step (load tips, choice, unload tips, ultrasonic measure) and leaves its outcome in result.</summary>
        public void Run(object parameters, HxResult result)
        {
            HxResult done = parameters is LoadTipsMParamWH load ? LoadTip(load)
                : parameters is ChoiceMParamWH choice ? Choice(choice)
                : parameters is UnloadTipsMParamWH unload ? UnloadTip(unload)
                : parameters is UltrasonicMParam ultrasonic ? DistanceMeasure(ultrasonic)
                : HxResult.Passed();
            result.Result = done.Result;
            result.Details = done.Details;
            result.ParamOut = done.ParamOut;
        }

        /// <summary>Runs the loaded method; it succeeds.</summary>
        public void Run(HxResult result)
        {
            result.Result = ResultType.Pass;
        }

        /// <summary>The model as the engine names it when selecting or inserting equipment.</summary>
        public ModelType Model => ModelType;
        public ModelType ModelSelect => ModelType;

        public ModelType InsertEquipmentType()
        {
            return ModelType;
        }

        /// <summary>The simulated machine's two arms and its board of plates.</summary>
        public int PlateNum { get; set; } = 6;
        public int Qty { get; set; } = 1;
        public int PipeBarPerNum { get; set; } = 6;
        public int PCRPlateMax { get; set; } = 6;
        public int PCRPlateNumber { get; set; } = 1;
        public int BoardRowCount { get; set; } = 2;
        public int BoardColumnCount { get; set; } = 3;

        /// <summary>Offsets by arm or plate number; the simulated board has none.</summary>
        public float[] PipeTouchPos { get; set; } = new float[64];
        public float[] LPosOffsetZ { get; set; } = new float[64];
        public int PipeTouchSpeed { get; set; } = 100;
        public int PipeTouchAcc { get; set; } = 100;
        public float YPosCompensate { get; set; } = 9f;
        public float HoleColumnOffset { get; set; } = 9f;
        public bool YPosCompensateEnable { get; set; }

        /// <summary>The engine's device handle for bus calls; the simulated machine is device 0.</summary>
        public static explicit operator int(MethodAction action)
        {
            return 0;
        }

        /// <summary>The engine read as a flag (NucleicAcid_2's X jog): whether its X is reversed.</summary>
        public static implicit operator bool(MethodAction action) => action.IsReverse;

        public HxResult Reset()
        {
            return Home(new HomeMParam());
        }

        /// <summary>Transfers with the gripper: it goes to the command's point.</summary>
        public HxResult Transfer(GripTransportMParam param) => GripTransportMove(param);

        /// <summary>Switches an ADP amplifier; value gets its reading.</summary>
        public HxResult ADPAmp(int amplifier, bool on, ref uint value)
        {
            value = 0;
            return HxResult.Passed();
        }

        /// <summary>Checks the arm's channels for tips: whether any holds one; 0 is the engine's success code.</summary>
        public int ADPCheckTip(int armId, ref bool hasTips, int[] channels = null)
        {
            hasTips = TipsComp.IsMounted("Arm" + armId);
            return 0;
        }

        public HxResult LoadTips(LoadTipsMParamWH param) => LoadTip(param);

        public HxResult UnloadTips(UnloadTipsMParamWH param) => UnloadTip(param);

        public HxResult ChoiceTIps(ChoiceMParamWH param)
        {
            return HxResult.Passed();
        }

        public HxResult Ultrasonic(UltrasonicMParam param)
        {
            return HxResult.Passed();
        }


        public void InitSystem()
        {
            Initialize();
        }

        public float RatioSpeed { get; set; } = 30f;
        public bool IsDialogShowing { get; set; }

        /// <summary>Moves end at once on the simulated machine, so nothing is left to stop.</summary>
        public void StopMove()
        {
        }

        /// <summary>Axis directions of the simulated machine.</summary>
        public bool YAxisForward { get; set; } = true;
        public bool IsReverseZ { get; set; }
        public bool XIsPositive { get; set; } = true;
        public bool YIsPositive { get; set; } = true;

        /// <summary>Layout of the simulated deck: plates, layers, tips and their steps.</summary>
        public int LayerCount { get; set; } = 1;
        public int TeachLabwareIndex { get; set; } = 1;
        public int TipCount { get; set; } = 2;
        public int TipPosCount { get; set; } = 4;
        public int PlateLayerCount { get; set; } = 1;
        public int PlateLayerItemsCount { get; set; } = 6;
        public float StartReductions { get; set; } = 9f;
        public float YStartReductions { get; set; } = 9f;
        public int SPEED_LEVEL { get; set; } = 100;
        public int ACC_SPEED_LEVEL { get; set; } = 100;
        public float[] PLATE_Z_INTERVAL { get; set; } = new float[64];
        public float[] Z { get; set; } = new float[64];

        public int GetRowCount() => PlateLayerCount;

        public int GetColumnCount() => PlateLayerItemsCount;

        private readonly Dictionary<int, int> tipTypes = new Dictionary<int, int>();

        /// <summary>Reads whether an arm holds a tip; 0 is success.</summary>
        public int ADPCheckTip(int armId, out bool hasTip, int tipsType)
        {
            hasTip = false;
            return ADPCheckTip(armId, ref hasTip);
        }

        private void SetTipType(AxisSet axes, int type)
        {
            lock (tipTypes)
            {
                tipTypes[ArmIds[0]] = type;
            }

            if (axes != null)
            {
                axes.TipsType = type;
            }
        }

        public HxResult GetHead(int index, AxisSet axes) => HxResult.Passed();

        public HxResult VisionFirstLoadTip(int index, AxisSet axes) => HxResult.Passed();

        public HxResult LiquidGetTip(int index, AxisSet axes) => HxResult.Passed();

        public HxResult MechGetHead(AxisSet axes) => HxResult.Passed();

        public HxResult MechSetHead(AxisSet axes) => HxResult.Passed();

        public HxResult MachineGetHead(AxisSet axes, int index) => HxResult.Passed();

        public HxResult Overturn(AxisSet axes) => HxResult.Passed();

        public HxResult GrabHeadPlate(int armId, AxisSet axes) => HxResult.Passed();

        public HxResult ReleaseHeadPlate(int armId, AxisSet axes) => HxResult.Passed();

        public HxResult LoadTips400(LoadTipsMParamWH param) => LoadTip(param);

        public HxResult Ultrasonic400(UltrasonicMParam param) => HxResult.Passed();

        public HxResult Choice400(ChoiceMParamWH param) => HxResult.Passed();

        public HxResult UnloadTips400(UnloadTipsMParamWH param) => UnloadTip(param);
        /// <summary>The T200 screen's layout of the simulated machine: racks, columns, groups and offsets.</summary>
        public int RackCount { get; set; } = 1;
        public int ColCount { get; set; } = 6;
        public int UnitRow { get; set; } = 2;
        public int UnitColumn { get; set; } = 6;
        public int GroupCount { get; set; } = 1;
        public int GroupPlate { get; set; } = 6;
        public float CoordinateOffsetNum { get; set; }
        public float ZTravelTipSpacing { get; set; }
        public bool ZDownDirection { get; set; }
        public bool IsInverted { get; set; }
        public float[] PlateHeights { get; set; } = new float[7];
        public object ZLocationDeviationList { get; set; } = new float[7];
        public List<KeyValuePair<int, string>> ArmSns { get; } = new List<KeyValuePair<int, string>> { new KeyValuePair<int, string>(1, "SIM-1"), new KeyValuePair<int, string>(2, "SIM-2") };
        public int[] GripperIds { get; set; } = { 1 };
        public float determinePostSpeed { get; set; } = 100f;
        public float assistMoveSpeed { get; set; } = 100f;
        public ArmsComp ArmsComp { get; } = new ArmsComp();
        public GrippersComp Grippers { get; } = new GrippersComp();
        public List<PositionCoordInfo> CalibPoints { get; } = new List<PositionCoordInfo>();
        public SensorReading ReadSensor { get; } = new SensorReading();

        public event EventHandler<SignalChangedEventArgs> SignalReceived;

        /// <summary>Drops the tips of the arm.</summary>
        public void ADPDropTip(int armId, int[] calibType) => TipsComp.Mount("Arm" + armId, false);

        public void Close()
        {
            IsInitialized = false;
        }

        /// <summary>The simulated machine keeps its parameters in memory, so there is nothing to reload.</summary>
        public void LoadParameters()
        {
        }

        /// <summary>Enables (connects) or disables the engine: the one connection state its ToString shows.</summary>
        public void SetEnable(bool enable) => IsInitialized = enable;
        public void SetGlobalSpeed(float speed) => GlobalSpeed = speed;
        public float GlobalSpeedGet() => GlobalSpeed;
        public void Directive(bool on) { }
        public float GetRValueFromJsonValue() => 0f;
        public float GetPlateWidthFromJsonValue() => 0f;

        /// <summary>Runs a module command of the engine; the simulated machine carries it out at once.</summary>
        public void CallFunction(ref int lastError, int arm, int slave, int command, object param)
        {
            lastError = 0;
        }

        /// <summary>The model whose coordinates the screens load.</summary>
        public ModelType SelectedModel { get; set; } = ModelType.Simulate;
        public string LabwareName { get; set; } = string.Empty;

        public float Global_JogSpeed { get; private set; } = 50f;
        public void SetSpeedGlobal(float speed) => Global_JogSpeed = speed;

        public float Axis_Z1_Speed { get; set; } = 100f;
        public float Axis_Z1_Acc { get; set; } = 100f;
        public bool IsReverse { get; set; }
        public bool IsXReverse { get; set; }
        public bool IsYReverse { get; set; }

        /// <summary>The plate grid: cells per row and rows, their pitches and directions, each cell's height by its 1-based number.</summary>
        public int XKWZCount { get; set; } = 3;
        public int YKWZCount { get; set; } = 2;
        public float XJZ { get; set; } = 9f;
        public float YJZ { get; set; } = 9f;
        public bool XIncrease { get; set; }
        public bool YIncrease { get; set; }
        public float[] YPositions { get; set; } = new float[100];
        public int GetLengthX() => XKWZCount;
        public int GetLengthY() => YKWZCount;
        public int GetMaxCol() => XKWZCount;
        public int GetMaxRow() => YKWZCount;

        public float[] SytemPara { get; set; } = new float[100];

        public void StartMethodAction()
        {
            IsRunning = true;
            SignalChanged?.Invoke(this, new SignalChangedEventArgs { Name = nameof(IsRunning), Value = true });
        }

        public void EmergencyStop()
        {
            IsRunning = false;
        }

        public void UpdateModelCoordinates(bool increase) { }

        public HxResult Move(ChoiceMParamWH param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal);
        public HxResult UnLoadTips(UnloadTipsMParamWH param) => UnloadTip(param);
        public HxResult GripTransport(GripTransportMParam param) => HxResult.Passed();

        /// <summary>Checks a move of the axis before it starts; the simulated machine has no obstacles.</summary>
        public bool MovePreCheck(string axis, string component, float[] range, int mode, float step, bool checkZ, bool checkR) => true;

        /// <summary>The simulated machine's number, speed and labware as the X9 screen reads them.</summary>
        public int MachineIDNum { get; set; } = 1;

        public int Lattices { get; set; } = 1;
        public int PlateLayer { get; set; } = 1;
        public int PlateRow { get; set; } = 4;
        public bool PlateIsLeftTopFirstPlace { get; set; }
        public float PlateColSpace { get; set; } = 9f;
        public float PlateRowSpace { get; set; } = 9f;
        public float XUnitPlateSpaceMM { get; set; } = 9f;
        public float YUnitPlateSpaceMM { get; set; } = 9f;
        public float[] PlateHeightOffset { get; set; } = new float[64];
        public float[] ArmOffsetValue { get; set; } = new float[64];

        public bool[] hasTips { get; set; } = new bool[4];
        public bool undoIsChecked { get; set; }
        public TipManagerX9 mccTipManagerX9 { get; set; } = new TipManagerX9();

        public void SetMaster()
        {
        }

        public static bool PitchCheckAndApply(string moveKey, DriverLibrary.Point3D point, object checkParam, object applyParam, int armId, float xSpace, float ySpace, float xPitch, float yPitch) => true;

        /// <summary>Guides the arm to the point, with the X/Y offsets added.</summary>
        public static bool GuideMove(string moveKey, DriverLibrary.Point3D point, int armId, int nozzle, int mode, string labware, bool withTips, bool isWaste, float xOffset, float yOffset)
            => MoveArm(armId, point.X + xOffset, point.Y + yOffset, point.Z).Result == ResultType.Pass;


        // Members of the engine that the X5 screen calls. The simulated machine stores what is
        // set and carries out every command at once.
        public ModelType MachineType { get; set; } = ModelType.Simulate;
        /// <summary>The positions of a plate (X5); on the NucleicAcid_1 device the plates its list shows, one a row of its grid (RowCount).</summary>
        public int PositionCount { get; set; } = global::DriverManager.SimulatedAxes.Device == "NucleicAcid_1" ? 2 : 1;
        public int ArmAxisIndex1 { get; set; } = 4;
        public float[] CreateTipsTouchPlatePos { get; set; } = new float[16];
        public float TipsTouchSpeed { get; set; } = 100f;
        public bool IsXReversed { get; set; }
        public bool IsYReversed { get; set; }
        public bool IsYAxisReversed { get; set; }
        public float XPitch { get; set; } = 9f;
        public float YPitch { get; set; } = 9f;
        public float[] HeightOffsets { get; set; } = new float[16];
        public int GroupHead { get; set; }
        public CommonAction CommonInstance { get; } = new CommonAction();

        public HxResult Init() => Initialize();

        public int GetMaxNumber() => RowCount;
        public int GetSubPoolVert() => ColumnCount;
        public int getStationRow() => ColumnCount;
        public int getStationNum() => RowCount;

        public void CloseDevice()
        {
            IsInitialized = false;
        }

        public void SetSpeedRatio(float ratio)
        {
            GlobalSpeed = ratio;
        }

        /// <summary>Moves the magnet up (its axis to 0) or down (to its lower end).</summary>
        public void MagentMove(bool up)
        {
            HXAxis magnet = Axes.GetAxis(AxisType.MagnetZ.ToString());
            magnet.CurPos = up ? 0f : magnet.MaxLimit;
        }

        /// <summary>One controller of each kind, numbered in order.</summary>
        public System.Collections.Generic.List<AxesId> GetAxesIds()
        {
            return new System.Collections.Generic.List<AxesId>
            {
                new AxesId { Id = (int)AxesType.CP, IocId = 1 },
                new AxesId { Id = (int)AxesType.SP, IocId = 2 },
                new AxesId { Id = (int)AxesType.SG, IocId = 3 },
                new AxesId { Id = (int)AxesType.GM, IocId = 4 },
            };
        }

        /// <summary>The machines are the components the registry holds.</summary>
        public System.Threading.Tasks.Task<global::DriverManager.AxesComp> CreateAxesMachineAsync(int axesIocId, int tipsIocId)
        {
            return System.Threading.Tasks.Task.FromResult(Component<global::DriverManager.AxesComp>("Axes"));
        }

        public System.Threading.Tasks.Task<global::DriverManager.TipsComp> CreateTipsMachineAsync(int tipsIocId)
        {
            return System.Threading.Tasks.Task.FromResult(Component<global::DriverManager.TipsComp>("Tips"));
        }

        public System.Threading.Tasks.Task<global::DriverManager.GrippersComp> CreateGrippersMachineAsync(int grippersIocId, int motorIocId)
        {
            return System.Threading.Tasks.Task.FromResult(Component<global::DriverManager.GrippersComp>("Grippers"));
        }

        public System.Threading.Tasks.Task<global::DriverManager.GripperMotorComp> CreateGripperMotorMachineAsync()
        {
            return System.Threading.Tasks.Task.FromResult(Component<global::DriverManager.GripperMotorComp>("GripperMotor"));
        }

        private static T Component<T>(string key) where T : class
        {
            return global::DriverLibrary.Singleton<global::DriverManager.DriverLibrary.ComponentsManager>.Instance.ComponentDic[key] as T;
        }

        /// <summary>Moves the transport gripper to the command's point: X, its front/back (Y), up/down (Z) and rotation (R).</summary>
        public HxResult GripTransportMove(GripTransportMParam param) => MoveGripper(param.PositionX, param.PositionY, param.PositionZ, param.PositionR);

        private static HxResult MoveGripper(float x, float y, float z, float r)
        {
            AxisSet set = Axes.GetAxisSet(1);
            Axes.MoveAbsSingleSync(new[] { set.X, set.CrossAxis, set.CommonZAxisName, set.RZAxisName }, new[] { x, y, z, r }, 100, true);
            return Completed();
        }

        // Tip commands of the simulated machine: each is carried out at once.

        /// <summary>The system settings of the simulated machine are its defaults.</summary>
        public HxResult GetSystemINI() => HxResult.Passed();
        public string GetSystemType() => ModelType.ToString();
        /// <summary>One pipetting head of eight channels.</summary>
        public int GlobalHead { get; set; } = 1;
        public int GetSystemHead() => 8;
        public bool QuitSignal { get; set; }
        public void StopAllThread_LSRMI() => QuitSignal = true;
        public void RecordScript(bool start) { }
        public void DoSaveExcel() { }
        public HxResult FitPlane_Point2P435(float speed) => HxResult.Passed();
        public System.Threading.Tasks.Task<HxResult> CAL_Trace_V12() => System.Threading.Tasks.Task.FromResult(HxResult.Passed());
        public System.Threading.Tasks.Task<HxResult> F_Wipe_Multi_L() => System.Threading.Tasks.Task.FromResult(HxResult.Passed());
        /// <summary>The loaded method runs to its end at once.</summary>
        public HxResult Run() => Completed();

        /// <summary>The plate deck of the simulated machine: 3 x 2 plates, 127.76 x 85.48 mm apart, all at one height (offsets by plate number, up to the eight channels' plates).</summary>
        public int XPlateNum { get; set; } = 3;
        public int YPlateNum { get; set; } = 2;
        public float PlateXSpace { get; set; } = 127.76f;
        public float PlateYSpace { get; set; } = 85.48f;
        public float[] PlateZOffset { get; set; } = new float[9];
        public bool GetXReverse() => false;
        public bool GetYReverse() => false;
        /// <summary>One row of 8 tips, 9 mm apart; every tip is of one length.</summary>
        public int TipCountPerRow { get; set; } = 8;
        public int TipCountPerCol { get; set; } = 1;
        public float TipPitchX { get; set; } = 9f;
        public float TipPitchY { get; set; } = 9f;
        public float[] TipLength { get; set; } = new float[97];
        /// <summary>The simulated device's axes are all in place.</summary>
        public bool CheckAxis(DeviceType device, bool home) => true;
        /// <summary>The simulated machine has no extra stage.</summary>
        public bool ExistStage(string name) => false;
        /// <summary>Checks the tip's liquid sensor of the arm: it senses liquid. 0 is success.</summary>
        public int ADPCheckTip(long armId, ref bool triggered, int[] channels)
        {
            triggered = Axes.GetPosition("Z" + armId) >= LiquidHeight;
            return 0;
        }

        public int ADPReset(long armId) => 0;
        /// <summary>The tip-hit calibration in use; none until the screen sets one.</summary>
        public HitTipsCalibrateStrategy HitTipsCalibrate { get; set; }
        public DeviceControl m_deviceControl { get; } = new DeviceControl();
        /// <summary>The racks and layouts of the simulated deck.</summary>
        public List<TipsAndPlateConfig> TipsAndPlateConfigs { get; } = new List<TipsAndPlateConfig> { new TipsAndPlateConfig { Name = "Tips96" } };
        public List<DeckLayoutConfig> DeckLayoutConfigs { get; } = new List<DeckLayoutConfig> { new DeckLayoutConfig { Name = "Plate96" } };

        // Members that the Lite200 screen calls: its configuration, deck grid, simulation switch,
        // language lookups and the WH tip load, choice and unload.
        public EngineCfgInfo CfgInfo { get; } = new EngineCfgInfo();
        public float CURVE_FAST_SPEED { get; set; } = 100f;
        public int HandCount { get; set; } = 2;
        public int SensorCount { get; set; } = 3;
        /// <summary>The labware on the simulated deck: six plates.</summary>
        public List<string> LabWareData { get; } = Enumerable.Range(1, 6).Select(i => "Plate" + i).ToList();
        public int XCount { get; set; } = 3;
        public int YCount { get; set; } = 2;

        /// <summary>Switches the simulation off (true) or on (false).</summary>
        public void CloseSimulate(bool close) => IsSimulate = !close;

        /// <summary>A text of the language files, which no file here holds.</summary>
        public string SearchLanguageResource(string key) => "Message " + key;

        public HxResult LoadTipsMWH(LoadTipsMParamWH param) => LoadTip(param);

        public HxResult ChoiceMWH(ChoiceMParamWH param) => Choice(param);

        public HxResult UnloadTipsMWH(UnloadTipsMParamWH param) => UnloadTip(param);
        /// <summary>Whether the DNA head's X jog runs in the X axis's own direction (NucleicAcid_1's X+ moves +1, as
        /// its other head's does); on the simulated machine it does.</summary>
        public bool QnLR4KJ33c { get; set; } = true;
        /// <summary>Switches the wash trough's pump; the simulated trough needs nothing more.</summary>
        public void Wash(bool isOn) { }
        /// <summary>The plate deck: rows and columns of plates (the NucleicAcid_1 screen's two plates, one a row).</summary>
        public int PlateRows { get; set; } = 2;
        public int PlateColumns { get; set; } = 1;
        public int PlateColumnCount { get; set; } = 1;
        /// <summary>Releases the machine: it stops.</summary>
        public void Dispose() => Stop();

        /// <summary>The mRNA screen's device settings: axes, taught positions and directions.</summary>
        public int CheckDeviceAxesCount() => ArmIds.Count;
        public int CheckDevicePositionCount() => PlateCount;
        public bool CheckDeviceXDirection() => IsXAxisForward;
        public DeviceType DeviceType { get; set; }
        public string TeachLabwareName { get; set; } = string.Empty;
        public int GridAmountTipsPerRow { get; set; } = 12;
        public int GridAmountTipsPerColumn { get; set; } = 8;
        public bool IsEnableAgainstCollision { get; set; }
        public bool IsEnableReSet { get; set; }
        public bool IsXAxisForward { get; set; } = true;
        public bool IsYAxisForward { get; set; } = true;
        public bool IsYDirectionPositive { get; set; } = true;
        public bool TipsRowReversed { get; set; }
        public bool TipsColumnReversed { get; set; }
        public float TipsNumRowSpacing { get; set; } = 9f;
        public float TipsNumColumnSpacing { get; set; } = 9f;
        public float[] TipsZOffsets { get; set; } = new float[97];
        public Dictionary<int, PlateInfo> PlateCalibrationInfo { get; } = new Dictionary<int, PlateInfo>();
        public int getHangChannelNum() => GridAmountTipsPerRow;
        public int getHangChannelRow() => GridAmountTipsPerColumn;

        /// <summary>The link to the device, as the status line shows it.</summary>
        public string GetConnectInfo() => IsConnected ? "Connected" : "Disconnected";

        /// <summary>True once the main control has been reached.</summary>
        public bool IsConnected { get; set; }

        /// <summary>Pauses the running commands; the simulated ones have already ended.</summary>
        public void SetPause(bool pause) { }

        public void SetSpeed(float speed) => GlobalSpeed = speed;

        /// <summary>Drives the arm to a plate's origin: its axes at the point.</summary>
        public bool RunTheOrigin(string plateName, Point3D origin, object first, object second, int armId, bool againstCollision, bool reset, float verticalOffset, float defaultVerticalOffset)
        {
            return MoveArm(armId, origin.X, origin.Y, origin.Z).Result == ResultType.Pass;
        }

        /// <summary>Drives the arm to a well of a plate: its axes at the point.</summary>
        public bool RunTheWell(string plateName, Point3D position, int armId, int column, int rows, int cols, bool againstCollision, bool reset, float xOffset, float yOffset)
        {
            return MoveArm(armId, position.X, position.Y, position.Z).Result == ResultType.Pass;
        }

        /// <summary>Gives an arm's axis group the tip type the arm holds, as the driver reports it.</summary>
        private void ReadTipType(AxisSet axes)
        {
            if (axes != null)
            {
                lock (tipTypes) axes.TipsType = tipTypes.TryGetValue(ArmIds[0], out int type) ? type : 0;
            }
        }

        // Settings the Elisa screen reads: six plate positions in 3 columns and 2 rows, one
        // point a plate, 9 mm apart.
        public bool IsZReverse { get; set; }
        public ElisaMachineInfo Info { get; } = new ElisaMachineInfo();
        public int Columns { get; set; } = 3;
        public int Rows { get; set; } = 2;
        public float ColumnPitch { get; set; } = 9f;
        public float RowPitch { get; set; } = 9f;
        public float ColumnGap { get; set; } = 9f;
        public float RowGap { get; set; } = 9f;
        public int PointCountPerPlate { get; set; } = 1;
        /// <summary>The height of each point, by point number from 1.</summary>
        public float[] PointHeights { get; set; } = new float[64];
        /// <summary>The lowest Z of each position, by position number from 1.</summary>
        public float[] LimitPosMin { get; set; } = new float[64];
        public int ClumpNumber { get; set; } = 1;
        public int LiqNumber { get; set; } = 2;
        public event SignalChangedEventHandler DOutputChanged;

        // Members the nucleic-acid screen 2 calls: its settings, signals and tip commands.
        public ModelType getModelType() => ModelType;
        public float getGlobalSpeed() => GlobalSpeed;
        public int getPlateCount() => PlateCount;
        public string getLabwareName() => LabwareName;

        public void RegisteSignalUpdateHandler(SignalChangedEventHandler handler) => SignalChanged += handler;
        public void UnRegisteSignalUpdateHandler(SignalChangedEventHandler handler) => SignalChanged -= handler;

        /// <summary>Whether a method action is running.</summary>
        public bool IsActionRuning() => IsRunning;

        /// <summary>Alarm codes are looked up while the search is on; the simulated machine raises none.</summary>
        public void AlarmCodeSearch(bool on = false) { }

        public HxResult StiffnessLoadTips(LoadTipsMParamSH param) => LoadTip(param);
        public HxResult StiffnessUnLoadTips(LoadTipsMParamSH param) => MountTips(param.channelId, param.channelCount, false, MoveArm(param.armId, param.xAxisVal, param.yAxisVal, 0f));

        /// <summary>A grip transport: the gripper goes to the place given.</summary>
        public HxResult GripTransportM(GripTransportMParam param) => MoveArm(FirstArm, param.PositionX, param.PositionY, param.PositionZ);

        /// <summary>The arms by their id.</summary>
        public ArmTable Arms => new ArmTable(this);

        public class ArmTable
        {
            private readonly MethodAction owner;

            public ArmTable(MethodAction owner)
            {
                this.owner = owner;
            }

            public Arm this[int armId] => new Arm(owner, armId);
        }

        /// <summary>One arm's tip commands.</summary>
        public class Arm
        {
            private readonly MethodAction owner;

            public Arm(MethodAction owner, int armId)
            {
                this.owner = owner;
                ArmId = armId;
            }

            public int ArmId { get; }

            public HxResult LoadTips(LoadTipsMParamWH param) => owner.LoadTip(param);
            public HxResult ChoiceTip(ChoiceMParamWH param) => owner.Choice(param);
            public HxResult UnLoadTips(UnloadTipsMParamWH param) => owner.UnloadTip(param);
        }

        /// <summary>The site an arm reaches in a region (across the deck or in its own area), a height above it.</summary>
        public LocatedSite GetArmAcrossLocatedSite(int armId, int region, float height) => new LocatedSite { ArmId = armId, Region = region.ToString(), Hole = 1, Height = height };
        public LocatedSite GetArmLocatedSite(int armId, int region, float height) => new LocatedSite { ArmId = armId, Region = region.ToString(), Hole = 1, Height = height };

        /// <summary>The station type of the simulated machine; it names the position file.</summary>
        public string State { get; set; } = "Standard";
        public int SiteCount { get; set; } = 1;
        public float[] TipBoxHeights { get; set; } = new float[64];
        public bool IsLiquidDetect { get; set; }
        public bool IsPressureDetect { get; set; }
        public bool XAxisForward { get; set; } = true;

        /// <summary>The oven's gates, covers and carrier hands, open (true) or closed, by number.</summary>
        public Dictionary<string, bool> OvenParts { get; } = new Dictionary<string, bool>();
        public float OvenTemperature { get; set; } = 25f;
        public float CarrierTemperature { get; set; } = 25f;
        public int CarrierPosition { get; set; }

        /// <summary>Opens (direction 1) or closes (0) the part.</summary>
        public HxResult ControlOvenPart(string part, int number, int direction)
        {
            OvenParts[part + number] = direction == 1;
            return HxResult.Passed();
        }

        /// <summary>The direction that opens a part when it is closed, and closes it when open.</summary>
        public int GetOpenDirection(string part, int number) => OvenParts.TryGetValue(part + number, out bool open) && open ? 0 : 1;

        public HxResult MoveCarrier(int position)
        {
            CarrierPosition = position;
            return HxResult.Passed();
        }

        /// <summary>Moves the arm over the plate's point, with the X/Y offsets added.</summary>
        public bool PlateMove(string resourceId, DriverLibrary.Point3D point, object beforeMove, object afterMove, int armId, bool liquidDetect, bool pressureDetect, float offsetX, float offsetY)
        {
            return MoveToPoint(armId, point.X + offsetX, point.Y + offsetY, point.Z);
        }

        /// <summary>Moves one channel of the arm over the plate's point, with the X/Y offsets added.</summary>
        public bool PlateMoveChannel(string resourceId, DriverLibrary.Point3D point, int armId, int channel, int row, string mode, bool liquidDetect, bool pressureDetect, float offsetX, float offsetY)
        {
            return MoveToPoint(armId, point.X + offsetX, point.Y + offsetY, point.Z);
        }

        private bool MoveToPoint(int armId, float x, float y, float z)
        {
            DriverManager.AxesComp axes = DriverManager.AxesComp.Instance;
            DriverLibrary.AxisSet set = axes.GetAxisSet(armId);
            return axes.MoveTo(set.X, x, 100, true) && axes.MoveTo(set.Y, y, 100, true) && axes.MoveTo(set.Z, z, 100, true);
        }
    }

    public class SensorReading
    {
        public byte[] CommunicationData { get; } = new byte[64];

        /// <summary>
        /// Puts a measured point in the data frame: after a 2-byte entry for each material on the
        /// deck, X, Y and Z as 4-byte tenths of a mm (the three turns after them stay 0).
        /// </summary>
        internal void Write(float x, float y, float z)
        {
            int start = 2 * DeckConfig.DeviceLigntTubeBox.Count;
            BitConverter.GetBytes((int)(x * 10)).CopyTo(CommunicationData, start);
            BitConverter.GetBytes((int)(y * 10)).CopyTo(CommunicationData, start + 4);
            BitConverter.GetBytes((int)(z * 10)).CopyTo(CommunicationData, start + 8);
        }
    }


    public class PlateOffsets
    {
        public float VerticalOffset { get; set; }
        public float DefaultVerticalOffset { get; set; }
    }

    public class ElisaMachineInfo
    {
        public int ElisaLoadedPlateCount { get; set; } = 1;
        public ElisaIncubConfig IncubConfig { get; } = new ElisaIncubConfig();
    }

    public class ElisaIncubConfig
    {
        public int ElisaContainerQty { get; set; } = 6;
    }

    /// <summary>A calibrated plate: its deck positions, the X/Y offset at each, and the names of its points.</summary>
    public class PlateInfo
    {
        public int[] Positions { get; set; } = new int[0];
        public PlateOffset[] Offsets { get; set; } = new PlateOffset[0];
        public string[] PositionNames { get; set; } = new string[0];

        /// <summary>The plate's measured vertical offsets.</summary>
        public List<PlateOffsets> Data2 { get; } = new List<PlateOffsets> { new PlateOffsets() };
    }

    public class PlateOffset
    {
        public float X { get; set; }
        public float Y { get; set; }
    }
}
