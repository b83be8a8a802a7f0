// Stand-in for the robot driver's shared components (DriverManager.DriverComponents): the same
// simulated components as the registry holds.
using DriverManager.DriverLibrary;

namespace DriverManager
{
    public static class DriverComponents
    {
        public static AxesComp AxesComp => global::DriverLibrary.Singleton<ComponentsManager>.Instance.Axes;
        public static GrippersComp GrippersComp => global::DriverLibrary.Singleton<ComponentsManager>.Instance.Grippers;
    }
}
