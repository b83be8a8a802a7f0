// Stand-in for the robot driver's liquid scanner (DriverLibrary.Engine.LiquidScanerManager): its
// tip-drop command ends at once on the simulated machine.
using System.Threading.Tasks;
using DriverLib.Engine;

namespace DriverLibrary.Engine
{
    public class LiquidScanerManager
    {
        public static LiquidScanerManager Instance { get; } = new LiquidScanerManager();

        public LiquidScanerDriver MDriver1 { get; } = new LiquidScanerDriver();
    }

    public class LiquidScanerDriver
    {
        public Task UnloadCone(UnloadTipsMParamWH param)
        {
            return Task.CompletedTask;
        }
    }
}
