/*
 * Runs the blocking homing call on a background task when the homing button is clicked, then shows
 * a dialog chosen by the returned result type.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Dynamic;
using DriverLib.Engine;

namespace DriverTest.UIView.TestControl
{
    public partial class Test_MotionControlPanel : UserControl
    {
        /// <summary>
        /// 回零按钮事件
        /// </summary>
        private async void Button_ZERO_Click(object sender, RoutedEventArgs e)
        {
            // Assigned up front because the compiler does not count the lambda's assignment as
            // definite assignment.
            HxResult result_ZERO = new HxResult();
            // The wait runs off the UI thread, so the panel stays responsive; await resumes on the
            // UI thread for the dialogs.
            await Task.Factory.StartNew(() => result_ZERO = Lib_MotionControl.LIB_AXIS_HomeEx_WaitToComplete());
            // A result other than OK, ALARM or ERROR shows no message.
            if (result_ZERO.Result == ResultType.OK) { MessageBox_HX.ShowDialog("回零完成!", "提示", EMessageBoxButton_HX.OK); }
            else if (result_ZERO.Result == ResultType.ALARM) { MessageBox_HX.ShowDialog("回零警报：" + result_ZERO.AlarmInfo, "提示", EMessageBoxButton_HX.OK); }
            else if (result_ZERO.Result == ResultType.ERROR) { MessageBox_HX.ShowDialog("回零错误!", "提示", EMessageBoxButton_HX.OK); }

        }
    }
}
