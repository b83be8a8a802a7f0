/*
 * Drives the liquid-aspirate motion from a WPF test panel. The constructor fills three parameter
 * sets with default values, one per machine layout, and shows in the property grid the one that
 * fits MethodAction.Instance.ADPStructure. The aspirate handlers read that same set when they run,
 * so edits made in the grid or loaded from JSON apply to the next aspirate. A background loop
 * repeats aspirate and home until IsStop is set. Pause, resume and stop go through
 * MethodAction.Instance.Interrupt, and PauseBtn's caption is the only record of whether a pause is
 * active.
 */
using PropertyChanged;
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.WpfPropertyGrid;
using System.Windows.Documents;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager.DriverLibrary;
using DriverManager;

namespace DriverTest.UIView.TestControl;

[AddINotifyPropertyChangedInterface]
public partial class Test_MotionAspirate
{
    /// <summary>
    /// Parameter set used when the layout is neither AHoleMachine nor CAGRMachine/SmallCarMachine.
    /// DebuggerBrowsable(Never) only hides these backing fields from the debugger's variable view;
    /// the public properties stay visible.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private AspirateMParam aspirateParam = new AspirateMParam();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private AspirateMParamWH aspirateParamWH = new AspirateMParamWH();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private AspirateMParamSH aspirateParamSH = new AspirateMParamSH();

    /// <summary>
    /// Exposed through posChoice; no handler shown here reads or writes it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private PosChoice currentPosChoice = new PosChoice();

    /// <summary>
    /// Stop flag for the repeat loop. The loop checks it only at the top of each pass, so a stop
    /// request waits until the current aspirate and home have finished.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool isStop = false;

    /// <summary>
    /// Read in the constructor for the tip count, which sizes every per-channel array of
    /// AspirateParamSH.
    /// </summary>
    private AxesComp axesCard;

    public DriverLib.Engine.AspirateMParam AspirateParam
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => aspirateParam;
        [MethodImpl(MethodImplOptions.NoInlining)]
        set => aspirateParam = value;
    }

    public DriverLib.Engine.AspirateMParamWH AspirateParamWH
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => aspirateParamWH;
        [MethodImpl(MethodImplOptions.NoInlining)]
        set => aspirateParamWH = value;
    }

    public DriverLib.Engine.AspirateMParamSH AspirateParamSH
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => aspirateParamSH;
        [MethodImpl(MethodImplOptions.NoInlining)]
        set => aspirateParamSH = value;
    }

    /// <summary>
    /// Lower-case name kept as declared; a plain pass-through to currentPosChoice.
    /// </summary>
    public PosChoice posChoice
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => currentPosChoice;
        [MethodImpl(MethodImplOptions.NoInlining)]
        set => currentPosChoice = value;
    }

    /// <summary>
    /// Set to true by StopRepeadBtn_Click and reset to false each time RepeatAspirateBtn_Click
    /// starts a loop.
    /// </summary>
    public bool IsStop
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => isStop;
        [MethodImpl(MethodImplOptions.NoInlining)]
        set => isStop = value;
    }
    /// <summary>
    /// Test_MotionAspirate
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Test_MotionAspirate()
    {
        // InitializeComponent must run first, because it creates PropertyGrdid_AspirateParam,
        // which is assigned at the end of the constructor.
        InitializeComponent();
        // The component is looked up by the string form of DriverType.AxesCard. The `as` cast
        // yields null if the entry is another type, and axesCard.card.TipNum is read
        // unconditionally further down.
        this.axesCard = DriverLibrary.Singleton<ComponentsManager>.Instance.ComponentDic[DriverType.AxesCard.ToString()] as AxesComp;
        // Defaults for the general layout. None of them is validated here; the values only seed
        // the grid.
        this.AspirateParam.xAxisVal = 479.5f;
        this.AspirateParam.yAxisVal = 106.235f;
        this.AspirateParam.zAxisVal = 135f;
        this.AspirateParam.basezAxisVal = 0;
        this.AspirateParam.aspirateSpeed = 10;
        this.AspirateParam.aspirateAcceleration = 10;
        this.AspirateParam.aspirateDeceleration = 10;
        this.AspirateParam.isBeforeAir = true;
        this.AspirateParam.beforeAirpAxisVal = 20;
        this.AspirateParam.beforeAirDelay = 1000;
        this.AspirateParam.isAfterAir = true;
        this.AspirateParam.afterAirpAxisVal = 20;
        this.AspirateParam.afterAirDelay = 1000;
        this.AspirateParam.isSurvey = false;
        this.AspirateParam.aspirateEnterSpeed = 100;
        this.AspirateParam.aspirateOutSpeed = 100;
        this.AspirateParam.isMix = true;
        this.AspirateParam.mixCount = 3;
        this.AspirateParam.pAxisVal = 30;
        this.AspirateParam.isIncLiquidBefore = true;
        this.AspirateParam.IncLiquidBeforepAxisVal = 10;
        this.AspirateParam.isIncLiquidAfter = true;
        this.AspirateParam.IncLiquidAfterpAxisVal = 10;
        this.AspirateParam.aspirateDelay = 1000;
        this.AspirateParam.isKnockWall = true;
        this.AspirateParam.knockDirection = 1;
        this.AspirateParam.knockWellzAxisVal = 2;
        this.AspirateParam.knockWellxOryAxisVal = 2;
        this.AspirateParam.knockSpeed = 100;
        this.AspirateParam.knockWallDelay = 1000;
        this.AspirateParam.wellDiameter = 14;
        this.AspirateParam.isMultiPointMix = false;
        this.AspirateParam.multiPointMixCount = 1;
        // The lambda assigns to its own parameter and returns that value, so every element becomes
        // 50 whatever it held before. The length comes from multiPointMixCount: a count of 1 gives
        // {50}. The nine arrays that follow are built the same way and must all share that length.
        this.AspirateParam.multiPointMixAspirateXAxisOffsetVal = new float[AspirateParam.multiPointMixCount].Select(i => i = 50).ToArray();
        this.AspirateParam.multiPointMixAspirateYAxisOffsetVal = new float[AspirateParam.multiPointMixCount].Select(i => i = 50).ToArray();
        this.AspirateParam.multiPointMixDispenseXAxisOffsetVal = new float[AspirateParam.multiPointMixCount].Select(i => i = -50).ToArray();
        this.AspirateParam.multiPointMixDispenseYAxisOffsetVal = new float[AspirateParam.multiPointMixCount].Select(i => i = -50).ToArray();
        this.AspirateParam.multiPointMixAspiratePositionValue = new int[AspirateParam.multiPointMixCount].Select(i => i = 2).ToArray();
        this.AspirateParam.multiPointMixAspirateDistance = new float[AspirateParam.multiPointMixCount].Select(i => i = 2).ToArray();
        this.AspirateParam.multiPointMixAspirateSpeed = new float[AspirateParam.multiPointMixCount].Select(i => i = 100).ToArray();
        this.AspirateParam.multiPointMixDispensePositionValue = new int[AspirateParam.multiPointMixCount].Select(i => i = 2).ToArray();
        this.AspirateParam.multiPointMixDispenseDistance = new float[AspirateParam.multiPointMixCount].Select(i => i = 2).ToArray();
        this.AspirateParam.multiPointMixDispenseSpeed = new float[AspirateParam.multiPointMixCount].Select(i => i = 100).ToArray();
        // ArmIds[0] requires at least one configured arm; all three sets use the first arm.
        this.AspirateParam.armId = MethodAction.Instance.ArmIds[0];
        this.AspirateParamWH.armId = MethodAction.Instance.ArmIds[0];
        // channelCount 2 matches the two-element zAxisVal, channelId and pAxisVal arrays below.
        // These per-channel arrays are expected to keep the same length as channelCount.
        this.AspirateParamWH.channelCount = 2;
        this.AspirateParamWH.xAxisVal = 50;
        this.AspirateParamWH.yAxisVal = 60;
        // One z value per channel: channel 1 at 70 and channel 2 at 75.
        this.AspirateParamWH.zAxisVal = new float[] { 70, 75 };
        this.AspirateParamWH.channelId = new[] { 1, 2 };
        this.AspirateParamWH.basezAxisVal = 0;
        this.AspirateParamWH.aspirateSpeed = 10;
        this.AspirateParamWH.aspirateAcceleration = 10;
        this.AspirateParamWH.aspirateDeceleration = 10;
        this.AspirateParamWH.isBeforeAir = true;
        this.AspirateParamWH.beforeAirpAxisVal = 20;
        this.AspirateParamWH.beforeAirDelay = 1000;
        this.AspirateParamWH.isAfterAir = true;
        this.AspirateParamWH.afterAirpAxisVal = 20;
        this.AspirateParamWH.afterAirDelay = 1000;
        this.AspirateParamWH.isSurvey = false;
        this.AspirateParamWH.aspirateEnterSpeed = 100;
        this.AspirateParamWH.aspirateOutSpeed = 100;
        this.AspirateParamWH.isMix = true;
        this.AspirateParamWH.mixCount = 3;
        this.AspirateParamWH.pAxisVal = new float[] { 50, 50 };
        this.AspirateParamWH.isIncLiquidBefore = true;
        this.AspirateParamWH.IncLiquidBeforepAxisVal = 10;
        this.AspirateParamWH.isIncLiquidAfter = true;
        this.AspirateParamWH.IncLiquidAfterpAxisVal = 10;
        this.AspirateParamWH.aspirateDelay = 1000;
        this.AspirateParamWH.isKnockWall = true;
        this.AspirateParamWH.knockDirection = 1;
        this.AspirateParamWH.knockWellzAxisVal = 2;
        this.AspirateParamWH.knockWellxOryAxisVal = 2;
        this.AspirateParamWH.knockSpeed = 100;
        this.AspirateParamWH.knockWallDelay = 1000;
        this.AspirateParamWH.mixvolume = 50;
        this.AspirateParamSH.armId = MethodAction.Instance.ArmIds[0];
        // The channel count follows the hardware tip count, so every per-channel array of this set
        // is sized from it.
        this.AspirateParamSH.channelCount = axesCard.card.TipNum;
        this.AspirateParamSH.xAxisVal = 249;
        this.AspirateParamSH.yAxisVal = 212;
        // Every channel starts at z 145. With 8 tips this gives eight elements of 145.
        this.AspirateParamSH.zAxisVal = new float[AspirateParamSH.channelCount].Select(i => i = 145).ToArray();
        // Channel ids are numbered from 1: a count of 8 gives 1 through 8.
        this.AspirateParamSH.channelId = Enumerable.Range(1, AspirateParamSH.channelCount).ToArray();
        this.AspirateParamSH.basezAxisVal = 0;
        this.AspirateParamSH.aspirateSpeed = 100;
        this.AspirateParamSH.aspirateAcceleration = 2000;
        this.AspirateParamSH.aspirateDeceleration = 2000;
        this.AspirateParamSH.isBeforeAir = true;
        this.AspirateParamSH.beforeAirpAxisVal = 20;
        this.AspirateParamSH.beforeAirDelay = 1000;
        this.AspirateParamSH.isAfterAir = false;
        this.AspirateParamSH.afterAirpAxisVal = 20;
        this.AspirateParamSH.afterAirDelay = 1000;
        this.AspirateParamSH.isSurvey = false;
        this.AspirateParamSH.aspirateEnterSpeed = 100;
        this.AspirateParamSH.aspirateOutSpeed = 100;
        this.AspirateParamSH.isMix = false;
        this.AspirateParamSH.mixCount = 3;
        this.AspirateParamSH.pAxisVal = new float[AspirateParamSH.channelCount].Select(i => i = 50).ToArray();
        this.AspirateParamSH.isIncLiquidBefore = false;
        this.AspirateParamSH.IncLiquidBeforepAxisVal = 10;
        this.AspirateParamSH.isIncLiquidAfter = false;
        this.AspirateParamSH.IncLiquidAfterpAxisVal = 10;
        this.AspirateParamSH.aspirateDelay = 1000;
        this.AspirateParamSH.isKnockWall = false;
        this.AspirateParamSH.knockDirection = 1;
        this.AspirateParamSH.knockWellzAxisVal = 2;
        this.AspirateParamSH.knockWellxOryAxisVal = 2;
        this.AspirateParamSH.knockSpeed = 100;
        this.AspirateParamSH.knockWallDelay = 1000;
        this.AspirateParamSH.mixvolume = 50;
        this.AspirateParamSH.yChannelGapVal = 9;
        // Holds one gap per pair of neighbouring channels, hence TipNum − 1 entries: 8 tips give 7
        // gaps of 9. TipNum must be at least 1, because a length of −1 throws.
        this.AspirateParamSH.yChannelUnequalGapVal = new float[axesCard.card.TipNum - 1].Select(i => i = 9).ToArray();
        this.AspirateParamSH.mixAspiratePositionValue = 2;
        this.AspirateParamSH.mixDispensePositionValue = 1;
        this.AspirateParamSH.mixAspirateDistance = 3;
        this.AspirateParamSH.mixDispenseDistance = 3;
        this.AspirateParamSH.mixzAxisVal = 145;
        this.AspirateParamSH.wellzAxisVal = 135;
        this.AspirateParamSH.wellBottomzAxisVal = 160;
        this.AspirateParamSH.followupType = 2;
        this.AspirateParamSH.surveyInitzVal = 130;
        this.AspirateParamSH.surveyMaxzVal = 150;
        this.AspirateParamSH.surveySpeed = 10;
        this.AspirateParamSH.surveyRetryCount = 3;
        this.AspirateParamSH.surveyCoefficient = 10;
        this.AspirateParamSH.surveyFailHandleType = 1;
        this.AspirateParamSH.sectionalArea = 149.57f;
        this.AspirateParamSH.isMixFollowup = false;
        this.AspirateParamSH.followupSpeed = 10;
        this.AspirateParamSH.followupDistance = 5;
        this.AspirateParamSH.wellDiameter = 14;
        this.AspirateParamSH.isMultiPointAspirate = false;
        this.AspirateParamSH.multiPointAspirateCount = 4;
        this.AspirateParamSH.xAxisAspirateOffsetVal = new float[AspirateParamSH.multiPointAspirateCount].Select(i => i = 50).ToArray();
        this.AspirateParamSH.yAxisAspirateOffsetVal = new float[AspirateParamSH.multiPointAspirateCount].Select(i => i = 50).ToArray();
        // Left at the default 0 for each of the multiPointAspirateCount points.
        this.AspirateParamSH.zAxisAspirateOffsetVal = new float[AspirateParamSH.multiPointAspirateCount];
        this.AspirateParamSH.isMultiPointMix = true;
        this.AspirateParamSH.multiPointMixCount = 1;
        this.AspirateParamSH.multiPointMixAspirateXAxisOffsetVal = new float[AspirateParamSH.multiPointMixCount].Select(i => i = 50).ToArray();
        this.AspirateParamSH.multiPointMixAspirateYAxisOffsetVal = new float[AspirateParamSH.multiPointMixCount].Select(i => i = 50).ToArray();
        this.AspirateParamSH.multiPointMixDispenseXAxisOffsetVal = new float[AspirateParamSH.multiPointMixCount].Select(i => i = 50).ToArray();
        this.AspirateParamSH.multiPointMixDispenseYAxisOffsetVal = new float[AspirateParamSH.multiPointMixCount].Select(i => i = 50).ToArray();
        this.AspirateParamSH.multiPointMixAspiratePositionValue = new int[AspirateParamSH.multiPointMixCount].Select(i => i = 2).ToArray();
        this.AspirateParamSH.multiPointMixAspirateDistance = new float[AspirateParamSH.multiPointMixCount].Select(i => i = 1).ToArray();
        this.AspirateParamSH.multiPointMixAspirateSpeed = new float[AspirateParamSH.multiPointMixCount].Select(i => i = 1000).ToArray();
        this.AspirateParamSH.multiPointMixDispensePositionValue = new int[AspirateParamSH.multiPointMixCount].Select(i => i = 1).ToArray();
        this.AspirateParamSH.multiPointMixDispenseDistance = new float[AspirateParamSH.multiPointMixCount].Select(i => i = 1).ToArray();
        this.AspirateParamSH.multiPointMixDispenseSpeed = new float[AspirateParamSH.multiPointMixCount].Select(i => i = 1000).ToArray();
        this.AspirateParamSH.isCheckAspirate = true;
        this.AspirateParamSH.isCheckAspirateBlock = true;
        this.AspirateParamSH.isCheckAspirateEmpty = false;
        this.AspirateParamSH.isCheckAspirateFoam = false;
        // Per-channel check thresholds. Empty starts at 5 and block at 350 for every channel, and
        // foam stays at 0.
        this.AspirateParamSH.aspirateEmptyThreshhold = new int[AspirateParamSH.channelCount].Select(i => i = 5).ToArray();
        this.AspirateParamSH.aspirateBlockThreshhold = new int[AspirateParamSH.channelCount].Select(i => i = 350).ToArray();
        this.AspirateParamSH.aspirateFoamThreshhold = new int[AspirateParamSH.channelCount];

        // The machine layout decides which parameter set is shown and edited. The same three-way
        // choice is repeated in RepeatAspirateBtn_Click, AspirateBtn_Click and ParseBtn_Click,
        // and they have to stay in step.
        if (MethodAction.Instance.ADPStructure == ADPStructureType.AHoleMachine)
        {
            // Only the selected object is edited through the grid. The other two sets keep their
            // defaults but are still used if the layout check picks them.
            PropertyGrdid_AspirateParam.SelectedObject = AspirateParamWH;
        }
        else if (MethodAction.Instance.ADPStructure == ADPStructureType.CAGRMachine || MethodAction.Instance.ADPStructure == ADPStructureType.SmallCarMachine)
        {
            PropertyGrdid_AspirateParam.SelectedObject = AspirateParamSH;
        }
        else
        {
            PropertyGrdid_AspirateParam.SelectedObject = AspirateParam;
        }
    }

    /// <summary>
    /// Holds the running repeat loop, so a second click cannot start a parallel one while it is
    /// still running.
    /// </summary>
    private Task repeatTask;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void RepeatAspirateBtn_Click(object sender, RoutedEventArgs e)
    {
        // A repeat loop is already running, so the click is ignored and IsStop is left as it is.
        if (repeatTask != null && !repeatTask.IsCompleted)
        {
            return;
        }
        // Cleared before starting; otherwise a stop from an earlier run would end the new loop
        // before its first pass.
        IsStop = false;

        // Runs on a thread-pool task, so the long loop does not block the UI thread. The parameter
        // properties are read again on each pass, so JSON parsed while the loop runs takes effect
        // on the next pass.
        repeatTask = Task.Factory.StartNew(() =>
        {
            HxResult result = new HxResult();
            while (!IsStop)
            {
                // This loop aspirates with the parameter set that matches the machine layout.
                if (MethodAction.Instance.ADPStructure == ADPStructureType.AHoleMachine)
                {
                    result = MethodAction.Instance.Aspirate(AspirateParamWH);
                }
                else if (MethodAction.Instance.ADPStructure == ADPStructureType.CAGRMachine || MethodAction.Instance.ADPStructure == ADPStructureType.SmallCarMachine)
                {
                    result = MethodAction.Instance.Aspirate(AspirateParamSH);
                }
                else
                {
                    result = MethodAction.Instance.Aspirate(AspirateParam);
                }
                // Any result other than ReturnSuccess, including a stop or an alarm, shows the
                // dialog and ends the loop. The loop does not retry.
                if (result.Result != ResultType.ReturnSuccess)
                {
                    MessageBox_HX.ShowDialog("吸液失败", "提示", EMessageBoxButton_HX.OK);
                    return;
                }

                // Moves home to fixed coordinates x 100, y 100, z 50 after each aspirate, before
                // the next pass begins.
                HomeMParam homeParam = new HomeMParam();
                homeParam.xAxisVal = 100;
                homeParam.yAxisVal = 100;
                homeParam.zAxisVal = 50;
                result = MethodAction.Instance.Home(homeParam);

                // A failed home also ends the loop, so no further aspirate is tried from an
                // unknown position.
                if (result.Result != ResultType.ReturnSuccess)
                {
                    MessageBox_HX.ShowDialog("复位失败", "提示", EMessageBoxButton_HX.OK);
                    return;
                }
            }
        });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private async void AspirateBtn_Click(object sender, RoutedEventArgs e)
    {
        // The result is captured by the lambda and written on the worker thread. It is read after
        // the await, which resumes on the UI thread, so the dialog is shown from there.
        HxResult result = new HxResult();
        await Task.Factory.StartNew(() =>
        {
            if (MethodAction.Instance.ADPStructure == ADPStructureType.AHoleMachine)
            {
                result = MethodAction.Instance.Aspirate(AspirateParamWH);
            }
            else if (MethodAction.Instance.ADPStructure == ADPStructureType.CAGRMachine || MethodAction.Instance.ADPStructure == ADPStructureType.SmallCarMachine)
            {
                result = MethodAction.Instance.Aspirate(AspirateParamSH);
            }
            else
            {
                result = MethodAction.Instance.Aspirate(AspirateParam);
            }
        });

        // Only success, stop and alarm produce a dialog. Any other result type ends the click
        // silently.
        if (result.Result == ResultType.ReturnSuccess)
        {
            MessageBox_HX.ShowDialog("吸液完成", "提示", EMessageBoxButton_HX.OK);
        }
        else if (result.Result == ResultType.ReturnStop)
        {
            MessageBox_HX.ShowDialog("吸液停止", "提示", EMessageBoxButton_HX.OK);
        }
        else if (result.Result == ResultType.ReturnAlarm)
        {
            // The alarm text from the driver is appended to the message.
            MessageBox_HX.ShowDialog("吸液报警:" + result.AlarmInfo, "提示", EMessageBoxButton_HX.OK);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void StopRepeadBtn_Click(object sender, RoutedEventArgs e)
    {
        // Only ends the repeat loop, after its current pass. It does not interrupt a motion
        // already in progress; StopBtn_Click does that.
        IsStop = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void PauseBtn_Click(object sender, RoutedEventArgs e)
    {
        bool? isChecked1 = chkIsImmediatelyPause.IsChecked;
        // The checkbox is tri-state (bool?); an unset state counts as false.
        bool isImmediatelyPause = (bool)(isChecked1.HasValue ? isChecked1.GetValueOrDefault() : false);
        // The button caption is the only pause state, so it is compared against the exact caption
        // text set below and in StopBtn_Click.
        if (PauseBtn.Content.ToString() == "暂停")
        {
            // Interrupt is called with 1, the checkbox flag and 30. The caption then switches so
            // that the next click takes the other branch.
            MethodAction.Instance.Interrupt(1, isImmediatelyPause, 30);
            PauseBtn.Content = "重新开始";
        }
        else
        {
            // Resuming always passes false for the second argument, whatever the checkbox shows.
            MethodAction.Instance.Interrupt(2, false, 30);
            PauseBtn.Content = "暂停";
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void StopBtn_Click(object sender, RoutedEventArgs e)
    {
        // After the interrupt with 3, a caption left in its resume form is reset, so the next
        // PauseBtn click issues the first interrupt again.
        MethodAction.Instance.Interrupt(3, false, 30);
        if (PauseBtn.Content.ToString() == "重新开始")
        {
            PauseBtn.Content = "暂停";
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void PropertyGrdid_AspirateParam_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
    {
        // Properties are matched by their display name in the grid. Renaming that display text on
        // the parameter class would silently stop this branch from running.
        bool isSelectDispenseLiquidFunction = (e?.Property as PropertyItem)?.DisplayName == "液体处理示教";
        if (isSelectDispenseLiquidFunction)
        {
            if (MethodAction.Instance.ADPStructure == ADPStructureType.AHoleMachine)
            {
                // For AHoleMachine the three per-channel arrays are resized to channelCount, and
                // every value, channel ids included, is reset to zero. Earlier entries are
                // dropped.
                this.AspirateParamWH.channelId = new int[AspirateParamWH.channelCount];
                this.AspirateParamWH.zAxisVal = new float[AspirateParamWH.channelCount];
                this.AspirateParamWH.pAxisVal = new float[AspirateParamWH.channelCount];
                // Clearing the selection first makes the next assignment a change of object, so
                // the grid rebuilds its rows and shows the resized arrays.
                PropertyGrdid_AspirateParam.SelectedObject = null;
                PropertyGrdid_AspirateParam.SelectedObject = AspirateParamWH;
            }
            else if (MethodAction.Instance.ADPStructure == ADPStructureType.CAGRMachine || MethodAction.Instance.ADPStructure == ADPStructureType.SmallCarMachine)
            {
                // For the SH layouts, channel ids are renumbered from 1 to the new channelCount:
                // changing 8 to 4 gives 1, 2, 3, 4.
                this.AspirateParamSH.channelId = Enumerable.Range(1, AspirateParamSH.channelCount).ToArray();
                // The first existing value is copied to every channel, or 0 if the array is empty.
                // With zAxisVal {145, 140, …} and a count of 4, the result is {145, 145, 145,
                // 145}. pAxisVal on the next line is handled the same way.
                this.AspirateParamSH.zAxisVal = Enumerable.Repeat(AspirateParamSH.zAxisVal.Length != 0 ? AspirateParamSH.zAxisVal[0] : 0f, AspirateParamSH.channelCount).ToArray();
                this.AspirateParamSH.pAxisVal = Enumerable.Repeat(AspirateParamSH.pAxisVal.Length != 0 ? AspirateParamSH.pAxisVal[0] : 0f, AspirateParamSH.channelCount).ToArray();
                // The thresholds go back to their constructor defaults at the new length, so any
                // per-channel edits are lost.
                this.AspirateParamSH.aspirateEmptyThreshhold = new int[AspirateParamSH.channelCount].Select(i => i = 5).ToArray();
                this.AspirateParamSH.aspirateBlockThreshhold = new int[AspirateParamSH.channelCount].Select(i => i = 350).ToArray();
                this.AspirateParamSH.aspirateFoamThreshhold = new int[AspirateParamSH.channelCount];
                PropertyGrdid_AspirateParam.SelectedObject = null;
                PropertyGrdid_AspirateParam.SelectedObject = AspirateParamSH;
            }
            // The first branch returns here, so a change of this property never reaches the
            // multi-point-mix handling below.
            return;
        }

        // Any other property change ends here without touching the parameter sets.
        bool isSelectMultiPointMixCount = (e?.Property as PropertyItem)?.DisplayName == "多点混匀个数";
        if (!isSelectMultiPointMixCount)
        {
            return;
        }

        // This branch tests AArmMachine explicitly rather than using an else. AHoleMachine, and
        // any other layout, falls through both branches unchanged.
        if (MethodAction.Instance.ADPStructure == ADPStructureType.AArmMachine)
        {
            // All ten multi-point-mix arrays are rebuilt at the new count with fixed defaults, so
            // earlier per-point values are discarded. A count of 3 gives {50, 50, 50} here.
            this.AspirateParam.multiPointMixAspirateXAxisOffsetVal = new float[AspirateParam.multiPointMixCount].Select(i => i = 50).ToArray();
            this.AspirateParam.multiPointMixAspirateYAxisOffsetVal = new float[AspirateParam.multiPointMixCount].Select(i => i = 50).ToArray();
            this.AspirateParam.multiPointMixDispenseXAxisOffsetVal = new float[AspirateParam.multiPointMixCount].Select(i => i = -50).ToArray();
            this.AspirateParam.multiPointMixDispenseYAxisOffsetVal = new float[AspirateParam.multiPointMixCount].Select(i => i = -50).ToArray();
            this.AspirateParam.multiPointMixAspiratePositionValue = new int[AspirateParam.multiPointMixCount].Select(i => i = 2).ToArray();
            this.AspirateParam.multiPointMixAspirateDistance = new float[AspirateParam.multiPointMixCount].Select(i => i = 2).ToArray();
            this.AspirateParam.multiPointMixAspirateSpeed = new float[AspirateParam.multiPointMixCount].Select(i => i = 100).ToArray();
            // Dispense position 1 here, while the constructor seeds this array with 2 for the same
            // set.
            this.AspirateParam.multiPointMixDispensePositionValue = new int[AspirateParam.multiPointMixCount].Select(i => i = 1).ToArray();
            this.AspirateParam.multiPointMixDispenseDistance = new float[AspirateParam.multiPointMixCount].Select(i => i = 2).ToArray();
            this.AspirateParam.multiPointMixDispenseSpeed = new float[AspirateParam.multiPointMixCount].Select(i => i = 100).ToArray();
            PropertyGrdid_AspirateParam.SelectedObject = null;
            PropertyGrdid_AspirateParam.SelectedObject = AspirateParam;
        }
        else if (MethodAction.Instance.ADPStructure == ADPStructureType.CAGRMachine || MethodAction.Instance.ADPStructure == ADPStructureType.SmallCarMachine)
        {
            // Same rebuild for the SH set, with the SH defaults: dispense offsets of +50,
            // distances of 1 and speeds of 1000.
            this.AspirateParamSH.multiPointMixAspirateXAxisOffsetVal = new float[AspirateParamSH.multiPointMixCount].Select(i => i = 50).ToArray();
            this.AspirateParamSH.multiPointMixAspirateYAxisOffsetVal = new float[AspirateParamSH.multiPointMixCount].Select(i => i = 50).ToArray();
            this.AspirateParamSH.multiPointMixDispenseXAxisOffsetVal = new float[AspirateParamSH.multiPointMixCount].Select(i => i = 50).ToArray();
            this.AspirateParamSH.multiPointMixDispenseYAxisOffsetVal = new float[AspirateParamSH.multiPointMixCount].Select(i => i = 50).ToArray();
            this.AspirateParamSH.multiPointMixAspiratePositionValue = new int[AspirateParamSH.multiPointMixCount].Select(i => i = 2).ToArray();
            this.AspirateParamSH.multiPointMixAspirateDistance = new float[AspirateParamSH.multiPointMixCount].Select(i => i = 1).ToArray();
            this.AspirateParamSH.multiPointMixAspirateSpeed = new float[AspirateParamSH.multiPointMixCount].Select(i => i = 1000).ToArray();
            this.AspirateParamSH.multiPointMixDispensePositionValue = new int[AspirateParamSH.multiPointMixCount].Select(i => i = 1).ToArray();
            this.AspirateParamSH.multiPointMixDispenseDistance = new float[AspirateParamSH.multiPointMixCount].Select(i => i = 1).ToArray();
            this.AspirateParamSH.multiPointMixDispenseSpeed = new float[AspirateParamSH.multiPointMixCount].Select(i => i = 1000).ToArray();
            PropertyGrdid_AspirateParam.SelectedObject = null;
            PropertyGrdid_AspirateParam.SelectedObject = AspirateParamSH;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ParseBtn_Click(object sender, RoutedEventArgs e)
    {
        // Takes the whole text of the rich text box from start to end, which is then parsed as
        // JSON.
        TextRange textRange = new((txtJsonStr.Document as FlowDocument)!.ContentStart, (txtJsonStr.Document as FlowDocument)!.ContentEnd);

        if (MethodAction.Instance.ADPStructure == ADPStructureType.AHoleMachine)
        {
            // The type to parse is picked by the machine layout, so JSON for another layout's
            // parameter class is deserialized as this layout's type.
            var _AspirateParameterWH = DriverLibrary.UtilityHelper.GetParamByJsonStr<AspirateMParamWH>(textRange.Text);
            // A null result leaves the current parameter set and the grid unchanged.
            if (_AspirateParameterWH is null)
            {
                MessageBox_HX.ShowDialog("没找到合适的吸加液示教的参数!", "提示", EMessageBoxButton_HX.OK);
                return;
            }
            // Replaces the whole object rather than copying fields into it. The aspirate handlers
            // read the property on each call, so they use the new object.
            this.AspirateParamWH = _AspirateParameterWH;
            // Clearing before reassigning makes the grid reload even when the same property is set
            // again.
            PropertyGrdid_AspirateParam.SelectedObject = null;
            PropertyGrdid_AspirateParam.SelectedObject = AspirateParamWH;
            MessageBox_HX.ShowDialog("解析成功", "提示", EMessageBoxButton_HX.OK);
        }
        else if (MethodAction.Instance.ADPStructure == ADPStructureType.CAGRMachine || MethodAction.Instance.ADPStructure == ADPStructureType.SmallCarMachine)
        {
            var _AspirateParameterSH = DriverLibrary.UtilityHelper.GetParamByJsonStr<AspirateMParamSH>(textRange.Text);
            if (_AspirateParameterSH is null)
            {
                MessageBox_HX.ShowDialog("没找到合适的吸加液示教的参数!", "提示", EMessageBoxButton_HX.OK);
                return;
            }
            this.AspirateParamSH = _AspirateParameterSH;
            PropertyGrdid_AspirateParam.SelectedObject = null;
            PropertyGrdid_AspirateParam.SelectedObject = AspirateParamSH;
            MessageBox_HX.ShowDialog("解析成功", "提示", EMessageBoxButton_HX.OK);
        }
        else
        {
            // Fallback for every layout not matched above, parsed into the general parameter
            // class.
            var _AspirateParameter = DriverLibrary.UtilityHelper.GetParamByJsonStr<AspirateMParam>(textRange.Text);
            if (_AspirateParameter is null)
            {
                MessageBox_HX.ShowDialog("没找到合适的吸加液示教的参数!", "提示", EMessageBoxButton_HX.OK);
                return;
            }
            // Edits made in the grid to the previous object are dropped once it is replaced.
            this.AspirateParam = _AspirateParameter;
            PropertyGrdid_AspirateParam.SelectedObject = null;
            PropertyGrdid_AspirateParam.SelectedObject = AspirateParam;
            MessageBox_HX.ShowDialog("解析成功", "提示", EMessageBoxButton_HX.OK);
        }
    }
}
