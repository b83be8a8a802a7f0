/*
 * Drives the tip loader from the calibration panel. Each button handler checks that an instrument
 * is selected in head, copies the panel's fields and combo choices into a parameter object, and
 * passes it with a command name to InstrumentControlManager.Engine.ExecuteFunctionAsync. That call
 * is made inside a thread-pool task, so the UI thread stays free while the engine call runs. The
 * first four handlers disable idBtnleftMenu before the call and re-enable it through a matching
 * completion method after the await. The XYZ home handler guards its own button instead and shows
 * the returned result in a dialog.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;
using System.IO.Ports;
using Newtonsoft.Json;
using PropertyChanged;
using System.Windows.Threading;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationElisa.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationElisa : UserControl
    {
        #region ---装载吸头参数
        private async void startLoadTipsButton_Click(object sender, RoutedEventArgs e)
        {
            if (head.SelectedIndex >= 0)
            {
                HxResult result;
                LoadTipsMParamWH loadTipsMParam = new LoadTipsMParamWH();
                // armId must have an item selected, because its SelectedIndex is used directly as
                // the position in MethodAction.Instance.ArmIds.
                loadTipsMParam.armId = MethodAction.Instance.ArmIds[armId.SelectedIndex];
                loadTipsMParam.channelCount = channelConunt;
                loadTipsMParam.xAxisVal = xAxisVal;
                loadTipsMParam.yAxisVal = yAxisVal;
                loadTipsMParam.zAxisVal = zAxisVal;
                loadTipsMParam.channelId = channelId;
                loadTipsMParam.basezAxisVal = basezAxisVal;
                loadTipsMParam.loadModel = 0;
                // Control properties are read here on the UI thread, since WPF controls can't be
                // touched from the worker task below; only this copied int goes into the lambda.
                int index = head.SelectedIndex;
                // The left menu stays disabled until startLoadTipsExecuteComplete runs after the
                // await.
                idBtnleftMenu.IsEnabled = false;
                // StartNew runs the engine call, which returns its HxResult directly, off the UI
                // thread; awaiting it resumes on the UI thread, so the later IsEnabled change is
                // allowed.
                await Task.Factory.StartNew(() =>
                {
                result = InstrumentControlManager.Engine.ExecuteFunctionAsync<LoadTipsMParamWH>(
                             index,
                             DeviceType.Loader_Tip,
                             "LoadTips",
                             loadTipsMParam);
                });
            }
            else
            {
                MessageBox.Show("请正确选择仪器Index！");
            }
            // This runs on both branches, so the menu is re-enabled even when no instrument was
            // selected and nothing had been disabled.
            await startLoadTipsExecuteComplete();
        }

        private async Task startLoadTipsExecuteComplete()
        {
            idBtnleftMenu.IsEnabled = true;
        }

        private async void unloadTipsButton_Click(object sender, RoutedEventArgs e)
        {
            if (head.SelectedIndex >= 0)
            {
                HxResult result;
                UnloadTipsMParamWH unloadTipsMParam = new UnloadTipsMParamWH();
                // Unloading takes its arm from unLoadArmId, a separate combo from the one used for
                // loading, but sends the same axis and channel values and sets no loadModel.
                unloadTipsMParam.armId = MethodAction.Instance.ArmIds[unLoadArmId.SelectedIndex];
                unloadTipsMParam.channelCount = channelConunt;
                unloadTipsMParam.xAxisVal = xAxisVal;
                unloadTipsMParam.yAxisVal = yAxisVal;
                unloadTipsMParam.zAxisVal = zAxisVal;
                unloadTipsMParam.channelId = channelId;
                unloadTipsMParam.basezAxisVal = basezAxisVal;
                int index = head.SelectedIndex;
                idBtnleftMenu.IsEnabled = false;
                await Task.Factory.StartNew(() =>
                {
                    result = InstrumentControlManager.Engine.ExecuteFunctionAsync(
                        index,
                         DeviceType.Loader_Tip,
                         "UnloadTips",
                         unloadTipsMParam);
                });
            }
            else
            {
                MessageBox.Show("请正确选择仪器Index！");
            }
            // Same pattern as loading: the menu comes back once the unload task finishes or when
            // no instrument was selected.
            await unloadTipsExecuteComplete();
        }

        private async Task unloadTipsExecuteComplete()
        {
            idBtnleftMenu.IsEnabled = true;
        }
        #endregion

        #region ---夹具定位
        private async void reLocationSuperSonicBtn_Click(object sender, RoutedEventArgs e)
        {
            if (head.SelectedIndex >= 0)
            {
                HxResult result;
                ChoiceMParamWH choicMParam = new ChoiceMParamWH();
                choicMParam.armId = MethodAction.Instance.ArmIds[armId.SelectedIndex];
                // The choice command uses a single channel: only the first entries of channelId
                // and zAxisVal are sent, while load and unload send them whole.
                choicMParam.channelId = channelId[0];
                choicMParam.xAxisVal = xAxisVal;
                choicMParam.yAxisVal = yAxisVal;
                choicMParam.zAxisVal = zAxisVal[0];
                choicMParam.basezAxisVal = basezAxisVal;
                choicMParam.currentLengthOfTip = currentLengthOfTip;
                choicMParam.xLengthOfGap = xLengthOfGap;
                choicMParam.yLengthOfGap = yLengthOfGap;
                // Both combos must have a ComboBoxItem selected whose Tag is a string; the Tag,
                // not the displayed text, is what goes to the device.
                choicMParam.latticeName = (string)((ComboBoxItem)comboBox.SelectedItem).Tag;
                choicMParam.centerPointVal = (string)((ComboBoxItem)comboBox1.SelectedItem).Tag;
                // IsChecked is a nullable bool, so an indeterminate checkbox (null) is sent as
                // false.
                choicMParam.enableSupersonic = enableSupersonic.IsChecked == true;
                // choiceMode is the list position, so with nothing selected it is sent as -1.
                choicMParam.choiceMode = choiceModeList.SelectedIndex;
                choicMParam.choiceAfterDelay = 0;
                int index = head.SelectedIndex;
                idBtnleftMenu.IsEnabled = false;
                await Task.Factory.StartNew(() =>
                {
                    result = InstrumentControlManager.Engine.ExecuteFunctionAsync(
                        index,
                         DeviceType.Loader_Tip,
                         "SuperSonicChoice",
                         choicMParam);
                });
            }
            else
            {
                MessageBox.Show("请正确选择仪器Index！");
            }
            // The menu is re-enabled here after the choice task ends, or right away if no
            // instrument was selected.
            await reLocationSuperSonicBtnExecuteComplete();
        }
        private async Task reLocationSuperSonicBtnExecuteComplete()
        {
            idBtnleftMenu.IsEnabled = true;
        }
        #endregion

        #region ---超声物体特征点

        private async void measureTipBtn_Click(object sender, RoutedEventArgs e)
        {
            if (head.SelectedIndex >= 0)
            {
                HxResult result;
                UltrasonicMParam ultrasonicParam = new UltrasonicMParam();
                // comboBox2 follows the same rule: a ComboBoxItem with a string Tag must be
                // selected.
                ultrasonicParam.latticeName = (string)((ComboBoxItem)comboBox2.SelectedItem).Tag;
                ultrasonicParam.objectCenterXVal = objectCenterXVal;
                ultrasonicParam.objectCenterYVal = objectCenterYVal;
                // The object type is sent as the combo position, so the order of that list's items
                // sets the codes the device receives.
                ultrasonicParam.ultrasonicObjectType = ultrasonicObjectType.SelectedIndex;
                ultrasonicParam.objectDivideRowCount = objectDivideRowCount;
                ultrasonicParam.objectDivideColumnCount = objectDivideColumnCount;
                ultrasonicParam.objectDividePointA1ToA2Val = objectDividePointA1ToA2Val;
                ultrasonicParam.objectDividePointA1ToB1Val = objectDividePointA1ToB1Val;
                ultrasonicParam.objectDividePointA1ToWideVal = objectDividePointA1ToWideVal;
                ultrasonicParam.objectDividePointA1ToLongVal = objectDividePointA1ToLongVal;
                ultrasonicParam.objectDividePointXVal = objectDividePointXVal;
                ultrasonicParam.objectDividePointYVal = objectDividePointYVal;
                int index = head.SelectedIndex;
                idBtnleftMenu.IsEnabled = false;
                await Task.Factory.StartNew(() =>
                {
                    result = InstrumentControlManager.Engine.ExecuteFunctionAsync(
                        index,
                         DeviceType.Loader_Tip,
                         "GetUltrasonicObjectPoint",
                         ultrasonicParam);
                });
            }
            else
            {
                MessageBox.Show("请正确选择仪器Index！");
            }
            // Re-enables the menu once the ultrasonic point task returns.
            await measureTipBtnExecuteComplete();
        }
        private async Task measureTipBtnExecuteComplete()
        {
            idBtnleftMenu.IsEnabled = true;
        }
        #endregion

        #region ---XYZ回原点
        private async void xyzHomeButton_Click(object sender, RoutedEventArgs e)
        {
            if (head.SelectedIndex >= 0)
            {
                idBtnXYZHome.IsEnabled = false;
                // Creating result up front lets the compiler treat it as definitely assigned when
                // it is read after the await.
                HxResult result = new HxResult();
                int index = head.SelectedIndex;
                // The explicit <object> type argument is needed because a null argument gives the
                // compiler nothing to infer the type from.
                await Task.Factory.StartNew(() =>
                {
                    // The selected index is captured on the UI thread and passed here.
                    result = InstrumentControlManager.Engine.ExecuteFunctionAsync<object>(
                        index,
                         DeviceType.Loader_Tip,
                         "XYZHome",
                         null);
                });

                // A Result other than SUCCESS, ERROR or WARNING shows no dialog; only the warning
                // text appends result.AlarmInfo.
                if (result.Result == ResultType.SUCCESS)
                {
                    MessageBox_HX.ShowDialog("执行成功！", "提示", EMessageBoxButton_HX.OK);
                }
                else if (result.Result == ResultType.ERROR)
                {
                    MessageBox_HX.ShowDialog("执行错误！", "提示", EMessageBoxButton_HX.OK);
                }
                else if (result.Result == ResultType.WARNING)
                {
                    MessageBox_HX.ShowDialog("执行告警！" + result.AlarmInfo, "提示", EMessageBoxButton_HX.OK);
                }
                // This re-enable sits inside the selected branch because only that branch disabled
                // the button; the else branch never touches it.
                idBtnXYZHome.IsEnabled = true;
            }
            else
            {
                MessageBox.Show("请正确选择仪器Index！");
            }
        }
        #endregion
    }
}
