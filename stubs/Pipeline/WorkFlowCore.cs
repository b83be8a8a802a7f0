// Stand-in for the pipetting library's work flows (Pipeline.WorkFlowCore): the simulated machine
// ends them at once.
using System.Threading.Tasks;
using DriverManager;
using DriverLib.Engine;

namespace Pipeline
{
    public static class WorkFlowCore
    {
        /// <summary>Calibrates the head's Z: the simulated pipette goes back to its zero.</summary>
        public static Task CalibrateZ(TipsComp tips, AxesComp axes, PipetteDriver pipette, int head, string stepsToMm, string threshold, string threshold2)
        {
            pipette.Reset(pipette.AxisCollect[0]);
            return Task.CompletedTask;
        }

        /// <summary>Checks the serial number every period until the quit signal; the simulated one never changes.</summary>
        public static async Task CheckSerialNumber(int period, bool repeat)
        {
            while (repeat && !MethodAction.Instance.QuitSignal)
            {
                await Task.Delay(period);
            }
        }
    }
}
