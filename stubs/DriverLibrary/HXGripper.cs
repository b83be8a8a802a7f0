// Stand-in for the robot driver's gripper (DriverLibrary.HXGripper): the X positions it keeps
// clear of, parks at and works at, as set.
namespace DriverLibrary
{
    public class HXGripper
    {
        public float SafeXPos { get; set; }
        public float HomeXPos { get; set; }
        public float WorkXPos { get; set; }

        public float GetSafeXPos() => SafeXPos;
        public float GetHomeXPos() => HomeXPos;
        public float GetWorkXPos() => WorkXPos;
    }
}
