// Stand-in for the robot driver's motion parameter sets (DriverLib.Engine): plain settable
// values that the simulated machine's commands take.
using System.ComponentModel;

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
        public float mixzAxisVal { get; set; }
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
        public int choiceAfterDelay { get; set; }
        public string ChoiceInfo { get; set; }
        public Method Method { get; set; }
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
        public float MoveType { get; set; }
        public float XPosition { get; set; }
        public float YPosition { get; set; }
        public float ZPosition { get; set; }
        public float ZOffset { get; set; }
        public float RPosition { get; set; }
        public float GripMode { get; set; }
        public float SafeHeight { get; set; }
        public float Speed { get; set; }
        public float GripForce { get; set; }
        public float gripState { get; set; }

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
        public string NeedleName { get; set; }
        public Method Method { get; set; }
        public string Modname { get; set; }
        public float Targetsub { get; set; }
        public float TargetAdd { get; set; }
    }

    public class UnloadTipsMParam
    {
        public int armId { get; set; }
        public float xAxisVal { get; set; }
        public float yAxisVal { get; set; }
        public float zAxisVal { get; set; }
        public float basezAxisVal { get; set; }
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
        public Method Method { get; set; }

        public UnloadTipsMParamWH() { }

        public UnloadTipsMParamWH(MachineBase machine, string name) { }

        public long[] IdArms { get; set; } = new long[0];
        public Series3DataRWController.Model.ManageStateType TransportType { get; set; }
    }
}
