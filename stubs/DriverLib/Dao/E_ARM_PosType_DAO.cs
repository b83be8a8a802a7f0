// Stand-in for the robot driver's stored arm point names (DriverLib.Dao.E_ARM_PosType_DAO) and
// the platform's axis numbers (DriverLib.Device.DriverAxisNameHXFX).
namespace DriverLib.Dao
{
    public enum E_ARM_PosType_DAO
    {
        Pos1,
        Pos2,
        Pos3,
        Pos4
    }
}

namespace DriverLib.Device
{
    public enum DriverAxisNameHXFX
    {
        Axis_GrabRotate = 15
    }
}
