/*
 * Runs four UnloadCone calls in a row through LiquidScanerManager.Instance.MDriver1 when the
 * button is clicked, calling DAL.Initialize before each one and building a fresh
 * UnloadTipsMParamWH for each. The four parameter sets differ only in X (127, 265, 403, 541, which
 * are 138 apart). Y is 36, base Z is 110 and channel count is 16 in all four. The partial class
 * also declares public settings properties and a nested per-channel settings type.
 */
using DataRWDalDrive;
using DriverLib.Engine;
using DriverLibrary.Engine;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationT200.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT200 : UserControl
    {
        /// <summary>
        /// Each await completes before the next DAL.Initialize runs, so the positions are visited
        /// strictly in order of increasing X. If one call throws, the later positions are never
        /// reached.
        /// </summary>
        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            DAL.Initialize();
            UnloadTipsMParamWH paramsLiquidScaner = new UnloadTipsMParamWH();
            paramsLiquidScaner.channelCount = 16;
            paramsLiquidScaner.xAxisVal = 127;
            paramsLiquidScaner.yAxisVal = 36;
            // zAxisVal and channelId each hold one element here (Z 0 for channel 1), while
            // channelCount is still set to 16.
            paramsLiquidScaner.zAxisVal = new float[] { 0 };
            paramsLiquidScaner.channelId = new int[] { 1 };
            paramsLiquidScaner.basezAxisVal = 110;
            await LiquidScanerManager.Instance.MDriver1.UnloadCone(paramsLiquidScaner);

            DAL.Initialize();
            UnloadTipsMParamWH paramsLiquidScaner1 = new UnloadTipsMParamWH();
            paramsLiquidScaner1.channelCount = 16;
            paramsLiquidScaner1.xAxisVal = 265;
            paramsLiquidScaner1.yAxisVal = 36;
            paramsLiquidScaner1.zAxisVal = new float[] { 0 };
            paramsLiquidScaner1.channelId = new int[] { 1 };
            paramsLiquidScaner1.basezAxisVal = 110;
            await LiquidScanerManager.Instance.MDriver1.UnloadCone(paramsLiquidScaner1);

            DAL.Initialize();
            UnloadTipsMParamWH paramsLiquidScaner2 = new UnloadTipsMParamWH();
            paramsLiquidScaner2.channelCount = 16;
            paramsLiquidScaner2.xAxisVal = 403;
            paramsLiquidScaner2.yAxisVal = 36;
            paramsLiquidScaner2.zAxisVal = new float[] { 0 };
            paramsLiquidScaner2.channelId = new int[] { 1 };
            paramsLiquidScaner2.basezAxisVal = 110;
            await LiquidScanerManager.Instance.MDriver1.UnloadCone(paramsLiquidScaner2);

            DAL.Initialize();
            UnloadTipsMParamWH paramsLiquidScaner3 = new UnloadTipsMParamWH();
            paramsLiquidScaner3.channelCount = 16;
            paramsLiquidScaner3.xAxisVal = 541;
            paramsLiquidScaner3.yAxisVal = 36;
            paramsLiquidScaner3.zAxisVal = new float[] { 0 };
            paramsLiquidScaner3.channelId = new int[] { 1 };
            paramsLiquidScaner3.basezAxisVal = 110;
            await LiquidScanerManager.Instance.MDriver1.UnloadCone(paramsLiquidScaner3);
        }

        public float xstart { get; set; }
        public int column { get; set; }
        public List<int> channelNumber { get; set; }
        public float basezAxisVal { get; set; }

        public class ManualScanSettingsT200
        {
            public int channelId { get; set; }
            public bool enabled { get; set; }
            public string description { get; set; }
        }
        /// <summary>
        /// Each entry pairs a channel ID with an enabled flag and a description. Button_Click does
        /// not read this list or the properties above it.
        /// </summary>
        public List<ManualScanSettingsT200> channelIds { get; set; }

    }
}
