// Stand-in for the robot driver's component registry (DriverManager.DriverLibrary): holds one
// simulated component under every key the screens ask for.
using System.Collections.Generic;
using DriverManager.GVL;

namespace DriverManager.DriverLibrary
{
    public class ComponentsManager
    {
        public static ComponentsManager Instance { get; } = new ComponentsManager();

        public Dictionary<string, object> ComponentDic { get; } = new Dictionary<string, object>
        {
            { FlowConst.AXES_COMP, new AxesComp() },
            { FlowConst.TIPS_COMP, new TipsComp() },
            { FlowConst.GRIPPERS_COMP, new GrippersComp() },
        };
    }
}
