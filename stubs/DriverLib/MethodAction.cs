// Stand-in for the robot driver's engine (DriverLib.Engine.MethodAction): a simulated machine
// whose commands succeed at once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DriverManager;
using DriverManager.DriverLibrary;

namespace DriverLib.Engine
{
    public class MethodAction : MachineBase
    {
        public static MethodAction Instance { get; } = new MethodAction();

        /// <summary>The simulated machine is of no real model.</summary>
        public ModelType ModelType { get; set; } = ModelType.Simulate;

        /// <summary>Plate magazines and plates in each, as the simulated machine is set up.</summary>
        public int DeviceCount { get; set; } = 1;
        public int PlateCount { get; set; } = 6;

        public bool IsInitialized { get; private set; }

        public HxResult Initialize()
        {
            IsInitialized = true;
            return HxResult.Passed();
        }

        public string ConnectStatus => IsInitialized ? "Connected" : "Not connected";

        /// <summary>The powder in each plate slot of the simulated machine; none is loaded yet.</summary>
        public List<string> CurPowder { get; set; }

        public MethodAction()
        {
            CurPowder = new List<string>(new string[PlateCount]);
        }
        /// <summary>The simulated machine has two arms.</summary>
        public List<int> ArmIds { get; } = new List<int> { 1, 2 };

        public string Language { get; set; }
        public bool FFUStatus { get; private set; }
        public int FFUSpeedValue { get; private set; }
        public bool FloodlightStatus { get; private set; }
        public bool SterilizingLampStatus { get; private set; }
        public int StatusLampStatus { get; private set; }

        /// <summary>The last interrupt sent: 1 pause, 2 resume, 3 stop.</summary>
        public int InterruptCode { get; private set; }

        private static AxesComp Axes => ComponentsManager.Instance.ComponentDic[HXConstant.Component_Axes] as AxesComp;

        /// <summary>Puts the arm's axes at their targets at once.</summary>
        private static HxResult MoveArm(int armId, float? x, float? y, float? z)
        {
            if (x.HasValue) Axes.MoveTo("X" + armId, x.Value, 0, true);
            if (y.HasValue) Axes.MoveTo("Y" + armId, y.Value, 0, true);
            if (z.HasValue) Axes.MoveTo("Z" + armId, z.Value, 0, true);
            return Completed();
        }

        private int FirstArm => ArmIds[0];

        public HxResult Home(HomeMParam param) => MoveArm(FirstArm, param.xAxisVal, param.yAxisVal, param.zAxisVal);
        public HxResult HomeZ(int armId) => MoveArm(armId, null, null, 0f);
        public HxResult TestLanguage() => HxResult.Passed(Language);

        public HxResult Move(float x, float y, int armId) => MoveArm(armId, x, y, null);
        public HxResult MoveSafetyPosition(int armId, bool inPositionCheckEnable, float x, float y) => MoveArm(armId, x, y, 0f);
        public HxResult GripperRotate(float angle, int speed) { Axes.MoveTo("GripperRotate", angle, speed, true); return HxResult.Passed(); }
        public HxResult Shake(float speed, float time) => HxResult.Passed();
        public HxResult ShakerMove(float angle, int speed) { Axes.MoveTo("Shaker", angle, speed, true); return HxResult.Passed(); }

        public HxResult StatusLamp(int status) { StatusLampStatus = status; return HxResult.Passed(); }
        public HxResult Floodlight(int status, int id) { FloodlightStatus = status != 0; return HxResult.Passed(); }
        public HxResult SterilizingLamp(int status, int id) { SterilizingLampStatus = status != 0; return HxResult.Passed(); }
        public HxResult FFU(int status) { FFUStatus = status != 0; return HxResult.Passed(); }
        public HxResult FFUSpeed(int speed) { FFUSpeedValue = speed; return HxResult.Passed(); }

        /// <summary>The simulated air stands still.</summary>
        public HxResult Anemograph(int id) => Completed("0");
        /// <summary>The simulated machine senses no item.</summary>
        public HxResult GetExistStatus(string name) => HxResult.Passed();
        /// <summary>The distance read is the first arm's Z position, once per measuring point.</summary>
        public HxResult DistanceMeasure() => Completed(Axes.GetPosition("Z" + FirstArm).ToString(CultureInfo.InvariantCulture));
        public HxResult DistanceMeasure(UltrasonicMParam param) =>
            Completed(Enumerable.Repeat(Axes.GetPosition("Z" + FirstArm).ToString(CultureInfo.InvariantCulture), Math.Max(1, param.objectDividePointXVal.Length)).ToArray());

        public HxResult LoadTip(LoadTipsMParam param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal);
        public HxResult LoadTip(LoadTipsMParamWH param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal.FirstOrDefault());
        public HxResult LoadTip(LoadTipsMParamSH param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal.FirstOrDefault());
        public HxResult UnloadTip(UnloadTipsMParam param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal);
        public HxResult UnloadTip(UnloadTipsMParamWH param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal.FirstOrDefault());
        public HxResult UnloadTip(UnloadTipsMParamSH param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal.FirstOrDefault());
        public HxResult Choice(ChoiceMParam param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal);
        public HxResult Choice(ChoiceMParamWH param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal);
        public HxResult Choice(ChoiceMParamSH param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal.FirstOrDefault());
        public HxResult MultiChoice(ChoiceByArrayMParamSH param) => MoveArm(param.armId, param.xAxisVal.FirstOrDefault(), param.yAxisVal.FirstOrDefault(), param.zAxisVal.FirstOrDefault());
        public HxResult Aspirate(AspirateMParam param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal);
        public HxResult Aspirate(AspirateMParamWH param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal.FirstOrDefault());
        public HxResult Aspirate(AspirateMParamSH param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal.FirstOrDefault());
        public HxResult Dispense(DispenseMParam param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal);
        public HxResult Dispense(DispenseMParamWH param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal.FirstOrDefault());
        public HxResult Dispense(DispenseMParamSH param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal.FirstOrDefault());
        public HxResult AddLiquid(AddLiquidMParamSH param) => MoveArm(FirstArm, param?.xAxisVal.FirstOrDefault(), param?.yAxisVal.FirstOrDefault(), null);
        public HxResult Coating(CoatingMParam param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal);
        public HxResult Coating(CoatingMParamWH param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal.FirstOrDefault());
        public HxResult Coating(CoatingMParamSH param) => MoveArm(param.armId, param.xAxisVal, param.yAxisVal, param.zAxisVal.FirstOrDefault());
        public HxResult Pick(GripTransportMParam param) => MoveArm(FirstArm, param.xAxisVal, param.yAxisVal, param.zAxisVal);
        public HxResult Place(GripTransportMParam param) => MoveArm(FirstArm, param.xAxisVal, param.yAxisVal, param.zAxisVal);
        public HxResult PullAndPress(PullAndPressMParam param) => MoveArm(param.armId, param.xAxisVal + param.pull_offset_x, param.yAxisVal + param.pull_offset_y, param.zAxisVal + param.press_offset_z);
        public HxResult PullAndPress(PullAndPressMParamSH param) => MoveArm(param.armId, param.xAxisVal + param.pull_offset_x, param.yAxisVal + param.pull_offset_y, param.zAxisVal.FirstOrDefault() + param.press_offset_z);
        public HxResult OpenTubeCap(ScrewTubeCapMParam param) => MoveArm(FirstArm, param.xAxisVal, param.yAxisVal, param.zAxisVal);
        public HxResult CloseTubeCap(ScrewTubeCapMParam param) => MoveArm(FirstArm, param.xAxisVal, param.yAxisVal, param.zAxisVal);

        public HxResult Interrupt(int code, bool immediate = false, double timeout = 30) { InterruptCode = code; return HxResult.Passed(); }
        public HxResult Interrupt(InterruptType type, bool immediate) => Interrupt((int)type, immediate);

        public HxResult ADPXHome(int armId) => MoveArm(armId, 0f, null, null);
        public HxResult ADPYHome(int armId) => MoveArm(armId, null, 0f, null);
        public HxResult ADPZHome(int armId) => MoveArm(armId, null, null, 0f);
        public HxResult ADPSHome(int armId) { Axes.MoveTo("S" + armId, 0f, 0, true); return HxResult.Passed(); }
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

        /// <summary>The system settings of the simulated machine are its defaults.</summary>
        public HxResult GetSystemINI() => HxResult.Passed();
        public string GetSystemType() => ModelType.ToString();
        public int GlobalSpeed { get; set; } = 100;
        /// <summary>One pipetting head of eight channels.</summary>
        public int GlobalHead { get; set; } = 1;
        public int GetSystemHead() => 8;
        public event SignalChangedEventHandler SignalChanged;
        public bool QuitSignal { get; set; }
        public bool IsRecording { get; private set; }
        public void StopAllThread_LSRMI() => QuitSignal = true;
        public void RecordScript(bool start) => IsRecording = start;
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
        public int PCRPlateMax { get; set; } = 1;
        public int PCRPlateNumber { get; set; } = 1;
        /// <summary>One row of 8 tips, 9 mm apart; every tip is of one length.</summary>
        public int TipCountPerRow { get; set; } = 8;
        public int TipCountPerCol { get; set; } = 1;
        public float TipPitchX { get; set; } = 9f;
        public float TipPitchY { get; set; } = 9f;
        public float[] TipsTouchPlatePos { get; set; } = new float[3];
        public float[] TipLength { get; set; } = new float[97];
        public Dictionary<int, int> ReplacePlateNo { get; set; } = new Dictionary<int, int>();
        /// <summary>The simulated device's axes are all in place.</summary>
        public bool CheckAxis(DeviceType device, bool home) => true;
        /// <summary>The simulated machine has no extra stage.</summary>
        public bool ExistStage(string name) => false;
        /// <summary>Checks the tip's liquid sensor of the arm: it senses liquid. 0 is success.</summary>
        public int ADPCheckTip(long armId, ref bool triggered, int[] channels)
        {
            triggered = true;
            return 0;
        }

        public int ADPReset(long armId) => 0;
        /// <summary>The gripper carries the plate between the stations at once.</summary>
        public HxResult Transfer(GripTransportMParam param) => Completed();
        /// <summary>The tip-hit calibration in use; none until the screen sets one.</summary>
        public HitTipsCalibrateStrategy HitTipsCalibrate { get; set; }
        public DeviceControl m_deviceControl { get; } = new DeviceControl();
        /// <summary>The racks and layouts of the simulated deck.</summary>
        public List<TipsAndPlateConfig> TipsAndPlateConfigs { get; } = new List<TipsAndPlateConfig> { new TipsAndPlateConfig { Name = "Tips96" } };
        public List<DeckLayoutConfig> DeckLayoutConfigs { get; } = new List<DeckLayoutConfig> { new DeckLayoutConfig { Name = "Plate96" } };
    }
}
