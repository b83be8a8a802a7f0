/*
 * A WPF test panel that fills three dispense parameter sets with defaults, shows one of them in a
 * property grid and runs that set on the arm through MethodAction.Instance. The set is chosen by
 * MethodAction.Instance.ADPStructure: WH_Basic uses DispenseParamWH, SH96wellAxis and SH_Basic use
 * DispenseParamSH, and every other value uses DispenseParam. A dispense runs once on a worker
 * task, or repeatedly with a homing move after each cycle until IsStop is set. Editing a count
 * field in the grid resizes the arrays that depend on it, and JSON pasted into the text box can
 * replace the whole set. Pause, resume and stop go to MethodAction.Instance.Interrupt.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverManager.DriverLibrary;
using DataRWDalDrive;

namespace DriverTest.UIView.TestControl
{
    [PropertyChanged.AddINotifyPropertyChangedInterface] 
    public partial class Test_MotionDispense : UserControl
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this lookup happens first. The
        /// constructor reads axesCOntrl.card.TipNum, so the entry under CNCLabel.Axis1 must exist
        /// and be an AxesComp; with "as", any other type gives null and the constructor throws
        /// there.
        /// </summary>
        AxesComp axesCOntrl = ComponentsManager.Instance.ComponentDic[CNCLabel.Axis1.ToString()] as AxesComp;
        /// <summary>
        /// These three backing fields hold the edited sets. They are replaced by the property
        /// setters, which ParseBtn_Click calls, so other code should reach them through the
        /// properties.
        /// </summary>
        DispenseMParam dispenseParam = new DispenseMParam();
        DispenseMParamWH dispenseParamWH = new DispenseMParamWH();
        DispenseMParamSH dispenseParamSH = new DispenseMParamSH();
        PosChoice _posChoice = new PosChoice();
        /// <summary>
        /// Shared between the UI thread, which sets it in btnStop_Click, and the loop task in
        /// btnLoop_Click, which reads it.
        /// </summary>
        private bool _isStop = false;
        public Test_MotionDispense()
        {
            // Must run first, because the end of the constructor assigns
            // PropertyGrdid_DispenseParam.SelectedObject, and that grid is created from the XAML.
            InitializeComponent();

            // Each of the three sets takes the first entry of ArmIds, so ArmIds must hold at least
            // one element when the control is built.
            DispenseParam.armId = MethodAction.Instance.ArmIds[0];
            DispenseParam.xAxisVal = 479.5f;
            DispenseParam.yAxisVal = 1.235f;
            DispenseParam.zAxisVal = 135f;
            DispenseParam.basezAxisVal = 0f;//z轴初始高度
            DispenseParam.isBeforeAir = true;//先吐气
            DispenseParam.beforeAirpAxisVal = 20f;//吐气的p值
            DispenseParam.beforeAirDelay = 1000;//吐气后延时 毫秒
            DispenseParam.isAfterAir = true;//后吐气
            DispenseParam.afterAirpAxisVal = 20f;//后吐气的p值
            DispenseParam.afterAirDelay = 1000;//后吐气延时 毫秒
            DispenseParam.dispenseSpeed = 10f;//分液速度
            DispenseParam.dispenseAcceleration = 10f;//加速度
            DispenseParam.dispenseDeceleration = 10f;//减速度
            DispenseParam.dispenseEnterSpeed = 100f;//进管速度
            DispenseParam.dispenseOutSpeed = 100f;//出管速度
            DispenseParam.pAxisVal = 50f;
            DispenseParam.dispenseDelay = 1000;//分液延时 毫秒
            DispenseParam.isKnockWall = true;//磕壁
            DispenseParam.knockDirection = 1;//磕壁方向
            DispenseParam.knockWellzAxisVal = 2f;//磕壁z轴值
            DispenseParam.knockWellxOryAxisVal = 2f;//磕壁相应的x或y轴值
            DispenseParam.knockSpeed = 100f;//磕壁速度
            DispenseParam.knockWallDelay = 1000;//磕壁延时 毫秒
            DispenseParam.wellDiameter = 14f;//井直径mm
            DispenseParam.isMultiPointMix = false;//多点混匀
            DispenseParam.multiPointMixCount = 1;//多点混匀次数
            // Each multi-point mix array has multiPointMixCount entries, and that count is set on
            // the line above. With a count of 1, every array holds one value.
            // PropertyGrdid_DispenseParam_PropertyValueChanged rebuilds the arrays with these same
            // defaults whenever the count is edited.
            DispenseParam.multiPointMixAspirateXAxisOffsetVal = Enumerable.Repeat(50f, DispenseParam.multiPointMixCount).ToArray();
            DispenseParam.multiPointMixAspirateYAxisOffsetVal = Enumerable.Repeat(50f, DispenseParam.multiPointMixCount).ToArray();
            DispenseParam.multiPointMixDispenseXAxisOffsetVal = Enumerable.Repeat(-50f, DispenseParam.multiPointMixCount).ToArray();
            DispenseParam.multiPointMixDispenseYAxisOffsetVal = Enumerable.Repeat(-50f, DispenseParam.multiPointMixCount).ToArray();
            DispenseParam.multiPointMixAspiratePositionValue = Enumerable.Repeat(2, DispenseParam.multiPointMixCount).ToArray();
            DispenseParam.multiPointMixAspirateDistance = Enumerable.Repeat(2f, DispenseParam.multiPointMixCount).ToArray();
            DispenseParam.multiPointMixAspirateSpeed = Enumerable.Repeat(100f, DispenseParam.multiPointMixCount).ToArray();
            DispenseParam.multiPointMixDispensePositionValue = Enumerable.Repeat(1, DispenseParam.multiPointMixCount).ToArray();
            DispenseParam.multiPointMixDispenseDistance = Enumerable.Repeat(2f, DispenseParam.multiPointMixCount).ToArray();
            DispenseParam.multiPointMixDispenseSpeed = Enumerable.Repeat(100f, DispenseParam.multiPointMixCount).ToArray();

            DispenseParamWH.armId = MethodAction.Instance.ArmIds[0];
            // The per-channel arrays below (zAxisVal, channelId, pAxisVal) each have two entries
            // to match this count. When channelCount is edited, the grid handler reallocates them
            // to the new length.
            DispenseParamWH.channelCount = 2;//通道数
            DispenseParamWH.xAxisVal = 60f;//水平轴x值
            DispenseParamWH.yAxisVal = 50f;//水平轴y值
            DispenseParamWH.zAxisVal = new float[] { 70f, 75f };//Z轴列表
            DispenseParamWH.channelId = new int[] { 1, 2 };//通道id列表
            DispenseParamWH.basezAxisVal = 0f;//z轴初始高度
            DispenseParamWH.isBeforeAir = true;//先吐气
            DispenseParamWH.beforeAirpAxisVal = 20f;//吐气的p值
            DispenseParamWH.beforeAirDelay = 1000;//吐气后延时 毫秒
            DispenseParamWH.isAfterAir = true;//后吐气
            DispenseParamWH.afterAirpAxisVal = 20f;//后吐气的p值
            DispenseParamWH.afterAirDelay = 1000;//后吐气延时 毫秒
            DispenseParamWH.dispenseSpeed = 10f;//分液速度
            DispenseParamWH.dispenseAcceleration = 10f;//加速度
            DispenseParamWH.dispenseDeceleration = 10f;//减速度
            DispenseParamWH.dispenseEnterSpeed = 100f;//进管速度
            DispenseParamWH.dispenseOutSpeed = 100f;//出管速度
            // One P value per channel, in the same order as channelId.
            DispenseParamWH.pAxisVal = new float[] { 50f, 50f };//P轴列表
            DispenseParamWH.dispenseDelay = 1000;//分液延时 毫秒
            DispenseParamWH.isKnockWall = true;//磕壁
            DispenseParamWH.knockDirection = 1;//磕壁方向
            DispenseParamWH.knockWellzAxisVal = 2f;//磕壁z轴值
            DispenseParamWH.knockWellxOryAxisVal = 2f;//磕壁相应的x或y轴值
            DispenseParamWH.knockSpeed = 100f;//磕壁速度
            DispenseParamWH.knockWallDelay = 1000;//磕壁延时 毫秒
            DispenseParamWH.mixvolume = 50f;//mix体积

            DispenseParamSH.armId = MethodAction.Instance.ArmIds[0];
            // The channel count comes from the axis card's tip number, and every per-channel array
            // below is sized from it. For example, TipNum 8 gives channelId 1..8, eight zAxisVal
            // entries of 145 and eight pAxisVal entries of 50.
            DispenseParamSH.channelCount = axesCOntrl.card.TipNum;
            DispenseParamSH.xAxisVal = 249f;
            DispenseParamSH.yAxisVal = 212f;
            // The same Z value is used for every channel. A channel can be given its own value
            // later in the grid.
            DispenseParamSH.zAxisVal = Enumerable.Repeat(145f, DispenseParamSH.channelCount).ToArray();
            DispenseParamSH.channelId = Enumerable.Range(1, DispenseParamSH.channelCount).ToArray();
            DispenseParamSH.basezAxisVal = 0f;
            DispenseParamSH.isBeforeAir = true;
            DispenseParamSH.beforeAirpAxisVal = 20f;
            DispenseParamSH.beforeAirDelay = 1000;
            DispenseParamSH.isAfterAir = false;
            DispenseParamSH.afterAirpAxisVal = 20f;
            DispenseParamSH.afterAirDelay = 1000;
            DispenseParamSH.dispenseSpeed = 500f;
            DispenseParamSH.dispenseAcceleration = 20000f;
            DispenseParamSH.dispenseDeceleration = 10f;
            DispenseParamSH.dispenseEnterSpeed = 100f;
            DispenseParamSH.dispenseOutSpeed = 100f;
            DispenseParamSH.pAxisVal = Enumerable.Repeat(50f, DispenseParamSH.channelCount).ToArray();
            DispenseParamSH.dispenseDelay = 1000;
            DispenseParamSH.isKnockWall = false;
            DispenseParamSH.knockDirection = 1;
            DispenseParamSH.knockWellzAxisVal = 2f;
            DispenseParamSH.knockWellxOryAxisVal = 2f;
            DispenseParamSH.knockSpeed = 100f;
            DispenseParamSH.knockWallDelay = 1000;
            DispenseParamSH.mixCount = 3;
            DispenseParamSH.mixvolume = 50f;
            DispenseParamSH.yChannelGapVal = 9f;
            // This array holds one gap between each pair of neighbouring channels, so it has
            // TipNum - 1 entries; 8 tips give 7 gaps of 9. Enumerable.Repeat throws on a negative
            // count, so TipNum must be at least 1 here. The grid handler clamps the count with
            // Math.Max instead.
            DispenseParamSH.yChannelUnequalGapVal = Enumerable.Repeat(9f, axesCOntrl.card.TipNum - 1).ToArray();
            DispenseParamSH.mixAspiratePositionValue = 2;
            DispenseParamSH.mixDispensePositionValue = 1;
            DispenseParamSH.mixAspirateDistance = 3f;
            DispenseParamSH.mixDispenseDistance = 3f;
            DispenseParamSH.mixzAxisVal = 145f;
            DispenseParamSH.wellzAxisVal = 140f;
            DispenseParamSH.wellBottomzAxisVal = 160f;
            DispenseParamSH.surveyInitzVal = 130f;
            DispenseParamSH.surveyMaxzVal = 150f;
            DispenseParamSH.surveySpeed = 10f;
            DispenseParamSH.surveyRetryCount = 3;
            DispenseParamSH.surveyCoefficient = 10;
            DispenseParamSH.surveyFailHandleType = 1;
            DispenseParamSH.sectionalArea = 33.2f;
            DispenseParamSH.isMixFollowup = false;
            DispenseParamSH.followupSpeed = 10f;
            DispenseParamSH.followupDistance = 5f;
            DispenseParamSH.isMultiPointDispense = false;
            // The three per-point dispense offset arrays below take their length from
            // multiPointDispenseCount, giving four entries each.
            DispenseParamSH.multiPointDispenseCount = 4;
            DispenseParamSH.xAxisDispenseOffsetVal = Enumerable.Repeat(50f, DispenseParamSH.multiPointDispenseCount).ToArray();
            DispenseParamSH.yAxisDispenseOffsetVal = Enumerable.Repeat(50f, DispenseParamSH.multiPointDispenseCount).ToArray();
            DispenseParamSH.zAxisDispenseOffsetVal = Enumerable.Repeat(0f, DispenseParamSH.multiPointDispenseCount).ToArray();
            DispenseParamSH.wellDiameter = 14f;
            DispenseParamSH.isMultiPointMix = true;
            // The SH defaults use +50 for both the aspirate and the dispense X/Y offsets, while
            // the single-channel set uses -50 for the dispense offsets. The grid handler repeats
            // the same values for each set.
            DispenseParamSH.multiPointMixCount = 1;
            DispenseParamSH.multiPointMixAspirateXAxisOffsetVal = Enumerable.Repeat(50f, DispenseParamSH.multiPointMixCount).ToArray();
            DispenseParamSH.multiPointMixAspirateYAxisOffsetVal = Enumerable.Repeat(50f, DispenseParamSH.multiPointMixCount).ToArray();
            DispenseParamSH.multiPointMixDispenseXAxisOffsetVal = Enumerable.Repeat(50f, DispenseParamSH.multiPointMixCount).ToArray();
            DispenseParamSH.multiPointMixDispenseYAxisOffsetVal = Enumerable.Repeat(50f, DispenseParamSH.multiPointMixCount).ToArray();
            DispenseParamSH.multiPointMixAspiratePositionValue = Enumerable.Repeat(2, DispenseParamSH.multiPointMixCount).ToArray();
            DispenseParamSH.multiPointMixAspirateDistance = Enumerable.Repeat(1f, DispenseParamSH.multiPointMixCount).ToArray();
            DispenseParamSH.multiPointMixAspirateSpeed = Enumerable.Repeat(1000f, DispenseParamSH.multiPointMixCount).ToArray();
            DispenseParamSH.multiPointMixDispensePositionValue = Enumerable.Repeat(1, DispenseParamSH.multiPointMixCount).ToArray();
            DispenseParamSH.multiPointMixDispenseDistance = Enumerable.Repeat(1f, DispenseParamSH.multiPointMixCount).ToArray();
            DispenseParamSH.multiPointMixDispenseSpeed = Enumerable.Repeat(1000f, DispenseParamSH.multiPointMixCount).ToArray();
            DispenseParamSH.isCheckDispense = true;
            DispenseParamSH.isCheckDispenseBlock = false;
            DispenseParamSH.isCheckDispenseEmpty = false;
            // These thresholds are per channel and sized to channelCount. They are reset to 5 and
            // 350 whenever channelCount changes.
            DispenseParamSH.dispenseEmptyThreshhold = Enumerable.Repeat(5, DispenseParamSH.channelCount).ToArray();
            DispenseParamSH.dispenseBlockThreshhold = Enumerable.Repeat(350, DispenseParamSH.channelCount).ToArray();

            // The ADPStructure decides which parameter set is shown and edited. The same three-way
            // choice is repeated in the dispense, loop and parse handlers, and all four must stay in
            // step.
            if (MethodAction.Instance.ADPStructure == ADPStructureType.WH_Basic)
            {
                PropertyGrdid_DispenseParam.SelectedObject = DispenseParamWH;
            }
            else if (MethodAction.Instance.ADPStructure == ADPStructureType.SH96wellAxis || MethodAction.Instance.ADPStructure == ADPStructureType.SH_Basic)
            {
                PropertyGrdid_DispenseParam.SelectedObject = DispenseParamSH;
            }
            else
            {
                PropertyGrdid_DispenseParam.SelectedObject = DispenseParam;
            }
        }

        /// <summary>
        /// 分液参数
        /// </summary>
        public DispenseMParam DispenseParam
        {
            // The setter does not refresh the grid. After assigning a new object, callers set
            // SelectedObject to null and then back again, as ParseBtn_Click does.
            set { dispenseParam = value; }
            get { return dispenseParam; }
        }

        /// <summary>
        /// 分液参数
        /// </summary>
        public DispenseMParamWH DispenseParamWH
        {
            set { dispenseParamWH = value; }
            get { return dispenseParamWH; }
        }

        /// <summary>
        /// 分液参数
        /// </summary>
        public DispenseMParamSH DispenseParamSH
        {
            set { dispenseParamSH = value; }
            get { return dispenseParamSH; }
        }

        public PosChoice posChoice
        {
            set { _posChoice = value; }
            get { return _posChoice; }
        }

        /// <summary>
        /// Polled by the loop task only at the start of each cycle. Setting it does not interrupt a
        /// Dispense or Home call that is already running; the loop ends once that cycle finishes.
        /// </summary>
        public bool IsStop
        {
            get { return _isStop; }
            set
            {
                _isStop = value;
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs o)
        {
            
        }

        /// <summary>
        /// Runs one dispense with the set chosen by ADPStructure. StartNew moves the blocking
        /// driver call onto the thread pool so the window stays responsive. The await resumes on
        /// the UI thread, so the dialogs below are shown from there. This handler does not check
        /// repeatTask, so it can start while a loop is running.
        /// </summary>
        private async void btnDispense_Click(object sender, RoutedEventArgs e)
        {
            // The closure overwrites this result inside the task, and it is read after the await.
            // A ResultType other than the three tested below shows no message.
            HxResult result = new HxResult();
            await Task.Factory.StartNew(() =>
            {
                if (MethodAction.Instance.ADPStructure == ADPStructureType.WH_Basic)
                {
                    result = MethodAction.Instance.Dispense(DispenseParamWH);
                }
                else if (MethodAction.Instance.ADPStructure == ADPStructureType.SH96wellAxis || MethodAction.Instance.ADPStructure == ADPStructureType.SH_Basic)
                {
                    result = MethodAction.Instance.Dispense(DispenseParamSH);
                }
                else
                {
                    result = MethodAction.Instance.Dispense(DispenseParam);
                }
            });

            if (result.Result == ResultType.Success)
            {
                MessageBox_HX.ShowDialog("动作完成", "提示", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.Cancel)
            {
                MessageBox_HX.ShowDialog("已取消动作", "提示", EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.Failed)
            {
                // AlarmInfo is appended directly to the failure text so the driver's alarm detail
                // is shown to the operator.
                MessageBox_HX.ShowDialog("动作失败" + result.AlarmInfo, "提示", EMessageBoxButton_HX.OK);
            }
        }

        /// <summary>
        /// Holds the running loop so btnLoop_Click can refuse to start a second one. It stays set
        /// after the loop ends and is checked through IsCompleted.
        /// </summary>
        private Task repeatTask;

        /// <summary>
        /// Starts an endless dispense-then-home loop on a worker task, which ends when IsStop is
        /// set or when either step does not return Success. The ADPStructure choice is made again
        /// in every cycle, so the set that runs is read fresh each time. A grid edit made during
        /// the loop takes effect from the next cycle.
        /// </summary>
        private void btnLoop_Click(object sender, RoutedEventArgs o)
        {
            // Only one loop may run at a time. Pressing the button again while the task is
            // unfinished does nothing.
            if (repeatTask != null && !repeatTask.IsCompleted)
            {
                return;
            }
            HxResult result;
            // The flag must be cleared before the task starts. Otherwise a stop pressed during an
            // earlier loop would end the new loop before its first cycle.
            IsStop = false;
            result = new HxResult();
            repeatTask = Task.Factory.StartNew(() =>
            {
                while (!IsStop)
                {
                    if (MethodAction.Instance.ADPStructure == ADPStructureType.WH_Basic)
                    {
                        result = MethodAction.Instance.Dispense(DispenseParamWH);
                    }
                    else if (MethodAction.Instance.ADPStructure == ADPStructureType.SH96wellAxis || MethodAction.Instance.ADPStructure == ADPStructureType.SH_Basic)
                    {
                        result = MethodAction.Instance.Dispense(DispenseParamSH);
                    }
                    else
                    {
                        result = MethodAction.Instance.Dispense(DispenseParam);
                    }
                    // Any non-success result, including Cancel from a stop or pause interrupt,
                    // shows a dialog from the worker thread and ends the task. After that,
                    // repeatTask.IsCompleted becomes true and the loop can be started again.
                    if (result.Result != ResultType.Success)
                    {
                        MessageBox_HX.ShowDialog("分液失败", "提示", EMessageBoxButton_HX.OK);
                        return;
                    }

                    // A new homing parameter object is built each cycle with fixed coordinates
                    // (100, 100, 50). Its other fields keep HomeMParam's defaults.
                    HomeMParam homeParam = new HomeMParam();
                    homeParam.xAxisVal = 100f;
                    homeParam.yAxisVal = 100f;
                    homeParam.zAxisVal = 50f;
                    result = MethodAction.Instance.Home(homeParam);
                    if (result.Result != ResultType.Success)
                    {
                        MessageBox_HX.ShowDialog("动作失败", "提示", EMessageBoxButton_HX.OK);
                        return;
                    }
                }
            });
        }

        /// <summary>
        /// Only raises the flag polled by the loop. Unlike StopBtn_Click, it sends no Interrupt, so
        /// the current cycle runs to its end.
        /// </summary>
        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            IsStop = true;
        }

        /// <summary>
        /// The button's own label stores the pause state. One label sends Interrupt with code 1 and
        /// switches to the other label; the other label sends code 2 and switches back. The label
        /// strings compared here and in StopBtn_Click must stay identical to the ones assigned, or
        /// the toggle stops working.
        /// </summary>
        private  void PauseBtn_Click(object sender, RoutedEventArgs o)
        {
            bool isImmediatelyPause = false;
            // IsChecked is a nullable bool, so the indeterminate state (null) counts as not
            // checked.
            isImmediatelyPause = chkIsImmediatelyPause.IsChecked == null ? false : (bool)chkIsImmediatelyPause.IsChecked;
            if (PauseBtn.Content.ToString() == "是 否 暂停")
            {
                //暂停按钮
                MethodAction.Instance.Interrupt(1, isImmediatelyPause, 30);
                PauseBtn.Content = "暂 停 取 消";
            }
            else
            {
                //回复暂停
                MethodAction.Instance.Interrupt(2, false, 30);
                PauseBtn.Content = "是 否 暂停";
            }
        }

        /// <summary>
        /// Sends Interrupt with code 3. It then resets the pause label, so the next press of
        /// PauseBtn sends code 1 again instead of code 2.
        /// </summary>
        private void StopBtn_Click(object sender, RoutedEventArgs o)
        {
            MethodAction.Instance.Interrupt(3, false, 30);
            if (PauseBtn.Content.ToString() == "暂 停 取 消")
            {
                PauseBtn.Content = "是 否 暂停";
            }
        }

        /// <summary>
        /// Reacts to grid edits of the count fields, which the grid matches by DisplayName. Each
        /// branch rebuilds the dependent arrays to the new length and then sets SelectedObject to
        /// null and back. Rebinding this way makes the grid recreate its rows for the new array
        /// lengths. Edits to other properties fall through with no action.
        /// </summary>
        private void PropertyGrdid_DispenseParam_PropertyValueChanged(object sender, System.Windows.Controls.WpfPropertyGrid.PropertyValueChangedEventArgs e)
        {
            if (e.Property.DisplayName == "channelCount")
            {
                if (MethodAction.Instance.ADPStructure == ADPStructureType.WH_Basic)
                {
                    // In the WH set, the new arrays are left at their zero defaults, so channel
                    // ids, Z and P values must be entered again after the count changes.
                    DispenseParamWH.channelId = new int[DispenseParamWH.channelCount];
                    DispenseParamWH.zAxisVal = new float[DispenseParamWH.channelCount];
                    DispenseParamWH.pAxisVal = new float[DispenseParamWH.channelCount];
                    PropertyGrdid_DispenseParam.SelectedObject = null;
                    PropertyGrdid_DispenseParam.SelectedObject = DispenseParamWH;
                }
                else if (MethodAction.Instance.ADPStructure == ADPStructureType.SH96wellAxis || MethodAction.Instance.ADPStructure == ADPStructureType.SH_Basic)
                {
                    // Example for the SH set: changing channelCount from 8 to 4 gives channelId
                    // [1,2,3,4] and four copies of the old first Z and P values, while both
                    // threshold arrays reset to 5 and 350. The Length > 0 tests choose 0f as the
                    // fill value when the old array is empty.
                    DispenseParamSH.channelId = Enumerable.Range(1, DispenseParamSH.channelCount).ToArray();
                    DispenseParamSH.zAxisVal = Enumerable.Repeat(DispenseParamSH.zAxisVal.Length > 0 ? DispenseParamSH.zAxisVal[0] : 0f, DispenseParamSH.channelCount).ToArray();
                    DispenseParamSH.pAxisVal = Enumerable.Repeat(DispenseParamSH.pAxisVal.Length > 0 ? DispenseParamSH.pAxisVal[0] : 0f, DispenseParamSH.channelCount).ToArray();
                    // There is one gap fewer than there are channels. Math.Max keeps the count at
                    // 0 when channelCount is 0, because Enumerable.Repeat would throw on -1. When
                    // no old gap exists, yChannelGapVal is used to fill the array.
                    DispenseParamSH.yChannelUnequalGapVal = Enumerable.Repeat(DispenseParamSH.yChannelUnequalGapVal.Length > 0 ? DispenseParamSH.yChannelUnequalGapVal[0] : DispenseParamSH.yChannelGapVal, Math.Max(0, DispenseParamSH.channelCount - 1)).ToArray();
                    DispenseParamSH.dispenseEmptyThreshhold = Enumerable.Repeat(5, DispenseParamSH.channelCount).ToArray();
                    DispenseParamSH.dispenseBlockThreshhold = Enumerable.Repeat(350, DispenseParamSH.channelCount).ToArray();
                    PropertyGrdid_DispenseParam.SelectedObject = null;
                    PropertyGrdid_DispenseParam.SelectedObject = DispenseParamSH;
                }
            }
            else if (e.Property.DisplayName == "multiPointMixCount")
            {//多点混匀
                // This branch resizes the single-channel set only when the structure is
                // XYZ_Except1. Every entry returns to its default, so per-point values edited
                // earlier are discarded.
                if (MethodAction.Instance.ADPStructure == ADPStructureType.XYZ_Except1)
                {
                    DispenseParam.multiPointMixAspirateXAxisOffsetVal = Enumerable.Repeat(50f, DispenseParam.multiPointMixCount).ToArray();
                    DispenseParam.multiPointMixAspirateYAxisOffsetVal = Enumerable.Repeat(50f, DispenseParam.multiPointMixCount).ToArray();
                    DispenseParam.multiPointMixDispenseXAxisOffsetVal = Enumerable.Repeat(-50f, DispenseParam.multiPointMixCount).ToArray();
                    DispenseParam.multiPointMixDispenseYAxisOffsetVal = Enumerable.Repeat(-50f, DispenseParam.multiPointMixCount).ToArray();
                    DispenseParam.multiPointMixAspiratePositionValue = Enumerable.Repeat(2, DispenseParam.multiPointMixCount).ToArray();
                    DispenseParam.multiPointMixAspirateDistance = Enumerable.Repeat(2f, DispenseParam.multiPointMixCount).ToArray();
                    DispenseParam.multiPointMixAspirateSpeed = Enumerable.Repeat(100f, DispenseParam.multiPointMixCount).ToArray();
                    DispenseParam.multiPointMixDispensePositionValue = Enumerable.Repeat(1, DispenseParam.multiPointMixCount).ToArray();
                    DispenseParam.multiPointMixDispenseDistance = Enumerable.Repeat(2f, DispenseParam.multiPointMixCount).ToArray();
                    DispenseParam.multiPointMixDispenseSpeed = Enumerable.Repeat(100f, DispenseParam.multiPointMixCount).ToArray();
                    PropertyGrdid_DispenseParam.SelectedObject = null;
                    PropertyGrdid_DispenseParam.SelectedObject = DispenseParam;
                }
                else if (MethodAction.Instance.ADPStructure == ADPStructureType.SH96wellAxis || MethodAction.Instance.ADPStructure == ADPStructureType.SH_Basic)
                {
                    // The SH set is rebuilt with its own defaults, which use +50 dispense offsets
                    // and speeds of 1000. Earlier edits are discarded here as well.
                    DispenseParamSH.multiPointMixAspirateXAxisOffsetVal = Enumerable.Repeat(50f, DispenseParamSH.multiPointMixCount).ToArray();
                    DispenseParamSH.multiPointMixAspirateYAxisOffsetVal = Enumerable.Repeat(50f, DispenseParamSH.multiPointMixCount).ToArray();
                    DispenseParamSH.multiPointMixDispenseXAxisOffsetVal = Enumerable.Repeat(50f, DispenseParamSH.multiPointMixCount).ToArray();
                    DispenseParamSH.multiPointMixDispenseYAxisOffsetVal = Enumerable.Repeat(50f, DispenseParamSH.multiPointMixCount).ToArray();
                    DispenseParamSH.multiPointMixAspiratePositionValue = Enumerable.Repeat(2, DispenseParamSH.multiPointMixCount).ToArray();
                    DispenseParamSH.multiPointMixAspirateDistance = Enumerable.Repeat(1f, DispenseParamSH.multiPointMixCount).ToArray();
                    DispenseParamSH.multiPointMixAspirateSpeed = Enumerable.Repeat(1000f, DispenseParamSH.multiPointMixCount).ToArray();
                    DispenseParamSH.multiPointMixDispensePositionValue = Enumerable.Repeat(1, DispenseParamSH.multiPointMixCount).ToArray();
                    DispenseParamSH.multiPointMixDispenseDistance = Enumerable.Repeat(1f, DispenseParamSH.multiPointMixCount).ToArray();
                    DispenseParamSH.multiPointMixDispenseSpeed = Enumerable.Repeat(1000f, DispenseParamSH.multiPointMixCount).ToArray();
                    PropertyGrdid_DispenseParam.SelectedObject = null;
                    PropertyGrdid_DispenseParam.SelectedObject = DispenseParamSH;
                }
            }
        }

        /// <summary>
        /// Reads all the text in the rich text box and hands it to GetParamByJsonStr, typed to the
        /// set that matches the current ADPStructure. When the helper returns null, a mismatch
        /// message is shown and the current set is kept. Otherwise the set is replaced and the grid
        /// is rebound.
        /// </summary>
        private void ParseBtn_Click(object sender, RoutedEventArgs o)
        {
            //解析text文本
            TextRange textRange = new TextRange(txtJsonStr.Document.ContentStart, txtJsonStr.Document.ContentEnd);
            if (MethodAction.Instance.ADPStructure == ADPStructureType.WH_Basic)
            {
                DispenseMParamWH curDispenseParamWH = DriverLibrary.UtilityHelper.GetParamByJsonStr<DispenseMParamWH>(textRange.Text);
                if (curDispenseParamWH == null)
                {
                    MessageBox_HX.ShowDialog("参数加载不匹配请检查后再进行动作", "提示", EMessageBoxButton_HX.OK);
                }
                else
                {
                    // The parsed object replaces the set entirely, so grid edits made before
                    // parsing are lost. Later dispenses and loop cycles use the new object,
                    // because they read it through the property.
                    DispenseParamWH = curDispenseParamWH;
                    PropertyGrdid_DispenseParam.SelectedObject = null;
                    PropertyGrdid_DispenseParam.SelectedObject = DispenseParamWH;
                    MessageBox_HX.ShowDialog("参数加载完成", "提示", EMessageBoxButton_HX.OK);
                }
            }
            else
                if (MethodAction.Instance.ADPStructure == ADPStructureType.SH96wellAxis || MethodAction.Instance.ADPStructure == ADPStructureType.SH_Basic)
            {
                DispenseMParamSH curDispenseParamSH = DriverLibrary.UtilityHelper.GetParamByJsonStr<DispenseMParamSH>(textRange.Text);
                if (curDispenseParamSH == null)
                {
                    MessageBox_HX.ShowDialog("参数加载不匹配请检查后再进行动作", "提示", EMessageBoxButton_HX.OK);
                }
                else
                {
                    DispenseParamSH = curDispenseParamSH;
                    PropertyGrdid_DispenseParam.SelectedObject = null;
                    PropertyGrdid_DispenseParam.SelectedObject = DispenseParamSH;
                    MessageBox_HX.ShowDialog("参数加载完成", "提示", EMessageBoxButton_HX.OK);
                }
            }
            else
            {
                DispenseMParam curDispenseParam = DriverLibrary.UtilityHelper.GetParamByJsonStr<DispenseMParam>(textRange.Text);
                if (curDispenseParam == null)
                {
                    MessageBox_HX.ShowDialog("参数加载不匹配请检查后再进行动作", "提示", EMessageBoxButton_HX.OK);
                }
                else
                {
                    DispenseParam = curDispenseParam;
                    PropertyGrdid_DispenseParam.SelectedObject = null;
                    PropertyGrdid_DispenseParam.SelectedObject = DispenseParam;
                    MessageBox_HX.ShowDialog("参数加载完成", "提示", EMessageBoxButton_HX.OK);
                }
            }
        }
    }
}
