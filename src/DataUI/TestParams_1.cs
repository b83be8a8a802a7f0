/*
 * Holds the settings of the tip load, unload, choice and ultrasonic tests and turns each into the
 * command parameter object the driver library takes. The three tip settings classes each keep one
 * shared static instance that the screens edit. The converters copy a settings object field by
 * field into a new command object, so the command reflects the settings as they were at the moment
 * of the call.
 */
using DriverLib.Engine;

namespace DriverTest.DataUI
{
    /// <summary>Settings of the tip load test: arm, channels and the tip position.</summary>
    public class LoadTipsParamsWH_Go
    {
        /// <summary>
        /// The single shared instance; any edit to it changes what every later GetLoadTipsMParamWH
        /// call on it produces.
        /// </summary>
        public static LoadTipsParamsWH_Go loadTipsParamsWH = new LoadTipsParamsWH_Go();

        public int armId { get; set; } = 1;
        public int channelCount { get; set; } = 1;
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float basezAxisVal { get; set; }
        /// <summary>
        /// The defaults describe one channel: channelCount 1, channelId {1} and zAxisVal {0}.
        /// </summary>
        public float[] zAxisVal { get; set; } = { 0f };
        public int[] channelId { get; set; } = { 1 };
        public int loadModel { get; set; } = 1;
    }

    /// <summary>Settings of the tip unload test; tips kept in temporary storage are not unloaded.</summary>
    public class UnloadTipsParamsWH_Go
    {
        public static UnloadTipsParamsWH_Go unloadTipsParamsWH = new UnloadTipsParamsWH_Go();

        /// <summary>
        /// Not copied by GetUnloadTipsMParamWH.
        /// </summary>
        public bool temporaryStorageTips { get; set; }
        public int armId { get; set; } = 1;
        public int channelCount { get; set; } = 1;
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float basezAxisVal { get; set; }
        public float[] zAxisVal { get; set; } = { 0f };
        public int[] channelId { get; set; } = { 1 };
    }

    /// <summary>Settings of the tip choice test.</summary>
    public class ChoiceTipsParamsWH_Go
    {
        /// <summary>
        /// Shared instance, like the load and unload ones.
        /// </summary>
        public static ChoiceTipsParamsWH_Go choiceTipsParamsWH = new ChoiceTipsParamsWH_Go();

        public int armId { get; set; } = 1;
        public int channelId { get; set; } = 1;
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float zAxisVal { get; set; }
        public float basezAxisVal { get; set; }
        /// <summary>
        /// Passed through unchanged as the command's speed, and 100 unless set.
        /// </summary>
        public int speed { get; set; } = 100;
    }

    /// <summary>Settings of the ultrasonic distance test: the machine and module measured.</summary>
    public class UltrasonicParams_Go
    {
        /// <summary>
        /// Both start empty rather than null, so a fresh instance never hands null codes to the
        /// ultrasonic command.
        /// </summary>
        public string MachineCode { get; set; } = string.Empty;
        public string ModuleCode { get; set; } = string.Empty;
    }

    /// <summary>Turns the test settings into the machine's command parameters.</summary>
    public static class ConvertTestParams_1
    {
        /// <summary>
        /// The two arrays are passed by reference, not copied, so the command and the settings
        /// object share them, and a later edit to either array shows in both.
        /// </summary>
        public static LoadTipsMParamWH GetLoadTipsMParamWH(LoadTipsParamsWH_Go p)
        {
            return new LoadTipsMParamWH
            {
                armId = p.armId,
                channelCount = p.channelCount,
                xAxisVal = p.xAxisVal,
                yAxisVal = p.yAxisVal,
                basezAxisVal = p.basezAxisVal,
                zAxisVal = p.zAxisVal,
                channelId = p.channelId,
                loadModel = p.loadModel,
            };
        }

        /// <summary>
        /// The same copy as for loading, without loadModel; the arrays are shared in the same way.
        /// </summary>
        public static UnloadTipsMParamWH GetUnloadTipsMParamWH(UnloadTipsParamsWH_Go p)
        {
            return new UnloadTipsMParamWH
            {
                armId = p.armId,
                channelCount = p.channelCount,
                xAxisVal = p.xAxisVal,
                yAxisVal = p.yAxisVal,
                basezAxisVal = p.basezAxisVal,
                zAxisVal = p.zAxisVal,
                channelId = p.channelId,
            };
        }

        /// <summary>
        /// A one-channel copy, where channelId and zAxisVal are single values.
        /// </summary>
        public static ChoiceMParamWH GetChoiceTipsMParamWH(ChoiceTipsParamsWH_Go p)
        {
            return new ChoiceMParamWH
            {
                armId = p.armId,
                channelId = p.channelId,
                xAxisVal = p.xAxisVal,
                yAxisVal = p.yAxisVal,
                zAxisVal = p.zAxisVal,
                basezAxisVal = p.basezAxisVal,
                speed = p.speed,
            };
        }

        public static UltrasonicMParam GetUltrasonicMParamWH(UltrasonicParams_Go p)
        {
            return new UltrasonicMParam
            {
                MachineCode = p.MachineCode,
                ModuleCode = p.ModuleCode,
            };
        }
    }
}
