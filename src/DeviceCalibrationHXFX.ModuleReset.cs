/*
 * Handles the module reset button by running on a thread-pool task and showing a dialog that
 * matches the Result of an HxResult. The result is built inside the handler, so the dialog shown
 * depends only on the values HxResult holds after construction.
 */
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DataRWDalDrive;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationHXFX.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationHXFX : UserControl
    {

        /// <summary>
        /// The reset test reports the outcome of a default HxResult. No device command is issued
        /// from this handler.
        /// </summary>
        private async void Find_Conf_HX_Click(object sender, RoutedEventArgs e) /// 模块重置
        {
            await Task.Factory.StartNew(new Action(() =>
            {
                // If Result matches none of FAILED, OK or Cancle, no dialog appears and the click
                // has no visible effect.
                HxResult hxResult = new HxResult();
                if (hxResult.Result == ResultType.FAILED)
                {
                    // AlarmInfo is read from the same constructed result, so the text shows
                    // whatever value it was built with.
                    MessageBox_HX.ShowDialog($"重置执行失败，失败原因：{hxResult.AlarmInfo}", "重置提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.OK)
                {
                    MessageBox_HX.ShowDialog("重置执行成功", "重置提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Cancle)
                {
                    MessageBox_HX.ShowDialog($"重置执行取消，失败原因：{hxResult.AlarmInfo}", "重置提示", EMessageBoxButton_HX.OK);
                }
            }));
        }
    }
}
