/*
 * Provides a WPF test panel for the tip-pick motion. It keeps three pick parameter sets, one for
 * each branch on MethodAction.Instance.ADPStructure, and shows the matching set in a property
 * grid. A single pick runs on a pool thread and reports its result in a dialog. A repeat loop
 * alternates pick and drop until IsStop is set or a step fails. Pause, resume and stop buttons
 * forward interrupt codes to MethodAction, using the pause button's label as the toggle state,
 * while an ArmId edit or parsed JSON rebuilds or replaces the shown set.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverManager.DriverLibrary;
using MahApps.Metro.Controls.Dialogs;
using Newtonsoft.Json.Linq;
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
    /// Test_MotionLoadTip.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class Test_MotionLoadTip : UserControl
    {
        /// <summary>
        /// Set used when ADPStructure is neither Normal, TestSH nor SH; the repeat loop also builds
        /// its single-channel drop parameters from it.
        /// </summary>
        public LoadTipsMParam LoadTipParam { get; set; } = new LoadTipsMParam();
        /// <summary>
        /// Set used when ADPStructure is Normal.
        /// </summary>
        public LoadTipsMParamWH LoadTipParamWH { get; set; } = new LoadTipsMParamWH();

        /// <summary>
        /// Set used when ADPStructure is TestSH or SH.
        /// </summary>
        public LoadTipsMParamSH LoadTipParamSH { get; set; } = new LoadTipsMParamSH();
        
        public PosChoice posChoice { get; set; } = new PosChoice();
        /// <summary>
        /// Read by the repeat loop at the start of each pass and set by the stop button.
        /// </summary>
        public bool IsStop { get; set; } = false;
        /// <summary>
        /// Looked up once per control from the shared components dictionary. The constructor reads
        /// card.TipNum from it, so if the entry is not an AxesComp the cast yields null and
        /// construction fails.
        /// </summary>
        AxesComp axes = DriverLibrary.Singleton<DriverManager.DriverLibrary.ComponentsManager>.Instance.ComponentDic["RootComp_0/Axes0"] as AxesComp;

        public Test_MotionLoadTip()
        {
            InitializeComponent();

            LoadTipParam.armId = MethodAction.Instance.ArmIds[0];
            LoadTipParam.xAxisVal = 479.951f;
            LoadTipParam.yAxisVal = 211.235f;
            LoadTipParam.zAxisVal = 138.27f;
            LoadTipParam.basezAxisVal = 0f;

            LoadTipParamWH.armId = MethodAction.Instance.ArmIds[0];
            LoadTipParamWH.channelCount = 2;
            LoadTipParamWH.xAxisVal = 479.951f;
            LoadTipParamWH.yAxisVal = 211.235f;
            // Both arrays start zero-filled at length 2. channelId stays all zeros until an ArmId
            // edit rebuilds it as 1..channelCount.
            LoadTipParamWH.zAxisVal = new float[LoadTipParamWH.channelCount];
            LoadTipParamWH.channelId = new int[LoadTipParamWH.channelCount];
            LoadTipParamWH.basezAxisVal = 0f;
            LoadTipParamWH.loadModel = 1;

            LoadTipParamSH.armId = MethodAction.Instance.ArmIds[0];
            // The SH arrays are sized from the card's tip count rather than a fixed number.
            LoadTipParamSH.channelCount = axes.card.TipNum;
            LoadTipParamSH.xAxisVal = 251f;
            LoadTipParamSH.yAxisVal = 317f;
            LoadTipParamSH.zAxisVal = Enumerable.Repeat(155f, LoadTipParamSH.channelCount).ToArray();
            LoadTipParamSH.channelId = Enumerable.Range(1, LoadTipParamSH.channelCount).ToArray();
            LoadTipParamSH.basezAxisVal = 0f;
            LoadTipParamSH.loadModel = 3;
            LoadTipParamSH.yChannelGapVal = 9f;
            // There is one gap for each pair of adjacent channels, hence TipNum-1 entries. For
            // example, TipNum 8 gives channelId 1..8, eight heights of 155 and seven gaps of 9. A
            // TipNum of 0 would make the count -1, and Repeat throws.
            LoadTipParamSH.yChannelUnequalGapVal = Enumerable.Repeat(9f, axes.card.TipNum - 1).ToArray();

            // The grid shows the parameter set for the current ADP structure. Start, Repeat and
            // Parse branch on the same values and must stay aligned with this choice.
            if (MethodAction.Instance.ADPStructure == ADPStructureType.Normal)
            {
                PropertyGrdid_LoadTipParam.SelectedObject = LoadTipParamWH;
            }
            else if (MethodAction.Instance.ADPStructure == ADPStructureType.TestSH || MethodAction.Instance.ADPStructure == ADPStructureType.SH)
            {
                PropertyGrdid_LoadTipParam.SelectedObject = LoadTipParamSH;
            }
            else
            {
                PropertyGrdid_LoadTipParam.SelectedObject = LoadTipParam;
            }
        }
        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private async void StartBtn_Click(object sender, RoutedEventArgs e)
        {
            // The pick runs on a pool thread. r is written there and read after the await, back on
            // the UI context where the dialogs are shown.
            HxResult r = new HxResult();
            //执行拾取动作
            await Task.Factory.StartNew(() =>
            {
                if (MethodAction.Instance.ADPStructure == ADPStructureType.Normal)
                {
                    r = MethodAction.Instance.LoadTip(LoadTipParamWH);
                }
                else if (MethodAction.Instance.ADPStructure == ADPStructureType.TestSH || MethodAction.Instance.ADPStructure == ADPStructureType.SH)
                {
                    r = MethodAction.Instance.LoadTip(LoadTipParamSH);
                }
                else
                { r = MethodAction.Instance.LoadTip(LoadTipParam); }
            });
            // Only OK, Interruption and NG produce a dialog, so any other result ends silently.
            // Only the failure text carries r.AlarmInfo.
            if (r.Result == ResultType.OK)
            {
                MessageBox_HX.ShowDialog(SysRes.LX_PickTipSuccess, SysRes.HX_Title, EMessageBoxButton_HX.OK);
            }
            else if (r.Result == ResultType.Interruption)
            {
                MessageBox_HX.ShowDialog(SysRes.LX_PickTipInterrupt, SysRes.HX_Title, EMessageBoxButton_HX.OK);
            }
            else if (r.Result == ResultType.NG)
            {
                MessageBox_HX.ShowDialog(SysRes.LX_PickTipFail + r.AlarmInfo, SysRes.HX_Title, EMessageBoxButton_HX.OK);
                return;
            }
        }

        /// <summary>
        /// Holds the running repeat loop so that a second click can tell whether one is still
        /// active.
        /// </summary>
        private Task repeatTask;

        private void RepeatStart_Btn_Click(object sender, RoutedEventArgs e)
        {
            // A loop that has not finished blocks a new one, so two loops never drive the arm at
            // once.
            if (repeatTask != null && !repeatTask.IsCompleted)
            {
                return;
            }
            IsStop = false;
            HxResult hx = new HxResult();
            UnloadTipsMParam UnloadTipParam = new UnloadTipsMParam();
            UnloadTipParam.armId = LoadTipParam.armId;
            UnloadTipParam.xAxisVal = LoadTipParam.xAxisVal;
            UnloadTipParam.yAxisVal = LoadTipParam.yAxisVal;
            // The drop height is 10 below the pick height, e.g. a pick at 138.27 drops at 128.27.
            UnloadTipParam.zAxisVal = LoadTipParam.zAxisVal - 10f;
            UnloadTipParam.basezAxisVal = LoadTipParam.basezAxisVal;
            // On the layouts whose grid shows the WH or SH set, the run picks with that set and
            // drops on the same channels, each 10 below its pick height.
            bool isWH = MethodAction.Instance.ADPStructure == ADPStructureType.Normal;
            bool isSH = MethodAction.Instance.ADPStructure == ADPStructureType.TestSH || MethodAction.Instance.ADPStructure == ADPStructureType.SH;
            // Drop parameters for all three layouts are built once per click. The loop re-reads
            // the load properties on each pass, so grid edits or parsed JSON change where it picks
            // but not where it drops. channelId is the same array reference, not a copy.
            UnloadTipsMParamWH UnloadTipParamWH = new UnloadTipsMParamWH
            {
                armId = LoadTipParamWH.armId,
                xAxisVal = LoadTipParamWH.xAxisVal,
                yAxisVal = LoadTipParamWH.yAxisVal,
                channelCount = LoadTipParamWH.channelCount,
                channelId = LoadTipParamWH.channelId,
                zAxisVal = LoadTipParamWH.zAxisVal.Select(z => z - 10f).ToArray(),
                basezAxisVal = LoadTipParamWH.basezAxisVal
            };
            UnloadTipsMParamSH UnloadTipParamSH = new UnloadTipsMParamSH
            {
                armId = LoadTipParamSH.armId,
                xAxisVal = LoadTipParamSH.xAxisVal,
                yAxisVal = LoadTipParamSH.yAxisVal,
                channelCount = LoadTipParamSH.channelCount,
                channelId = LoadTipParamSH.channelId,
                zAxisVal = LoadTipParamSH.zAxisVal.Select(z => z - 10f).ToArray(),
                basezAxisVal = LoadTipParamSH.basezAxisVal,
                yChannelGapVal = LoadTipParamSH.yChannelGapVal,
                yChannelUnequalGapVal = LoadTipParamSH.yChannelUnequalGapVal
            };

            // The loop checks IsStop only at the top of a pass, so Stop lets the current
            // pick-and-drop cycle finish. A failed pick or drop calls its dialog from this pool
            // thread and ends the task, which also releases the guard above.
            repeatTask = Task.Factory.StartNew(() =>
            {
                while (!IsStop)
                {
                    // isWH and isSH were fixed at click time, so a change of ADPStructure during
                    // the run does not switch sets.
                    hx = isWH ? MethodAction.Instance.LoadTip(LoadTipParamWH) : isSH ? MethodAction.Instance.LoadTip(LoadTipParamSH) : MethodAction.Instance.LoadTip(LoadTipParam);
                    if (hx.Result != ResultType.OK)
                    {
                        MessageBox_HX.ShowDialog(SysRes.LX_PickTipFail, SysRes.HX_Title, EMessageBoxButton_HX.OK);
                        return;
                    }
                    hx = isWH ? MethodAction.Instance.UnloadTip(UnloadTipParamWH) : isSH ? MethodAction.Instance.UnloadTip(UnloadTipParamSH) : MethodAction.Instance.UnloadTip(UnloadTipParam);
                    if (hx.Result != ResultType.OK)
                    {
                        MessageBox_HX.ShowDialog(SysRes.LX_DropTipFail, SysRes.HX_Title, EMessageBoxButton_HX.OK);
                        return;
                    }
                }
            });
        }

        private void StopRepeadBtn_Click(object sender, RoutedEventArgs e)
        {
            // Only requests an end; the loop stops after its current cycle.
            IsStop = true;
        }

        private void WisdomBtn_Click(object sender, RoutedEventArgs e)
        {
            bool? ChkPause = chkIsImmediatelyPause.IsChecked;
            // An unchecked or indeterminate box counts as not immediate.
            bool immediately = ChkPause.HasValue ? ChkPause.Value : false;
            // The button label is the only pause state. While it reads LX_Wisdom, the click sends
            // Interrupt(1, immediately) and switches the label to LX_Resume; otherwise it sends
            // Interrupt(2) and switches back.
            if (PauseBtn.Content.ToString() == SysRes.LX_Wisdom)
            {
                MethodAction.Instance.Interrupt(1, immediately);
                PauseBtn.Content = SysRes.LX_Resume;
            }
            else
            {
                MethodAction.Instance.Interrupt(2);
                PauseBtn.Content = SysRes.LX_Wisdom;
            }
        }


        private void WisdomStopBtn_Click(object sender, RoutedEventArgs e)
        {
            MethodAction.Instance.Interrupt(3);
            // Interrupt(3) is sent in every case. The label is reset only if it showed LX_Resume,
            // so the next pause press sends Interrupt(1) again.
            if (PauseBtn.Content.ToString() != SysRes.LX_Resume)
            {
                return;

            }
            PauseBtn.Content = SysRes.LX_Wisdom;
        }

        #region 文本框格式变化事件
        private void PropertyGrdid_LoadTipParam_PropertyValueChanged(object sender, System.Windows.Controls.WpfPropertyGrid.PropertyValueChangedEventArgs e)
        {
            // Only an ArmId edit triggers the rebuild; other property edits leave the arrays as
            // they are.
            bool flag = e.Property.DisplayName == "ArmId";
            if (!flag)
            {
                return;
            }

            bool flag1 = MethodAction.Instance.ADPStructure == ADPStructureType.Normal;

            if (flag1)
            {
                // For example, channelCount 4 with zAxisVal {120, 130} becomes channelId {1,2,3,4}
                // and zAxisVal {120,120,120,120}. An empty zAxisVal fills with 0.
                LoadTipParamWH.channelId = Enumerable.Range(1, LoadTipParamWH.channelCount).ToArray();
                LoadTipParamWH.zAxisVal = Enumerable.Repeat(LoadTipParamWH.zAxisVal.Length != 0 ? LoadTipParamWH.zAxisVal[0] : 0f, LoadTipParamWH.channelCount).ToArray();
                // Clearing and then reassigning SelectedObject, rather than assigning the same
                // object again, makes the grid pick up the new arrays.
                PropertyGrdid_LoadTipParam.SelectedObject = null;
                PropertyGrdid_LoadTipParam.SelectedObject = LoadTipParamWH;
            }
            else if (MethodAction.Instance.ADPStructure == ADPStructureType.TestSH || MethodAction.Instance.ADPStructure == ADPStructureType.SH)
            {
                // Same rebuild for the SH set. The third layout's set has no arrays and is left
                // untouched.
                LoadTipParamSH.channelId = Enumerable.Range(1, LoadTipParamSH.channelCount).ToArray();
                LoadTipParamSH.zAxisVal = Enumerable.Repeat(LoadTipParamSH.zAxisVal.Length != 0 ? LoadTipParamSH.zAxisVal[0] : 0f, LoadTipParamSH.channelCount).ToArray();
                PropertyGrdid_LoadTipParam.SelectedObject = null;
                PropertyGrdid_LoadTipParam.SelectedObject = LoadTipParamSH;
            }
        }
        #endregion

        private void LoadResultBtn_Click(object sender, RoutedEventArgs e)
        {
            // Reads the plain text of the whole rich text document.
            var jsonStr = new TextRange(txtJsonStr.Document.ContentStart, txtJsonStr.Document.ContentEnd).Text;

            // The JSON is parsed as the type of the set the current layout shows. On a null result
            // the old set stays and only an error is shown. On success the property gets the new
            // object, so a running repeat loop picks with it while dropping with its click-time
            // copy.
            if (MethodAction.Instance.ADPStructure == ADPStructureType.Normal)
            {
                var param = UtilityHelper.GetParamByJsonStr<LoadTipsMParamWH>(jsonStr);
                if (param == null)
                {
                    MessageBox_HX.ShowDialog(SysRes.LX_JsonStrError, SysRes.HX_Title, EMessageBoxButton_HX.OK);
                    return;
                }
                LoadTipParamWH = param;
                PropertyGrdid_LoadTipParam.SelectedObject = null;
                PropertyGrdid_LoadTipParam.SelectedObject = LoadTipParamWH;
                MessageBox_HX.ShowDialog("Parse succeeded", SysRes.HX_Title, EMessageBoxButton_HX.OK);
            }
            else if (MethodAction.Instance.ADPStructure == ADPStructureType.TestSH || MethodAction.Instance.ADPStructure == ADPStructureType.SH)
            {
                var param = UtilityHelper.GetParamByJsonStr<LoadTipsMParamSH>(jsonStr);
                if (param == null)
                {
                    MessageBox_HX.ShowDialog(SysRes.LX_JsonStrError, SysRes.HX_Title, EMessageBoxButton_HX.OK);
                    return;
                }
                LoadTipParamSH = param;
                PropertyGrdid_LoadTipParam.SelectedObject = null;
                PropertyGrdid_LoadTipParam.SelectedObject = LoadTipParamSH;
                MessageBox_HX.ShowDialog("Parse succeeded", SysRes.HX_Title, EMessageBoxButton_HX.OK);
            }
            else
            {
                var param = UtilityHelper.GetParamByJsonStr<LoadTipsMParam>(jsonStr);
                if (param == null)
                {
                    MessageBox_HX.ShowDialog(SysRes.LX_JsonStrError, SysRes.HX_Title, EMessageBoxButton_HX.OK);
                    return;
                }
                LoadTipParam = param;
                PropertyGrdid_LoadTipParam.SelectedObject = null;
                PropertyGrdid_LoadTipParam.SelectedObject = LoadTipParam;
                MessageBox_HX.ShowDialog("Parse succeeded", SysRes.HX_Title, EMessageBoxButton_HX.OK);
            }
        }

    }
}
