// Stand-in for the robot driver's material engine (DriverManager.PubMaterEngine) and its helpers:
// the operation log, the rotating gripper, the tip cache and the machine builder of the simulated
// machine.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DriverLib.Engine;

namespace DriverManager
{
    public enum MotorZActionEnum
    {
        单轴,
    }

    public enum DynamicCMD
    {
        Device_OpenGripper,
        Device_CloseGripper,
    }

    /// <summary>Runs the tip and choice jobs on the simulated machine.</summary>
    public class PubMaterEngine
    {
        public MachineBase JoMachine { get; } = MethodAction.Instance;

        /// <summary>A choice; startwork runs before the move and endwork after it.</summary>
        public HxResult Choice(ChoiceMParamWH param, Func<Task> startwork = null, Func<Task> endwork = null)
        {
            startwork?.Invoke().Wait();
            HxResult result = MethodAction.Instance.Choice(param);
            endwork?.Invoke().Wait();
            return result;
        }

        public HxResult LoadTip(LoadTipsMParamWH param) => MethodAction.Instance.LoadTip(param);

        public HxResult UnloadTip(UnloadTipsMParamWH param) => MethodAction.Instance.UnloadTip(param);

        /// <summary>The Z pulse moves of the simulated machine end at once.</summary>
        public Task<bool> ExtendPulseZAsync(int pulse, MotorZActionEnum action) => Task.FromResult(true);

        public Task<bool> ShrinkPulseZAsync(int pulse, MotorZActionEnum action) => Task.FromResult(true);

        /// <summary>The simulated code reader reads the sample's own id.</summary>
        public string ScanCode(string sampleId) => sampleId;
    }

    /// <summary>The operation log, sent to the trace output.</summary>
    public static class PubOperate
    {
        public static void WriteAction(string action, string detail = null)
        {
            System.Diagnostics.Trace.WriteLine(detail == null ? action : action + ": " + detail);
        }
    }

    /// <summary>The rotating gripper: opens and closes at once.</summary>
    public class JoRotateGripper
    {
        public float Position { get; private set; }

        public bool Rotate(DynamicCMD command, float position = 0f, int speed = 100, float force = 0f, int timeout = 60)
        {
            Position = command == DynamicCMD.Device_CloseGripper ? position : 0f;
            return true;
        }
    }

    /// <summary>The Z pulses of one arm.</summary>
    public class ArmPulse
    {
        public int ExtendPulsZ { get; set; }
        public int ShrinkPulsZ { get; set; }
    }

    /// <summary>The tip cache: how many cups are loaded and each arm's Z pulses.</summary>
    public static class CacheTip
    {
        public static short LoadCupCount { get; set; } = 1;
        public static List<ArmPulse> ARMS { get; } = new List<ArmPulse> { new ArmPulse(), new ArmPulse() };
    }

    public static class DriverManagerBase
    {
        /// <summary>The simulated machine.</summary>
        public static MachineBase BuildMachine() => MethodAction.Instance;
    }
}
