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

        /// <summary>The storage tool's commands to the machine.</summary>
        public static MethodMachineCommands MethodMachine { get; } = new MethodMachineCommands();
    }
}
