// Stand-in for the robot driver's gripper (DriverLibrary.HXGripper): its taught yield positions,
// and grip and rotate commands that the simulated machine carries out at once.
namespace DriverLibrary
{
    public class HXGripper
    {
        public float SafeX { get; set; }
        public double BasePosition { get; set; }
        public double HandPosition { get; set; }
        public float YieldAxisxPos { get; set; }
        public float YieldStartAxisxPos { get; set; }
        public float YieldAxisYMovetoPos { get; set; }
        public float YieldAxisGrabRotatetoPos { get; set; }
        public float YieldAxisinitPos { get; set; }

        /// <summary>The last grip and rotate modes set, by gripper index.</summary>
        public System.Collections.Generic.Dictionary<int, float> GripModes { get; } = new System.Collections.Generic.Dictionary<int, float>();
        public System.Collections.Generic.Dictionary<int, float> RotateModes { get; } = new System.Collections.Generic.Dictionary<int, float>();

        public bool Grip(string code, float mode, int index, float speed, int timeout)
        {
            GripModes[index] = mode;
            return true;
        }

        public bool Rotate(string code, float mode, int index, float speed, int timeout)
        {
            RotateModes[index] = mode;
            return true;
        }
    }
}
