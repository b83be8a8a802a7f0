// Stand-in for the robot driver's facade (DriverLibrary.DriveBaseFacade): the simulated machine's
// axes, channels and grippers, the same components the registry holds for this device.
using DriverManager;
using DriverManager.DriverLibrary;

namespace DriverLibrary
{
    public class DriveBaseFacade
    {
        public static DriveBaseFacade Instance { get; } = new DriveBaseFacade();

        public AxesComp Axes => (AxesComp)ComponentsManager.Instance.ComponentDic[DeviceIpComponetFactoryAssemly.DeviceIp + "AXNS"];
        public TipsComp Tips => (TipsComp)ComponentsManager.Instance.ComponentDic[DeviceIpComponetFactoryAssemly.DeviceIp + "Tips"];
        public GrippersComp Grippers => (GrippersComp)ComponentsManager.Instance.ComponentDic[DeviceIpComponetFactoryAssemly.DeviceIp + "Grippers_1"];
    }
}
