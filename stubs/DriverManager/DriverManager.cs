// Stand-in for the robot driver's manager (DriverManager.DriverManager): the simulated machine's
// axes and grippers, reached through the static _DriverManager.
namespace DriverManager
{
    public class DriverManager
    {
        public static DriverManager _DriverManager { get; } = new DriverManager();

        public AxesComp AxesCompHandle { get; } = DriverLibraryStorage.axesComp;
        public GrippersComp GrippersCompHandle { get; } = DriverLibraryStorage.gripperComp;
    }
}
