/*
 * Turns four calibration buttons into device commands on the arm chosen in the head selector:
 * loading tips, ejecting tips, an ultrasonic scan and a reference-surface probe. Each handler
 * reads its parameters straight from text boxes and item lists on the control. It then runs the
 * blocking device call on a worker thread and reacts to the returned result on the UI thread. All
 * four share one piece of state, the enabled flag of idBtnXYZHome: a successful command disables
 * it, and any failure, termination or exception enables it again.
 */
using DriverLib.Engine;
using DriverManager;
using HxMessageBox;
using Microsoft.Win32;
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationLite200.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationLite200 : UserControl
    {
        /// <summary>
        /// 加载吸头
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] private async void LoadTipClick(object sender, RoutedEventArgs e)
        {
            // SelectedIndex is -1 when no head is selected, so the handler returns here; without
            // this guard armId below would become 0.
            if (head.SelectedIndex < 0) return;
            // The head index is zero-based and the arm id one-based, so index 0 gives armId 1.
            // Channel ids and Z heights are converted from whole item lists, not a selected item,
            // while the count and the X, Y and base Z values are parsed from text. SelectedValue
            // is unboxed straight to int, so the well type items must carry int values.
            var param = new DriverLib.Engine.LoadTipsMParamWH
            {

                armId = head.SelectedIndex + 1,
                channelId = TypeConvert.ConvertTo<int>(channelId_LoadTips.ItemsSource).ToArray(),
                channelCount = int.Parse(LoadTips_CurryCount.Text),
                xAxisVal = float.Parse(LoadTip_X.Text),
                yAxisVal = float.Parse(LoadTip_Y.Text),
                zAxisVal = TypeConvert.ConvertTo<float>(LoadTip_Z.ItemsSource).ToArray(),
                basezAxisVal = float.Parse(LoadTip_baseZ_Z.Text),
                loadModel = (int)well_type.SelectedValue,

            };
            // The result exists before the call so the catch block and the checks below can read
            // it; the worker lambda replaces it when the device call returns.
            var result = new DriverLib.Engine.HxResult();
            try
            {
                // The device call blocks, so it runs through Task.Factory.StartNew; the await
                // resumes on the UI thread, which lets the code below touch controls.
                await Task.Factory.StartNew(() => result = GlobalVarWH.m_iDevice.LiquidToLoadTipsMWH(param));
            }
            catch (Exception ex)
            {
                // The home button is enabled before the exception type is checked, so every
                // exception path leaves it usable.
                idBtnXYZHome.IsEnabled = true;
                // An HxMessageBoxException ends the handler without a second dialog here.
                if ( ex is HxMessageBoxException)
                {
                    return;
                }
                MessageBox_HX.ShowDialog("吸头位置调整失败  停止反馈：" + result.AlarmInfo, ResText.Warning, EMessageBoxButton_HX.OK);
                return;
            }
           
            // Ok, Fail and Terminated are handled separately; any other result type falls through
            // to the last branch, which shows the alarm text.
            if (result.Result == ResultType.Ok)
            {
                idBtnXYZHome.IsEnabled = false;
            }
            else if (result.Result == ResultType.Fail)
            {
                MessageBox_HX.ShowDialog("移动探针异常, 请重试", ResText.Warning, EMessageBoxButton_HX.OK);
                idBtnXYZHome.IsEnabled = true;
            }
            else if (result.Result == ResultType.Terminated)
            {
                // A terminated run re-enables the home button without showing any dialog.
                idBtnXYZHome.IsEnabled = true;
            }
            else
            {
                MessageBox_HX.ShowDialog(ResText.UnloadFail + result.AlarmInfo, ResText.Warning, EMessageBoxButton_HX.OK);
                idBtnXYZHome.IsEnabled = true;
            }
        }

        /// <summary>
        /// 顶吸头
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] private async void UnloadTipClick(object sender, RoutedEventArgs e)
        {
            // Same guard as loading: with no head selected, nothing is sent.
            if (head.SelectedIndex < 0) return;

            var result = new DriverLib.Engine.HxResult();
            // Position fields reuse the load-tip X, Y, Z-list and base Z controls, so tips are
            // ejected at the coordinates entered for loading; only the channel list and count come
            // from the unload controls.
            var liquidParam = new DriverLib.Engine.UnloadTipsMParamWH()
            {
                armId = head.SelectedIndex + 1,
                channelId = TypeConvert.ConvertTo<int>(unloadTips_channelID.ItemsSource).ToArray(),
                channelCount = int.Parse(text_channelCount.Text),
                xAxisVal = float.Parse(LoadTip_X.Text),
                yAxisVal = float.Parse(LoadTip_Y.Text),
                zAxisVal = TypeConvert.ConvertTo<float>(LoadTip_Z.ItemsSource).ToArray(),
                basezAxisVal = float.Parse(LoadTip_baseZ_Z.Text)
            };
            try
            {
                // Same worker-thread call and UI-thread continuation as in LoadTipClick.
                await Task.Factory.StartNew(() => result = GlobalVarWH.m_iDevice.LiquidToUnloadTipsMWH(liquidParam));
            }
            catch (Exception ex)
            {
                idBtnXYZHome.IsEnabled = true;
                if (ex is HxMessageBoxException)
                {
                    return;
                }
                MessageBox_HX.ShowDialog("顶吸头异常", ResText.Warning, EMessageBoxButton_HX.OK);
                return;
            }
            // Unlike the other handlers, ejection only separates success from everything else:
            // Fail and Terminated both show the alarm dialog.
            if (result.Result == ResultType.Ok)
            {
                idBtnXYZHome.IsEnabled = false;
            }
            else
            {
                MessageBox_HX.ShowDialog(ResText.UnloadFail + result.AlarmInfo, ResText.Warning, EMessageBoxButton_HX.OK);
                idBtnXYZHome.IsEnabled = true;
            }
        }

        /// <summary>
        /// 超声寻找基准面
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public async void UltrasonicClick(object sender, RoutedEventArgs e)
        {
            if (head.SelectedIndex < 0) return;
            var result = new DriverLib.Engine.HxResult();
            // The object is described by its centre X, Y and Z and by the row and column counts it
            // is divided into. The per-point X and Y arrays come from item lists, and the four A1
            // spans come from text boxes. The object type's SelectedValue is unboxed directly to
            // int.
            var ocerate = new DriverLib.Engine.UltrasonicMParam()
            {
                armId = head.SelectedIndex + 1,
                channelId = TypeConvert.ConvertTo<int>(ultrasonic_channelID.ItemsSource).ToArray(),
                objectCenterXVal = float.Parse(ultrasonic_bigScan.Text),
                objectCenterYVal = float.Parse(ultrasonic_bigScan_Y.Text),
                centerPointZVal = float.Parse(ultrasonic_bigScan_Z.Text),
                latticeName = ultrasonic_latticeName.Text,
                objectDivideRowCount = int.Parse(ultrasonic_rowCount.Text),
                objectDivideColumnCount = int.Parse(ultrasonic_columnCount.Text),
                enterSupersonic = ultrasonic_point_TestRange.IsChecked.Value ? true : false,
                ultrasonicObjectType = (int)ultrasonic_objectType_TestRange.SelectedValue,
                objectDividePointXVal = TypeConvert.ConvertTo<float>(ultrasonic_bigScan_X.ItemsSource).ToArray(),
                objectDividePointYVal = TypeConvert.ConvertTo<float>(ultrasonic_bigScan_Y_coordinate.ItemsSource).ToArray(),
                objectDividePointA1ToA2Val = float.Parse(ultrasonic_TestRange_A1_A2.Text),
                objectDividePointA1ToB1Val = float.Parse(ultrasonic_TestRange_A1_B1.Text),
                objectDividePointA1ToLongVal = float.Parse(ultrasonic_TestRange_A1_Long.Text),
                objectDividePointA1ToWideVal = float.Parse(ultrasonic_TestRange_A1_Short.Text),
            };
            try
            {
                // Same worker-thread pattern; the scan result is assigned back into result when
                // the call returns.
                await Task.Factory.StartNew(() => result = GlobalVarWH.m_iDevice.LiquidToUltrasonicMWH(ocerate));
            }
            catch (Exception ex)
            {
                idBtnXYZHome.IsEnabled = true;
                if (ex is HxMessageBoxException)
                {
                    return;
                }
                MessageBox_HX.ShowDialog("超声启动异常", ResText.Warning, EMessageBoxButton_HX.OK);
                return;
            }
            // Fail shows a retry prompt, Terminated re-enables silently, and any other non-Ok type
            // shows UltrasonicFail followed by the alarm text.
            if (result.Result == ResultType.Ok)
            {
                idBtnXYZHome.IsEnabled = false;
            }
            else if (result.Result == ResultType.Fail)
            {
                MessageBox_HX.ShowDialog("探测长度失败, 请重试", ResText.Warning, EMessageBoxButton_HX.OK);
                idBtnXYZHome.IsEnabled = true;
            }
            else if (result.Result == ResultType.Terminated)
            {
                idBtnXYZHome.IsEnabled = true;
            }
            else
            {
                MessageBox_HX.ShowDialog(ResText.UltrasonicFail + result.AlarmInfo, ResText.Warning, EMessageBoxButton_HX.OK);
                idBtnXYZHome.IsEnabled = true;
            }
        }

        /// <summary>
        /// 探测基准面
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void ChoiceBenchmarkClick(object sender, RoutedEventArgs e)
        {
            if (head.SelectedIndex < 0) return;
            var result = new DriverLib.Engine.HxResult();
            // Only the first id in the channel list is sent, because this command takes a single
            // channel; an empty list makes First throw before the try block is reached. X and Y
            // reuse the ultrasonic centre boxes. Z is parsed from the text of LoadTip_Z rather
            // than from its item list as in the tip handlers. The casts of IsChecked and
            // SelectedValue expect a set check state and an int value.
            var detectBD = new DriverLib.Engine.ChoiceMParamWH
            {
                armId = head.SelectedIndex + 1,
                channelId = TypeConvert.ConvertTo<int>(berkshire_channelID.ItemsSource).First(),
                xAxisVal = float.Parse(ultrasonic_bigScan.Text),
                yAxisVal = float.Parse(ultrasonic_bigScan_Y.Text),
                zAxisVal = float.Parse(LoadTip_Z.Text),
                basezAxisVal = float.Parse(LoadTip_baseZ_Z.Text),
                currentLengthOfTip = float.Parse(ultrasonic_lengthMeasuring.Text),  //当前吸头长度
                xLengthOfGap = float.Parse(ultrasonic_lengthMeasuring_X.Text),
                yLengthOfGap = float.Parse(ultrasonic_lengthMeasuring_Y.Text),
                latticeName = ultrasonic_lengthMeasuring_latticeName.Text,
                centerPointVal = body_benchmarkCenter.Text,
                enableSupersonic = (bool)ultrasonic_enable.IsChecked,
                choiceMode = (int)ultrasonic_detect_TestRange.SelectedValue,
                choiceAfterDelay = int.Parse(ultrasonic_Delay.Text)
            };
            try
            {
                // Same worker-thread call; detectBD is captured by the lambda and read on the
                // worker thread.
                await Task.Factory.StartNew(() => result = GlobalVarWH.m_iDevice.LiquidToChoiceMWH(detectBD));
            }
            catch (Exception ex)
            {
                idBtnXYZHome.IsEnabled = true;
                if (ex is HxMessageBoxException)
                {
                    return;
                }
                MessageBox_HX.ShowDialog("探测基准面异常",ResText.Warning , EMessageBoxButton_HX.OK);
                return;
            }
            // Same four-way outcome as the ultrasonic handler, with ChoiceFail as the prefix for
            // unexpected result types.
            if (result.Result == ResultType.Ok)
            {
                idBtnXYZHome.IsEnabled = false;
            }
            else if (result.Result == ResultType.Fail)
            {
                MessageBox_HX.ShowDialog("探测基准面或液面, 请重试", ResText.Warning, EMessageBoxButton_HX.OK);
                idBtnXYZHome.IsEnabled = true;
            }
            else if (result.Result == ResultType.Terminated)
            {
                idBtnXYZHome.IsEnabled = true;
            }
            else
            {
                MessageBox_HX.ShowDialog(ResText.ChoiceFail + result.AlarmInfo, ResText.Warning , EMessageBoxButton_HX.OK);
                idBtnXYZHome.IsEnabled = true;
            }
        }
    } 
}
