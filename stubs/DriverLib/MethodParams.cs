// Stand-in for the robot driver's motion parameter sets (DriverLib.Engine): plain settable
// values that the simulated machine's commands take.
using System.ComponentModel;
using DriverLibrary;

namespace DriverLib.Engine
{
    public class AddLiquidMParamSH
    {
        public int[] channelId { get; set; } = new int[0];
        [DisplayName("通道数量")]
        public int channelCount { get; set; }
        public float[] xAxisVal { get; set; } = new float[0];
        public float[] yAxisVal { get; set; } = new float[0];
        public float[] volume { get; set; } = new float[0];
    }

    public class AspirateMParam
    {
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float zAxisVal { get; set; }
        public float basezAxisVal { get; set; }
        public float aspirateSpeed { get; set; }
        public float aspirateAcceleration { get; set; }
        public float aspirateDeceleration { get; set; }
        public bool isBeforeAir { get; set; }
        public float beforeAirpAxisVal { get; set; }
        public int beforeAirDelay { get; set; }
        public bool isAfterAir { get; set; }
        public float afterAirpAxisVal { get; set; }
        public int afterAirDelay { get; set; }
        public bool isSurvey { get; set; }
        public float aspirateEnterSpeed { get; set; }
        public float aspirateOutSpeed { get; set; }
        public bool isMix { get; set; }
        public int mixCount { get; set; }
        public float pAxisVal { get; set; }
        public bool isIncLiquidBefore { get; set; }
        public float IncLiquidBeforepAxisVal { get; set; }
        public bool isIncLiquidAfter { get; set; }
        public float IncLiquidAfterpAxisVal { get; set; }
        public int aspirateDelay { get; set; }
        public bool isKnockWall { get; set; }
        public int knockDirection { get; set; }
        public float knockWellzAxisVal { get; set; }
        public float knockWellxOryAxisVal { get; set; }
        public float knockSpeed { get; set; }
        public int knockWallDelay { get; set; }
        public float wellDiameter { get; set; }
        public bool isMultiPointMix { get; set; }
        [DisplayName("多点混匀个数")]
        public int multiPointMixCount { get; set; }
        public float[] multiPointMixAspirateXAxisOffsetVal { get; set; } = new float[0];
        public float[] multiPointMixAspirateYAxisOffsetVal { get; set; } = new float[0];
        public float[] multiPointMixDispenseXAxisOffsetVal { get; set; } = new float[0];
        public float[] multiPointMixDispenseYAxisOffsetVal { get; set; } = new float[0];
        public int[] multiPointMixAspiratePositionValue { get; set; } = new int[0];
        public float[] multiPointMixAspirateDistance { get; set; } = new float[0];
        public float[] multiPointMixAspirateSpeed { get; set; } = new float[0];
        public int[] multiPointMixDispensePositionValue { get; set; } = new int[0];
        public float[] multiPointMixDispenseDistance { get; set; } = new float[0];
        public float[] multiPointMixDispenseSpeed { get; set; } = new float[0];
        public int armId { get; set; }
    }

    public class AspirateMParamSH : AspirateMParamWH
    {
        public float yChannelGapVal { get; set; }
        public float[] yChannelUnequalGapVal { get; set; } = new float[0];
        public int mixAspiratePositionValue { get; set; }
        public int mixDispensePositionValue { get; set; }
        public float mixAspirateDistance { get; set; }
        public float mixDispenseDistance { get; set; }
        public float mixzAxisVal { get; set; }
        public float wellzAxisVal { get; set; }
        public float wellBottomzAxisVal { get; set; }
        public int followupType { get; set; }
        public float surveyInitzVal { get; set; }
        public float surveyMaxzVal { get; set; }
        public float surveySpeed { get; set; }
        public int surveyRetryCount { get; set; }
        public int surveyCoefficient { get; set; }
        public int surveyFailHandleType { get; set; }
        public float sectionalArea { get; set; }
        public bool isMixFollowup { get; set; }
        public float followupSpeed { get; set; }
        public float followupDistance { get; set; }
        public float wellDiameter { get; set; }
        public bool isMultiPointAspirate { get; set; }
        public int multiPointAspirateCount { get; set; }
        public float[] xAxisAspirateOffsetVal { get; set; } = new float[0];
        public float[] yAxisAspirateOffsetVal { get; set; } = new float[0];
        public float[] zAxisAspirateOffsetVal { get; set; } = new float[0];
        public bool isMultiPointMix { get; set; }
        [DisplayName("多点混匀个数")]
        public int multiPointMixCount { get; set; }
        public float[] multiPointMixAspirateXAxisOffsetVal { get; set; } = new float[0];
        public float[] multiPointMixAspirateYAxisOffsetVal { get; set; } = new float[0];
        public float[] multiPointMixDispenseXAxisOffsetVal { get; set; } = new float[0];
        public float[] multiPointMixDispenseYAxisOffsetVal { get; set; } = new float[0];
        public int[] multiPointMixAspiratePositionValue { get; set; } = new int[0];
        public float[] multiPointMixAspirateDistance { get; set; } = new float[0];
        public float[] multiPointMixAspirateSpeed { get; set; } = new float[0];
        public int[] multiPointMixDispensePositionValue { get; set; } = new int[0];
        public float[] multiPointMixDispenseDistance { get; set; } = new float[0];
        public float[] multiPointMixDispenseSpeed { get; set; } = new float[0];
        public bool isCheckAspirate { get; set; }
        public bool isCheckAspirateBlock { get; set; }
        public bool isCheckAspirateEmpty { get; set; }
        public bool isCheckAspirateFoam { get; set; }
        public int[] aspirateEmptyThreshhold { get; set; } = new int[0];
        public int[] aspirateBlockThreshhold { get; set; } = new int[0];
        public int[] aspirateFoamThreshhold { get; set; } = new int[0];
    }

    public class AspirateMParamWH
    {
        public int armId { get; set; }
        [DisplayName("液体处理示教")]
        public int channelCount { get; set; }
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float[] zAxisVal { get; set; } = new float[0];
        public int[] channelId { get; set; } = new int[0];
        public float basezAxisVal { get; set; }
        public float aspirateSpeed { get; set; }
        public float aspirateAcceleration { get; set; }
        public float aspirateDeceleration { get; set; }
        public bool isBeforeAir { get; set; }
        public float beforeAirpAxisVal { get; set; }
        public int beforeAirDelay { get; set; }
        public bool isAfterAir { get; set; }
        public float afterAirpAxisVal { get; set; }
        public int afterAirDelay { get; set; }
        public bool isSurvey { get; set; }
        public float aspirateEnterSpeed { get; set; }
        public float aspirateOutSpeed { get; set; }
        public bool isMix { get; set; }
        public int mixCount { get; set; }
        public float[] pAxisVal { get; set; } = new float[0];
        public bool isIncLiquidBefore { get; set; }
        public float IncLiquidBeforepAxisVal { get; set; }
        public bool isIncLiquidAfter { get; set; }
        public float IncLiquidAfterpAxisVal { get; set; }
        public int aspirateDelay { get; set; }
        public bool isKnockWall { get; set; }
        public int knockDirection { get; set; }
        public float knockWellzAxisVal { get; set; }
        public float knockWellxOryAxisVal { get; set; }
        public float knockSpeed { get; set; }
        public int knockWallDelay { get; set; }
        public float mixvolume { get; set; }

        public float mixzAxisVal;
        public float mixSpeed;

    

        public AxisSet Axes;
        public GripRegion Src;
        public int SrcLabWare;
        public int SrcWell;
        public int Src_WellChannel;
        public int Src_WellGrid;
        public double Src_dx;
        public double Src_dy;
        public int Type;
        public int AspirateType;
        public int Volume;
        public int Speed;
        public int Clearance;
        public int Space;
        public int PreExtractionVolume;
        public int MobileHeight;
        public int RecycleHeight;
        public int LiquidLevelHeight;
        public int Mix_Second;
    
}

    public class ChoiceByArrayMParamSH
    {
        public int armId { get; set; }
        [DisplayName("外部通道个数")]
        public int channelCount { get; set; }
        public int[] channelId { get; set; } = new int[0];
        public float[] xAxisVal { get; set; } = new float[0];
        public float[] yAxisVal { get; set; } = new float[0];
        public float[] zAxisVal { get; set; } = new float[0];
        public float basezAxisVal { get; set; }
        public float currentLengthOfTip { get; set; }
        public float xLengthOfGap { get; set; }
        public float yLengthOfGap { get; set; }
        public string latticeName { get; set; }
        public string centerPointVal { get; set; }
        public float yChannelGapVal { get; set; }
        public float[] yChannelUnequalGapVal { get; set; } = new float[0];
    }

    public class ChoiceMParam
    {
        public int armId { get; set; }
        public float channelId { get; set; }
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float zAxisVal { get; set; }
        public float basezAxisVal { get; set; }
        public float currentLengthOfTip { get; set; }
        public float xLengthOfGap { get; set; }
        public float yLengthOfGap { get; set; }

        public int choiceAfterDelay;
        public string latticeName;
        public string centerPointVal;
        public bool enableSupersonic;
        public int choiceMode;

    }

    public class ChoiceMParamSH
    {
        public int armId { get; set; }
        public int[] channelId { get; set; } = new int[0];
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float[] zAxisVal { get; set; } = new float[0];
        public float basezAxisVal { get; set; }
        public float yChannelGapVal { get; set; }
        public float[] yChannelUnequalGapVal { get; set; } = new float[0];
        public float xLengthOfGap { get; set; }
        public float yLengthOfGap { get; set; }
        public float currentLengthOfTip { get; set; }
        public string latticeName { get; set; }
        public string centerPointVal { get; set; }
    }

    public class ChoiceMParamWH : ChoiceMParam
    {
        public string latticeName { get; set; }
        public string centerPointVal { get; set; }

        public bool enableSupersonic { get; set; }
        public int choiceAfterDelay { get; set; }
        public int choiceMode { get; set; }
        public float maxDetectSpacingValue { get; set; }
        public float minDetectSpacingValue { get; set; }
        public int ArmId { get => armId; set => armId = value; }
        public float Channel { get => channelId; set => channelId = value; }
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

        public ushort head;
        public System.Collections.Generic.IEnumerable<LibDeviceUI.Models.XingLieModel.Agrs> Agrs;
        public int Cols;
        public bool IsUse;
        public float XOffset;
        public float YOffset;
        public string LiquidClass;
        public string MethodName;
        public bool Enabled;
        public int Count;

    

        public int armId;
        public float xAxisVal;
        public float yAxisVal;
        public float zAxisVal;
        public float basezAxisVal;
        public float currentLengthOfTip;
        public float xLengthOfGap;
        public float yLengthOfGap;
        public AxisSet Axes;
        public int Type;
        public GripRegion Src;
        public int Direction;
        public int AspirateGrid;
        public int ChoiceSpeed;
        public int ChoiceVol;
        public float PositionX;
        public float PositionY;
        public float PositionZ;
        public float Offset;
        public float StartOffset;
        public float EndOffset;
        public string LiquidName;
        public string ContainerName;
        public bool Enable;
    
        public int FramesNum { get; set; }
        public int Framesname { get; set; }
        public int FramesType { get; set; }
        public int Executedly1 { get; set; }
        public int Executednum1 { get; set; }
        public int Reversalnum { get; set; }
        public int Rotationm { get; set; }

        public float offsetT;
        public float speed;
        public float offsetH;
        public string name;
        public string description;
        public bool doNextHead;
        public int mode;
    

    

        public int TipId;
        public float PosX;
        public float PosY;
        public float PosZ;
        public float Speed;
        public float Depth;
        public float OffsetX;
        public float OffsetY;
        public bool IsPierce;
        public int Times;
    
        public string ChoiceInfo { get; set; }
        public Method Method { get; set; }
        public float OffsetZ;
        public int RackIndex;
}

    public class CoatingMParam
    {
        public int armId { get; set; }
        public float rangeVal { get; set; }
        public int coatingShape { get; set; }
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float zAxisVal { get; set; }
        public float basezAxisVal { get; set; }
        public float coatingSpeed { get; set; }
        public float zChAxisVal { get; set; }
        public float channelId { get; set; }
        public float coatingTipsInWidth { get; set; }
        public float coatingTipsOutWidth { get; set; }
        public float currentLengthOfTip { get; set; }
        public float xLengthOfGap { get; set; }
        public float yLengthOfGap { get; set; }
        public bool isFirstSupersonic { get; set; }
    }

    public class CoatingMParamSH : CoatingMParamWH
    {
        public float yChannelGapVal { get; set; }
        public float[] yChannelUnequalGapVal { get; set; } = new float[0];
    }

    public class CoatingMParamWH
    {
        public int[] channelId { get; set; } = new int[0];
        [DisplayName("Channel num")]
        public int channelCount { get; set; }
        public float[] zAxisVal { get; set; } = new float[0];
        public float[] zChAxisVal { get; set; } = new float[0];
        public int armId { get; set; }
        public float rangeVal { get; set; }
        public int coatingShape { get; set; }
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float basezAxisVal { get; set; }
        public float coatingSpeed { get; set; }
        public float coatingTipsInWidth { get; set; }
        public float coatingTipsOutWidth { get; set; }
        public float currentLengthOfTip { get; set; }
        public float xLengthOfGap { get; set; }
        public float yLengthOfGap { get; set; }
        public bool enableSupersonic { get; set; }
        public bool isFirstSupersonic { get; set; }
        public string centerPointVal { get; set; }
        public string latticeName { get; set; }
        public int zAxisOffsetCount { get; set; }
        public float zAxisOffsetVal { get; set; }
    }

    public class DispenseMParam
    {
        public int armId { get; set; }
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float zAxisVal { get; set; }
        public float basezAxisVal { get; set; }
        public bool isBeforeAir { get; set; }
        public float beforeAirpAxisVal { get; set; }
        public int beforeAirDelay { get; set; }
        public bool isAfterAir { get; set; }
        public float afterAirpAxisVal { get; set; }
        public int afterAirDelay { get; set; }
        public float dispenseSpeed { get; set; }
        public float dispenseAcceleration { get; set; }
        public float dispenseEnterSpeed { get; set; }
        public float dispenseOutSpeed { get; set; }
        public float pAxisVal { get; set; }
        public int dispenseDelay { get; set; }
        public bool isKnockWall { get; set; }
        public int knockDirection { get; set; }
        public float knockWellzAxisVal { get; set; }
        public float knockWellxOryAxisVal { get; set; }
        public float knockSpeed { get; set; }
        public int knockWallDelay { get; set; }
        public float wellDiameter { get; set; }
        public bool isMultiPointMix { get; set; }
        public int multiPointMixCount { get; set; }
        public float[] multiPointMixAspirateXAxisOffsetVal { get; set; } = new float[0];
        public float[] multiPointMixAspirateYAxisOffsetVal { get; set; } = new float[0];
        public float[] multiPointMixDispenseXAxisOffsetVal { get; set; } = new float[0];
        public float[] multiPointMixDispenseYAxisOffsetVal { get; set; } = new float[0];
        public int[] multiPointMixAspiratePositionValue { get; set; } = new int[0];
        public float[] multiPointMixAspirateDistance { get; set; } = new float[0];
        public float[] multiPointMixAspirateSpeed { get; set; } = new float[0];
        public int[] multiPointMixDispensePositionValue { get; set; } = new int[0];
        public float[] multiPointMixDispenseDistance { get; set; } = new float[0];
        public float[] multiPointMixDispenseSpeed { get; set; } = new float[0];
        public float dispenseDeceleration { get; set; }
    }

    public class DispenseMParamSH : DispenseMParamWH
    {
        public int mixCount { get; set; }
        public float yChannelGapVal { get; set; }
        public float[] yChannelUnequalGapVal { get; set; } = new float[0];
        public int mixAspiratePositionValue { get; set; }
        public int mixDispensePositionValue { get; set; }
        public float mixAspirateDistance { get; set; }
        public float mixDispenseDistance { get; set; }
        public float mixzAxisVal { get; set; }
        public float wellzAxisVal { get; set; }
        public float wellBottomzAxisVal { get; set; }
        public float surveyInitzVal { get; set; }
        public float surveyMaxzVal { get; set; }
        public float surveySpeed { get; set; }
        public int surveyRetryCount { get; set; }
        public int surveyCoefficient { get; set; }
        public int surveyFailHandleType { get; set; }
        public float sectionalArea { get; set; }
        public bool isMixFollowup { get; set; }
        public float followupSpeed { get; set; }
        public float followupDistance { get; set; }
        public bool isMultiPointDispense { get; set; }
        public int multiPointDispenseCount { get; set; }
        public float[] xAxisDispenseOffsetVal { get; set; } = new float[0];
        public float[] yAxisDispenseOffsetVal { get; set; } = new float[0];
        public float[] zAxisDispenseOffsetVal { get; set; } = new float[0];
        public float wellDiameter { get; set; }
        public bool isMultiPointMix { get; set; }
        public int multiPointMixCount { get; set; }
        public float[] multiPointMixAspirateXAxisOffsetVal { get; set; } = new float[0];
        public float[] multiPointMixAspirateYAxisOffsetVal { get; set; } = new float[0];
        public float[] multiPointMixDispenseXAxisOffsetVal { get; set; } = new float[0];
        public float[] multiPointMixDispenseYAxisOffsetVal { get; set; } = new float[0];
        public int[] multiPointMixAspiratePositionValue { get; set; } = new int[0];
        public float[] multiPointMixAspirateDistance { get; set; } = new float[0];
        public float[] multiPointMixAspirateSpeed { get; set; } = new float[0];
        public int[] multiPointMixDispensePositionValue { get; set; } = new int[0];
        public float[] multiPointMixDispenseDistance { get; set; } = new float[0];
        public float[] multiPointMixDispenseSpeed { get; set; } = new float[0];
        public bool isCheckDispense { get; set; }
        public bool isCheckDispenseBlock { get; set; }
        public bool isCheckDispenseEmpty { get; set; }
        public int[] dispenseEmptyThreshhold { get; set; } = new int[0];
        public int[] dispenseBlockThreshhold { get; set; } = new int[0];
    }

    public class DispenseMParamWH
    {
        public int armId { get; set; }
        public int channelCount { get; set; }
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float[] zAxisVal { get; set; } = new float[0];
        public int[] channelId { get; set; } = new int[0];
        public float basezAxisVal { get; set; }
        public bool isBeforeAir { get; set; }
        public float beforeAirpAxisVal { get; set; }
        public int beforeAirDelay { get; set; }
        public bool isAfterAir { get; set; }
        public float afterAirpAxisVal { get; set; }
        public int afterAirDelay { get; set; }
        public float dispenseSpeed { get; set; }
        public float dispenseAcceleration { get; set; }
        public float dispenseEnterSpeed { get; set; }
        public float dispenseOutSpeed { get; set; }
        public float[] pAxisVal { get; set; } = new float[0];
        public int dispenseDelay { get; set; }
        public bool isKnockWall { get; set; }
        public int knockDirection { get; set; }
        public float knockWellzAxisVal { get; set; }
        public float knockWellxOryAxisVal { get; set; }
        public float knockSpeed { get; set; }
        public int knockWallDelay { get; set; }
        public float mixvolume { get; set; }
        public float dispenseDeceleration { get; set; }
    

        public AxisSet Axes;
        public GripRegion Src;
        public int SrcLabWare;
        public int SrcWell;
        public int Src_WellChannel;
        public int Src_WellGrid;
        public double Src_dx;
        public double Src_dy;
        public int Type;
        public int DispenseType;
        public int Volume;
        public int Speed;
        public int Clearance;
        public int Space;
        public int AfterExtractionVolume;
        public int MobileHeight;
        public int RecycleHeight;
        public int LiquidLevelHeight;
        public int Mix_Second;
    
}

    public class GripTransportMParam
    {
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float zAxisVal { get; set; }
        public float basezAxisVal { get; set; }
        public float angleVal { get; set; }
        public float squeezeVal { get; set; }
        public float spreadVal { get; set; }
        public float gripSpeed { get; set; }
        public float gripperpowerVal { get; set; }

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

        public int Arm;
        public DriverLib.TransportType tranType;
        public int sourceId;
        public int sourceRegion;
        public int targetRegion;
        public float gripState;
        public int PosY;
        public int PosZ;
        public int Offset;
        public int Times;
        public int Duration;
        public int Acceleration;
        public float PosX;
        public float PosR;

    

        public float ValveValue;
        public float W;
        public float Angle;
        public float Mode;
        public float Acce;
        public float Dece;
        public AxisSet Axes;
        public GripRegion Src;
        public GripRegion Dest;
        public int SrcWell;
        public int SrcWellChannel;
        public int SrcWellGrid;
        public int DestWell;
        public int DestWellChannel;
        public int DestWellGrid;
        public double LiquidHigh;
        public double RecycleHigh;
        public bool AutoTip;
        public bool AutoRetract;
        public bool AutoRecycle;
        public bool AutoLids;
    
        public float GripperNo { get; set; }
        public float TargetY { get; set; }
        public float SourceZ { get; set; }
        public float SourceY { get; set; }
        public float OffsetX { get; set; }
        public float TargetZ { get; set; }
        public float OpenMode { get; set; }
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

        public float AxisSpeed { get; set; }
        public float FlashDelay { get; set; }
        public float CenterDistance { get; set; }
        public float StepRate { get; set; }
        public float EmptyFlashCount { get; set; }
        public float Length { get; set; }
        public float TriggerDelay { get; set; }
        public float AccelerationRatio { get; set; }
        public float SpeedTotalTime { get; set; }
    

        public float PositionX { get; set; }
        public float PositionY { get; set; }
        public float PositionZ { get; set; }
        public int Timeout { get; set; }

        public int[] Arms { get; set; }
        public int FromArmPos { get; set; }
        public int ToArmPos { get; set; }
        public int FromPos { get; set; }
        public int ToPos { get; set; }
    

        public int PortNo { get; set; }
        public float PositionR { get; set; }
        public float PositionT { get; set; }
        public float Delay { get; set; }
    
        public float MoveType { get; set; }
        public float XPosition { get; set; }
        public float YPosition { get; set; }
        public float ZPosition { get; set; }
        public float ZOffset { get; set; }
        public float RPosition { get; set; }
        public float SafeHeight { get; set; }

        public GripTransportMParam() { }

        /// <summary>A transport of the method's machine: pick and place, which arm and what grips.</summary>
        public GripTransportMParam(MachineBase machine, string name, bool pickAndPlace, int mode, bool isVirtual, bool check)
        {
            Machine = machine;
            Name = name;
        }

        public MachineBase Machine { get; set; }
        public string Name { get; set; }
        public long[] StationIds { get; set; } = new long[0];
        public long[] ArmIds { get; set; } = new long[0];
        public string SelectedIdType { get; set; }
        public string SelectedId { get; set; }
        public long[] ManualTeachingIds { get; set; } = new long[0];
}

    public class HomeMParam
    {
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float zAxisVal { get; set; }

    

    

    

    

        public HomeMParam() { }

        public HomeMParam(MachineBase machine, string name) { }
}

    public class LoadTipsMParam
    {
        public int armId { get; set; }
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float zAxisVal { get; set; }
        public float basezAxisVal { get; set; }

        public int channelCount;
        public int[] channelId;
        public int loadModel;

    }

    public class LoadTipsMParamSH : LoadTipsMParamWH
    {
        public float yChannelGapVal { get; set; }
        public float[] yChannelUnequalGapVal { get; set; } = new float[0];
    }

    public class LoadTipsMParamWH
    {
        [DisplayName("ArmId")]
        public int armId { get; set; }
        public int channelCount { get; set; }
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float[] zAxisVal { get; set; } = new float[0];
        public int[] channelId { get; set; } = new int[0];
        public float basezAxisVal { get; set; }
        public int loadModel { get; set; }

        public int ArmId { get => armId; set => armId = value; }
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

        public ushort head;
        public int ChannelCount;
        public float[] Z;
        public float Offset;

    

        public AxisSet Axes;
        public GripRegion Src;
        public int SrcLabWare;
        public int SrcWell;
        public int Type;
        public int TipChannel;
        public int TipGrid;
        public float Speed;
        public int LoadHeight;
        public int GapHeight;
        public int Space;
        public int zMoveMode;
        public float PositionX;
        public float PositionY;
        public float[] PositionZ;
    
        public int TiphDepth { get; set; }
        public int Kosnyv { get; set; }
        public int TipWasteType { get; set; }
        public int GripperTip { get; set; }
        public int FramesNum { get; set; }
        public int FramesType { get; set; }
        public int Executedly1 { get; set; }
        public int Executednum1 { get; set; }
        public int Reversalnum { get; set; }
        public int Rotationm { get; set; }

        public int TipCount;
        public int[] TipIds;
        public float PosX;
        public float PosY;
        public float[] PosZ;
    
        public Method Method { get; set; }
        public bool IsCalibrat { get; set; }

        public LoadTipsMParamWH() { }

        public LoadTipsMParamWH(MachineBase machine, string name) { }

        public long[] IdArms { get; set; } = new long[0];
        public string[] TipMountModes { get; set; } = new string[0];
}

    public class MixMParam
    {
        public int armId { get; set; }
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float zAxisVal { get; set; }
        public float basezAxisVal { get; set; }
        public float mixAspirateSpeed { get; set; }
        public float mixDispenseSpeed { get; set; }
        public int mixAspiratePositionValue { get; set; }
        public int mixDispensePositionValue { get; set; }
        public float mixAspirateDistance { get; set; }
        public float mixDispenseDistance { get; set; }
        public bool isSurvey { get; set; }
        public int mixCount { get; set; }
        public float mixvolume { get; set; }
        public float wellDiameter { get; set; }
        public bool isMultiPointMix { get; set; }
        public int multiPointMixCount { get; set; }
        public float[] multiPointMixAspirateXAxisOffsetVal { get; set; } = new float[0];
        public float[] multiPointMixAspirateYAxisOffsetVal { get; set; } = new float[0];
        public float[] multiPointMixDispenseXAxisOffsetVal { get; set; } = new float[0];
        public float[] multiPointMixDispenseYAxisOffsetVal { get; set; } = new float[0];
        public int[] multiPointMixAspiratePositionValue { get; set; } = new int[0];
        public float[] multiPointMixAspirateDistance { get; set; } = new float[0];
        public float[] multiPointMixAspirateSpeed { get; set; } = new float[0];
        public int[] multiPointMixDispensePositionValue { get; set; } = new int[0];
        public float[] multiPointMixDispenseDistance { get; set; } = new float[0];
        public float[] multiPointMixDispenseSpeed { get; set; } = new float[0];
    }

    public class MixMParamSH : MixMParamWH
    {
        public float yChannelGapVal { get; set; }
        public float[] yChannelUnequalGapVal { get; set; } = new float[0];
        public float wellBottomzAxisVal { get; set; }
        public int followupType { get; set; }
        public float surveyInitzVal { get; set; }
        public float surveyMaxzVal { get; set; }
        public float surveySpeed { get; set; }
        public int surveyRetryCount { get; set; }
        public int surveyCoefficient { get; set; }
        public int surveyFailHandleType { get; set; }
        public float sectionalArea { get; set; }
        public bool isMixFollowup { get; set; }
        public float followupSpeed { get; set; }
        public float followupDistance { get; set; }
        public float wellDiameter { get; set; }
        public bool isMultiPointMix { get; set; }
        public int multiPointMixCount { get; set; }
        public float[] multiPointMixAspirateXAxisOffsetVal { get; set; } = new float[0];
        public float[] multiPointMixAspirateYAxisOffsetVal { get; set; } = new float[0];
        public float[] multiPointMixDispenseXAxisOffsetVal { get; set; } = new float[0];
        public float[] multiPointMixDispenseYAxisOffsetVal { get; set; } = new float[0];
        public int[] multiPointMixAspiratePositionValue { get; set; } = new int[0];
        public float[] multiPointMixAspirateDistance { get; set; } = new float[0];
        public float[] multiPointMixAspirateSpeed { get; set; } = new float[0];
        public int[] multiPointMixDispensePositionValue { get; set; } = new int[0];
        public float[] multiPointMixDispenseDistance { get; set; } = new float[0];
        public float[] multiPointMixDispenseSpeed { get; set; } = new float[0];
    }

    public class MixMParamWH
    {
        public int armId { get; set; }
        public int channelCount { get; set; }
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float[] zAxisVal { get; set; } = new float[0];
        public int[] channelId { get; set; } = new int[0];
        public float basezAxisVal { get; set; }
        public float wellzAxisVal { get; set; }
        public float mixAspirateSpeed { get; set; }
        public float mixDispenseSpeed { get; set; }
        public int mixAspiratePositionValue { get; set; }
        public int mixDispensePositionValue { get; set; }
        public float mixAspirateDistance { get; set; }
        public float mixDispenseDistance { get; set; }
        public bool isSurvey { get; set; }
        public int mixCount { get; set; }
        public float mixvolume { get; set; }
    }

    public class PullAndPressMParam
    {
        public int armId { get; set; }
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float zAxisVal { get; set; }
        public float basezAxisVal { get; set; }
        public float pull_offset_x { get; set; }
        public float pull_offset_y { get; set; }
        public float press_offset_z { get; set; }
    }

    public class PullAndPressMParamSH
    {
        public int armId { get; set; }
        [DisplayName("模组数量")]
        public int channelCount { get; set; }
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float[] zAxisVal { get; set; } = new float[0];
        public int[] channelId { get; set; } = new int[0];
        public float basezAxisVal { get; set; }
        public float yChannelGapVal { get; set; }
        public float[] yChannelUnequalGapVal { get; set; } = new float[0];
        public float pull_offset_x { get; set; }
        public float pull_offset_y { get; set; }
        public float press_offset_z { get; set; }
    }

    public class ScrewTubeCapMParam
    {
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float zAxisVal { get; set; }
        public float basezAxisVal { get; set; }
        public float x2AxisVal { get; set; }
        public float y2AxisVal { get; set; }
        public int slotNo { get; set; }
        public int tubeRackNo { get; set; }
        public int tubeRow { get; set; }
        public int tubeCol { get; set; }
        public float tubeScrewPitch { get; set; }
        public float tubeDiameter { get; set; }
        public float tubeExpandDistance { get; set; }
        public float tubePushDistance { get; set; }
        public float tubePushForce { get; set; }
        public float capDiameter { get; set; }
        public float capExpandDistance { get; set; }
        public float capPushDistance { get; set; }
        public float capPushForce { get; set; }
        public float capScrewSpeed { get; set; }
        public float[] capScrewAngle { get; set; } = new float[0];
        public float[] capScrewDistance { get; set; } = new float[0];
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
        public float[] objectDividePointXVal { get; set; } = new float[0];
        public float[] objectDividePointYVal { get; set; } = new float[0];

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

        public string LiquidClass;
        public int Count;
        public float Duration;
        public float Power;
        public float Depth;
        public float Speed;
        public float Acceleration;
        public float[] XOffsets;
        public float[] YOffsets;

    

        public string LiquidName;
        public float PositionX;
        public float PositionY;
        public float Diameter;
        public float InHeight;
        public float OutHeight;
    
        public int Ultrason { get; set; }
        public int FramesNum { get; set; }
        public int FramesType { get; set; }

        public string name;
        public float zStart;
        public float zEnd;
        public int channel;
        public float step;
        public float speed;
        public float threshold;
        public float maxDepth;
        public float xSpeed;
        public float ySpeed;
        public float[] xOffsets;
        public float[] yOffsets;
    

        public float PosX;
        public float PosY;
        public float Frequency;
        public float Amplitude;
        public float Temperature;
    
        public string NeedleName { get; set; }
        public Method Method { get; set; }
        public string Modname { get; set; }
        public float Targetsub { get; set; }
        public float TargetAdd { get; set; }
        public float Volume;
        public float Level;
}

    public class UnloadTipsMParam
    {
        public int armId { get; set; }
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float zAxisVal { get; set; }
        public float basezAxisVal { get; set; }

        public int channelCount;
        public int[] channelId;

    }

    public class UnloadTipsMParamSH : UnloadTipsMParamWH
    {
        public float yChannelGapVal { get; set; }
        public float[] yChannelUnequalGapVal { get; set; } = new float[0];
    }

    public class UnloadTipsMParamWH
    {
        public int armId { get; set; }
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        [DisplayName("SeparateVector")]
        public int channelCount { get; set; }
        public float[] zAxisVal { get; set; } = new float[0];
        public int[] channelId { get; set; } = new int[0];
        public float basezAxisVal { get; set; }

        public string vTestTipsRecordX { get; set; }
        public string vTestTipsRecordY { get; set; }
        public string vTestTipsRecordZ { get; set; }
        public string vTestTipsRecordBase { get; set; }
        public string vTestTipsRecordBaseZ { get; set; }
        public int ArmId { get => armId; set => armId = value; }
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

        public ushort head;
        public int ChannelCount;
        public float[] Z;
        public float Offset;

    

        public AxisSet Axes;
        public GripRegion Dest;
        public ushort DestLabWare;
        public int DestWell;
        public int Type;
        public int TipChannel;
        public ushort TipGrid;
        public float Speed;
        public int UnloadHeight;
        public int GapHeight;
        public int Space;
        public int zMoveMode;
        public float PositionX;
        public float PositionY;
        public float[] PositionZ;
    
        public int GripperTip { get; set; }
        public int FramesNum { get; set; }
        public int FramesType { get; set; }
        public int Executedly1 { get; set; }
        public int Executednum1 { get; set; }
        public int Reversalnum { get; set; }
        public int Rotationm { get; set; }
        public int Lossoffset { get; set; }

        public int TipCount;
        public int[] TipIds;
        public float PosX;
        public float PosY;
        public float[] PosZ;
    
        public Method Method { get; set; }

        public UnloadTipsMParamWH() { }

        public UnloadTipsMParamWH(MachineBase machine, string name) { }

        public long[] IdArms { get; set; } = new long[0];
        public Series3DataRWController.Model.ManageStateType TransportType { get; set; }
}
}
