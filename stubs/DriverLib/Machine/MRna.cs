// Stand-in for the robot driver's mRNA machine (DriverLib.Engine.Machine): its lift and rotary
// axes (nodes), their encoders and parameters, the tip load and unload actions and the mixer,
// on a simulated machine whose nodes reach their targets at once.
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace DriverLib.Engine
{
    public static partial class Machine
    {
        /// <summary>The rotary axes' encoder readings, one a channel.</summary>
        public static double[] RotateEncoderAxis { get; } = new double[8];

        /// <summary>The Z (lift) encoder reading.</summary>
        public static double ZAxis { get; set; }

        /// <summary>Encoder counts per degree of the rotary axes.</summary>
        public static double endRatio { get; set; } = 1d;

        /// <summary>The mRNA head's parameters.</summary>
        public class MRNAParamEntity
        {
            public int ZJogSpeed { get; set; } = 100;
            public int ChannelNum { get; set; } = 6;
            public double InitialMaxEcR { get; set; } = 1d;
            public double InitialMaxEcZ { get; set; } = 1d;
            public int[] LiftAxisPositiveStep { get; set; } = { 100, 100, 100, 100, 100, 100, 100, 100 };
            public double[] liftAxisBasePosition { get; set; } = new double[8];
            public double[] liftAxisCurrentBasePosition { get; set; } = new double[8];
            public int[] aspirateHomePath { get; set; } = new int[8];
            public int[] aspirateBasePath { get; set; } = new int[8];
            public int[] OuterTipVolType { get; set; } = { 10, 50, 200, 1000 };
            public int[] InnerTipVolType { get; set; } = { 10, 50, 200, 1000 };
            public RobotInfo RobotInfo { get; set; } = new RobotInfo();
            public float noTipBaseZAxis { get; set; }
            public float[] tipTypeBaseZAxis { get; set; } = new float[4];
        }

        public class RobotInfo
        {
            public int[] AxisIds { get; set; } = { 1 };
        }

        /// <summary>The machine's nodes (axes by number): their positions and state.</summary>
        public class MRnaMachine
        {
            private readonly Dictionary<int, double> positions = new Dictionary<int, double>();

            public MRNAParamEntity mRNAParamEntity { get; set; } = FileOperationHelper.LoadParam();

            /// <summary>The operating state: 1 idle, 2 moving, 3 stopped.</summary>

            public double GetActualPos(int node)
            {
                lock (positions) return positions.TryGetValue(node, out double position) ? position : 0d;
            }

            public void SetActualPos(int node, int position)
            {
                lock (positions) positions[node] = position;
            }

            public Task SetEncoderPositive(int node, bool positive) => Task.CompletedTask;

            public Task MoveRelative(int node, int speed, double distance)
            {
                lock (positions) positions[node] = GetActualPos(node) + distance;
                return Task.CompletedTask;
            }

            public Task MoveAbsolute(int node, int speed, double position)
            {
                lock (positions) positions[node] = position;
                return Task.CompletedTask;
            }

            public Task MoveHome(int node)
            {
                lock (positions) positions[node] = 0d;
                return Task.CompletedTask;
            }

            public Task WaitForNodeToStop(int node) => Task.CompletedTask;

            public void EnableNode(int node, bool enable)
            {
            }

            public void SetOperatingState(int state) { }

            /// <summary>The unload settings of a robot's lift axis.</summary>
            public UnloadTipsMParamWH setUnloadTipsParam(int robotId, int liftAxisId, int type)
            {
                return new UnloadTipsMParamWH { armId = robotId, uId = liftAxisId, type = type, channelCount = 1, zAxisVal = new float[1], channelId = new int[1] };
            }
        }

        /// <summary>The device of the machine and its engine.</summary>
        public class MRnaDeviceManager
        {
            public MRnaDriverEngine DriverEngine { get; private set; } = new MRnaDriverEngine();

            /// <summary>Loads the device again, with the saved parameters.</summary>
            public void loadDevice() => DriverEngine = new MRnaDriverEngine();
        }

        public class MRnaDriverEngine
        {
            private readonly MRnaMachine machine = new MRnaMachine();

            public MRnaMachine GetMachineObject() => machine;
        }

        /// <summary>The liquid moves of the head.</summary>
        public class LiquidOperatinUtil
        {
            public MRNAParamEntity mRNAParamEntity { get; set; }

            /// <summary>Checks the channels' lift steps; true when one is out of range (none on the simulated head).</summary>
            public bool positiveStep(int[] channelIds) => false;

            /// <summary>The mix of the channel with its mixer settings; the simulated channel mixes at once.</summary>
            public void defaultMixLiquidForceE9(int channelId)
            {
            }
        }

        /// <summary>The mixer's settings, one a channel.</summary>
        public class MixerConfig
        {
            public List<MixerChannelConfig> channelConfigList { get; } = new List<MixerChannelConfig>
            {
                new MixerChannelConfig(), new MixerChannelConfig(), new MixerChannelConfig(), new MixerChannelConfig(),
                new MixerChannelConfig(), new MixerChannelConfig(), new MixerChannelConfig(), new MixerChannelConfig(),
            };
        }

        public class MixerChannelConfig
        {
            public int isAspirate { get; set; }
            public int isDispense { get; set; }
            public int mixInspiratedVol { get; set; }
            public int mixRate { get; set; }
            public int mixCycle { get; set; }
            public int resultAcc { get; set; }
        }

        /// <summary>The strip of tips chosen.</summary>
        public class StripInfo
        {
            public int selectedType { get; set; }
        }

        /// <summary>The mRNA head's parameter file, MRNAParam.json beside the program.</summary>
        public static class FileOperationHelper
        {
            public static string ParamFile => Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "MRNAParam.json");

            public static void SaveParam(MRNAParamEntity entity)
            {
                File.WriteAllText(ParamFile, JsonConvert.SerializeObject(entity, Formatting.Indented));
            }

            public static MRNAParamEntity LoadParam()
            {
                return File.Exists(ParamFile) ? JsonConvert.DeserializeObject<MRNAParamEntity>(File.ReadAllText(ParamFile)) : new MRNAParamEntity();
            }
        }

        /// <summary>The tip unload of the head's channels.</summary>
        public class UnloadTipsAction
        {
            private readonly MRnaMachine machine;

            public UnloadTipsAction(MRnaMachine machine)
            {
                this.machine = machine;
            }

            /// <summary>Unloads the tips of the channels at the given lift heights.</summary>
            public bool unloadTips(Dictionary<string, object> param)
            {
                int[] channels = (int[])param["channelId"];
                float[] heights = (float[])param["zAxisVal"];
                for (int i = 0; i < channels.Length; i++)
                {
                    machine.SetActualPos(channels[i], (int)heights[i]);
                }
                return true;
            }
        }

        /// <summary>The tip load of the head's channels.</summary>
        public class mRNALoadTipsAction
        {
            private readonly MRnaMachine machine;

            public mRNALoadTipsAction(MRnaMachine machine)
            {
                this.machine = machine;
            }

            /// <summary>Loads tips on the channels at the given lift heights.</summary>
            public bool loadTips(Dictionary<string, object> param)
            {
                return new UnloadTipsAction(machine).unloadTips(param);
            }
        }
    }
}
