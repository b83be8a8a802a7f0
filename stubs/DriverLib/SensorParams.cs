// Stand-in for the robot driver's tip-sensor parameters (DriverLib.Engine): what the screens fill
// in before an up- or down-sensor command.
namespace DriverLib.Engine
{
    public class UpSensorMParamWH
    {
        public int armId;
        public int channelCount;
        public float xAxisVal;
        public float yAxisVal;
        public float[] zAxisVal;
        public float basezAxisVal;
        public int unloadModel;
    }

    public class DownSensorMParamWH
    {
        public int armId;
        public int channelCount;
        public int[] channelId;
        public float xAxisVal;
        public float yAxisVal;
        public float[] zAxisVal;
        public float basezAxisVal;
    }
}
