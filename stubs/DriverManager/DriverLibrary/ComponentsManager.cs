// Stand-in for the robot driver's component registry (DriverManager.DriverLibrary): the simulated
// machine's components under every key the program asks for.
using System.Collections.Generic;

namespace DriverManager.DriverLibrary
{
    public class ComponentsManager
    {
        public static ComponentsManager Instance { get; } = new ComponentsManager();

        public Dictionary<string, object> ComponentDic { get; } = new Dictionary<string, object>
        {
            ["IGESAirHandle"] = new AxesComp(),
            ["IGESTips"] = new TipsComp(),
            ["IGESMan"] = new GrippersComp(),
            ["IGESPU"] = new GrippersComp(),
            [DeviceIpComponetFactoryAssemly.DeviceIp + "AXNS"] = new AxesComp(),
            [DeviceIpComponetFactoryAssemly.DeviceIp + "Tips"] = new TipsComp(),
            [DeviceIpComponetFactoryAssemly.DeviceIp + "Grippers_1"] = new GrippersComp(),
        };
    }
}
