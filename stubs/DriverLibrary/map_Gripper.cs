// Stand-in for the robot driver's gripper axis map (DriverLibrary.Config.map_Gripper): a gripper
// axis of the simulated machine looked up by its type, as a set that holds that axis.
namespace DriverLibrary.Config
{
    public static class map_Gripper
    {
        public static AxisSet GetAxisByType(string type) => new AxisSet { Name = type, Axis = new[] { type } };
    }
}
