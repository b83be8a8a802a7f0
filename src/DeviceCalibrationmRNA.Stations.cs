using DriverLib.Engine;

namespace DriverTest.UIView
{
    /// <summary>
    /// The settings of the station tests (scan 1, load, scan 2, unload) and their results, and the
    /// work-bench camera calibration points.
    /// </summary>
    public partial class DeviceCalibrationmRNA
    {
        private int armId_scan1 = 1;
        private int loadModelAuto_scan1 = 3;
        private float channelId_scan1 = 1;
        private float xLengthOfGap_scan1;
        private float yLengthOfGap_scan1;
        private float xAxisVal_scan1;
        private float yAxisVal_scan1;
        private float zAxisVal_scan1;
        private float basezAxisVal_scan1;
        private string latticeName_scan1 = string.Empty;
        private string latticeCenterPointCode1_scan1 = string.Empty;
        private bool enableSupersonic_scan1;
        private float calibrationVal2_scan1;

        private int armId_load = 1;
        private int loadModelAuto_load = 3;
        private int[] channelId_load = { 1 };
        private int channelCountAuto_load = 1;
        private float xAxisSpeed_load = 1;
        private float yAxisSpeed_load = 1;
        private float zAxisSpeed_load = 1;
        private int loadAfterDelay_load;

        private int armId_scan2 = 1;
        private int loadModelAuto_scan2 = 3;
        private int channelId_scan2 = 1;
        private float objectCenterXVal_scan2;
        private float objectCenterYVal_scan2;
        private float xAxisVal_scan2;
        private float yAxisVal_scan2;
        private float zAxisVal_scan2;
        private float basezAxisVal_scan2;

        private int armId_unload = 1;
        private int channelCount_unload = 1;
        private float xAxisVal_unload;
        private float yAxisVal_unload;
        private float[] zAxisVal_unload = { 0f };
        private float basezAxisVal_unload;
        private float xAxisSpeed_unload = 1;
        private float yAxisSpeed_unload = 1;
        private float zAxisSpeed_unload = 1;
        private float basezAxisSpeed_unload = 1;
        private int loadAfterDelay_unload;

        /// <summary>The result of the last station job, and the state of the load station.</summary>
        private DLR.ResultTip RetPm4MQuery;
        private int RetPm4PQuery;
        private int eState;

        public double CalibrationPoint_WorkBench_A1x { get; set; }
        public double CalibrationPoint_WorkBench_A1y { get; set; }
        public double CalibrationPoint_WorkBench_B1x { get; set; }
        public double CalibrationPoint_WorkBench_B1y { get; set; }
        public double CalibrationPoint_WorkBench_A2x { get; set; }
        public double CalibrationPoint_WorkBench_A2y { get; set; }
        public double CalibrationPoint_WorkBench_B2x { get; set; }
        public double CalibrationPoint_WorkBench_B2y { get; set; }

        /// <summary>The state of the load station.</summary>
        private int MachineState() => DLR.EngineMachineState(deviceconst.LoadTip_WH, eState);

        /// <summary>Shows the result of a station job; true when the user answers OK.</summary>
        private bool? DialogMessageBox(string job) => MessageBox_HX.ShowDialog(job + ": " + DLR.LastResult, "提示", EMessageBoxButton_HX.OK);

        /// <summary>Shows the state of the load station; true when the user answers OK.</summary>
        private bool? DialogMessageBox1(string job) => MessageBox_HX.ShowDialog(job + ": " + (DeviceState)RetPm4PQuery, "提示", EMessageBoxButton_HX.OK);
    }
}
