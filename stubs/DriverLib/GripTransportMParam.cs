// Stand-in for the robot driver's gripper transport parameters (DriverLib.Engine.GripTransportMParam):
// the fields of the pose, of the move and of the arms and positions the callers set.
namespace DriverLib.Engine
{
    public class GripTransportMParam
    {
        public int gripState;
        public float xAxisVal;
        public float yAxisVal;
        public float zAxisVal;
        public float basezAxisVal;
        public float angleVal;
        public float squeezeVal;
        public float spreadVal;
        public float gripSpeed;

        public int Mode { get; set; }
        public float PositionX { get; set; }
        public float PositionY { get; set; }
        public float PositionZ { get; set; }
        public float Offset { get; set; }
        public float Angle { get; set; }
        public int GripMode { get; set; }
        public float Speed { get; set; }
        public float Acceleration { get; set; }
        public int Timeout { get; set; }

        public int[] Arms { get; set; }
        public int FromArmPos { get; set; }
        public int ToArmPos { get; set; }
        public int FromPos { get; set; }
        public int ToPos { get; set; }
    }
}
