// Stand-in for the robot driver's alarm codes (DriverLibrary.AlarmCodeType): the simulated
// machine raises none.
namespace DriverLibrary
{
    public enum AlarmCodeType
    {
        None,
    }
}
