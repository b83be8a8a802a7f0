// Stand-in for the robot driver's fixed names (DriverManager): axis and port names of the
// simulated machine, RFID board types and the tip pick-and-place set-up.
namespace DriverManager
{
    public static class AxesConfig
    {
        public const string COAXIAL_CAMERA = "COAXIAL_CAMERA";
    }

    public static class StaticConfig
    {
        public const string XY_LARGE_SUCK = "XY_LARGE_SUCK";
    }

    public enum VarRFIDType
    {
        XHSetMain,
    }

    public class IO_TipPickAndPlaceInitSet
    {
    }
}
