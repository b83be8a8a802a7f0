/*
 * Provides a WPF test panel that drives a robot arm's place motion with an editable
 * GripTransportMParam. The constructor fills the parameters with preset values and binds them to a
 * property grid, and the Parse button can replace them from JSON typed into a rich text box. Place
 * runs MethodAction.Instance.Place once off the UI thread and reports the outcome, while Repeat
 * loops place then home on a background task until Stop sets IsStop or a step fails. Pause, resume
 * and cancel call Interrupt with codes 1, 2 and 3, and the pause button's caption records whether
 * motion is paused.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverManager.DriverLibrary;
using PropertyChanged;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.WpfPropertyGrid;
using System.Windows.Documents;

namespace DriverTest.UIView.TestControl
{
    /// <summary>
    /// Test_MotionPlace.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class Test_MotionPlace : UserControl
    {
        /// <summary>
        /// 机械手运动组件对象
        /// </summary>
        private AxesComp mMovementBase = ComponentsManager.Instance.ComponentDic["机械手1"] as AxesComp;

        /// <summary>
        /// 当前重复放货任务
        /// </summary>
        private Task mRepeatTask;

        public Test_MotionPlace()
        {
            InitializeComponent();
            // Preset values give the grid a usable parameter set on first display; a successful
            // Parse replaces the whole object.
            GripTransportParam.xAxisVal = 229.8f;
            GripTransportParam.yAxisVal = 22;
            GripTransportParam.zAxisVal = 95.7f;
            GripTransportParam.basezAxisVal = 0;
            GripTransportParam.angleVal = 79.5f;
            GripTransportParam.squeezeVal = 1;
            GripTransportParam.spreadVal = 2.5f;
            GripTransportParam.gripSpeed = 100f;
            GripTransportParam.gripperpowerVal = 100;
            // The grid is bound only after the presets are assigned, so it shows them from the
            // start.
            PropertyGrdid_GripTransportParam.SelectedObject = GripTransportParam;
        }

        /// <summary>
        /// 机械手参数
        /// </summary>
        public GripTransportMParam GripTransportParam { get; set; } = new GripTransportMParam();

        /// <summary>
        /// 运动是否被强制停止
        /// </summary>
        public bool IsStop { get; set; } = false;

        #region Events

        private void UserControl_Loaded(object e, RoutedEventArgs o)
        {
        }

        /// <summary>
        /// 解析业务层发来的Json参数信息
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        private void ParseBtn_Click(object e, RoutedEventArgs o)
        {
            TextRange range = new TextRange(txtJsonStr.Document.ContentStart, txtJsonStr.Document.ContentEnd);
            // A null result is treated as bad JSON, and the current parameters are left as they
            // were.
            GripTransportMParam pMParam = UtilityHelper.GetParamByJsonStr<GripTransportMParam>(range.Text);
            if (pMParam != null)
            {
                GripTransportParam = pMParam;
                // Setting the grid to null before assigning the new object makes it drop the old
                // instance and show the parsed one.
                PropertyGrdid_GripTransportParam.SelectedObject = null;
                PropertyGrdid_GripTransportParam.SelectedObject = GripTransportParam;
                MessageBox_HX.ShowDialog("Json解析成功！", "提示", EMessageBoxButton_HX.OK);
            }
            else
            {
                MessageBox_HX.ShowDialog("Json格式不正确，解析操作取消！", "提示", EMessageBoxButton_HX.OK);
                return;
            }
        }

        /// <summary>
        /// 重复放货，直到被停止或失败
        /// </summary>
        private void RepeatPlaceBtn_Click(object e, RoutedEventArgs o)
        {
            // Only one repeat loop runs at a time, so a click while the loop is still running is
            // ignored.
            if (mRepeatTask != null && !mRepeatTask.IsCompleted)
            {
                return;
            }
            // IsStop is cleared first, otherwise a Stop from an earlier run would end the new loop
            // before its first cycle.
            IsStop = false;
            HxResult result = new HxResult();
            mRepeatTask = Task.Factory.StartNew(() =>
            {
                // IsStop is checked only between cycles, so after Stop the current place and home
                // both finish before the loop exits.
                while (!IsStop)
                {
                    result = MethodAction.Instance.Place(GripTransportParam);
                    if (result.Result != ResultType.Success)
                    {
                        // The loop ends at the first failed place, so no home follows that
                        // failure.
                        MessageBox_HX.ShowDialog("放货失败，重复停止！", "提示", EMessageBoxButton_HX.OK);
                        return;
                    }

                    // After each successful place, the arm homes to the fixed coordinates 100,
                    // 100, 50 before the next place starts.
                    HomeMParam homeParam = new HomeMParam();
                    homeParam.xAxisVal = 100f;
                    homeParam.yAxisVal = 100f;
                    homeParam.zAxisVal = 50f;
                    result = MethodAction.Instance.Home(homeParam);
                    if (result.Result != ResultType.Success)
                    {
                        MessageBox_HX.ShowDialog("回原点失败，重复停止！", "提示", EMessageBoxButton_HX.OK);
                        return;
                    }
                }
            });
        }

        /// <summary>
        /// 停止重复
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        private void StopRepeadBtn_Click(object e, RoutedEventArgs o)
        {
            IsStop = true;
        }

        /// <summary>
        /// 暂停
        /// </summary>
        private void PauseBtn_Click(object e, RoutedEventArgs o)
        {
            bool? valueTemp = chkIsImmediatelyPause.IsChecked;
            bool isImmediatelyPause = valueTemp.HasValue ? valueTemp.Value : false;
            // The button caption doubles as the pause state: "暂停" means motion is running, so this
            // click pauses it.
            bool isPause = (PauseBtn.Content.ToString() == "暂停");
            if (isPause)
            {
                // The immediate-pause option applies only when pausing; resuming always passes
                // false.
                MethodAction.Instance.Interrupt(1, isImmediatelyPause, 30);
                PauseBtn.Content = "继续";
            }
            else
            {
                MethodAction.Instance.Interrupt(2, false, 30);
                PauseBtn.Content = "暂停";
            }
        }

        /// <summary>
        /// 取消运动
        /// </summary>
        private void CancelBtn_Click(object e, RoutedEventArgs o)
        {
            MethodAction.Instance.Interrupt(3, false, 30);
            // After a cancel, the caption is reset so the next click pauses instead of resuming.
            if (PauseBtn.Content.ToString() == "继续")
            {
                PauseBtn.Content = "暂停";
            };
        }

        #endregion

        /// <summary>
        /// 放货
        /// </summary>
        private async void PlaceBtn_Click(object sender, RoutedEventArgs e)
        {
            HxResult result = new HxResult();
            // Place runs on a pool thread so the UI stays responsive, and the closure stores its
            // result for the checks after the await.
            await Task.Factory.StartNew(() =>
            {
                result = MethodAction.Instance.Place(GripTransportParam);
                return result;
            });

            // A ResultType other than these three shows no message.
            if (result.Result == ResultType.Success)
            {
                MessageBox_HX.ShowDialog("取货PLC成功", "提示", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.Canceled)
            {
                MessageBox_HX.ShowDialog("取货PLC已取消", "提示", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.Failed)
            {
                MessageBox_HX.ShowDialog("取货PLC失败，原因：" + result.AlarmInfo, "提示", EMessageBoxButton_HX.OK);
            }
        }
    }
}
