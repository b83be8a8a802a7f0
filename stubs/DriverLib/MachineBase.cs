// Stand-in for the robot driver's machine base (DriverLib.Engine.MachineBase): what every machine
// of the simulated engine offers, its liquid-handler structure and the mix command.

using System.Threading;

namespace DriverLib.Engine
{
    public class MachineBase
    {
        /// <summary>The structure of the liquid handler; the simulated machine is Standard until set.</summary>
        public ADPStructureType ADPStructure { get; set; } = ADPStructureType.Standard;

        /// <summary>Mixing moves no axis of the simulated machine: the liquid is mixed in place.</summary>
        public HxResult Mix(MixMParam param) => Completed();
        public HxResult Mix(MixMParamWH param) => Completed();
        public HxResult Mix(MixMParamSH param) => Completed();

        /// <summary>
        /// A motion or reading of the simulated machine ends at once; the short pause only keeps
        /// a repeat loop of the program from spinning.
        /// </summary>
        protected static HxResult Completed(params string[] details)
        {
            Thread.Sleep(10);
            return HxResult.Passed(details);
        }

        /// <summary>The start parameters of the machine's run.</summary>
        public System.Collections.Generic.List<string> InitParm { get; } = new System.Collections.Generic.List<string>();
        /// <summary>The machine's shared data and its deck layout.</summary>
        public static ShareWareHouse ShareWareHouse { get; } = new ShareWareHouse();
        public static MachineLayout Layout { get; } = new MachineLayout();

        /// <summary>A local offset of the machine's map.</summary>
        public class LocalOffsetInfo
        {
            public System.Windows.Point Offset { get; set; }
            public float OffsetZ { get; set; }
            public float RotateTheta { get; set; }
            public bool ShowInMap { get; set; }
            public string Remark { get; set; }
        }

        /// <summary>The local offsets set so far, by remark.</summary>
        public System.Collections.Generic.Dictionary<string, LocalOffsetInfo> LocalOffsets { get; } = new System.Collections.Generic.Dictionary<string, LocalOffsetInfo>();

        /// <summary>Stores the offset; false when one with the same remark was already there and is updated.</summary>
        public bool SetOrUpdateLocalOffset(LocalOffsetInfo info)
        {
            bool added = !LocalOffsets.ContainsKey(info.Remark ?? string.Empty);
            LocalOffsets[info.Remark ?? string.Empty] = info;
            return added;
        }

        /// <summary>The storage tool's commands to the machine.</summary>
        public static MethodMachineCommands MethodMachine { get; } = new MethodMachineCommands();
    }
}
