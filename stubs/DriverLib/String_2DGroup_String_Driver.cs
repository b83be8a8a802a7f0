// Stand-in for the robot driver's base of the axis component (DriverLib.BLL): the type the X9
// screen holds the axis component as while it sends the grab axes home.
namespace DriverLib.BLL
{
    public abstract class String_2DGroup_String_Driver
    {
        public abstract bool SyncAxisSetMoveAbsSingle(string[] axes, float[] targets, int speed);
    }
}
