/*
 * Maps the extractor and chuck commands to device calls by building a name from a prefix and a
 * device number, then either setting that output or moving that axis through idAxis. A second
 * group of setters copies float values into the fields of a GripTransportMParam, which MoveGripper
 * hands to MethodAction.Instance.GripTransportMove. Callers fill the parameter with the setters
 * before they call MoveGripper.
 */
using DriverLib.Engine;

namespace DriverTest.UIView
{
    /// <summary>
    /// The extractor and chuck commands of the HXFX screen's calibration run, and the gripper
    /// transport of its timer cycle.
    /// </summary>
    public partial class DeviceCalibrationHXFX
    {
        /// <summary>The extractor's working position, and the chuck's load/unload position.</summary>
        private const float ExtractorWorkPosition = 100f;
        /// <summary>
        /// This has the same value as ExtractorWorkPosition but is a separate constant, so either
        /// one can change without affecting the other.
        /// </summary>
        private const float ChuckLoadUnloadPosition = 100f;

        private HxResult SetDeviceOutput(string output, int deviceNo, bool on)
        {
            // The key is the prefix joined with the number, so "ExtractorVacuum" with device 2
            // becomes "ExtractorVacuum2".
            idAxis.SetOutput(output + deviceNo, on);
            // The result is always Passed, whatever SetOutput did.
            return HxResult.Passed();
        }

        private HxResult MoveDevice(string axis, int deviceNo, float position)
        {
            // GlobalSpeed is cast to int before it is passed on. A true return maps to Passed and
            // anything else maps to a result with ResultType.Fail.
            return idAxis.MoveTo(axis + deviceNo, position, (int)MethodAction.Instance.GlobalSpeed, true) ? HxResult.Passed() : new HxResult { Result = ResultType.Fail };
        }

        private HxResult ExtractPos(int deviceNo) => MoveDevice("Extractor", deviceNo, ExtractorWorkPosition);

        private HxResult ExtractorOn(int deviceNo) => SetDeviceOutput("Extractor", deviceNo, true);

        private HxResult ExtractorVaccumOn(int deviceNo) => SetDeviceOutput("ExtractorVacuum", deviceNo, true);

        private HxResult ExtractorVaccumOff(int deviceNo) => SetDeviceOutput("ExtractorVacuum", deviceNo, false);

        /// <summary>
        /// Moves to position 0, not to ExtractorWorkPosition.
        /// </summary>
        private HxResult ExtractorMoveTo(int deviceNo) => MoveDevice("Extractor", deviceNo, 0f);

        /// <summary>Whether the extractor is on; 0 is success.</summary>
        private int ExtractorPosHX(int deviceNo, out bool isOn)
        {
            // A key that is absent counts as off. The method always returns 0, so callers learn
            // the state only through isOn.
            isOn = idAxis.Outputs.TryGetValue("Extractor" + deviceNo, out bool on) && on;
            return 0;
        }

        private HxResult ChuckVacuumOn(int deviceNo) => SetDeviceOutput("ChuckVacuum", deviceNo, true);

        private HxResult ChuckVacuumOff(int deviceNo) => SetDeviceOutput("ChuckVacuum", deviceNo, false);

        private HxResult ChuckMoveTo0(int deviceNo) => MoveDevice("Chuck", deviceNo, 0f);

        private HxResult ChuckMoveTolLoadUnload(int deviceNo) => MoveDevice("Chuck", deviceNo, ChuckLoadUnloadPosition);

        /// <summary>
        /// The cast drops the fraction, so 2.9 becomes row 2.
        /// </summary>
        private void SetRowIndex(GripTransportMParam param, float value) => param.sourceId = (int)value;

        private void SetXPosition(GripTransportMParam param, float value) => param.xAxisVal = value;

        private void SetYPosition(GripTransportMParam param, float value) => param.yAxisVal = value;

        private void SetZPosition(GripTransportMParam param, float value) => param.zAxisVal = value;

        private void SetZOffset(GripTransportMParam param, float value) => param.basezAxisVal = value;

        /// <summary>The height the gripper lifts to after the grip.</summary>
        private void SetLiftHeight(GripTransportMParam param, float value) => param.U = value;

        private void SetGripEnable(GripTransportMParam param, float value) => param.gripState = value;

        private void SetAcceleration(GripTransportMParam param, float value) => param.Acc = value;

        private void SetSpeed(GripTransportMParam param, float value) => param.gripSpeed = value;

        /// <summary>
        /// The timeout is truncated to an int in the same way, so 1500.7 becomes 1500.
        /// </summary>
        private void SetTimeout(GripTransportMParam param, float value) => param.Duration = (int)value;

        private HxResult MoveGripper(GripTransportMParam param) => MethodAction.Instance.GripTransportMove(param);
    }

    /// <summary>The captions of the screen's messages.</summary>
    public static class Strings
    {
        /// <summary>
        /// These two captions differ only in letter case and are kept as separate constants.
        /// </summary>
        public const string ERROR = "ERROR";
        public const string Error = "Error";
    }
}
