// Stand-in for the robot driver's command result (DriverLib.Engine): what every command of the
// simulated machine returns.
using System.Collections.Generic;
using DriverLibrary;

namespace DriverLib.Engine
{
    /// <summary>
    /// The outcome of a command. The callers spell success in many ways; all of those names are
    /// one value, so each caller reaches its success branch when the command succeeded. A new
    /// HxResult carries None, which no caller checks.
    /// </summary>
    public enum ResultType
    {
        None = 0,
        Pass = 1,
        OK = Pass, Ok = Pass, Success = Pass, SUCCESS = Pass, ReturnSuccess = Pass, Finish = Pass, Done = Pass,
        Right = Pass, EXECUTE_SUCCESS = Pass, STA_OK = Pass, Normal = Pass, TargetMatch = Pass, 成功 = Pass,
        Fail = 2,
        FAIL, FAILED, Failed, Failure, NG, Err, Error, ERROR, STA_Error, OPERATION_FAILED, 报错, 走针卡盘失败,
        Alarm, ALARM, AlarmFFEM, ReturnAlarm, WARNING, Warning, 报警, EMERGENCY, Exception,
        Abort, Cancel, Canceled, STA_Cancel, 取消, Interrupt, Interruption, Stop, STOP, ReturnStop, StoppedByMS,
        Busy, Running, Empty, Skip, Timeout, TIMEOUT, 超时,
        Progress,
        EXECUTEOVER = Pass,
        Overtime, Conflict, HxErrorA, HxErrorE, HxErrorU,
        Abnormal, AlarmServo, EBL, eRunning,
        eSucceed = Pass,
        执行中, Successful = Pass,
        PARAMERROR,
        BUSY, Succ = Pass, Succeed = Pass,
        Stopped, Yes = Pass,
        SystemError,
        Terminated,
        RealRobotNull, HandInAutoModel, TipLoaded, NextTask, YZPipetteOffOriginal, XZPipetteOffOriginal,
        ReadElcAreaForDiTi, HandNoTips, CheckTipLeakined, MotionControlFailed, MachineLocked, ArrivingLowerTipHome,
        Passed = Pass,
        CancelUnknown,
        ok = Pass,
        CanceledByUser, NotSafe,
        Software, Hardware,
        True = Pass,
        AlarmMessage, Cancle, TimeOut, 受阻, 报警提示, 空,
    }

    public class HxResult
    {
        public ResultType Result { get; set; }
        public string AlarmInfo { get; set; }
        public List<string> Details { get; set; } = new List<string>();
        public string Information { get; set; }

        /// <summary>The point a measuring command hands back.</summary>
        public Point3D ParamOut { get; set; } = new Point3D();

        /// <summary>A command that the simulated machine carried out.</summary>
        public static HxResult Passed(params string[] details)
        {
            return new HxResult { Result = ResultType.Pass, AlarmInfo = string.Empty, Details = new List<string>(details) };
        }
        /// <summary>Whether the command succeeded.</summary>
        public bool result => Result == ResultType.Pass;
        /// <summary>The result of a command that has already ended.</summary>
        public System.Threading.Tasks.Task<HxResult> GetResultAsync()
        {
            return System.Threading.Tasks.Task.FromResult(this);
        }

        public bool Rt => Result == ResultType.Pass;
        public string Message => AlarmInfo;
        public HxErrorEnum HxError { get; set; }
        public string HxMessage { get; set; }
        public object Tag { get; set; }

        public HxResult() { }

        /// <summary>A result by the driver's code: 0 is success.</summary>
        public HxResult(int code) => Result = code == 0 ? ResultType.Pass : ResultType.Fail;

        public HxResult(HxErrorEnum error, string message)
        {
            HxError = error;
            HxMessage = message;
        }

        /// <summary>A result read as the driver's code: 0 is success.</summary>
        public static explicit operator int(HxResult hxResult) => hxResult.Result == ResultType.Pass ? 0 : (int)hxResult.Result;
        /// <summary>The name of the outcome.</summary>
        public string GetEnumDescription() => Result.ToString();
        /// <summary>A result tested as a condition: true when the command succeeded.</summary>
        public static implicit operator bool(HxResult hxResult) => hxResult != null && hxResult.Result == ResultType.Pass;
        /// <summary>The state a probe reports (2: blocked).</summary>
        public int ProbeStatus { get; set; }

        /// <summary>A passed result, as callers name it.</summary>
        public static HxResult OK => Passed();

        /// <summary>Two results compare equal when they have the same outcome (HXFX compares with OK so).</summary>
        public static bool operator ==(HxResult a, HxResult b) => ReferenceEquals(a, b) || (a is object && b is object && a.Result == b.Result);
        public static bool operator !=(HxResult a, HxResult b) => !(a == b);
    }
}
