/*
 * Drives a calibration page for a tip arm. It builds a list of calibration points by filtering
 * fixed region entries by the selected arm. The user steps through those points with back and next
 * buttons that wrap around. Device actions run through Blockdo: loading a tip, a longer chain of
 * load tip, choice, aspirate, gripper transfer and unload tip, and single-axis moves. All of these
 * read arm, region and mode settings from CurrentConfig.AppSetting and the shared app_main
 * components. A long flag accessed through Interlocked marks a running operation so the tip button
 * can act as cancel. IsApply is stored on the shared busy dealer, so the apply and cancel handlers
 * see the same value.
 */
using DriverLib.Engine;
using DriverManager.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverTest.UIView.Common;
using DriverManager;
using DriverLibrary;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX5.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX5 : UserControl
    {
        /// <summary>
        /// 将用于显示校准点坐标
        /// </summary>
        public PositionCoord NowPos { get; set; } = new PositionCoord();
        /// <summary>
        /// 校准点列表
        /// </summary>
        public ObservableCollection<PositionCoord> ListCalibrationCoord { get; set; }
    = new ObservableCollection<PositionCoord>();
        /// <summary>
        /// 待校准的所有坐标
        /// </summary>
        public List<PositionCoord> listCalibrateCoord = new List<PositionCoord>();
        /// <summary>
        /// 当前校准对应的垂直Index
        /// </summary>
        public int CurrentIndex { get; set; }

        /// <summary>
        /// 当前点取TIP位
        /// </summary> 
        PositionCoord op_Site { get; set; } = new PositionCoord();

        /// <summary>
        /// 当前等待的时间 s
        /// </summary>
        private double nowTime;

        /// <summary>
        /// 设为true时，运动前需要取Tip
        /// </summary>
        private bool IsDirtyTime;

        /// <summary>
        /// 是否已经应用 
        /// </summary>
        public bool IsApply
        {
            // The getter and setter do not use a backing field here; they read and write the
            // shared dealer's IsApply, so every control using this DealerContext<bool>.Dealer sees
            // the same applied state.
            get { return DriverTest.UIView.Common.WindowsManager.OperateBusyDealer.DealerContext<bool>.Dealer.IsApply; }
            set { DriverTest.UIView.Common.WindowsManager.OperateBusyDealer.DealerContext<bool>.Dealer.IsApply = value; }
        }

        /// <summary>
        /// 当前标定的校准坐标进度文本
        /// </summary>
        public string IndexText
        {
            // Shows a one-based position over the list size; for example, CurrentIndex 0 with one
            // point gives "1 / 1".
            get { return $"{CurrentIndex + 1} / {listCalibrateCoord.Count}"; }
        }
        /// <summary>
        /// 加载校准坐标进度条
        /// </summary>
        public void LoadCalibrationCoords()
        {
            //获取所有页的UWObjCoordinate
            //XTP的坐标是用6个点位来校准，需要标准
            listCalibrateCoord = GetAllUWObjCoordinateExCaliCoords();

            // Only the bound collection is cleared here; CurrentIndex is left as it was, so a
            // caller that reloads must keep it within the new list's range.
            this.ListCalibrationCoord.Clear();
        }
        /// <summary>
        /// 获取所有页的UWObjCoordinate
        /// </summary>
        /// <returns></returns>
        public List<PositionCoord> GetAllUWObjCoordinateExCaliCoords()
        {
            // Only entries whose Region equals this value survive the filters below, so at most
            // the first of the four entries can be returned.
            int regionIndex = 1;
            // Four fixed entries on the configured tip arm, each with Hole 2; only their Region
            // values differ.
            List<PositionCoord> rets = new List<PositionCoord>
            {
                new PositionCoord() { ArmId = CurrentConfig.AppSetting.Process.TipArmId, Region = "1", Hole = 2 },
                new PositionCoord() { ArmId = CurrentConfig.AppSetting.Process.TipArmId, Region = "1524", Hole = 2 },
                new PositionCoord() { ArmId = CurrentConfig.AppSetting.Process.TipArmId, Region = "3013", Hole = 2 },
                new PositionCoord() { ArmId = CurrentConfig.AppSetting.Process.TipArmId, Region = "2079", Hole = 2 },
            };

            if (CurrentConfig.AppSetting.Speedup.IsCalibOnlyUseLocIndex)
            {
                // Only the entry of region regionIndex can pass, and only when its arm id equals
                // the combo box index plus one (the combo box is 0-based, arm ids are 1-based).
                return rets.Where(e =>e.ArmId== idArmComboBox.SelectedIndex + 1 && 
                e.Region == string.Format("{0}", regionIndex)).ToList();
            }
            // The result is empty unless TipArmId equals the arm combo box index plus one, so
            // callers that index into it must handle zero entries.
            return rets.Where(e => e.ArmId == idArmComboBox.SelectedIndex + 1 && 
                e.Region == string.Format("{0}", regionIndex)).ToList();
        }
        /// <summary>
        /// Enables the set-coordinate button before calling getChoice.
        /// </summary>
        public void InitData()
        {
            // 加载Tip臂到Tip控件(选取夹爪)
            btnSetGrabCoord.IsEnabled = true;
            getChoice();
        }
        /// <summary>
        /// Nonzero while an operation started from this page is running; it is a long so
        /// Interlocked.Exchange and Interlocked.Read can update and read it atomically.
        /// </summary>
        private long isStop;

        private void SetIsStop(long val)
        {
            // The flag is stored before the busy state is started, so GetIsStop reports true as
            // soon as this returns.
            Interlocked.Exchange(ref isStop, val);

            // Only a positive value starts the busy state. The first callback is empty, and the
            // second one re-enables btnSkip.
            if (val > 0)
            {
                DriverTest.UIView.Common.WindowsManager.OperateBusyDealer.DealerContext<bool>.Dealer.BeginBusy(() =>
                {
                    ;
                }, () =>
                {
                    btnSkip.IsEnabled = true;
                });
            }
        }

        private bool GetIsStop()
        {
            // Any positive value counts as stopped, matching the val > 0 test in SetIsStop.
            return Interlocked.Read(ref isStop) > 0;
        }

        // 1. 取tip
        private async void GetTip_Click(object sender, RoutedEventArgs e)
        {
            // 点击取消
            if (GetIsStop())
            {
                // A click while the flag is set acts as cancel: it clears the flag, restores the
                // caption and returns without moving anything.
                SetIsStop(0);
                btnGottip.Content = "取tip";
                return;
            }
            else
                btnGottip.Content = "取消";

            // Starting a tip pick marks the calibration as not applied, so a later cancel asks for
            // confirmation.
            IsApply = false;

            // Setting the flag first means a second click during the load below takes the cancel
            // path above.
            SetIsStop(1);
            btnGottip.IsEnabled = false;
            btnSkip.IsEnabled = false;
            btnLostTip.IsEnabled = false;

            // The field op_Site is read later inside the Blockdo lambda. If georganTipSys finds no
            // matching coordinate it is null, and building the load parameters dereferences it.
            op_Site = georganTipSys(CurrentIndex);

            bool hasTip = false;
            // Asks the first engine arm whether a tip is present, passing a six-element zero
            // array. ret 0 together with hasTip true counts as success.
            int ret = DriverLib.Engine.MethodAction.Instance.ADPCheckTip(DriverLib.Engine.MethodAction.Instance.ArmIds[0], ref hasTip, new int[] { 0, 0, 0, 0, 0, 0 });

            // On failure, the flag and caption are reset, but execution still continues to the
            // load below.
            if (!(ret == 0 && hasTip))
            {
                SetIsStop(0);
                btnGottip.Content = "取Tip";
            }
            await Task.Delay(0);

            // LoadTip is built from the field op_Site, using its arm, region and hole.
            await Blockdo(new Func<HxResult>(() =>
            {
                HxResult hxResult = default;
                LoadTipsMParamWH loadTipsMParam = new LoadTipsMParamWH()
                {
                    ArmId = op_Site.ArmId,
                    Region = op_Site.Region,
                    Hole = op_Site.Hole
                };
                hxResult = DriverLib.Engine.MethodAction.Instance.LoadTip(loadTipsMParam);
                return hxResult;
            }));

            // After the load, the tip and skip buttons are re-enabled and the flag is cleared.
            btnGottip.IsEnabled = true;
            SetIsStop(0);
            btnGottip.Content = "取Tip";
            btnSkip.IsEnabled = true;

            // 如果该工站是尖头枪，可以开启丢Tip按钮
            btnLostTip.IsEnabled = CurrentConfig.AppSetting.Process.TipArmType == 1 ? true : false;

            // Set after a tip is loaded; btnSkip_Click clears it again once its sequence finishes.
            IsDirtyTime = true;
        }
        // 2. 
        private void SetGrabCoord_Click(object sender, RoutedEventArgs e)
        {
            // Opens the motor selection dialog in calibration-coordinate mode for the configured
            // tip arm.
            DriverSelectMotorDialog driver_select_motor_dialog = new DriverSelectMotorDialog(DriverMultDialogType.SelectCalibrationCoord);
            // ArmIndex is zero-based, so TipArmId is shifted down by one; for example, TipArmId 2
            // gives index 1.
            driver_select_motor_dialog.ArmIndex = CurrentConfig.AppSetting.Process.TipArmId - 1;

            // If no calibration coordinate matches, op_pos is null and the SetSite call below
            // throws.
            var op_pos = georganCalibSys(CurrentIndex);

            driver_select_motor_dialog.SetSite(op_pos.ArmId, op_pos.Region, op_pos.Hole);

            // ShowDialog is modal, so this handler does not return until the dialog closes.
            driver_select_motor_dialog.ShowDialog();
        }
        private void btn_return_Click(object sender, RoutedEventArgs e)
        {
            // Sets the stop flag and its busy state before changing the point index.
            SetIsStop(1);

            // 回退上一个校准点
            if (CurrentIndex -1 >= 0)
            {
                // The index steps back normally while it stays at zero or above.
                CurrentIndex--;
            }
            else
            {
                // Wraps from the first point to the last; for example, with three points index 0
                // becomes 2, and with one point it stays 0.
                CurrentIndex = listCalibrateCoord.Count - 1;
            }
            resetHomeCoord();
        }
        private void btn_next_Click(object sender, RoutedEventArgs e)
        {
            // Sets the stop flag and its busy state before changing the point index.
            SetIsStop(1);
            // Wraps forward with a modulo; for example, index 2 of 3 becomes 0. The list must not
            // be empty, or the modulo divides by zero.
            CurrentIndex = (CurrentIndex + 1) % listCalibrateCoord.Count;
            resetHomeCoord();
        }
        private void btn_Apply_Click(object sender, RoutedEventArgs e)
        {
            // 2.
            resetHomeCoord();

            // Marks the calibration as applied and allows the dealer to close before the follow-up
            // steps run.
            IsApply = true;
            DriverTest.UIView.Common.WindowsManager.OperateBusyDealer.DealerContext<bool>.Dealer.CanClose = true;

            // 3.
            app_main.physicAllViewModel.AnalysIntervalCoords();

            // 4.
            // 回到Home原点
            DriverHomeThread.interfaceDriverHomeThread.WaitHome();

            // When Process.Type is 1, the handler stops after homing and SetConcenter is not
            // called.
            if (CurrentConfig.AppSetting.Process.Type == 1)
                return;

            // 5.
            (app_main.tipsComp as TipsComp).SetConcenter();
        }

        // 取消
        private void btnCalibCancel_Click(object sender, RoutedEventArgs e)
        {
            // Once applied, cancelling closes without asking and disables the apply button.
            if (IsApply)
            {
                DriverTest.UIView.Common.WindowsManager.OperateBusyDealer.DealerContext<bool>.Dealer.CanClose = true;
                resetHomeCoord();
                btnApply.IsEnabled = false;
            }
            else
            {
                // Not applied yet: the user must confirm losing the calibration data before the
                // page may close.
                DriverMessageBox driver_message_box = new DriverMessageBox(DriverMultMessageBoxType.OKCancel_WARN, "退出校准会导致校准数据丢失。\r\n是否退出校准？");
                driver_message_box.ShowDialog();
                // Only an OK result allows closing and resets; any other result leaves the page
                // unchanged.
                if (driver_message_box.DialogResult == true)
                {

                    DriverTest.UIView.Common.WindowsManager.OperateBusyDealer.DealerContext<bool>.Dealer.CanClose = true;

                    resetHomeCoord();

                }
            }
        }

        /// <summary>
        /// 排队取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnSkip_Click(object sender, RoutedEventArgs e)
        {
            // Clears the stop flag first, so the tip button's next click starts a new pick instead
            // of cancelling.
            SetIsStop(0);

            // 单枪取
            {
                #region 取Tip
                // FirstOrDefault keeps a sequence equal to TipArmId, then one is added. For
                // example, with TipArmId 2 and 2 in ArmSeqs, armId is 3; with no match the default
                // 0 gives armId 1.
                int armId = app_main.tipsComp.ArmSeqs.FirstOrDefault(seq => seq - 1 == CurrentConfig.AppSetting.Process.TipArmId - 1) + 1;

                // This local LocatedSite hides the op_Site field for the rest of the block.
                LocatedSite op_Site;
                // The setting chooses which engine lookup gives the site. The depth argument is
                // half the tip length plus 2; for example, a 50 mm tip gives 27.
                if (CurrentConfig.AppSetting.Speedup.IsCalibOnlyUseLocIndex)
                {
                    op_Site = DriverLib.Engine.MethodAction.Instance.GetArmAcrossLocatedSite(armId, 1, (app_main.tipsComp.TipsBizLength_mm / 2f) + 2.0f);
                }
                else
                {
                    //当前页的第一行第一列
                    op_Site = DriverLib.Engine.MethodAction.Instance.GetArmLocatedSite(armId, 1, (app_main.tipsComp.TipsBizLength_mm / 2f) + 2.0f);
                }


                // The tip is loaded on TipArmId itself, not on the armId computed above, at the
                // site just looked up.
                LoadTipsMParamWH loadTipsMParam = new LoadTipsMParamWH()
                {
                    ArmId = CurrentConfig.AppSetting.Process.TipArmId,
                    Region = op_Site.Region,
                    Hole = op_Site.Hole
                };

                // Each Blockdo call is awaited in turn, so load tip, choice, aspirate, transfer
                // and unload tip run in that fixed order.
                await Blockdo(new Func<HxResult>(() =>
                {
                    HxResult hxResult = default;
                    hxResult = DriverLib.Engine.MethodAction.Instance.LoadTip(loadTipsMParam);
                    return hxResult;
                }));
                #endregion

                //2. 执行去液面
                await Blockdo(new Func<HxResult>(() =>
                {
                    HxResult hxResult = default;
                    // Channels start from FixedUtils.TrueValues(), and channel 0 is then set to
                    // true explicitly.
                    ChoiceMParamWH choiceMParam = new ChoiceMParamWH()
                    {
                        ArmId = CurrentConfig.AppSetting.Process.TipArmId,
                        Channels = FixedUtils.TrueValues(),
                        Region = op_Site.Region,
                        Hole = op_Site.Hole,
                    };
                    choiceMParam.Channels[0] = true;
                    hxResult = DriverLib.Engine.MethodAction.Instance.Choice(choiceMParam);
                    return hxResult;
                }));

                await Blockdo(new Func<HxResult>(() =>
                {
                    HxResult hxResult = default;
                    // Aspirates at the same site with SpeedUL_s 1000, using the same channel setup
                    // as the choice step.
                    AspirateMParamWH aspirateMParam = new AspirateMParamWH()
                    {
                        ArmId = CurrentConfig.AppSetting.Process.TipArmId,
                        Channels = FixedUtils.TrueValues(),
                        Region = op_Site.Region,
                        Hole = op_Site.Hole,
                        SpeedUL_s = 1000

                    };
                    aspirateMParam.Channels[0] = true;
                    hxResult = DriverLib.Engine.MethodAction.Instance.Aspirate(aspirateMParam);
                    return hxResult;
                }));


                // 3.转移计算坐标
                await Blockdo(new Func<HxResult>(() =>
                {
                    HxResult hxResult = default;
                    GripTransportMParam gripTransportMParam = null;
                    GripTransportMParam unloadTransportMParam =null;

                    // A TipArmType of 0 combined with the setting gives LocalTransport. The source
                    // is the first rack region mapped to the tip arm, and the destination is the
                    // last rack region mapped to RecycleArmId1.
                    if (CurrentConfig.AppSetting.Speedup.IsCalibOnlyUseLocIndex && CurrentConfig.AppSetting.Process.TipArmType == 0 /*定枪*/)
                    {
                        gripTransportMParam = new GripTransportMParam();
                        gripTransportMParam.ArmIds = new byte[] { Convert.ToByte(CurrentConfig.AppSetting.Process.TipArmId) };
                        gripTransportMParam.SrcRegions = new short[] { Convert.ToInt16(AppUtils.UintArmToRackRegionIds[Convert.ToInt32(CurrentConfig.AppSetting.Process.TipArmId)][0]) };
                        gripTransportMParam.DestRegions = new short[] { Convert.ToInt16(AppUtils.UintArmToRackRegionIds[Convert.ToInt32(CurrentConfig.AppSetting.Speedup.RecycleArmId1)][AppUtils.UintArmToRackRegionIds[Convert.ToInt32(CurrentConfig.AppSetting.Speedup.RecycleArmId1)].Length - 1]) };
                        gripTransportMParam.CalibrateCoord = false;
                        gripTransportMParam.RuleBack = GripRuleBack.LocalTransport;

                        unloadTransportMParam = new GripTransportMParam();
                        unloadTransportMParam.ArmIds = new byte[] { Convert.ToByte(CurrentConfig.AppSetting.Process.TipArmId) };
                        unloadTransportMParam.SrcRegions = new short[] { Convert.ToInt16(AppUtils.UintArmToRackRegionIds[Convert.ToInt32(CurrentConfig.AppSetting.Speedup.RecycleArmId1)][AppUtils.UintArmToRackRegionIds[Convert.ToInt32(CurrentConfig.AppSetting.Speedup.RecycleArmId1)].Length - 1]) };
                        unloadTransportMParam.DestRegions = new short[] { Convert.ToInt16(AppUtils.UintArmToRackRegionIds[Convert.ToInt32(CurrentConfig.AppSetting.Process.TipArmId)][0]) };
                        unloadTransportMParam.CalibrateCoord = false;
                        unloadTransportMParam.RuleBack = GripRuleBack.LocalTransport;
                    }
                    else if (CurrentConfig.AppSetting.Process.TipArmType == 0 /*定枪*/)
                    {
                        gripTransportMParam = new GripTransportMParam();
                        gripTransportMParam.ArmIds = new byte[] { Convert.ToByte(CurrentConfig.AppSetting.Process.TipArmId) };
                        gripTransportMParam.SrcRegions = new short[] { Convert.ToInt16(AppUtils.UintArmToRackRegionIds[Convert.ToInt32(CurrentConfig.AppSetting.Process.TipArmId)][0]) };
                        gripTransportMParam.DestRegions = new short[] { Convert.ToInt16(AppUtils.UintArmToRackRegionIds[Convert.ToInt32(CurrentConfig.AppSetting.Speedup.RecycleArmId1)][AppUtils.UintArmToRackRegionIds[Convert.ToInt32(CurrentConfig.AppSetting.Speedup.RecycleArmId1)].Length - 1]) };
                        gripTransportMParam.CalibrateCoord = false;
                        gripTransportMParam.RuleBack = GripRuleBack.Transport;

                        unloadTransportMParam = new GripTransportMParam();
                        unloadTransportMParam.ArmIds = new byte[] { Convert.ToByte(CurrentConfig.AppSetting.Process.TipArmId) };
                        unloadTransportMParam.SrcRegions = new short[] { Convert.ToInt16(AppUtils.UintArmToRackRegionIds[Convert.ToInt32(CurrentConfig.AppSetting.Speedup.RecycleArmId1)][AppUtils.UintArmToRackRegionIds[Convert.ToInt32(CurrentConfig.AppSetting.Speedup.RecycleArmId1)].Length - 1]) };
                        unloadTransportMParam.DestRegions = new short[] { Convert.ToInt16(AppUtils.UintArmToRackRegionIds[Convert.ToInt32(CurrentConfig.AppSetting.Process.TipArmId)][0]) };
                        unloadTransportMParam.CalibrateCoord = false;
                        unloadTransportMParam.RuleBack = GripRuleBack.Transport;

                    }
                    else if (CurrentConfig.AppSetting.Process.TipArmType == 1 /*移动枪*/)
                    {
                        gripTransportMParam = new GripTransportMParam();
                        gripTransportMParam.ArmIds = new byte[] { Convert.ToByte(CurrentConfig.AppSetting.Process.TipArmId) };
                        gripTransportMParam.SrcRegions = new short[] { Convert.ToInt16(CurrentConfig.AppSetting.Process.TipPointToRegion1) };
                        gripTransportMParam.DestRegions = new short[] { Convert.ToInt16(AppUtils.UintArmToRackRegionIds[Convert.ToInt32(CurrentConfig.AppSetting.Speedup.RecycleArmId1)][AppUtils.UintArmToRackRegionIds[Convert.ToInt32(CurrentConfig.AppSetting.Speedup.RecycleArmId1)].Length - 1]) };
                        gripTransportMParam.CalibrateCoord = false;                                         
                        gripTransportMParam.RuleBack = GripRuleBack.Transport;
                    }

                    // Only gripTransportMParam is passed to Transfer.
                    hxResult = DriverLib.Engine.MethodAction.Instance.Transfer(gripTransportMParam);

                      
                    return hxResult;
                }));



                // The tip is unloaded back at the same region and hole it was loaded from.
                UnloadTipsMParamWH unloadTipsMParam = new UnloadTipsMParamWH()
                {
                    ArmId = CurrentConfig.AppSetting.Process.TipArmId,
                    Region = op_Site.Region,
                    Hole = op_Site.Hole
                };
                await Blockdo(new Func<HxResult>(() =>
                {
                    HxResult hxResult = default;
                    hxResult = DriverLib.Engine.MethodAction.Instance.UnloadTip(unloadTipsMParam);
                    return hxResult;
                }));

                // Clears the flag that GetTip_Click sets, then releases the stop flag once the
                // whole sequence has finished.
                IsDirtyTime = false;

                SetIsStop(0);
            }

        }

        private void btnMoveToLocate_Click(object sender, RoutedEventArgs e)
        {

        }


        #region 获取指定使用 的Type为Calibration坐标
        /// <summary>
        /// With the setting on, the match uses the configured TipArmId; otherwise it uses the arm
        /// combo box. Both look for region "1" and return null if nothing matches.
        /// </summary>
        private PositionCoord georganCalibSys(int index)
        {
            if (CurrentConfig.AppSetting.Speedup.IsCalibOnlyUseLocIndex)
            {
                return listCalibrateCoord.FirstOrDefault(e => e.ArmId == CurrentConfig.AppSetting.Process.TipArmId &&
                e.Region == "1");
            }
            return listCalibrateCoord.FirstOrDefault(e => e.ArmId == idArmComboBox.SelectedIndex + 1 && e.Region == "1");
        }

        /// <summary>
        /// 获取指定使用 的Type为Tip坐标 
        /// 暂时用校准坐标替代。
        /// 后期Tip坐标为单独的坐标
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private PositionCoord georganTipSys(int index)
        {
            // With the setting on, the tip arm combo box chooses the arm. Otherwise the region and
            // hole must equal TipPointToRegion1 and TipPointToRegion2. Because the list only holds
            // region "1" entries with Hole 2, a match needs exactly those two values.
            if (CurrentConfig.AppSetting.Speedup.IsCalibOnlyUseLocIndex)
            {
                return listCalibrateCoord.FirstOrDefault(e => e.ArmId == idTipArmComboBox.SelectedIndex + 1 &&
               e.Region == "1");
            }
            return listCalibrateCoord.FirstOrDefault(e => e.ArmId == idArmComboBox.SelectedIndex + 1 &&
            e.Region == CurrentConfig.AppSetting.Process.TipPointToRegion1 && e.Hole == CurrentConfig.AppSetting.Process.TipPointToRegion2);
        }
        #endregion   



        // 获取臂的设备坐标
        private DriverLibrary.AxisSet GetTipsMParam(byte armId)
        {
            // The byte overload treats armId as one-based and reads Arm[armId - 1]. Each
            // configured axis number passes through Convert.ToByte, which throws on values above
            // 255.
            DriverLibrary.AxisSet set = new DriverLibrary.AxisSet();
            set.AxisX = Convert.ToByte(CurrentConfig.AppSetting.Arm[armId - Convert.ToByte(1)].AxisX).ToString();
            set.AxisGrab = Convert.ToByte(CurrentConfig.AppSetting.Arm[armId - Convert.ToByte(1)].AxisGrab).ToString();
            set.AxisGrabRotate = Convert.ToByte(CurrentConfig.AppSetting.Arm[armId - Convert.ToByte(1)].AxisGrabRotate).ToString();
            // The up-down and front-back axes set ModuleID on the AxisSet's existing sub-objects,
            // while the other axes are stored as strings.
            set.AxisGrabUD.ModuleID = Convert.ToByte(CurrentConfig.AppSetting.Arm[armId - Convert.ToByte(1)].AxisGrabUD);
            set.AxisGrabFB.ModuleID = Convert.ToByte(CurrentConfig.AppSetting.Arm[armId - Convert.ToByte(1)].AxisGrabFB);
            set.AxisGrabCurrent = Convert.ToByte(CurrentConfig.AppSetting.Arm[armId - Convert.ToByte(1)].AxisGrabCurrent).ToString();

            return set;
        }

        private string GetTipsName()
        {
            // Joins the type, a hyphen, the size and the length in millimetres; the size and
            // length have no separator between them.
            return $"{app_main.tipsComp.TipsBizType_str}-{app_main.tipsComp.TipsBizSize_str}{app_main.tipsComp.TipsBizLength_mm}";
        }

        /// <summary>
        /// 移动到枪Tip的操作
        /// </summary>
        /// <param name="op_pos"></param>
        /// <returns></returns>
        private HxResult hxMoveTipsPos(PositionCoord op_pos, out DriverLibrary.HXAxis axesGrab)
        {
            // 获取此枪的设备坐标
            DriverLibrary.AxisSet set = GetTipsMParam(Convert.ToByte(op_pos.ArmId));


            // Called with Convert.ToByte(op_pos.ArmId), so the one-based byte overload of
            // GetTipsMParam is chosen above.
            DriverLibrary.HXAxis axesGrabUD = (DriverLibrary.HXAxis)app_main.grippersComp.GetAxisByType(set.AxisGrabUD);
            axesGrab = (DriverLibrary.HXAxis)app_main.grippersComp.GetAxisByType(set.AxisGrab);

            // The target is 80% of the grab axis's remaining travel, with a minimum of 5. For
            // example, FsLimit 100 and CurPos 40 give 48, while CurPos 98 gives 1.6, which is
            // raised to 5.
            float NewPos = (axesGrab.FsLimit - axesGrab.CurPos) * 0.8f;
            if (NewPos < 5) NewPos = 5;

            // 移动到当前坐标
            hxMoveXYPos(axesGrabUD, NewPos);
            // The gripper list is zero-based, so ArmId - 1 selects this arm's XY axes before
            // moving to the coordinate's region and hole.
            hxMoveXYPos(app_main.grippersComp.gripperXYComps[op_pos.ArmId - 1].AxesComps.MotionDevice.axisX,
                       app_main.grippersComp.gripperXYComps[op_pos.ArmId - 1].AxesComps.MotionDevice.axisY,
                            op_pos.Region, op_pos.Hole,op_pos.ArmId-1
                            );


            // 伸出，Max*0.8
            hxMoveAbsPos(axesGrab, axesGrab.FsLimit * 0.8f);

            // 升到底部
            hxMoveAbsPos(axesGrabUD, 0);


            DsidDebug.Singleton.Save($"已完成移至取Tip坐标:({axesGrab.AxisName},{axesGrabUD.AxisName})");
            // Returns code 0 no matter how the moves went, and axesGrab is always assigned for the
            // caller.
            return new HxResult(0);
        }
        // 升起来
        private HxResult hxMovePos(DriverLibrary.HXAxis axesGrabUD, PositionCoord op_pos, out DriverLibrary.HXAxis axesGrab,
            bool movePos = true, bool moveRotate = true)
        {
            // Again converted to byte, so the one-based overload is used.
            DriverLibrary.AxisSet set = GetTipsMParam(Convert.ToByte(op_pos.ArmId));

            if (movePos)
            {
                // Raises the up-down axis to its limit, then stores the reached position as the
                // gripper's rack Y coordinate.
                hxMoveXYPos(axesGrabUD, axesGrabUD.FsLimit);
                app_main.grippersComp.gripperXYComps[op_pos.ArmId - 1].RackCoord.GripperRxyCoord.Y = axesGrabUD.CurPos;

                // 水平摆正
                hxMoveXYPos(app_main.grippersComp.gripperXYComps[op_pos.ArmId - 1].AxesComps.MotionDevice.axisX,
                           app_main.grippersComp.gripperXYComps[op_pos.ArmId - 1].AxesComps.MotionDevice.axisY,
                                app_main.grippersComp.gripperXYComps[op_pos.ArmId - 1].RackCoord.CurrentRegionIndex,
                                app_main.grippersComp.gripperXYComps[op_pos.ArmId - 1].RackCoord.CurrentHoleIndex,
                                op_pos.ArmId-1
                                );
            }

            // axesGrab is assigned whether or not movePos or moveRotate are set, as an out
            // parameter requires.
            axesGrab = (DriverLibrary.HXAxis)app_main.grippersComp.GetAxisByType(set.AxisGrab);
            if (moveRotate)
            {
                // When moveRotate is set, the rotation axis is moved to 0.
                hxMoveAbsPos((DriverLibrary.HXAxis)app_main.grippersComp.GetAxisByType(set.AxisGrabRotate), 0);
            }

            DsidDebug.Singleton.Save($"已完成抬起至指定坐标:({axesGrab.AxisName},{axesGrabUD.AxisName})");
            return new HxResult(0);
        }


        /// <summary>
        /// 保存设备坐标点及坐标偏移量坐标
        /// </summary>
        /// <param name="o2p_Site"></param>
        private void saveXYSite_K(PositionCoord o2p_Site)
        {
            //根据实际延时修改此处
            Thread.Sleep(3000);
        }
        // 保存结果
        public int saveRecord(PositionCoord op_Site, DriverLibrary.HXAxis axesX, DriverLibrary.HXAxis axesY)
        {
            // Records the X and Y axes' current positions for the site with diameter 8, calibrate
            // mode G and status Free. It returns AddData's result unchanged.
            int num = app_main.dataRWDal.recordsSites.AddData(new RecordStatsSite()
            {
                Region = op_Site.Region,
                Hole = op_Site.Hole,
                ArmId = op_Site.ArmId,
                IP_X = axesX.CurPos,
                IP_Y = axesY.CurPos,
                Diameter = 8,
                CalibrateMode = (UInt16)DriverLibrary.CalibrateMode.G,
                Status = (Byte)CooridinateState.Free,
            });
            return num;
        }

        /// <summary>
        /// 修改保存结果
        /// </summary>
        /// <param name="op_Site"></param>
        /// <param name="recordStatsSite1"></param>
        /// <returns></returns>
        int saveRecord(DriverTest.UIView.Common.PositionCoord op_Site, RecordStatsSite recordStatsSite1)
        {
            // Unlike the overload above, this copies Id, IP_X, IP_Y and the X and Y offsets from
            // an existing record, while region, hole and arm come from op_Site.
            int num = app_main.dataRWDal.recordsSites.AddData(new RecordStatsSite()
            {
                Id = recordStatsSite1.Id,
                Region = op_Site.Region,
                Hole = op_Site.Hole,
                ArmId = op_Site.ArmId,
                IP_X = recordStatsSite1.IP_X,
                IP_Y = recordStatsSite1.IP_Y,
                Diameter = 8,
                CalibrateMode = (UInt16)DriverLibrary.CalibrateMode.G,
                Status = (Byte)CooridinateState.Free,
                XOffset = recordStatsSite1.XOffset,
                YOffset = recordStatsSite1.YOffset
            });


            return num;
        }


        // 获取臂上枪的坐标
        private DriverLibrary.AxisSet GetTipsMParam(int armId)
        {
            // The int overload uses armId directly as a zero-based index into Arm. Passing a
            // one-based arm id as an int therefore selects the next arm, not the one the byte
            // overload would pick.
            DriverLibrary.AxisSet set = new DriverLibrary.AxisSet();
            set.AxisX = Convert.ToByte(CurrentConfig.AppSetting.Arm[armId].AxisX).ToString();
            set.AxisGrab = Convert.ToByte(CurrentConfig.AppSetting.Arm[armId].AxisGrab).ToString();
            set.AxisGrabRotate = Convert.ToByte(CurrentConfig.AppSetting.Arm[armId].AxisGrabRotate).ToString();
            set.AxisGrabUD.ModuleID = Convert.ToByte(CurrentConfig.AppSetting.Arm[armId].AxisGrabUD);
            set.AxisGrabFB.ModuleID = Convert.ToByte(CurrentConfig.AppSetting.Arm[armId].AxisGrabFB);
            set.AxisGrabCurrent = Convert.ToByte(CurrentConfig.AppSetting.Arm[armId].AxisGrabCurrent).ToString();

            return set;
        }
    }
}
