// Stand-in for the robot driver's shared command layer (DriverLib.Engine.PubCommBLL).
namespace DriverLib.Engine
{
    public class PubCommBLL
    {
        public static PubCommBLL Instance { get; } = new PubCommBLL();

        public CommBll CommBll { get; } = new CommBll();
    }

    public class CommBll
    {
        /// <summary>One grip transport: the simulated gripper carries it out at once.</summary>
        public HxResult GripTransport(GripTransportMParam param)
        {
            return HxResult.Passed();
        }
    }
}
