using DriverLib.Engine;
using System;
using System.Linq;

namespace DriverTest.UIView
{
    /// <summary>
    /// The settings of the station tests (scan 1, load, scan 2, unload), read from the screen's
    /// Stations boxes (a channel list and the unload's per-channel Z are comma separated), and
    /// their results, and the work-bench camera calibration points.
    /// </summary>
    public partial class DeviceCalibrationmRNA
    {
        private int armId_scan1 = 1;
        private int loadModelAuto_scan1 = 3;
        private float channelId_scan1 = 1;
        private float xLengthOfGap_scan1 => Convert.ToSingle(tbScan1XGap.Text);
        private float yLengthOfGap_scan1 => Convert.ToSingle(tbScan1YGap.Text);
        private float xAxisVal_scan1 => Convert.ToSingle(tbScan1X.Text);
        private float yAxisVal_scan1 => Convert.ToSingle(tbScan1Y.Text);
        private float zAxisVal_scan1 => Convert.ToSingle(tbScan1Z.Text);
        private float basezAxisVal_scan1 => Convert.ToSingle(tbScan1BaseZ.Text);
        private string latticeName_scan1 => tbScan1Lattice.Text;
        private string latticeCenterPointCode1_scan1 => tbScan1CenterCode.Text;
        private bool enableSupersonic_scan1;
        private float calibrationVal2_scan1 => Convert.ToSingle(tbScan1Calibration.Text);

        private int armId_load => Convert.ToInt32(tbLoadArm.Text);
        private int loadModelAuto_load = 3;
        private int[] channelId_load => tbLoadChannels.Text.Split(',').Select(c => Convert.ToInt32(c)).ToArray();
        private int channelCountAuto_load => channelId_load.Length;
        private float xAxisSpeed_load => Convert.ToSingle(tbLoadXSpeed.Text);
        private float yAxisSpeed_load => Convert.ToSingle(tbLoadYSpeed.Text);
        private float zAxisSpeed_load => Convert.ToSingle(tbLoadZSpeed.Text);
        private int loadAfterDelay_load => Convert.ToInt32(tbLoadDelay.Text);

        private int armId_scan2 = 1;
        private int loadModelAuto_scan2 = 3;
        private int channelId_scan2 = 1;
        private float objectCenterXVal_scan2 => Convert.ToSingle(tbScan2CenterX.Text);
        private float objectCenterYVal_scan2 => Convert.ToSingle(tbScan2CenterY.Text);
        private float xAxisVal_scan2 => Convert.ToSingle(tbScan2X.Text);
        private float yAxisVal_scan2 => Convert.ToSingle(tbScan2Y.Text);
        private float zAxisVal_scan2 => Convert.ToSingle(tbScan2Z.Text);
        private float basezAxisVal_scan2 => Convert.ToSingle(tbScan2BaseZ.Text);

        private int armId_unload = 1;
        private int channelCount_unload => zAxisVal_unload.Length;
        private float xAxisVal_unload => Convert.ToSingle(tbUnloadX.Text);
        private float yAxisVal_unload => Convert.ToSingle(tbUnloadY.Text);
        private float[] zAxisVal_unload => tbUnloadZ.Text.Split(',').Select(z => Convert.ToSingle(z)).ToArray();
        private float basezAxisVal_unload => Convert.ToSingle(tbUnloadBaseZ.Text);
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
