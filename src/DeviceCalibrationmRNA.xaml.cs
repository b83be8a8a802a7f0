/*
 * Code-behind for a WPF control used to calibrate and jog the instrument by hand. On Loaded it
 * takes the shared axes, tips and gripper components from the OpsimUIController singleton and
 * fills the plate list. It also starts a background loop that reads axis positions every 100 ms
 * and turns buttons on or off from the connection and busy state. Click handlers jog single axes
 * through JogMove, home or emergency-stop the head and gripper axes, set a global speed, and load
 * a decrypted JSON file. Others run gripper method sequences on pool threads. The fields isConnect
 * and isSetSpeed, and the static LocalDebugMode.CurrentDev device index, are shared between the
 * handlers and the polling loop.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Controls.WpfPropertyGrid;
using System.Windows.Documents;
using System.Windows.Media;
using DriverLib;
using DriverManager;
using DriverTest.OPSIM;
using DriverTest.UIView.Common;
using MahApps.Metro.Controls;
using Newtonsoft.Json;
using PropertyChanged;

namespace DriverTest.UIView
{
    [AddINotifyPropertyChangedInterface]
    public partial class DeviceCalibrationmRNA : UserControl
    {
        /// <summary>
        /// Raised by btnClose_Click with this control as sender; the host that subscribes decides
        /// what closing means, and with no subscriber the click does nothing.
        /// </summary>
        public event EventHandler closeEvent;

        /// <summary>
        /// Filled in MCTests_Loaded; the position of each name is the index that SetPlateType maps
        /// to a plate type, so the two lists must be reordered together.
        /// </summary>
        public ObservableCollection<string> plateCollection;

        //  步进电机调试JOG
        private AxesComp _axes;
        // 仪器
        private TipsComp _tips;
        /// <summary>
        /// All three components are assigned only in MCTests_Loaded, so handlers that use them
        /// depend on the control having loaded first.
        /// </summary>
        private GrippersComp _grippers;

        /// <summary>
        /// teach编辑孔板功能
        /// </summary>
        private List<string> areaName;
        private List<string> port;
        private List<string> typeName;
        private List<string> r1Name;
        private List<string> realRowName;
        private List<PositionCoord> positiobCoordllist = null; //孔板位置信息
        /// <summary>
        /// 校准测量编辑信息
        /// </summary>
        private string CorrectionInfo = "";
        private bool IsCheckMode = false; //停止校准+重新loadjson后-->禁用示教或者编辑功能；因为会继承loadjson前的词库文件
        private bool IsEdited = false;  //编辑示教  -->启用编辑功能  

        /// <summary>
        /// 当前坐标
        /// </summary>
        public float AxisPosX { get; set; }
        /// <summary>
        /// Written by the polling loop on a pool thread every 100 ms, and the class attribute makes
        /// each setter raise PropertyChanged. X, Y1, Z1, S1 and the grab values hold motor
        /// coordinates, while Y2, Z2 and S2 are filled from the head encoder array.
        /// </summary>
        public float AxisPosY1 { get; set; }
        public float AxisPosZ1 { get; set; }
        public float AxisPosS1 { get; set; }
        public float AxisPosY2 { get; set; }
        public float AxisPosZ2 { get; set; }
        public float AxisPosS2 { get; set; }
        public float AxisPosGrab { get; set; }
        public float AxisPosGrabUD { get; set; }
        public float AxisPosGrabFB { get; set; }
        public float AxisPosGrabRotate { get; set; }

        /// <summary>
        /// 当前轴是否在移动
        /// </summary>
        public bool AxisIsMoveX { get; set; }
        public bool AxisIsMoveY1 { get; set; }
        public bool AxisIsMoveZ1 { get; set; }
        public bool AxisIsMoveS1 { get; set; }
        public bool AxisIsMoveY2 { get; set; }
        public bool AxisIsMoveZ2 { get; set; }
        public bool AxisIsMoveS2 { get; set; }
        public bool AxisIsMoveGrab { get; set; }
        public bool AxisIsMoveGrabUD { get; set; }
        public bool AxisIsMoveGrabFB { get; set; }
        public bool AxisIsMoveGrabRotate { get; set; }

        /// <summary>
        /// Passed to updateMotbarBar by stGripperCount; a negative value shows as 0 there.
        /// </summary>
        private int GrippersCount = 0;
        private DriverManager.HXGripper_HC.HCMotorDriverBus _hc;

        /// <summary>
        /// Copy of IsPassConnectMainControl taken in UpdateConnectStatus; the polling loop reads
        /// this copy, so it only changes on load or after a connect click.
        /// </summary>
        private bool isConnect = false;
        /// <summary>
        /// Gates the pipetting buttons in the polling loop; true when the axes map already has
        /// entries at load, or after a successful global speed set.
        /// </summary>
        private bool isSetSpeed = false;
        /// <summary>Set once the status polling loop has started.</summary>
        private bool isQuerying = false;

        /// <summary>
        /// Order matters here: the connection status and components are taken before the plate list
        /// is built, and the polling loop starts last, so its first pass already sees _axes set.
        /// </summary>
        private void MCTests_Loaded(object sender, RoutedEventArgs e)
        {
            // UpdateConnectStatus reads the same flag again and also sets the connect button and
            // status text, so this line only primes the field.
            isConnect = OpsimUIController.Instance().IsPassConnectMainControl;
            UpdateConnectStatus();
            _axes = OpsimUIController.Instance().AxesComp;
            _tips = OpsimUIController.Instance().TipsComp;
            _grippers = OpsimUIController.Instance().GrippersComp;
            // An empty axes map means the axes controller has no axis yet, so the pipetting
            // buttons stay off until a global speed is set.
            if (OpsimUIController.Instance().HardwareOperate.hardware_controller.axes_controller.AxesHashMap.Count == 0)
            {
                isSetSpeed = false;
            }
            else
            {
                isSetSpeed = true;
            }
            // In debug mode the global speed box and button are disabled; btnSetDebugMode_Click
            // keeps this same rule when the mode changes.
            var isDebugMode = LocalDebugMode.IsDebugMode;
            chkDebugMode.IsChecked = isDebugMode;
            tbGlobalSpeed.IsEnabled = !isDebugMode;
            btnSetGlobalSpeed.IsEnabled = !isDebugMode;

            try
            {
                InitializeLog(LogIndex.DeviceCalibrationmRNA);
                // 29 names, indices 0 to 28, matching the case labels of SetPlateType one for one;
                // for example index 14 "Deepwell_1" maps to "Hamilton1mLDeepWell".
                plateCollection = new ObservableCollection<string>
                {
                    "Tip盒_1",
                    "Tip盒_2",
                    "Tip盒_3",
                    "Tip盒_4",
                    "Tip盒_5",
                    "Tip盒_6",
                    "加样孔板_1",
                    "搜液孔板_1",
                    "稀释孔板_1",
                    "体积校准孔板_1",
                    "加样孔板_2",
                    "搜液及稀释松Grip孔板_1",
                    "加样孔板_3",
                    "体积校准孔板_2",
                    "Deepwell_1",
                    "Deepwell_2",
                    "Tilter_1",
                    "Tilter_2",
                    "Wash试剂_1",
                    "Wash试剂_2",
                    "Wash试剂_3",
                    "Wash试剂_4",
                    "Wash试剂_5",
                    "Wash试剂_6",
                    "Spin Column_1",
                    "Spin Column_2",
                    "Spin Column_3",
                    "Spin Column_4",
                    "Spin Column_5",
                };
                // Setting the source before SelectedIndex lets the selection below raise
                // SelectionChanged, which loads the areas and type of the first plate.
                listviewPlate.ItemsSource = plateCollection;
                // The default grid's entries get the plate names of this list.
                coordList.FindAll(p => p.Name == null).ForEach(SetCoordKeys);
                // Runs before the selection is set, so the tip cells exist when the first
                // SelectionChanged handler runs.
                AddTipCells();
                listviewPlate.SelectedIndex = 0;
            }
            catch (Exception exception)
            {
                // Any failure in building the list is only logged, and the polling loop below
                // still starts.
                TraceLog($"viewloaded:{exception.Message}");
            }
#pragma warning disable CS4014
            // The returned task is not awaited on purpose. QueryStatues only starts the background
            // loop and returns at once; a control loaded again keeps the loop it has.
            if (!isQuerying)
            {
                // The flag is set before the call so a second Loaded event in the same instance
                // cannot start a second loop.
                isQuerying = true;
                QueryStatues();
            }
#pragma warning restore CS4014
        }
        /// <summary>
        /// 循环查询状态
        /// </summary>
        /// <returns></returns>
        async Task QueryStatues()
        {
            // The loop never exits, so polling lasts for the life of the process. It is started
            // on the first Loaded event only.
            _ = Task.Run(async () =>
            {
                // The device index is read once when the loop starts, so the coordinate readings
                // stay on that device while the busy checks further down read
                // LocalDebugMode.CurrentDev anew on every pass.
                int devid = LocalDebugMode.CurrentDev;
                float[] motorPos_Head = new float[4];
                float[] encoderPos_Head = new float[4];
                float motorPos_Grab = 0; float encoderPos_Grab = 0;
                float motorPos_GrabUD = 0; float encoderPos_GrabUD = 0;
                float motorPos_GrabFB = 0; float encoderPos_GrabFB = 0;
                float motorPos_GrabRotate = 0; float encoderPos_GrabRotate = 0;
                while (true)
                {
                    #region 显示轴坐标
                    {
                        motorPos_Head = _axes.GetMotorCoord_Head(devid);
                        encoderPos_Head = _axes.GetEncoder_Head(devid);
                        motorPos_Grab = _axes.GetMotorCoord_Grab(devid);
                        encoderPos_Grab = _axes.GetEncoder_Grab(devid);
                        motorPos_GrabUD = _axes.GetMotorCoord_GrabUD(devid);
                        encoderPos_GrabUD = _axes.GetEncoder_GrabUD(devid);
                        motorPos_GrabFB = _axes.GetMotorCoord_GrabFB(devid);
                        encoderPos_GrabFB = _axes.GetEncoder_GrabFB(devid);
                        motorPos_GrabRotate = _axes.GetMotorCoord_GrabRotate(devid);
                        encoderPos_GrabRotate = _axes.GetEncoder_GrabRotate(devid);
                        // Index 0 to 3 of the head arrays are X, Y1, Z1 and S1, in the order the
                        // Move_Idle_Head call in btnXYZHome_Click names them.
                        AxisPosX = motorPos_Head[0];
                        AxisPosY1 = motorPos_Head[1];
                        AxisPosZ1 = motorPos_Head[2];
                        AxisPosS1 = motorPos_Head[3];
                        // Index 0 of the encoder array is not copied; only the motor values are
                        // shown in the text boxes below.
                        AxisPosY2 = encoderPos_Head[1];
                        AxisPosZ2 = encoderPos_Head[2];
                        AxisPosS2 = encoderPos_Head[3];
                        AxisPosGrab = motorPos_Grab;
                        AxisPosGrabUD = motorPos_GrabUD;
                        AxisPosGrabFB = motorPos_GrabFB;
                        AxisPosGrabRotate = motorPos_GrabRotate;

                        // Controls may only be touched on the UI thread, so the values read on the
                        // pool thread are pushed through a synchronous Dispatcher.Invoke; the loop
                        // waits for the UI to take them.
                        this.Dispatcher.Invoke((Action)delegate
                        {
                            tbXCurPos.Text = AxisPosX.ToString();
                            tbYCurPos.Text = AxisPosY1.ToString();
                            tbZCurPos.Text = AxisPosZ1.ToString();
                            tbDCurPos.Text = AxisPosS1.ToString();
                            tbGrabCurPos.Text = AxisPosGrab.ToString();
                            tbGrabYCurPos.Text = AxisPosGrabFB.ToString();
                            tbGrabZCurPos.Text = AxisPosGrabUD.ToString();
                            tbGrabRCurPos.Text = AxisPosGrabRotate.ToString();
                        });
                    }
                    #endregion
                    #region 灰化相应按钮
                    {
                        // The head busy check uses the current device, and the grab busy check
                        // passes 0 as its first argument.
                        bool isWork = _axes.IsWorking_Head(LocalDebugMode.CurrentDev);
                        bool isWork_Grab = _axes.IsWorking_Grab(0, LocalDebugMode.CurrentDev);
                        bool isRunning = false;
                        try
                        {
                            // A missing entry for the device, or any other failure of the lookup,
                            // is swallowed and leaves isRunning false, which turns off every
                            // motion button below.
                            isRunning = OpsimUIController.Instance().HardwareOperate.hardware_controller.axes_controller.AxesHashMap[LocalDebugMode.CurrentDev]?.IsEnable ?? false;
                        }
                        catch
                        {
                        }

                        this.Dispatcher.Invoke((Action)delegate
                        {
                            // The connect button follows the live connection flag on every pass,
                            // while the block below uses the isConnect copy.
                            btnConnect.IsEnabled = OpsimUIController.Instance().IsPassConnectMainControl;
                            // This block runs first and the isRunning block after it writes Home
                            // and Move again, so for those two buttons the later block wins.
                            if (isConnect)
                            {
                                //头轴基础功能
                                idBtnTestTips.IsEnabled = true;
                                idBtnXYZHome.IsEnabled = true;
                                idBtnXYZMove.IsEnabled = true;
                                idBtnXYZPause.IsEnabled = true;
                                idBtnXYZStop.IsEnabled = true;

                            }
                            else
                            {
                                //头轴基础功能
                                idBtnTestTips.IsEnabled = false;
                                idBtnXYZHome.IsEnabled = false;
                                idBtnXYZMove.IsEnabled = false;
                                idBtnXYZPause.IsEnabled = false;
                                idBtnXYZStop.IsEnabled = false;
                            }

                            // Truth table of this block: not running disables all motion buttons;
                            // running and head busy disables them; running and idle enables them,
                            // with pipetting only when isSetSpeed is true.
                            if (isRunning)
                            {
                                if (isWork)
                                {
                                    //头轴基础功能
                                    idBtnXYZHome.IsEnabled = false;
                                    idBtnXYZMove.IsEnabled = false;
                                    idBtnZUp.IsEnabled = false;
                                    idBtnUpRight.IsEnabled = false;
                                    idBtnXRight.IsEnabled = false;
                                    idBtnLeftDown.IsEnabled = false;
                                    idBtnXLeft.IsEnabled = false;
                                    idBtnZDown.IsEnabled = false;
                                    // Both branches disable the same buttons, so while the head is
                                    // busy the pipetting buttons are off whether or not a speed
                                    // was set.
                                    if (isSetSpeed)
                                    {
                                        idBtnTipEmpty.IsEnabled = false;
                                        idBtnDropDiti.IsEnabled = false;
                                        idBtnCheckTip.IsEnabled = false;
                                        idBtnDispense.IsEnabled = false;
                                        idBtnAspirate.IsEnabled = false;
                                    }
                                    else
                                    {
                                        idBtnTipEmpty.IsEnabled = false;
                                        idBtnDropDiti.IsEnabled = false;
                                        idBtnCheckTip.IsEnabled = false;
                                        idBtnDispense.IsEnabled = false;
                                        idBtnAspirate.IsEnabled = false;
                                    }
                                    //腕部
                                    idBtnTestGripper.IsEnabled = false;
                                    idBtnGrabForward.IsEnabled = false;
                                    idBtnGrabDown.IsEnabled = false;
                                    idBtnGrabUp.IsEnabled = false;
                                    idBtnGrabBack.IsEnabled = false;
                                    idBtnGrabMove.IsEnabled = false;
                                    idBtnTestGrabRotateMove.IsEnabled = false;

                                    idBtnTest.IsEnabled = false;
                                }
                                else
                                {
                                    //头轴基础功能
                                    idBtnXYZHome.IsEnabled = true;
                                    idBtnXYZMove.IsEnabled = true;
                                    idBtnZUp.IsEnabled = true;
                                    idBtnUpRight.IsEnabled = true;
                                    idBtnXRight.IsEnabled = true;
                                    idBtnLeftDown.IsEnabled = true;
                                    idBtnXLeft.IsEnabled = true;
                                    idBtnZDown.IsEnabled = true;


                                    if (isSetSpeed)
                                    {
                                        idBtnTipEmpty.IsEnabled = true;
                                        idBtnDropDiti.IsEnabled = true;
                                        idBtnCheckTip.IsEnabled = true;
                                        idBtnDispense.IsEnabled = true;
                                        idBtnAspirate.IsEnabled = true;
                                    }
                                    else
                                    {
                                        idBtnTipEmpty.IsEnabled = false;
                                        idBtnDropDiti.IsEnabled = false;
                                        idBtnCheckTip.IsEnabled = false;
                                        idBtnDispense.IsEnabled = false;
                                        idBtnAspirate.IsEnabled = false;
                                    }
                                    //腕部
                                    idBtnTestGripper.IsEnabled = true;
                                    idBtnGrabForward.IsEnabled = true;
                                    idBtnGrabDown.IsEnabled = true;
                                    idBtnGrabUp.IsEnabled = true;
                                    idBtnGrabBack.IsEnabled = true;
                                    idBtnGrabMove.IsEnabled = true;
                                    idBtnTestGrabRotateMove.IsEnabled = true;

                                    idBtnTest.IsEnabled = true;
                                }
                                // Runs after the isWork branch, so when the grab axes are idle
                                // Home and Move are on again even if the head is busy; for example
                                // isRunning true, isWork true and isWork_Grab false leaves both
                                // enabled.
                                if (!isWork_Grab)
                                {
                                    //头轴基础功能
                                    idBtnXYZHome.IsEnabled = true;
                                    idBtnXYZMove.IsEnabled = true;


                                }

                            }
                            else
                            {
                                //头轴基础功能
                                idBtnXYZHome.IsEnabled = false;
                                idBtnXYZMove.IsEnabled = false;
                                idBtnZUp.IsEnabled = false;
                                idBtnUpRight.IsEnabled = false;
                                idBtnXRight.IsEnabled = false;
                                idBtnLeftDown.IsEnabled = false;
                                idBtnXLeft.IsEnabled = false;
                                idBtnZDown.IsEnabled = false;
                                idBtnTipEmpty.IsEnabled = false;
                                idBtnDropDiti.IsEnabled = false;
                                idBtnCheckTip.IsEnabled = false;
                                idBtnDispense.IsEnabled = false;
                                idBtnAspirate.IsEnabled = false;

                                //腕部
                                idBtnTestGripper.IsEnabled = false;
                                idBtnGrabForward.IsEnabled = false;
                                idBtnGrabDown.IsEnabled = false;
                                idBtnGrabUp.IsEnabled = false;
                                idBtnGrabBack.IsEnabled = false;
                                idBtnGrabMove.IsEnabled = false;
                                idBtnTestGrabRotateMove.IsEnabled = false;

                                idBtnTest.IsEnabled = false;
                            }
                        });
                    }
                    #endregion
                    // The 100 ms delay sets the refresh rate of both the coordinates and the
                    // button states.
                    await Task.Delay(100);
                }
            });
        }
        #region 基础功能
        /// <summary>
        /// 衍生方法：
        /// 连接主控
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConnect_Click(object sender, RoutedEventArgs e)
        {
            // Connect reports the result, and UpdateConnectStatus then reads the controller flag
            // to refresh the text, buttons and isConnect.
            var res = OpsimUIController.Instance().HardwareOperate.Connect();
            UpdateConnectStatus();
            // Written after UpdateConnectStatus, so the colour follows the result of this Connect
            // call and not the flag read inside it.
            btnConnect.Background = res ? Brushes.Green : (Brush)new BrushConverter().ConvertFrom("#431914");
        }


        private void UpdateConnectStatus()
        {
            // Updating the field here is what lets the polling loop pick up a new connection,
            // since the loop never reads the flag into isConnect itself.
            isConnect = OpsimUIController.Instance().IsPassConnectMainControl;
            if (isConnect)
            {
                tbConnectStatus.Text = "Connection has been successful";
                btnConnect.IsEnabled = false;
                btnConnect.Background = Brushes.Green;
                //头轴基础功能
                idBtnTestTips.IsEnabled = true;
                idBtnXYZHome.IsEnabled = true;
                idBtnXYZMove.IsEnabled = true;
                idBtnXYZPause.IsEnabled = true;
                idBtnXYZStop.IsEnabled = true;
            }
            else
            {
                btnConnect.Background = Brushes.Red;
                tbConnectStatus.Text = "Connection failed, please check whether the connection is complete";
                btnConnect.IsEnabled = true;
                //头轴基础功能
                idBtnTestTips.IsEnabled = false;
                idBtnXYZHome.IsEnabled = false;
                idBtnXYZMove.IsEnabled = false;
                idBtnXYZPause.IsEnabled = false;
                idBtnXYZStop.IsEnabled = false;
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // The null-conditional call makes a click with no subscriber a no-op.
            this.closeEvent?.Invoke(this, e); //调用此事件
        }
        /// <summary>
        /// 衍生方法：
        /// 设定全局速度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSetGlobalSpeed_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A new driver bus object is created for each click, and the _hc field is not used
                // here.
                var hcDriver = new DriverManager.HXGripper_HC.HCMotorDriverBus();
                for (int i = 0; i < OpsimUIController.Instance().devCount; i++)
                {
                    // The text is parsed on every pass; non-numeric text throws before the first
                    // device is set, is logged by the catch, and leaves isSetSpeed unchanged. For
                    // example "50" with devCount 2 calls SetGlobalSpeed(50, 0) and then
                    // SetGlobalSpeed(50, 1).
                    var b = float.Parse(tbGlobalSpeed.Text.Trim());
                    hcDriver.SetGlobalSpeed(b, (i));
                }
                //100为加减速
                OpsimUIController.Instance().HardwareOperate.hardware_controller.axes_controller.SetAxesAclDcl(100);
                // Reached only if no step above threw, and it lets the polling loop enable the
                // pipetting buttons.
                isSetSpeed = true;
            }
            catch (Exception exception)
            {
                TraceLog($"btnSetSpeed_Click:{exception.Message}");
            }
        }
        /// <summary>
        /// 衍生方法：
        /// 孔板列表
        /// </summary>
        /// <param name="selectIndex"></param>
        private void SetPlateType(int selectIndex)
        {
            // Stays null for any index without a case, such as -1 when nothing is selected, and
            // then the text box is cleared.
            string plateType = null;
            // Each case number is the position of a name in plateCollection; indices 0 to 5 are
            // the six tip boxes and 18 to 23 the six wash reagent plates.
            switch (selectIndex)
            {
                case 0:
                    plateType = "TipBox";
                    break;
                case 1:
                    plateType = "TipBox";
                    break;
                case 2:
                    plateType = "TipBox";
                    break;
                case 3:
                    plateType = "TipBox";
                    break;
                case 4:
                    plateType = "TipBox";
                    break;
                case 5:
                    plateType = "TipBox";
                    break;
                case 6:
                    plateType = "PCRReactionPlate";
                    break;
                case 7:
                    plateType = "NuclenicSampledPlate";
                    break;
                case 8:
                    plateType = "NuclenicDilutedPlate";
                    break;
                case 9:
                    plateType = "NuclenicCalibrationPlate";
                    break;
                case 10:
                    plateType = "PCRReactionPlate";
                    break;
                case 11:
                    plateType = "Suppliment1PCRPlate";
                    break;
                case 12:
                    plateType = "PCRReactionPlateLong";
                    break;
                case 13:
                    plateType = "PCRReactionPlate";
                    break;
                case 14:
                    plateType = "Hamilton1mLDeepWell";
                    break;
                case 15:
                    plateType = "Hamilton1mLDeepWell";
                    break;
                case 16:
                    plateType = "Tilter1";
                    break;
                case 17:
                    plateType = "Tilter2";
                    break;
                case 18:
                    plateType = "WashReagentPlate";
                    break;
                case 19:
                    plateType = "WashReagentPlate";
                    break;
                case 20:
                    plateType = "WashReagentPlate";
                    break;
                case 21:
                    plateType = "WashReagentPlate";
                    break;
                case 22:
                    plateType = "WashReagentPlate";
                    break;
                case 23:
                    plateType = "WashReagentPlate";
                    break;
                case 24:
                    plateType = "SpinPlate1";
                    break;
                case 25:
                    plateType = "SpinPlate2";
                    break;
                case 26:
                    plateType = "SpinPlate3";
                    break;
                case 27:
                    plateType = "SpinPlate4";
                    break;
                case 28:
                    plateType = "SpinPlate5";
                    break;

            }
            tbPlate.Text = plateType;
        }
        /// <summary>
        /// 衍生方法：
        ///切换指令配置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listviewPlate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The areas are loaded before the type text is written.
            LoadPlateAreas();
            SetPlateType(listviewPlate.SelectedIndex);

        }
        #endregion
        #region Teach 测试

        /*
         * 衍生方法
         * 加载孔板JSON(pitch)
         * */
        private void btn_LoadJsonList_pitch_Click(object sender, RoutedEventArgs e)
        {
            // Resolves to Config/Driver/TestCommand under the application base directory; if that
            // folder is missing the click returns without showing a dialog.
            var openDirPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "Driver", "TestCommand");
            if (Directory.Exists(openDirPath) == false)
            {
                return;
            }

            var dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.InitialDirectory = openDirPath;
            // ShowDialog returns a nullable bool, so both cancel and null end the handler.
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            try
            {
                var jsStr = File.ReadAllText(dialog.FileName);
                // The file content is decrypted by StartTestOpsim before parsing; a read, decrypt
                // or load failure is only logged.
                jsStr = OpsimUIController.Instance().StartTestOpsim.Decrypt(jsStr);
                LoadJsonList_pitch(jsStr, true);
            }
            catch (Exception exception)
            {
                TraceLog($"{exception.Message}");
            }

        }

        void btnSetDebugMode_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so an indeterminate check box counts as off.
            var isDebugMode = chkDebugMode.IsChecked == true;
            LocalDebugMode.IsDebugMode = isDebugMode;

            tbGlobalSpeed.IsEnabled = !isDebugMode;
            btnSetGlobalSpeed.IsEnabled = !isDebugMode;
        }
        #region XYZ
        private void btnXYZMove_Click(object sender, RoutedEventArgs e)
        {
            // Jogs X in the plus direction, the same call as btnXRight_Click.
            JogMove(SingleSideType.X, SingleDirection.Plus);
        }

        private void btnXYZHome_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Sends X, Y1, Z1 and S1 of the current device to 0 in one call; a false result
                // means the move was not accepted and shows a message.
                bool result = _axes.Move_Idle_Head(LocalDebugMode.CurrentDev,
                    X: 0,
                    Y1: 0,
                    Z1: 0,
                    S1: 0
                    );
                if (result)
                {
                    // Waiting runs on a pool thread so the UI stays responsive, and the button is
                    // switched through the dispatcher because this code is off the UI thread.
                    Task.Run(() =>
                    {
                        this.Dispatcher.Invoke((Action)delegate
                        {
                            idBtnXYZHome.IsEnabled = false;
                        });
                        // Both loops share this single deadline of 300000 ms, five minutes, so the
                        // whole wait, first for the head to start and then for it to stop, is
                        // capped at that time.
                        var timeout = DateTime.Now.AddMilliseconds(300000);
                        while (DateTime.Now < timeout)
                        {
                            if (this._axes.IsWorking_Head(LocalDebugMode.CurrentDev))
                            {
                                break;
                            }
                        }

                        // Polls without delay until the head reports idle or the deadline passes.
                        while (DateTime.Now < timeout)
                        {
                            if (!this._axes.IsWorking_Head(LocalDebugMode.CurrentDev))
                            {
                                break;
                            }
                        }
                        // The polling loop also writes this button every 100 ms, so its state can
                        // change while this task is still waiting.
                        this.Dispatcher.Invoke((Action)delegate
                        {
                            idBtnXYZHome.IsEnabled = true;
                        });

                    });
                }
                else
                {
                    // Shown on the UI thread, since this branch runs inside the click handler.
                    MessageBox.Show("电机轴信号异常");
                }
            }
            catch (Exception exception)
            {
                TraceLog($"XYZHome_Click:{exception.Message}");
            }
        }

        private void btnXYZPause_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Stops head axes 0 to 3 of the current device one after another; if one call
                // throws, the later axes are not stopped and the error is logged.
                this._axes.EmergencyStop_Head(LocalDebugMode.CurrentDev, 0);
                this._axes.EmergencyStop_Head(LocalDebugMode.CurrentDev, 1);
                this._axes.EmergencyStop_Head(LocalDebugMode.CurrentDev, 2);
                this._axes.EmergencyStop_Head(LocalDebugMode.CurrentDev, 3);
                idBtnXYZPause.IsEnabled = false;
            }
            catch (Exception exception)
            {
                TraceLog($"XYZPause_Click:{exception.Message}");
            }
        }
        private void btnXYZStop_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Reuses the pause handler, whose own catch logs any failure, so the button
                // changes below still run.
                btnXYZPause_Click(sender, e);
                idBtnXYZStop.IsEnabled = false;
                // Stop leaves Pause enabled again and disables itself, while a pause click alone
                // disables Pause.
                idBtnXYZPause.IsEnabled = true;
            }
            catch (Exception exception)
            {
                TraceLog($"XYZStop_Click:{exception.Message}");
            }
        }
        #endregion
        /// <summary>
        /// The six jog handlers below map to X, Y1 and Z1 in the plus and minus directions; for
        /// example btnLeftDown_Click moves Y1 plus and btnUpRight_Click moves Y1 minus.
        /// </summary>
        private void btnXRight_Click(object sender, RoutedEventArgs e)
        {
            JogMove(SingleSideType.X, SingleDirection.Plus);
        }
        private void btnLeftDown_Click(object sender, RoutedEventArgs e)
        {
            JogMove(SingleSideType.Y1, SingleDirection.Plus);
        }

        private void btnZDown_Click(object sender, RoutedEventArgs e)
        {
            JogMove(SingleSideType.Z1, SingleDirection.Plus);
        }

        private void btnXLeft_Click(object sender, RoutedEventArgs e)
        {
            JogMove(SingleSideType.X, SingleDirection.Minus);
        }


        private void btnZUp_Click(object sender, RoutedEventArgs e)
        {
            JogMove(SingleSideType.Z1, SingleDirection.Minus);
        }


        private void btnUpRight_Click(object sender, RoutedEventArgs e)
        {
            JogMove(SingleSideType.Y1, SingleDirection.Minus);
        }
        #endregion
        #region Pipetting 
        private void btnAspirate_Click(object sender, RoutedEventArgs e)
        {
            // Aspirate moves the S1 axis in the minus direction and dispense in the plus
            // direction.
            JogMove(SingleSideType.S1, SingleDirection.Minus);

        }


        private void btnDispense_Click(object sender, RoutedEventArgs e)
        {
            JogMove(SingleSideType.S1, SingleDirection.Plus);

        }

        private void btnTipEmpty_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Acts on the current device only; failures are logged and not shown.
                _tips.TipEmpty(LocalDebugMode.CurrentDev);
            }
            catch (Exception exception)
            {
                TraceLog($"TipEmpty_Click:{exception.Message}");
            }
        }
        /// <summary>
        /// S轴公转、GRAB转动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCheckTip_Click(object sender, RoutedEventArgs e)
        {
            // Jogs the GrabRotate axis in the minus direction, the same call as
            // btnGrabCWRotate_Click, while btnCheckTip_Minus_Click jogs it in the plus direction.
            JogMove(SingleSideType.GrabRotate, SingleDirection.Minus);
        }
        /// <summary>
        /// S轴自转、Grab旋转
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCheckTip_Minus_Click(object sender, RoutedEventArgs e)
        {
            JogMove(SingleSideType.GrabRotate, SingleDirection.Plus);
        }
        private void btnDropDiti_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Called on the current device; failures are logged and not shown.
                _tips.TipIsDisposable(LocalDebugMode.CurrentDev);
            }
            catch (Exception exception)
            {
                TraceLog($"DropDiti_Click:{exception.Message}");
            }
        }
        #endregion

        #region Gripper
        private void btnGrabForward_Click(object sender, RoutedEventArgs e)
        {
            // Forward and back move GrabFB plus and minus, while up and down move GrabUD minus and
            // plus.
            JogMove(SingleSideType.GrabFB, SingleDirection.Plus);

        }

        private void btnGrabUp_Click(object sender, RoutedEventArgs e)
        {
            JogMove(SingleSideType.GrabUD, SingleDirection.Minus);

        }

        private void btnGrabDown_Click(object sender, RoutedEventArgs e)
        {
            JogMove(SingleSideType.GrabUD, SingleDirection.Plus);

        }

        /// <summary>
        /// 反方向是合
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGrabOpen_Click(object sender, RoutedEventArgs e)
        {
            // Open jogs the Grab axis minus and close jogs it plus.
            JogMove(SingleSideType.Grab, SingleDirection.Minus);

        }

        private void btnGrabClose_Click(object sender, RoutedEventArgs e)
        {
            JogMove(SingleSideType.Grab, SingleDirection.Plus);

        }

        private void btnGrabBack_Click(object sender, RoutedEventArgs e)
        {
            JogMove(SingleSideType.GrabFB, SingleDirection.Minus);
        }

        private void btnGrabCCWRotate_Click(object sender, RoutedEventArgs e)
        {
            // Plus on GrabRotate is the counter-clockwise turn and minus the clockwise turn.
            JogMove(SingleSideType.GrabRotate, SingleDirection.Plus);//改为逆时针转动
        }

        private void btnGrabCWRotate_Click(object sender, RoutedEventArgs e)
        {
            JogMove(SingleSideType.GrabRotate, SingleDirection.Minus);//改为顺时针转动
        }

        private void btnGrabStop_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Stop and pause do the same thing for the gripper: both stop grab axes 0 to 3.
                btnGrabPause_Click(sender, e);

            }
            catch (Exception exception)
            {
                TraceLog($"GrabStop_Click:{exception.Message}");
            }

        }

        private void btnGrabPause_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Stops grab axes 0 to 3 of the current device in order; a failure ends the
                // sequence early and is logged.
                this._axes.EmergencyStop_Grab(LocalDebugMode.CurrentDev, 0);
                this._axes.EmergencyStop_Grab(LocalDebugMode.CurrentDev, 1);
                this._axes.EmergencyStop_Grab(LocalDebugMode.CurrentDev, 2);
                this._axes.EmergencyStop_Grab(LocalDebugMode.CurrentDev, 3);

            }
            catch (Exception exception)
            {
                TraceLog($"GrabPause_Click:{exception.Message}");
            }
        }


        private void btnGrabMove_Click(object sender, RoutedEventArgs e)
        {
            // Same call as btnGrabUp_Click: GrabUD in the minus direction.
            JogMove(SingleSideType.GrabUD, SingleDirection.Minus);

        }
        #endregion
        /// <summary>
        /// 循环杯测试
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void idBtnRepeatMove_Click(object sender, RoutedEventArgs e)
        {
            // The list is built in full on the UI thread and then run on a pool thread, so the
            // counter box can be updated while the methods run.
            int time;
            MethodBase mb;
            List<MethodBase> mbList = new List<MethodBase>();
            // The count box must hold an integer; any other text shows a message. It is
            // reset to "0" right after reading, so it counts completed methods rather than showing
            // the number requested.
            if (!int.TryParse(tbGripperCount.Text, out time))
            {
                MessageBox.Show("次数格式不正确！");
                return;
            }
            // 5. 进SpinCloumn
            tbGripperCount.Text = "0";
            // The bound is inclusive, so an entry of N gives N+1 passes; for N = 2 this loop adds
            // 6 methods and the next one 6 more.
            for (var j = 0; j <= time; j++)
            {
                mb = GetMethod_010501();
                mbList.Add(mb);
                mb = GetMethod_050202();
                mbList.Add(mb);
            }
            // 6. 出SpinCloumn
            for (var j = 0; j <= time; j++)
            {
                mb = GetMethod_050203();
                mbList.Add(mb);
                mb = GetMethod_010213();
                mbList.Add(mb);
            }
            // Methods run one after another in list order; for N = 2 the counter climbs from 0 to
            // 12.
            Task.Run(() =>
            {
                foreach (var item in mbList)
                {
                    DriverTool.Instance().ExecuteMethodFinish(item);
                    this.Dispatcher.Invoke((Action)delegate
                    {
                        // The counter is read back from the text box on each step, so it relies on
                        // the box still holding an integer.
                        int back = Convert.ToInt32(tbGripperCount.Text);
                        back++;
                        tbGripperCount.Text = back.ToString();
                    });
                }
            });
        }

        private void stGripperCount()
        {
            // Shows GrippersCount in the count box through updateMotbarBar.
            updateMotbarBar(GrippersCount, this.tbGripperCount, 0);
        }
        private void updateMotbarBar(int value, TextBox pbBar, int defaultValue)
        {
            // A null box does nothing, and the write goes through the box's own dispatcher, so the
            // method can be called from any thread.
            if (pbBar != null)
            {
                pbBar.Dispatcher.Invoke((Action)delegate
                {
                    // Zero and positive values are shown as they are; a negative value shows
                    // defaultValue instead, for example -1 with default 0 shows "0".
                    if (value >= 0)
                    {
                        pbBar.Text = value.ToString();
                    }
                    else
                    {
                        pbBar.Text = defaultValue.ToString();
                    }
                });
            };
        }

        /// <summary>
        /// 循环执行进出SpinColumn的夹爪动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTest_Click(object sender, RoutedEventArgs e)
        {
            int time;
            MethodBase mb = GetMethod_010501();
            List<MethodBase> mbList = new List<MethodBase>();
            // Same input rule as idBtnRepeatMove_Click: a non-integer count shows a message and
            // nothing runs.
            if (!int.TryParse(tbGripperCount.Text, out time))
            {
                MessageBox.Show("次数格式不正确！");
                return;
            }
            // 5. 进SpinCloumn
            tbGripperCount.Text = "0";
            // Builds the same list as idBtnRepeatMove_Click: N+1 enter pairs, then N+1 exit pairs.
            for (var j = 0; j <= time; j++)
            {
                mb = GetMethod_010501();
                mbList.Add(mb);
                mb = GetMethod_050202();
                mbList.Add(mb);
            }
            // 6. 出SpinCloumn
            for (var j = 0; j <= time; j++)
            {
                mb = GetMethod_050203();
                mbList.Add(mb);
                mb = GetMethod_010213();
                mbList.Add(mb);
            }
            // Runs the list on a pool thread and counts each finished method in the box through
            // the dispatcher.
            Task.Run(() =>
            {
                foreach (var item in mbList)
                {
                    DriverTool.Instance().ExecuteMethodFinish(item);
                    this.Dispatcher.Invoke((Action)delegate
                    {
                        int back = Convert.ToInt32(tbGripperCount.Text);
                        back++;
                        tbGripperCount.Text = back.ToString();
                    });
                }
            });
        }
        /// <summary>
        /// holder处于close状态测试
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void idBtnTestHolderClose_Click(object sender, RoutedEventArgs e)
        {
            //close
            var method = GetMethod_010209();
            // Unlike the repeat tests, this call runs on the UI thread inside the click handler,
            // so the window waits until it returns.
            DriverTool.Instance().ExecuteMethodFinish(method);
        }
    }
}
