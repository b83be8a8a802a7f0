/*
 * Holds three mix-parameter sets, one per pipetting-arm structure type, and runs a mix operation
 * with whichever set matches the machine's structure. The constructor fills each set with defaults
 * and shows the matching one in a property grid, where the user edits it in place. The run,
 * repeat, grid-change and JSON-parse handlers all use the same three-way choice (WH, then SH or
 * SHDual, then the rest), so they always agree on which set is current. Single runs and the repeat
 * loop execute on thread-pool tasks. The repeat loop shares the IsStop flag with the stop-repeat
 * button, and the pause, resume and stop buttons send interrupt requests to the same machine
 * instance.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace DriverTest.UIView.TestControl {

    /// <summary>
    /// Test_MotionMix
    /// </summary>
    [global::PropertyChanged.AddINotifyPropertyChangedInterfaceAttribute()]
    public partial class Test_MotionMix : System.Windows.Controls.UserControl {

        /// <summary>
        /// Text constants: the component lookup key, the two pause-button captions, the grid
        /// display names the change handler matches, and message-box texts. The handlers compare
        /// button content and property display names against these, so a caption or display name
        /// must equal what the button or grid actually shows.
        /// </summary>
        private const string AxesCompKey = "";
        private const string PauseCaption = "";
        private const string ResumeCaption = "";
        private const string ChannelCountDisplayName = "";
        private const string MultiPointMixCountDisplayName = "";
        private const string MessageTitle = "";
        private const string ParseFailedMessage = "";
        private const string ParseOkMessage = "";
        private const string RunOkMessage = "";
        private const string RunStoppedMessage = "";
        private const string RunAlarmMessage = "";
        private const string RepeatMixFailedMessage = "";
        private const string RepeatHomeFailedMessage = "";

        /// <summary>
        /// Resolved once in the constructor. Only its card's TipNum is read, to size the
        /// per-channel arrays.
        /// </summary>
        private DriverManager.AxesComp axesComp;

        /// <summary>
        /// Builds all three parameter sets before choosing which one to show, so switching
        /// structure later never finds a set missing. InitializeComponent runs before the grid is
        /// touched, because PropertyGrdid_MixParam only exists after it.
        /// </summary>
        public Test_MotionMix() {
            // The as-cast yields null if the entry is not an AxesComp, and the TipNum reads below
            // would then fail.
            axesComp = DriverLibrary.Singleton<DriverManager.DriverLibrary.ComponentsManager>.Instance.ComponentDic[AxesCompKey] as DriverManager.AxesComp;
            MixParam = new DriverLib.Engine.MixMParam();
            MixParamWH = new DriverLib.Engine.MixMParamWH();
            MixParamSH = new DriverLib.Engine.MixMParamSH();
            posChoice = new PosChoice();
            IsStop = false;
            InitializeComponent();

            // Needs at least one arm id. Each set starts on the first arm.
            MixParam.armId = DriverLib.Engine.MethodAction.Instance.ArmIds[0];
            MixParam.xAxisVal = 479.5f;
            MixParam.yAxisVal = 106.235f;
            MixParam.zAxisVal = 135f;
            MixParam.basezAxisVal = 0f;
            MixParam.mixAspirateSpeed = 50f;
            MixParam.mixDispenseSpeed = 50f;
            MixParam.mixAspiratePositionValue = 2;
            MixParam.mixDispensePositionValue = 2;
            MixParam.mixAspirateDistance = 1f;
            MixParam.mixDispenseDistance = 2f;
            MixParam.isSurvey = false;
            MixParam.mixCount = 3;
            MixParam.mixvolume = 50f;
            MixParam.wellDiameter = 14f;
            MixParam.isMultiPointMix = false;
            MixParam.multiPointMixCount = 1;
            // Every multi-point array gets multiPointMixCount entries, so a count of 1 gives
            // one-element arrays. These values match the reset values in the grid-change handler,
            // so a count change restores these same defaults.
            MixParam.multiPointMixAspirateXAxisOffsetVal = Enumerable.Repeat(50f, MixParam.multiPointMixCount).ToArray();
            MixParam.multiPointMixAspirateYAxisOffsetVal = Enumerable.Repeat(50f, MixParam.multiPointMixCount).ToArray();
            MixParam.multiPointMixDispenseXAxisOffsetVal = Enumerable.Repeat(-50f, MixParam.multiPointMixCount).ToArray();
            MixParam.multiPointMixDispenseYAxisOffsetVal = Enumerable.Repeat(-50f, MixParam.multiPointMixCount).ToArray();
            MixParam.multiPointMixAspiratePositionValue = Enumerable.Repeat(2, MixParam.multiPointMixCount).ToArray();
            MixParam.multiPointMixAspirateDistance = Enumerable.Repeat(2f, MixParam.multiPointMixCount).ToArray();
            MixParam.multiPointMixAspirateSpeed = Enumerable.Repeat(100f, MixParam.multiPointMixCount).ToArray();
            MixParam.multiPointMixDispensePositionValue = Enumerable.Repeat(1, MixParam.multiPointMixCount).ToArray();
            MixParam.multiPointMixDispenseDistance = Enumerable.Repeat(2f, MixParam.multiPointMixCount).ToArray();
            MixParam.multiPointMixDispenseSpeed = Enumerable.Repeat(100f, MixParam.multiPointMixCount).ToArray();

            MixParamWH.armId = DriverLib.Engine.MethodAction.Instance.ArmIds[0];
            // Per-channel arrays follow the tip count. With TipNum 8, zAxisVal is eight 75s and
            // channelId is 1 through 8.
            MixParamWH.channelCount = axesComp.card.TipNum;
            MixParamWH.xAxisVal = 50f;
            MixParamWH.yAxisVal = 60f;
            MixParamWH.zAxisVal = Enumerable.Repeat(75f, MixParamWH.channelCount).ToArray();
            MixParamWH.channelId = Enumerable.Range(1, MixParamWH.channelCount).ToArray();
            MixParamWH.basezAxisVal = 0f;
            MixParamWH.wellzAxisVal = 60f;
            MixParamWH.mixAspirateSpeed = 50f;
            MixParamWH.mixDispenseSpeed = 50f;
            MixParamWH.mixAspiratePositionValue = 2;
            MixParamWH.mixDispensePositionValue = 2;
            MixParamWH.mixAspirateDistance = 1f;
            MixParamWH.mixDispenseDistance = 2f;
            MixParamWH.isSurvey = false;
            MixParamWH.mixCount = 3;
            MixParamWH.mixvolume = 50f;

            MixParamSH.armId = DriverLib.Engine.MethodAction.Instance.ArmIds[0];
            MixParamSH.channelCount = axesComp.card.TipNum;
            MixParamSH.xAxisVal = 50f;
            MixParamSH.yAxisVal = 60f;
            MixParamSH.zAxisVal = Enumerable.Repeat(75f, MixParamSH.channelCount).ToArray();
            MixParamSH.channelId = Enumerable.Range(1, MixParamSH.channelCount).ToArray();
            MixParamSH.basezAxisVal = 0f;
            MixParamSH.yChannelGapVal = 9f;
            // Gaps sit between adjacent channels, so there is one fewer gap than tips. For
            // example, 8 tips give seven gaps of 9.
            MixParamSH.yChannelUnequalGapVal = Enumerable.Repeat(9f, axesComp.card.TipNum - 1).ToArray();
            MixParamSH.wellzAxisVal = 135f;
            MixParamSH.mixAspirateSpeed = 100f;
            MixParamSH.mixDispenseSpeed = 100f;
            MixParamSH.mixAspiratePositionValue = 2;
            MixParamSH.mixDispensePositionValue = 1;
            MixParamSH.mixAspirateDistance = 3f;
            MixParamSH.mixDispenseDistance = 3f;
            MixParamSH.isSurvey = false;
            MixParamSH.mixCount = 3;
            MixParamSH.mixvolume = 50f;
            MixParamSH.wellBottomzAxisVal = 160f;
            MixParamSH.followupType = 2;
            MixParamSH.surveyInitzVal = 130f;
            MixParamSH.surveyMaxzVal = 150f;
            MixParamSH.surveySpeed = 10f;
            MixParamSH.surveyRetryCount = 3;
            MixParamSH.surveyCoefficient = 10;
            MixParamSH.surveyFailHandleType = 1;
            MixParamSH.sectionalArea = 33.2f;
            MixParamSH.isMixFollowup = false;
            MixParamSH.followupSpeed = 10f;
            MixParamSH.followupDistance = 5f;
            MixParamSH.wellDiameter = 14f;
            // Unlike MixParam, the SH defaults start with multi-point mixing enabled.
            MixParamSH.isMultiPointMix = true;
            MixParamSH.multiPointMixCount = 1;
            MixParamSH.multiPointMixAspirateXAxisOffsetVal = Enumerable.Repeat(50f, MixParamSH.multiPointMixCount).ToArray();
            MixParamSH.multiPointMixAspirateYAxisOffsetVal = Enumerable.Repeat(50f, MixParamSH.multiPointMixCount).ToArray();
            MixParamSH.multiPointMixDispenseXAxisOffsetVal = Enumerable.Repeat(50f, MixParamSH.multiPointMixCount).ToArray();
            MixParamSH.multiPointMixDispenseYAxisOffsetVal = Enumerable.Repeat(50f, MixParamSH.multiPointMixCount).ToArray();
            MixParamSH.multiPointMixAspiratePositionValue = Enumerable.Repeat(2, MixParamSH.multiPointMixCount).ToArray();
            MixParamSH.multiPointMixAspirateDistance = Enumerable.Repeat(1f, MixParamSH.multiPointMixCount).ToArray();
            MixParamSH.multiPointMixAspirateSpeed = Enumerable.Repeat(1000f, MixParamSH.multiPointMixCount).ToArray();
            MixParamSH.multiPointMixDispensePositionValue = Enumerable.Repeat(1, MixParamSH.multiPointMixCount).ToArray();
            MixParamSH.multiPointMixDispenseDistance = Enumerable.Repeat(1f, MixParamSH.multiPointMixCount).ToArray();
            MixParamSH.multiPointMixDispenseSpeed = Enumerable.Repeat(1000f, MixParamSH.multiPointMixCount).ToArray();

            // The grid starts on the set that matches the structure, which is the same set the run
            // handlers will pass to Mix.
            DriverLib.Engine.ADPStructureType structure = DriverLib.Engine.MethodAction.Instance.ADPStructure;
            if (structure == DriverLib.Engine.ADPStructureType.WH) {
                PropertyGrdid_MixParam.SelectedObject = MixParamWH;
            }
            else if (structure == DriverLib.Engine.ADPStructureType.SH || structure == DriverLib.Engine.ADPStructureType.SHDual) {
                PropertyGrdid_MixParam.SelectedObject = MixParamSH;
            }
            else {
                PropertyGrdid_MixParam.SelectedObject = MixParam;
            }
        }

        #region AdPlateRes
        /// <summary>
        /// The grid edits these objects in place, and the run handlers read them when Mix is
        /// called, so edits apply to the next run without any copy step.
        /// </summary>
        public DriverLib.Engine.MixMParam MixParam
        {
            get; set;
        }
        public DriverLib.Engine.MixMParamWH MixParamWH
        {
            get; set;
        }
        public DriverLib.Engine.MixMParamSH MixParamSH
        {
            get; set;
        }
        public PosChoice posChoice
        {
            get; set;
        }
        /// <summary>
        /// Set by the stop-repeat button on the UI thread and read by the repeat loop on a worker
        /// thread.
        /// </summary>
        public bool IsStop
        {
            get; set;
        }
        #endregion AdPlateRes

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
        }

        /// <summary>
        /// Runs one mix with the set matching the structure, then reports the result.
        /// </summary>
        private async void RunningBtn_Click(object sender, RoutedEventArgs e) {
            DriverLib.Engine.HxResult result = new DriverLib.Engine.HxResult();
            // Mix runs off the UI thread so the window stays responsive. After the await,
            // execution continues on the UI context, where the dialogs below are shown.
            await Task.Factory.StartNew(() =>
            {
                DriverLib.Engine.MachineBase machine = DriverLib.Engine.MethodAction.Instance;
                if (machine.ADPStructure == DriverLib.Engine.ADPStructureType.WH) {
                    result = machine.Mix(MixParamWH);
                }
                else if (machine.ADPStructure == DriverLib.Engine.ADPStructureType.SH || machine.ADPStructure == DriverLib.Engine.ADPStructureType.SHDual) {
                    result = machine.Mix(MixParamSH);
                }
                else {
                    result = machine.Mix(MixParam);
                }
            });

            // Only OK, Stop and Alarm produce a dialog, and any other result type passes silently.
            // The alarm dialog appends result.AlarmInfo to its text.
            if (result.Result == DriverLib.Engine.ResultType.OK) {
                MessageBox_HX.ShowDialog(RunOkMessage, MessageTitle, EMessageBoxButton_HX.OK);
            }
            else if (result.Result == DriverLib.Engine.ResultType.Stop) {
                MessageBox_HX.ShowDialog(RunStoppedMessage, MessageTitle, EMessageBoxButton_HX.OK);
            }
            else if (result.Result == DriverLib.Engine.ResultType.Alarm) {
                MessageBox_HX.ShowDialog(RunAlarmMessage + result.AlarmInfo, MessageTitle, EMessageBoxButton_HX.OK);
            }
        }

        /// <summary>
        /// Kept so a later Repeat click can tell whether a loop is still running.
        /// </summary>
        private Task repeatTask;

        private void RepeatBtn_Click(object sender, RoutedEventArgs e) {
            // Ignores clicks while a loop is active, so two loops never drive the machine at once.
            if (repeatTask != null && !repeatTask.IsCompleted) {
                return;
            }
            // Clears any earlier stop request, or the new loop would exit before its first cycle.
            IsStop = false;
            DriverLib.Engine.HxResult result = new DriverLib.Engine.HxResult();
            // The task is not awaited, so this handler returns at once.
            repeatTask = Task.Factory.StartNew(() =>
            {
                // The flag is checked only at the top, so a stop request takes effect after the
                // current mix and home cycle finishes.
                while (!IsStop) {
                    DriverLib.Engine.MachineBase machine = DriverLib.Engine.MethodAction.Instance;
                    if (machine.ADPStructure == DriverLib.Engine.ADPStructureType.WH) {
                        result = machine.Mix(MixParamWH);
                    }
                    else if (machine.ADPStructure == DriverLib.Engine.ADPStructureType.SH || machine.ADPStructure == DriverLib.Engine.ADPStructureType.SHDual) {
                        result = machine.Mix(MixParamSH);
                    }
                    else {
                        result = machine.Mix(MixParam);
                    }
                    // A failed mix ends the loop without setting IsStop. The task then completes,
                    // so the next Repeat click is accepted.
                    if (result.Result != DriverLib.Engine.ResultType.OK) {
                        MessageBox_HX.ShowDialog(RepeatMixFailedMessage, MessageTitle, EMessageBoxButton_HX.OK);
                        return;
                    }

                    // Each cycle homes to fixed coordinates (100, 100, 50) before the next mix. A
                    // home failure also ends the loop.
                    DriverLib.Engine.HomeMParam homeParam = new DriverLib.Engine.HomeMParam();
                    homeParam.xAxisVal = 100f;
                    homeParam.yAxisVal = 100f;
                    homeParam.zAxisVal = 50f;
                    result = DriverLib.Engine.MethodAction.Instance.Home(homeParam);
                    if (result.Result != DriverLib.Engine.ResultType.OK) {
                        MessageBox_HX.ShowDialog(RepeatHomeFailedMessage, MessageTitle, EMessageBoxButton_HX.OK);
                        return;
                    }
                }
            });
        }

        /// <summary>
        /// Only raises the flag and does not interrupt the machine. The loop notices it at its next
        /// check.
        /// </summary>
        private void StopRepeadBtn_Click(object sender, RoutedEventArgs e) {
            IsStop = true;
        }

        /// <summary>
        /// Toggles between pause and resume, and the button's own caption is the only record of
        /// which state it is in.
        /// </summary>
        private void PauseBtn_Click(object sender, RoutedEventArgs e) {
            // An unset (null) checkbox counts the same as unchecked.
            bool isImmediately = chkIsImmediatelyPause.IsChecked.HasValue && chkIsImmediatelyPause.IsChecked.Value;
            // When the caption reads PauseCaption, a pause is sent and the caption flips to
            // ResumeCaption. Otherwise a resume is sent and the caption flips back.
            if (PauseBtn.Content.ToString() == PauseCaption) {
                DriverLib.Engine.MethodAction.Instance.Interrupt(1, isImmediately, 30d);
                PauseBtn.Content = ResumeCaption;
            }
            else {
                // The resume request always passes false for the immediate flag, whatever the
                // checkbox says. The 30d argument is the same in all three interrupt calls.
                DriverLib.Engine.MethodAction.Instance.Interrupt(2, false, 30d);
                PauseBtn.Content = PauseCaption;
            }
        }

        /// <summary>
        /// Sends the stop interrupt, which uses a different first argument from pause and resume.
        /// </summary>
        private void StopBtn_Click(object sender, RoutedEventArgs e) {
            DriverLib.Engine.MethodAction.Instance.Interrupt(3, false, 30d);
            // Puts the caption back to PauseCaption so the next press of the pause button sends a
            // pause, not a resume.
            if (PauseBtn.Content.ToString() == ResumeCaption) {
                PauseBtn.Content = PauseCaption;
            }
        }

        /// <summary>
        /// Resizes dependent arrays when the user edits a count in the grid. Edits to any other
        /// property pass through untouched.
        /// </summary>
        private void PropertyGrdid_AspirateParam_PropertyValueChanged(object sender, System.Windows.Controls.WpfPropertyGrid.PropertyValueChangedEventArgs e) {
            DriverLib.Engine.MachineBase machine = DriverLib.Engine.MethodAction.Instance;
            if (e.Property.DisplayName == ChannelCountDisplayName) {
                if (machine.ADPStructure == DriverLib.Engine.ADPStructureType.WH) {
                    MixParamWH.channelId = Enumerable.Range(1, MixParamWH.channelCount).ToArray();
                    // Keeps the first old z value for every channel. With channelCount changed
                    // from 8 to 4 and zAxisVal starting with 75, the result is four 75s and
                    // channelId {1, 2, 3, 4}. An empty old array falls back to 0. A negative
                    // channelCount makes Enumerable.Range and Repeat throw.
                    MixParamWH.zAxisVal = Enumerable.Repeat(MixParamWH.zAxisVal.Length != 0 ? MixParamWH.zAxisVal[0] : 0f, MixParamWH.channelCount).ToArray();
                    MixParamWH.channelId = Enumerable.Range(1, MixParamWH.channelCount).ToArray();
                    // Clearing first means the grid sees a change from null to the object, rather
                    // than being given the object it already holds, so it rebuilds its rows with
                    // the new array lengths.
                    PropertyGrdid_MixParam.SelectedObject = null;
                    PropertyGrdid_MixParam.SelectedObject = MixParamWH;
                }
                else if (machine.ADPStructure == DriverLib.Engine.ADPStructureType.SH || machine.ADPStructure == DriverLib.Engine.ADPStructureType.SHDual) {
                    MixParamSH.channelId = Enumerable.Range(1, MixParamSH.channelCount).ToArray();
                    MixParamSH.zAxisVal = Enumerable.Repeat(MixParamSH.zAxisVal.Length != 0 ? MixParamSH.zAxisVal[0] : 0f, MixParamSH.channelCount).ToArray();
                    // The gap count is channelCount minus 1, floored at 0. For 4 channels that
                    // gives three copies of the old first gap. With no old gaps, yChannelGapVal is
                    // used, and 0 or 1 channel gives an empty array.
                    MixParamSH.yChannelUnequalGapVal = Enumerable.Repeat(MixParamSH.yChannelUnequalGapVal.Length != 0 ? MixParamSH.yChannelUnequalGapVal[0] : MixParamSH.yChannelGapVal, System.Math.Max(0, MixParamSH.channelCount - 1)).ToArray();
                    MixParamSH.channelId = Enumerable.Range(1, MixParamSH.channelCount).ToArray();
                    PropertyGrdid_MixParam.SelectedObject = null;
                    PropertyGrdid_MixParam.SelectedObject = MixParamSH;
                }
            }
            else if (e.Property.DisplayName == MultiPointMixCountDisplayName) {
                // This branch tests for Standard by name, so a structure that is neither Standard,
                // SH nor SHDual changes nothing here, and a WH count edit is ignored.
                if (machine.ADPStructure == DriverLib.Engine.ADPStructureType.Standard) {
                    // All per-point arrays are rebuilt from defaults, so values typed into them
                    // before the count change are lost. For example, a count of 3 gives three 50s
                    // for each aspirate offset.
                    MixParam.multiPointMixAspirateXAxisOffsetVal = Enumerable.Repeat(50f, MixParam.multiPointMixCount).ToArray();
                    MixParam.multiPointMixAspirateYAxisOffsetVal = Enumerable.Repeat(50f, MixParam.multiPointMixCount).ToArray();
                    MixParam.multiPointMixDispenseXAxisOffsetVal = Enumerable.Repeat(-50f, MixParam.multiPointMixCount).ToArray();
                    MixParam.multiPointMixDispenseYAxisOffsetVal = Enumerable.Repeat(-50f, MixParam.multiPointMixCount).ToArray();
                    MixParam.multiPointMixAspiratePositionValue = Enumerable.Repeat(2, MixParam.multiPointMixCount).ToArray();
                    MixParam.multiPointMixAspirateDistance = Enumerable.Repeat(2f, MixParam.multiPointMixCount).ToArray();
                    MixParam.multiPointMixAspirateSpeed = Enumerable.Repeat(100f, MixParam.multiPointMixCount).ToArray();
                    MixParam.multiPointMixDispensePositionValue = Enumerable.Repeat(1, MixParam.multiPointMixCount).ToArray();
                    MixParam.multiPointMixDispenseDistance = Enumerable.Repeat(2f, MixParam.multiPointMixCount).ToArray();
                    MixParam.multiPointMixDispenseSpeed = Enumerable.Repeat(100f, MixParam.multiPointMixCount).ToArray();
                    PropertyGrdid_MixParam.SelectedObject = null;
                    PropertyGrdid_MixParam.SelectedObject = MixParam;
                }
                else if (machine.ADPStructure == DriverLib.Engine.ADPStructureType.SH || machine.ADPStructure == DriverLib.Engine.ADPStructureType.SHDual) {
                    // SH defaults differ from MixParam's: dispense offsets are +50 rather than
                    // -50, and speeds are 1000.
                    MixParamSH.multiPointMixAspirateXAxisOffsetVal = Enumerable.Repeat(50f, MixParamSH.multiPointMixCount).ToArray();
                    MixParamSH.multiPointMixAspirateYAxisOffsetVal = Enumerable.Repeat(50f, MixParamSH.multiPointMixCount).ToArray();
                    MixParamSH.multiPointMixDispenseXAxisOffsetVal = Enumerable.Repeat(50f, MixParamSH.multiPointMixCount).ToArray();
                    MixParamSH.multiPointMixDispenseYAxisOffsetVal = Enumerable.Repeat(50f, MixParamSH.multiPointMixCount).ToArray();
                    MixParamSH.multiPointMixAspiratePositionValue = Enumerable.Repeat(2, MixParamSH.multiPointMixCount).ToArray();
                    MixParamSH.multiPointMixAspirateDistance = Enumerable.Repeat(1f, MixParamSH.multiPointMixCount).ToArray();
                    MixParamSH.multiPointMixAspirateSpeed = Enumerable.Repeat(1000f, MixParamSH.multiPointMixCount).ToArray();
                    MixParamSH.multiPointMixDispensePositionValue = Enumerable.Repeat(1, MixParamSH.multiPointMixCount).ToArray();
                    MixParamSH.multiPointMixDispenseDistance = Enumerable.Repeat(1f, MixParamSH.multiPointMixCount).ToArray();
                    MixParamSH.multiPointMixDispenseSpeed = Enumerable.Repeat(1000f, MixParamSH.multiPointMixCount).ToArray();
                    PropertyGrdid_MixParam.SelectedObject = null;
                    PropertyGrdid_MixParam.SelectedObject = MixParamSH;
                }
            }
        }

        /// <summary>
        /// Replaces the current parameter set with one parsed from the JSON text in the rich-text
        /// box. The full document text is read from ContentStart to ContentEnd.
        /// </summary>
        private void btnJsonParse_Click(object sender, RoutedEventArgs e) {
            System.Windows.Documents.TextRange range = new System.Windows.Documents.TextRange(txtJsonStr.Document.ContentStart, txtJsonStr.Document.ContentEnd);
            DriverLib.Engine.MachineBase machine = DriverLib.Engine.MethodAction.Instance;
            if (machine.ADPStructure == DriverLib.Engine.ADPStructureType.WH) {
                // A null result is treated as a parse failure. The existing set and the grid stay
                // as they were.
                DriverLib.Engine.MixMParamWH paramWH = DriverLibrary.UtilityHelper.GetParamByJsonStr<DriverLib.Engine.MixMParamWH>(range.Text);
                if (paramWH == null) {
                    MessageBox_HX.ShowDialog(ParseFailedMessage, MessageTitle, EMessageBoxButton_HX.OK);
                    return;
                }
                // The new object replaces the property, so the run and repeat handlers use it from
                // their next Mix call, and the grid is pointed at it the same way as after a count
                // change.
                MixParamWH = paramWH;
                PropertyGrdid_MixParam.SelectedObject = null;
                PropertyGrdid_MixParam.SelectedObject = MixParamWH;
                MessageBox_HX.ShowDialog(ParseOkMessage, MessageTitle, EMessageBoxButton_HX.OK);
            }
            else if (machine.ADPStructure == DriverLib.Engine.ADPStructureType.SH || machine.ADPStructure == DriverLib.Engine.ADPStructureType.SHDual) {
                // Same steps as the WH branch, parsed as the SH type.
                DriverLib.Engine.MixMParamSH paramSH = DriverLibrary.UtilityHelper.GetParamByJsonStr<DriverLib.Engine.MixMParamSH>(range.Text);
                if (paramSH == null) {
                    MessageBox_HX.ShowDialog(ParseFailedMessage, MessageTitle, EMessageBoxButton_HX.OK);
                    return;
                }
                MixParamSH = paramSH;
                PropertyGrdid_MixParam.SelectedObject = null;
                PropertyGrdid_MixParam.SelectedObject = MixParamSH;
                MessageBox_HX.ShowDialog(ParseOkMessage, MessageTitle, EMessageBoxButton_HX.OK);
            }
            else {
                // Structures other than WH, SH and SHDual parse into the general MixParam type.
                DriverLib.Engine.MixMParam param = DriverLibrary.UtilityHelper.GetParamByJsonStr<DriverLib.Engine.MixMParam>(range.Text);
                if (param == null) {
                    MessageBox_HX.ShowDialog(ParseFailedMessage, MessageTitle, EMessageBoxButton_HX.OK);
                    return;
                }
                MixParam = param;
                PropertyGrdid_MixParam.SelectedObject = null;
                PropertyGrdid_MixParam.SelectedObject = MixParam;
                MessageBox_HX.ShowDialog(ParseOkMessage, MessageTitle, EMessageBoxButton_HX.OK);
            }
        }
    }
}
