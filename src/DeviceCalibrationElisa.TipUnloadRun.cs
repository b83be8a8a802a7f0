/*
 * Runs the tip-unload calibration step when the user clicks its button. It checks the tips and
 * resets the device. It then turns on automatic tracking and fills the unload parameter object
 * from global settings and the connected channels. After that it builds the XYZ motion parameters
 * and launches the run. Each failed gate shows a resource-keyed message through TipLog and returns
 * early, while exceptions only go to the environment log.
 */
using PropertyChanged;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Threading;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationElisa.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationElisa : UserControl
    {
        private async void OnTipWHUnload(object sender, RoutedEventArgs e)
        {
            try
            {
                // If this check fails, nothing is reset or moved; the user sees only the
                // "NullTips" message.
                if (!TipWHUnloadMCheck(out var _, false))
                {
                    TipLog("NullTips"); return;
                }

                await ResetMethod();

                await Task.Delay(1000);

                //使用脱管功能时，需要先用车管自动化
                if (!ChAutoTrackbox()) { TipLog("TipAutoCtrlFail"); return; }

                //脱管功能参数
                driverChannelPump.tipMethodMgr.UnloadTipsMParamWH.xAxisVal
                    = (float)driverChannelPump.MContext.GlobalSetting.unloadTips_TrackbandDist_X;    // X偏移量   
                driverChannelPump.tipMethodMgr.UnloadTipsMParamWH.yAxisVal
                    = (float)driverChannelPump.MContext.GlobalSetting.unloadTips_TrackbandDist_Y;    // Y偏移量             
                // The channel count comes from a fresh DiscoverConnectedChannels call, but the ids
                // two lines below come from ConnectedChannelIdArray.
                driverChannelPump.tipMethodMgr.UnloadTipsMParamWH.channelCount    // 通道
                    = driverChannelPump.MContext.ChannelDiscoveryMgr.DiscoverConnectedChannels().Count;
                driverChannelPump.tipMethodMgr.UnloadTipsMParamWH.zAxisVal = InitTipBaseParam();            // Z相对偏移量 （脱枪头模组下降量）
                driverChannelPump.tipMethodMgr.UnloadTipsMParamWH.channelId    // 支持多通道等压，同时收枪头一次性传所有**在线**号通道
                    = driverChannelPump.MContext.ChannelDiscoveryMgr.ConnectedChannelIdArray;
                driverChannelPump.tipMethodMgr.UnloadTipsMParamWH.basezAxisVal
                    = (float)driverChannelPump.MContext.GlobalSetting.unloadTips_TrackbandDist_Z;  // Z绝对偏移量

                //脱枪头XYZ运动参数
                driverChannelPump.tipMethodMgr.ParamXYZUnLoadTips(TipWHNode);
                (TipWHNode as BindingExpression).UpdateSource();

                // 获取上层 Grid
                Grid parentGrid = (this.Parent as Border)?.Parent as Grid;
                toggleButton = this.FindName("toggleButton") as ToggleButton;
                // 设备进程监听
                string msgKey = await driverChannelPump.DirectLaunchAsync(CalibrationOpLayout, parentGrid, toggleButton);
                // A "RunSuccess" result returns without a message; any other key is shown through
                // TipLog.
                if (msgKey == "RunSuccess")
                {
                    return;
                }

                await Task.Delay(5);
                TipLog(msgKey);

                // FindResource throws if the "FinishCalibration" key is missing, and the catch
                // below handles it.
                if (TipMessage == Application.Current.FindResource("FinishCalibration").ToString())
                    (TipWHNode as BindingExpression).UpdateSource();
            }
            catch (Exception ex)
            {
                // Only the exception text is logged, so the user gets no TipLog message in this
                // case.
                driverEnviroment.WriteLogIns(ex.Message);
            }
        }
    }
}
