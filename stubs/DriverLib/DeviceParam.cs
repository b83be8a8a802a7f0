// Stand-in for the robot driver's hardware settings and homing (DriverLib.Engine): the simulated
// device connects and homes at once.
namespace DriverLib.Engine
{

    public class DeviceParam
    {
        public string CanPort { get; set; } = "CAN0";
        public int BaudRate { get; set; } = 500000;

        public object ConnectCAN() => HxResult.Passed();

        /// <summary>Runs the home on the engine given and answers its result.</summary>
        public HxResult Invoke(MethodAction action, HomeMParam param) => action.Home(param);
    }
}
