// Stand-in for the robot driver's component registry (DriverManager.DriverLibrary.ComponentsManager):
// it holds the simulated machine's components under the keys the screens ask for.
using System.Collections.Generic;

namespace DriverManager.DriverLibrary
{
    public class ComponentsManager
    {
        private static readonly AxesComp Axes = new AxesComp();
        private static readonly TipsComp Tips = new TipsComp();
        private static readonly GrippersComp Grippers = new GrippersComp();

        public Dictionary<string, object> ComponentDic { get; } = new Dictionary<string, object>
        {
            { "WELDERIO_LVPCI_AXIS", Axes },
            { "WELDERIO_LVPCI_TIPS", Tips },
            { "WELDERIO_LVPCI_GRIPPERS", Grippers },
        };
    }
}
