/*
 * Button handlers for the oven gate, the oven cover, the carrier holder, the tips and the carrier
 * tests on the calibration screen. Each handler moves its work onto a thread-pool task, takes an
 * HxResult, and picks a dialog from its Result. FAILED and Cancle show AlarmInfo, while OK shows
 * success and may first await temperature or position reads. Three status strings, MHGate_Status,
 * MHCover_Status and SJHPBack_Status, carry state between clicks: the toggle handlers branch on
 * their exact text and then write the next value. With PnlCommonFunction Visible only the text
 * changes, and with it Collapsed a fixed value is written and a gate, cover or hand command is
 * awaited.
 */
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DataRWDalDrive;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationHXFX.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationHXFX : UserControl
    {
        /// <summary>
        /// The current MHGate_Status string selects the branch. Any value other than "关门-&gt;开门",
        /// including the initial "心跳", takes the else branch.
        /// </summary>
        private async void Button_MHGate_Click(object sender, RoutedEventArgs e) /// 切换到开关门流程
        { 
            // The comparison is exact. With the panel visible and OK results, "关门->开门" becomes
            // "开门->关门", the next click takes the else branch and writes "关门->开门" back, so the two
            // branches alternate.
            if (MHGate_Status == "关门->开门")
            {
                // The delegate is async, so StartNew returns a Task<Task>. The await finishes once
                // the delegate reaches its first await, not when the whole sequence completes.
                await Task.Factory.StartNew(async () =>
                {
                    // This result is constructed here rather than returned by a device call. A
                    // Result that matches none of the three cases shows no dialog but still
                    // reaches the collapsed-panel check below.
                    HxResult hxResult = new HxResult();
                    if (hxResult.Result == ResultType.FAILED)
                    {
                        MessageBox_HX.ShowDialog($"打开电机·->烤箱门流程切换执行失败，失败原因：{hxResult.AlarmInfo}", "选择烤箱门操作流程提示", EMessageBoxButton_HX.OK);
                    }
                    else if (hxResult.Result == ResultType.OK)
                    {
                        // The temperature read runs before the status flip and before the success
                        // dialog. So the dialog appears only after CheckTemp completes.
                        await CheckTemp();
                        // The status text advances only while PnlCommonFunction is visible. When
                        // it is collapsed, the block below sets status and drives the lid instead.
                        if (PnlCommonFunction.ValueIsVisibility == Visibility.Visible)
                        {
                            MHGate_Status = "开门->关门";
                        }
                        MessageBox_HX.ShowDialog("打开电机·->烤箱门流程切换执行成功", "选择烤箱门操作流程提示", EMessageBoxButton_HX.OK);
                    }
                    else if (hxResult.Result == ResultType.Cancle)
                    {
                        MessageBox_HX.ShowDialog($"打开电机·->烤箱门流程切换执行取消，失败原因：{hxResult.AlarmInfo}", "选择烤箱门操作流程提示", EMessageBoxButton_HX.OK);
                    }
                    // This runs after every outcome, including FAILED and Cancle, because it sits
                    // outside the if/else chain.
                    if (PnlCommonFunction.ValueIsVisibility == Visibility.Collapsed)
                    {
                        // This branch writes MHCover_Status, not MHGate_Status. With the panel
                        // collapsed, the gate text therefore stays "关门->开门" and the next click
                        // enters this same branch again.
                        MHCover_Status = "关盖";
                        // GetClose1OpenDirection is awaited first, and its result becomes the
                        // second argument of ControlCover with mode 0.
                        await ControlCover(0, await GetClose1OpenDirection());
                    }
                });
            }
            else
            {
                // The collapsed path below writes "开门", which does not match the test above. So
                // with the panel collapsed, every later click lands here and repeats
                // ControlGate(1, ...).
                await Task.Factory.StartNew(async () =>
                {
                    HxResult hxResult = new HxResult();
                    if (hxResult.Result == ResultType.FAILED)
                    {
                        MessageBox_HX.ShowDialog($"打开电机·->烤箱盖流程切换执行失败，失败原因：{hxResult.AlarmInfo}", "选择烤箱盖操作流程提示", EMessageBoxButton_HX.OK);
                    }
                    else if (hxResult.Result == ResultType.OK)
                    {
                        // The oven temperature is read before the carrier temperature. Both finish
                        // before the status text and the dialog.
                        await CheckTemp();
                        await CheckCarrierTemp();
                        if (PnlCommonFunction.ValueIsVisibility == Visibility.Visible)
                        {
                            // Writing "关门->开门" sends the next click to the first branch.
                            MHGate_Status = "关门->开门";
                        }
                        MessageBox_HX.ShowDialog("打开电机·->烤箱盖流程切换执行成功", "选择烤箱盖操作流程提示", EMessageBoxButton_HX.OK);
                    }
                    else if (hxResult.Result == ResultType.Cancle)
                    {
                        MessageBox_HX.ShowDialog($"打开电机·->烤箱盖流程切换执行取消，失败原因：{hxResult.AlarmInfo}", "选择烤箱盖操作流程提示", EMessageBoxButton_HX.OK);
                    }
                    // A Visibility of Hidden matches neither this check nor the Visible check
                    // above. In that case only the dialog appears and no status text changes.
                    if (PnlCommonFunction.ValueIsVisibility == Visibility.Collapsed)
                    {
                        // This sets the plain "开门" value, which Button_MeasureTemp_Click checks to
                        // decide on a second carrier temperature read.
                        MHGate_Status = "开门";
                        // The direction is fully awaited before ControlGate starts. This path uses
                        // mode 1, while Button_CloseDoor_Click uses mode 0 with a different
                        // direction source.
                        await ControlGate(1, await GetCloseOpenDirection());
                    }
                });
            }
        }

        /// <summary>
        /// Branches on MHCover_Status. Any value other than "关盖-&gt;开盖" falls to the else branch.
        /// </summary>
        private async void Button_MHCover_Click(object sender, RoutedEventArgs e) /// 切换烤箱盖工作流程
        {
            // With the panel visible and OK results, "关盖->开盖" becomes "开盖->关盖", and the next click
            // takes the else branch, which reads the carrier temperature and writes "关盖->开盖"
            // again.
            if (MHCover_Status == "关盖->开盖")
            {
                // The click handler resumes once this lambda reaches its first await. Nothing here
                // blocks a second click from starting another sequence while ControlCover may
                // still be running.
                await Task.Factory.StartNew(async () =>
                {
                    HxResult hxResult = new HxResult();
                    if (hxResult.Result == ResultType.FAILED)
                    {
                        MessageBox_HX.ShowDialog($"烤箱盖工作流程切换执行失败，失败原因：{hxResult.AlarmInfo}", "烤箱盖工作流程切换提示", EMessageBoxButton_HX.OK);
                    }
                    else if (hxResult.Result == ResultType.OK)
                    {
                        if (PnlCommonFunction.ValueIsVisibility == Visibility.Visible)
                        {
                            MHCover_Status = "开盖->关盖";
                        }
                        MessageBox_HX.ShowDialog("烤箱盖工作流程切换执行成功", "烤箱盖工作流程切换提示", EMessageBoxButton_HX.OK);
                    }
                    else if (hxResult.Result == ResultType.Cancle)
                    {
                        MessageBox_HX.ShowDialog($"烤箱盖工作流程切换执行取消，失败原因：{hxResult.AlarmInfo}", "烤箱盖工作流程切换提示", EMessageBoxButton_HX.OK);
                    }
                    if (PnlCommonFunction.ValueIsVisibility == Visibility.Collapsed)
                    {
                        // The collapsed-panel path drives the cover with mode 1. It uses the
                        // direction from GetCover2OpenDirection and leaves MHCover_Status
                        // unchanged.
                        await ControlCover(1, await GetCover2OpenDirection());
                    }
                });
            }
            else
            {
                // Any cover text other than "关盖->开盖" comes here, including "开盖" written below and
                // "关盖" written by the gate handler.
                await Task.Factory.StartNew(async () =>
                {
                    HxResult hxResult = new HxResult();
                    if (hxResult.Result == ResultType.FAILED)
                    {
                        MessageBox_HX.ShowDialog($"烤箱盖工作流程切换执行失败，失败原因：{hxResult.AlarmInfo}", "烤箱盖工作流程切换提示", EMessageBoxButton_HX.OK);
                    }
                    else if (hxResult.Result == ResultType.OK)
                    {
                        // Only this branch reads the carrier temperature before advancing the
                        // cover status.
                        await CheckCarrierTemp();
                        if (PnlCommonFunction.ValueIsVisibility == Visibility.Visible)
                        {
                            MHCover_Status = "关盖->开盖";
                        }
                        MessageBox_HX.ShowDialog("烤箱盖工作流程切换执行成功", "烤箱盖工作流程切换提示", EMessageBoxButton_HX.OK);
                    }
                    else if (hxResult.Result == ResultType.Cancle)
                    {
                        MessageBox_HX.ShowDialog($"烤箱盖工作流程切换执行取消，失败原因：{hxResult.AlarmInfo}", "烤箱盖工作流程切换提示", EMessageBoxButton_HX.OK);
                    }
                    if (PnlCommonFunction.ValueIsVisibility == Visibility.Collapsed)
                    {
                        // With the panel collapsed this writes "开盖", which fails the first
                        // branch's test, so the collapsed flow keeps returning to this branch and
                        // calling ControlCover(1, ...).
                        MHCover_Status = "开盖";
                        // Mode 1 is used here as well, but with the direction from
                        // GetCloseOpenDirection.
                        await ControlCover(1, await GetCloseOpenDirection());
                    }
                });
            }
        }

        /// <summary>
        /// SJHPBack_Status alternates between "放回" and "取出". Any other value, including the initial
        /// "心跳", is treated like "取出".
        /// </summary>
        private async void Button_SJHPBack_Click(object sender, RoutedEventArgs e) /// 切换机械手流程
        {
            // With the panel collapsed the text still alternates, because each branch writes the
            // other value before it calls ControlHand. So consecutive clicks switch between
            // ControlHand(1, false) and ControlHand(1, true).
            if (SJHPBack_Status == "放回")
            {
                await Task.Factory.StartNew(async () =>
                {
                    HxResult hxResult = new HxResult();
                    // The outcome check and the collapsed-panel check are independent. With the
                    // panel collapsed, ControlHand runs after a FAILED or Cancle dialog just as it
                    // does after success.
                    if (hxResult.Result == ResultType.FAILED)
                    {
                        MessageBox_HX.ShowDialog($"机械手工作流程切换执行失败，失败原因：{hxResult.AlarmInfo}", "机械手工作流程切换提示", EMessageBoxButton_HX.OK);
                    }
                    else if (hxResult.Result == ResultType.OK)
                    {
                        if (PnlCommonFunction.ValueIsVisibility == Visibility.Visible)
                        {
                            SJHPBack_Status = "取出";
                        }
                        MessageBox_HX.ShowDialog("机械手工作流程切换执行成功", "机械手工作流程切换提示", EMessageBoxButton_HX.OK);
                    }
                    else if (hxResult.Result == ResultType.Cancle)
                    {
                        MessageBox_HX.ShowDialog($"机械手工作流程切换执行取消，失败原因：{hxResult.AlarmInfo}", "机械手工作流程切换提示", EMessageBoxButton_HX.OK);
                    }
                    if (PnlCommonFunction.ValueIsVisibility == Visibility.Collapsed)
                    {
                        // The status is written before ControlHand is awaited, so it already reads
                        // "取出" while the hand command runs.
                        SJHPBack_Status = "取出";
                        // The "取出" path calls ControlHand(1, false), while the "放回" path below
                        // calls ControlHand(1, true).
                        await ControlHand(1, false);
                    }
                });
            }
            else
            {
                await Task.Factory.StartNew(async () =>
                {
                    HxResult hxResult = new HxResult();
                    if (hxResult.Result == ResultType.FAILED)
                    {
                        MessageBox_HX.ShowDialog($"机械手工作流程切换执行失败，失败原因：{hxResult.AlarmInfo}", "机械手工作流程切换提示", EMessageBoxButton_HX.OK);
                    }
                    else if (hxResult.Result == ResultType.OK)
                    {
                        if (PnlCommonFunction.ValueIsVisibility == Visibility.Visible)
                        {
                            SJHPBack_Status = "放回";
                        }
                        MessageBox_HX.ShowDialog("机械手工作流程切换执行成功", "机械手工作流程切换提示", EMessageBoxButton_HX.OK);
                    }
                    else if (hxResult.Result == ResultType.Cancle)
                    {
                        MessageBox_HX.ShowDialog($"机械手工作流程切换执行取消，失败原因：{hxResult.AlarmInfo}", "机械手工作流程切换提示", EMessageBoxButton_HX.OK);
                    }
                    if (PnlCommonFunction.ValueIsVisibility == Visibility.Collapsed)
                    {
                        // Same order as the first branch: the status text first, then the hand
                        // command.
                        SJHPBack_Status = "放回";
                        await ControlHand(1, true);
                    }
                });
            }
        }
    
        /// <summary>
        /// This handler builds an HxResult and discards it. The five handlers after it do the same.
        /// </summary>
        private async void Btn_TipConfig_HX_Click(object sender, RoutedEventArgs e) /// 配置吸头参数
        {
            // The delegate is a plain Action, so the awaited task ends when it returns. Since
            // nothing follows the construction, this click does not change any status or show a
            // dialog.
            await Task.Factory.StartNew(new Action(() =>
            {
                HxResult hxResult = new HxResult();
            }));
        }

        private async void Btn_SampleConfig_HX_Click(object sender, RoutedEventArgs e) /// 配置试剂盘参数
        {
            await Task.Factory.StartNew(new Action(() =>
            {
                HxResult hxResult = new HxResult();
            }));
        }

        private async void Btn_SensorConfig_HX_Click(object sender, RoutedEventArgs e) /// 配置传感器参数
        {
            await Task.Factory.StartNew(new Action(() =>
            {
                HxResult hxResult = new HxResult();
            }));
        }

        private async void Btn_ResetConfig_HX_Click(object sender, RoutedEventArgs e) /// 配置耗材复位参数
        {
            await Task.Factory.StartNew(new Action(() =>
            {
                HxResult hxResult = new HxResult();
            }));
        }

        private async void Btn_Control_Click(object sender, RoutedEventArgs e) /// 控制试剂盘和耗材摆放位
        {
            await Task.Factory.StartNew(new Action(() =>
            {
                HxResult hxResult = new HxResult();
            }));
        }

        private async void Btn_ResetMeasure_Click(object sender, RoutedEventArgs e) /// 初始模块复位及环境体温测量
        {
            await Task.Factory.StartNew(new Action(() =>
            {
                HxResult hxResult = new HxResult();
            }));
        }

        private async void Btn_OpenDoor_Click(object sender, RoutedEventArgs e) /// 开关电机烤箱门
        {
            // The async lambda becomes an async void Action. The outer await finishes at
            // ControlDoor's first await, and exceptions from ControlDoor are not observed here.
            await Task.Factory.StartNew(new Action(async () =>
            {
                await ControlDoor();
            }));
        }

        private async void Btn_Temp_Click(object sender, RoutedEventArgs e) /// 获取烤箱温度
        {
            // Same async-void pattern as the door button. CheckTemp may still be running after
            // this handler returns.
            await Task.Factory.StartNew(new Action(async () =>
            {
                await CheckTemp();
            }));
        }

        /// <summary>
        /// Uses the same default Choice call as the tip-bin buttons. Only the dialog texts differ.
        /// </summary>
        private async void Button_TestLoadTipsOpenDoor_Click(object sender, RoutedEventArgs e) /// 开门及自动弹/装吸头
        {
            await Task.Factory.StartNew(new Action(() =>
            {
                ChoiceMParamWH choiceMParam = new ChoiceMParamWH();
                // Choice runs synchronously on the worker thread, so the dialog below waits for it
                // to return. Its result, not a constructed default, decides which dialog appears.
                HxResult hxResult = MethodAction.Instance.Choice(choiceMParam);
                if (hxResult.Result == ResultType.FAILED)
                {
                    MessageBox_HX.ShowDialog($"开门及自动弹/装吸头执行失败，失败原因：{hxResult.AlarmInfo}", "开门及自动弹/装吸头提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.OK)
                {
                    MessageBox_HX.ShowDialog("开门及自动弹/装吸头执行成功", "开门及自动弹/装吸头提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Cancle)
                {
                    MessageBox_HX.ShowDialog($"开门及自动弹/装吸头执行取消，失败原因：{hxResult.AlarmInfo}", "开门及自动弹/装吸头提示", EMessageBoxButton_HX.OK);
                }
            }));
        }

        /// <summary>
        /// A single Choice call with a default parameter stands for the combined open, load and
        /// eject sequence named in the texts.
        /// </summary>
        private async void Button_OpenAutoLoadTipsUnload_Click(object sender, RoutedEventArgs e) /// 全程⾃动开吸头仓 + 全程⾃动从站位置装吸头 + 全程⾃动弹吸头
        {
            await Task.Factory.StartNew(new Action(() =>
            {
                ChoiceMParamWH choiceMParam = new ChoiceMParamWH();
                // ChoiceMParamWH is passed exactly as constructed, with no fields set, just as in
                // the handler above.
                HxResult hxResult = MethodAction.Instance.Choice(choiceMParam);
                if (hxResult.Result == ResultType.FAILED)
                {
                    MessageBox_HX.ShowDialog($"全程自动开吸头仓 + 全程⾃动从站位置装吸头 + 全程⾃动弹吸头  执行失败，失败原因：{hxResult.AlarmInfo}", "全程⾃动开吸头仓提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.OK)
                {
                    MessageBox_HX.ShowDialog("全程⾃动开吸头仓 + 全程⾃动从站位置装吸头 + 全程⾃动弹吸头执行成功", "全程⾃动开吸头仓提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Cancle)
                {
                    MessageBox_HX.ShowDialog($"全程自动开吸头仓 + 全程⾃动从站位置装吸头 + 全程⾃动弹吸头执行取消，失败原因：{hxResult.AlarmInfo}", "全程⾃动开吸头仓提示", EMessageBoxButton_HX.OK);
                }
            }));
        }

        private async void Button_CloseDoor_Click(object sender, RoutedEventArgs e) /// 全程⾃动关盖
        {
            // Because the lambda is async, the click handler resumes at the lambda's first await.
            // CheckTemp(500) or ControlGate can therefore still be running after the handler
            // returns.
            await Task.Factory.StartNew(async () =>
            {
                HxResult hxResult = new HxResult();
                if (hxResult.Result == ResultType.FAILED)
                {
                    MessageBox_HX.ShowDialog($"烤箱门关闭执行失败，失败原因：{hxResult.AlarmInfo}", "烤箱门关闭提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.OK)
                {
                    // This is the only place CheckTemp receives an argument, 500. Other callers
                    // use its parameterless form.
                    await CheckTemp(500);
                    if (PnlCommonFunction.ValueIsVisibility == Visibility.Visible)
                    {
                        // With the panel visible, this writes the text that sends the next
                        // Button_MHGate_Click to its else branch.
                        MHGate_Status = "开门->关门";
                    }
                    MessageBox_HX.ShowDialog("烤箱门关闭执行成功", "烤箱门关闭提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Cancle)
                {
                    MessageBox_HX.ShowDialog($"烤箱门关闭执行取消，失败原因：{hxResult.AlarmInfo}", "烤箱门关闭提示", EMessageBoxButton_HX.OK);
                }
                // The collapsed-panel path closes the gate with mode 0, after setting the plain
                // "关门" status.
                if (PnlCommonFunction.ValueIsVisibility == Visibility.Collapsed)
                {
                    // "关门" does not equal "关门->开门", so after this line a gate-switch click takes
                    // its else branch and writes "开门".
                    MHGate_Status = "关门";
                    await ControlGate(0, await GetClose1OpenDirection());
                }
            });
        }

        private async void Button_MeasureTemp_Click(object sender, RoutedEventArgs e) /// 获取载盘托体温
        {
            await Task.Factory.StartNew(async () =>
            {
                HxResult hxResult = new HxResult();
                if (hxResult.Result == ResultType.FAILED)
                {
                    MessageBox_HX.ShowDialog($"获取载盘托体温执行失败，失败原因：{hxResult.AlarmInfo}", "获取载盘托体温提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.OK)
                {
                    // When the result is OK and the gate text is "开门", CheckCarrierTemp runs
                    // twice: once here, then again 500 ms later below.
                    await CheckCarrierTemp();
                    MessageBox_HX.ShowDialog("获取载盘托体温执行成功", "获取载盘托体温提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Cancle)
                {
                    MessageBox_HX.ShowDialog($"获取载盘托体温执行取消，失败原因：{hxResult.AlarmInfo}", "获取载盘托体温提示", EMessageBoxButton_HX.OK);
                }
                // A second carrier read also happens whenever the gate status is exactly "开门",
                // even if the panel is visible. It comes 500 ms after the first read, which only
                // occurs on OK.
                if (PnlCommonFunction.ValueIsVisibility == Visibility.Collapsed || MHGate_Status == "开门")
                {
                    await Task.Delay(500);
                    await CheckCarrierTemp();
                }
            });
        }

        private async void Button_TestEjectTPALL_Click(object sender, RoutedEventArgs e) /// 弹吸头
        {
            await Task.Factory.StartNew(new Action(() =>
            {
                UnloadTipsMParamWH unloadTipsMParam = new UnloadTipsMParamWH();
                // UnloadTipsMParamWH is passed with its constructed values. The dialog reports
                // whatever UnloadTip returns, and it is shown only after that call ends.
                HxResult hxResult = MethodAction.Instance.UnloadTip(unloadTipsMParam);
                if (hxResult.Result == ResultType.FAILED)
                {
                    MessageBox_HX.ShowDialog($"弹吸头执行失败，失败原因：{hxResult.AlarmInfo}", "装吸头提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.OK)
                {
                    MessageBox_HX.ShowDialog("弹吸头执行成功", "装吸头提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Cancle)
                {
                    MessageBox_HX.ShowDialog($"弹吸头执行取消，失败原因：{hxResult.AlarmInfo}", "装吸头提示", EMessageBoxButton_HX.OK);
                }
            }));
        }

        private async void Button_TestigIn_Click(object sender, RoutedEventArgs e) /// 自动摆放试剂盘到载盘托入仓视觉定位(红光)
        {
            await Task.Factory.StartNew(async () =>
            {
                HxResult hxResult = new HxResult();
                if (hxResult.Result == ResultType.FAILED)
                {
                    MessageBox_HX.ShowDialog($"自动摆放试剂盘到载盘托入仓视觉定位(红光)执行失败，失败原因：{hxResult.AlarmInfo}", "自动摆放试剂盘到载盘托入仓视觉定位提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.OK)
                {
                    // The carrier position is confirmed before the success dialog. On the
                    // collapsed-panel path, CheckCarrierPos(0, 0) below also runs regardless of
                    // outcome.
                    await ConfirmCarrierPos();
                    MessageBox_HX.ShowDialog("自动摆放试剂盘到载盘托入仓视觉定位(红光)执行成功", "自动摆放试剂盘到载盘托入仓视觉定位提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Cancle)
                {
                    MessageBox_HX.ShowDialog($"自动摆放试剂盘到载盘托入仓视觉定位(红光)执行取消，失败原因：{hxResult.AlarmInfo}", "自动摆放试剂盘到载盘托入仓视觉定位提示", EMessageBoxButton_HX.OK);
                }
                if (PnlCommonFunction.ValueIsVisibility == Visibility.Collapsed)
                {
                    // On OK this runs after ConfirmCarrierPos. On the other outcomes it runs
                    // alone. In both cases it runs only when the panel is collapsed.
                    await CheckCarrierPos(0, 0);
                }
            });
        }

        private async void Button_TestigBlock_Click(object sender, RoutedEventArgs e) /// 载盘托正面激光传感器阻挡检测
        {
            await Task.Factory.StartNew(async () =>
            {
                // ProbeStatus below comes from this freshly built result, so the blocked or
                // not-blocked text reflects the value it holds after construction.
                HxResult hxResult = new HxResult();
                if (hxResult.Result == ResultType.FAILED)
                {
                    MessageBox_HX.ShowDialog($"载盘托正面激光传感器阻挡检测执行失败，失败原因：{hxResult.AlarmInfo}", "载盘托正面激光传感器阻挡检测提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.OK)
                {
                    // Only a ProbeStatus of 2 counts as blocked. Every other value reads as not
                    // blocked, and the raw value is shown for checking.
                    MessageBox_HX.ShowDialog($"载盘托正面激光传感器{(hxResult.ProbeStatus == 2 ? "被" : "没有被")}阻挡(实际: {hxResult.ProbeStatus})", "载盘托正面激光传感器阻挡检测提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Cancle)
                {
                    MessageBox_HX.ShowDialog($"载盘托正面激光传感器阻挡检测执行取消，失败原因：{hxResult.AlarmInfo}", "载盘托正面激光传感器阻挡检测提示", EMessageBoxButton_HX.OK);
                }
            });
        }

        private async void Button_TestigOut_Click(object sender, RoutedEventArgs e) /// 载盘托出仓(试剂)
        {
            await Task.Factory.StartNew(async () =>
            {
                // Only a dialog depends on the outcome here. There is no status write and no
                // device command, and the lambda contains no await, so it runs to the end on the
                // worker thread.
                HxResult hxResult = new HxResult();
                if (hxResult.Result == ResultType.FAILED)
                {
                    MessageBox_HX.ShowDialog($"载盘托出仓执行失败，失败原因：{hxResult.AlarmInfo}", "载盘托出仓提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.OK)
                {
                    MessageBox_HX.ShowDialog("载盘托出仓执行成功", "载盘托出仓提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Cancle)
                {
                    // The cancel dialog title carries "视觉定位". The failure and success titles do
                    // not.
                    MessageBox_HX.ShowDialog($"载盘托出仓执行取消，失败原因：{hxResult.AlarmInfo}", "载盘托出仓视觉定位提示", EMessageBoxButton_HX.OK);
                }
            });
        }

        private async void Button_Tesold_Click(object sender, RoutedEventArgs e) /// 载盘托入仓(试剂)
        {
            await Task.Factory.StartNew(async () =>
            {
                // Like the carrier-out handler, this only chooses a dialog and changes no status
                // text.
                HxResult hxResult = new HxResult();
                if (hxResult.Result == ResultType.FAILED)
                {
                    MessageBox_HX.ShowDialog($"载盘托入仓(试剂)执行失败，失败原因：{hxResult.AlarmInfo}", "载盘托入仓(试剂)提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.OK)
                {
                    MessageBox_HX.ShowDialog("载盘托入仓(试剂)执行成功", "载盘托入仓(试剂)提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Cancle)
                {
                    MessageBox_HX.ShowDialog($"载盘托入仓(试剂)执行取消，失败原因：{hxResult.AlarmInfo}", "载盘托入仓(试剂)提示", EMessageBoxButton_HX.OK);
                }
            });
        }

        private async void Button_TestIgTailBlock_Click(object sender, RoutedEventArgs e) /// 载盘托背面激光传感器阻挡检测
        {
            await Task.Factory.StartNew(async () =>
            {
                // The front and back sensor handlers differ only in their dialog texts.
                HxResult hxResult = new HxResult();
                if (hxResult.Result == ResultType.FAILED)
                {
                    MessageBox_HX.ShowDialog($"载盘托背面激光传感器阻挡检测执行失败，失败原因：{hxResult.AlarmInfo}", "载盘托背面激光传感器阻挡检测提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.OK)
                {
                    // Uses the same rule as the front sensor, where ProbeStatus 2 means blocked
                    // and the raw value is displayed.
                    MessageBox_HX.ShowDialog($"载盘托背面激光传感器{(hxResult.ProbeStatus == 2 ? "被" : "没有被")}阻挡(实际: {hxResult.ProbeStatus})", "载盘托背面激光传感器阻挡检测提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Cancle)
                {
                    MessageBox_HX.ShowDialog($"载盘托背面激光传感器阻挡检测执行取消，失败原因：{hxResult.AlarmInfo}", "载盘托背面激光传感器阻挡检测提示", EMessageBoxButton_HX.OK);
                }
            });
        }
    
        /// <summary>
        /// On the collapsed-panel path, this opens the holder with ControlHand(1, true), the same
        /// call as the "放回" switch.
        /// </summary>
        private async void Button_TestOpenIn_Click(object sender, RoutedEventArgs e) /// 打开载物架流程
        {
            await Task.Factory.StartNew(async () =>
            {
                HxResult hxResult = new HxResult();
                if (hxResult.Result == ResultType.FAILED)
                {
                    MessageBox_HX.ShowDialog($"打开载物架流程执行失败，失败原因：{hxResult.AlarmInfo}", "打开物架提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.OK)
                {
                    if (PnlCommonFunction.ValueIsVisibility == Visibility.Visible)
                    {
                        // Both the visible and the collapsed paths write "放回". A following
                        // Button_SJHPBack_Click therefore takes its first branch and switches the
                        // text to "取出".
                        SJHPBack_Status = "放回";
                    }
                    MessageBox_HX.ShowDialog("打开载物架流程执行成功", "打开物架提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Cancle)
                {
                    MessageBox_HX.ShowDialog($"打开载物架流程执行取消，失败原因：{hxResult.AlarmInfo}", "打开物架提示", EMessageBoxButton_HX.OK);
                }
                if (PnlCommonFunction.ValueIsVisibility == Visibility.Collapsed)
                {
                    SJHPBack_Status = "放回";
                    await ControlHand(1, true);
                }
            });
        }

        /// <summary>
        /// Closing uses mode 0 with true. Together with the other three holder handlers, this
        /// covers all four combinations of ControlHand's two arguments.
        /// </summary>
        private async void Button_TestCloseIn_Click(object sender, RoutedEventArgs e) /// 载盘托关载物架
        {
            await Task.Factory.StartNew(async () =>
            {
                // The outcome chain and the collapsed-panel block are separate, so ControlHand(0,
                // true) also runs after FAILED or Cancle when the panel is collapsed.
                HxResult hxResult = new HxResult();
                if (hxResult.Result == ResultType.FAILED)
                {
                    MessageBox_HX.ShowDialog($"载盘托关载物架执行失败，失败原因：{hxResult.AlarmInfo}", "载盘托关载物架提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.OK)
                {
                    if (PnlCommonFunction.ValueIsVisibility == Visibility.Visible)
                    {
                        // This writes the same "放回" text as Button_TestOpenIn_Click, so
                        // SJHPBack_Status reads the same after either handler.
                        SJHPBack_Status = "放回";
                    }
                    MessageBox_HX.ShowDialog("载盘托关载物架执行成功", "载盘托关载物架提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Cancle)
                {
                    MessageBox_HX.ShowDialog($"载盘托关载物架执行取消，失败原因：{hxResult.AlarmInfo}", "载物架提示", EMessageBoxButton_HX.OK);
                }
                if (PnlCommonFunction.ValueIsVisibility == Visibility.Collapsed)
                {
                    SJHPBack_Status = "放回";
                    await ControlHand(0, true);
                }
            });
        }

        /// <summary>
        /// For the out-bound side, the second argument is false and the status becomes "取出".
        /// </summary>
        private async void Button_OpenOut_Click(object sender, RoutedEventArgs e) /// 打开载物架流程(出仓)
        {
            await Task.Factory.StartNew(async () =>
            {
                HxResult hxResult = new HxResult();
                if (hxResult.Result == ResultType.FAILED)
                {
                    MessageBox_HX.ShowDialog($"打开载物架流程(出仓)执行失败，失败原因：{hxResult.AlarmInfo}", "打开物架流程(出仓)提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.OK)
                {
                    if (PnlCommonFunction.ValueIsVisibility == Visibility.Visible)
                    {
                        // Writing "取出" sends the next Button_SJHPBack_Click to its else branch,
                        // which writes "放回".
                        SJHPBack_Status = "取出";
                    }
                    MessageBox_HX.ShowDialog("打开载物架流程(出仓)执行成功", "打开物架流程(出仓)提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Cancle)
                {
                    MessageBox_HX.ShowDialog($"打开载物架流程(出仓)执行取消，失败原因：{hxResult.AlarmInfo}", "打开物架流程(出仓)提示", EMessageBoxButton_HX.OK);
                }
                if (PnlCommonFunction.ValueIsVisibility == Visibility.Collapsed)
                {
                    SJHPBack_Status = "取出";
                    await ControlHand(1, false);
                }
            });
        }

        /// <summary>
        /// The out-bound reset uses ControlHand(0, false).
        /// </summary>
        private async void Button_CloseOut_Click(object sender, RoutedEventArgs e) /// 载盘托载物架复位(出仓)
        {
            await Task.Factory.StartNew(async () =>
            {
                HxResult hxResult = new HxResult();
                if (hxResult.Result == ResultType.FAILED)
                {
                    MessageBox_HX.ShowDialog($"载盘托载物架复位(出仓)执行失败，失败原因：{hxResult.AlarmInfo}", "载盘托载物架复位(出仓)提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.OK)
                {
                    if (PnlCommonFunction.ValueIsVisibility == Visibility.Visible)
                    {
                        // This is the same "取出" text that Button_OpenOut_Click writes, so the
                        // status alone does not show which of the two ran last.
                        SJHPBack_Status = "取出";
                    }
                    MessageBox_HX.ShowDialog("载盘托载物架复位(出仓)执行成功", "载盘托载物架复位(出仓)提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Cancle)
                {
                    MessageBox_HX.ShowDialog($"载盘托载物架复位(出仓)执行取消，失败原因：{hxResult.AlarmInfo}", "载盘托载物架复位(出仓)提示", EMessageBoxButton_HX.OK);
                }
                if (PnlCommonFunction.ValueIsVisibility == Visibility.Collapsed)
                {
                    SJHPBack_Status = "取出";
                    await ControlHand(0, false);
                }
            });
        }

        /// <summary>
        /// Despite the handler name, this runs the same default Choice call used for closing the
        /// tip bin.
        /// </summary>
        private async void Button_Get_Click(object sender, RoutedEventArgs e) /// 关闭吸头仓
        {
            await Task.Factory.StartNew(new Action(() =>
            {
                ChoiceMParamWH choiceMParam = new ChoiceMParamWH();
                // This runs the same call with the same default argument as the two tip-bin
                // handlers above, and it returns its result in the same way before any dialog is
                // shown.
                HxResult hxResult = MethodAction.Instance.Choice(choiceMParam);
                if (hxResult.Result == ResultType.FAILED)
                {
                    MessageBox_HX.ShowDialog($"关闭吸头仓执行失败，失败原因：{hxResult.AlarmInfo}", "关闭吸头仓提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.OK)
                {
                    MessageBox_HX.ShowDialog("关闭吸头仓执行成功", "关闭吸头仓提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Cancle)
                {
                    MessageBox_HX.ShowDialog($"关闭吸头仓执行取消，失败原因：{hxResult.AlarmInfo}", "关闭吸头仓提示", EMessageBoxButton_HX.OK);
                }
            }));
        }
    }
}
