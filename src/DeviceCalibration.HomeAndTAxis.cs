/*
 * Handlers for a calibration control's buttons: homing every axis, a confirmed one-click home, and
 * a reset that either moves Z to an absolute height or loops over tip detection. They all call the
 * `MethodAction.Instance` singleton and the static `DriverLibraryStorage` components, and report
 * each outcome through `controlNetwork.PromptInfo`. In the tip-check loop, a detected tip either
 * leads to a gripper T-axis check followed by a transfer, or to a transfer alone. A missing tip
 * leads to two pairs of `ADPAmp` calls instead.
 */
using System.Windows; 
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Controls.Primitives;
using PropertyChanged;
using Newtonsoft;
using System;
using DriverManager;
using DriverLib;
using System.Runtime.CompilerServices;
using DriverLib.Engine;
using System.Windows.Threading;
using DriverTest.UIView.Common;
using DriverLibrary;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibration.xaml 的交互逻辑 自动标定， 安装辅助
    /// </summary>
    public partial class DeviceCalibration : UserControl
    {
        /// <summary>
        /// Runs a single `Home` call with a default `HomeMParam`; no confirmation is asked.
        /// </summary>
        private void AxisAllHome(object sender, RoutedEventArgs e)
        {
            var instance = MethodAction.Instance;
            HomeMParam param = new HomeMParam();
            // The returned code is cast to `HxResult`; only `OK` counts as success, and any other
            // value has its enum description appended to the failure prompt.
            HxResult excuteRes = (HxResult)instance.Home(param);
            if (excuteRes == HxResult.OK)
            {
                controlNetwork.PromptInfo.AddMessage("轴复位成功", Common.LogLevel.Infoprompt);
            }
            else
            {
                controlNetwork.PromptInfo.AddMessage("轴复位失败" + excuteRes.GetEnumDescription(), Common.LogLevel.Other);
            }
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            var instance = MethodAction.Instance;
            // Homing runs only when the user presses OK; Cancel or closing the dialog leaves every
            // axis untouched.
            if (MessageBox.Show("确定一键回零吗? \r\r运行路径: \r  Home电机-> Wash_Tips _Waste ->Dispose ", "确认", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
            {
                controlNetwork.PromptInfo.AddMessage("Home电机-> Wash_Tips _Waste ->Dispose", Common.LogLevel.Infoprompt);

                {
                    HomeMParam param = new HomeMParam();
                    int excuteRes;
                    // Here the result is read as an int and only zero is reported as success; the
                    // failure prompt carries no description of the code.
                    excuteRes = (int)instance.Home(param);
                    if (excuteRes == 0)
                    {
                        controlNetwork.PromptInfo.AddMessage("一键回零成功", Common.LogLevel.Infoprompt);
                    }
                    else
                    {
                        controlNetwork.PromptInfo.AddMessage("一键回零失败", Common.LogLevel.System);
                    }
                }
            }
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            var instance = MethodAction.Instance;
            {
                // The arm ID comes from the combo box's selected index, then picks the axis set
                // through `ArmIdIndex`.
                int armId = instance.ArmIds[this.armIndex.SelectedIndex];
                controlNetwork.PromptInfo.AddMessage("Home电机", Common.LogLevel.Infoprompt);
                // The checkbox chooses the mode: checked moves Z to the typed height, while
                // unchecked or indeterminate runs the tip-check loop.
                if (absPosCb.IsChecked == true)
                {
                    {
                        // An arm ID of 100 is never looked up in `axesSet`; it only produces a
                        // prompt.
                        if (armId != 100)
                        {
                            AxisSet axisSet = DriverLibraryStorage.axesSet[DriverLibraryStorage.ArmIdIndex[armId]];
                            // The typed height is converted to float and passed as the target for
                            // the selected channel's Z axis. The boolean result decides which
                            // prompt is logged.
                            if (!DriverLibraryStorage.tipsComp.MoveAbsZ(axisSet.AxisChoiceChannelS, Convert.ToSingle(tb_absPos.Value), 100))
                            {
                                controlNetwork.PromptInfo.AddMessage("Z轴复位失败", Common.LogLevel.System);
                            }
                            else
                            {
                                controlNetwork.PromptInfo.AddMessage("Z轴复位成功", Common.LogLevel.Command);
                            }
                        }
                        else
                        {
                            controlNetwork.PromptInfo.AddMessage("请先选择Z轴", Common.LogLevel.Command);
                        }
                    }
                }
                else
                {
                    if (armId != 100)
                    {
                        AxisSet axisSet = DriverLibraryStorage.axesSet[DriverLibraryStorage.ArmIdIndex[armId]];
                        controlNetwork.PromptInfo.AddMessage("ADP检测是否有Tips", Common.LogLevel.Infoprompt);
                        // Runs at most 100 passes and leaves early only in two cases: a successful
                        // transfer in the plain branch, or a fully successful ADP reset. A T-axis
                        // pass never breaks, so it repeats while tips keep being detected.
                        for (int iii = 0; iii < 100; iii++)
                        {
                            bool hassTips = false;    

                            // Channels 0–7 are checked on the armId picked in the combo box. Only
                            // hassTips steers the branches below, and the returned code in AAA is
                            // not examined.
                            int AAA = MethodAction.Instance.ADPCheckTip(armId, ref hassTips, new int[] { 0, 1, 2, 3, 4, 5, 6, 7 });
                            if (hassTips)
                            {
                                controlNetwork.PromptInfo.AddMessage("ADP检测有Tips", Common.LogLevel.Command);
                                // With `tChoice` checked, the gripper is reset, moved over
                                // `hmic`'s center, and the clamp state decides whether the
                                // transfer runs.
                                if (this.tChoice.IsChecked == true)
                                {
                                    controlNetwork.PromptInfo.AddMessage("T轴检测是否有Tips", Common.LogLevel.Infoprompt);
                                    var sss = DriverLibraryStorage.gripperComp.GetAxisByType(axisSet.AxisGrabRotate);
                                    // The gripper goes to X 0 and to the rotate axis's `FsLimit`
                                    // plus 8 before its axes are reset.
                                    var _z = sss.FsLimit;
                                    if (!DriverLibraryStorage.axesComp.MoveToXY(axisSet.Gripper, axisSet.AxisX, 0f, _z + 8 ,100f , 100 , true))
                                    {
                                        controlNetwork.PromptInfo.AddMessage("复位真空吸嘴", Common.LogLevel.Command);
                                    }
                                    // Each failing step inside the try is logged and the next step
                                    // still runs. An exception skips the remaining steps, logs one
                                    // message, and the XY move below still proceeds.
                                    try
                                    {
                                        if (!DriverLibraryStorage.gripperComp.Rotate(axisSet.AxisGrabRotate, 0, 200, 30f, 30))
                                        {
                                            controlNetwork.PromptInfo.AddMessage("复位夹爪T轴失败", Common.LogLevel.Other);
                                        }
                                        if (!DriverLibraryStorage.axesComp.MoveAbsSingleSync(axisSet.AxisGrabFB, 0, 100, false, 60))
                                        {
                                            controlNetwork.PromptInfo.AddMessage("复位夹爪后退位失败", Common.LogLevel.Other);
                                        }
                                        if (!DriverLibraryStorage.gripperComp.Grip(axisSet.AxisGrabUD, 0, 100, 100f, 60))
                                            controlNetwork.PromptInfo.AddMessage("复位夹爪上下轴失败", Common.LogLevel.Other);
                                        // After the reset to angle 0, the T axis is rotated to 90
                                        // for the check.
                                        if (!DriverLibraryStorage.gripperComp.Rotate(axisSet.AxisGrabRotate, 90, 200, 30f, 30))
                                        {
                                            controlNetwork.PromptInfo.AddMessage("执行T轴失败", Common.LogLevel.Other);
                                        }

                                    }
                                    catch
                                    {
                                        controlNetwork.PromptInfo.AddMessage("夹爪轴初始化位置不OK", Common.LogLevel.Other);
                                    }

                                    // Targets `hmic`'s center using the XY speed textbox. The
                                    // jog-speed value is truncated to int.
                                    if (!DriverLibraryStorage.axesComp.MoveToXY(axisSet.Gripper, axisSet.AxisX, hmic.Center.X, hmic.Center.Y, tb_xyspeed.Value, Convert.ToInt32(tb_jspeed.Value), true))
                                    {
                                        controlNetwork.PromptInfo.AddMessage("移动XY轴失败", Common.LogLevel.Other);
                                    }
                                    // The label's `Content` must hold a boxed float. Unboxing any
                                    // other type throws here, outside the try block.
                                    float posz = (float)this.zhight_mic_cal.Content;
                                    if (!DriverLibraryStorage.axesComp.MoveAbsSingleSync(axisSet.AxisChoiceChannelS, posz, Convert.ToInt32(tb_zspeed.Value), false, Convert.ToInt32(tb_jspeed.Value)))
                                    {
                                        controlNetwork.PromptInfo.AddMessage("移动Z轴失败", Common.LogLevel.Other);
                                    }
                                    // A clamped reading is treated as no tip on the nozzle, which
                                    // lets the transfer run; otherwise calibration is reported as
                                    // failed.
                                    if (DriverLibraryStorage.axesComp.isClamped(DriverLibraryStorage.gripperComp.GetAxisByType(axisSet.AxisGrabRotate)))
                                    {
                                        controlNetwork.PromptInfo.AddMessage("吸嘴的吸头为无Tips", Common.LogLevel.Infoprompt);
                                        controlNetwork.PromptInfo.AddMessage("吸嘴头上没有Tips, 移吸嘴到A1 ", Common.LogLevel.Command);
                                        // This is the same transfer as in the plain branch:
                                        // `Final` type, source ID 0, source region 12 to target
                                        // region 13, on this arm.
                                        GripTransportMParam param = new GripTransportMParam();
                                        param.Arm = axisSet.ArmId;
                                        param.tranType = DriverLib.TransportType.Final;
                                        param.sourceId = 0;
                                        param.sourceRegion = 12;
                                        param.targetRegion = 13;
                                        HxResult excuteResult = (HxResult)instance.Transfer(param);
                                        if (excuteResult == HxResult.OK)
                                        {
                                            controlNetwork.PromptInfo.AddMessage("\r 标定T轴成功! \r", Common.LogLevel.Other);
                                        }
                                        else
                                        {
                                            controlNetwork.PromptInfo.AddMessage("\r 移液器复归到A1 失败! \r", Common.LogLevel.Other);
                                        }

                                    }
                                    else
                                    {
                                        controlNetwork.PromptInfo.AddMessage("\r 吸嘴有Tips,标定T轴失败! \r", Common.LogLevel.Other);

                                    }

                                }
                                else
                                {
                                    {
                                        // Without the T-axis check the transfer is attempted
                                        // directly. Only an `OK` result ends the loop; any other
                                        // code lets the next pass check tips again.
                                        GripTransportMParam param = new GripTransportMParam();
                                        param.Arm = axisSet.ArmId;
                                        param.tranType = DriverLib.TransportType.Final;
                                        param.sourceId = 0;
                                        param.sourceRegion = 12;
                                        param.targetRegion = 13;
                                        HxResult excuteResult = (HxResult)instance.Transfer(param);
                                        if (excuteResult == HxResult.OK)
                                        {
                                            break;
                                        }
                                    }
                                }

                            }
                            else
                            {
                                controlNetwork.PromptInfo.AddMessage("ADP 没有Tips,放入数据库", Common.LogLevel.Command);
                                // `refloats` is passed by reference to all four calls, and its
                                // value is not read afterwards.
                                uint refloats = 0;
                                // Calls 254 and 253 with true first. Only if both return `OK` are
                                // they repeated with false, and both of those must succeed to end
                                // the loop.
                                HxResult excuteResult = (HxResult)instance.ADPAmp(254, true, ref refloats);
                                HxResult excuteResult5 = (HxResult)instance.ADPAmp(253, true, ref refloats);
                                if (excuteResult == HxResult.OK && excuteResult5 == HxResult.OK)
                                {
                                    excuteResult = (HxResult)instance.ADPAmp(254, false, ref refloats);
                                    excuteResult5 = (HxResult)instance.ADPAmp(253, false, ref refloats);
                                    if (excuteResult == HxResult.OK && excuteResult5 == HxResult.OK)
                                    {
                                        controlNetwork.PromptInfo.AddMessage("ADP复位成功", Common.LogLevel.Other);
                                        break;
                                    }
                                }
                                else
                                {
                                    // This prompt covers only a failure of the first pair; a
                                    // failure of the second pair logs nothing, and the loop moves
                                    // to its next pass.
                                    controlNetwork.PromptInfo.AddMessage("ADP复位失败", Common.LogLevel.Other);
                                }
                            }
                        }
                    }
                    else
                    {
                        // In loop mode, arm ID 100 only logs this prompt.
                        controlNetwork.PromptInfo.AddMessage("批量复位暂未开发", Common.LogLevel.Other);
                    }

                }
            }
        }
    }
}
