/*
 * A WPF test panel for a tube-cap screwing motion. The constructor fills one parameter object with
 * defaults and shows it in a property grid. The run button passes that same object to OpenTubeCap
 * on the shared MethodAction instance and reports the outcome in a dialog. The pause and stop
 * buttons send interrupts to that instance. The JSON button can replace the parameter object.
 * Whether a pause is active is tracked only by the pause button's caption text.
 */
using DriverLib.Engine;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace DriverTest.UIView.TestControl
{
    /// <summary>
    /// Test_MotionOpenTubeCap.xaml 的交互逻辑
    /// </summary>
    [PropertyChanged.AddINotifyPropertyChangedInterface]
    public partial class Test_MotionOpenTubeCap : UserControl
    {
        public Test_MotionOpenTubeCap()
        {
            // The parameter object is created before InitializeComponent, so it already exists
            // while the markup loads.
            ScrewTubeCapParam = new ScrewTubeCapMParam();

            InitializeComponent();

            ScrewTubeCapParam.xAxisVal = 100;
            ScrewTubeCapParam.yAxisVal = 80;
            ScrewTubeCapParam.zAxisVal = 70;
            ScrewTubeCapParam.basezAxisVal = 0;

            ScrewTubeCapParam.x2AxisVal = 100;
            ScrewTubeCapParam.y2AxisVal = 200;

            ScrewTubeCapParam.slotNo = 1;
            ScrewTubeCapParam.tubeRackNo = 1;
            ScrewTubeCapParam.tubeRow = 1;
            ScrewTubeCapParam.tubeCol = 1;
            ScrewTubeCapParam.tubeScrewPitch = 3f;

            ScrewTubeCapParam.tubeDiameter = 28.5f;
            ScrewTubeCapParam.capDiameter = 34;

            ScrewTubeCapParam.tubeExpandDistance = 3f;
            ScrewTubeCapParam.tubePushDistance = 1f;
            ScrewTubeCapParam.tubePushForce = 30;

            ScrewTubeCapParam.capExpandDistance = 2.5f;
            ScrewTubeCapParam.capPushDistance = 2f;
            ScrewTubeCapParam.capPushForce = 30;

            ScrewTubeCapParam.capScrewSpeed = 30;
            ScrewTubeCapParam.capScrewAngle = new float[] { 480 };
            // Each screw angle in degrees becomes an axial distance of angle/360 turns times the
            // pitch; with the defaults, 480/360 × 3 = 4.
            ScrewTubeCapParam.capScrewDistance = ScrewTubeCapParam.capScrewAngle.Select(e => e / 360f * ScrewTubeCapParam.tubeScrewPitch).ToArray();

            PropertyGrdid_ScrewTubeCapParam.SelectedObject = ScrewTubeCapParam;
        }

        /// <summary>
        /// 加盖参数
        /// </summary>
        public ScrewTubeCapMParam ScrewTubeCapParam { get; set; }

        /// <summary>
        /// 是否停止连续执行标志
        /// </summary>
        public bool IsStop { get; set; } = false;

        #region 加盖

        private void btnOpenTubeCap_LoadedAction(object sender, RoutedEventArgs e)
        {
        }

        private async void btnOpenTubeCap_ActionClick(object sender, RoutedEventArgs e)
        {
            // OpenTubeCap runs on a thread-pool task so the UI thread stays responsive during the
            // motion. The code after the await resumes on the UI thread, where the dialogs are
            // shown.
            var result = await System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                return MethodAction.Instance.OpenTubeCap(this.ScrewTubeCapParam);
            });
            // Only Err, Success and Stop produce a dialog; any other result value is shown
            // silently.
            if (result.Result == ResultType.Err)
            {
                MessageBox_HX.ShowDialog("执行失败：" + result.AlarmInfo, "提示", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.Success)
            {
                MessageBox_HX.ShowDialog("加盖执行完成", "提示", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.Stop)
            {
                MessageBox_HX.ShowDialog("加盖已被停止", "提示", EMessageBoxButton_HX.OK);
            }
        }

        private void btnOpenTubeCapRepeat_LoadedAction(object sender, RoutedEventArgs e)
        {
        }

        private void btnOpenTubeCapRepeat_ActionClick(object sender, RoutedEventArgs e)
        {
            IsStop = true;
        }

        #endregion

        #region 暂停/恢复/停止

        private void PauseBtn_Click(object sender, RoutedEventArgs e)
        {
            // The caption is the only pause state: the "暂停" caption means the next click pauses,
            // and any other caption means it resumes.
            var isPause = PauseBtn.Content.ToString() == "暂停";
            var isImmediatelyPause = chkIsImmediatelyPause.IsChecked ?? false;
            //调用Machine暂停方法
            if (isPause)
            {
                // The immediate-pause checkbox applies only when pausing; resume always passes
                // false.
                MethodAction.Instance.Interrupt(InterruptType.Pause, isImmediatelyPause);
                PauseBtn.Content = "恢复";
            }
            else
            {
                MethodAction.Instance.Interrupt(InterruptType.Resume, false);
                PauseBtn.Content = "暂停";
            }
        }

        private void StopRepeadBtn_Click(object sender, RoutedEventArgs e)
        {
            //调用Machine停止方法
            MethodAction.Instance.Interrupt(InterruptType.Abort, false);

            // After an abort, the caption is set back only when it shows the resume label, so the
            // next press pauses again instead of resuming.
            var isPause = PauseBtn.Content.ToString() == "恢复";
            if (!isPause)
            {
                return;
            }

            PauseBtn.Content = "暂停";
        }

        #endregion

        #region Json参数设置

        /// <summary>
        /// 解析Json字符串
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ParseBtn_Click(object sender, RoutedEventArgs e)
        {
            TextRange textRange = new TextRange(
                // TextPointer to the start of content in the RichTextBox.
                txtJsonStr.Document.ContentStart,
                // TextPointer to the end of content in the RichTextBox.
                txtJsonStr.Document.ContentEnd
            );
            // A null result means the text could not be parsed, and the current parameters are
            // kept unchanged.
            var jsonParam = DriverLibrary.UtilityHelper.GetParamByJsonStr<ScrewTubeCapMParam>(textRange.Text);
            if (jsonParam == null)
            {
                MessageBox_HX.ShowDialog("解析Json参数失败", "提示", EMessageBoxButton_HX.OK);
                return;
            }
            else
            {
                ScrewTubeCapParam = jsonParam;

            }
            // The grid's selection is cleared before being set again, so the grid reloads from the
            // new object.
            PropertyGrdid_ScrewTubeCapParam.SelectedObject = null;
            PropertyGrdid_ScrewTubeCapParam.SelectedObject = ScrewTubeCapParam;
            MessageBox_HX.ShowDialog("解析Json参数成功", "提示", EMessageBoxButton_HX.OK);
        }
        #endregion

    }
}
