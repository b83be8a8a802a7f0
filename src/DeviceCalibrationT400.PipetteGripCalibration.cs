/*
 * Drives T400 calibration and manual motion from WPF button clicks: pipette-head calibration, tip
 * load and unload, aspirate and dispense, and gripper transfers between GripRegion positions. Each
 * handler builds a fresh AxisSet through ConvertObj. Most then query tip presence on
 * MethodAction.Instance.ArmIds[0] with ADPCheckTip and stop with a message when the query fails or
 * the tip state is wrong for the action, before filling a parameter object from the form controls.
 * The motion call runs on a pool thread through Task.Run, and its return is cast to HxResult,
 * whose result flag picks the success or failure message. The awaits resume on the UI thread, so
 * control reads and message boxes after them, direct or through Dispatcher.Invoke, run there. Head
 * calibration, tip load and tip unload then poll AxisSetDownAndRead until the reported tip type
 * matches what the action should leave.
 */
using DataRWDalDrive;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverTest.UIView.Common;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

using System.Runtime.CompilerServices;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationT400 : UserControl
    {
   
        #region 圆心校准，抓头校准

        #region 移液头校准

        /// <summary>
        /// Runs the pipette-head calibration through Choice, using the source region, direction,
        /// grid, speed and volume from the form. It counts as done only when a reread of the axes
        /// reports the tip type chosen in Num_TipsType.
        /// </summary>
        private async void BtnChannelCorrection_Click(object sender, RoutedEventArgs e)
        {
            // The tip query uses its own AxisSet with tip type 1. No check follows it, so the
            // calibration goes ahead whatever ADPCheckTip reports.
            var axes = new AxisSet().ConvertObj<AxisSet>();
            axes.AxisChoiceChannelB = 0; axes.AxisChoiceChannelS = null; axes.TipsType = 1;
            var ret = DriverLib.Engine.MethodAction.Instance.ADPCheckTip(DriverLib.Engine.MethodAction.Instance.ArmIds[0], out var ishastip, axes.TipsType);
            // A new AxisSet replaces the query one, so TipsType 1 does not carry into the Choice
            // parameters. ArmIdU is the combo index plus one, so the first entry selects arm 1.
            axes = new AxisSet().ConvertObj<AxisSet>();
            axes.AxisChoiceChannelB = 0; axes.AxisChoiceChannelS = null; axes.ArmIdU = idArmComboBox.SelectedIndex + 1;
            // Direction is the grid combo index plus one, so index 2 gives 3. The numeric controls
            // go through explicit int casts, which drop any fractional part.
            var param = new ChoiceMParamWH()
            {
                Axes = axes,
                Type = 0,
                Src = Cbo_ChannelCorrectionPos.Region,
                Direction = Cbo_ChannelCorrectionChannelsGrid.SelectedIndex + 1,
                AspirateGrid = (int)Num_AspirateChannelCorrectionChannelsGrid.Value,
                ChoiceSpeed = (int)Num_AspirateChannelCorrectionSpeed.Value,
                ChoiceVol = (int)Num_AspirateChannelCorrectionVolume.Value,
            };
            var j = await Task.Run(() =>
            {
                // Choice runs off the UI thread during the motion. The lambda captures param
                // itself, so the confirmation loop below reads and updates the same object.
                return (HxResult)DriverLib.Engine.MethodAction.Instance.Choice(param);
            });
            if (j.result)
            {
                int i = 0;
                //判断头知否换成功
                Thread.Sleep(1000);
                // The first comparison uses the TipsType of the freshly built AxisSet, not a
                // reading from the device; only AxisSetDownAndRead changes it. If the two already
                // agree, for example both 2, no reread happens.
                while (param.Axes.TipsType != Convert.ToInt32(Num_TipsType.Value))
                {
                    // Passing param.Axes by ref requires Axes to be a field, and lets
                    // AxisSetDownAndRead replace it with the reread state. A false return is only
                    // logged; the pass still counts toward the limit and the loop tries again.
                    if (!AxisSetDownAndRead(param.Axes, DriverLib.Engine.MethodAction.Instance.ArmIds[0], ref param.Axes))
                    {
                        DriverLib.Common.LogHelper.Error("移液头校准成功log更新失败");
                    }
                    Thread.Sleep(1000);
                    // i is tested before it is incremented, so the loop ends after at most five
                    // rereads.
                    if (i++ > 3)
                    {
                        break;
                    }
                }
                // Success means the type matched within the five rereads. Worst case is about 1 s
                // plus five passes of 1 s before the failure message.
                if (param.Axes.TipsType == Convert.ToInt32(Num_TipsType.Value))
                {
                    // Called from the UI thread, Dispatcher.Invoke runs the message box at once
                    // and returns only after the user closes it.
                    this.Dispatcher.Invoke(() =>
                    {
                        MessageBox.Show("移液头校准成功！");
                    });
                }
                else
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        MessageBox.Show("T400 移液头校准失败！");
                    });
                }
            }
            else
            {
                // A failed Choice skips the confirmation rereads and reports failure at once.
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("T400 移液头校准失败！");
                });
            }
        }

        /// <summary>
        /// 视觉转移吸头补偿
        /// </summary>
        /// <returns></returns>
        private async void BtnVisionCorrection_EmptyTipCorrection_Click(object sender, RoutedEventArgs e)
        {
            // Only ArmIdL is set, to 1; every other axis field stays as ConvertObj produced it.
            var axes = new AxisSet().ConvertObj<AxisSet>();
            axes.ArmIdL = 1;
            // No check follows this tip query, so GetHead runs whatever presence is reported.
            var ret = DriverLib.Engine.MethodAction.Instance.ADPCheckTip(DriverLib.Engine.MethodAction.Instance.ArmIds[0], out var ishastip, axes.TipsType);

            var j = await Task.Run(() =>
            {
                // GetHead gets 0 as its first argument plus the axes; only its result flag decides
                // the message.
                return (HxResult)DriverLib.Engine.MethodAction.Instance.GetHead(0, axes);
            });

            if (j.result)
            {
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("视觉转移吸头补偿成功！");
                });

            }
            else
            {
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("视觉转移吸头补偿失败！");
                });
            }
        }

        /// <summary>
        /// 视觉吸液抓空头校准
        /// </summary>
        /// <returns></returns>
        private async void BtnAspEmptyTipCorrection_Click(object sender, RoutedEventArgs e)
        {
            // Vision first load starts from an empty head, which the query below enforces.
            var axes = new AxisSet().ConvertObj<AxisSet>();
            axes.ArmIdL = 1;
            var ret = DriverLib.Engine.MethodAction.Instance.ADPCheckTip(DriverLib.Engine.MethodAction.Instance.ArmIds[0], out var ishastip, axes.TipsType);
            // A negative ret means the query itself failed. Either that or a detected tip stops
            // the action before any motion.
            if (ret < 0 || ishastip)
            {
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("仪器当前无吸头应为空！");
                });
                return;
            }

            var j = await Task.Run(() =>
            {
                // VisionFirstLoadTip gets 0 and the axes with ArmIdL 1, the same shape as the
                // GetHead call above.
                return (HxResult)DriverLib.Engine.MethodAction.Instance.VisionFirstLoadTip(0, axes);
            });

            if (j.result)
            {
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("视觉吸液抓空头校准成功！");
                });
            }
            else
            {
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("视觉吸液抓空头校准失败！");
                });
            }
        }

        /// <summary>
        /// 吸液 抓吸头校准
        /// </summary>
        /// <returns></returns>
        private async void BtnAspTipCorrection_Click(object sender, RoutedEventArgs e)
        {
            var axes = new AxisSet().ConvertObj<AxisSet>();
            axes.ArmIdL = 1;
            var ret = DriverLib.Engine.MethodAction.Instance.ADPCheckTip(DriverLib.Engine.MethodAction.Instance.ArmIds[0], out var ishastip, axes.TipsType);
            // This is the opposite gate from the vision load: a tip must already be on the head,
            // so a failed query or no tip stops here.
            if (ret < 0 || !ishastip)
            {
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("仪器当前无吸头应为实吸头！");
                });
                return;
            }

            var j = await Task.Run(() =>
            {
                // MechGetHead takes only the axes; its HxResult result flag alone picks the
                // message.
                return (HxResult)DriverLib.Engine.MethodAction.Instance.MechGetHead(axes);
            });

            if (j.result)
            {
                // After the await the handler is back on the UI thread, so this direct
                // MessageBox.Show behaves like the Dispatcher.Invoke branches.
                MessageBox.Show("吸液 抓吸头校准成功！");
            }
            else
            {
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("吸液 抓吸头校准失败！");
                });
            }
        }

        /// <summary>
        /// 吸液抓吸头
        /// </summary>
        /// <returns></returns>
        private async void BtnLiquidUptakeTipHead_Click(object sender, RoutedEventArgs e)
        {
            var axes = new AxisSet().ConvertObj<AxisSet>();
            axes.ArmIdL = 1;
            var ret = DriverLib.Engine.MethodAction.Instance.ADPCheckTip(DriverLib.Engine.MethodAction.Instance.ArmIds[0], out var ishastip, axes.TipsType);
            // Same gate as the tip calibration above: a failed query or an empty head stops the
            // action.
            if (ret < 0 || !ishastip)
            {
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("仪器当前无吸头应为实吸头！");
                });
                return;
            }

            var j = await Task.Run(() =>
            {
                // LiquidGetTip takes 0 as its first argument, as the vision calls do.
                return (HxResult)DriverLib.Engine.MethodAction.Instance.LiquidGetTip(0, axes);
            });

            if (j.result)
            {
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("吸液抓吸头成功！");
                });
            }
            else
            {
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("吸液抓吸头失败！");
                });
            }
        }

        /// <summary>
        /// 机械转移吸头补偿
        /// </summary>
        /// <returns></returns>
        private async void BtnMachineTransferTipCompensation_Click(object sender, RoutedEventArgs e)
        {
            var axes = new AxisSet().ConvertObj<AxisSet>();
            axes.ArmIdL = 1;
            var ret = DriverLib.Engine.MethodAction.Instance.ADPCheckTip(DriverLib.Engine.MethodAction.Instance.ArmIds[0], out var ishastip, axes.TipsType);
            // The machine transfer compensation also needs a tip present before MechSetHead runs.
            if (ret < 0 || !ishastip)
            {
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("仪器当前无吸头应为实吸头！");
                });
                return;
            }

            var j = await Task.Run(() =>
            {
                // MechSetHead receives only the axes with ArmIdL 1.
                return (HxResult)DriverLib.Engine.MethodAction.Instance.MechSetHead(axes);
            });

            if (j.result)
            {
                MessageBox.Show("机械转移吸头补偿成功！");
            }
            else
            {
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("机械转移吸头补偿失败！");
                });
            }
        }

        /// <summary>
        /// 机转抓（扔）头运动
        /// </summary>
        /// <returns></returns>
        private async void BtnTH_Transfer_GetHead_Click(object sender, RoutedEventArgs e)
        {
            // No tip query comes before this move, so it runs in any tip state.
            var axes = new AxisSet().ConvertObj<AxisSet>();
            axes.ArmIdL = 1;

            var j = await Task.Run(() =>
            {
                // MachineGetHead takes the axes first and 0 second, the reverse order of the
                // vision calls.
                return (HxResult)DriverLib.Engine.MethodAction.Instance.MachineGetHead(axes, 0);
            });

            if (j.result)
            {
                MessageBox.Show("机转抓（扔）头运动成功！");
            }
            else
            {
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("机转抓（扔）头运动失败！");
                });
            }
        }

        /// <summary>
        /// 装载吸头
        /// </summary>
        /// <returns></returns>
        private async void BtnArmLoad_Click(object sender, RoutedEventArgs e)
        {
            var na = new AxisSet().ConvertObj<AxisSet>();
            na.AxisChoiceChannelB = 0; na.AxisChoiceChannelS = null; na.TipsType = 1;
            // The query uses tip type 1, and loading requires an empty head: a failed query or a
            // detected tip aborts.
            var ret = DriverLib.Engine.MethodAction.Instance.ADPCheckTip(DriverLib.Engine.MethodAction.Instance.ArmIds[0], out var ishastip, na.TipsType);
            if (ret < 0 || ishastip)
            {
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("仪器当前无吸头应为空！");
                });
                return;
            }

            // A fresh AxisSet is built for the load, so the TipsType 1 used by the query is not
            // passed to LoadTip.
            na = new AxisSet().ConvertObj<AxisSet>();
            na.AxisChoiceChannelB = 0; na.AxisChoiceChannelS = null; na.ArmIdU = idArmComboBox.SelectedIndex + 1;
            // TipChannel maps row index 0 to WellChoice.AllWells and any other index n to n+1, so
            // index 3 gives channel 4. TipGrid is the column index plus one. zMoveMode is 0 only
            // when the vertical-axis box is checked; unchecked or indeterminate gives 1.
            var param = new LoadTipsMParamWH()
            {
                Axes = na,
                Src = Cbo_TipRegion.Region,//T400仅支持2个区
                SrcLabWare = (Cbo_TipRegion.Region).GetPlateId(),//T400仅支持2个区
                SrcWell = Cbo_LabWareArea.SelectedIndex + 1,
                Type = (int)Num_TipsType.Value,
                TipChannel = Cbo_TipRow.SelectedIndex == 0 ? (int)WellChoice.AllWells : Cbo_TipRow.SelectedIndex + 1,
                TipGrid = Cbo_TipColumn.SelectedIndex + 1,
                Speed = (int)tipLoad_Speed.Value,
                LoadHeight = (int)height_Adjustable.Value,
                GapHeight = (int)tipLoad_Clearance.Value,
                Space = (int)tipLoad_Space.Value,
                zMoveMode = chkVentricalAxisTip.IsChecked == true ? 0 : 1,
            }; 
            var j = await Task.Run(() =>
            {
                // LoadTip runs on a pool thread with the parameter object built above.
                return (HxResult)DriverLib.Engine.MethodAction.Instance.LoadTip(param);
            });

            if (j.result)
            {
                int i = 0;
                //判断头知否换成功
                Thread.Sleep(1000);
                // Same confirmation scheme as the head calibration: success only if the reread
                // TipsType equals the requested type within five rereads.
                while (param.Axes.TipsType != Convert.ToInt32(Num_TipsType.Value))
                {
                    // Same ref reread as in the head calibration; a failed read is logged and the
                    // loop carries on.
                    if (!AxisSetDownAndRead(param.Axes, DriverLib.Engine.MethodAction.Instance.ArmIds[0], ref param.Axes))
                    {
                        DriverLib.Common.LogHelper.Error("装载吸头成功log更新失败");
                    }
                    Thread.Sleep(1000);
                    if (i++ > 3)
                    {
                        break;
                    }
                }
                // Success requires that the reread type equal the requested one; a type still
                // differing after five rereads reports failure.
                if (param.Axes.TipsType == Convert.ToInt32(Num_TipsType.Value))
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        MessageBox.Show("移液头装载吸头成功！");
                    });
                }
                else
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        MessageBox.Show("移液头装载吸头失败！");
                    });
                }
            }
            else
            {
                // LoadTip itself failed, so no reread is attempted.
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("装载吸头失败！");
                });
            }
        }

        /// <summary>
        /// 卸载吸头
        /// </summary>
        /// <returns></returns>
        private async void BtnArmDump_Click(object sender, RoutedEventArgs e)
        {
            var na = new AxisSet().ConvertObj<AxisSet>();
            na.AxisChoiceChannelB = 0; na.AxisChoiceChannelS = null; na.TipsType = 1;
            // Unloading needs a tip on the head; a failed query or an empty head aborts before
            // motion.
            var ret = DriverLib.Engine.MethodAction.Instance.ADPCheckTip(DriverLib.Engine.MethodAction.Instance.ArmIds[0], out var ishastip, na.TipsType);
            if (ret < 0 || !ishastip)
            {
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("仪器当前无吸头应为实吸头！");
                });
                return;
            }

            na = new AxisSet().ConvertObj<AxisSet>();
            na.AxisChoiceChannelB = 0; na.AxisChoiceChannelS = null; na.ArmIdU = idArmComboBox.SelectedIndex + 1;

            // DestLabWare and TipGrid are narrowed to ushort, and DestWell is always 1. TipChannel
            // and zMoveMode use the same mapping as loading, from the destination combos and
            // checkbox.
            var param = new UnloadTipsMParamWH()
            {
                Axes = na,
                Dest = Cbo_tipDestRegion.Region,//T400仅支持2个区
                DestLabWare = (ushort)(Cbo_tipDestRegion.Region).GetPlateId(),
                DestWell = 1,
                Type = Convert.ToInt32(Num_TipsType.Value),
                TipChannel = Cbo_tipDestRow.SelectedIndex == 0 ? (int)WellChoice.AllWells : Cbo_tipDestRow.SelectedIndex + 1,
                TipGrid = (ushort)(Cbo_tipDestColumn.SelectedIndex + 1),
                Speed = (int)tipUnload_Speed.Value,
                UnloadHeight = (int)height_UnloadableAdjustable.Value,
                GapHeight = (int)tipUnload_Clearance.Value,
                Space = (int)tipUnload_Space.Value,
                zMoveMode = chkVentricalAxisTipDest.IsChecked == true ? 0 : 1,
            };
            var j = await Task.Run(() =>
            {
                // UnloadTip runs off the UI thread; the rereads below decide the final message.
                return (HxResult)DriverLib.Engine.MethodAction.Instance.UnloadTip(param);
            });



            if (j.result)
            {
                int i = 0;
                //判断头知否换成功
                Thread.Sleep(1000);
                // After unloading, the head must report tip type 0. This uses the same
                // five-reread limit as loading.
                while (param.Axes.TipsType != 0)
                {
                    // Reread into param.Axes by ref, as in loading; a false return is only logged.
                    if (!AxisSetDownAndRead(param.Axes, DriverLib.Engine.MethodAction.Instance.ArmIds[0], ref param.Axes))
                    {
                        DriverLib.Common.LogHelper.Error("移液头卸载吸头成功更新失败");
                    }
                    Thread.Sleep(1000);
                    if (i++ > 3)
                    {
                        break;
                    }
                }
                // Success needs TipsType 0 once the loop ends. Any other value after the five
                // rereads reports failure.
                if (param.Axes.TipsType == 0)
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        MessageBox.Show("移液头卸载吸头成功！");
                    });
                }
                else
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        MessageBox.Show("移液头卸载吸头失败！");
                    });
                }
            }
            else
            {
                // UnloadTip itself failed, so the rereads are skipped.
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("卸载吸头失败！");
                });
            }
        }

        /// <summary>
        /// 吸液运动
        /// </summary>
        /// <returns></returns>
        private async void BtnArmAsp_Click(object sender, RoutedEventArgs e)
        {
            var na = new AxisSet().ConvertObj<AxisSet>();
            na.AxisChoiceChannelB = 0; na.AxisChoiceChannelS = null; na.TipsType = 1;
            var ret = DriverLib.Engine.MethodAction.Instance.ADPCheckTip(DriverLib.Engine.MethodAction.Instance.ArmIds[0], out var ishastip, na.TipsType);
            // Aspirating requires a tip on the head; the query uses tip type 1.
            if (ret < 0 || !ishastip)
            {
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("仪器当前无吸头应为实吸头！");
                });
                return;
            }

            na = new AxisSet().ConvertObj<AxisSet>();
            na.AxisChoiceChannelB = 0; na.AxisChoiceChannelS = null; na.ArmIdU = idArmComboBox.SelectedIndex + 1;

            // Src_dx and Src_dy come from the X and Y adjust controls as double; the other values
            // are truncated to int. Src_WellChannel and Src_WellGrid are the row and column
            // indexes plus one, SrcWell is fixed at 1 and AspirateType at 0.
            var param = new AspirateMParamWH()
            {
                Axes = na,
                Src = Cbo_Arm_Asp_Src_Pos.Region,//T400仅支持2个区
                SrcLabWare = (Cbo_Arm_Asp_Src_Pos.Region).GetPlateId(),
                SrcWell = 1,
                Src_WellChannel = Cbo_Arm_Asp_Loc_row.SelectedIndex + 1,
                Src_WellGrid = Cbo_Arm_Asp_Loc_column.SelectedIndex + 1,
                Src_dx = (double)height_ArmXAdjustableS1.Value,
                Src_dy = (double)height_ArmYAdjustableS1.Value,
                Type = (int)Num_TipsTypeAsp_Don.Value,
                AspirateType = 0,
                Volume = (int)armAsp_Volume.Value,
                Speed = (int)armAsp_Speed.Value,
                Clearance = (int)armAsp_Clearance.Value,
                Space = (int)armAsp_Space.Value,
                PreExtractionVolume = (int)armAsp_Pump.Value,
                MobileHeight = (int)height_ArmAdjustable.Value,
                RecycleHeight = (int)height_ArmRecovery.Value,
                LiquidLevelHeight = (int)height_ArmLiquidLevel.Value,
                Mix_Second = (int)armAsp_Mix.Value,
            };
            var j = await Task.Run(() =>
            {
                // Aspirate runs off the UI thread; only the result flag is inspected afterwards.
                return (HxResult)DriverLib.Engine.MethodAction.Instance.Aspirate(param);
            });
            if (j.result)
            {
                MessageBox.Show("吸液运动成功！");
            }
            else
            {
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("吸液运动失败！");
                });
            }
        }

        /// <summary>
        /// 排液运动
        /// </summary>
        /// <returns></returns>
        private async void BtnArmDisp_Click(object sender, RoutedEventArgs e)
        {
            var na = new AxisSet().ConvertObj<AxisSet>();
            na.AxisChoiceChannelB = 0; na.AxisChoiceChannelS = null; na.TipsType = 1;
            var ret = DriverLib.Engine.MethodAction.Instance.ADPCheckTip(DriverLib.Engine.MethodAction.Instance.ArmIds[0], out var ishastip, na.TipsType);
            // Dispensing uses the same presence gate as aspirating.
            if (ret < 0 || !ishastip)
            {
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("仪器当前无吸头应为实吸头！");
                });
                return;
            }

            na = new AxisSet().ConvertObj<AxisSet>();
            na.AxisChoiceChannelB = 0; na.AxisChoiceChannelS = null; na.ArmIdU = idArmComboBox.SelectedIndex + 1;
            // Mirrors the aspirate parameters, with DispenseType 0 and AfterExtractionVolume from
            // ArmDispensePump in place of the pre-extraction volume. The tip type comes from
            // Dispense_Tip_Type.
            var param = new DispenseMParamWH()
            {
                Axes = na,
                Src = Cbo_Arm_dispense_Src_Pos.Region,//T400仅支持2个区
                SrcLabWare = (Cbo_Arm_dispense_Src_Pos.Region).GetPlateId(),
                SrcWell = 1,
                Src_WellChannel = Cbo_Arm_dispense_Loc_row.SelectedIndex + 1,
                Src_WellGrid = Cbo_Arm_dispense_Loc_column.SelectedIndex + 1,
                Src_dx = (double)height_ArmDisXAdjustableS1.Value,
                Src_dy = (double)height_ArmDisYAdjustableS1.Value,
                Type = (int)Dispense_Tip_Type.Value,
                DispenseType = 0,
                Volume = (int)ArmDispenseVolume.Value,
                Speed = (int)ArmDispenseSpeed.Value,
                Clearance = (int)ArmDispenseClearance.Value,
                Space = (int)ArmDispenseSpace.Value,
                AfterExtractionVolume = (int)ArmDispensePump.Value,
                MobileHeight = (int)height_ArmDisAdjustable.Value,
                RecycleHeight = (int)height_ArmDisRecovery.Value,
                LiquidLevelHeight = (int)height_ArmDisLiquidLevel.Value,
                Mix_Second = (int)ArmDispenseMix.Value,
            };
            var j = await Task.Run(() =>
            {
                // Dispense runs off the UI thread; the result flag alone selects the message.
                return (HxResult)DriverLib.Engine.MethodAction.Instance.Dispense(param);
            });

            if (j.result)
            {
                MessageBox.Show("排液运动成功！");
            }
            else
            {
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("排液运动失败！");
                });
            }
        }

        /// <summary>
        /// Runs one gripper Transfer between the regions in Cbo_arm_open_src and Cbo_arm_open_des.
        /// Automatic tip, retract and recycle handling are on and lids are off, and no tip query
        /// comes first.
        /// </summary>
        private async void T400DX_Click(object sender, RoutedEventArgs e)
        {
            // ArmIdU 0 with ArmIdL 1 is the arm pairing used by every gripper move that sets it.
            var na = new AxisSet().ConvertObj<AxisSet>();
            na.ArmIdU = 0;
            na.ArmIdL = 1;

            // Casting the control values to GripRegion does not validate them, since any number
            // converts to the enum whether or not it names a member. All well, channel and grid
            // indexes are fixed at 1.
            var param = new GripTransportMParam()
            {
                Axes = na,
                Src = (GripRegion)Cbo_arm_open_src.Value,
                SrcWell = 1,
                SrcWellChannel = 1,
                SrcWellGrid = 1,
                Dest = (GripRegion)Cbo_arm_open_des.Value,
                DestWell = 1,
                DestWellChannel = 1,
                DestWellGrid = 1,
                LiquidHigh = (double)height_arm_open_liquid.Value,
                RecycleHigh = (double)height_arm_open_high.Value,
                AutoTip = true,
                AutoRetract = true,
                AutoRecycle = true,
                AutoLids = false
            };
            var j = await Task.Run(() =>
            {
                return (HxResult)DriverLib.Engine.MethodAction.Instance.Transfer(param);
            });

            if (j.result)
            {
                MessageBox.Show("机器人开盖成功！");
            }
            else
            {
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("机器人开盖失败！");
                });
            }
        }
        #endregion

        #region 抓手校准

        #region 抓手校准

        /// <summary>
        /// 翻转
        /// </summary>
        /// <returns></returns>
        private async void BtnGripOverturn_Click(object sender, RoutedEventArgs e)
        {
            var na = new AxisSet().ConvertObj<AxisSet>();
            na.AxisChoiceChannelB = 0; na.AxisChoiceChannelS = null; na.TipsType = 1;
            // This handler has no await, so Overturn runs on the UI thread. Its return is kept in
            // ret and no message is shown.
            var ret = DriverLib.Engine.MethodAction.Instance.Overturn(na);

        }

        /// <summary>
        /// 抓手校准
        /// </summary>
        /// <returns></returns>
        private async void BtnGripGrab_Click(object sender, RoutedEventArgs e)
        {
            // Gripper calibration is a round trip: a move from the before-flip region to the
            // after-flip region, then a move back only if the first succeeds.
            var na = new AxisSet().ConvertObj<AxisSet>();
            // 抓手在左
            na.ArmIdU = 0;
            na.ArmIdL = 1;
            // TipsType is 0 here, unlike the pipette handlers, which use 1 for their tip queries.
            na.TipsType = 0;
            // Liquid height is 0 and every Auto flag is off, so Transfer performs a plain grip
            // move; the recycle height still comes from height_arm_open_high.
            var param = new GripTransportMParam()
            {
                Axes = na,
                Src = (GripRegion)Num_汽车座椅_翻转前.Value,
                SrcWell = 1,
                SrcWellChannel =1,
                SrcWellGrid = 1,
                Dest = (GripRegion)Num_汽车座椅_翻转后.Value,
                DestWell = 1,
                DestWellChannel =1,
                DestWellGrid = 1,
                LiquidHigh = 0,
                RecycleHigh = (double)height_arm_open_high.Value,
                AutoTip = false,
                AutoRetract = false,
                AutoRecycle = false,
                AutoLids = false
            };

            var j = await Task.Run(() =>
            {
                return (HxResult)DriverLib.Engine.MethodAction.Instance.Transfer(param);
            });
            if (j.result)
            {
                // The same param object is reused with source and destination swapped. RecycleHigh
                // is read from the control again, so a value changed during the first move applies
                // to the return.
                param.Src = (GripRegion)Num_汽车座椅_翻转后.Value;
                param.SrcWell = 1;
                param.SrcWellChannel =1;
                param.SrcWellGrid =1;
                param.Dest = (GripRegion)Num_汽车座椅_翻转前.Value;
                param.DestWell = 1;
                param.DestWellChannel =1;
                param.DestWellGrid =1;
                param.LiquidHigh = 0;
                param.RecycleHigh = (double)height_arm_open_high.Value;
                param.AutoTip = false;
                param.AutoRetract = false;
                param.AutoRecycle = false;
                param.AutoLids = false;
                // The return leg runs only after the first Transfer reported success.
                j = await Task.Run(() =>
                {
                    return (HxResult)DriverLib.Engine.MethodAction.Instance.Transfer(param);
                });
                if (j.result)
                {
                    MessageBox.Show("抓手校正成功！");
                    // At this point param holds the return leg, so Src is the after-flip region
                    // and Dest the before-flip one. The write happens only after the success box
                    // is closed, because MessageBox.Show blocks.
                    WriteTransferCorrectionParameter(param);
                }
                else
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        MessageBox.Show("抓手校正失败！");
                    });
                }
            }
            else
            {
                // The first leg failed, so the return leg is not attempted and nothing is written.
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("运动失败！");
                });
            }
        }

        /// <summary>
        /// 终点记录
        /// </summary>
        /// <returns></returns>
        private async void BtnGripSave_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        #region 抓手校准

        /// <summary>
        /// 扔头位置校准
        /// </summary>
        /// <returns></returns>
        private async void BtnGrip_THWZ_Click(object sender, RoutedEventArgs e)
        {
            // Same round trip as the gripper calibration, except that the far end is the fixed
            // GripRegion.TrashPF and nothing is written on success.
            var na = new AxisSet().ConvertObj<AxisSet>();
            // 抓手在左
            na.ArmIdU = 0;
            na.ArmIdL = 1;
            na.TipsType = 0;
            var param = new GripTransportMParam()
            {
                Axes = na,
                Src = (GripRegion)Num_汽车座椅_翻转前.Value,
                SrcWell = 1,
                SrcWellChannel =1,
                SrcWellGrid = 1,
                Dest = GripRegion.TrashPF,
                DestWell = 1,
                DestWellChannel =1,
                DestWellGrid = 1,
                LiquidHigh = 0,
                RecycleHigh = (double)height_arm_open_high.Value,
                AutoTip = false,
                AutoRetract = false,
                AutoRecycle = false,
                AutoLids = false
            };
            // First leg: from the before-flip region to TrashPF.
            var j = await Task.Run(() =>
            {
                return (HxResult)DriverLib.Engine.MethodAction.Instance.Transfer(param);
            });
           


            if (j.result)
            {
                // Swap for the return leg from TrashPF back to the before-flip region; the other
                // fields get the same values again.
                param.Src = GripRegion.TrashPF;
                param.SrcWell = 1;
                param.SrcWellChannel =1;
                param.SrcWellGrid =1;
                param.Dest = (GripRegion)Num_汽车座椅_翻转前.Value;
                param.DestWell = 1;
                param.DestWellChannel =1;
                param.DestWellGrid =1;
                param.LiquidHigh = 0;
                param.RecycleHigh = (double)height_arm_open_high.Value;
                param.AutoTip = false;
                param.AutoRetract = false;
                param.AutoRecycle = false;
                param.AutoLids = false;
                j = await Task.Run(() =>
                {
                    return (HxResult)DriverLib.Engine.MethodAction.Instance.Transfer(param);
                });

                if (j.result)
                {
                    MessageBox.Show("抓手校正成功！");
                }
                else
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        MessageBox.Show("抓手校正失败！");
                    });
                }
            }
            else
            {
                // The move to TrashPF failed, so the return move is not attempted.
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("运动失败！");
                });
            }
        }

        /// <summary>
        /// 扔头终点记录
        /// </summary>
        /// <returns></returns>
        private void BtnGrip_THWZ_End_Click(object sender, RoutedEventArgs e)
        {
            // The relative path is resolved against the process's current directory, and the same
            // path is used for load and save.
            var item = Driver.機械手設置.LoadXML("Runtime\\Database\\AutoReset.XML");

            // Only Bar_THWZ is replaced; the other members of the loaded object go back to the
            // file as they were read.
            item.Bar_THWZ = wpg.CopyObj<Bar_THWZ>();

            var StringInfo = item.SaveXML("Runtime\\Database\\AutoReset.XML");

            // wpg is rebound to the instance now stored in item.
            wpg.DataContext = item.Bar_THWZ;
            return;
        }
        #endregion

        #region 抓手旋转校准

        //旋转反转
        private async void BtnRotate_Click(object sender, RoutedEventArgs e)
        {
            // Grabs the head plate on ArmIds[0] off the UI thread, carries it from the rotation
            // region to the before-flip region, then releases it.
            var na = new AxisSet().ConvertObj<AxisSet>();
            na.AxisChoiceChannelB = 0; na.AxisChoiceChannelS = null; na.TipsType = 1;
            // The grab result goes into ret and is later overwritten by the release result; it
            // does not decide whether the transfer runs.
            var ret = await Task.Run(()=> DriverLib.Engine.MethodAction.Instance.GrabHeadPlate(DriverLib.Engine.MethodAction.Instance.ArmIds[0],na));
          


            // The AxisSet used for grabbing, with TipsType 1, is reused as the transfer axes.
            var param = new GripTransportMParam()
            {
                Axes = na,
                Src = GripRegion.汽车座椅_翻转旋转,
                SrcWell = 1,
                SrcWellChannel =1,
                SrcWellGrid = 1,
                Dest = GripRegion.汽车座椅_翻转前,
                DestWell = 1,
                DestWellChannel =1,
                DestWellGrid = 1,
                LiquidHigh = 0,
                RecycleHigh = (double)height_arm_open_high.Value,
                AutoTip = false,
                AutoRetract = false,
                AutoRecycle = false,
                AutoLids = false
            };
            var j = await Task.Run(() =>
            {
                return (HxResult)DriverLib.Engine.MethodAction.Instance.Transfer(param);
            });

            // Success shows no message; only a failed transfer is reported.
            if (j.result)
            {

            }
            else
            {
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("运动失败！");
                });
            }

            // The release runs after either outcome. On failure it waits until the message box is
            // closed, because Dispatcher.Invoke from the UI thread runs the modal box
            // synchronously.
            na = new AxisSet().ConvertObj<AxisSet>();
            na.AxisChoiceChannelB = 0; na.AxisChoiceChannelS = null; na.TipsType = 1;
            ret = await Task.Run(() => DriverLib.Engine.MethodAction.Instance.ReleaseHeadPlate(DriverLib.Engine.MethodAction.Instance.ArmIds[0], na));
          
        }


        //扔头放前面
        private async void BtnRotateFront_Click(object sender, RoutedEventArgs e)
        {
            // The AxisSet is left as ConvertObj built it. Unlike BtnRotate, no arm or tip fields
            // are set, and no grab or release surrounds the move.
            var na = new AxisSet().ConvertObj<AxisSet>();
         
           
            // Moves from the rotation region to the before-flip region with every Auto flag off
            // and zero liquid height.
            var param = new GripTransportMParam()
            {
                Axes = na,
                Src = GripRegion.汽车座椅_翻转旋转,
                SrcWell = 1,
                SrcWellChannel =1,
                SrcWellGrid = 1,
                Dest = GripRegion.汽车座椅_翻转前,
                DestWell = 1,
                DestWellChannel =1,
                DestWellGrid = 1,
                LiquidHigh = 0,
                RecycleHigh = (double)height_arm_open_high.Value,
                AutoTip = false,
                AutoRetract = false,
                AutoRecycle = false,
                AutoLids = false
            };
            var j = await Task.Run(() =>
            {
                return (HxResult)DriverLib.Engine.MethodAction.Instance.Transfer(param);
            });

            // As in BtnRotate, success is silent and only failure shows a message.
            if (j.result)
            {

            }
            else
            {
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("运动失败！");
                });
            }
        }

        //扔头放后面
        private async void BtnRotateEnd_Click(object sender, RoutedEventArgs e)
        {
            // Same as BtnRotateFront, but the destination is the after-flip region instead of the
            // before-flip one.
            var na = new AxisSet().ConvertObj<AxisSet>();
        

            var param = new GripTransportMParam()
            {
                Axes = na,
                Src = GripRegion.汽车座椅_翻转旋转,
                SrcWell = 1,
                SrcWellChannel =1,
                SrcWellGrid = 1,
                Dest = GripRegion.汽车座椅_翻转后,
                DestWell = 1,
                DestWellChannel =1,
                DestWellGrid = 1,
                LiquidHigh = 0,
                RecycleHigh = (double)height_arm_open_high.Value,
                AutoTip = false,
                AutoRetract = false,
                AutoRecycle = false,
                AutoLids = false
            };
            var j = await Task.Run(() =>
            {
                return (HxResult)DriverLib.Engine.MethodAction.Instance.Transfer(param);
            });

            // Success is silent; a failed Transfer shows the movement-failed message.
            if (j.result)
            {

            }
            else
            {
                this.Dispatcher.Invoke(() =>
                {
                    MessageBox.Show("运动失败！");
                });
            }
        }
        #endregion
        #endregion

        #endregion
    }
}
