// Stand-in for the robot driver's pump engine (DriverLib.Engine): the needles, their pumps and
// pump tasks, the run configuration and the pump log. The simulated pumps carry out a task at
// once; the configuration holds its defaults.
using System.Collections.Generic;
using System.Diagnostics;

namespace DriverLib.Engine
{
    public enum HxErrorEnum
    {
        Normal,
        APIerror,
    }

    public enum PumpTaskType
    {
        Aliquot, Aspirate, CleanE, CleanComplex, CleanSample,
    }

    /// <summary>The needle models a pump position is used with.</summary>
    public static class UsedModel
    {
        public const int Instance = 0;
        public const int Complex = 1;
        public const int ReHigh = 2;
    }

    /// <summary>The needle model a position is used with.</summary>
    public class UsedModelRef
    {
        public int value { get; set; }
    }

    /// <summary>The default speeds of a pump, in µl/s.</summary>
    public static class DefaultMark
    {
        public const double defaultSpd = 100;
        public const double InsAspSpd = 50;
    }

    public class SamplingPos
    {
        public UsedModelRef UsedModel { get; } = new UsedModelRef();
        public double Aspvoluref { get; set; }
        public int Aspposref { get; set; }
        public int Dspposref { get; set; }
    }

    public class CleanPos
    {
        public UsedModelRef UsedModel { get; } = new UsedModelRef();
        public double Cleanvoluref { get; set; }
        public int Cleanposref { get; set; }
    }

    public class RyAspPos
    {
        public UsedModelRef UsedModel { get; } = new UsedModelRef();
        public double Pumpvolu { get; set; }
        public bool DetectionMark { get; set; }
        public double Overrun { get; set; }
        public double Ryaspref { get; set; }
        public double AspSpeed { get; set; }
        public string typeName { get; set; }
        public int Dspposref { get; set; }
        public double Dspvoluref { get; set; }
    }

    public class PumpTask
    {
        private readonly MisPump pump;

        public PumpTask(MisPump pump)
        {
            this.pump = pump;
        }

        public PumpTaskType Task_Type { get; set; }
        public double CleanBeforeVol { get; set; }
        public PumpTaskType Cleantaskref { get; set; }
        public PumpTaskType BlendTaskref { get; set; }
        public double AliqVol { get; set; }
        public double Aspspdref { get; set; }
        public double Dspspdref { get; set; }
        public double AirVol { get; set; }
        public int TargetComb { get; set; }
        public double SamplingLiqPart { get; set; }
        public double AspirateVolum { get; set; }
        public List<SamplingPos> stamplPos { get; } = new List<SamplingPos>();
        public List<CleanPos> cleanPos { get; } = new List<CleanPos>();
        public List<RyAspPos> rpAsp { get; } = new List<RyAspPos>();

        /// <summary>The pump aspirates and dispenses what the task says; it ends empty.</summary>
        public HxResult ExeTask()
        {
            pump.CurrPosi = 0;
            return HxResult.Passed();
        }
    }

    /// <summary>A syringe pump of 1000 µl that moves 10 µl at least.</summary>
    public class MisPump
    {
        public string pump_Name { get; set; }
        public double ToMaxVol { get; set; } = 1000;
        public double pump_Volcalct { get; set; } = 10;
        public double CurrPosi { get; set; }

        public HxResult CreatePumpTask()
        {
            HxResult result = HxResult.Passed();
            result.Tag = new PumpTask(this);
            return result;
        }

        public HxResult Aspvalculate() => HxResult.Passed();

        /// <summary>The air gap left in the syringe: what the pump holds beyond its position.</summary>
        public double AirVol(double maxVolume) => maxVolume - CurrPosi;
    }

    public class PumpUnit
    {
        public object p_Target { get; set; }
    }

    public class BndNeedle
    {
        public BndNeedle(string name)
        {
            Target_Name = name;
            pu_Target.p_Target = new MisPump { pump_Name = name };
        }

        public PumpUnit pu_Target { get; } = new PumpUnit();
        public int AddErrors { get; set; }
        public int LoddTipsErrors { get; set; }
        public string Target_Name { get; set; }
    }

    /// <summary>The needles of the simulated machine.</summary>
    public static class DebugManager
    {
        public static BndNeedle NeedleF { get; } = new BndNeedle("NeedleF");
        public static BndNeedle SampleF { get; } = new BndNeedle("SampleF");
        public static BndNeedle UltrasonicRight { get; } = new BndNeedle("UltrasonicRight");
    }

    public class EvTime
    {
    }

    /// <summary>Wash volumes, in µl.</summary>
    public class CleanEvCfg
    {
        public double CleanIops { get; set; } = 200;
        public double CleanE { get; set; } = 200;
        public double CleanSample { get; set; } = 200;
    }

    public class SysCfg
    {
        public double AirVol { get; set; } = 10;
    }

    /// <summary>A configuration pool: one default object of each configuration type.</summary>
    public class RunProcedure
    {
        private static readonly RunProcedure instance = new RunProcedure();
        private readonly Dictionary<System.Type, object> configs = new Dictionary<System.Type, object>();

        public static RunProcedure GetRunProcedure() => instance;

        public T GetConfig<T>() where T : new()
        {
            if (!configs.TryGetValue(typeof(T), out object config))
            {
                config = new T();
                configs[typeof(T)] = config;
            }
            return (T)config;
        }
    }

    public static class AllAbout
    {
        private static readonly RunProcedure pool0 = new RunProcedure();

        public static MachineBase GetMachine() => MethodAction.Instance;
        public static RunProcedure GetPool0() => pool0;
        public static RunProcedure GetRunProcedure() => RunProcedure.GetRunProcedure();
    }

    public static class HxLogService
    {
        public static void Warn(string message) => Trace.TraceWarning(message);
        /// <summary>Logs a result: its outcome, alarm and the readings it carries.</summary>
        public static void mLogWrite(HxResult result) => Trace.TraceInformation(result?.Result + " " + result?.AlarmInfo + " " + string.Join(";", result?.Details ?? new System.Collections.Generic.List<string>()));
    }

    public class QueueTaskControl
    {
        public static QueueTaskControl Instance { get; } = new QueueTaskControl();

        public bool Stopped { get; private set; }

        public void StopEvent() => Stopped = true;
    }

    /// <summary>The method a command runs in.</summary>
    public class Method
    {
        public Method(MachineBase machine)
        {
            Machine = machine;
        }

        public MachineBase Machine { get; }

        /// <summary>Writes a method error to the trace log.</summary>
        public static void Error(string message) => System.Diagnostics.Trace.WriteLine(message);
    }

    /// <summary>The tip jobs of the needle machine.</summary>
    public static class GS_Machine
    {
        public static HxResult LoadTip(LoadTipsMParamWH param) => MethodAction.Instance.LoadTip(param);
        public static HxResult Choice(ChoiceMParamWH param) => MethodAction.Instance.Choice(param);
        public static HxResult UnloadTip(UnloadTipsMParamWH param) => MethodAction.Instance.UnloadTip(param);
    }
}
