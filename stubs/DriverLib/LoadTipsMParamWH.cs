// Stand-in for the robot driver's load-tips parameters (DriverLib.Engine.LoadTipsMParamWH).
namespace DriverLib.Engine
{
    public class LoadTipsMParamWH
    {
        public int armId;
        public int channelCount;
        public float xAxisVal;
        public float yAxisVal;
        public float[] zAxisVal;
        public int[] channelId;
        public float basezAxisVal;
        public int loadModel;
    }
}
