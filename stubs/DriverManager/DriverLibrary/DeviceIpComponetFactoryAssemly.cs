// Stand-in for the robot driver's component factory (DriverManager.DriverLibrary): the address
// that prefixes a device's component keys; the simulated machine has none.
namespace DriverManager.DriverLibrary
{
    public static class DeviceIpComponetFactoryAssemly
    {
        public static string DeviceIp { get; set; } = string.Empty;
    }
}
