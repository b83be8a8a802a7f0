/*
 * Drives a single pick motion by hand through MethodAction.Instance, using a GripTransportMParam
 * that the user edits in a property grid or loads from JSON. A one-off pick runs on a background
 * task and reports its result in a dialog. The repeat loop alternates Pick and Home until IsStop
 * is set or a step does not pass. The pause button's caption holds the pause state and decides
 * which Interrupt code is sent. The stop button also resets that caption.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DriverLib.Engine;
using DriverManager;
using PropertyChanged;

namespace DriverTest.UIView.TestControl
{
    /// <summary>
    /// Test_MotionPick.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class Test_MotionPick : UserControl
    {
        public Test_MotionPick()
        {
            InitializeComponent();

            // These starting values replace the instance created by the property initializer, and
            // they show in the grid until JSON is parsed.
            GripTransportParam = new GripTransportMParam
            {
                angleVal = 95.7f,
                xAxisVal = 229.8f,
                yAxisVal = 79.5f,
                zAxisVal = 1f,
                squeezeVal = 2.5f,
                basezAxisVal = 0,
                gripperpowerVal = 100f,
                gripSpeed = 30,
                spreadVal = 22
            };

            PropertyGrdid_GripTransportParam.SelectedObject = GripTransportParam;
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this lookup happens whenever the
        /// control is created.
        /// </summary>
        AxesComp Axess = DriverManager.DriverLibrary.ComponentsManager.Instance.ComponentDic[ComponentCatalog.ComponentName.Main.Axes_1] as AxesComp;
        public GripTransportMParam GripTransportParam { get; set; } = new GripTransportMParam();

        public bool IsStop { get; set; } = false;

        private void StopBtn_Click(object sender, RoutedEventArgs e)
        {
            // Sends code 3. If the caption reads "启动", it is set back to "暂停", so the next pause
            // click sends code 1 again.
            MethodAction.Instance.Interrupt(3, false);

            var result = PauseBtn.Content.ToString() == "启动";

            if (!result) return;

            PauseBtn.Content = "暂停";
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private async void PickBtn_Click(object sender, RoutedEventArgs e)
        {
            HxResult remark = new HxResult();

            // Pick runs on a pool thread so the UI stays responsive, and the await resumes on the
            // UI thread for the dialogs. Any result other than Pass, StoppedByMS or Fail shows no
            // message.
            await Task.Factory.StartNew(() => remark = MethodAction.Instance.Pick(GripTransportParam) as HxResult);

            if (remark.Result == ResultType.Pass)
            {
                MessageBox_HX.ShowDialog("动作完成！", "系统提示", EMessageBoxButton_HX.OK);
            }
            else if (remark.Result == ResultType.StoppedByMS)
            {
                MessageBox_HX.ShowDialog("手动停止动作！", "系统提示", EMessageBoxButton_HX.OK);
            }
            else if (remark.Result == ResultType.Fail)
            {
                MessageBox_HX.ShowDialog("伺服异常报警：" + remark.AlarmInfo, "系统提示", EMessageBoxButton_HX.OK);
            }
        }

        private void ParseBtn_Click(object sender, RoutedEventArgs e)
        {
            // The full text of the rich text box is parsed. A null result counts as a failure and
            // leaves the current parameters unchanged.
            var json =
          DriverLibrary.UtilityHelper.GetParamByJsonStr<GripTransportMParam>(new TextRange(txtJsonStr.Document.ContentStart, txtJsonStr.Document.ContentEnd).Text);

            bool isNull = json == null;
            if (isNull)
            {
                MessageBox_HX.ShowDialog("解析失败！", "系统提示", EMessageBoxButton_HX.OK);

                return;
            }

            GripTransportParam = json;

            // The grid is cleared and then bound to the parsed object, so later edits and picks
            // use the new instance.
            PropertyGrdid_GripTransportParam.SelectedObject = null;
            PropertyGrdid_GripTransportParam.SelectedObject = GripTransportParam;
            MessageBox_HX.ShowDialog("解析成功！", "系统提示", EMessageBoxButton_HX.OK);
        }

        private void StopRepeadBtn_Click(object sender, RoutedEventArgs e)
        {
            // This only sets a flag. The loop checks it at the start of each cycle, so a Pick or
            // Home already under way finishes first.
            IsStop = true;
        }

        private Task repeatTask;

        private void RepeatBtn_Click(object sender, RoutedEventArgs e)
        {
            // Clicks are ignored while an earlier loop is still running, so this handler never
            // starts a second loop alongside it.
            if (repeatTask != null && !repeatTask.IsCompleted)
            {
                return;
            }
            IsStop = false;

            HxResult remark = new HxResult();

            // Each cycle picks with the current parameters, then homes to fixed x 100, y 100, z
            // 50. The first result that is not Pass shows an alarm and ends the loop.
            repeatTask = Task.Factory.StartNew(() =>
            {
                while (!IsStop)
                {
                    remark = MethodAction.Instance.Pick(GripTransportParam) as HxResult;

                    if (remark.Result != ResultType.Pass)
                    {
                        MessageBox_HX.ShowDialog("伺服异常报警！", "系统提示", EMessageBoxButton_HX.OK);

                        break;
                    }

                    HomeMParam remark1 = new HomeMParam();
                    remark1.xAxisVal = 100;
                    remark1.yAxisVal = 100;
                    remark1.zAxisVal = 50;
                    remark = MethodAction.Instance.Home(remark1) as HxResult;

                    if (remark.Result != ResultType.Pass)
                    {
                        MessageBox_HX.ShowDialog("伺服异常报警！", "系统提示", EMessageBoxButton_HX.OK);

                        break;
                    }
                }

            });

        }

        private void PauseBtn_Click(object sender, RoutedEventArgs e)
        {
            var result = PauseBtn.Content.ToString() == "暂停";
            // IsChecked is a nullable bool, and a null state counts as unchecked.
            var isImmediatelyPause = chkIsImmediatelyPause.IsChecked != null && (bool)chkIsImmediatelyPause.IsChecked;

            // A "暂停" caption sends code 1 with the checkbox value and changes the caption to "启动".
            // Otherwise code 2 is sent and the caption goes back to "暂停".
            if (result)
            {
                MethodAction.Instance.Interrupt(1, isImmediatelyPause);
                PauseBtn.Content = "启动";

                return;
            }

            MethodAction.Instance.Interrupt(2, false);
            PauseBtn.Content = "暂停";
        }
    }
}
