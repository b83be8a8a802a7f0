/*
 * Handles a button click that reads a calibration value from a text box, validates it, and
 * evaluates a liquid-level measurement parameter object on a background task. The outcome of its
 * IsEffective check is then reported in a message box.
 */
using DataRWDalDrive;
using DriverLib.Engine;
using DriverLibrary;
using Microsoft.Win32;
using Newtonsoft.Json;       // Json格式的序列化和反序列化
using PropertyChanged;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;



namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationLite200.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationLite200 : System.Windows.Controls.UserControl
    {

        #region 加载液体
        private async void FindHeight(object sender, System.Windows.RoutedEventArgs e)
        {
            int len = tbGrabRDestPos.Text.Length;
            // Only empty text is rejected here; text such as " " passes this check and is rejected
            // by TryParse below.
            bool isfinddir = len > 0;
            if (isfinddir)
            {
                bool isSuccess = false;
                // Only emptiness is checked above, so non-numeric text is rejected here on the UI
                // thread.
                float calibrationValue;
                if (!float.TryParse(tbGrabRDestPos.Text, out calibrationValue))
                {
                    MessageBox.Show("请输入参数");
                    return;
                }
                // The task's return value is unused; isSuccess is captured by the lambda and read
                // after the await, which resumes on the UI thread.
                await Task.Factory.StartNew(() =>
                {

                    MeasureLiquidLevelMParamLite200 mParamWH = new MeasureLiquidLevelMParamLite200();
                    mParamWH.calibrationValue = calibrationValue;
                    bool rst = mParamWH.IsEffective;
                    if (rst == true)
                    {
                        isSuccess = true;
                    }
                    return isSuccess;
                });
                MessageBox.Show("执行Hand_up" + (isSuccess ? "成功" : "失败"));
            }
            else
            {
                // Empty input shows the same prompt as a parse failure, and no task is started.
                MessageBox.Show("请输入参数");
            }

        }
        #endregion
    }
   
}
