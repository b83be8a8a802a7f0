// Stand-in for the robot driver's shared components (DriverManager.DriverComponents): the same
// simulated components as the registry holds.
using DriverManager.DriverLibrary;

namespace DriverManager
{
    public static class DriverComponents
    {
        public static AxesComp AxesComp => (AxesComp)ComponentsManager.Instance.ComponentDic["Message 1566"];
        public static GrippersComp GrippersComp => (GrippersComp)ComponentsManager.Instance.ComponentDic["Message 1596"];
    }
}
