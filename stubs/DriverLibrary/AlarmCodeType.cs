// Stand-in for the robot driver's alarm codes (DriverLibrary).
namespace DriverLibrary
{
    public enum AlarmCodeType
    {
        None,
    }
}
