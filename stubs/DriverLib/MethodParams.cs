// Stand-in for the robot driver's command parameters (DriverLib.Engine): plain holders of the
// values a command is given. Some callers spell the fields in camelCase, others in PascalCase;
// both spellings are here.
namespace DriverLib.Engine
{
    public class LoadTipsMParamWH
    {
        public int armId;
        public int channelCount;
        public int[] channelId;
        public float xAxisVal;
        public float yAxisVal;
        public float[] zAxisVal;
        public float basezAxisVal;
        public int loadModel;
        public int ArmId;
        public int TipCount;
        public int[] TipIds;
        public float PosX;
        public float PosY;
        public float[] PosZ;
        public float Speed;
        public int Mode;
    }

    public class UnloadTipsMParamWH
    {
        public int armId;
        public int channelCount;
        public int[] channelId;
        public float xAxisVal;
        public float yAxisVal;
        public float[] zAxisVal;
        public float basezAxisVal;
        public int ArmId;
        public int TipCount;
        public int[] TipIds;
        public float PosX;
        public float PosY;
        public float[] PosZ;
        public float Speed;
    }

    public class ChoiceMParamWH
    {
        public int armId;
        public int channelId;
        public float xAxisVal;
        public float yAxisVal;
        public float zAxisVal;
        public float basezAxisVal;
        public int choiceAfterDelay;
        public int ArmId;
        public int TipId;
        public float PosX;
        public float PosY;
        public float PosZ;
        public float Speed;
        public float Depth;
        public float OffsetX;
        public float OffsetY;
        public string LiquidName;
        public string ContainerName;
        public bool IsPierce;
        public int Times;
        public int Timeout;
    }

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

    public class GripTransportMParam
    {
        public int PortNo { get; set; }
        public float PositionX { get; set; }
        public float PositionY { get; set; }
        public float PositionZ { get; set; }
        public float PositionR { get; set; }
        public float PositionT { get; set; }
        public float GripMode { get; set; }
        public float Delay { get; set; }
        public float Speed { get; set; }
        public float Acc { get; set; }
    }

    public class UltrasonicMParam
    {
        public string LiquidName;
        public float PosX;
        public float PosY;
        public int Channel;
        public float Duration;
        public float Power;
        public float Frequency;
        public float Depth;
        public float Amplitude;
        public float Temperature;
        public float[] OffsetsX;
        public float[] OffsetsY;
    }
}
