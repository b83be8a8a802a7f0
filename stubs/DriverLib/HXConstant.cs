// Stand-in for the robot driver's constants (DriverLib.HXConstant): the component registry keys.
namespace DriverLib
{
    public static class HXConstant
    {
        public const string Component_Axes = "Axes";
    }
}
