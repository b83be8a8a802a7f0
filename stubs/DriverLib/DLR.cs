// Stand-in for the robot driver's station engine (DriverLib.Engine.DLR): the scans, tip loads and
// unloads of the stations, carried out at once by the simulated machine, which is then idle.
using System;

namespace DriverLib.Engine
{
    public static class DLR
    {
        public enum ResultTip
        {
            None,
            Pass,
            Fail,
        }

        /// <summary>The result of the last station job.</summary>
        public static ResultTip LastResult { get; private set; }

        private static ResultTip Of(HxResult result) => LastResult = result.Result == ResultType.Pass ? ResultTip.Pass : ResultTip.Fail;

        public static ResultTip EngineChoiceFindMultiByAi(ChoiceMParamWH param) => Of(MethodAction.Instance.Choice(param));

        /// <summary>The camera scan: the arm goes to the scan point, and the scan passes when the wave buffer
        /// given holds the waveArraySize samples it is to return.</summary>
        public static ResultTip EngineChoiceFindMultiByCCDScan(UltrasonicMParam param)
            => LastResult = MethodAction.Instance.Move(param.xAxisVal, param.yAxisVal, param.armId) && param.waveData?.Length == param.waveArraySize ? ResultTip.Pass : ResultTip.Fail;

        public static ResultTip EngineLoadTips(LoadTipsMParamWH param) => Of(MethodAction.Instance.LoadTips(param));

        public static ResultTip EngineUnloadTips(UnloadTipsMParamWH param) => Of(MethodAction.Instance.UnloadTips(param));

        /// <summary>The state of a station: the simulated stations are idle.</summary>
        public static int EngineMachineState(int station, int state) => (int)DeviceState.idle;
    }

    /// <summary>The state of a station.</summary>
    public enum DeviceState
    {
        idle,
        busy,
        error,
    }

    /// <summary>The stations of the device.</summary>
    public static class deviceconst
    {
        public const int LoadTip_WH = 1;
    }

    /// <summary>The lock the station jobs hold while they drive the device.</summary>
    public static class LockLib
    {
        public static readonly object objdevice = new object();
    }

    /// <summary>The camera calibration points of the work bench, as the device records them.</summary>
    public class readCameraCalibrationPointsInWorkBench { }

    /// <summary>The calibration engine: its camera.</summary>
    public static class CaliEngineStatic
    {
        public static CameraWork cameraWork { get; } = new CameraWork();
    }

    public class CameraWork
    {
        /// <summary>The pin and nozzle centres seen by the camera; the simulated camera sees none.</summary>
        public bool GetPinNozzleCenterYuanjingCoord(double[] x1, double[] y1, double[] x2, double[] y2) => false;
    }
}
