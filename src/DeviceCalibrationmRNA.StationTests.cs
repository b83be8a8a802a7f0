/*
 * Button handlers on a WPF UserControl that drive single device commands and refresh calibration
 * data. The four command handlers (supersonic scan, CCD scan, tip load and tip unload) follow one
 * order. Each builds a parameter object from the control's fields and clears RetPm4MQuery to None.
 * It then runs one DLR engine call on a pool thread while holding LockLib.objdevice, and polls
 * MachineState every 100 ms until it reports idle. The load, CCD scan and unload handlers then
 * show a dialog, and the refresh handler stores a machine-state query in RetPm4PQuery before
 * showing its own dialog.
 */
using DriverLib.Engine;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;


namespace DriverTest.UIView
{
    /// <summary>
    /// Interaction logic for DeviceCalibrationmRNA.xaml
    /// </summary>
    public partial class DeviceCalibrationmRNA : UserControl
    {
        /// <summary>
        /// Most scan settings come from the *_scan1 fields, but the search-tuning values, speeds
        /// and wave buffer are fixed here. waveArraySize and the length of waveData are both 1064
        /// and must stay equal, because the buffer is sized from the same number.
        /// </summary>
        async void btnTestSupersonicScan1_Click(object sender, RoutedEventArgs e)
        {
            // 读取入参
            ChoiceMParamWH p = new ChoiceMParamWH()
            {
                armId = armId_scan1,
                loadModel = loadModelAuto_scan1, // 1 device 2 ZeroingUI 3 Auto
                channelId = channelId_scan1,

                xLengthOfGap = xLengthOfGap_scan1,
                yLengthOfGap = yLengthOfGap_scan1,

                xAxisVal = xAxisVal_scan1,
                yAxisVal = yAxisVal_scan1,
                zAxisVal = zAxisVal_scan1,
                basezAxisVal = basezAxisVal_scan1,

                latticeName = latticeName_scan1,
                latticeCenterPointCode1 = latticeCenterPointCode1_scan1,
                enableSupersonic = enableSupersonic_scan1,
                calibrationVal = calibrationVal2_scan1,

                choiceMode = 1,
                channelCount = 0,
                choiceAfterDelay = 1,

                // @Sonicated CommonParameters - Ultrasonic - Find by position dimension parameters
                scanType = 2, //1 time domain search,2 frequency domain search
                timeQuarter = 2, //the quarter when scan,0 not scan,1 scan,2 default
                timeQ2Default = 20,//unit mm
                timeQ2Amplitude = 20,//segmentation amplitude,unit mm
                timeQ2Step = 0.5f,//scanning distance,unit mm
                timeQ2Fine1 = 0.23f,//fine-tuning 1
                timeQ2SlopeThreshold = 0.6f,//scanning threshold

                timeQ3Amplitude = 0.5f,//segmentation amplitude,unit mm
                timeQ3Step = 0.01f,//scanning distance,unit mm
                timeQ3Fine1 = 0.2f,//fine-tuning 1
                timeQ3Fine2 = 0.1f,//fine-tuning 2
                timeQ3SlopeThreshold = 0.6f,//scanning threshold

                timeQ4Default = 1,//default value
                timeQ4Amplitude = 10,//segmentation amplitude,unit mm
                timeQ4Step = 0.5f,//scanning distance,unit mm
                timeQ4Fine1 = 0.2f,//fine-tuning 1
                timeQ4SlopeThreshold = 0.6f,//scanning threshold

                frequencyQuarter = 0, //the quarter when scan,0 not scan,1 scan
                frequencyQuarterDefault = 0, //default value
                frequencyQuarterAmplitude = 5, //segmentation amplitude,unit mm
                frequencyQuarterStep = 0.2f,//scanning distance,unit mm
                frequencyQuarterFine = 0.1f,//fine-tuning 
                frequencyQuarterThreshold = 0,//scanning threshold

                xAxisSpeed = 1,   // unit % from DeviceConst
                yAxisSpeed = 1,   // unit % from DeviceConst
                zAxisSpeed = 1,   // unit % from DeviceConst
                basezAxisSpeed = 1,   // unit % from DeviceConst

                waveArraySize = 1064,   // FindByPose returns this and it cannot change
                waveData = new short[1064],  // FindByPose returns this and it cannot change
            };

            // call 之前重置返回值
            await Task.Run(() =>
            {
            // Clearing the shared result before the command means a value left over from an
            // earlier command is not taken as this command's result.
            RetPm4MQuery = DLR.ResultTip.None;
            });

            // call 具体指令
            await Task.Factory.StartNew(() =>
            {
                // The lock serializes this call with any other code that locks LockLib.objdevice.
                // Running it inside StartNew keeps the UI thread responsive while it waits for the
                // lock and for the engine call.
                lock (LockLib.objdevice)
                {
                    DLR.EngineChoiceFindMultiByAi(p);
                }
            });

            // There is no timeout, so this await completes only when MachineState returns the idle
            // value. If the device never reaches idle, the handler stays suspended here.
            await Task.Run(() =>
            {
                while (MachineState() != (int)DeviceState.idle)
                {
                    // A 100 ms sleep on a pool thread limits how often the state is queried while
                    // the UI thread stays free.
                    Thread.Sleep(100);
                }
            });
        }

        /// <summary>
        /// Refreshes the four workbench calibration points from the camera, but only after
        /// confirming that the latest data set holds a readCameraCalibrationPointsInWorkBench
        /// entry.
        /// </summary>
        void updateStartUPData()
        {
            // The "as" cast yields null when the entry is missing or has another type, and both
            // cases lead to the early return below.
            readCameraCalibrationPointsInWorkBench checkUserData = (DriverManager.DriverManager.GetVLatestMdbData())["readCameraCalibrationPointsInWorkBench"] as readCameraCalibrationPointsInWorkBench;
            if (checkUserData == null)
            {
                return;
            }

            // Three slots per axis hold the coordinate sets that GetPinNozzleCenterYuanjingCoord
            // writes into the arrays it is given.
            double[] dX1 = new double[3];
            double[] dY1 = new double[3];

            double[] dX2 = new double[3];
            double[] dY2 = new double[3];

            // The properties below are written only when this call returns true. On false, the
            // previous calibration values stay unchanged.
            bool bRet = CaliEngineStatic.cameraWork.GetPinNozzleCenterYuanjingCoord(dX1, dY1, dX2, dY2);

            if (bRet == true)
            {
                // A1, B1 and A2 come from slots 0, 1 and 2 of the first array pair. For example,
                // dX1 = {10, 20, 30} gives A1x = 10, B1x = 20 and A2x = 30.
                this.CalibrationPoint_WorkBench_A1x = dX1[0];
                this.CalibrationPoint_WorkBench_A1y = dY1[0];

                this.CalibrationPoint_WorkBench_B1x = dX1[1];
                this.CalibrationPoint_WorkBench_B1y = dY1[1];

                this.CalibrationPoint_WorkBench_A2x = dX1[2];
                this.CalibrationPoint_WorkBench_A2y = dY1[2];

                // B2 is the only point taken from the second array pair, and it uses slot 1.
                this.CalibrationPoint_WorkBench_B2x = dX2[1];
                this.CalibrationPoint_WorkBench_B2y = dY2[1];
            }
        }

        /// <summary>
        /// Channel, channel count, axis speeds and post-load delay all come from the *_load fields,
        /// so the values in the UI at click time are the ones sent.
        /// </summary>
        async void btnTestLoadTip_Click(object sender, RoutedEventArgs e)
        {
            LoadTipsMParamWH p = new LoadTipsMParamWH()
            {
                armId = armId_load,
                loadModel = loadModelAuto_load,
                channelId = channelId_load,
                channelCount = channelCountAuto_load,


                xAxisSpeed = xAxisSpeed_load,   // unit % from DeviceConst
                yAxisSpeed = yAxisSpeed_load,   // unit % from DeviceConst
                zAxisSpeed = zAxisSpeed_load,   // unit % from DeviceConst

                loadAfterDelay = loadAfterDelay_load,   // delay time unit ms
            };

            // call 之前重置返回值
            await Task.Run(() =>
            {
            // Same reset as before every command, so a result from an earlier command is not read
            // as this one's.
            RetPm4MQuery = DLR.ResultTip.None;
            });

            // call 具体指令
            await Task.Factory.StartNew(() =>
            {
                lock (LockLib.objdevice)
                {
                    // The tip-load command runs only while this thread holds the device lock.
                    DLR.EngineLoadTips(p);
                }
            });

            await Task.Run(() =>
            {
                while (MachineState() != (int)DeviceState.idle)
                {
                    Thread.Sleep(100);
                }
            });

            // The dialog appears only after the idle poll finishes, so it follows the completed
            // motion. The return that follows is the method's last step.
            if (DialogMessageBox("load") == true)
            {
                return;
            }
        }

        /// <summary>
        /// channelId is wrapped in a one-element array because UltrasonicMParam takes a list of
        /// channels. Speeds and the 1064-sample wave buffer are fixed, as in the supersonic scan.
        /// </summary>
        async void btnTestCCDscan_Click(object sender, RoutedEventArgs e)
        {
            // 读取入参
            UltrasonicMParam p = new UltrasonicMParam()
            {
                armId = armId_scan2,
                loadModel = loadModelAuto_scan2, // 1 device 2 ZeroingUI 3 Auto
                channelId = new[] { channelId_scan2 },

                objectCenterXVal = objectCenterXVal_scan2,
                objectCenterYVal = objectCenterYVal_scan2,

                xAxisVal = xAxisVal_scan2,
                yAxisVal = yAxisVal_scan2,
                zAxisVal = zAxisVal_scan2,
                basezAxisVal = basezAxisVal_scan2,

                xAxisSpeed = 1,   // unit % from DeviceConst
                yAxisSpeed = 1,   // unit % from DeviceConst
                zAxisSpeed = 1,   // unit % from DeviceConst
                basezAxisSpeed = 1,   // unit % from DeviceConst

                waveArraySize = 1064,   // FindByPose returns this and it cannot change
                waveData = new short[1064],  // FindByPose returns this and it cannot change
            };

            // call 之前重置返回值
            await Task.Run(() =>
            {
            RetPm4MQuery = DLR.ResultTip.None;
            });

            // call 具体指令
            await Task.Factory.StartNew(() =>
            {
                lock (LockLib.objdevice)
                {
                    // The CCD scan command is sent with the object centre and axis targets read
                    // from the *_scan2 fields.
                    DLR.EngineChoiceFindMultiByCCDScan(p);
                }
            });

            await Task.Run(() =>
            {
                while (MachineState() != (int)DeviceState.idle)
                {
                    Thread.Sleep(100);
                }
            });

            // The dialog tag "scan2" matches the field suffix used to build this command.
            if (DialogMessageBox("scan2") == true)
            {
                return;
            }
        }

        /// <summary>
        /// Unlike the load handler, the unload parameters carry absolute axis targets, including
        /// basezAxisVal and its speed, but no loadModel or channelId.
        /// </summary>
        async void btnTestUnLoadTip_Click(object sender, RoutedEventArgs e)
        {
            UnloadTipsMParamWH p = new UnloadTipsMParamWH()
            {
                armId = armId_unload,
                channelCount = channelCount_unload,

                xAxisVal = xAxisVal_unload,
                yAxisVal = yAxisVal_unload,
                zAxisVal = zAxisVal_unload,
                basezAxisVal = basezAxisVal_unload,

                xAxisSpeed = xAxisSpeed_unload,   // unit % from DeviceConst
                yAxisSpeed = yAxisSpeed_unload,   // unit % from DeviceConst
                zAxisSpeed = zAxisSpeed_unload,   // unit % from DeviceConst
                basezAxisSpeed = basezAxisSpeed_unload,   // unit % from DeviceConst

                loadAfterDelay = loadAfterDelay_unload,   // delay time unit ms
            };

            // call 之前重置返回值
            await Task.Run(() =>
            {
            RetPm4MQuery = DLR.ResultTip.None;
            });

            // call 具体指令
            await Task.Factory.StartNew(() =>
            {
                lock (LockLib.objdevice)
                {
                    // The tip-unload command runs under the same device lock as the other
                    // commands.
                    DLR.EngineUnloadTips(p);
                }
            });

            await Task.Run(() =>
            {
                while (MachineState() != (int)DeviceState.idle)
                {
                    Thread.Sleep(100);
                }
            });

            // The dialog is shown once the machine has returned to idle after unloading.
            if (DialogMessageBox("unload") == true)
            {
                return;
            }
        }


        /// <summary>
        /// Reads the machine state without sending a motion command, so no result reset, device
        /// lock or idle poll comes before the dialog.
        /// </summary>
        async void btnTestRefresh_Click(object sender, RoutedEventArgs e)
        {
            await Task.Run(() =>
            {
            // The query result goes into RetPm4PQuery, which the command handlers do not reset.
            RetPm4PQuery = DLR.EngineMachineState(deviceconst.LoadTip_WH, eState);
            });

            if (DialogMessageBox1("MachineState") == true)
            {
                return;
            }
        }
    }
}
