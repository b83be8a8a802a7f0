/*
 * Button handlers for a calibration panel that drive machine operations: Z calibration, distance
 * measurement, tip loading and unloading, material choice and grab-position calibration. Each
 * handler reads its inputs from controls first, passes a parameter object to a Machine method,
 * casts the result to HxResult and branches on OK, NG or Skip. Most handlers run the machine call
 * inside Task.Factory.StartNew, off the UI thread; the choice handler runs it through the
 * dispatcher instead. Grab-position calibration uses the IsCalGrabPositionFinish flag to refuse a
 * second run while one is active, and distance measurement writes its limits into Globaldata.Inst.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using LibDeviceUI.Models;
using LibDeviceUI.ViewModel;
using PropertyChanged;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// Interaction logic for DeviceCalibration.xaml
    /// </summary>
    public partial class DeviceCalibration : UserControl
    {

        /// <summary>
        /// 校准Z
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnCalibrationZPos_Click(object sender, RoutedEventArgs e)
        {
            // res starts as an empty result and is replaced inside the task; after the await the
            // handler resumes on the UI thread's context, so the dialogs below are shown from the
            // UI thread.
            var res = new HxResult();
            await Task.Factory.StartNew(() => {
                res = (HxResult)Machine.Calibration(MethodAction.Instance);
            });
            // Only OK, NG and Skip show a dialog, and any other result type ends the handler
            // silently; the Skip dialog appends AlarmInfo to the cancel text.
            if (res.Result==ResultType.OK)
            {
                MessageBox_HX.ShowDialog(Properties.Resources.Instance.校准成功, Properties.Resources.Instance.提示, EMessageBoxButton_HX.OK);
            }
            else if(res.Result==ResultType.NG)
            {
                MessageBox_HX.ShowDialog(Properties.Resources.Instance.校准失败, Properties.Resources.Instance.提示, EMessageBoxButton_HX.OK);
            }
            else if (res.Result==ResultType.Skip)
            {
                MessageBox_HX.ShowDialog(Properties.Resources.Instance.取消 + res.AlarmInfo, Properties.Resources.Instance.提示, EMessageBoxButton_HX.OK);
            }
        }

        /// <summary>
        /// 测量U-U
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnMeasureUP_Click(object sender, RoutedEventArgs e)
        {
            double width;
            // The text is read here on the UI thread, because WPF controls can only be read from
            // the thread that owns them; the task below works on this copy.
            string upUpPos = TxtUpUpPos.Text;
            await Task.Factory.StartNew(() =>
            {
                var res = (HxResult)Machine.DistanceMeasure(new UltrasonicMParam() { });
                if (res.Result == ResultType.OK)
                {
                    // If parsing fails, width stays 0, so the limits become 0 and -0.3. For
                    // example, "12.5" gives UpGrabUpToMax 12.5 and UpGrabUpToMin 12.2. The limits
                    // are written only on OK; NG and Skip leave them unchanged.
                    double.TryParse(upUpPos, out width);
                    Globaldata.Inst.UpGrabUpToMax = (float)width;
                    Globaldata.Inst.UpGrabUpToMin = (float)width - 0.3f;
                }
                else if (res.Result == ResultType.NG)
                {


                }
                else if (res.Result == ResultType.Skip)
                {

                }
            });
        }

        /// <summary>
        /// 载带
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnLoadTip_Click(object sender, RoutedEventArgs e)
        {
            // No selection (-1) and index 0 both map to head 1, while index 1 and above pass
            // through unchanged as the head number.
            int headIndex = cbHead.SelectedIndex <= 0 ? 1 : cbHead.SelectedIndex;
            await Task.Factory.StartNew(() =>
            {
                var res = (HxResult)Machine.LoadTip(new LoadTipsMParamWH() { head = (ushort)headIndex});

                if (res.Result == ResultType.OK)
                {



                }
                else if (res.Result == ResultType.NG)
                {


                }
                else if (res.Result == ResultType.Skip)
                {

                }
            });
        }

        /// <summary>
        /// Sets IsChoice on every item to match the header check box; an unchecked or indeterminate
        /// box (IsChecked false or null) clears every item.
        /// </summary>
        private void CHeckBoxChoiceAll_Click(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = (CheckBox)sender;
            IEnumerable<FanXingChoicePinModel> items;
            // The as cast yields null when the source collection is not an ObservableCollection of
            // FanXingChoicePinModel.
            items = itemsControlChoiceItemList.Items.SourceCollection as ObservableCollection<FanXingChoicePinModel>;
            if (checkBox.IsChecked == true)
            {
                items.ForEach(_ => _.IsChoice = true);
            }
            else
            {
                items.ForEach(_ => _.IsChoice = false);
            }
        }

        /// <summary>
        /// 选料
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnChoice_Click(object sender, RoutedEventArgs e)
        {
            // The whole body runs through the dispatcher on the UI thread, so the text boxes can
            // be read inside it, and Machine.Choice also runs on that thread.
            await Dispatcher.InvokeAsync(() =>
            {
                if (MessageBox.Show(Properties.Resources.Instance.是否确认取消选料, Properties.Resources.Instance.提示, MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                {
                    return;
                }

                int count = 0;
                // A count that is not an integer ends the handler without a message; a valid count
                // becomes Cols below.
                if (int.TryParse(txtboxChoicePinNumber.Text.Trim(), out count))
                {
                }
                else
                {
                    return;
                }
                var needList = itemsControlChoiceItemList.ItemsSource as ObservableCollection<FanXingChoicePinModel>;
                // Select is deferred, so each item is built, and the four valve text boxes are
                // parsed, only when Machine.Choice enumerates Agrs. Every item gets the same four
                // valve values, and its other fields are copied from its model.
                var list = needList.Select(_ => (
                new XingLieModel.Agrs()
                {
                    Index = _.Index,
                    Title = _.Title,
                    PinX = _.PinX,
                    PinY = _.PinY,
                    Disable = _.Disable,
                    IsChoice = _.IsChoice,
                    Y = _.Y,
                    Row = _.Row,
                    ValveS = double.Parse(tbShuadaidianchuliang.Text),
                    ValveT1 = double.Parse(tbShuadaidianchuliangT1.Text),
                    ValveT2 = double.Parse(tbShuadaidianchuliangT2.Text),
                    ValveT3 = double.Parse(tbShuadaidianchuliangT3.Text),
                }
                ));
                // Head is fixed at 1 here, while the load and unload handlers take it from cbHead.
                var res = (HxResult)Machine.Choice(new ChoiceMParamWH()
                {
                    head = (ushort)1,
                    Agrs = list,
                    Cols = count,
                    IsUse = this.chkIsUse.IsChecked == true
                });
                if (res.Result == ResultType.OK)
                {
                    MessageBox.Show(Properties.Resources.Instance.选料完成);
                }
                else if (res.Result == ResultType.NG)
                {
                    MessageBox.Show(Properties.Resources.Instance.选料失败 + res.AlarmInfo);
                }
                else if(res.Result == ResultType.Skip)
                {
                    MessageBox.Show(res.AlarmInfo + Properties.Resources.Instance.取消);
                }
            });
        }

        /// <summary>
        /// 卸料
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnUnloading_Click(object sender, RoutedEventArgs e)
        {
            // Both inputs are copied on the UI thread before the task starts, because the task
            // cannot read the controls.
            string upCols = txtUpCols.Text;
            int headIndex = cbHead.SelectedIndex <= 0 ? 1 : cbHead.SelectedIndex;
            await Task.Factory.StartNew(() =>
            {
                int count = 0;
                // Column text that is not an integer returns before the unload call, with no
                // message.
                if (int.TryParse(upCols.Trim(), out count))
                {
                }
                else
                {
                    return;
                }

                var res = (HxResult)Machine.UnloadTip(new UnloadTipsMParamWH()
                {
                     head = (ushort)headIndex,      
                    
                });
                if (res.Result == ResultType.OK)
                {
                    MessageBox.Show("抓料完成");
                }
                else if (res.Result == ResultType.NG)
                {
                    MessageBox.Show("抓料失败 +" + res.AlarmInfo);
                }
                else if (res.Result == ResultType.Skip)
                {
                    MessageBox.Show("跳过+" + res.AlarmInfo);
                }
            });
        }

        private async void CalibrationGrabPositionClick(object sender, RoutedEventArgs e)
        {
            // IsCalGrabPositionFinish is set true while a calibration runs and false after it, so
            // a second click during a run only shows a message.
            if (IsCalGrabPositionFinish)
            {
                MessageBox.Show("取料位置校准进行中");
                return;
            }

            bool success = false;
            float destXR1R2 = 0f;
            float destXR2 = 0f;
            float destZ = 0f;
            float destY = 0f;
            float destR = 0f;
            // Each empty box stops the handler with a message naming its value: R2 for tbXDestPos,
            // Y, Z, R1R2Y for tbGrabRDestPos and R1R2Z for tbGrabDestPos.
            if (string.IsNullOrEmpty(this.tbXDestPos.Text))
            {
                MessageBox.Show(Properties.Resources.Instance.取料参数有空值 + " : R2");
                return;
            }
            if (string.IsNullOrEmpty(this.tbGrabYDestPos.Text))
            {
                MessageBox.Show(Properties.Resources.Instance.取料参数有空值 + " : Y");
                return;
            }
            if (string.IsNullOrEmpty(this.tbGrabZDestPos.Text))
            {
                MessageBox.Show(Properties.Resources.Instance.取料参数有空值 + " : Z");
                return;
            }
            if (string.IsNullOrEmpty(this.tbGrabRDestPos.Text))
            {
                MessageBox.Show(Properties.Resources.Instance.取料参数有空值 + " : R1R2Y");
                return;
            }
            if (string.IsNullOrEmpty(this.tbGrabDestPos.Text))
            {
                MessageBox.Show(Properties.Resources.Instance.取料参数有空值 + " : R1R2Z");
                return;
            }
            // The empty checks above guarantee text is present; non-numeric text is rejected here
            // before any move starts.
            if (!float.TryParse(this.tbGrabDestPos.Text, out destXR1R2)
                || !float.TryParse(this.tbXDestPos.Text, out destXR2)
                || !float.TryParse(this.tbGrabYDestPos.Text, out destY)
                || !float.TryParse(this.tbGrabZDestPos.Text, out destZ)
                || !float.TryParse(this.tbGrabRDestPos.Text, out destR))
            {
                MessageBox.Show("取料参数格式错误！");
                return;
            }

            if (MessageBox.Show("是否确认校准取料位置?", Properties.Resources.Instance.提示, MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                return;
            }

            // Selected index 0 maps to axis set 1. headNo below uses the same index plus one, so
            // the axes and the head number match. A null set stops the handler before the flag is
            // raised.
            var axes = Axes.GetAxisSet(this.head.SelectedIndex + 1);
            if (axes == null)
            {
                MessageBox.Show("未找到轴配置");
                return;
            }

            bool touchPinLoosenSameTime = chkIsLoosenFirst.IsChecked == true;
            ushort headNo = (ushort)(this.head.SelectedIndex + 1);
            bool yDoSecond = chkYDoSecond.IsChecked == true;
            // The flag is raised only after every check has passed, so none of the early returns
            // above leaves it set.
            IsCalGrabPositionFinish = true;

            // All inputs were copied into locals above, and the task captures them; success is
            // written back through the closure and read after the await.
            await Task.Factory.StartNew(() =>
            {
                var res = (HxResult)Machine.CalGrabPosition(new CalGrabPositionParam()
                {
                    head = headNo,
                    destY = destY,
                    destR = destR,
                    destZ = destZ,
                    destXR1R2 = destXR1R2,
                    destXR2 = destXR2,

                    yDoSecond = yDoSecond,
                    touchPinLoosenSameTime = touchPinLoosenSameTime,
                    axes = axes,
                });

                // AlarmInfo is shown for every result, OK included, before success is set from the
                // OK check.
                MessageBox.Show(res.AlarmInfo);
                success = res.Result == ResultType.OK;
            });

            // Clearing the flag once the task has finished allows the next calibration; the final
            // message reports the R2 write as success or failure based on the OK check.
            IsCalGrabPositionFinish = false;
            MessageBox.Show(Properties.Resources.Instance.取料参数 + " : R2" + (success ? Properties.Resources.Instance.写入成功 : Properties.Resources.Instance.写入失败));
        }
    }
}
