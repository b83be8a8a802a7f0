// Stand-in for the robot driver's axis component (DriverManager.AxesComp), as the two-head
// pipetting platform uses it: axes by number, pumps, liquid tracking, gripper heads and the device
// dictionary. Axes by number are simulated axes named "Axis<number>"; a move reaches its target
// at once.
using System.Collections.Generic;
using System.IO;
using Alvator.HXStandard;
using DriverLibrary;

namespace DriverManager
{
    /// <summary>A gripper head: its grip axis and its rotation axis.</summary>
    public class GrabHead
    {
        public GrabHead(short grip, short rotate)
        {
            Grip = new GrabAxis { AxisNo = grip };
            Rotate = new GrabAxis { AxisNo = rotate };
        }

        public GrabAxis Grip { get; }
        public GrabAxis Rotate { get; }
    }

    public class GrabAxis
    {
        public short AxisNo { get; set; }
    }

    public partial class AxesComp
    {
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
        public VerificationMode CoordinationCheckMode { get; private set; }

        private HXAxis AxisByNo(int axisNo)
        {
            HXAxis axis = AxisSafeFind("Axis" + axisNo);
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

        /// <summary>Reports through isOrigin whether the axis may still travel up: 1 in the simulated machine.</summary>
        public void DogAndStop(short axisNo, ref short isOrigin) => isOrigin = 1;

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

        public void PumpsToZero(PumpGroup pumps) { }

        public void SetPumpLimitParams(PumpGroup pumps, float startAndStopVel, float minVel, float maxVel, float upAcc, float downAcc) { }

        public void InitTracking() { }

        public void WriteCoordinationCheckMode(VerificationMode mode, DetectReactionType reaction) => CoordinationCheckMode = mode;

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

        /// <summary>The last text the jog panel shows.</summary>
        public string MainFormText { get; private set; }

        public object SelectedModule(int armNo) => currentAxis = GetAxisSet(armNo);

        public object GetCardPulseOut(int armNo) => GetAxisSet(armNo);

        public void mainform_setText(string text) => MainFormText = text;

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

        /// <summary>Seeks the axis's limit sensors: the simulated axis finds them.</summary>
        public bool SearchToLimitSyncSafe(string originalSensor, string finalSensor, float originalPosition, float finalPosition, int speed, bool wait) => true;

        public bool MoveAbsSingleSync(string[] axes, float[] positions) => MoveAbsSingleSync(axes, positions, 100);

        public bool MoveAbsSingleSync(string axis, float target, int speed, bool wait) => MoveTo(axis, target, speed, wait);

        public void MoveAbsAsync(string[] axes, float[] positions) => MoveAbsSingleSync(axes, positions, 100);

        public bool MoveAbs(string axis, float position) => MoveTo(axis, position, 100, true);

        public bool MoveRel(string axis, float distance) => MoveTo(axis, GetPosition(axis) + distance, 100, true);

        public bool MoveAbsAxis(HXAxis axis, int position)
        {
            axis.CurPos = position;
            return true;
        }
    }

    public partial class TipsComp
    {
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

        /// <summary>Whether the channel holds a tip: it does in the simulated machine.</summary>
        public bool CheckTipExist(string channel) => true;
    }

    public partial class GrippersComp
    {
        public static new GrippersComp Instance { get; } = WithNumberedAxes(new GrippersComp());

        public int Velocity { get; private set; }

        public bool Connect() => Connect("def");

        public bool Open() => true;

        public bool Close() => true;

        public bool Upward() => true;

        public bool Downward() => true;

        public bool Forward() => true;

        public bool Rearward() => true;

        public void SetVel(int speed) => Velocity = speed;

        /// <summary>Checks the gripper's length against its tolerance: it holds.</summary>
        public bool LengthCheck(string gripper, int tolerance) => true;

        /// <summary>Measures the jaw's length: the simulated jaw measures right.</summary>
        public bool Measurement(string name, EJaw jaw) => true;

        /// <summary>Moves the named gripper axis to the position.</summary>
        public bool SetPos(string axis, float position, int speed, float acceleration, int timeout)
        {
            AxisSafeFind(axis).CurPos = position;
            return true;
        }
    }
}
