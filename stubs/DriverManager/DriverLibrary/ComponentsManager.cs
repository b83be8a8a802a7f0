// Stand-in for the robot driver's component registry (DriverManager.DriverLibrary.ComponentsManager):
// the simulated machine's components, by every key the program looks them up with. All axis keys
// name the one simulated axes component.
using System.Collections.Generic;
using DataRWDalDrive;
using DriverLib;
using DriverLibrary;

namespace DriverManager.DriverLibrary
{
    public class ComponentsManager
    {
        public static ComponentsManager Instance => Singleton<ComponentsManager>.Instance;

        public Dictionary<string, object> ComponentDic { get; } = new Dictionary<string, object>();

        public ComponentsManager()
        {
            AxesComp axes = new AxesComp();
            foreach (string key in new[]
            {
                HXConstant.Component_Axes, "AxesComp", DriverType.AxesCard.ToString(), CNCLabel.Axis1.ToString(),
                ComponentCatalog.ComponentName.Main.Axes_1, "RootComp_0/Axes0", "机械手1", "Gantry1_FanucCRX_CY5", "",
            })
            {
                ComponentDic[key] = axes;
            }
            ComponentDic["TipsComp"] = new TipsComp();
            ComponentDic["IGESAirHandle"] = new AxesComp();
            ComponentDic["IGESTips"] = new TipsComp();
            ComponentDic["IGESMan"] = new GrippersComp();
            ComponentDic["IGESPU"] = new GrippersComp();
            ComponentDic["AxesPositions"] = axes;
            ComponentDic["Tips"] = ComponentDic["TipsComp"];
            ComponentDic["grippers"] = new GrippersComp();
        }
    }
}
