// Stand-in for the robot driver's device-driver keys (DriverLibrary.DeviceDriverInstance): the
// names under which the component registry holds the Elisa's components.
namespace DriverLibrary
{
    public static class DeviceDriverInstance
    {
        public static class DeviceDriver
        {
            public const string Xy_Axis = "Xy_Axis";
            public const string Tips = "Tips";
            public const string Grippers = "Grippers";
        }
    }
}
