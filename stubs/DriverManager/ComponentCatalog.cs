// Stand-in for the robot driver's catalogue of component names (DriverManager.ComponentCatalog).
namespace DriverManager
{
    public static class ComponentCatalog
    {
        public static class ComponentName
        {
            public static class Main
            {
                public const string Axes_1 = "Axes_1";
            }
        }
    }
}
