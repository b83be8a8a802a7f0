// Stand-in for the robot driver's alarm codes (DriverLibrary.AlarmCodeType).
namespace DriverLibrary
{
    public enum AlarmCodeType
    {
        None,
    }
}
