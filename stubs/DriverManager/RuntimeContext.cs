// Stand-in for the robot driver's runtime lists (DriverManager.RuntimeContext, McCardConfigs):
// both give the components of the registry.
using System.Collections.Generic;
using System.Linq;
using DriverLibrary;

namespace DriverManager
{
    public static class RuntimeContext
    {
        public static IEnumerable<object> ComponentList => Singleton<DriverLibrary.ComponentsManager>.Instance.ComponentDic.Values;
    }

    public class McCardConfigs
    {
        public static McCardConfigs Instance { get; } = new McCardConfigs();

        public AxesComp axesComp => RuntimeContext.ComponentList.OfType<AxesComp>().FirstOrDefault();
        public TipsComp tipsComp => RuntimeContext.ComponentList.OfType<TipsComp>().FirstOrDefault();
    }
}
