// Stand-in for the robot driver's component registry (DriverManager.DriverLibrary.ComponentsManager):
// the simulated machine's components under every key the screens ask for.
using System.Collections.Generic;

namespace DriverManager.DriverLibrary
{
    public class ComponentsManager
    {
        public AxesComp Axes { get; } = new AxesComp();
        public TipsComp Tips { get; } = new TipsComp();
        public GrippersComp Grippers { get; } = new GrippersComp();

        public Dictionary<string, object> ComponentDic { get; } = new Dictionary<string, object>();

        public ComponentsManager()
        {
            ComponentDic["Message 1566"] = Axes;
            ComponentDic["Message 1580"] = Tips;
            ComponentDic["Message 1596"] = Grippers;
        }
    }
}
