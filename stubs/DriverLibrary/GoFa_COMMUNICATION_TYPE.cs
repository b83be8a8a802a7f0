// Stand-in for the robot driver's axis bus kinds (DriverLibrary).
namespace DriverLibrary
{
    public enum GoFa_COMMUNICATION_TYPE
    {
        COMM_ETHERCAT,
        COMM_CAN,
        COMM_SERIAL,
    }
}
