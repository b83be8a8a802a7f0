// Stand-in for the robot driver's component registry (DriverManager.DriverLibrary.ComponentsManager):
// it holds one simulated component under each key the program asks for.
using System.Collections.Generic;

namespace DriverManager.DriverLibrary
{
    public class ComponentsManager
    {
        public Dictionary<string, object> ComponentDic { get; } = new Dictionary<string, object>
        {
            { "Axes", new AxesComp() },
            { "Tips", new TipsComp() },
            { "Grippers", new GrippersComp() },
            { "GripperMotor", new GripperMotorComp() },
        };
    }
}
