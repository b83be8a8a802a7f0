/*
 * Gives a WPF test panel for the unload-tip motion: it holds three parameter objects, shows the
 * one matching MethodAction's ADPStructure in a property grid, and runs UnloadTip with it on a
 * worker task. The same three-way structure test appears in the constructor, the run handler, the
 * grid-change handler and the JSON loader, so the object being edited is always the one that gets
 * run. Pause, resume and stop go through MethodAction.Interrupt. The pause button's caption is the
 * only record of whether a pause is in effect.
 */
using DriverLibrary;
using PropertyChanged;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.WpfPropertyGrid;
using System.Windows.Documents;

namespace DriverTest.UIView.TestControl
{
	/// <summary>
	/// Test_MotionUnLoadTip.xaml 的交互逻辑
	/// </summary>
    [AddINotifyPropertyChangedInterface]
	public partial class Test_MotionUnLoadTip : UserControl
	{
        /// <summary>
        /// Default variant, used when ADPStructure is neither TriWH nor TriSH/ETriSH; the grid
        /// edits this instance in place.
        /// </summary>
        public DriverLib.Engine.UnloadTipsMParam UnloadTipParam { get; set; } = new DriverLib.Engine.UnloadTipsMParam();
        /// <summary>
        /// TriWH variant; its zAxisVal and channelId arrays must stay channelCount long.
        /// </summary>
        public DriverLib.Engine.UnloadTipsMParamWH UnloadTipParamWH { get; set; } = new DriverLib.Engine.UnloadTipsMParamWH();
        /// <summary>
        /// TriSH/ETriSH variant; channel arrays are sized from the hardware tip count.
        /// </summary>
        public DriverLib.Engine.UnloadTipsMParamSH UnloadTipParamSH { get; set; } = new DriverLib.Engine.UnloadTipsMParamSH();
        public PosChoice posChoice { get; set; } = new PosChoice();
        public bool IsStop { get; set; } = false;
        /// <summary>
        /// Read only in the constructor, for the tip count of the card.
        /// </summary>
        private DriverManager.AxesComp comp;


        public Test_MotionUnLoadTip()
        {
            InitializeComponent();
            // The "as" cast gives null if the registered component is not an AxesComp, and
            // comp.card is read below, so that registration is a precondition of building this
            // control.
            comp = DriverLibrary.Singleton<DriverManager.DriverLibrary.ComponentsManager>.Instance.ComponentDic[DriverLib.HXConstant.Component_Axes] as DriverManager.AxesComp;
            // Needs at least one entry in ArmIds; all three variants use the first arm.
            UnloadTipParam.armId = DriverLib.Engine.MethodAction.Instance.ArmIds[0];
            UnloadTipParam.xAxisVal = 479.951f;
            UnloadTipParam.yAxisVal = 211.235f;
            UnloadTipParam.zAxisVal = 128.27f;
            UnloadTipParam.basezAxisVal = 0f;

            UnloadTipParamWH.armId = DriverLib.Engine.MethodAction.Instance.ArmIds[0];
            UnloadTipParamWH.xAxisVal = 479.951f;
            UnloadTipParamWH.yAxisVal = 211.235f;
            UnloadTipParamWH.channelCount = 2;
            // With channelCount 2 this gives zAxisVal {100, 100}, and the next line gives
            // channelId {1, 2}.
            UnloadTipParamWH.zAxisVal = Enumerable.Repeat(100f, UnloadTipParamWH.channelCount).ToArray();
            UnloadTipParamWH.channelId = Enumerable.Range(1, UnloadTipParamWH.channelCount).ToArray();
            UnloadTipParamWH.basezAxisVal = 0;

            UnloadTipParamSH.armId = DriverLib.Engine.MethodAction.Instance.ArmIds[0];
            UnloadTipParamSH.xAxisVal = 50;
            UnloadTipParamSH.yAxisVal = 317;
            // If TipNum is 8: channelId is 1..8, zAxisVal holds eight values of 100, and
            // yChannelUnequalGapVal holds seven gaps of 9, one between each pair of neighbouring
            // channels.
            UnloadTipParamSH.channelCount = comp.card.TipNum;
            UnloadTipParamSH.channelId = Enumerable.Range(1, UnloadTipParamSH.channelCount).ToArray();
            UnloadTipParamSH.zAxisVal = Enumerable.Repeat(100f, UnloadTipParamSH.channelCount).ToArray();
            UnloadTipParamSH.basezAxisVal = 0;
            UnloadTipParamSH.yChannelGapVal = 9;
            // Repeat throws on a negative count, so TipNum must be at least 1.
            UnloadTipParamSH.yChannelUnequalGapVal = Enumerable.Repeat(9f, comp.card.TipNum - 1).ToArray();

            if (DriverLib.Engine.MethodAction.Instance.ADPStructure == DriverLib.Engine.ADPStructureType.TriWH)
            {
                PropertyGrdid_UnloadTipParam.SelectedObject = UnloadTipParamWH;
            }
            else if (DriverLib.Engine.MethodAction.Instance.ADPStructure == DriverLib.Engine.ADPStructureType.TriSH || (DriverLib.Engine.MethodAction.Instance.ADPStructure == DriverLib.Engine.ADPStructureType.ETriSH))
            {
                PropertyGrdid_UnloadTipParam.SelectedObject = UnloadTipParamSH;
            }
            else
            {
                PropertyGrdid_UnloadTipParam.SelectedObject = UnloadTipParam;
            }
        }

        private void UserControl_Loaded(object e, RoutedEventArgs o)
        {
        }

        /// <summary>
        /// async void click handler. The result is assigned inside the worker lambda and read only
        /// after the await, back on the UI thread. Fail and Stop each show a dialog and return.
        /// Error shows AlarmInfo. Any other result ends with no message.
        /// </summary>
        private async void RunBtn_Click(object e, RoutedEventArgs o)
        {
            DriverLib.Engine.HxResult result = new DriverLib.Engine.HxResult();
            // UnloadTip blocks until the motion finishes. Running it off the UI thread keeps the
            // pause and stop buttons clickable while it runs.
            await Task.Factory.StartNew(() =>
            {
                if (DriverLib.Engine.MethodAction.Instance.ADPStructure == DriverLib.Engine.ADPStructureType.TriWH)
                {
                    result = DriverLib.Engine.MethodAction.Instance.UnloadTip(UnloadTipParamWH);
                }
                else if (DriverLib.Engine.MethodAction.Instance.ADPStructure == DriverLib.Engine.ADPStructureType.TriSH || DriverLib.Engine.MethodAction.Instance.ADPStructure == DriverLib.Engine.ADPStructureType.ETriSH)
                {
                    result = DriverLib.Engine.MethodAction.Instance.UnloadTip(UnloadTipParamSH);
                }
                else
                {
                    result = DriverLib.Engine.MethodAction.Instance.UnloadTip(UnloadTipParam);
                }
                return;
            });
            // Fail and Stop return early, so the Error check below sees only the remaining result
            // values.
            if (result.Result == DriverLib.Engine.ResultType.Fail)
            {
                MessageBox_HX.ShowDialog("方法执行失败", "测试方法", EMessageBoxButton_HX.OK);
                return;
            }
            else if (result.Result == DriverLib.Engine.ResultType.Stop)
            {
                MessageBox_HX.ShowDialog("方法执行停止", "测试方法", EMessageBoxButton_HX.OK);
                return;
            }

            if (result.Result == DriverLib.Engine.ResultType.Error)
            {
                MessageBox_HX.ShowDialog("方法执行报错:" + result.AlarmInfo, "测试方法", EMessageBoxButton_HX.OK);
            }
        }

        private void StopFlagBtn_Click(object e, RoutedEventArgs o)
        {
            IsStop = true;
        }

        private void PauseBtn_Click(object e, RoutedEventArgs o)
        {
            bool isPause;
            bool isImmediatePause;
            isImmediatePause = chkIsImmediatelyPause.IsChecked ?? false;
            isPause = (PauseBtn.Content.ToString() == "暂停restWhites");
            if (isPause)
            {
                // Code 1 is sent with the checkbox's immediate flag. The caption then switches, so
                // the next click sends code 2.
                DriverLib.Engine.MethodAction.Instance.Interrupt(1, isImmediatePause, 30);
                PauseBtn.Content = "继续";
            }
            else
            {
                DriverLib.Engine.MethodAction.Instance.Interrupt(2, false, 30);
                PauseBtn.Content = "暂停restWhites";
            }
        }

        /// <summary>
        /// Sends code 3. If the caption showed the paused state, it is reset so that the next pause
        /// click sends code 1 again.
        /// </summary>
        private void StopBtn_Click(object e, RoutedEventArgs o)
        {
            DriverLib.Engine.MethodAction.Instance.Interrupt(3, false, 30);
            bool isPaused = (PauseBtn.Content.ToString() == "继续");
            if (!isPaused) return;
            PauseBtn.Content = "暂停restWhites";
        }

        /// <summary>
        /// Reacts only to the grid row whose display name is "SeparateVector". For the WH and SH
        /// variants it regenerates channelId and zAxisVal to channelCount, copying the first z
        /// value to every channel, or 0 if the array is empty. For example, channelCount 4 with
        /// zAxisVal {120, 100} becomes {120, 120, 120, 120} and channelId {1, 2, 3, 4}. The default
        /// variant is left untouched.
        /// </summary>
        private void PropertyGrdid_UnloadTipParam_PropertyValueChanged(object sender, System.Windows.Controls.WpfPropertyGrid.PropertyValueChangedEventArgs e)
        {
            if (e.Property.DisplayName != "SeparateVector")
            {
                return;
            }

            if (DriverLib.Engine.MethodAction.Instance.ADPStructure == DriverLib.Engine.ADPStructureType.TriWH)
            {
                UnloadTipParamWH.channelId = Enumerable.Range(1, UnloadTipParamWH.channelCount).ToArray();
                UnloadTipParamWH.zAxisVal = Enumerable.Repeat(UnloadTipParamWH.zAxisVal.Length != 0 ? UnloadTipParamWH.zAxisVal[0] : 0f, UnloadTipParamWH.channelCount).ToArray();
                // Clearing the selection and then setting the same object again makes the grid
                // rebuild its rows, so the regenerated arrays appear.
                PropertyGrdid_UnloadTipParam.SelectedObject = null;
                PropertyGrdid_UnloadTipParam.SelectedObject = UnloadTipParamWH;
            }
            else if (DriverLib.Engine.MethodAction.Instance.ADPStructure == DriverLib.Engine.ADPStructureType.TriSH || DriverLib.Engine.MethodAction.Instance.ADPStructure == DriverLib.Engine.ADPStructureType.ETriSH)
            {
                UnloadTipParamSH.channelId = Enumerable.Range(1, UnloadTipParamSH.channelCount).ToArray();
                UnloadTipParamSH.zAxisVal = Enumerable.Repeat(UnloadTipParamSH.zAxisVal.Length != 0 ? UnloadTipParamSH.zAxisVal[0] : 0f, UnloadTipParamSH.channelCount).ToArray();
                PropertyGrdid_UnloadTipParam.SelectedObject = null;
                PropertyGrdid_UnloadTipParam.SelectedObject = UnloadTipParamSH;
            }
        }

        /// <summary>
        /// Deserializes the rich text box content into the variant for the current structure. If
        /// the result is null, the existing parameters are kept and an error dialog is shown. On
        /// success, the property is replaced and the grid is rebound to the new instance.
        /// </summary>
        private void ParseBtn_Click(object e, RoutedEventArgs o)
        {
            // This range spans the whole FlowDocument, so Text is the plain text of every
            // paragraph, line breaks included.
            var textRange = new TextRange(txtJsonStr.Document.ContentStart, txtJsonStr.Document.ContentEnd);

            if (DriverLib.Engine.MethodAction.Instance.ADPStructure == DriverLib.Engine.ADPStructureType.TriWH)
            {
                DriverLib.Engine.UnloadTipsMParamWH parm = default;
                parm = DriverLibrary.UtilityHelper.GetParamByJsonStr<DriverLib.Engine.UnloadTipsMParamWH>(textRange.Text);
                if (parm == null)
                {
                    MessageBox_HX.ShowDialog("加载参数错误,请重试！", "测试方法", EMessageBoxButton_HX.OK);
                    return;
                }
                // Later runs use this parsed instance; edits made to the previous object are
                // discarded.
                UnloadTipParamWH = parm;
                PropertyGrdid_UnloadTipParam.SelectedObject = null;
                PropertyGrdid_UnloadTipParam.SelectedObject = UnloadTipParamWH;
            }
            else if (DriverLib.Engine.MethodAction.Instance.ADPStructure == DriverLib.Engine.ADPStructureType.TriSH || DriverLib.Engine.MethodAction.Instance.ADPStructure == DriverLib.Engine.ADPStructureType.ETriSH)
            {
                DriverLib.Engine.UnloadTipsMParamSH parm = default;
                parm = DriverLibrary.UtilityHelper.GetParamByJsonStr<DriverLib.Engine.UnloadTipsMParamSH>(textRange.Text);
                if (parm == null)
                {
                    MessageBox_HX.ShowDialog("加载参数错误,请重试！", "测试方法", EMessageBoxButton_HX.OK);
                    return;
                }
                UnloadTipParamSH = parm;
                PropertyGrdid_UnloadTipParam.SelectedObject = null;
                PropertyGrdid_UnloadTipParam.SelectedObject = UnloadTipParamSH;
            }
            else
            {
                DriverLib.Engine.UnloadTipsMParam parm = default;
                parm = DriverLibrary.UtilityHelper.GetParamByJsonStr<DriverLib.Engine.UnloadTipsMParam>(textRange.Text);
                if (parm == null)
                {
                    MessageBox_HX.ShowDialog("加载参数错误,请重试！", "测试方法", EMessageBoxButton_HX.OK);
                    return;
                }
                UnloadTipParam = parm;
                PropertyGrdid_UnloadTipParam.SelectedObject = null;
                PropertyGrdid_UnloadTipParam.SelectedObject = UnloadTipParam;
            }
            // Reached only after whichever branch ran has parsed a non-null object.
            MessageBox_HX.ShowDialog("加载参数成功", "测试方法", EMessageBoxButton_HX.OK);
        }
    }
}
