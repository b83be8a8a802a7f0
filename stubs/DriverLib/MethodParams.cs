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
    
        /// <summary>The point of the run aspirated from, the volume and the air restored after it.</summary>
        public int Area_Id { get; set; }
        /// <summary>The region as the screen gives it: a region's text or a ShareWareHouse.Region.</summary>
        public object Region { get; set; }
        public int Row { get; set; }
        public float Vol { get; set; }
        public ShareWareHouse.Offset SourceAOffset { get; set; }
        public float RestoreAir_Vol { get; set; }
        public float BusLiquidHeight { get; set; }
        /// <summary>The arm, the channels that take part, the hole of the region, and the speed in µl/s.</summary>
        public int ArmId { get => armId; set => armId = value; }
        public bool[] Channels { get; set; } = new bool[0];
        public int Hole { get; set; }
        public float SpeedUL_s { get; set; }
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
        /// <summary>The hand-over point of the choice: region, point, open height and the module.</summary>
        /// <summary>The region as the screen gives it: a region's text or a ShareWareHouse.Region.</summary>
        public object Region { get; set; }
        public float Ph_X { get; set; }
        public float Ph_Y { get; set; }
        public float Ph_Z { get; set; }
        public float Ph_ZOpenGirp { get; set; }
        public bool IsPush { get; set; }
        public LayoutModule module { get; set; }
        public string MachineCode { get; set; }
        public int ColumnIndex { get; set; }
        /// <summary>The scan settings of the ultrasonic and frequency search.</summary>
        public int loadModel;
        public string latticeCenterPointCode1;
        public float calibrationVal;
        public int channelCount;
        public int scanType;
        public int timeQuarter;
        public float timeQ2Default;
        public float timeQ2Amplitude;
        public float timeQ2Step;
        public float timeQ2Fine1;
        public float timeQ2SlopeThreshold;
        public float timeQ3Amplitude;
        public float timeQ3Step;
        public float timeQ3Fine1;
        public float timeQ3Fine2;
        public float timeQ3SlopeThreshold;
        public float timeQ4Default;
        public float timeQ4Amplitude;
        public float timeQ4Step;
        public float timeQ4Fine1;
        public float timeQ4SlopeThreshold;
        public int frequencyQuarter;
        public float frequencyQuarterDefault;
        public float frequencyQuarterAmplitude;
        public float frequencyQuarterStep;
        public float frequencyQuarterFine;
        public float frequencyQuarterThreshold;
        public float xAxisSpeed;
        public float yAxisSpeed;
        public float zAxisSpeed;
        public float basezAxisSpeed;
        public int waveArraySize;
        public short[] waveData;

        // Members the Elisa screen sets.
        public ChoiceMParamWH() { }
        /// <summary>A choice at the given arm coordinate.</summary>
        public ChoiceMParamWH(object armCoordinate) { ArmCoordinate = armCoordinate; }
        public object ArmCoordinate;
        public System.Collections.Generic.List<WorkStationHodle> StartWorkWhList = new System.Collections.Generic.List<WorkStationHodle>();
        public int ValueLenComparison;
        public int TubeIndex;
        public float SafeHeight;
        public float OffsetZ;
        public string Description;
        /// <summary>The channels that take part, and the hole of the region.</summary>
        public bool[] Channels { get; set; } = new bool[0];
        public int Hole { get; set; }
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

    /// <summary>The Z targets of a tip command: one value, or one a channel.</summary>
    public class ChannelValues
    {
        private readonly float[] values;

        private ChannelValues(float[] values) => this.values = values;

        public static implicit operator ChannelValues(float value) => new ChannelValues(new[] { value });

        public static implicit operator ChannelValues(float[] values) => new ChannelValues(values);

        public static implicit operator float[](ChannelValues values) => values?.values;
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
        public float PosY;
        public float PosZ;
        public float Offset;
        public int Times;
        public int Duration;
        public float Acceleration;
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
    

        /// <summary>The command's point by the other spelling: the same values as xAxisVal, yAxisVal, zAxisVal and angleVal.</summary>
        public float PositionX { get => xAxisVal; set => xAxisVal = value; }
        public float PositionY { get => yAxisVal; set => yAxisVal = value; }
        public float PositionZ { get => zAxisVal; set => zAxisVal = value; }
        public int Timeout { get; set; }

        public int[] Arms { get; set; }
        public int FromArmPos { get; set; }
        public int ToArmPos { get; set; }
        public int FromPos { get; set; }
        public int ToPos { get; set; }
    

        public int PortNo { get; set; }
        public float PositionR { get => angleVal; set => angleVal = value; }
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
        /// <summary>The arms' ids, as the screens give them (long or byte numbers).</summary>
        public System.Array ArmIds { get; set; } = new long[0];
        public string SelectedIdType { get; set; }
        public string SelectedId { get; set; }
        public long[] ManualTeachingIds { get; set; } = new long[0];
        // The Lite200 screen's names: the grip action, hand, force and acceleration.
        public float GripAction { get => GripMode; set => GripMode = value; }
        public float Hand { get; set; }
        public float Force { get => GripForce; set => GripForce = value; }
        public float Accel { get => Acc; set => Acc = value; }
        /// <summary>A transfer by the gripper: action, position, speed and force of the move.</summary>
        public float ActionType { get; set; }
        public float PosW { get; set; }
        public float SpeedLevel { get; set; }
        /// <summary>A transfer from a source to a target point: region, open and close heights, rotation and kind.</summary>
        public ShareWareHouse.Region Region { get; set; }
        public float ZOpen { get; set; }
        public float ZCloseCorrection { get; set; }
        public float Source_X { get; set; }
        public float Source_Y { get; set; }
        public float Source_Z { get; set; }
        public float Traget_X { get; set; }
        public float Traget_Y { get; set; }
        public float Traget_Z { get; set; }
        public bool ZRaw { get; set; }
        public bool Rotate { get; set; }
        public TransportMethod Method { get; set; }
        public bool SpPos { get; set; }
        public bool Block { get; set; }
        public int RotateArm { get; set; }
        public object Pass { get; set; }
        public TransType Type { get; set; }

        public enum TransportMethod
        {
            Move,
        }

        public enum TransType
        {
            Grip,
        }

        // Members the Elisa screen sets.
        public float PlateType;
        public float ClampForce;

        public GripTransportMParam(int arm)
        {
            Arm = arm;
        }

        public float OffsetZ { get; set; }
        public float GripWidth { get; set; }
        public float ReleaseWidth { get; set; }
        /// <summary>The regions carried from and to, whether the coordinate is calibrated, and the rule of the way back.</summary>
        public short[] SrcRegions { get; set; } = new short[0];
        public short[] DestRegions { get; set; } = new short[0];
        public bool CalibrateCoord { get; set; }
        public GripRuleBack RuleBack { get; set; }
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
        public ChannelValues PositionZ;
    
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
        /// <summary>The point of the run the tips are loaded from.</summary>
        public int Area_Id { get; set; }
        /// <summary>The region as the screen gives it: a region's text or a ShareWareHouse.Region.</summary>
        public object Region { get; set; }
        public int Row { get; set; }
        public TipTypes Tip_Types { get; set; }
        public TipPipetorCount pipettor { get; set; }
        public string MachineCode { get; set; }
        public string ModuleCode { get; set; }
        public int ColumnIndex { get; set; }
        /// <summary>The grab-tips settings: the head's axis set, the tip, the grab position and the safe lift.</summary>
        public AxisSet AxisSet;
        public bool IsNeedLink;
        public Tip Tip;
        public float PosRx;
        public float PosRy;
        public float SafeUpX;
        public float SafeUpY;
        public float SafeUpRx;
        public float SafeUpRy;
        public float SafeUpZ;
        public bool IsNeedSafeTipsSensor;
        public bool IsNeedSafeGrab;
        /// <summary>The axis speeds (%) of the load and the wait after it (ms).</summary>
        public float xAxisSpeed;
        public float yAxisSpeed;
        public float zAxisSpeed;
        public int loadAfterDelay;

        // Members the Elisa screen sets.
        public WorkStationHodle pipettingWH;
        public System.Collections.Generic.List<Position> tipPosList = new System.Collections.Generic.List<Position>();
        public int[] TubeSet = new int[0];
        public float[] Healths = new float[0];
        public int MSampleGear;
        public object ArmCoordinate;
        public int SetTipCounts;
        public bool IfUseSinglePickTip;
        public int UseSinglePickTipIndex;
        /// <summary>The hole of the region the tips are taken from.</summary>
        public int Hole { get; set; }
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
        // The Lite200 screen's fields: arm, channels, centre height and whether the ultrasound runs.
        public int armId { get => ArmNo; set => ArmNo = value; }
        public int[] channelId { get; set; } = new int[0];
        public float centerPointZVal { get => Z; set => Z = value; }
        public bool enterSupersonic { get; set; }
        public string MachineCode { get; set; }
        public string ModuleCode { get; set; }
        public int loadModel;
        public float xAxisVal;
        public float yAxisVal;
        public float zAxisVal;
        public float basezAxisVal;
        public float xAxisSpeed;
        public float yAxisSpeed;
        public float zAxisSpeed;
        public float basezAxisSpeed;
        public int waveArraySize;
        public short[] waveData;

        // Members the Elisa screen sets.
        public WorkStationHodle pipettingWH;
        public string Description;
        public float Cycles;
        public float PositionZ;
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

    public class UnloadTipsMParamWH : MParam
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
        public int[] channelIds { get => channelId; set => channelId = value; }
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
        public ChannelValues PositionZ;
    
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
        public bool Pull_Ok_Home { get; set; }
        public TipPipetorCount pipettor { get; set; }
        public string MachineCode { get; set; }
        public string ModuleCode { get; set; }
        public int ColumnIndex { get; set; }
        /// <summary>The axis speeds (%) of the unload and the wait after it (ms).</summary>
        public float xAxisSpeed;
        public float yAxisSpeed;
        public float zAxisSpeed;
        public float basezAxisSpeed;
        public int loadAfterDelay;
        /// <summary>The lift axis of the unload and the tip type.</summary>
        public int uId;
        public int type;

        // Members the Elisa screen sets.
        public WorkStationHodle pipettingWH;
        public System.Collections.Generic.List<Position> tipPosList = new System.Collections.Generic.List<Position>();
        public float[] Depths = new float[0];
        public int[] TubeSet = new int[0];
        public object ArmCoordinate;
        /// <summary>The region and hole the tips go back to.</summary>
        /// <summary>The region as the screen gives it: a region's text or a ShareWareHouse.Region.</summary>
        public object Region { get; set; }
        public int Hole { get; set; }

        // Members the HXFX screen's tip unload sets: push heights, culture and rinse positions,
        // the levelling axes and the puck seats of the follow-up unload.
        public float[] calib_Tip_Push = new float[0];
        public float zAxisVal_HighSpdPos;
        public float[] tipsculture_Pos = new float[0];
        public float[] height_Axis = new float[0];
        public int unload_Tips_trail_Num;
        public float[] Rinse_Pos = new float[0];
        public float Height_Culture_Pos;
        public float adp_Speed_Height_Culture;
        public float adp_Speed_Rinse;
        public int coordinate_Axis_Rinse;
        public int coordinate_Axis_Ware;
        public int[] levelOff_Axis_Tips = new int[0];
        public int takeChannelId;
        public float Tips_Unloading_Height;
        public int[][] IPULocationsID = new int[0][];
    }

    /// <summary>The liquid-level measure of the Lite200: the calibration value given, effective
    /// when it lies between the Z home and the deck's surface.</summary>
    public class MeasureLiquidLevelMParamLite200
    {
        public float calibrationValue { get; set; }
        public bool IsEffective => calibrationValue > 0f && calibrationValue <= MethodAction.SurfaceHeight;
    }
    // The storage tool's commands to the machine (MachineBase.MethodMachine).
    public class MovetoPositionMParam
    {
        public string Arm { get; set; }
        public string ArmName { get; set; }
        public string PositionName { get; set; }
        public int TargetPosition { get; set; }
        public float Speed { get; set; }
        public int Acc { get; set; }
        public bool PositionModifyFlag { get; set; }
    }

    public class EnableAxisMParam
    {
        public string Arm { get; set; }
        public string AxisName { get; set; }
        public bool Enable { get; set; }
    }

    public class ResetAxisZeroMParam
    {
        public string Arm { get; set; }
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> ArmFlag { get; set; } = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();
        public string[] Axis { get; set; } = new string[0];
    }

    public class SetHomeOffsetMParam
    {
        public string Arm { get; set; }
        public string[] Axis { get; set; } = new string[0];
        public float[] Value { get; set; } = new float[0];
    }

    public class MethodHardSyncMParam
    {
        public string Arm { get; set; }
        public string[] Method { get; set; } = new string[0];
        public bool[] ArmFlag { get; set; } = new bool[0];
        public System.Collections.Generic.Dictionary<string, object> Params { get; set; } = new System.Collections.Generic.Dictionary<string, object>();
    }

    public class ConfigAxisConfig
    {
        public string PropName { get; set; }
        public int Value { get; set; }
    }

    public class SetSoftStateParam
    {
        public string Message { get; set; }
    }

    /// <summary>Washing board run: speed, span, times and frequency time.</summary>
    public class WashingBoardParamWH
    {
        public int speed { get; set; }
        public int span { get; set; }
        public int times { get; set; }
        public int freqTIme { get; set; }
    }

    /// <summary>The discard of the tips taken (HXFX single-tip unload): where they are and how they
    /// are dropped.</summary>
    public class DiscardConsumablesTakeMParam
    {
        public int loadTip_Method;
        public int index_ItemName;
        public int coordinate_Axis;
        public int safeAxis_ZAxis;
        public float[] basis_Axis_Z = new float[0];
        public int Tip_Location_Code;
        public int[] channel_ID = new int[0];
        public string IPU_Type;
        public float zAxis_Upward;
        public float Tip_Interval;
    }
}
