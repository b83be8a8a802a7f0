// Stand-in for the robot driver's run configuration (DriverLib.Engine.RunCfgHandler): the nozzle
// hand that maps a rinse position to a channel of the simulated machine.
namespace DriverLib.Engine
{
    public static class RunCfgHandler
    {
        public static NozzleHand hand { get; } = new NozzleHand();
    }

    public class NozzleHand
    {
        /// <summary>Maps the position to a bed column at once; the simulated machine has no visible channel.</summary>
        public int MapPosChannelAndBedColumn(float position, int column, ref bool visibleChannel)
        {
            visibleChannel = false;
            return 0;
        }
    }
}
