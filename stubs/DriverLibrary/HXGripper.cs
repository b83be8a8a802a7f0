// Stand-in for the robot driver's gripper device (DriverLibrary.HXGripper): its name and the
// heights and angles it works at.
namespace DriverLibrary
{
    public class HXGripper
    {
        public string Name { get; set; }
        public float Height { get; set; } = 100f;
        public float Theta { get; set; }
        public float TransferTheta { get; set; }
    }
}
