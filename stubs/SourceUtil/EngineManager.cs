// Stand-in for the robot driver's engine figures (SourceUtil.EngineManager): the arms (one per plate
// magazine) and the pallets per magazine of the simulated machine.
using DriverLib.Engine;

namespace SourceUtil
{
    public static class EngineManager
    {
        public static int GetArmCount(MethodAction engine) => engine.DeviceCount;

        public static int GetPalletsPerCock(MethodAction engine) => engine.PlateCount;
    }
}
