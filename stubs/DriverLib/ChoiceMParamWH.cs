// Stand-in for the robot driver's choice (tip touch) parameters (DriverLib.Engine.ChoiceMParamWH).
namespace DriverLib.Engine
{
    public class ChoiceMParamWH
    {
        public int armId;
        public int channelId;
        public float xAxisVal;
        public float yAxisVal;
        public float zAxisVal;
        public float basezAxisVal;
        public int choiceAfterDelay;
    }
}
