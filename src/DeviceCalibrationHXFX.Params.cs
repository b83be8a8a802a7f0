/*
 * Gives the HXFX workflow run one small method per parameter field. Each setter writes one value
 * into the load, unload, choice or ultrasonic parameter object passed in, changing it in place,
 * and each getter reads a value back. The methods keep no state and check no value, and several
 * names differ from the field they write.
 */
using DriverLib.Engine;

namespace DriverTest.UIView
{
    /// <summary>
    /// The setters and getters the HXFX screen's workflow run uses on the load, unload, choice
    /// and ultrasonic parameter sets.
    /// </summary>
    public partial class DeviceCalibrationHXFX
    {
        /// <summary>Set while the workflow run goes on; a second start clears it.</summary>
        private bool isRunning;

        /// <summary>
        /// Each load setter writes one field of the object it is given, so later reads through
        /// GetLoadTipsCount or GetLoadTipsIndexes return the new value.
        /// </summary>
        private void SetLoadTipsArm(LoadTipsMParamWH param, int value) => param.armId = value;
        private void SetLoadTipsCount(LoadTipsMParamWH param, int value) => param.channelCount = value;
        private void SetLoadTipsX(LoadTipsMParamWH param, float value) => param.xAxisVal = value;
        private void SetLoadTipsY(LoadTipsMParamWH param, float value) => param.yAxisVal = value;
        /// <summary>
        /// Z takes a float array while X and Y take single floats, and this method stores the array
        /// it receives without copying it.
        /// </summary>
        private void SetLoadTipsZ(LoadTipsMParamWH param, float[] value) => param.zAxisVal = value;
        /// <summary>
        /// channelCount and channelId are separate fields, and setting the indexes leaves the count
        /// unchanged, so a change of channels needs both setters.
        /// </summary>
        private void SetLoadTipsIndexes(LoadTipsMParamWH param, int[] value) => param.channelId = value;
        /// <summary>
        /// The load offset is written to basezAxisVal.
        /// </summary>
        private void SetLoadTipsOffset(LoadTipsMParamWH param, float value) => param.basezAxisVal = value;
        /// <summary>
        /// The mode goes into loadModel as a plain int, with no range check here.
        /// </summary>
        private void SetLoadTipsMode(LoadTipsMParamWH param, int value) => param.loadModel = value;
        private int GetLoadTipsCount(LoadTipsMParamWH param) => param.channelCount;
        private int[] GetLoadTipsIndexes(LoadTipsMParamWH param) => param.channelId;

        /// <summary>
        /// The unload setters mirror the load setters field for field, with no mode setter.
        /// </summary>
        private void SetUnloadTipsArm(UnloadTipsMParamWH param, int value) => param.armId = value;
        private void SetUnloadTipsCount(UnloadTipsMParamWH param, int value) => param.channelCount = value;
        private void SetUnloadTipsX(UnloadTipsMParamWH param, float value) => param.xAxisVal = value;
        private void SetUnloadTipsY(UnloadTipsMParamWH param, float value) => param.yAxisVal = value;
        private void SetUnloadTipsZ(UnloadTipsMParamWH param, float[] value) => param.zAxisVal = value;
        private void SetUnloadTipsIndexes(UnloadTipsMParamWH param, int[] value) => param.channelId = value;
        /// <summary>
        /// The unload offset is likewise written to basezAxisVal.
        /// </summary>
        private void SetUnloadTipsOffset(UnloadTipsMParamWH param, float value) => param.basezAxisVal = value;
        private int GetUnloadTipsCount(UnloadTipsMParamWH param) => param.channelCount;

        private void SetChoiceArm(ChoiceMParamWH param, int value) => param.armId = value;
        private void SetChoiceTipIndex(ChoiceMParamWH param, int value) => param.channelId = value;
        private void SetChoiceX(ChoiceMParamWH param, float value) => param.xAxisVal = value;
        private void SetChoiceY(ChoiceMParamWH param, float value) => param.yAxisVal = value;
        private void SetChoiceZ(ChoiceMParamWH param, float value) => param.zAxisVal = value;
        /// <summary>
        /// The choice X offset is written to basezAxisVal, while the Y and Z offsets have their own
        /// fields, OffsetY and OffsetZ.
        /// </summary>
        private void SetChoiceOffsetX(ChoiceMParamWH param, float value) => param.basezAxisVal = value;
        private void SetChoiceOffsetY(ChoiceMParamWH param, float value) => param.OffsetY = value;
        private void SetChoiceOffsetZ(ChoiceMParamWH param, float value) => param.OffsetZ = value;
        private void SetChoiceDepth(ChoiceMParamWH param, float value) => param.Depth = value;
        /// <summary>
        /// The side is stored as a string in latticeName, and the mechanism code below is stored in
        /// centerPointVal.
        /// </summary>
        private void SetChoiceSide(ChoiceMParamWH param, string value) => param.latticeName = value;
        private void SetChoiceMechanismCode(ChoiceMParamWH param, string value) => param.centerPointVal = value;
        private void SetChoiceEnabled(ChoiceMParamWH param, bool value) => param.Enabled = value;
        private void SetChoiceRackIndex(ChoiceMParamWH param, int value) => param.RackIndex = value;
        /// <summary>
        /// The delay goes into choiceAfterDelay as an int, unchecked.
        /// </summary>
        private void SetChoiceDelay(ChoiceMParamWH param, int value) => param.choiceAfterDelay = value;

        /// <summary>
        /// The ultrasonic side also uses latticeName, and the X and Y setters below write
        /// objectCenterXVal and objectCenterYVal.
        /// </summary>
        private void SetUltrasonicSide(UltrasonicMParam param, string value) => param.latticeName = value;
        private void SetUltrasonicX(UltrasonicMParam param, float value) => param.objectCenterXVal = value;
        private void SetUltrasonicY(UltrasonicMParam param, float value) => param.objectCenterYVal = value;
        private void SetUltrasonicChannel(UltrasonicMParam param, int value) => param.Channel = value;
        /// <summary>
        /// Time is written to Duration, and the height setter below writes InHeight.
        /// </summary>
        private void SetUltrasonicTime(UltrasonicMParam param, float value) => param.Duration = value;
        private void SetUltrasonicSpeed(UltrasonicMParam param, float value) => param.Speed = value;
        private void SetUltrasonicDepth(UltrasonicMParam param, float value) => param.Depth = value;
        private void SetUltrasonicHeight(UltrasonicMParam param, float value) => param.InHeight = value;
        private void SetUltrasonicVolume(UltrasonicMParam param, float value) => param.Volume = value;
        private void SetUltrasonicLevel(UltrasonicMParam param, float value) => param.Level = value;
        /// <summary>
        /// The per-axis offsets are arrays, stored as given, with no copy made by this method.
        /// </summary>
        private void SetUltrasonicOffsetsX(UltrasonicMParam param, float[] value) => param.OffsetsX = value;
        private void SetUltrasonicOffsetsY(UltrasonicMParam param, float[] value) => param.OffsetsY = value;
    }
}
