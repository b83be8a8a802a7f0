// Stand-ins for the robot driver's device services (DriverManager): the gripper bus and the
// device manager running tip commands; on the simulated machine every command succeeds.
using System.Threading.Tasks;
using DriverLib.Engine;

namespace DriverManager
{
    public class DriverBus
    {
        public static DriverBus Instance { get; } = new DriverBus();

        public HxResult GripTransport(GripTransportMParam param)
        {
            return HxResult.Passed();
        }
    }

    public class DeviceManager
    {
        private static readonly DeviceManager instance = new DeviceManager();

        public static DeviceManager GetInstance() => instance;

        public Task<HxResult> DoLoadTips(LoadTipsMParamWH param) => Task.FromResult(HxResult.Passed());

        public Task<HxResult> DoChioce(ChoiceMParamWH param) => Task.FromResult(HxResult.Passed());

        public Task<HxResult> DoUnLoadTips(UnloadTipsMParamWH param) => Task.FromResult(HxResult.Passed());
    }
}
