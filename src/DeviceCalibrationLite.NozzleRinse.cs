/*
 * Handles the nozzle rinse action by parsing a position from a text box, running the hand mapping
 * call with it on a background task, and reporting success or failure along with whether the call
 * flagged a visible channel.
 */
using System;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;

using MahApps.Metro.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using System.Diagnostics.Eventing.Reader;
using DriverLib.Engine;
using DataRWDalDrive;
using PropertyChanged;
using System.Threading.Tasks;
using DriverTest.UIView;
using static DriverLib.Engine.RunCfgHandler;

using System.Xaml;
namespace DriverTest.UIView
{
   /// <summary>
    /// DeviceCalibration.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationLite : UserControl
    {
        private async void OnNozzleRinse(object sender, RoutedEventArgs e) {
            // Empty text gets the same missing-parameter message as unparseable text.
            bool baseMove = tbGrabRDestPos.Text.Length > 0;
            if (baseMove) {
                bool visibleCh = false;
                // TryParse uses the current culture and fails if the text is not a valid float.
                float pos;
                if (!float.TryParse(tbGrabRDestPos.Text, out pos)) {
                    MessageBox.Show("未收到清洗位置参数");
                    return;
                }
                // The call returns 0 on success; visibleCh is set through ref inside the lambda
                // and read only after the await.
                var ret = await Task.Factory.StartNew<bool>(new Func<bool>(() => {
                    return hand.MapPosChannelAndBedColumn(pos, 5, ref visibleCh) == 0;
                }));
                MessageBox.Show((ret ? "清洗完成：" : "清洗失败：") + (visibleCh ? "可视通道" : "非可视通道"));
            }
            else
                MessageBox.Show("未收到清洗位置参数");
        }
    }
}
