/*
 * Button handlers for a calibration control that drive workstation actions: homing, distance
 * measurement, tip loading and unloading, and a choice action at the shake or incubation position.
 * Each handler builds a parameter object from WorkStationConfig.Instance and runs the blocking
 * MethodAction.Instance call inside Task.Factory.StartNew, so the UI thread stays free while the
 * device works. After the await it branches on result.Result and shows a dialog only for the
 * listed outcomes. Any other result, success included, ends the handler with no message. The two
 * choice handlers first ask the user to confirm, and do nothing unless the answer is yes.
 */
using DataRWDalDrive;
using DriverLib.Engine;
using DriverLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace DriverTest.UIView
{
    /// <summary>
    /// Interaction logic for DeviceCalibrationElisa.xaml
    /// </summary>
    public partial class DeviceCalibrationElisa : UserControl
    {
        /// <summary>
        /// Homing is the only handler that reports cancellation and timeout with their own dialogs.
        /// The other handlers return silently on cancellation.
        /// </summary>
        private async void BtnHomeClick(object sender, RoutedEventArgs e)
        {
            // This placeholder is replaced inside the lambda. Because the await finishes only
            // after the task completes, the checks below read the device's result. If the call
            // throws, the await rethrows and no branch runs.
            HxResult result = new HxResult();
            await Task.Factory.StartNew(() =>
            {
                result =  MethodAction.Instance.Home();
            });

            if (result.Result == ResultType.NotSafe)
            {
                MessageBox_HX.ShowDialog("NotLeaflet", "mian6", EMessageBoxButton_HX.OK);
                return;
            }
            else if (result.Result == ResultType.CanceledByUser)
            {
                MessageBox_HX.ShowDialog("OperationCanceled", "mian6", EMessageBoxButton_HX.OK);
                return;
            }
            else if (result.Result == ResultType.Timeout)
            {
                // The timeout dialog text is the key with AlarmInfo appended, so the alarm details
                // appear in the message.
                MessageBox_HX.ShowDialog("OperationTime" + result.AlarmInfo, "mian6", EMessageBoxButton_HX.OK);
                return;
            }
        }

        /// <summary>
        /// Measures distance using the pipetting test holder taken from config. Only a NotSafe
        /// result shows a dialog.
        /// </summary>
        private async void BtnLiquidDetectionClick2(object sender, RoutedEventArgs e)
        {
            UltrasonicMParam lMParam=new UltrasonicMParam();
            // The holder is read from config on the UI thread before the background call starts.
            lMParam.pipettingWH=WorkStationConfig.Instance.GetPipettingTestWH();
            HxResult result = new HxResult();
            
            await Task.Factory.StartNew(() =>
            {
                result = MethodAction.Instance.DistanceMeasure(lMParam);
            });
            if (result.Result == ResultType.CanceledByUser)
            {
                return;
            }
            else if (result.Result == ResultType.NotSafe)
            {
                MessageBox_HX.ShowDialog("NotLeaflet", "mian6", EMessageBoxButton_HX.OK);
                return;
            }
        }

        private async void BtnLoadTipsClick2(object sender, RoutedEventArgs e)
        {
            LoadTipsMParamWH lMParam = new LoadTipsMParamWH();
            lMParam.pipettingWH = WorkStationConfig.Instance.GetPipetNo();
            // ToList runs the Tip200 pick-position query here on the UI thread. LoadTip then
            // receives a finished list, not a lazy sequence that would be enumerated on the worker
            // thread.
            lMParam.tipPosList = lMParam.pipettingWH.GetTipGetPosList(TipType.Tip200).ToList();
            HxResult result = new HxResult();
            await Task.Factory.StartNew(() =>
            {
                result = MethodAction.Instance.LoadTip(lMParam);
            });
            if (result.Result == ResultType.CanceledByUser)
            {
                return;
            }
            else if (result.Result == ResultType.NotSafe)
            {
                MessageBox_HX.ShowDialog("NotLeaflet", "mian6", EMessageBoxButton_HX.OK);
                return;
            }
        }

        private async void BtnSharkerClick2(object sender, RoutedEventArgs e)
        {
            // 弹出确认对话框，询问用户是否已经准备好反应孔
            await Task.Delay(100);
            // The awaited delay above yields briefly before the modal prompt appears. The dialog
            // returns a bool, which is mapped to Yes or No, and only Yes starts the action.
            MessageBoxResult msMagging = MessageBox_HX.ShowDialog("PrepareReactionWell", "zscg21", EMessageBoxButton_HX.AskYesNo) ? MessageBoxResult.Yes : MessageBoxResult.No;
            if (msMagging == MessageBoxResult.Yes)
            {
                ChoiceMParamWH lMParam = new ChoiceMParamWH();
                Position position = WorkStationConfig.Instance.GetShakePosition();
                // The choice action starts only from the holder of the configured shake position,
                // given as a one-element list.
                lMParam.StartWorkWhList = new List<WorkStationHodle>() { position.workstationHodle};
                lMParam.ValueLenComparison = 5;
                HxResult result = new HxResult();
                await Task.Factory.StartNew(() =>
                {
                    result = MethodAction.Instance.Choice(lMParam);
                });
                if (result.Result == ResultType.CanceledByUser)
                {
                    return;
                }
                else if (result.Result == ResultType.NotSafe)
                {
                    MessageBox_HX.ShowDialog("NotLeaflet", "mian6", EMessageBoxButton_HX.OK);
                    return;
                }
            }
        }

        private async void BtnConditionChoiceClick2(object sender, RoutedEventArgs e)
        {
            // 弹出确认对话框，询问用户是否已经准备好反应孔
            await Task.Delay(100);
            MessageBoxResult msMagging = MessageBox_HX.ShowDialog("PrepareReactionWell",  "hdjes20", EMessageBoxButton_HX.AskYesNo) ? MessageBoxResult.Yes : MessageBoxResult.No;
            if (msMagging == MessageBoxResult.Yes)
            {
                ChoiceMParamWH lMParam = new ChoiceMParamWH();
                // This handler works the same way as the shaker handler, except that it uses the
                // process incubation position and a different dialog title key.
                Position position = WorkStationConfig.Instance.GetProcessIncubationPosition();
                lMParam.StartWorkWhList =new List<WorkStationHodle>() { position.workstationHodle };
                lMParam.ValueLenComparison = 5;
                HxResult result = new HxResult();
                await Task.Factory.StartNew(() =>
                {
                    result = MethodAction.Instance.Choice(lMParam);
                });

                if (result.Result == ResultType.CanceledByUser)
                {
                    return;
                }
                else if (result.Result == ResultType.NotSafe)
                {
                    MessageBox_HX.ShowDialog("NotLeaflet", "mian6", EMessageBoxButton_HX.OK);
                    return;
                }
            }
        }

        private async void BtnUnLoadTipsClick2(object sender, RoutedEventArgs e)
        {
            UnloadTipsMParamWH lMParam = new UnloadTipsMParamWH();
            lMParam.pipettingWH = WorkStationConfig.Instance.GetPipetNo();
            // The tip drop positions are materialized before the background UnloadTip call, as in
            // the load handler. They come from the same pipetting holder that GetPipetNo returns.
            lMParam.tipPosList = lMParam.pipettingWH.GetTipPutPosList(true).ToList();
            HxResult result = new HxResult();
            await Task.Factory.StartNew(() =>
            {
                result = MethodAction.Instance.UnloadTip(lMParam);
            });
            if (result.Result == ResultType.CanceledByUser)
            {
                return;
            }
            else if (result.Result == ResultType.NotSafe)
            {
                MessageBox_HX.ShowDialog("NotLeaflet", "mian6", EMessageBoxButton_HX.OK);
                return;
            }
        }
    }
}
