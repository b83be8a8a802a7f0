/*
 * A WPF control for editing, running and interrupting a "Choice" motion. The constructor takes the
 * axes component from the shared ComponentsManager and builds three parameter sets with default
 * values. It then puts one of them in the property grid, chosen by
 * MethodAction.Instance.ADPStructure. btnok_Click and JSonImportBtn_Click repeat that same
 * three-way test, so each reads the variant that matches the current structure type. The motion
 * runs on a background task and its outcome is shown in a message box. Pause/continue and stop go
 * through MethodAction.Instance.Interrupt, and the pause button's label holds the toggle state.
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
    /// Test_MotionChoice.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class Test_MotionChoice : UserControl
    {
        /// <summary>
        /// Filled by an `as` cast, so it is null when the "Axes" entry is not an AxesComp; the
        /// constructor then dereferences it through axes.card.TipNum.
        /// </summary>
        private AxesComp axes;
        /// <summary>
        /// Default parameter set, used for any structure type other than 锭子式, 砂条式 and 印章式.
        /// </summary>
        public ChoiceMParam ChoiceParam { get; set; }
        public ChoiceMParamWH ChoiceParamWH { get; set; }
        public ChoiceMParamSH ChoiceParamSH { get; set; }
        public PosChoice posChoice { get; set; }
        /// <summary>
        /// Set to true by Button_Click_1.
        /// </summary>
        public bool IsStop { get; set; }
        public Test_MotionChoice()
        {
            posChoice = new PosChoice();
            ComponentsManager _componentsManager = Singleton<ComponentsManager>.Instance;//单例模式
            axes = _componentsManager.ComponentDic["Axes"] as AxesComp;
            // Runs before the grid assignments below, because PropertyGrdid_ChoiceParam exists
            // only after InitializeComponent.
            InitializeComponent();
            ChoiceParam = new ChoiceMParam()
            {
                armId = MethodAction.Instance.ArmIds[0],
                channelId = 1,
                xAxisVal = 479.951f,
                yAxisVal = 106.235f,
                zAxisVal = 81.232f,
                basezAxisVal = 0f,
                xLengthOfGap = 20f,
                yLengthOfGap = 20f,
                currentLengthOfTip = 42.3f,
            };
            ChoiceParamWH = new ChoiceMParamWH()
            {
                armId = MethodAction.Instance.ArmIds[0],
                channelId = 1,
                xAxisVal = 479.951f,
                yAxisVal = 106.235f,
                zAxisVal = 81.232f,
                basezAxisVal = 0f,
                latticeName = "1",
                centerPointVal = "5-5",
                xLengthOfGap = 30f,
                yLengthOfGap = 20f,
                currentLengthOfTip = 35f,
            };
            ChoiceParamSH = new ChoiceMParamSH()
            {
                armId = MethodAction.Instance.ArmIds[0],
                channelId = new int[] { 1 },
                xAxisVal = 687,
                yAxisVal = 317,
                zAxisVal = new float[] { 81.232f },
                basezAxisVal = 0f,
                yChannelGapVal = 9f,
                yChannelUnequalGapVal = Enumerable.Repeat(9f, axes.card.TipNum - 1).ToArray(),
                xLengthOfGap = 30f,
                yLengthOfGap = 20f,
                currentLengthOfTip = 35f,
                latticeName = "m1",
                centerPointVal = "5-5",
            };

            // Picks which parameter object the grid edits; the same mapping is repeated in
            // btnok_Click and JSonImportBtn_Click.
            if (MethodAction.Instance.ADPStructure == ADPStructureType.锭子式)
            {
                PropertyGrdid_ChoiceParam.SelectedObject = ChoiceParamWH;
            }
            else if (MethodAction.Instance.ADPStructure == ADPStructureType.砂条式
                 || MethodAction.Instance.ADPStructure == ADPStructureType.印章式)
            {
                PropertyGrdid_ChoiceParam.SelectedObject = ChoiceParamSH;
            }
            else
            {
                PropertyGrdid_ChoiceParam.SelectedObject = ChoiceParam;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// The structure check runs inside the task, so it is read when the button is pressed. It
        /// uses the parameter object currently held by the matching property, including values
        /// edited in the grid or imported.
        /// </summary>
        private async void btnok_Click(object sender, RoutedEventArgs e)
        {
            HxResult hxResult = new HxResult();
            // Choice runs off the UI thread so the window stays responsive. After the await, the
            // code continues on the UI thread, where the dialogs below can be shown.
            await Task.Factory.StartNew(() =>
            {
                if (MethodAction.Instance.ADPStructure == ADPStructureType.锭子式)
                {
                    hxResult = MethodAction.Instance.Choice(ChoiceParamWH);
                }
                else if (MethodAction.Instance.ADPStructure == ADPStructureType.砂条式
                     || MethodAction.Instance.ADPStructure == ADPStructureType.印章式)
                {
                    hxResult = MethodAction.Instance.Choice(ChoiceParamSH);
                }
                else
                {
                    hxResult = MethodAction.Instance.Choice(ChoiceParam);
                }
            });

            // Only Success, Stop and Fail produce a message; any other result value ends the
            // handler silently.
            if (hxResult.Result == ResultType.Success)
            {
                MessageBox_HX.ShowDialog("执行完成", "提示", EMessageBoxButton_HX.OK);
            }
            else if (hxResult.Result == ResultType.Stop)
            {
                MessageBox_HX.ShowDialog("任务已停止", "提示", EMessageBoxButton_HX.OK);
            }
            else if (hxResult.Result == ResultType.Fail)
            {
                MessageBox_HX.ShowDialog("执行失败：" + hxResult.AlarmInfo, "提示", EMessageBoxButton_HX.OK);
            }
        }


        private void PropertyGrdid_ChoiceParam_PropertyValueChanged()
        {

        }
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            IsStop = true;
        }

        private void JSonImportBtn_Click(object sender, RoutedEventArgs e)
        {
            // The span from ContentStart to ContentEnd covers the whole rich text box, so all of
            // its plain text is passed to the JSON parser.
            var textRange = new TextRange(txtJsonStr.Document.ContentStart, txtJsonStr.Document.ContentEnd);

            if (MethodAction.Instance.ADPStructure == ADPStructureType.锭子式)
            {
                ChoiceMParamWH choiceWH = UtilityHelper.GetParamByJsonStr<ChoiceMParamWH>(textRange.Text);
                // A null result is treated as a parse failure: the old parameter object stays in
                // place and no success message follows.
                if (choiceWH == null)
                {
                    MessageBox_HX.ShowDialog("参数解析失败", "提示", EMessageBoxButton_HX.OK);
                    return;
                }
                ChoiceParamWH = choiceWH;
                // The grid is cleared before the new object is assigned, so it shows the imported
                // instance in place of the previous one.
                PropertyGrdid_ChoiceParam.SelectedObject = null;
                PropertyGrdid_ChoiceParam.SelectedObject = ChoiceParamWH;
            }
            else if (MethodAction.Instance.ADPStructure == ADPStructureType.砂条式
                 || MethodAction.Instance.ADPStructure == ADPStructureType.印章式)
            {
                ChoiceMParamSH choiceSH = UtilityHelper.GetParamByJsonStr<ChoiceMParamSH>(textRange.Text);
                if (choiceSH == null)
                {
                    MessageBox_HX.ShowDialog("参数解析失败", "提示", EMessageBoxButton_HX.OK);
                    return;
                }
                ChoiceParamSH = choiceSH;
                PropertyGrdid_ChoiceParam.SelectedObject = null;
                PropertyGrdid_ChoiceParam.SelectedObject = ChoiceParamSH;
            }
            else
            {
                ChoiceMParam choice = UtilityHelper.GetParamByJsonStr<ChoiceMParam>(textRange.Text);
                if (choice == null)
                {
                    MessageBox_HX.ShowDialog("参数解析失败", "提示", EMessageBoxButton_HX.OK);
                    return;
                }
                ChoiceParam = choice;
                PropertyGrdid_ChoiceParam.SelectedObject = null;
                PropertyGrdid_ChoiceParam.SelectedObject = ChoiceParam;
            }
            MessageBox_HX.ShowDialog("参数导入成功", "提示", EMessageBoxButton_HX.OK);
        }

        private void btn_Start_Click(object sender, RoutedEventArgs e)
        {
            // Sends the immediate-stop interrupt with a limit of 30 and ignores the returned
            // result.
            var result = MethodAction.Instance.Interrupt((int)InterruptEnum.立刻停止, false, 30);
            // After a stop, a label left at "继续任务" is reset, so the next press of PauseBtn sends a
            // pause rather than a continue.
            if (PauseBtn.Content.ToString() == "继续任务")
            {
                PauseBtn.Content = "暂停任务";
            }
        }

        /// <summary>
        /// The button label is the only record of paused state: "暂停任务" means running, so a press
        /// pauses; any other label sends continue.
        /// </summary>
        private void btnPaus_Click(object sender, RoutedEventArgs e)
        {
            bool isImmediatelyPaus = true;
            // Overwrites the default above; the checkbox decides whether the pause takes effect
            // immediately, and a null (indeterminate) state counts as false.
            isImmediatelyPaus = chkIsImmediatelyPause.IsChecked == true;
            if (PauseBtn.Content.ToString() == "暂停任务")
            {
                // The label flips whatever this call returns, since the result is not checked.
                HxResult pasuResult = MethodAction.Instance.Interrupt((int)InterruptEnum.暂停, isImmediatelyPaus, 30);
                //设置按钮的文本
                PauseBtn.Content = "继续任务";
            }
            else
            {
                // Continue always passes false for the immediate flag; the checkbox affects only
                // pausing.
                HxResult continueResult = MethodAction.Instance.Interrupt((int)InterruptEnum.继续生产, false, 30);
                //设置按钮的文本
                PauseBtn.Content = "暂停任务";
            }

        }

    }

}
