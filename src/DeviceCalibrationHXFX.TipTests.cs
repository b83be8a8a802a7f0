/*
 * Click handlers for the HX tip and measurement test buttons, each following the same pattern. A
 * handler awaits work started with Task.Factory.StartNew, so the click returns at once while the
 * lambda runs. The lambda gets an HxResult, either by constructing one or by calling
 * DistanceMeasure, LoadTip or Choice on MethodAction.Instance with a freshly built parameter
 * object. Its Result then picks one dialog: FAILED and Cancle append AlarmInfo to the text, OK
 * shows a fixed success text, and any other value shows nothing.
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

        private async void Button_TestPredh_HX_Click(object sender, RoutedEventArgs e) /// XY电机预装吸头
        {
            // Started from a click handler outside any task, StartNew schedules on the default
            // scheduler, so the lambda runs on a pool thread. The await resumes the handler when
            // the lambda ends, and an exception thrown inside surfaces at this await; because the
            // handler is async void, it is not passed back to a caller.
            await Task.Factory.StartNew(new Action(() =>
            {
                HxResult hxResult = new HxResult();
                // FAILED is checked first, then OK, then Cancle, so exactly one of the three
                // dialogs or none is shown for a given Result.
                if (hxResult.Result == ResultType.FAILED)
                {
                    // ShowDialog is called from the lambda, so it runs on the thread executing the
                    // task and not on the thread that raised the click.
                    MessageBox_HX.ShowDialog($"X轴与Y轴电机预装吸头执行失败，失败原因：{hxResult.AlarmInfo}", "预装吸头提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.OK)
                {
                    MessageBox_HX.ShowDialog("X轴与Y轴电机预装吸头执行成功", "预装吸头提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Cancle)
                {
                    MessageBox_HX.ShowDialog($"X轴与Y轴预装吸头执行取消，失败原因：{hxResult.AlarmInfo}", "预装吸头提示", EMessageBoxButton_HX.OK);
                }
            }));
        }

        /// <summary>
        /// Same flow and result mapping as the X/Y pre-load handler; only the wording differs,
        /// reporting tip removal from the X and Y axes.
        /// </summary>
        private async void Button_TestHold_Click(object sender, RoutedEventArgs e) /// XY电机取下吸头
        {
            await Task.Factory.StartNew(new Action(() =>
            {
                HxResult hxResult = new HxResult();
                if (hxResult.Result == ResultType.FAILED)
                {
                    MessageBox_HX.ShowDialog($"X轴与Y轴电机取吸头执行失败，失败原因：{hxResult.AlarmInfo}", "取吸头提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.OK)
                {
                    MessageBox_HX.ShowDialog("X轴与Y轴电机取吸头执行成功", "取吸头提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Cancle)
                {
                    MessageBox_HX.ShowDialog($"X轴与Y轴电机取吸头执行取消，失败原因：{hxResult.AlarmInfo}", "取吸头提示", EMessageBoxButton_HX.OK);
                }
            }));
        }

        /// <summary>
        /// The failure, success and cancel texts all name the X, Y and Z axes.
        /// </summary>
        private async void Button_Test_Click(object sender, RoutedEventArgs e) /// XYZ电机预装吸头
        {
            // The task body here matches the X/Y pre-load handler, including constructing the
            // HxResult directly rather than taking it from a call.
            await Task.Factory.StartNew(new Action(() =>
            {
                HxResult hxResult = new HxResult();
                if (hxResult.Result == ResultType.FAILED)
                {
                    MessageBox_HX.ShowDialog($"X轴、Y轴与Z轴电机预装吸头执行失败，失败原因：{hxResult.AlarmInfo}", "预装吸头提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.OK)
                {
                    MessageBox_HX.ShowDialog("X轴、Y轴与Z轴电机预装吸头执行成功", "预装吸头提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Cancle)
                {
                    MessageBox_HX.ShowDialog($"X轴、Y轴与Z轴电机预装吸头执行取消，失败原因：{hxResult.AlarmInfo}", "预装吸头提示", EMessageBoxButton_HX.OK);
                }
            }));
        }

        /// <summary>
        /// Counterpart of Button_Test_Click for taking tips off all three axes; only the message
        /// texts differ.
        /// </summary>
        private async void Button_TestHoldAll_Click(object sender, RoutedEventArgs e) /// XYZ电机取下吸头
        {
            await Task.Factory.StartNew(new Action(() =>
            {
                HxResult hxResult = new HxResult();
                if (hxResult.Result == ResultType.FAILED)
                {
                    MessageBox_HX.ShowDialog($"X轴、Y轴与Z轴电机取吸头执行失败，失败原因：{hxResult.AlarmInfo}", "取吸头提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.OK)
                {
                    MessageBox_HX.ShowDialog("X轴、Y轴与Z轴电机取吸头执行成功", "取吸头提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Cancle)
                {
                    MessageBox_HX.ShowDialog($"X轴、Y轴与Z轴电机取吸头执行取消，失败原因：{hxResult.AlarmInfo}", "取吸头提示", EMessageBoxButton_HX.OK);
                }
            }));
        }

        /// <summary>
        /// Z-axis ultrasonic height measurement built from a default UltrasonicMParam.
        /// </summary>
        private async void Button_ZMeasure_Click(object sender, RoutedEventArgs e) /// Z轴超声测⾼
        {
            await Task.Factory.StartNew(new Action(() =>
            {
                UltrasonicMParam ultrasonicMParam = new UltrasonicMParam();
                // DistanceMeasure runs inside the task, so the clicking thread is not held while
                // it waits for the result.
                HxResult hxResult = MethodAction.Instance.DistanceMeasure(ultrasonicMParam);
                if (hxResult.Result == ResultType.FAILED)
                {
                    // The failure and cancel dialogs share one title with the success dialog, so
                    // only the message body tells the outcomes apart.
                    MessageBox_HX.ShowDialog($"Z轴超声测⾼执行失败，失败原因：{hxResult.AlarmInfo}", "Z轴超声测⾼提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.OK)
                {
                    MessageBox_HX.ShowDialog("Z轴超声测⾼执行成功", "Z轴超声测⾼提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Cancle)
                {
                    MessageBox_HX.ShowDialog($"Z轴超声测⾼执行取消，失败原因：{hxResult.AlarmInfo}", "Z轴超声测⾼提示", EMessageBoxButton_HX.OK);
                }
            }));
        }

        /// <summary>
        /// Automatic tip loading from the station position, driven by a default LoadTipsMParamWH.
        /// </summary>
        private async void Button_TestLoadTips_Click(object sender, RoutedEventArgs e) /// 全程⾃动从站位置装吸头
        {
            await Task.Factory.StartNew(new Action(() =>
            {
                LoadTipsMParamWH loadTipsMParam = new LoadTipsMParamWH();
                // LoadTip's returned HxResult alone decides which dialog follows; nothing else
                // from the call is read.
                HxResult hxResult = MethodAction.Instance.LoadTip(loadTipsMParam);
                if (hxResult.Result == ResultType.FAILED)
                {
                    MessageBox_HX.ShowDialog($"全程⾃动从站位置装吸头执行失败，失败原因：{hxResult.AlarmInfo}", "全程⾃动装吸头提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.OK)
                {
                    MessageBox_HX.ShowDialog("全程⾃动从站位置装吸头执行成功", "全程⾃动装吸头提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Cancle)
                {
                    MessageBox_HX.ShowDialog($"全程⾃动从站位置装吸头执行取消，失败原因：{hxResult.AlarmInfo}", "全程⾃动装吸头提示", EMessageBoxButton_HX.OK);
                }
            }));
        }

        /// <summary>
        /// Opening the tip bin goes through Choice with a freshly built ChoiceMParamWH, and the
        /// dialogs carry the automatic-open titles.
        /// </summary>
        private async void Button_OpenAutoTipDoor_Click(object sender, RoutedEventArgs e) /// 全程⾃动开吸头仓
        {
            await Task.Factory.StartNew(new Action(() =>
            {
                ChoiceMParamWH choiceMParam = new ChoiceMParamWH();
                HxResult hxResult = MethodAction.Instance.Choice(choiceMParam);
                if (hxResult.Result == ResultType.FAILED)
                {
                    MessageBox_HX.ShowDialog($"全程⾃动开吸头仓执行失败，失败原因：{hxResult.AlarmInfo}", "全程自动开吸头仓提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.OK)
                {
                    MessageBox_HX.ShowDialog("全程⾃动开吸头仓执行成功", "全程自动开吸头仓提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Cancle)
                {
                    MessageBox_HX.ShowDialog($"全程⾃动开吸头仓执行取消，失败原因：{hxResult.AlarmInfo}", "全程自动开吸头仓提示", EMessageBoxButton_HX.OK);
                }
            }));
        }

        /// <summary>
        /// The dialog texts and titles in this handler are worded for closing the tip bin.
        /// </summary>
        private async void Button_CloseAutoTipDoor_Click(object sender, RoutedEventArgs e) /// 全程自动关吸头仓
        {
            await Task.Factory.StartNew(new Action(() =>
            {
                ChoiceMParamWH choiceMParam = new ChoiceMParamWH();
                HxResult hxResult = MethodAction.Instance.Choice(choiceMParam);
                if (hxResult.Result == ResultType.FAILED)
                {
                    MessageBox_HX.ShowDialog($"全程⾃动关吸头仓执行失败，失败原因：{hxResult.AlarmInfo}", "全程⾃动关吸头仓提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.OK)
                {
                    MessageBox_HX.ShowDialog("全程⾃动关吸头仓执行成功", "全程⾃动关吸头仓提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Cancle)
                {
                    MessageBox_HX.ShowDialog($"全程⾃动关吸头仓执行取消，失败原因：{hxResult.AlarmInfo}", "全程⾃动关吸头仓提示", EMessageBoxButton_HX.OK);
                }
            }));
        }

        /// <summary>
        /// Ejects station tips to the standby position through Choice, with the same three-way
        /// result mapping as the other handlers.
        /// </summary>
        private async void Button_AutoLoadTipsUnload_Click(object sender, RoutedEventArgs e) /// 全程⾃动弹站位吸头到待机位置
        {
            await Task.Factory.StartNew(new Action(() =>
            {
                ChoiceMParamWH choiceMParam = new ChoiceMParamWH();
                // A Result other than FAILED, OK or Cancle falls through every branch, so no
                // dialog appears and the handler ends silently.
                HxResult hxResult = MethodAction.Instance.Choice(choiceMParam);
                if (hxResult.Result == ResultType.FAILED)
                {
                    MessageBox_HX.ShowDialog($"全程⾃动弹站位吸头到待机位置执行失败，失败原因：{hxResult.AlarmInfo}", "全程⾃动弹站位吸头到待机位置提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.OK)
                {
                    MessageBox_HX.ShowDialog("全程⾃动弹站位吸头到待机位置执行成功", "全程⾃动弹站位吸头到待机位置提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Cancle)
                {
                    MessageBox_HX.ShowDialog($"全程⾃动弹站位吸头到待机位置执行取消，失败原因：{hxResult.AlarmInfo}", "全程⾃动弹站位吸头到待机位置提示", EMessageBoxButton_HX.OK);
                }
            }));
        }
    }
}
