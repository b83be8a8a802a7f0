// Stand-in for the robot driver's command device (DriverLibrary.Commands): commands sent to the
// simulated machine succeed.
using DriverLib.Engine;

namespace DriverLibrary.Commands
{
    /// <summary>The driver's devices.</summary>
    public static class Instance
    {
        public static AiDevice AiDevice { get; } = new AiDevice();
    }

    public class AiDevice
    {
        /// <summary>Sends a command's parameters to the machine.</summary>
        public HxResult SendCommand(object command) => HxResult.Passed();
    }
}
