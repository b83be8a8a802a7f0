/*
 * Runs a calibration screen for a multi-axis arm and a gripper. The constructor wires the button
 * handlers. It then loads saved verification results or, if there are none, the raw plate and tip
 * settings, subscribes to machine status and MessageManager messages, and binds the view to
 * itself. Clicks drive the hardware through Ctrl and the ControlInterface singleton, and messages
 * come back through RecieveChanged to refresh the position boxes and the grab buttons. The static
 * DevCal field holds the most recently constructed instance, and both RecieveChanged and
 * btnClose_Click act on that instance rather than on this one.
 */
#pragma warning disable 1591

namespace DriverTest.UIView
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using PropertyChanged;
    using MahApps.Metro.Controls;
    using MahApps.Metro.Controls.Dialogs;
    using HxFxLib;
    using DriverLib;
    using DriverLib.Engine;
    using System.Windows.Media.Media3D;
    using Newtonsoft.Json;
    using System.Linq;

    /// <summary>
    /// DeviceCalibration.xaml 的交互逻辑
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public partial class DeviceCalibrationHXFX : UserControl
    {
        /// <summary>
        /// windows弹窗
        /// </summary>
        public static DeviceCalibrationHXFX DevCal;
        
        /// <summary>
        /// 初始化页面
        /// </summary>
        public void InitPage()
        {
            // Creates twelve rows whose Index runs from 1 to 12 (i + 1), so the first row shows 1
            // rather than 0.
            for (int i = 0; i < 12; i++)
            {
                ListPlateResult.Add(new PlateWorkStatus { Index = i + 1 });
            }
            // This binding lasts only until the constructor loads saved data, which rebinds the
            // list view to the loaded list.
            listviewPlate.ItemsSource = ListPlateResult;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public DeviceCalibrationHXFX()
        {
            // InitializeComponent has to come before HookUpEvents, because every handler is
            // attached to a named control that it creates.
            InitializeComponent();
            // A second instance built later takes over DevCal, so messages and the close button
            // then follow the newer screen.
            DevCal = this;
            HookUpEvents();
            // DevSet has to be assigned before the message subscription below, because
            // RecieveChanged reads zdoName and the axis names from it.
            DevSet = DeviceManager.getInstance().DevsSettings;
            InitPage();
            MessageManager.getInstance().MessageEvent += RecieveChanged;
            // When saved calibration data loads, the raw-part check and the retry dialog are
            // skipped entirely.
            if (DataAccess.LoadCalibrationData())
            {
                // These assignments replace the twelve-row list built in InitPage. The list view
                // is then bound to the loaded list.
                ListPlateResult = DataAccess.calibrationInfo.verificationInfo.ListPlateResult;
                ResearchReport = DataAccess.calibrationInfo.verificationInfo.ResearchReport;
                ListBebelish = DataAccess.calibrationInfo.verificationInfo.ListBebelish;
                ResultByTen = DataAccess.calibrationInfo.verificationInfo.ResultByTen;
                listviewPlate.ItemsSource = ListPlateResult;
            }
            else
            {
                // The || short-circuits. If CheckRawStorager reports missing parts,
                // LoadRawStorager is not tried here. Otherwise it is tried once, and the dialog
                // appears only if it returns false; missingParts is then empty, so the dialog
                // shows just the error and the retry question.
                if (CheckRawStorager(out string missingParts) || !LoadRawStorager())
                {
                    var result = NewMessageBox.ShowOkCancel($"获取原始件信息出错！\r\n{missingParts}\r\n\r\n是否重试?","自动加载原始工件失败");
                    if (result == MessageBoxResult.OK)
                    {
                        // A retry calls LoadRawStorager only once more. A second failure shows a
                        // message and construction carries on without the raw plate data.
                        if (!LoadRawStorager())
                        {
                            NewMessageBox.Show("获取原始件信息出错！请检查硬件是否断开连接","加载原始工件失败");
                        }
                    }
                }
            }
            // The machine is chosen by indexing HX_MachineList with MachineIndex_HX, and its
            // status events go to OnMachineStatusEvent_HX.
            StaticDevManager.HX_MachineList[DeveiceInstance_HX.Ins_HX.MachineIndex_HX].MachiBase.OnMachineStatusEvent += OnMachineStatusEvent_HX;

            DeveiceInstance_HX.Ins_HX.isAddHandleLog_HX = true; /// 开启命令发送监听

            // All four of these panels start collapsed.
            VisualGrid_HX.Visibility = Visibility.Collapsed;
            VisualSensor_HX.Visibility = Visibility.Collapsed;
            VisualMotor_HX.Visibility = Visibility.Collapsed;
            PnlCommonFunction_HX.Visibility = Visibility.Collapsed;

            // DataContext is set last, so bindings first resolve against this instance after the
            // lists above are in place.
            DataContext = this;
        }

        #region 事件绑定
        /// <summary>
        /// 绑定界面控件事件
        /// </summary>
        private void HookUpEvents()
        {
            Loaded += UserControl_Loaded;
            // A new CancelEventArgs is made for each unload, so a Cancel set by
            // ConfigCompForm_Closing has no effect on the unload.
            Unloaded += (s, e) => ConfigCompForm_Closing(s, new System.ComponentModel.CancelEventArgs());

            btnClose.Click += btnClose_Click;
            idBtnMethodTest.Click += ButtonMethod_Click;
            chkDebugMode.Checked += chkDebugMode_Checked;
            chkDebugMode.Unchecked += chkDebugMode_Unchecked;
            btnSetGlobalSpeed.Click += btnSetGlobalSpeed_Click;
            btnConnect.Click += btnConnect_Click;
            listviewPlate.SelectionChanged += listviewPlate_SelectionChanged;
            idArmComboBox.SelectionChanged += idArmComboBox_SelectionChanged;
            idBtnMoveTo.Click += idBtnMoveTo_Click;
            // Several handler names do not match their buttons. For example, idBtnEdit runs
            // button11_Click and idBtnCheckAndApply runs idBtnLiqTrackInitChk_Click, so follow
            // this table when tracing a button.
            idBtnEdit.Click += button11_Click;
            idBtnTeach.Click += idBtnTeach_Click;
            idBtnCalculate.Click += idBtnCalculate_Click;
            idBtnCheckAndApply.Click += idBtnLiqTrackInitChk_Click;
            head.SelectionChanged += head_SelectionChanged;
            channel.SelectionChanged += MachineConfigName_OnSelectionChanged;
            chkIsContinuouslyJog.Unchecked += chkIsContinuouslyJog_Unchecked;

            // Each jog button gets a click handler: a click steps the arm by the step box.
            Button[] armJogButtons = { idBtnZUp, idBtnUpRight, idBtnAspirate, idBtnDispense, idBtnAddLiquid, idBtnXLeft, idBtnXRight, idBtnLeftDown, idBtnZDown };
            // ArmJogButton_Click reads the axis and direction from the clicked button's Tag, which
            // lets one handler serve all nine buttons.
            foreach (Button button in armJogButtons)
            {
                button.Click += ArmJogButton_Click;
            }

            idBtnTipEmpty.Click += btnATipEmpty_Click;
            idBtnCheckTip.Click += btnCheckTip_Click;
            idBtnDropDiti.Click += btnDropDiti_Click;
            idBtnXYZMove.Click += btnXYZMovep;
            idBtnXYZPause.Click += idBtnXYZPause_Click;
            idBtnXYZStop.Click += idBtnXYZStop_Click;
            idBtnXYZHome.Click += btnXYZHome_Click;
            idBtnTest.Click += idBtnTipTest_Click;
            idBtnTestTips.Click += idBtnTestTips_Click;

            // These six grab buttons each trigger one OneMove call per click.
            Button[] grabJogButtons = { idBtnGrabUp, idBtnGrabBack, idBtnGrabLeft, idBtnGrabRight, idBtnGrabForward, idBtnGrabDown };
            foreach (Button button in grabJogButtons)
            {
                button.Click += OneMove;
            }

            // For these four buttons, a left-button press runs jog_Click and the release runs
            // btnStop_Click. Preview events are used so both arrive before any Click handling.
            Button[] grabHoldButtons = { idBtnGrabClose, idBtnGrabOpen, idBtnGrabCWRotate, idBtnGrabCCWRotate };
            foreach (Button button in grabHoldButtons)
            {
                button.PreviewMouseLeftButtonDown += jog_Click;
                button.PreviewMouseLeftButtonUp += btnStop_Click;
            }

            idBtnGrabMove.Click += idBtnMoveGripper_Click;
            idBtnGrabPause.Click += BtnPumpPause_Click;
            idBtnGrabStop.Click += idBtnStop_Click;
            // idBtnTest_Home is handled by Button_Click_23. The homing loop is in
            // idBtnTest_SetSpeed_Click, which is attached to idBtnTest_SetSpeed.
            idBtnTest_Home.Click += Button_Click_23;
            idBtnTest_SetSpeed.Click += idBtnTest_SetSpeed_Click;
            idBtnTest_Move.Click += idBtnTest_Move_Click;
            // BtnStop_Click here and btnStop_Click on the hold buttons differ only in case and are
            // separate methods.
            idBtnTest_Stop.Click += BtnStop_Click;
            idBtnTestGripper.Click += GripperCheckButton_Click;
            idBtnTestChoice.Click += Button_Test_Click;
            idBtnTestLiqDet.Click += Button_Click;
            idBtnTestTip.Click += idBtnTestTip_Click;
            idBtnTestGrabRotateHome.Click += idBtnGripGrabRotateHome_Click;
            idBtnTestGrabRotateMove.Click += idBtnTestGrabRotateMove_Click;
            idBtnTestGrabGripMove.Click += btnMovegripper_Click;
        }
        #endregion

        /// <summary>
        /// Holds exactly one entry. LoadRawStorager overwrites that entry with RawConfigGuid and
        /// passes the collection to PlateLoadCommand.
        /// </summary>
        private readonly ObservableCollection<string> guids = new ObservableCollection<string>() { Guid.Empty.ToString() };

        /// <summary>
        /// 加载原始物体信息，用于空值检测校准
        /// </summary>
        /// <returns></returns>
        public bool LoadRawStorager()
        {
            // Element 0 is replaced on every call, so the collection stays at one element.
            guids[0] = ControlInterface.GetInstance().RawConfigGuid;
            var plrList = new List<PlateloadingInfo>();
            plrList.AddRange(SoftwareConfigHelper.GetInstance().NormalGripper.Values);
            // The raw plate is the NormalGripper entry whose guid equals RawPlateGuid. If none
            // matches, the method returns false before loading anything or setting any plate info.
            var plorInfo = plrList.FirstOrDefault(plr => plr.guid == ControlInterface.GetInstance().RawPlateGuid);
            if(plorInfo is null)
            {
                return false;
            }
            // Dispatcher.Invoke runs PlateLoadCommand on the UI thread and blocks the caller until
            // it finishes. Its return value and out value are not read.
            Application.Current.Dispatcher.Invoke(() =>
            { 
                var loaded = Calculater.PlateLoadCommand(plrList, guids, out var _);
            });
            // The same plate info is given to both ClibrationCalTip and Calculater, first as the
            // raw plate and then as the standard plate.
            ClibrationCalTip.SetRawPlateInfo(plorInfo);
            Calculater.RawPlateInfo = plorInfo;

            ClibrationCalTip.SetStandPlateInfo(plorInfo);
            Calculater.StandPlateInfo = plorInfo;

            return true;
        }
        /// <summary>
        /// 检查是否选中了原始件
        /// </summary>
        /// <returns>返回缺少的部件名称</returns>
        private bool CheckRawStorager(out string missingParts)
        {
            List<string> MissingRawStorager = new List<string>();
            string RawConfigGuid = ControlInterface.GetInstance().RawConfigGuid;
            if (String.IsNullOrEmpty(RawConfigGuid))
                MissingRawStorager.Add("枪头类型");
            string RawPlateGuid = ControlInterface.GetInstance().RawPlateGuid;
            if (String.IsNullOrEmpty(RawPlateGuid))
                MissingRawStorager.Add("用于校准的输液板");
            // Builds a bulleted list from the names. If both GUIDs are empty, the text is "* " +
            // first name + "\r\n* " + second name; if neither is empty, it is an empty string.
            missingParts = MissingRawStorager.Count > 0 ? "* " + string.Join("\r\n* ", MissingRawStorager) : string.Empty;
            // Returns true when something is missing, which is the opposite of a success flag; the
            // constructor loads the raw parts only when nothing is missing, and offers a retry when
            // something is missing or that load fails.
            return MissingRawStorager.Count > 0;
        }

        /// <summary>
        /// 设备控制类
        /// </summary>
        public HXFXInterface Ctrl
        {
            get
            {
                // Performs a plain cast. If _CtrlInterface holds another type, the cast throws
                // InvalidCastException; if it is null, Ctrl is null.
                return (HXFXInterface)_CtrlInterface;
            }
        }

        /// <summary>
        /// 实验报告内容
        /// </summary>
        public string ResearchReport;

        /// <summary>
        /// 平板接收到的信息处理
        /// </summary>
        /// <param name="msg"></param>
        public async void RecieveChanged(MessageManager.MessageInfo msg)
        {
            // Uses the static DevCal instance (the screen made last) and not this one, so messages
            // are ignored whenever that instance is hidden.
            if (!DevCal.IsVisible) return;
            // Handles four message kinds, and any other cmd value falls through the switch with no
            // effect.
            switch (msg.cmd)
            {
                case MessageManager.CMD.MotionProgress:
                    // Reads every axis position. Each value equal to DeviceInvalid adds that
                    // axis's zdoName and a line break to errstr; for example, an invalid pos[1]
                    // adds zdoName[1]. Any entry shows the error box and sets the control status
                    // to Stopping instead of updating the boxes.
                    var pos = await Ctrl.CustomGetPosition();
                    string errstr = "";
                    for (int i = 0; i < pos.Length; i++)
                        if (pos[i] == _StaticConfig.DeviceInvalid)
                            errstr += DevSet.zdoName[i] + "\r\n";
                    if (!string.IsNullOrEmpty(errstr))
                    {
                        NewMessageBox.Show(errstr + "端口异常，机械臂无法运动到指定位置，请检查是否有任何机械碰撞，并尝试先断开连接再重新连接！", "路径规划失败");
                        ControlInterface.GetInstance().StateEventArgs.ControlStatus = EnumControlStatus.Stopping;
                    }
                    else
                    {
                        Dispatcher.Invoke(() =>
                        {
                            // The assignment inside TryParse first writes the raw text. If that
                            // text parses, it is rewritten with two decimals, so 12.3456 becomes
                            // "12.35". Only pos[0] to pos[3] are shown, but the invalid check
                            // above covers every element.
                            if (double.TryParse(tbXCurPos.Text = pos[0].ToString(), out double _pos))
                            {
                                tbXCurPos.Text = _pos.ToString("F2");
                            }
                            if (double.TryParse(tbYCurPos.Text = pos[1].ToString(), out _pos))
                            {
                                tbYCurPos.Text = _pos.ToString("F2");
                            }
                            if (double.TryParse(tbZCurPos.Text = pos[2].ToString(), out _pos))
                            {
                                tbZCurPos.Text = _pos.ToString("F2");
                            }
                            if (double.TryParse(tbDCurPos.Text = pos[3].ToString(), out _pos))
                            {
                                tbDCurPos.Text = _pos.ToString("F2");
                            }
                        });
                        // The pause happens after the UI update, so it only delays the end of this
                        // handler.
                        await Task.Delay(100);
                    }
                    break;
                case MessageManager.CMD.RefreshGrabOperatePanel:
                    await Task.Delay(200);
                    // Dispatcher.Invoke returns as soon as the async lambda reaches its first
                    // await, so this case's break runs before the grab position arrives and the
                    // boxes are filled.
                    Dispatcher.Invoke(async () =>
                    {
                        var _pos = await Ctrl.CustomGetGrabPosition();
                        // A non-empty Item1 means the position could not be read while the axis
                        // moves. Otherwise, any coordinate equal to DeviceInvalid leaves its box
                        // empty (null).
                        if (!string.IsNullOrEmpty(_pos.Item1))
                        {
                            // errstr is the variable declared in the MotionProgress section.
                            // Switch sections share one scope, so it can be assigned here even
                            // though that section did not run.
                            errstr = string.IsNullOrEmpty(DevSet.grabName) ? "爪手" : DevSet.grabName;
                            NewMessageBox.Show(errstr + "轴运动中，无法获取坐标！");
                        }
                        else
                        {
                            tbGrabCurPos.Text = _pos.X == _StaticConfig.DeviceInvalid ? null : _pos.X.ToString("F2");
                            tbGrabYCurPos.Text = _pos.Y == _StaticConfig.DeviceInvalid ? null : _pos.Y.ToString("F2");
                            tbGrabZCurPos.Text = _pos.Z == _StaticConfig.DeviceInvalid ? null : _pos.Z.ToString("F2");
                            tbGrabRCurPos.Text = _pos.A == _StaticConfig.DeviceInvalid ? null : _pos.A.ToString("F2");
                        }
                    });
                    break;
                case MessageManager.CMD.RefreshGoodGrabButton:
                    await Task.Delay(200);
                    // The seven items of GetJointState are copied one to one into
                    // MotionStateEventArgs so that GetGrabAxisState can derive nullable X, Y and Z
                    // flags from them.
                    var t = await ControlInterface.GetInstance().GetJointState();
                    MotionStateEventArgs e = new MotionStateEventArgs()
                    {
                        PositiveLimitList = t.Item1,
                        NegativeLimitList = t.Item2,
                        StallAlarmList = t.Item3,
                        MissingStepAlarmList = t.Item4,
                        FollowingAlarmList = t.Item5,
                        RunningStateList = t.Item6,
                        AxisActualPositionList = t.Item7,
                    };
                    var succ = MotionStateEventArgs.GetGrabAxisState(e, out var _);
                    Dispatcher.Invoke(() =>
                    {
                        // Buttons change only when all three flags have values. Left and forward
                        // need both X and Y, right needs only X, back needs only Y, and up and
                        // down need Z.
                        if (succ.X.HasValue && succ.Y.HasValue && succ.Z.HasValue)
                        {
                            idBtnGrabLeft.IsEnabled = succ.Y.Value && succ.X.Value;
                            idBtnGrabRight.IsEnabled = succ.X.Value;
                            idBtnGrabBack.IsEnabled = succ.Y.Value;
                            idBtnGrabForward.IsEnabled = succ.Y.Value && succ.X.Value;
                            idBtnGrabUp.IsEnabled = succ.Z.Value;
                            idBtnGrabDown.IsEnabled = succ.Z.Value;
                        }
                        else
                        {
                            // Joins the configured axis names with "、" and uses default names
                            // where a name is empty. For example, XName "X", an empty YName and
                            // ZName "Z" give "X、爪手Y轴、Z".
                            errstr = string.IsNullOrEmpty(DevSet.XName) ? "爪手X轴" : DevSet.XName;
                            if (string.IsNullOrEmpty(errstr))
                                errstr = string.IsNullOrEmpty(DevSet.YName) ? "爪手Y轴" : DevSet.YName;
                            else
                                errstr += string.IsNullOrEmpty(DevSet.YName) ? "、爪手Y轴" : "、" + DevSet.YName;
                            if (string.IsNullOrEmpty(errstr))
                                errstr = string.IsNullOrEmpty(DevSet.ZName) ? "爪手Z轴" : DevSet.ZName;
                            else
                                errstr += string.IsNullOrEmpty(DevSet.ZName) ? "、爪手Z轴" : "、" + DevSet.ZName;
                            NewMessageBox.Show(errstr + "异常，无法重新获取状态！");
                        }
                    });
                    break;
                case MessageManager.CMD.RefreshArmAxisPosition:
                    // Null sender and args are accepted because RefreshArmAxisPosition does not
                    // read them.
                    RefreshArmAxisPosition(null, null);
                    break;
            }
        }
        #region 点击事件
        #region 采液平台
        /// <summary>
        /// 采液平台连接按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnConnect_Click(object sender, RoutedEventArgs e)
        {
            // The head combo's selected item is the head number. This value also becomes the
            // HeadID enum.
            int headIndex = int.Parse(head.SelectedItem.ToString());
            // Only a No answer returns; any other result goes on to reconnect.
            MessageBoxResult r = NewMessageBox.Show($"是否以设备{headIndex}的ip重新连接设备？", "重连", NewMessageBox.MessageBoxButton.YesNo);
            if (r == MessageBoxResult.No)
            {
                return;
            }
            // The order is disconnect, set HeadID from the same combo value, close, wait 1 s,
            // open, then wait a fixed 5 s before checking IsConnected. The combo item must parse
            // as an int whose value matches a UseHeadName member.
            ControlInterface.GetInstance().DisConnect();
            Ctrl.Config.HeadID = (HXFXInterface.UseHeadName)int.Parse(head.SelectedItem.ToString());
            ControlInterface.GetInstance().Close();
            await Task.Delay(1000);
            ControlInterface.GetInstance().Open();
            await Task.Delay(5000);

            // If the device is not connected after the wait, the method ends without changing the
            // button text or the status text.
            if (ControlInterface.GetInstance().StateEventArgs.IsConnected)
            {
                btnConnect.Content = ControlInterface.GetInstance().DeviceName;
                tbConnectStatus.Text = "设备已连接";

                // GetPlateBedId runs off the UI thread. Its argument is true for every head except
                // 分方.
                await Task.Run(() =>
                {
                    var _dev = DeviceManager.getInstance().DevsSettings;
                    Ctrl.GetPlateBedId(Ctrl.Config.HeadID != HXFXInterface.UseHeadName.分方);
                    // Invoke with an async lambda returns at the first await inside the polling
                    // loop, so the Task.Run work finishes before the combo is filled.
                    Dispatcher.Invoke(async () =>
                    {
                        // Each radio button is enabled when its zero-based index appears in
                        // platePosition. The first enabled one, in order, is then checked.
                        rbPos1.IsEnabled = _dev.platePosition.Contains(0);
                        rbPos2.IsEnabled = _dev.platePosition.Contains(1);
                        rbPos3.IsEnabled = _dev.platePosition.Contains(2);
                        rbPos4.IsEnabled = _dev.platePosition.Contains(3);
                        if (rbPos1.IsEnabled) rbPos1.IsChecked = true;
                        else if (rbPos2.IsEnabled) rbPos2.IsChecked = true;
                        else if (rbPos3.IsEnabled) rbPos3.IsChecked = true;
                        else if (rbPos4.IsEnabled) rbPos4.IsChecked = true;

                        // Polls every 500 ms until UseArmName is set. Each await yields the UI
                        // thread, so the screen keeps responding during the wait.
                        while (string.IsNullOrEmpty(Ctrl.Config.UseArmName))
                        {
                            try
                            {
                                await Task.Delay(500);
                            }
                            catch { }
                        }

                        // The plate refresh and the tip-test combo run only after an arm name
                        // exists. The combo lists all NormalGripper plates and selects the first
                        // when the list is not empty.
                        UpdateNowPlate();

                        List<PlateloadingInfo> comboboxList = new List<PlateloadingInfo>();
                        comboboxList.AddRange(SoftwareConfigHelper.GetInstance().NormalGripper.Values);
                        TipTestType.ItemsSource = comboboxList;
                        if (comboboxList.Count > 0)
                        {
                            TipTestType.SelectedIndex = 0;
                        }
                    });
                });
            }
        }
        #region 点击事件

        /// <summary>
        /// 回零按钮绑定函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void idBtnTest_SetSpeed_Click(object sender, RoutedEventArgs e)
        {
            // Despite its name, this handler homes the hardware. For head index 0 it sends five
            // homing commands with arguments 2 to 6, and a failure shows a message without
            // stopping the loop. Index 1 homes the two left-head names, and any other index sends
            // one homing command with no argument.
            if (head.SelectedIndex == 0)
            {
                btnSetGlobalSpeed.IsEnabled = false;
                for (int i = 2; i < 7; i++)
                {
                    var result = await ControlInterface.GetInstance().CustomCmd((int)EnumCustomType.机械回零, new object[] { i });
                    if (!result.Item1)
                        NewMessageBox.Show($"{result.Item2}回零失败，请检查！");
                }
            }
            else if (head.SelectedIndex == 1)
            {
                btnSetGlobalSpeed.IsEnabled = false;
                var result = await ControlInterface.GetInstance().CustomCmd((int)EnumCustomType.机械回零, new object[] { _StaticConfig.LeftHeadName });
                if (!result.Item1)
                    NewMessageBox.Show($"{result.Item2}回零失败，请检查！");
                result = await ControlInterface.GetInstance().CustomCmd((int)EnumCustomType.机械回零, new object[] { _StaticConfig.LeftHeadName2 });
                if (!result.Item1)
                    NewMessageBox.Show($"{result.Item2}回零失败，请检查！");
            }
            else
            {
                var result = await ControlInterface.GetInstance().CustomCmd((int)EnumCustomType.机械回零);
                if (!result.Item1)
                    NewMessageBox.Show($"{result.Item2}回零失败，请检查！");
            }

            // Re-enabled in every branch, even the last one, which never disabled it.
            btnSetGlobalSpeed.IsEnabled = true;
        }
        #endregion
        #endregion
        /// <summary>
        /// 采液平台点动移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ArmJogButton_Click(object sender, RoutedEventArgs e)
        {
            // Tag is parsed as a number and truncated. Its sign gives the direction and its
            // magnitude minus one gives the zero-based axis. For example, "-2" gives dir -1 and
            // axis 1 (Y, step box tbYJogMoveStep), and "3" gives axis 2 (Z).
            if (!(sender is FrameworkElement frameworkElement) || !double.TryParse(frameworkElement.Tag.ToString(), out double axis_d))
            {
                return;
            }
            int axis = (int)axis_d;
            int dir = axis < 0 ? -1 : 1;
            axis = Math.Abs(axis) - 1;
            // Axis 3 and every higher axis share tbSJogMoveStep.
            TextBox stepBox = axis == 0 ? tbXJogMoveStep : (axis == 1 ? tbYJogMoveStep : (axis == 2 ? tbZJogMoveStep : tbSJogMoveStep));
            // Empty or non-numeric step text starts no move.
            if (!double.TryParse(stepBox.Text.Trim(), out double stepValue))
            {
                return;
            }
            double step = dir * stepValue;
            double pos = double.MinValue;
            switch (axis)
            {
                case 0:
                    pos = Convert.ToDouble(tbXCurPos.Text.Trim()) + step;
                    break;
                case 1:
                    pos = Convert.ToDouble(tbYCurPos.Text.Trim()) + step;
                    break;
                case 2:
                    pos = Convert.ToDouble(tbZCurPos.Text.Trim()) + step;
                    break;
                case 3:
                    pos = Convert.ToDouble(tbDCurPos.Text.Trim()) + step;
                    break;
                // Axis 4 takes its base position from tbDCurPos, the same box as axis 3.
                case 4:
                    pos = Convert.ToDouble(tbDCurPos.Text.Trim()) + step;
                    break;
            }
            // The target is sent as a float to the left arm, using the zero-based axis index.
            Ctrl.MoveAxisSingle(HXFXInterface.UseArmName.左采液臂, axis, (float)pos);
        }

        /// <summary>
        /// 采液平台移动至设置的位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void idBtnTest_Move_Click(object sender, RoutedEventArgs e)
        {
            // The Tag only gates the move and names the point in the error message. The
            // coordinates come from the four destination boxes.
            string name = ((FrameworkElement)sender)?.Tag?.ToString();
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            try
            {
                // Any double.Parse failure, or an exception from MoveAxisMulti, ends in the catch
                // message. The fifth coordinate is always 0, and the code passed is 0x31.
                double[] point = new double[] {
                    double.Parse(tbXDestPos.Text),
                    double.Parse(tbYDestPos.Text),
                    double.Parse(tbZDestPos.Text),
                    double.Parse(tbDDestPos.Text),
                    0 };
                Ctrl.MoveAxisMulti(HXFXInterface.UseArmName.左采液臂, point, 0x31, out int dir);
            }
            catch
            {
                NewMessageBox.Show(((FrameworkElement)sender)?.Tag?.ToString() + "点位无法生成，请检查！");
            }
        }

        /// <summary>
        /// 采液平台移动至设置的相对位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void idBtnTeach_Click(object sender, RoutedEventArgs e)
        {
            string name = ((FrameworkElement)sender).Tag.ToString();
            int poscode;
            // The checked radio button picks 0x1011 to 0x1014, the same mapping as GetArmPosIndex,
            // with 0x1014 when none is checked. The later (byte) cast keeps only the low 8 bits,
            // so 0x1011 becomes 0x11.
            if (rbPos1.IsChecked == true) poscode = 0x1011;
            else if (rbPos2.IsChecked == true) poscode = 0x1012;
            else if (rbPos3.IsChecked == true) poscode = 0x1013;
            else poscode = 0x1014;
            try
            {
            switch (name)
            {
                // "other" moves axis 4 of the right arm to 0. Points "1" and "2" use four boxes,
                // while "3" and "4" send 0 as the fourth value. Any other Tag moves nothing.
                case "other":
                    Ctrl.MoveAxisSingle(HXFXInterface.UseArmName.右采液臂, 4, 0);
                    break;
                case "1":
                    double[] point1 = new double[] {
                        double.Parse(tbXMovePos1.Text),
                        double.Parse(tbYMovePos1.Text),
                        double.Parse(tbZMovePos1.Text),
                        double.Parse(tbRMovePos1.Text),
                        0 };
                    Ctrl.MoveAxisMulti(HXFXInterface.UseArmName.左采液臂, point1, (byte)poscode, out int dir1);
                    break;
                case "2":
                    double[] point2 = new double[] {
                        double.Parse(tbXMovePos2.Text),
                        double.Parse(tbYMovePos2.Text),
                        double.Parse(tbZMovePos2.Text),
                        double.Parse(tbRMovePos2.Text),
                        0 };
                    Ctrl.MoveAxisMulti(HXFXInterface.UseArmName.左采液臂, point2, (byte)poscode, out int dir2);
                    break;
                case "3":
                    double[] point3 = new double[] {
                        double.Parse(tbXMovePos3.Text),
                        double.Parse(tbYMovePos3.Text),
                        double.Parse(tbZMovePos3.Text),
                        0,
                        0 };
                    Ctrl.MoveAxisMulti(HXFXInterface.UseArmName.左采液臂, point3, (byte)poscode, out int dir3);
                    break;
                case "4":
                    double[] point4 = new double[] {
                        double.Parse(tbXMovePos4.Text),
                        double.Parse(tbYMovePos4.Text),
                        double.Parse(tbZMovePos4.Text),
                        0,
                        0 };
                    Ctrl.MoveAxisMulti(HXFXInterface.UseArmName.左采液臂, point4, (byte)poscode, out int dir4);
                    break;
            }
            }
            catch
            {
                NewMessageBox.Show(name + "点位无法生成，请检查！");
            }
        }

        /// <summary>
        /// 采液平台停止后读取位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void idBtnXYZStop_Click(object sender, RoutedEventArgs e)
        {
            Ctrl.DeviceStop((stop) =>
            {
                string errstr = string.Empty;
                // A result of 0 means the stop succeeded. For each plate 0 to 3 present in
                // platesHaveAlarmAxis, if any of the first three flags is false the fourth is set
                // to true in the stored entry, and then the arm position is refreshed.
                if (stop == 0)
                {
                    for (int i = 0; i < 4; i++)
                        if (DeviceManager.getInstance().DevsSettings.platesHaveAlarmAxis.TryGetValue(i, out var good))
                            if (!good[0] || !good[1] || !good[2])
                                good[3] = true;
                    RefreshArmAxisPosition(null, null);

                }
                else
                {
                    // Nonzero codes only choose a prefix, and an unlisted code leaves it empty.
                    // The box shows the prefix followed by the success text in every case.
                    switch (stop)
                    {
                        case -1:
                            errstr = "停止的目标存在异常!\r\n";
                            break;
                        case -2:
                            errstr = "有轴报错!\r\n";
                            break;
                        case 1:
                            errstr = "XYZ轴运动中!\r\n";
                            break;
                        case 2:
                            errstr = "R轴运动中!\r\n";
                            break;
                    }
                }
                NewMessageBox.Show(errstr + "停止成功");
            });
        }

        /// <summary>
        /// 采液平台暂停后读取位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void idBtnXYZPause_Click(object sender, RoutedEventArgs e)
        {
            Ctrl.DevicePause(pause =>
            {
                if (pause == 0)
                {
                    RefreshArmAxisPosition(null, null);
                }
                // 0 refreshes the position and reports success. -1 and every other code each get
                // their own failure text.
                NewMessageBox.Show(pause == 0 ? "暂停成功" : (pause == -1 ? "暂停后再次获取坐标值失败" : "气压传感器故障"));
            });
        }

        /// <summary>
        /// 采液平台进行/更新标定算法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void idBtnCalculate_Click(object sender, RoutedEventArgs e)
        {
            // Samples with a count of 10. Length counts every element of the 2-D array, so an
            // empty result shows a message and skips building the plate bed.
            Ctrl.PlateBedTipTest(10, out float[,] listPos);

            if (listPos.Length == 0)
            {
                NewMessageBox.Show("触碰液面取点取原始数据失败！请检查参数配置！");
                return;
            }

            Calculater.CreatePlateBED(listPos);
        }

        /// <summary>
        /// 采液平台控制视觉到标定枪头
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkIsContinuouslyJog_Unchecked(object sender, RoutedEventArgs e)
        {
            // Three visual commands are sent in this order: one for the calibration tip, then two
            // bird's-eye views, the second for the bottom camera.
            ControlInterface.GetInstance().ControlVisual("标定枪头", "All", "mid");
            ControlInterface.GetInstance().ControlVisual("鸟瞰", "All", "mid");
            ControlInterface.GetInstance().ControlVisual("鸟瞰", "BottomCamera", "mid");
        }

        private void idBtnTestTips_Click(object sender, RoutedEventArgs e)
        {
            // Opens the tip window with this control passed in.
            CanvasTipWindows.ShowWindow(this);
        }

        private void idBtnTestGrabRotateMove_Click(object sender, RoutedEventArgs e)
        {
            Ctrl.GrabRotateOpera(c =>
            {
                // The callback's flag chooses between the completed and error texts.
                NewMessageBox.Show(c ? "移动完成" : "运行出错", string.Empty, NewMessageBox.MessageBoxButton.OK);
            }, out bool dir);
        }

        #region 平板板位刷新
        /// <summary>
        /// 刷新当前触发检测位置名称
        /// </summary>
        private void UpdateNowPlate()
        {
            // A ref local that aliases the manager's DevsSettings, so the writes to platePosition
            // and weitePlatePosition below change the stored settings and not a copy.
            ref DevicesSettings _dev = ref DeviceManager.getInstance().DevsSettings;

            // The current plate id comes from tbXMovePos1's Tag. If the id has no labware name,
            // the method returns with nothing changed.
            int curplateid = int.Parse(tbXMovePos1.Tag.ToString());
            if (!_dev.plateLabwareName.ContainsKey(curplateid))
                return;
            string label = _dev.plateLabwareName[curplateid];

            if (label == "HySp_DitiRack")
            {
                rbPos1.IsChecked = true;
                rbPos2.IsChecked = false;
                rbPos3.IsChecked = false;
                rbPos4.IsChecked = false;
                // Rotates the first three entries. For example, ["A","B","C",...] becomes
                // ["C","A","HySp_DitiRack",...]. Only position 1 stays selectable, and rows 2 to 4
                // copy row 1's X, Y and Z.
                _dev.platePosition[1] = _dev.platePosition[0];
                _dev.platePosition[0] = _dev.platePosition[2];
                _dev.platePosition[2] = "HySp_DitiRack";
                rbPos2.IsEnabled = false;
                rbPos3.IsEnabled = false;
                rbPos4.IsEnabled = false;
                tbPlate.Text = string.Empty;
                _dev.weitePlatePosition = "HySp_DitiRack";
                tbXMovePos2.Text = tbXMovePos3.Text = tbXMovePos4.Text = tbXMovePos1.Text;
                tbYMovePos2.Text = tbYMovePos3.Text = tbYMovePos4.Text = tbYMovePos1.Text;
                tbZMovePos2.Text = tbZMovePos3.Text = tbZMovePos4.Text = tbZMovePos1.Text;

                #region 识别吸头是否配置，刷新配置精细吸头信息
                // Finds the first platePosition entry equal to the label and maps its index to a
                // code: 0 gives 0x32, 1 gives 0x34, 2 gives 0x33 and 3 gives 0x35. After the
                // rotation above, the label is at index 2 unless an earlier entry also matches, so
                // index is usually 0x33. If nothing matches, it stays -1.
                int index = -1;
                for (int j = 0; j < _dev.platePosition.Length; j++)
                {
                    if (_dev.platePosition[j] == label)
                    {
                        switch (j)
                        {
                            case 0: index = 0x32; break;
                            case 1: index = 0x34; break;
                            case 2: index = 0x33; break;
                            case 3: index = 0x35; break;
                            default: break;
                        }
                        break;
                    }
                }
                // The driver type passed is taken from the left arm's liquid configuration.
                Ctrl.DITIStandardLoadCalibration((HXFXInterface.DriverType)Ctrl.GetLiqCfg(HXFXInterface.UseArmName.左采液臂).driverType, index, out float[] storager, true);
                #endregion
            }
            else
            {
                // For any other label, the four radio buttons are only enabled or disabled by
                // index and their checked state is left alone.
                rbPos1.IsEnabled = _dev.platePosition.Contains(0);
                rbPos2.IsEnabled = _dev.platePosition.Contains(1);
                rbPos3.IsEnabled = _dev.platePosition.Contains(2);
                rbPos4.IsEnabled = _dev.platePosition.Contains(3);
            }
        }

        /// <summary>
        /// 刷新采液平台坐标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void RefreshArmAxisPosition(object sender, RoutedEventArgs e)
        {
            // Follows the same steps as the MotionProgress message. Here the error box is raised
            // through Dispatcher.Invoke with an OK button, and the status is set to Stopping
            // outside the dispatcher.
            var pos = await Ctrl.CustomGetPosition();
            string errstr = "";
            for (int i = 0; i < pos.Length; i++)
                if (pos[i] == _StaticConfig.DeviceInvalid)
                    errstr += DevSet.zdoName[i] + "\r\n";

            if (!string.IsNullOrEmpty(errstr))
            {
                Dispatcher.Invoke(() =>
                {
                    NewMessageBox.Show(errstr + "端口异常，机械臂无法运动到指定位置，请检查是否有任何机械碰撞，并尝试先断开连接再重新连接！", "路径规划失败", NewMessageBox.MessageBoxButton.OK);
                }
                );
                ControlInterface.GetInstance().StateEventArgs.ControlStatus = EnumControlStatus.Stopping;
            }
            else
            {
                Dispatcher.Invoke(() =>
                {
                    if (double.TryParse(tbXCurPos.Text = pos[0].ToString(), out double _pos))
                    {
                        tbXCurPos.Text = _pos.ToString("F2");
                    }
                    if (double.TryParse(tbYCurPos.Text = pos[1].ToString(), out _pos))
                    {
                        tbYCurPos.Text = _pos.ToString("F2");
                    }
                    if (double.TryParse(tbZCurPos.Text = pos[2].ToString(), out _pos))
                    {
                        tbZCurPos.Text = _pos.ToString("F2");
                    }
                    if (double.TryParse(tbDCurPos.Text = pos[3].ToString(), out _pos))
                    {
                        tbDCurPos.Text = _pos.ToString("F2");
                    }
                });
                await Task.Delay(100);
            }
        }
        #endregion
        private int GetArmPosIndex()
        {
            // Gives the same codes as idBtnTeach_Click: 0x1011 for position 1 through 0x1014, and
            // 0x1014 when no radio button is checked.
            return rbPos1.IsChecked == true ? 0x1011 :
                (rbPos2.IsChecked == true ? 0x1012 : (
                rbPos3.IsChecked == true ? 0x1013 : 0x1014));
        }
        #endregion

        #region 枪头检测页面按钮绑定
        /// <summary>
        /// 弹窗关闭绑定函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Closes the window that holds DevCal, the latest instance, which may not be this one.
            // If that control is not hosted in a window, nothing happens.
            Window.GetWindow(DevCal)?.Close();
        }
        #endregion

    }
}
