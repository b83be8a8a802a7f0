/*
 * Two button handlers for T200 tip load/unload calibration. TCT200TipCheck runs a background step,
 * then shows a success or failure dialog based on checkResult. LoadChoiceMParamCheckT200 fills
 * four shared parameter objects held by DeviceParamManager.Instance: choice, load-tip, unload-tip
 * and ultrasonic. It first writes fixed defaults and then overwrites some of them from JSON files
 * picked by device or machine type. Once all four objects are filled, it saves them through
 * SaveParams on a background task.
 */
using DataRWDalDrive;
using DriverLib.Engine;
using DriverLib.Engine.Calibration;
using DriverManager;
using System;
using System.Windows;
using System.Windows.Controls;
using DriverLib;
using System.Threading.Tasks;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationT200.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT200 : UserControl
    {
        /// <summary>
        /// 装卸针校准
        /// </summary>
        private async void TCT200TipCheck(object sender, RoutedEventArgs e)
        {
            // Zero selects the completion dialog below; any other value selects the failure
            // dialog.
            int checkResult = 0;
            //判断当前为装针模式
            bool isLoadTip = false;
            int[] channelIds = new int[] { 1, 3 };
            // The work runs on a pool thread and is awaited, so the dialog appears only after it
            // finishes, back on the context captured by the await in this async void handler.
            await Task.Factory.StartNew(() =>
            {
                var sensorNames = new string[][]
            {
                        new string[] {"","", "S201","S203","S206"},
                        new string[] {"","", "S202","S204","S205",}
            };

            });
            if (checkResult == 0)
            {
                // The suffix follows isLoadTip: true appends the load-tip label, false the
                // unload-tip label, so with isLoadTip false the text ends in "(卸针)".
                MessageBox_HX.ShowDialog("读取XY轴坐标值完成" + (isLoadTip ? "(装针)" : "(卸针)") + "。", "提示", EMessageBoxButton_HX.OK);
            }
            else
            {
                MessageBox_HX.ShowDialog("读取XY轴坐标值失败", "提示", EMessageBoxButton_HX.OK);
            }
        }
        /// <summary>
        /// 装卸针校准参数获取
        /// </summary>
        public async void LoadChoiceMParamCheckT200(object sender, RoutedEventArgs e)
        {
            /// 提取通用参数
            if (DeviceParamManager.Instance.ChoiceParam is ChoiceMParamWH choiceParam)
            {
                // Fixed defaults for arm 5, channel 1 and the X/Y/Z positions; these are never
                // replaced from the file below.
                choiceParam.armId = 5;
                choiceParam.channelId = 1;
                choiceParam.xAxisVal = -52f;
                choiceParam.yAxisVal = -70f;
                choiceParam.zAxisVal = 30f;
                choiceParam.basezAxisVal = 4.0f;
                // Path example: DeviceType "200" gives
                // config\Device\US801-Y-220_400\SipLantic.json, and any other type gives
                // config\Device\US801-Y-S25WV3\SipLantic.json.
                var dirName = @"config\Device\US801-Y-";
                var ipEndstr = DeviceParamManager.Instance.DeviceType.ToString();
                /// T200升级220in400
                string deviceVersion;
                // Plain string comparison on DeviceType.ToString(): only the exact text "200"
                // selects 220_400, and every other value falls through to S25WV3.
                if (ipEndstr == "200")
                {
                    deviceVersion = "220_400";
                }
                else
                {
                    deviceVersion = "S25WV3";
                }
                dirName = dirName + deviceVersion + "\\";
                var latticeFile = dirName + "SipLantic.json";
                // The list is accepted only when it has exactly four entries, and only entry 0 is
                // copied. For null or any other count, the lattice fields keep their previous
                // values, and enableSupersonic, choiceMode and choiceAfterDelay are not reset
                // either.
                var choiceList = LoadDeviceCalibrationT200.LoadChoiceParams(latticeFile); if (choiceList != null && choiceList.Count == 4)
                {
                    choiceParam.currentLengthOfTip = choiceList[0].currentLengthOfTip;
                    choiceParam.xLengthOfGap = choiceList[0].xLengthOfGap;
                    choiceParam.yLengthOfGap = choiceList[0].yLengthOfGap;
                    choiceParam.latticeName = choiceList[0].latticeName;
                    choiceParam.centerPointVal = choiceList[0].centerPointVal;
                    choiceParam.enableSupersonic = false;
                    choiceParam.choiceMode = 0;
                    choiceParam.choiceAfterDelay = 0;
                }
            }
            /// 提取装针参数
            if (DeviceParamManager.Instance.LoadTipsParam is LoadTipsMParamWH loadParam)
            {
                // Same folder rule as the choice block, rebuilt here, but pointing at
                // loadtips.json.
                var dirName = @"config\Device\US801-Y-";
                var ipEndstr = DeviceParamManager.Instance.DeviceType.ToString();
                /// T200升级220in400
                string deviceVersion;
                if (ipEndstr == "200")
                {
                    deviceVersion = "220_400";
                }
                else
                {
                    deviceVersion = "S25WV3";
                }
                dirName = dirName + deviceVersion + "\\";
                var dirfile = dirName + "loadtips.json";
                loadParam.armId = 5;
                loadParam.channelCount = 2;
                loadParam.channelId = new int[] { 1, 3, 2, 4 };
                loadParam.basezAxisVal = 0f;
                // Only a four-entry list replaces the X/Y/Z values, and only from entry 0.
                // Otherwise the load-tip positions stay whatever they were before this handler
                // ran.
                var loadList = LoadDeviceCalibrationT200.LoadTipsParams(dirfile);
                if (loadList != null && loadList.Count == 4)
                {
                    loadParam.xAxisVal = loadList[0].xAxisVal;
                    loadParam.yAxisVal = loadList[0].yAxisVal;
                    loadParam.zAxisVal = loadList[0].zAxisVal;
                }
            }
            /// 提取卸针参数
            if (DeviceParamManager.Instance.UnloadTipsParam is UnloadTipsMParamWH unloadParam)
            {
                var dirName = @"config\Device\US801-Y-";
                var ipEndstr = DeviceParamManager.Instance.DeviceType.ToString();
                /// T200升级220in400
                string deviceVersion;
                if (ipEndstr == "200")
                {
                    deviceVersion = "220_400";
                }
                else
                {
                    deviceVersion = "S25WV3";
                }
                dirName = dirName + deviceVersion + "\\";
                var dirfile = dirName + "unloadtips.json";
                unloadParam.armId = 5;
                unloadParam.channelCount = 2;
                // X/Y are zeroed and Z gets four per-channel heights before the file is read. If
                // unloadtips.json does not yield exactly four entries, these defaults are what
                // gets saved.
                unloadParam.xAxisVal = 0f;
                unloadParam.yAxisVal = 0f;
                unloadParam.zAxisVal = new float[] { 30f, 30f, 26.5f, 26.5f };
                unloadParam.channelId = new int[] { 1, 3, 2, 4 };
                unloadParam.basezAxisVal = 0f;
                var unloadList = LoadDeviceCalibrationT200.LoadUnloadTipsParams(dirfile);
                if (unloadList != null && unloadList.Count == 4)
                {
                    unloadParam.xAxisVal = unloadList[0].xAxisVal;
                    unloadParam.yAxisVal = unloadList[0].yAxisVal;
                    unloadParam.zAxisVal = unloadList[0].zAxisVal;
                }
            }
            // Defaults describe lattice "220" as a 2-row by 12-column grid with 9 spacing between
            // points in both directions, centred at X -62.
            if (DeviceParamManager.Instance.UltrasonicParam is UltrasonicMParam ultrasonicParam)
            {
                ultrasonicParam.latticeName = "220";
                ultrasonicParam.objectCenterXVal = -62f;
                ultrasonicParam.objectCenterYVal = 0f;
                ultrasonicParam.ultrasonicObjectType = 0;
                ultrasonicParam.objectDivideRowCount = 2;
                ultrasonicParam.objectDivideColumnCount = 12;
                ultrasonicParam.objectDividePointA1ToA2Val = 9f;
                ultrasonicParam.objectDividePointA1ToB1Val = 9f;
                ultrasonicParam.objectDividePointA1ToLongVal = 24f;
                ultrasonicParam.objectDividePointA1ToWideVal = 36f;
                ultrasonicParam.objectDividePointXVal = new float[] { 30f, 30f, 26.5f, 26.5f };
                ultrasonicParam.objectDividePointYVal = new float[] { 9f, 18f, 27f, 36f };
                var dirName = "config\\Device\\";
                var latticeFile = dirName + "Latticeinformation.json";
                // The machine type comes from MACHConfig rather than DeviceParamManager. Only
                // "280" or "300" reads Latticeinformation.json, and every other type keeps the
                // defaults above.
                var machineType = MACHConfig.Instance.MachineType;
                if (machineType == "280" || machineType == "300")
                {
                    var latticeInfos = CalibrationData.LoadLatticeInfo(latticeFile);
                    // Both a non-null result and a "LongTipBox" key are required. When either is
                    // missing, the defaults stay in place; when both are present, all eleven
                    // fields are taken from that entry.
                    if (latticeInfos != null && latticeInfos.TryGetValue("LongTipBox", out var tipBox))
                    {
                        ultrasonicParam.objectCenterXVal = tipBox.objectCenterXVal;
                        ultrasonicParam.objectCenterYVal = tipBox.objectCenterYVal;
                        ultrasonicParam.ultrasonicObjectType = tipBox.ultrasonicObjectType;
                        ultrasonicParam.objectDivideRowCount = tipBox.objectDivideRowCount;
                        ultrasonicParam.objectDivideColumnCount = tipBox.objectDivideColumnCount;
                        ultrasonicParam.objectDividePointA1ToA2Val = tipBox.objectDividePointA1ToA2Val;
                        ultrasonicParam.objectDividePointA1ToB1Val = tipBox.objectDividePointA1ToB1Val;
                        ultrasonicParam.objectDividePointA1ToLongVal = tipBox.objectDividePointA1ToLongVal;
                        ultrasonicParam.objectDividePointA1ToWideVal = tipBox.objectDividePointA1ToWideVal;
                        ultrasonicParam.objectDividePointXVal = tipBox.objectDividePointXVal;
                        ultrasonicParam.objectDividePointYVal = tipBox.objectDividePointYVal;
                    }
                }
            }
            // Saving comes after all four blocks have written their fields, so the stored
            // parameters reflect this run. Awaiting it keeps the handler running until SaveParams
            // returns.
            var applyTask = Task.Factory.StartNew(DeviceParamManager.Instance.SaveParams);
            await applyTask;
        }
    }
}
