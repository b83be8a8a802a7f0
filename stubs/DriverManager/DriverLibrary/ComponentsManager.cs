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
            ["Axes"] = X9Machine,
            ["Grippers"] = X9Machine,
            ["Tips"] = new TipsComp(),
            ["Channels"] = new ChannelsComp(),
            ["Gripper_HC"] = new HXGripper_HC.HCMotorDriverBus(),
        };

        /// <summary>The X9's axes and grippers are one simulated machine.</summary>
        private static GrippersComp X9Machine => x9Machine ??= new GrippersComp();

        private static GrippersComp x9Machine;
    }
}
