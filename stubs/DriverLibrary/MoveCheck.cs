// Stand-in for the robot driver's move-check values (DriverLibrary): alarm codes and the risk of
// a Z move.
namespace DriverLibrary
{

    public enum CheckMoveRiskLevel
    {
        None,
    }
}
