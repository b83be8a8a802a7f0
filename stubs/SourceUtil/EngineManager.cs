// Stand-in for the robot driver's engine figures (SourceUtil.EngineManager): the arms and the
// pallets per magazine of the simulated machine.
using DriverLib.Engine;

namespace SourceUtil
{
    public static class EngineManager
    {
        public static int GetArmCount(MethodAction engine) => engine.ArmIds.Length;

        public static int GetPalletsPerCock(MethodAction engine) => engine.PlateCount;
    }
}
