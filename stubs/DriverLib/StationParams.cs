// Stand-in for the robot driver's station parameters (DriverLib.Engine): load tips, tip choice,
// unload tips, ultrasonic and grip transport. The names some callers spell in PascalCase are the
// same values as the lower-case ones where both exist.
namespace DriverLib.Engine
{
    public class LoadTipsMParamWH
    {
        public string armId { get; set; }
        public int channelCount { get; set; }
        public int[] channelId { get; set; }
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float[] zAxisVal { get; set; }
        public float basezAxisVal { get; set; }
        public int loadModel { get; set; }

        public string ArmId { get => armId; set => armId = value; }
        public int Count { get => channelCount; set => channelCount = value; }
        public int[] Channels { get => channelId; set => channelId = value; }
        public float X { get => xAxisVal; set => xAxisVal = value; }
        public float Y { get => yAxisVal; set => yAxisVal = value; }
        public float[] Heights { get => zAxisVal; set => zAxisVal = value; }
        public float ZOffset { get => basezAxisVal; set => basezAxisVal = value; }
        public int Mode { get => loadModel; set => loadModel = value; }

        public int ArmNo { get; set; }
        public double Readio { get; set; }
        public int TipsNo { get; set; }
    }

    public class ChoiceMParamWH
    {
        public string armId { get; set; }
        public int channelId { get; set; }
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float zAxisVal { get; set; }
        public float basezAxisVal { get; set; }
        public float currentLengthOfTip { get; set; }
        public float xLengthOfGap { get; set; }
        public float yLengthOfGap { get; set; }
        public string latticeName { get; set; }
        public float centerPointVal { get; set; }
        public bool enableSupersonic { get; set; }
        public int choiceAfterDelay { get; set; }
        public int choiceMode { get; set; }
        public float maxDetectSpacingValue { get; set; }
        public float minDetectSpacingValue { get; set; }

        public string ArmId { get => armId; set => armId = value; }
        public int Channel { get => channelId; set => channelId = value; }
        public float X { get => xAxisVal; set => xAxisVal = value; }
        public float Y { get => yAxisVal; set => yAxisVal = value; }
        public float Z { get => zAxisVal; set => zAxisVal = value; }
        public float ZOffset { get => basezAxisVal; set => basezAxisVal = value; }
        public int Mode { get => choiceMode; set => choiceMode = value; }
        public int Timeout { get => choiceAfterDelay; set => choiceAfterDelay = value; }
        public string Name { get => latticeName; set => latticeName = value; }
        public float Volume { get; set; }
        public float AirGap { get; set; }
        public float Delay { get; set; }
        public string Message { get; set; }
        public bool Confirm { get; set; }

        public int ArmNo1 { get; set; }
        public int ArmNo2 { get; set; }
        public int Index { get; set; }
    }

    public class UnloadTipsMParamWH
    {
        public string armId { get; set; }
        public int channelCount { get; set; }
        public int[] channelId { get; set; }
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float[] zAxisVal { get; set; }
        public float basezAxisVal { get; set; }
        public string vTestTipsRecordX { get; set; }
        public string vTestTipsRecordY { get; set; }
        public string vTestTipsRecordZ { get; set; }
        public string vTestTipsRecordBase { get; set; }
        public string vTestTipsRecordBaseZ { get; set; }

        public string ArmId { get => armId; set => armId = value; }
        public int Count { get => channelCount; set => channelCount = value; }
        public int[] Channels { get => channelId; set => channelId = value; }
        public float X { get => xAxisVal; set => xAxisVal = value; }
        public float Y { get => yAxisVal; set => yAxisVal = value; }
        public float[] Heights { get => zAxisVal; set => zAxisVal = value; }
        public float ZOffset { get => basezAxisVal; set => basezAxisVal = value; }

        public int ArmNo { get; set; }
        public bool HasResult { get; set; }
        public int OrificeNo { get; set; }
        public int TipsNo { get; set; }
        public int StationNo { get; set; }
    }

    public class UltrasonicMParam
    {
        public string latticeName { get; set; }
        public float objectCenterXVal { get; set; }
        public float objectCenterYVal { get; set; }
        public int ultrasonicObjectType { get; set; }
        public int objectDivideRowCount { get; set; }
        public int objectDivideColumnCount { get; set; }
        public float objectDividePointA1ToA2Val { get; set; }
        public float objectDividePointA1ToB1Val { get; set; }
        public float objectDividePointA1ToLongVal { get; set; }
        public float objectDividePointA1ToWideVal { get; set; }
        public float objectDividePointXVal { get; set; }
        public float objectDividePointYVal { get; set; }

        public string Name { get => latticeName; set => latticeName = value; }
        public float X { get => objectCenterXVal; set => objectCenterXVal = value; }
        public float Y { get => objectCenterYVal; set => objectCenterYVal = value; }
        public float[] OffsetsX { get; set; }
        public float[] OffsetsY { get; set; }
        public int Channel { get; set; }
        public float Step { get; set; }
        public float Times { get; set; }
        public float Z { get; set; }
        public float SafeZ { get; set; }
        public float Width { get; set; }
        public float Length { get; set; }

        public int ArmNo { get; set; }
        public int SamplingTimes { get; set; }
    }

    public class GripTransportMParam
    {
        public float GripMode { get; set; }
        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
        public float U { get; set; }
        public float R { get; set; }
        public float GripForce { get; set; }
        public float GripTime { get; set; }
        public float Speed { get; set; }
        public float Acc { get; set; }
    }
}
