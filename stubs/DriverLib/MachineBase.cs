// Stand-in for the robot driver's machine base (DriverLib.Engine.MachineBase): what every machine
// of the simulated engine offers, its liquid-handler structure and the mix command.

namespace DriverLib.Engine
{
    public class MachineBase
    {
        /// <summary>The structure of the liquid handler; the simulated machine is Standard until set.</summary>
        public ADPStructureType ADPStructure { get; set; } = ADPStructureType.Standard;

        /// <summary>Mixing moves no axis of the simulated machine: the liquid is mixed in place.</summary>
        public HxResult Mix(MixMParam param) => HxResult.Passed();
        public HxResult Mix(MixMParamWH param) => HxResult.Passed();
        public HxResult Mix(MixMParamSH param) => HxResult.Passed();
    }
}
