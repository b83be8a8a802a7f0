// Stand-in for the robot driver's unload-tips parameters (DriverLib.Engine.UnloadTipsMParamWH).
namespace DriverLib.Engine
{
    public class UnloadTipsMParamWH
    {
        public int armId;
        public int channelCount;
        public float xAxisVal;
        public float yAxisVal;
        public float[] zAxisVal;
        public int[] channelId;
        public float basezAxisVal;
    }
}
