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
            ["AxesPositions"] = DriverManager._DriverManager.AxesCompHandle,
            ["Tips"] = DriverLibraryStorage.tipsComp,
            ["Gripper"] = DriverManager._DriverManager.GrippersCompHandle,
        };
    }
}
