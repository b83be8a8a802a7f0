// Stand-in for the robot driver's calibration modes (DriverLibrary.CalibrateMode).
namespace DriverLibrary
{
    public enum CalibrateMode : ushort
    {
        G,
    }
}
