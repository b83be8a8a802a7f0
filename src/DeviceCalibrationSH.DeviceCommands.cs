/*
 * Click handlers for the device calibration panel. Each handler runs one blocking device call
 * (distance measure, tip load, tip choice or tip unload) on a pool thread through
 * DirverController.Instance.Device and awaits it. After the await it shows a dialog chosen from
 * HxResult.Result, adding AlarmInfo when the call failed. Values from combo boxes are read before
 * the task starts. Every call here uses arm 0.
 */
using DriverLib.Engine;
using DriverTest.UIView.DriverHelper;
using PropertyChanged;
using System;
using System.Security.Policy;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace DriverTest.UIView
{
    /// <summary>
    /// Interaction logic for DeviceCalibrationSH.xaml
    /// </summary>
    public partial class DeviceCalibrationSH : UserControl
    {
        /// <summary>
        /// Measures on arm 0 with five samples and, on success, reports the Z reference height
        /// taken from ParamOut.Z.
        /// </summary>
        private async void ComButton_Measure(object sender, RoutedEventArgs e)
        {
            // The device call blocks, so it runs on a pool thread; the await resumes on the UI
            // thread, where the dialog can be shown.
            var res = await Task.Factory.StartNew(() =>
            {
                return DirverController.Instance.Device.DistanceMeasure(new UltrasonicMParam()
                {
                    ArmNo = 0,
                    SamplingTimes = 5
                });
            });

            // Here true means failure; the two checks are exact opposites, so exactly one dialog
            // appears.
            bool result = res.Result != ResultType.Success;

            if (result)
            {
                MessageBox_HX.ShowDialog("测量失败。" + "报警信息:" + res.AlarmInfo, "提示", EMessageBoxButton_HX.OK);
            }
            if (res.Result == ResultType.Success)
            {
                MessageBox_HX.ShowDialog("Z轴参考高度测量成功。" + "Z轴参考高度为" + res.ParamOut.Z, "提示", EMessageBoxButton_HX.OK);
            }
        }

        //装Tip
        private async void ComButton_InputTip(object sender, RoutedEventArgs e)
        {
            // The text is captured on the UI thread because WPF controls cannot be touched from
            // inside the pool-thread task.
            string tipText = cmbTipNo.Text;
            var res = await Task.Factory.StartNew(() =>
            {
                int TipNo = 0;
                // Maps the combo text to a zero-based tip number, so "ZJ3" gives 2; any other text
                // falls to default and keeps 0, the same as "ZJ1".
                switch (tipText)
                {
                    case "ZJ1":
                        TipNo = 0;
                        break;
                    case "ZJ2":
                        TipNo = 1;
                        break;
                    case "ZJ3":
                        TipNo = 2;
                        break;
                    case "ZJ4":
                        TipNo = 3;
                        break;
                    default:
                        break;
                }
                return DirverController.Instance.Device.LoadTip(new LoadTipsMParamWH()
                {
                    ArmNo = 0,
                    Readio = 0.5,
                    TipsNo = TipNo
                });
            });
            bool result = res.Result != ResultType.Success;
            if (result)
            {
                MessageBox_HX.ShowDialog("吸针失败。" + "报警信息:" + res.AlarmInfo, "提示", EMessageBoxButton_HX.OK);
            }
            if (res.Result == ResultType.Success)
            {
                MessageBox_HX.ShowDialog("吸针成功。" , "提示", EMessageBoxButton_HX.OK);
            }
        }

        //退Tip
        private async void ComButton_EjectTip(object sender, RoutedEventArgs e)
        {
            var res = await Task.Factory.StartNew(() =>
            {
                return DirverController.Instance.Device.Choice(new ChoiceMParamWH()
                {

                    ArmNo1 = 0,
                    ArmNo2 = 1,
                    Index = 0
                });
            });
            // Here true means success, the reverse of the other handlers; the two checks still
            // exclude each other.
            bool result = res.Result == ResultType.Success;
            if (result)
            {
                MessageBox_HX.ShowDialog("选针成功。" , "提示", EMessageBoxButton_HX.OK);
            }
            if (res.Result != ResultType.Success)
            {
                MessageBox_HX.ShowDialog("选针失败。" + "报警信息:" + res.AlarmInfo, "提示", EMessageBoxButton_HX.OK);
            }
        }

        private async void ComButton_Choice(object sender, RoutedEventArgs e)
        {
            // SelectedIndex is passed unchanged as Index; with nothing selected it is -1.
            int choiceIndex = cmbChoiceNo.SelectedIndex;
            // res is a captured variable assigned inside the lambda and read only after the await
            // completes.
            HxResult res = new HxResult();
            await Task.Factory.StartNew(() =>
            {
                res = DirverController.Instance.Device.Choice(new ChoiceMParamWH()
                {
                    ArmNo1 = 0,
                    ArmNo2 = 1,
                    Index = choiceIndex
                });
            });
            // Only Success, Progress and Fail produce a dialog; any other ResultType shows
            // nothing.
            if (res.Result == ResultType.Success)
            {
                MessageBox_HX.ShowDialog("选针成功。" , "提示", EMessageBoxButton_HX.OK);
            }
            else if (res.Result == ResultType.Progress)
            {
                MessageBox_HX.ShowDialog("选针正在进行中。", "提示", EMessageBoxButton_HX.OK);
            }
            else if (res.Result == ResultType.Fail)
            {
                MessageBox_HX.ShowDialog("选针失败。" + "报警信息:" + res.AlarmInfo, "提示", EMessageBoxButton_HX.OK);
            }

        }

        private async void ComButton_UnLoadTip(object sender, RoutedEventArgs e)
        {
            int tipIndex = cmbTip.SelectedIndex;
            // Both indices are read on the UI thread before the task starts.
            int stationIndex = cmbTipStationNo.SelectedIndex;
            var res = await Task.Factory.StartNew(() =>
            {
                // TipsNo is the tip combo index as is, and StationNo is 3 + index - 1: entry 0
                // gives station 2, entry 1 gives station 3, and no selection (-1) gives 1.
                return DirverController.Instance.Device.UnloadTip(new UnloadTipsMParamWH()
                {
                    ArmNo = 0,
                    HasResult = false,
                    OrificeNo = 0,
                    TipsNo = tipIndex,
                    StationNo = 3 + stationIndex - 1
                });
            });
            // Exactly one of the two dialogs below is shown.
            bool result = res.Result == ResultType.Success;
            if (result)
            {
                MessageBox_HX.ShowDialog("脱针成功。" , "提示", EMessageBoxButton_HX.OK);
            }
            if (res.Result != ResultType.Success)
            {
                MessageBox_HX.ShowDialog("脱针失败。" + "报警信息:" + res.AlarmInfo, "提示", EMessageBoxButton_HX.OK);
            }
        }
    }
}
