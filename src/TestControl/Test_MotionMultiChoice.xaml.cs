/*
 * Hosts a WPF test panel for multi-channel point selection: it builds three parameter sets with
 * starting values, and a property grid edits the one that matches the current ADP structure. Edits
 * to the channel count resize that set's per-channel arrays. Pasted JSON can replace whichever set
 * is active. The start button runs the selection off the UI thread. Pause, resume and stop go
 * through MethodAction.Instance.Interrupt, and the pause button's caption holds the pause state.
 * The class attribute comes from PropertyChanged, so the public properties raise change
 * notifications when they are reassigned.
 */
using DriverLibrary;
using DataRWDalDrive;
using DriverLib.Engine;
using MahApps.Metro.Controls;
using PropertyChanged;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;

namespace DriverTest.UIView.TestControl
{
    [AddINotifyPropertyChangedInterface]
    public partial class Test_MotionMultiChoice : UserControl
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this component is resolved before
        /// the constructor reads card.TipNum from it.
        /// </summary>
        private DriverManager.AxesComp axesComp = Singleton<DriverManager.DriverLibrary.ComponentsManager>.Instance.ComponentDic["AxesComp"] as DriverManager.AxesComp;

        public Test_MotionMultiChoice()
        {
            InitializeComponent();

            // The property initializers below have already created the three parameter objects, so
            // they can be filled in here.
            ChoiceParam.armId = MethodAction.Instance.ArmIds[0];
            ChoiceParam.channelId = 1;
            ChoiceParam.xAxisVal = 479.951f;
            ChoiceParam.yAxisVal = 106.235f;
            ChoiceParam.zAxisVal = 81.232f;
            ChoiceParam.basezAxisVal = 0;
            ChoiceParam.currentLengthOfTip = 42.3f;
            ChoiceParam.xLengthOfGap = 20;
            ChoiceParam.yLengthOfGap = 20;

            ChoiceParamWH.armId = MethodAction.Instance.ArmIds[0];
            ChoiceParamWH.channelId = 1;
            ChoiceParamWH.xAxisVal = 479.951f;
            ChoiceParamWH.yAxisVal = 106.235f;
            ChoiceParamWH.zAxisVal = 81.232f;
            ChoiceParamWH.basezAxisVal = 0;
            ChoiceParamWH.currentLengthOfTip = 35f;
            ChoiceParamWH.xLengthOfGap = 30f;
            ChoiceParamWH.yLengthOfGap = 20f;
            ChoiceParamWH.latticeName = "1*1";
            ChoiceParamWH.centerPointVal = "X";

            ChoiceParamSH.armId = MethodAction.Instance.ArmIds[0];
            ChoiceParamSH.channelCount = axesComp.card.TipNum;
            // Each per-channel array gets one entry per tip; with TipNum 8, channelId becomes 1
            // through 8 and latticeName becomes "1*8".
            ChoiceParamSH.channelId = Enumerable.Range(1, ChoiceParamSH.channelCount).ToArray();
            ChoiceParamSH.xAxisVal = Enumerable.Repeat(687f, ChoiceParamSH.channelCount).ToArray();
            ChoiceParamSH.yAxisVal = Enumerable.Repeat(317f, ChoiceParamSH.channelCount).ToArray();
            ChoiceParamSH.zAxisVal = Enumerable.Repeat(30f, ChoiceParamSH.channelCount).ToArray();
            ChoiceParamSH.basezAxisVal = 0;
            ChoiceParamSH.currentLengthOfTip = 35f;
            ChoiceParamSH.xLengthOfGap = 30f;
            ChoiceParamSH.yLengthOfGap = 20f;
            ChoiceParamSH.latticeName = "1*" + ChoiceParamSH.channelCount.ToString();
            ChoiceParamSH.centerPointVal = "X";
            ChoiceParamSH.yChannelGapVal = 9f;
            // The unequal-gap array holds one entry fewer than the channel count, so 8 channels
            // give 7 entries, each starting at the uniform gap value.
            ChoiceParamSH.yChannelUnequalGapVal = Enumerable.Repeat(9f, axesComp.card.TipNum - 1).ToArray();

            // Only one set is shown at a time, and later handlers pick the same set by switching
            // on ADPStructure in the same way.
            switch (MethodAction.Instance.ADPStructure)
            {
                case ADPStructureType.xyz轴模式:
                    PropertyGrdid_ChoiceParam.SelectedObject = ChoiceParamWH;

                    break;
                case ADPStructureType.顶压式ncu架构:
                case ADPStructureType.单ncu单车架构:
                    PropertyGrdid_ChoiceParam.SelectedObject = ChoiceParamSH;

                    break;
                default:
                    PropertyGrdid_ChoiceParam.SelectedObject = ChoiceParam;

                    break;
            }
        }

        public ChoiceMParam ChoiceParam { get; set; } = new ChoiceMParam();

        public ChoiceMParamWH ChoiceParamWH { get; set; } = new ChoiceMParamWH();

        public ChoiceByArrayMParamSH ChoiceParamSH { get; set; } = new ChoiceByArrayMParamSH();

        public PosChoice posChoice { get; set; } = new PosChoice();

        public bool IsStop { get; set; }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 界面参数值更改事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PropertyGrdid_ChoiceParam_PropertyValueChanged(object sender, System.Windows.Controls.WpfPropertyGrid.PropertyValueChangedEventArgs e)
        {
            // The edited property is identified by its display name, so renaming that label in the
            // parameter class would stop the resizing below.
            var name = ((System.Windows.Controls.WpfPropertyGrid.PropertyItem)(e.Property)).DisplayName;

            bool b = name == "外部通道个数";
            if (!b)
            {
                return;
            }

            // Only the two array-based structures resize; any other structure leaves its
            // parameters as edited.
            switch (MethodAction.Instance.ADPStructure)
            {
                case ADPStructureType.顶压式ncu架构:
                case ADPStructureType.单ncu单车架构:
                    ChoiceParamSH.channelId = Enumerable.Range(1, ChoiceParamSH.channelCount).ToArray();
                    // Each array is rebuilt to the new length and filled with its old first value,
                    // or 0 when it was empty; for example, xAxisVal [687, 650] with a count of 3
                    // becomes [687, 687, 687].
                    ChoiceParamSH.zAxisVal = Enumerable.Repeat(ChoiceParamSH.zAxisVal.Length != 0 ? ChoiceParamSH.zAxisVal[0] : 0f, ChoiceParamSH.channelCount).ToArray();
                    ChoiceParamSH.xAxisVal = Enumerable.Repeat(ChoiceParamSH.xAxisVal.Length != 0 ? ChoiceParamSH.xAxisVal[0] : 0f, ChoiceParamSH.channelCount).ToArray();
                    ChoiceParamSH.yAxisVal = Enumerable.Repeat(ChoiceParamSH.yAxisVal.Length != 0 ? ChoiceParamSH.yAxisVal[0] : 0f, ChoiceParamSH.channelCount).ToArray();
                    // Falls back to yChannelGapVal when the array is empty, and Math.Max keeps the
                    // length at 0 rather than -1 when the count is 0.
                    ChoiceParamSH.yChannelUnequalGapVal = Enumerable.Repeat(ChoiceParamSH.yChannelUnequalGapVal.Length != 0 ? ChoiceParamSH.yChannelUnequalGapVal[0] : ChoiceParamSH.yChannelGapVal, Math.Max(0, ChoiceParamSH.channelCount - 1)).ToArray();

                    // Clearing first makes SelectedObject actually change value before the same
                    // instance is assigned again, so the grid reloads the resized arrays.
                    PropertyGrdid_ChoiceParam.SelectedObject = null;
                    PropertyGrdid_ChoiceParam.SelectedObject = ChoiceParamSH;

                    break;
            }
        }

        /// <summary>
        /// 开启多通道选点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void StartBtn_Click(object sender, RoutedEventArgs e)
        {
            HxResult r = new HxResult();

            // The selection runs on a background task so the UI stays responsive; r is captured by
            // the lambda and read only after the await completes.
            await Task.Factory.StartNew(() =>
                      {
                          var structure = MethodAction.Instance.ADPStructure;
                          if (structure == ADPStructureType.顶压式ncu架构 || structure == ADPStructureType.单ncu单车架构)
                          {
                              // Reads ChoiceParamSH at the moment of the call, so values parsed
                              // from JSON or edited in the grid beforehand are used.
                              r = MethodAction.Instance.MultiChoice(ChoiceParamSH);
                          }
                      });

            // For structures other than the two above no call is made, and r keeps its freshly
            // constructed value.
            if (r.Result == ResultType.报警)
            {
                // The alarm detail from the result is appended to the message text.
                MessageBox_HX.ShowDialog("多通道选点容易报警" + r.AlarmInfo, "提示", EMessageBoxButton_HX.OK);
            }
            else if (r.Result == ResultType.取消)
            {
                MessageBox_HX.ShowDialog("过程被取消", "提示", EMessageBoxButton_HX.OK);
            }
            else if (r.Result == ResultType.成功)
            {
                MessageBox_HX.ShowDialog("多通道选点成功", "提示", EMessageBoxButton_HX.OK);
            }
        }

        /// <summary>
        /// 停止多通道选点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StopChoiceBtn_Click(object sender, RoutedEventArgs e)
        {
            IsStop = true;
        }

        /// <summary>
        /// 暂停或继续当前过程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PauseBtn_Click(object sender, RoutedEventArgs e)
        {
            // An indeterminate checkbox (null) counts as not immediate.
            bool isImmediatelyPause = chkIsImmediatelyPause.IsChecked ?? false;

            // The caption text is the only record of whether the process is paused, so it must
            // stay "暂停" or "继续" for this toggle to work.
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
        /// 中断当前过程并恢复暂停按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StopBtn_Click(object sender, RoutedEventArgs e)
        {
            MethodAction.Instance.Interrupt(3, false, 30);

            // Resets the caption after a stop so that the next click on the pause button starts
            // from the "暂停" branch again.
            if (PauseBtn.Content.ToString() == "继续")
            {
                PauseBtn.Content = "暂停";
            }
        }

        /// <summary>
        /// 解析数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ParseBtn_Click(object sender, RoutedEventArgs e)
        {
            // Takes the whole text of the rich text box from its start to its end as the JSON
            // input.
            TextRange textRange = new TextRange(txtJsonStr.Document.ContentStart, txtJsonStr.Document.ContentEnd);
            switch (MethodAction.Instance.ADPStructure)
            {
                case ADPStructureType.xyz轴模式:
                    // The JSON is read into the same parameter type that the constructor chose for
                    // this structure.
                    var pp = UtilityHelper.GetParamByJsonStr<ChoiceMParamWH>(textRange.Text);

                    // When parsing yields null, the current parameters and grid are left untouched
                    // and no success message appears.
                    if (pp == null)
                    {
                        MessageBox_HX.ShowDialog("数据解析出来的参数为null", "提示", EMessageBoxButton_HX.OK);
                        return;
                    }

                    // Replacing the property object also changes what later edits and the start
                    // button work on.
                    ChoiceParamWH = pp;
                    PropertyGrdid_ChoiceParam.SelectedObject = null;
                    PropertyGrdid_ChoiceParam.SelectedObject = ChoiceParamWH;

                    break;
                case ADPStructureType.顶压式ncu架构:
                case ADPStructureType.单ncu单车架构:
                    var ppp = UtilityHelper.GetParamByJsonStr<ChoiceByArrayMParamSH>(textRange.Text);

                    if (ppp == null)
                    {
                        MessageBox_HX.ShowDialog("数据解析出来的参数为null", "提示", EMessageBoxButton_HX.OK);
                        return;
                    }

                    ChoiceParamSH = ppp;
                    PropertyGrdid_ChoiceParam.SelectedObject = null;
                    PropertyGrdid_ChoiceParam.SelectedObject = ChoiceParamSH;

                    break;
                default:
                    var p = UtilityHelper.GetParamByJsonStr<ChoiceMParam>(textRange.Text);

                    if (p == null)
                    {
                        MessageBox_HX.ShowDialog("数据解析出来的参数为null", "提示", EMessageBoxButton_HX.OK);
                        return;
                    }

                    ChoiceParam = p;
                    PropertyGrdid_ChoiceParam.SelectedObject = null;
                    PropertyGrdid_ChoiceParam.SelectedObject = ChoiceParam;

                    break;
            }

            // Reached only when no branch returned early, so the success message appears only
            // after a parameter set was replaced.
            MessageBox_HX.ShowDialog("数据解析成功", "提示", EMessageBoxButton_HX.OK);
        }


    }
}
