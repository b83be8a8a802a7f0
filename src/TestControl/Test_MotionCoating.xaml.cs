/*
 * Test page for a coating motion. It keeps three parameter sets, one for WH arms, one shared by SH
 * and SV, and one for every other structure. Each handler reads MethodAction.Instance.ADPStructure
 * to pick the set, so the grid, the JSON import and the run button all act on the same object.
 * Coating runs on a background task and its result is reported afterwards. Pause, resume and stop
 * are sent as Interrupt calls, and the pause button's own label records which state it is in.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverManager.DriverLibrary;
using PropertyChanged;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
namespace DriverTest.UIView.TestControl
{
    /// <summary>
    /// Test_MotionCoating.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class Test_MotionCoating : UserControl
    {
        /// <summary>
        /// Resolved when the field is initialized, before the constructor body runs. If the
        /// dictionary entry is not an AxesComp, `as` yields null and the SH defaults below throw a
        /// NullReferenceException on axesComp.card.
        /// </summary>
        private AxesComp axesComp = DriverLibrary.Singleton<ComponentsManager>.Instance.ComponentDic[UIHelpers.UseAxesKey] as AxesComp;

        public Test_MotionCoating()
        {
            InitializeComponent();

            // Defaults for single-channel structures, where z heights and channel id are scalars
            // rather than per-channel arrays.
            this.CoatingParam = new CoatingMParam
            {
                armId = MethodAction.Instance.ArmIds[0],
                rangeVal = 10,
                coatingShape = 1,
                xAxisVal = 293,
                yAxisVal = 50,
                zAxisVal = 149.5f,
                basezAxisVal = 0,
                coatingSpeed = 30,
                zChAxisVal = 149.5f,
                channelId = 1,
                coatingTipsInWidth = 2.5f,
                coatingTipsOutWidth = 4.5f,
                currentLengthOfTip = 41.3f,
                xLengthOfGap = 30,
                yLengthOfGap = 20,
                isFirstSupersonic = true,
            };

            posChoice = new PosChoice();

            // WH defaults for two channels. Each per-channel array (zAxisVal, zChAxisVal,
            // channelId) has channelCount entries. zAxisVal starts zero-filled, while zChAxisVal
            // and channelId are given explicitly.
            this.CoatingParamWH = new CoatingMParamWH()
            {
                armId = MethodAction.Instance.ArmIds[0],
                channelCount = 2,
                rangeVal = 10,
                coatingShape = 1,
                xAxisVal = 452.7f,
                yAxisVal = 426.85f,
                zAxisVal = new float[2],
                basezAxisVal = 0,
                coatingSpeed = 30,
                zChAxisVal = new float[2] { 50, 60 },
                channelId = new int[2] { 1, 2 },
                coatingTipsInWidth = 1,
                coatingTipsOutWidth = 2,
                currentLengthOfTip = 35,
                xLengthOfGap = 30,
                yLengthOfGap = 20,
                enableSupersonic=true,
                isFirstSupersonic=true,
                centerPointVal="Start",
                latticeName="1",
                zAxisOffsetCount = 5,
                zAxisOffsetVal = 2
            };

            // SH/SV defaults are sized from the card's TipNum. For example, with TipNum 8,
            // channelId is 1..8, both z arrays hold 8 zeros, and yChannelUnequalGapVal holds 7
            // entries of 9, one for each gap between adjacent channels.
            this.CoatingParamSH = new CoatingMParamSH
            {
                armId = MethodAction.Instance.ArmIds[0],
                channelCount = axesComp.card.TipNum,
                rangeVal = 10,
                coatingShape = 1,
                xAxisVal = 687f,
                yAxisVal = 317f,
                zAxisVal = Enumerable.Repeat(0f, axesComp.card.TipNum).ToArray(),
                basezAxisVal = 0,
                coatingSpeed = 30,
                zChAxisVal = Enumerable.Repeat(0f, axesComp.card.TipNum).ToArray(),
                channelId = Enumerable.Range(1, axesComp.card.TipNum).ToArray(),
                coatingTipsInWidth = 1,
                coatingTipsOutWidth = 2,
                currentLengthOfTip = 35,
                xLengthOfGap = 30,
                yLengthOfGap = 20,
                enableSupersonic = true,
                isFirstSupersonic = true,
                centerPointVal = "Start",
                latticeName = "1",
                zAxisOffsetCount = 5,
                zAxisOffsetVal = 2,
                yChannelGapVal= 9,
                yChannelUnequalGapVal= Enumerable.Repeat(9f, axesComp.card.TipNum - 1).ToArray()
            };

            // All three sets are always built, but only the one matching the structure is shown
            // here and used later by StartBtn_Click.
            if (MethodAction.Instance.ADPStructure == ADPStructureType.WH)
            {
                this.PropertyGrdid_CoatingParam.SelectedObject = this.CoatingParamWH;
            }
            else if (MethodAction.Instance.ADPStructure == ADPStructureType.SH || MethodAction.Instance.ADPStructure == ADPStructureType.SV)
            {
                this.PropertyGrdid_CoatingParam.SelectedObject = this.CoatingParamSH;
            }
            else
            {
                this.PropertyGrdid_CoatingParam.SelectedObject = this.CoatingParam;
            }
        }

        public CoatingMParam CoatingParam { get; set; }

        public CoatingMParamWH CoatingParamWH { get; set; }

        public CoatingMParamSH CoatingParamSH { get; set; }
        public PosChoice posChoice { get; set; }


        public bool IsStop { get; set; } = false;


        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void Parse1_Click(object sender, RoutedEventArgs e)
        {
            // Takes the plain text of the whole rich text box, from document start to end.
            var jsonStr = new TextRange(txtJsonStr.Document.ContentStart, txtJsonStr.Document.ContentEnd).Text;
            if (MethodAction.Instance.ADPStructure == ADPStructureType.WH)
            {
                // A null result is treated as a parse failure. The current parameter object is
                // left unchanged and a message is shown.
                var para = UtilityHelper.GetParamByJsonStr<CoatingMParamWH>(jsonStr);
                if (para == null)
                {
                    MessageBox_HX.ShowDialog("Json格式解析出错！", "提示", EMessageBoxButton_HX.OK);
                    return;
                }
                this.CoatingParamWH = para;
                // Clearing the selection before assigning the new object makes the grid rebuild
                // its rows from the replacement instance.
                this.PropertyGrdid_CoatingParam.SelectedObject = null;
                this.PropertyGrdid_CoatingParam.SelectedObject = this.CoatingParamWH;
                MessageBox_HX.ShowDialog("Json解析成功！", "提示", EMessageBoxButton_HX.OK);
            }
            else if (MethodAction.Instance.ADPStructure == ADPStructureType.SH || MethodAction.Instance.ADPStructure == ADPStructureType.SV) 
            {
                var para = UtilityHelper.GetParamByJsonStr<CoatingMParamSH>(jsonStr);
                if (para == null)
                {
                    MessageBox_HX.ShowDialog("Json格式解析出错！", "提示", EMessageBoxButton_HX.OK);
                    return;
                }
                this.CoatingParamSH = para;
                this.PropertyGrdid_CoatingParam.SelectedObject = null;
                this.PropertyGrdid_CoatingParam.SelectedObject = this.CoatingParamSH;
                MessageBox_HX.ShowDialog("Json解析成功！", "提示", EMessageBoxButton_HX.OK);
            }
            else
            {
                var para = UtilityHelper.GetParamByJsonStr<CoatingMParam>(jsonStr);
                if (para == null)
                {
                    MessageBox_HX.ShowDialog("Json格式解析出错！", "提示", EMessageBoxButton_HX.OK);
                    return;
                }
                this.CoatingParam = para;
                this.PropertyGrdid_CoatingParam.SelectedObject = null;
                this.PropertyGrdid_CoatingParam.SelectedObject = this.CoatingParam;
                MessageBox_HX.ShowDialog("Json解析成功！", "提示", EMessageBoxButton_HX.OK);
            }
        }

        private async void StartBtn_Click(object sender, RoutedEventArgs e)
        {
            // Captured by the task's closure and written on the worker thread. It is read only
            // after the await, so the value checked below is the one Coating returned.
            HxResult ar_Result = new HxResult();
            // Coating runs on a thread-pool task so the UI thread stays free to handle the pause
            // and stop buttons while the motion runs.
            var t = Task.Factory.StartNew(() =>
            {
                if (MethodAction.Instance.ADPStructure == ADPStructureType.WH)
                {
                    ar_Result = MethodAction.Instance.Coating(this.CoatingParamWH);
                }
                else if (MethodAction.Instance.ADPStructure == ADPStructureType.SH || MethodAction.Instance.ADPStructure == ADPStructureType.SV)
                {
                    ar_Result = MethodAction.Instance.Coating(this.CoatingParamSH);
                }
                else
                {
                    ar_Result = MethodAction.Instance.Coating(this.CoatingParam);
                }
            });
            await t;

            // Only Skip, Stop and Err produce a dialog. Any other result ends the run silently.
            if (ar_Result.Result == ResultType.Skip)
            {
                MessageBox_HX.ShowDialog("涂布未开启", "提示", EMessageBoxButton_HX.OK);
            }
            else if (ar_Result.Result == ResultType.Stop)
            {
                MessageBox_HX.ShowDialog("涂布已停止", "提示", EMessageBoxButton_HX.OK);
            }
            else if (ar_Result.Result == ResultType.Err)
            {
                // AlarmInfo is appended directly after the error text, with no separator.
                MessageBox_HX.ShowDialog("涂布过程报错" + ar_Result.AlarmInfo, "提示", EMessageBoxButton_HX.OK);
            }
        }

        private void PropertyGrdid_CoatingParam_PropertyValueChanged(object sender, System.Windows.Controls.WpfPropertyGrid.PropertyValueChangedEventArgs e)
        {
            // Channel-count edits are recognised by the grid row's display name, so renaming that
            // property's display text would stop the arrays from being resized.
            var judge = (e.Property as System.Windows.Controls.WpfPropertyGrid.PropertyItem).DisplayName == "Channel num";
            if (judge)
            {
                if (MethodAction.Instance.ADPStructure == ADPStructureType.WH)
                {
                    // WH arrays are reallocated at the new length and zero-filled. Previous z
                    // values are discarded, and channelId becomes all zeros rather than numbered.
                    this.CoatingParamWH.channelId = new int[this.CoatingParamWH.channelCount];
                    this.CoatingParamWH.zAxisVal = new float[this.CoatingParamWH.channelCount];
                    this.CoatingParamWH.zChAxisVal = new float[this.CoatingParamWH.channelCount];
                    PropertyGrdid_CoatingParam.SelectedObject = null;
                    PropertyGrdid_CoatingParam.SelectedObject = this.CoatingParamWH;
                }
                else if (MethodAction.Instance.ADPStructure == ADPStructureType.SH || MethodAction.Instance.ADPStructure == ADPStructureType.SV)
                {
                    // SH/SV channels are renumbered from 1. Each array is refilled with its old
                    // first element, or a fallback when it is empty. For example, changing 8
                    // channels to 3 with zAxisVal {12,…} gives channelId {1,2,3} and zAxisVal
                    // {12,12,12}.
                    this.CoatingParamSH.channelId = Enumerable.Range(1, this.CoatingParamSH.channelCount).ToArray();
                    this.CoatingParamSH.zAxisVal = Enumerable.Repeat(
                      this.CoatingParamSH.zAxisVal.Length > 0 ? this.CoatingParamSH.zAxisVal[0] : 0, this.CoatingParamSH.channelCount).ToArray();
                    this.CoatingParamSH.zChAxisVal = Enumerable.Repeat(
                     this.CoatingParamSH.zChAxisVal.Length > 0 ? this.CoatingParamSH.zChAxisVal[0] : 0, this.CoatingParamSH.channelCount).ToArray();
                    // The unequal-gap array keeps one entry fewer than the channel count. It falls
                    // back to yChannelGapVal when empty, and Math.Max keeps the length at zero for
                    // a zero count. For example, 3 channels give 2 gaps.
                    this.CoatingParamSH.yChannelUnequalGapVal = Enumerable.Repeat(
                     this.CoatingParamSH.yChannelUnequalGapVal.Length > 0 ? this.CoatingParamSH.yChannelUnequalGapVal[0] : (float)this.CoatingParamSH.yChannelGapVal, Math.Max(0, this.CoatingParamSH.channelCount - 1)).ToArray();
                    // Reselecting the same object forces the grid to show the resized arrays.
                    PropertyGrdid_CoatingParam.SelectedObject = null;
                    PropertyGrdid_CoatingParam.SelectedObject = this.CoatingParamSH;

                }
            }
        }

        private void StopFlag_Click(object sender, RoutedEventArgs e)
        {
            IsStop = true;
        }

        private void PauseBtn_Click(object sender, RoutedEventArgs e)
        {
            // An indeterminate checkbox state is treated as unchecked.
            var isImmediatelyPause = chkIsImmediatelyPause.IsChecked ?? false;
            // The button text is the only pause state. The pause label means nothing is paused
            // yet, so this branch sends Interrupt 1 with the immediate flag. The other branch
            // sends Interrupt 2 and restores the label.
            var judge = PauseBtn.Content.ToString() == "点胶暂停";
            if (judge)
            {
                MethodAction.Instance.Interrupt(1, isImmediatelyPause, 30);
                PauseBtn.Content = "点胶继续";
            }
            else
            {
                // Resuming always passes false for the immediate flag, whatever the checkbox says.
                MethodAction.Instance.Interrupt(2, false, 30);
                PauseBtn.Content = "点胶暂停";
            }
        }

        private void StopBtn_Click(object sender, RoutedEventArgs e)
        {
            // After Interrupt 3, the label is reset if it was left showing resume, so the next
            // press sends a pause again rather than a resume.
            MethodAction.Instance.Interrupt(3, false, 30);
            var judge = PauseBtn.Content.ToString() == "点胶继续";
            if (judge)
            {
                PauseBtn.Content = "点胶暂停";
            }
        }


    }

}
