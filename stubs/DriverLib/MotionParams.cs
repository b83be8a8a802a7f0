// Stand-in for the robot driver's motion parameter sets (DriverLib.Engine): what a command of the
// simulated machine is given, with the members the program sets.
namespace DriverLib.Engine
{
    public class HomeMParam
    {
    }

    public class UltrasonicMParam
    {
        public int Ultrason { get; set; }
        public int FramesNum { get; set; }
        public int FramesType { get; set; }
        public string latticeName { get; set; }
        public float objectCenterXVal { get; set; }
        public float objectCenterYVal { get; set; }
        public int ultrasonicObjectType { get; set; }
        public float objectDivideRowCount { get; set; }
        public float objectDivideColumnCount { get; set; }
        public float objectDividePointA1ToA2Val { get; set; }
        public float objectDividePointA1ToB1Val { get; set; }
        public float objectDividePointA1ToLongVal { get; set; }
        public float objectDividePointA1ToWideVal { get; set; }
        public float[] objectDividePointXVal { get; set; }
        public float[] objectDividePointYVal { get; set; }
    }

    /// <summary>The arm, channels and positions every pipetting command carries.</summary>
    public class ChannelMParam
    {
        public int armId { get; set; }
        public int channelCount { get; set; }
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float[] zAxisVal { get; set; }
        public int[] channelId { get; set; }
        public float basezAxisVal { get; set; }
    }

    /// <summary>The tip box, tip checks and shaking of a tip load or unload.</summary>
    public class TipsMParam : ChannelMParam
    {
        public int GripperTip { get; set; }
        public int FramesNum { get; set; }
        public int FramesType { get; set; }
        public int Executedly1 { get; set; }
        public int Executednum1 { get; set; }
        public int Reversalnum { get; set; }
        public int Rotationm { get; set; }
    }

    public class LoadTipsMParamWH : TipsMParam
    {
        public int TiphDepth { get; set; }
        public int Kosnyv { get; set; }
        public int TipWasteType { get; set; }
        public int loadModel { get; set; }
    }

    public class UnloadTipsMParamWH : TipsMParam
    {
        public int Lossoffset { get; set; }
    }

    public class ChoiceMParamWH
    {
        public int FramesNum { get; set; }
        public int Framesname { get; set; }
        public int FramesType { get; set; }
        public int Executedly1 { get; set; }
        public int Executednum1 { get; set; }
        public int Reversalnum { get; set; }
        public int Rotationm { get; set; }
        public int armId { get; set; }
        public int channelId { get; set; }
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float zAxisVal { get; set; }
        public float basezAxisVal { get; set; }
        public int choiceAfterDelay { get; set; }
        public float currentLengthOfTip { get; set; }
        public float xLengthOfGap { get; set; }
        public float yLengthOfGap { get; set; }
        public string latticeName { get; set; }
        public float centerPointVal { get; set; }
        public bool enableSupersonic { get; set; }
        public int choiceMode { get; set; }
    }

    public class AspirateMParamWH : ChannelMParam
    {
        public int aspirateSpeed { get; set; }
        public int aspirateAcceleration { get; set; }
        public bool isBeforeAir { get; set; }
        public bool isAfterAir { get; set; }
        public int aspirateDelay { get; set; }
        public int aspirateOutSpeed { get; set; }
        public bool isKnockWall { get; set; }
        public bool isMix { get; set; }
        public int mixCount { get; set; }
        public float mixvolume { get; set; }
        public float mixzAxisVal { get; set; }
        public int beforeAirDelay { get; set; }
        public float beforeAirpAxisVal { get; set; }
        public int afterAirDelay { get; set; }
        public float afterAirpAxisVal { get; set; }
        public bool isIncLiquidBefore { get; set; }
        public float IncLiquidBeforepAxisVal { get; set; }
        public bool isIncLiquidAfter { get; set; }
        public float IncLiquidAfterpAxisVal { get; set; }
    }

    public class CoatingMParamWH : ChannelMParam
    {
        public int coatingShape { get; set; }
        public float[] zChAxisVal { get; set; }
        public float rangeVal { get; set; }
        public float coatingSpeed { get; set; }
    }

    public class GripTransportMParam
    {
        public int gripState { get; set; }
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float zAxisVal { get; set; }
        public float basezAxisVal { get; set; }
        public float angleVal { get; set; }
        public int squeezeVal { get; set; }
        public int spreadVal { get; set; }
        public int gripSpeed { get; set; }
        public float GripperNo { get; set; }
        public float TargetY { get; set; }
        public float SourceZ { get; set; }
        public float SourceY { get; set; }
        public float OffsetX { get; set; }
        public float TargetZ { get; set; }
        public float OpenMode { get; set; }
        public float GripForce { get; set; }
        public float Speed { get; set; }
        public float SafeZ { get; set; }
        public int bGripRow { get; set; }
        public int bGripColumn { get; set; }
        public int tbGripperCount { get; set; }
        public int bManipulatorID { get; set; }
        public int tTargetRail { get; set; }
        public int bSourceRackID { get; set; }
        public int bSourceWell { get; set; }
        public int bSourceGripHold { get; set; }
        public int bTargetRackID { get; set; }
        public int bTargetWell { get; set; }
        public int bTargetGripHold { get; set; }
    }
}
