/*
 * A WPF test panel for closing and screwing a tube cap. It holds one parameter object that is
 * shown in a property grid and can be replaced by parsing JSON from a rich text box. The
 * cap-closing action runs on a background task using that object, and the result is shown in a
 * dialog. While it runs, the pause and stop buttons send interrupt requests, and the pause
 * button's caption records whether motion is currently paused.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DriverLib.Engine;
using DriverLibrary;
using Newtonsoft.Json;
using PropertyChanged;

namespace DriverTest.UIView.TestControl
{
    /// <summary>
    /// Test_MotionCloseTubeCap.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class Test_MotionCloseTubeCap : UserControl
    {
        public ScrewTubeCapMParam ScrewTubeCapParam { get; set; } = new ScrewTubeCapMParam();
        
        public bool IsStop { get; set; } = false;
        public Test_MotionCloseTubeCap()
        {
            InitializeComponent();

            //赋值默认参数
            ScrewTubeCapParam.xAxisVal = 100f;
            ScrewTubeCapParam.yAxisVal = 80f;
            ScrewTubeCapParam.zAxisVal = 70f;
            ScrewTubeCapParam.basezAxisVal = 0f;
            ScrewTubeCapParam.x2AxisVal = 100f;
            ScrewTubeCapParam.y2AxisVal = 200f;
            ScrewTubeCapParam.slotNo = 1;
            ScrewTubeCapParam.tubeRackNo = 1;
            ScrewTubeCapParam.tubeRow = 1;
            ScrewTubeCapParam.tubeCol = 1;
            ScrewTubeCapParam.tubeScrewPitch = 3f;
            ScrewTubeCapParam.tubeDiameter = 28.5f;
            ScrewTubeCapParam.tubeExpandDistance = 3f;
            ScrewTubeCapParam.tubePushDistance = 1f;
            ScrewTubeCapParam.tubePushForce = 30f;
            ScrewTubeCapParam.capDiameter = 34f;
            ScrewTubeCapParam.capExpandDistance = 2.5f;
            ScrewTubeCapParam.capPushDistance = 2f;
            ScrewTubeCapParam.capPushForce = 30f;
            ScrewTubeCapParam.capScrewSpeed = 30f;
            ScrewTubeCapParam.capScrewAngle = new float[] { 480f };
            // This is derived once, after tubeScrewPitch is set, because AngleToDistance reads the
            // pitch. With the defaults, 480° gives 4. Later edits to the angle or pitch in the
            // grid do not recompute it.
            ScrewTubeCapParam.capScrewDistance = ScrewTubeCapParam.capScrewAngle.Select(AngleToDistance).ToArray();

            // The grid is bound only after every default is assigned, so it shows the filled-in
            // values.
            PropertyGrdid_ScrewTubeCapParam.SelectedObject = ScrewTubeCapParam;
        }

        /// <summary>
        /// 拧盖角度换算为拧盖距离
        /// </summary>
        /// <param name="angle"></param>
        /// <returns></returns>
        private float AngleToDistance(float angle)
        {
            // The angle is turned into full turns, then multiplied by the thread pitch. For
            // example, 480 / 360 × 3 = 4.
            return angle / 360f * ScrewTubeCapParam.tubeScrewPitch;
        }

        private void Test_MotionCloseTubeCap_OnLoaded(object e, RoutedEventArgs o)
        {
        }

        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        private void ParseBtn_OnClick(object e, RoutedEventArgs o)
        {
            // A TextRange from ContentStart to ContentEnd yields the whole rich text box as plain
            // text for parsing.
            var rang = new TextRange(txtJsonStr.Document.ContentStart, txtJsonStr.Document.ContentEnd);

            var param =
                DriverLibrary.UtilityHelper.GetParamByJsonStr<ScrewTubeCapMParam>(rang.Text);

            // A null result is treated as a parse failure, and the current parameters are left
            // unchanged.
            if (param == null)
            {
                MessageBox_HX.ShowDialog("解析JSON字符串异常!", "提示", EMessageBoxButton_HX.OK);
                return;
            }

            ScrewTubeCapParam = param;
            // Clearing and then reassigning rebinds the grid to the newly parsed object, so it
            // displays that object's values.
            PropertyGrdid_ScrewTubeCapParam.SelectedObject = null;
            PropertyGrdid_ScrewTubeCapParam.SelectedObject = ScrewTubeCapParam;
            MessageBox_HX.ShowDialog("解析成功!", "提示", EMessageBoxButton_HX.OK);
        }

        /// <summary>
        /// 关盖拧盖
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        private async void BtnClickCloseTubeCap_OnClick(object e, RoutedEventArgs o)
        {
            var r = new HxResult();

            // The motion call runs on a worker thread so the UI stays responsive and Pause/Stop
            // can be clicked. The result r is written there and read only after the await.
            await Task.Factory.StartNew(() =>
            {
                r = (HxResult)
                    MethodAction.Instance.CloseTubeCap( ScrewTubeCapParam );
            });

            // Any result other than OK, WARNING or NG produces no dialog.
            if (r.Result == ResultType.OK)
            {
                MessageBox_HX.ShowDialog("执行完成！", "提示",
                    EMessageBoxButton_HX.OK);
            }
            else if (r.Result == ResultType.WARNING)
            {
                MessageBox_HX.ShowDialog("执行完成，存在警告！", "提示",
                    EMessageBoxButton_HX.OK);
            }
            else if (r.Result == ResultType.NG)
            {
                MessageBox_HX.ShowDialog("执行异常！:" + r.AlarmInfo, "提示",
                    EMessageBoxButton_HX.OK);
            }
        }

        /// <summary>
        /// 暂停/继续
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        private void PauseBtn_OnClick(object e, RoutedEventArgs o)
        {
            // An indeterminate (null) checkbox is treated as unchecked.
            var isImmediatelyPause = chkIsImmediatelyPause.IsChecked ?? false;
            
            // The button caption serves as the pause state: "暂停" means running, and "继续" means
            // paused.
            if (PauseBtn.Content.ToString() == "暂停")
            {
                MethodAction.Instance.Interrupt(1, isImmediatelyPause, 30);
                PauseBtn.Content = "继续";
            }
            else
            {
                // Resuming always passes false for the immediate flag, whatever the checkbox says.
                MethodAction.Instance.Interrupt(2, false, 30);
                PauseBtn.Content = "暂停";
            }
        }

        /// <summary>
        /// 停止
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        private void StopBtn_OnClick(object e, RoutedEventArgs o)
        {
            MethodAction.Instance.Interrupt(3, false, 30);

            // After a stop, the caption is reset so the next click pauses rather than resumes.
            if (PauseBtn.Content.ToString() == "继续")
            {
                PauseBtn.Content = "暂停";
            }
        }

        private void ReserveBtn_OnClick(object e, RoutedEventArgs o)
        {
        }

        /// <summary>
        /// 停循环
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        private void StopRepeadBtn_OnClick(object e, RoutedEventArgs o)
        {
            IsStop = true;
        }
    }
}
