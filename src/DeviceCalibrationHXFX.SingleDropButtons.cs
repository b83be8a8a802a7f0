/*
 * Handles four buttons on the calibration control that drive a pipetting engine: unloading tips
 * and then discarding single-channel tips, dispensing a single drop from checked positions,
 * stopping, and cleaning tips. Each handler reads fields and checkbox states of the control and
 * fills a parameter object. It passes that object to EngineService, or to the DataContext's
 * FXEngine, and treats an errorCode of zero as success. The unload handler awaits its first unload
 * on a background task, then runs the follow-up unload and discard calls on the UI thread. The
 * handlers share control state such as Calib_Tip_Pop, SinglerTip_ChannelId, IPUChannelArr,
 * iPUMaxCount and ARmPositions.
 */
using DriverLib.Analysis;
using DriverLib.def;
using DriverLib.Device;
using DriverLib.Engine;
using DriverLib.Structure;
using DriverLibrary.Engine;
using DriverManager.DriverConfig;
using DriverTest;
using Microsoft.Win32;
using MiP200UI.DeviceUnit;
using MiP200UI.RefClass;
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationHXFX.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationHXFX : UserControl
    {
        /// <summary>
        /// Runs EngineService.UnloadTips on a background task with a parameter object built from
        /// the control's state. If that returns errorCode 0, it waits 30 ms and may run a second
        /// unload and a consumables discard. Any nonzero result shows a message box instead.
        /// </summary>
        private async void HXFXUnloadTips_BtnClick(object sender, RoutedEventArgs e)
        {
            DriverLib.Engine.UnloadTipsMParamWH unloadTipsMParamWH = new DriverLib.Engine.UnloadTipsMParamWH();
            // The channel and Z arrays hold three entries per slot; with iPUMaxCount 8 each has 24
            // entries, and entries the fill loop does not write stay zero.
            int num = this.iPUMaxCount * 3;
            int[] array = new int[num];
            float[] array2 = new float[num];
            // num2 is the base Z height. It is the single-channel zAxisVal, the basezAxisVal, and
            // the offset added to reach the high-speed position.
            float num2 = 15.3f;
            float[] calib_Tip_Pop;
            // With chkFXTip unchecked the unload covers many channels, and each channel index
            // gives one Z offset repeated across every slot.
            if (!this.chkFXTip.IsChecked.Value)
            {
                int num3 = 0;
                for (int i = 1; i <= this.IPUChannelArr.Count; i++)
                {
                    // This condition does not depend on i, so either every pass fills or none
                    // does; with no positive channel or an empty PPIRackID, both arrays stay all
                    // zero.
                    if (this.IPUChannelArr.Any(x => x > 0) && !string.IsNullOrEmpty(this.PPIRackID))
                    {
                        Struct_TipPosConfig tip_pos_config = HardwareResources.GC.Tip_pos_config;
                        Enum_PuckType tipLocationPuckType = this.GetTipLocationPuckType(i);
                        Struct_LocCoord calibZeroTip_Z = tip_pos_config.GetTipLocation(0, 0, tipLocationPuckType).CalibZeroTip_Z;
                        // The offset is the channel's calibrated zero-tip Z in group 2 minus that
                        // of location (0,0) for the same puck type; for example, 42.5 - 40.0 gives
                        // 2.5 for every slot j.
                        float item = tip_pos_config.GetTipLocation(2, i, tipLocationPuckType).CalibZeroTip_Z.z_axis_tip - calibZeroTip_Z.z_axis_tip;
                        for (int j = 0; j < this.iPUMaxCount; j++)
                        {
                            // j runs from 0 to iPUMaxCount-1, so channelId repeats the same slot
                            // numbers for each channel while num3 keeps counting across channels.
                            array[num3] = j;
                            array2[num3] = item;
                            num3++;
                        }
                    }
                }
                calib_Tip_Pop = this.Calib_Tip_Pop;
            }
            else
            {
                // In single-channel mode only the first calibrated tip position is pushed.
                calib_Tip_Pop = new float[]
                {
                    this.Calib_Tip_Pop[0]
                };
            }
            unloadTipsMParamWH.calib_Tip_Push = calib_Tip_Pop;
            DriverLib.Engine.UnloadTipsMParamWH unloadTipsMParamWH2 = unloadTipsMParamWH;
            if (this.IPUChannelArr.Last<int>() < 3)
            {
                num = 3;
            }
            // The high-speed Z is the base height plus the largest calibrated tip position, in
            // either mode; for example, 15.3 + 20.0 = 35.3.
            unloadTipsMParamWH2.zAxisVal_HighSpdPos = num2 + this.Calib_Tip_Pop.Max();
            HardwareResources.GC.GetAxisConfig(5, 4);
            float[] obj2;
            // A culture position of 9.9 is sent only when NoTip is checked on the scan panel and
            // either Tip01 is not selected or the ultrasonic no-tip box is unchecked.
            if (this.PnlScan1.NoTip_chkBox.IsChecked.Value && (!this.PnlScan1.Tip01_rdBtn.IsChecked.Value || !this.PnlUltrasonic.NoTip01Util_chkBox.IsChecked.Value))
            {
                obj2 = new float[]
                {
                    9.9f
                };
            }
            else
            {
                obj2 = Array.Empty<float>();
            }
            unloadTipsMParamWH.tipsculture_Pos = obj2;
            unloadTipsMParamWH.height_Axis = new float[]
            {
                7f,
                3f
            };
            unloadTipsMParamWH.unload_Tips_trail_Num = 3;
            // Ultrasonic mode replaces whatever culture position was chosen above, so that
            // position is always empty when rdoFXTipUltra is checked.
            if (this.rdoFXTipUltra.IsChecked.Value)
            {
                unloadTipsMParamWH.tipsculture_Pos = Array.Empty<float>();
            }
            // In single-channel mode the channel comes from the numeric editor; reading
            // .Value.Value throws if the editor holds no value.
            if (this.chkFXTip.IsChecked.Value)
            {
                unloadTipsMParamWH.channelId = new int[]
                {
                    this.cedFXTipChannel.Value.Value
                };
                unloadTipsMParamWH.zAxisVal = new float[]
                {
                    num2
                };
            }
            else
            {
                unloadTipsMParamWH.channelId = array;
                unloadTipsMParamWH.zAxisVal = array2;
            }
            unloadTipsMParamWH.Rinse_Pos = this.ARmPositions;
            unloadTipsMParamWH.Height_Culture_Pos = 0.8f;
            unloadTipsMParamWH.adp_Speed_Height_Culture = 5.3f;
            unloadTipsMParamWH.adp_Speed_Rinse = 30f;
            unloadTipsMParamWH.coordinate_Axis_Rinse = 1;
            unloadTipsMParamWH.coordinate_Axis_Ware = 1;
            DriverLib.Engine.UnloadTipsMParamWH unloadTipsMParamWH3 = unloadTipsMParamWH;
            int[] array3 = new int[2];
            array3[1] = 2;
            unloadTipsMParamWH3.levelOff_Axis_Tips = array3;
            unloadTipsMParamWH.basezAxisVal = num2;
            unloadTipsMParamWH.takeChannelId = 0;
            // UnloadTips runs off the UI thread, and the await resumes on the UI context, so the
            // checkboxes below can still be read.
            var task = Task.Run(() => this.EngineService.UnloadTips(unloadTipsMParamWH));
            var num4 = await task;
            if (num4.errorCode == 0)
            {
                await Task.Delay(30);
                // The follow-up runs only in multi-channel mode, with more than one channel, and
                // only when single-tip channel 1 is present.
                if (!this.chkFXTip.IsChecked.Value && this.IPUChannelArr.Count<int>() > 1 && this.SinglerTip_ChannelId.Contains(1))
                {
                    List<float> list = new List<float>();
                    List<int[]> list2 = new List<int[]>();
                    // Slot 3 is skipped. For example, iPUMaxCount 5 yields slots 0, 1, 2 and 4,
                    // with location pairs numbered 1, 2, 3 and 5. Here calib_Tip_Pop is the whole
                    // Calib_Tip_Pop array, so it needs at least iPUMaxCount entries.
                    for (int k = 0; k < this.iPUMaxCount; k++)
                    {
                        if (k != 3)
                        {
                            list.Add(calib_Tip_Pop[k]);
                            IPUMainPuckViewModel tipsMainPuckInfoItem = this.GetTipsMainPuckInfoItem(1, k);
                            // Each pair holds the 1-based slot number and the puck location code
                            // from the group 1 main puck view model for that slot.
                            list2.Add(new int[2]
                            {
                                k + 1,
                                tipsMainPuckInfoItem.Puck_LocationCode
                            });
                        }
                    }
                    // The list is empty only when iPUMaxCount is zero or less; in that case the
                    // discard runs directly without the second unload.
                    if (list.Count > 0)
                    {
                        DriverLib.Engine.UnloadTipsMParamWH unloadTipsMParamWH4 = new DriverLib.Engine.UnloadTipsMParamWH();
                        unloadTipsMParamWH4.calib_Tip_Push = list.ToArray();
                        unloadTipsMParamWH4.zAxisVal_HighSpdPos = num2;
                        unloadTipsMParamWH4.tipsculture_Pos = Array.Empty<float>();
                        unloadTipsMParamWH4.height_Axis = new float[]
                        {
                            7f
                        };
                        unloadTipsMParamWH4.Tips_Unloading_Height = 9.8f;
                        unloadTipsMParamWH4.unload_Tips_trail_Num = 3;
                        unloadTipsMParamWH4.Rinse_Pos = this.ARmPositions;
                        unloadTipsMParamWH4.Height_Culture_Pos = 0.8f;
                        unloadTipsMParamWH4.adp_Speed_Height_Culture = 5.3f;
                        unloadTipsMParamWH4.adp_Speed_Rinse = 30f;
                        unloadTipsMParamWH4.coordinate_Axis_Rinse = 1;
                        unloadTipsMParamWH4.coordinate_Axis_Ware = 1;
                        unloadTipsMParamWH4.levelOff_Axis_Tips = new int[]
                        {
                            1,
                            2
                        };
                        unloadTipsMParamWH4.IPULocationsID = list2.ToArray();
                        // Unlike the first unload, this call runs synchronously on the UI thread.
                        // The discard follows only when it returns errorCode 0, and the trash bin
                        // opens after the discard whatever the discard returns.
                        ErrorCode errorCode_obj = this.EngineService.UnloadTips(unloadTipsMParamWH4);
                        if (errorCode_obj.errorCode == 0)
                        {
                            DiscardConsumablesTakeMParam discardConsumablesTakeMParam = new DiscardConsumablesTakeMParam();
                            discardConsumablesTakeMParam.loadTip_Method = 0;
                            discardConsumablesTakeMParam.index_ItemName = 0;
                            discardConsumablesTakeMParam.coordinate_Axis = 1;
                            discardConsumablesTakeMParam.safeAxis_ZAxis = 1;
                            discardConsumablesTakeMParam.basis_Axis_Z = this.Calib_Tip_Pop;
                            discardConsumablesTakeMParam.Tip_Location_Code = 3711;
                            discardConsumablesTakeMParam.channel_ID = this.SinglerTip_ChannelId;
                            discardConsumablesTakeMParam.IPU_Type = "Appropriotecnics.IPusingle.IPPs";
                            discardConsumablesTakeMParam.zAxis_Upward = 115f;
                            discardConsumablesTakeMParam.Tip_Interval = 0f;
                            ErrorCode errorCode_obj2 = this.EngineService.DiscardConsumablesTake(discardConsumablesTakeMParam);
                            this.EngineService.TrashBin_Open();
                        }
                    }
                    else
                    {
                        DiscardConsumablesTakeMParam discardConsumablesTakeMParam2 = new DiscardConsumablesTakeMParam();
                        discardConsumablesTakeMParam2.loadTip_Method = 0;
                        discardConsumablesTakeMParam2.index_ItemName = 0;
                        discardConsumablesTakeMParam2.coordinate_Axis = 1;
                        discardConsumablesTakeMParam2.safeAxis_ZAxis = 1;
                        discardConsumablesTakeMParam2.basis_Axis_Z = this.Calib_Tip_Pop;
                        discardConsumablesTakeMParam2.Tip_Location_Code = 3711;
                        discardConsumablesTakeMParam2.channel_ID = this.SinglerTip_ChannelId;
                        discardConsumablesTakeMParam2.IPU_Type = "Appropriotecnics.IPusingle.IPPs";
                        discardConsumablesTakeMParam2.zAxis_Upward = 115f;
                        discardConsumablesTakeMParam2.Tip_Interval = 0f;
                        ErrorCode errorCode_obj3 = this.EngineService.DiscardConsumablesTake(discardConsumablesTakeMParam2);
                        this.EngineService.TrashBin_Open();
                    }
                }
            }
            else
            {
                MessageBox.Show("脱吸头异常恢复-吸头位置不对");
            }
        }

        /// <summary>
        /// Runs one aspirate/dilute/dispense node with zero volumes, taking from the checked rear
        /// positions and dispensing to target device 3712. Any exception from the engine call is
        /// shown in a message box.
        /// </summary>
        private void FXSingleDrop_BtnClick(object sender, RoutedEventArgs e)
        {
            // The adapter selection handler is called first with null arguments, before
            // adapterIden and selIndexs are read below.
            this.SelAdapter_BtnClick_Click(null, null);
            List<int> list = new List<int>();
            // Only entries whose IsChecked is true are taken, with null counting as unchecked, and
            // they are ordered by Checkbox_Var as strings.
            foreach (UIDoubleParam current in from x in this.obDrogRear.Where(delegate(UIDoubleParam x)
                                              {
                                                  bool? isChecked = x.IsChecked;
                                                  bool flag = true;
                                                  return isChecked.GetValueOrDefault() == flag & isChecked != null;
                                              })
                                              orderby x.Checkbox_Var
                                              select x)
            {
                // The first three characters are dropped and the rest is parsed; for example,
                // "abc12" gives 12. Because ordering is by string, "abc10" comes before "abc2". A
                // short or non-numeric name throws here, outside the try block.
                int item = int.Parse(current.Checkbox_Var.Substring(3, current.Checkbox_Var.Length - 3));
                list.Add(item);
            }
            if (list.Count == 0)
            {
                MessageBox.Show("请至少选择一个药品位置", this.EngineService.LanguageClass.resourceManager.GetString("M_Attention_CaptionStr"));
                return;
            }
            // Only the first single-tip channel aspirates, so SinglerTip_ChannelId must not be
            // empty.
            int num = this.SinglerTip_ChannelId[0];
            string device_From_Location = "3.0." + this.adapterIden;
            int[] array = new int[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                // Each position number is converted to a pipetting index by DeviceLocationConvert
                // with flags false and true, keeping the sorted order.
                array[i] = DeviceLocationConvert.channelId_Convert_pipId(list[i], false, true);
            }
            // Dispense volumes are one zero for each selected index.
            double[] array2 = new double[this.selIndexs.Count];
            int targetdeviceID = 3712;
            AspirateDiluteDispense nodeMethodParam_Unloaded = new AspirateDiluteDispense
            {
                Aspirate_Param = new List<AspirateParam>
            {
                new AspirateParam
                {
                    // The calibration factors are the capacity, 1% of it and 99% of it; for
                    // example, a capacity of 200 gives 200, 2 and 198.
                    Device_From_Location = device_From_Location,
                    Aspirate_Volume = new double[]
                    {
                        0.0
                    },
                    Pipetting_ChannelID = num,
                    Liquid_Level = -0.1,
                    Calibration_Factor = new double[]
                    {
                        this.SinglerTip_Capacity,
                        this.SinglerTip_Capacity * 0.01,
                        this.SinglerTip_Capacity * 0.99
                    },
                    Edit_From_Index = array
                }
            },
                Dispense_Param = new List<DispenseParam>
            {
                new DispenseParam
                {
                    // The valve type string follows the Valve_Type checkbox, and the fixed height
                    // comes from hUAInfo.
                    Targetdevice_ID = targetdeviceID,
                    Edit_To_Index = this.selIndexs.ToArray(),
                    Dispensing_Volume = array2,
                    Liquid_Speed = 17,
                    Speed_Before_Liquid = 30,
                    Valve_Type = (this.Valve_Type.IsChecked.Value ? "0.2mm" : "0.1mm"),
                    Fixed_Height = this.hUAInfo.HUA_point_Liquid
                }
            },
                Valve_Action_Closed = false
            };
            // An exception from either engine path shows its message.
            try
            {
                // If DataContext is missing or of another type, EngineService is used.
                DataContext dataContext = base.DataContext as DataContext;
                if (dataContext != null && dataContext.gDevices[0].GetAxisConfig(12, 0).InitializeNotOK)
                {
                    ErrorCode errorCode_obj = dataContext.FXEngine.NodeMethodExecute_AspirateDiluteDispense(nodeMethodParam_Unloaded);
                    // Both paths pass their ErrorCode to UpUC_IsRealStart.
                    this.UpUC_IsRealStart(errorCode_obj);
                }
                else
                {
                    ErrorCode errorCode_obj2 = this.EngineService.NodeMethodExecute_AspirateDiluteDispense(nodeMethodParam_Unloaded);
                    this.UpUC_IsRealStart(errorCode_obj2);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Calls the equipment-check panel's bubble-stop handler, then runs AsyLinqStopAll on a
        /// pool thread while the UI thread blocks until it finishes; its bool result is not read.
        /// </summary>
        private void FXSingleDrop_Stop_BtnClick(object sender, RoutedEventArgs e)
        {
            this.MainUC.PnlEquipmentCheck.btnBubbleStop_Click(null, null);
            Task<bool> task = Task.Run<bool>(() => this.AsyLinqStopAll());
            task.Wait();
        }

        /// <summary>
        /// Awaits Culture_Clean_Tip on a background thread, then may write a node variable
        /// depending on the user and the configuration.
        /// </summary>
        private async void FXSingleDrop_CleanTip_BtnClick(object sender, RoutedEventArgs e)
        {
            await Task.Run(delegate
            {
                this.EngineService.Culture_Clean_Tip();
            });
            // For user names containing this substring, the write goes ahead only when
            // HardwareResources.GC exists and IsReExit is true; a null GC counts as not true and
            // returns.
            if (this.UserName.Contains("9900001"))
            {
                HardwareResources gc = HardwareResources.GC;
                if (((gc != null) ? new bool?(gc.IsReExit) : null) != true)
                {
                    return;
                }
            }
            // The write happens only when Allow119Error is set, storing true at the fixed node
            // path under the configured read path.
            if (UserConfigHelper.Allow119Error)
            {
                HWWHNode.WriteNodeVariate_BoolArr_AllowLearn(true, "root/CYXT/XTZT/XTQJ/QJJG/Jane_WriteData", DriverManager.DriverConfig.AppContext.Default.ReadPath);
            }
        }
    }
}
