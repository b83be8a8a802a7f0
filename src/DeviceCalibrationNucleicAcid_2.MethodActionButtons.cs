/*
 * Wires the buttons of the DeviceCalibrationNucleicAcid_2 control to single device actions on the
 * MethodAction.Instance singleton: LoadTip, Choice, UnloadTip and DistanceMeasure. Each handler
 * moves its work onto the thread pool with Task.Run and runs the blocking device call inside a
 * further Task.Factory.StartNew. It then checks the HxResult's Result to decide whether to show a
 * MessageBox_HX dialog. The nine Button_Click_* handlers act only while
 * GlobalConfig.DeviceModeStatus is 手动 and pass a typed null parameter. The btnNKSJNA* handlers
 * skip that check: they either pass a newly constructed parameter object or, for the save buttons,
 * ask for confirmation and then call DistanceMeasure(null).
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationNucleicAcid_2.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
        /// <summary>
        /// Runs LoadTip with no parameter object while the device is in 手动 mode and reports a
        /// Software or Hardware failure in a dialog; any other Result passes without a message.
        /// </summary>
        private async void Button_Click_nuclearKeyEdg_1(object sender, RoutedEventArgs e)
        {
            async void foo()
            {
                // The mode is read once, when foo starts on the pool thread; if it is anything
                // other than 手动, the handler does nothing and shows no message.
                bool isx1 = GlobalConfig.DeviceModeStatus == GlobalConfig.emDevice_StatusMode.手动;
                if (isx1)
                {
                    // This placeholder is overwritten inside the lambda. Because the StartNew task
                    // is awaited before Result is read, the checks below see the value LoadTip
                    // returned.
                    var result = new HxResult();
                    // The cast gives the null argument the type LoadTipsMParamWH, so the call
                    // binds to the LoadTip overload that takes that type.
                    await Task.Factory.StartNew(() => { result = MethodAction.Instance.LoadTip((LoadTipsMParamWH)null); });

                    // These are two separate ifs, not else-if, but both compare the same single
                    // Result, so at most one dialog appears.
                    bool isx2 = result.Result == ResultType.Software;
                    if (isx2)
                    {
                        MessageBox_HX.ShowDialog("重取Tip失败", "HX", EMessageBoxButton_HX.OK);
                    }
                    bool isx3 = result.Result == ResultType.Hardware;
                    if (isx3)
                    {
                        // The Hardware message is the prefix "重取Tip" followed directly by
                        // AlarmInfo; the Software branch above shows its fixed text without any
                        // alarm detail.
                        MessageBox_HX.ShowDialog("重取Tip" + result.AlarmInfo, "HX", EMessageBoxButton_HX.OK);
                    }

                }
            }
            // The click handler itself is async void. Once this await completes, the UI thread is
            // released even though the device call may still be running.
            await Task.Run(foo);
        }

        /// <summary>
        /// Same flow as Button_Click_nuclearKeyEdg_1, but it calls Choice with a null
        /// ChoiceMParamWH and reports "移动失败" for both failure kinds.
        /// </summary>
        private async void Button_Click_nuclearKeyEdg_2(object sender, RoutedEventArgs e)
        {
            async void foo()
            {
                bool isx9 = GlobalConfig.DeviceModeStatus == GlobalConfig.emDevice_StatusMode.手动;
                if (isx9)
                {
                    var result = new HxResult();
                    // Choice runs on its own StartNew task. The lambda writes result before that
                    // task completes, so the reads below come after the assignment.
                    await Task.Factory.StartNew(() => { result = MethodAction.Instance.Choice((ChoiceMParamWH)null); });

                    // A Result other than Software or Hardware, including success, produces no
                    // dialog.
                    bool isx5 = result.Result == ResultType.Software;
                    if (isx5)
                    {
                        MessageBox_HX.ShowDialog("移动失败", "HX", EMessageBoxButton_HX.OK);
                    }
                    bool isx6 = result.Result == ResultType.Hardware;
                    if (isx6)
                    {
                        // For a Hardware failure, AlarmInfo is appended to "移动失败" with no
                        // separator; an AlarmInfo of "X" would display "移动失败X".
                        MessageBox_HX.ShowDialog("移动失败" + result.AlarmInfo, "HX", EMessageBoxButton_HX.OK);
                    }

                }
            }
            await Task.Run(foo);
        }

        /// <summary>
        /// Same shape as the two handlers above, for UnloadTip with a null UnloadTipsMParamWH and
        /// "卸料失败" as the failure text.
        /// </summary>
        private async void Button_Click_nuclearKeyEdg_3(object sender, RoutedEventArgs e)
        {
            async void foo()
            {
                bool isx12 = GlobalConfig.DeviceModeStatus == GlobalConfig.emDevice_StatusMode.手动;
                if (isx12)
                {
                    var result = new HxResult();
                    {
                        // The bare braces around this block only scope its statements and have no
                        // effect at run time.
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.UnloadTip((UnloadTipsMParamWH)null); });

                        // A Software outcome shows "卸料失败" alone; a Hardware outcome adds AlarmInfo
                        // to it.
                        bool isx10 = result.Result == ResultType.Software;
                        if (isx10)
                        {
                            MessageBox_HX.ShowDialog("卸料失败", "HX", EMessageBoxButton_HX.OK);
                        }
                        bool isx11 = result.Result == ResultType.Hardware;
                        if (isx11)
                        {
                            MessageBox_HX.ShowDialog("卸料失败" + result.AlarmInfo, "HX", EMessageBoxButton_HX.OK);
                        }


                    }
                }
            }
            // The click returns to the UI as soon as foo yields at its first await, before the
            // unload has finished.
            await Task.Run(foo);
        }

        /// <summary>
        /// Behaves the same as Button_Click_nuclearKeyEdg_1: the 手动 mode gate, LoadTip(null), and
        /// the same two failure dialogs.
        /// </summary>
        private async void Button_Click_nciSrec_1(object sender, RoutedEventArgs e)
        {
            async void foo()
            {
                bool isx15 = GlobalConfig.DeviceModeStatus == GlobalConfig.emDevice_StatusMode.手动;
                if (isx15)
                {
                    var result = new HxResult();
                    // No parameter object is given to LoadTip here. The btnNKSJNA*_Tip_Save
                    // handlers further down pass new LoadTipsMParamWH() instead.
                    await Task.Factory.StartNew(() => { result = MethodAction.Instance.LoadTip((LoadTipsMParamWH)null); });

                    // Software and Hardware are tested one after the other; since both compare the
                    // same Result, only the matching branch opens a dialog.
                    bool isx16 = result.Result == ResultType.Software;
                    if (isx16)
                    {
                        MessageBox_HX.ShowDialog("重取Tip失败", "HX", EMessageBoxButton_HX.OK);
                    }
                    bool isx17 = result.Result == ResultType.Hardware;
                    if (isx17)
                    {
                        MessageBox_HX.ShowDialog("重取Tip" + result.AlarmInfo, "HX", EMessageBoxButton_HX.OK);
                    }

                }
            }
            await Task.Run(foo);
        }

        /// <summary>
        /// Matches Button_Click_nuclearKeyEdg_2: only in 手动 mode, it calls Choice(null) and shows
        /// "移动失败" on failure.
        /// </summary>
        private async void Button_Click_nciSrec_2(object sender, RoutedEventArgs e)
        {
            async void foo()
            {
                bool isx19 = GlobalConfig.DeviceModeStatus == GlobalConfig.emDevice_StatusMode.手动;
                if (isx19)
                {
                    var result = new HxResult();
                    await Task.Factory.StartNew(() => { result = MethodAction.Instance.Choice((ChoiceMParamWH)null); });

                    bool isx20 = result.Result == ResultType.Software;
                    if (isx20)
                    {
                        MessageBox_HX.ShowDialog("移动失败", "HX", EMessageBoxButton_HX.OK);
                    }
                    // This check compares Result directly instead of going through a named bool;
                    // its behavior is the same as the isx-style checks elsewhere.
                    if (result.Result == ResultType.Hardware)
                    {
                        MessageBox_HX.ShowDialog("移动失败" + result.AlarmInfo, "HX", EMessageBoxButton_HX.OK);
                    }

                }
            }
            await Task.Run(foo);
        }

        /// <summary>
        /// Matches Button_Click_nuclearKeyEdg_3: in 手动 mode it calls UnloadTip(null) and shows
        /// "卸料失败" on failure.
        /// </summary>
        private async void Button_Click_nciSrec_3(object sender, RoutedEventArgs e)
        {
            async void foo()
            {
                bool isx23 = GlobalConfig.DeviceModeStatus == GlobalConfig.emDevice_StatusMode.手动;
                if (isx23)
                {
                    var result = new HxResult();
                    {
                        // The lambda captures result and assigns it on the StartNew thread.
                        // Reading it after the await is ordered by that task's completion.
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.UnloadTip((UnloadTipsMParamWH)null); });

                        bool isx24 = result.Result == ResultType.Software;
                        if (isx24)
                        {
                            MessageBox_HX.ShowDialog("卸料失败", "HX", EMessageBoxButton_HX.OK);
                        }
                        bool isx25 = result.Result == ResultType.Hardware;
                        if (isx25)
                        {
                            MessageBox_HX.ShowDialog("卸料失败" + result.AlarmInfo, "HX", EMessageBoxButton_HX.OK);
                        }

                    }
                }
            }

            // As with every Button_Click_* handler, this await returns before the unload finishes,
            // because foo is async void.
            await Task.Run(foo);
        }

        /// <summary>
        /// Another 手动 mode LoadTip(null) button; it behaves the same as
        /// Button_Click_nuclearKeyEdg_1 and Button_Click_nciSrec_1.
        /// </summary>
        private async void Button_Click_nciSzoz_1(object sender, RoutedEventArgs e)
        {
            async void foo()
            {
                // The mode is checked when foo starts on the pool thread, not at the moment of the
                // click, so a mode change in between is seen here.
                bool isx27 = GlobalConfig.DeviceModeStatus == GlobalConfig.emDevice_StatusMode.手动;
                if (isx27)
                {
                    var result = new HxResult();
                    await Task.Factory.StartNew(() => { result = MethodAction.Instance.LoadTip((LoadTipsMParamWH)null); });

                    bool isx28 = result.Result == ResultType.Software;
                    if (isx28)
                    {
                        MessageBox_HX.ShowDialog("重取Tip失败", "HX", EMessageBoxButton_HX.OK);
                    }
                    bool isx29 = result.Result == ResultType.Hardware;
                    if (isx29)
                    {
                        MessageBox_HX.ShowDialog("重取Tip" + result.AlarmInfo, "HX", EMessageBoxButton_HX.OK);
                    }

                }
            }
            await Task.Run(foo);
        }

        /// <summary>
        /// A 手动 mode Choice(null) button, the same as the other *_2 handlers.
        /// </summary>
        private async void Button_Click_nciSzoz_2(object sender, RoutedEventArgs e)
        {
            async void foo()
            {
                bool isx31 = GlobalConfig.DeviceModeStatus == GlobalConfig.emDevice_StatusMode.手动;
                if (isx31)
                {
                    var result = new HxResult();
                    await Task.Factory.StartNew(() => { result = MethodAction.Instance.Choice((ChoiceMParamWH)null); });

                    // A Result of Software gives the plain "移动失败"; Hardware gives "移动失败" followed
                    // by AlarmInfo.
                    bool isx32 = result.Result == ResultType.Software;
                    if (isx32)
                    {
                        MessageBox_HX.ShowDialog("移动失败", "HX", EMessageBoxButton_HX.OK);
                    }
                    bool isx33 = result.Result == ResultType.Hardware;
                    if (isx33)
                    {
                        MessageBox_HX.ShowDialog("移动失败" + result.AlarmInfo, "HX", EMessageBoxButton_HX.OK);
                    }

                }
            }
            await Task.Run(foo);
        }

        /// <summary>
        /// A 手动 mode UnloadTip(null) button, the same as the other *_3 handlers.
        /// </summary>
        private async void Button_Click_nciSzoz_3(object sender, RoutedEventArgs e)
        {
            async void foo()
            {
                bool isx35 = GlobalConfig.DeviceModeStatus == GlobalConfig.emDevice_StatusMode.手动;
                if (isx35)
                {
                    var result = new HxResult();
                    {
                        // UnloadTip runs to completion on its own task before either failure check
                        // is evaluated.
                        await Task.Factory.StartNew(() => { result = MethodAction.Instance.UnloadTip((UnloadTipsMParamWH)null); });

                        bool isx36 = result.Result == ResultType.Software;
                        if (isx36)
                        {
                            MessageBox_HX.ShowDialog("卸料失败", "HX", EMessageBoxButton_HX.OK);
                        }
                        bool isx37 = result.Result == ResultType.Hardware;
                        if (isx37)
                        {
                            MessageBox_HX.ShowDialog("卸料失败" + result.AlarmInfo, "HX", EMessageBoxButton_HX.OK);
                        }

                    }
                }
            }
            await Task.Run(foo);
        }

        /// <summary>
        /// Asks the user to confirm and then runs DistanceMeasure(null). This handler stores no
        /// value itself; its only effects are the dialogs and the measurement call.
        /// </summary>
        private async void btnNKSJNA1_P_Scz_save_Click(object sender, RoutedEventArgs e)
        {
            async Task foo()
            {
                {
                    //用户确认
                    if (MessageBox_HX.ShowDialog("是否确定保存!", "确定", EMessageBoxButton_HX.YesNo) == false)

                    {
                        // Only No (or closing the dialog) cancels; Yes goes
                        // on to the measurement.
                        return;
                    }


                    // StartNew with a Func returns Task<HxResult>, so the await yields
                    // DistanceMeasure's HxResult directly and no placeholder result is needed.
                    var result = await Task.Factory.StartNew(() => MethodAction.Instance.DistanceMeasure(null));
                    // Only Failure is reported, as "机台探灵异常:" plus AlarmInfo under the title 错误.
                    // Software or Hardware results from DistanceMeasure open no dialog here.
                    if (result.Result == ResultType.Failure)
                    {
                        MessageBox_HX.ShowDialog("机台探灵异常:" + result.AlarmInfo, "错误", EMessageBoxButton_HX.OK);
                        // This return ends foo early, though no statement follows the check
                        // anyway.
                        return;
                    }

                }
            }

            await Task.Run(foo);

        }

        /// <summary>
        /// Picks up a tip with a default-constructed LoadTipsMParamWH, with no mode gate and no
        /// confirmation, and reports failures as "拿Tip失败".
        /// </summary>
        private async void btnNKSJNA1_Tip_Save_Click(object sender, RoutedEventArgs e)

        {
            async Task foo()
            {
                // The placeholder is replaced inside the StartNew lambda. Awaiting that task
                // ensures the assignment has happened before Result is read.
                HxResult result = new HxResult();
                await Task.Factory.StartNew(() =>
                {
                    result = MethodAction.Instance.LoadTip(new LoadTipsMParamWH());
                });

                // Software shows fixed text and Hardware appends AlarmInfo; both branches return,
                // and any other Result falls through with no message.
                if (result.Result == ResultType.Software)
                {
                    MessageBox_HX.ShowDialog("拿Tip失败", "HX", EMessageBoxButton_HX.OK);
                    return;
                }
                if (result.Result == ResultType.Hardware)
                {
                    MessageBox_HX.ShowDialog("拿Tip失败" + result.AlarmInfo, "HX", EMessageBoxButton_HX.OK);
                    return;
                }



            }
            // Because foo returns Task, this await finishes only after LoadTip and any dialog have
            // completed.
            await Task.Run(foo);
        }

        /// <summary>
        /// Same confirm-then-DistanceMeasure(null) sequence as btnNKSJNA1_P_Scz_save_Click.
        /// </summary>
        private async void btnNKSJNA1_P_MFjz_save_Click(object sender, RoutedEventArgs e)
        {

            async Task foo()
            {
                {
                    //用户确认
                    if (MessageBox_HX.ShowDialog("是否确定保存!", "确定", EMessageBoxButton_HX.YesNo) == false)

                    {
                        // A declined confirmation returns before DistanceMeasure is scheduled, so
                        // the device is not called on this path.
                        return;
                    }


                    var result = await Task.Factory.StartNew(() => MethodAction.Instance.DistanceMeasure(null));
                    // Only a Failure result leads to the error dialog; every other Result ends the
                    // handler silently.
                    if (result.Result == ResultType.Failure)
                    {
                        MessageBox_HX.ShowDialog("机台探灵异常:" + result.AlarmInfo, "错误", EMessageBoxButton_HX.OK);
                        return;
                    }

                }
            }

            await Task.Run(foo);
        }

        /// <summary>
        /// Runs Choice with a new ChoiceMParamWH and reports "移动失败", adding AlarmInfo for Hardware
        /// failures. Unlike the Button_Click_*_2 handlers, it does not require 手动 mode.
        /// </summary>
        private async void btnNKSJNA1_Po_Azbd_Save_Click(object sender, RoutedEventArgs e)

        {
            async Task foo()
            {
                HxResult result = new HxResult();
                await Task.Factory.StartNew(() =>
                {
                    // The parameter object comes from its parameterless constructor, so Choice
                    // receives that type's defaults; nothing from this control is copied into it.
                    result = MethodAction.Instance.Choice(new ChoiceMParamWH());
                });

                if (result.Result == ResultType.Software)
                {
                    MessageBox_HX.ShowDialog("移动失败", "HX", EMessageBoxButton_HX.OK);
                    return;
                }
                if (result.Result == ResultType.Hardware)
                {
                    MessageBox_HX.ShowDialog("移动失败" + result.AlarmInfo, "HX", EMessageBoxButton_HX.OK);
                    return;
                }




            }
            // The await covers the whole Choice call and the dialog check, because foo returns
            // Task.
            await Task.Run(foo);
        }

        /// <summary>
        /// Calls UnloadTip with a new UnloadTipsMParamWH and reports "放Tip失败". This text differs
        /// from the "卸料失败" used by the Button_Click_*_3 handlers for the same call.
        /// </summary>
        private async void btnNKSJNA1_Tip_zlw_Save_Click(object sender, RoutedEventArgs e)

        {
            async Task foo()
            {
                HxResult result = new HxResult();
                await Task.Factory.StartNew(() =>
                {
                    result = MethodAction.Instance.UnloadTip(new UnloadTipsMParamWH());
                });

                // Each failure branch returns, so reaching the end of foo means the Result was
                // neither Software nor Hardware.
                if (result.Result == ResultType.Software)
                {
                    MessageBox_HX.ShowDialog("放Tip失败", "HX", EMessageBoxButton_HX.OK);
                    return;
                }
                if (result.Result == ResultType.Hardware)
                {
                    MessageBox_HX.ShowDialog("放Tip失败" + result.AlarmInfo, "HX", EMessageBoxButton_HX.OK);
                    return;
                }


            }
            await Task.Run(foo);
        }

        /// <summary>
        /// Confirmation followed by DistanceMeasure(null), identical to the NKSJNA1 save handlers.
        /// </summary>
        private async void btnNKSJNA2_JzGD_save_Click(object sender, RoutedEventArgs e)
        {

            async Task foo()
            {
                {
                    //用户确认
                    if (MessageBox_HX.ShowDialog("是否确定保存!", "确定", EMessageBoxButton_HX.YesNo) == false)

                    {
                        return;
                    }


                    // foo runs on a pool thread through Task.Run, so both the confirmation dialog
                    // and the error dialog below are opened from that thread.
                    var result = await Task.Factory.StartNew(() => MethodAction.Instance.DistanceMeasure(null));
                    if (result.Result == ResultType.Failure)
                    {
                        MessageBox_HX.ShowDialog("机台探灵异常:" + result.AlarmInfo, "错误", EMessageBoxButton_HX.OK);
                        return;
                    }

                }
            }

            await Task.Run(foo);
        }

        /// <summary>
        /// Tip pick-up for the NKSJNA2 group, using the same LoadTip(new LoadTipsMParamWH()) flow
        /// as btnNKSJNA1_Tip_Save_Click.
        /// </summary>
        private async void btnNKSJNA2_Tip_Save_Click(object sender, RoutedEventArgs e)

        {
            async Task foo()
            {
                HxResult result = new HxResult();
                await Task.Factory.StartNew(() =>
                {
                    result = MethodAction.Instance.LoadTip(new LoadTipsMParamWH());
                });

                // Software and Hardware are the only Result values that produce a "拿Tip失败" dialog.
                if (result.Result == ResultType.Software)
                {
                    MessageBox_HX.ShowDialog("拿Tip失败", "HX", EMessageBoxButton_HX.OK);
                    return;
                }
                if (result.Result == ResultType.Hardware)
                {
                    MessageBox_HX.ShowDialog("拿Tip失败" + result.AlarmInfo, "HX", EMessageBoxButton_HX.OK);
                    return;
                }



            }
            await Task.Run(foo);
        }

        /// <summary>
        /// The second NKSJNA2 save button, with the same confirm-and-measure flow.
        /// </summary>
        private async void btnNKSJNA2_MFJZ_save_Click(object sender, RoutedEventArgs e)
        {

            async Task foo()
            {
                {
                    //用户确认
                    if (MessageBox_HX.ShowDialog("是否确定保存!", "确定", EMessageBoxButton_HX.YesNo) == false)

                    {
                        return;
                    }


                    // Only a Failure result triggers the dialog and the early return.
                    var result = await Task.Factory.StartNew(() => MethodAction.Instance.DistanceMeasure(null));
                    if (result.Result == ResultType.Failure)
                    {
                        MessageBox_HX.ShowDialog("机台探灵异常:" + result.AlarmInfo, "错误", EMessageBoxButton_HX.OK);
                        return;
                    }

                }
            }

            await Task.Run(foo);
        }

        /// <summary>
        /// The NKSJNA2 Choice button, with a default ChoiceMParamWH and no mode gate.
        /// </summary>
        private async void btnNKSJNA2_AzBD_Save_Click(object sender, RoutedEventArgs e)

        {
            async Task foo()
            {
                HxResult result = new HxResult();
                await Task.Factory.StartNew(() =>
                {
                    result = MethodAction.Instance.Choice(new ChoiceMParamWH());
                });

                // A Hardware failure appends AlarmInfo to "移动失败"; a Software failure shows the
                // text alone.
                if (result.Result == ResultType.Software)
                {
                    MessageBox_HX.ShowDialog("移动失败", "HX", EMessageBoxButton_HX.OK);
                    return;
                }
                if (result.Result == ResultType.Hardware)
                {
                    MessageBox_HX.ShowDialog("移动失败" + result.AlarmInfo, "HX", EMessageBoxButton_HX.OK);
                    return;
                }




            }
            await Task.Run(foo);

        }

        /// <summary>
        /// The NKSJNA2 UnloadTip button, which reports failures as "放Tip失败".
        /// </summary>
        private async void btnNKSJNA2_ZLW_Save_Click(object sender, RoutedEventArgs e)

        {
            async Task foo()
            {
                HxResult result = new HxResult();
                await Task.Factory.StartNew(() =>
                {
                    result = MethodAction.Instance.UnloadTip(new UnloadTipsMParamWH());
                });

                // Any Result other than Software or Hardware lets foo finish without a dialog.
                if (result.Result == ResultType.Software)
                {
                    MessageBox_HX.ShowDialog("放Tip失败", "HX", EMessageBoxButton_HX.OK);
                    return;
                }
                if (result.Result == ResultType.Hardware)
                {
                    MessageBox_HX.ShowDialog("放Tip失败" + result.AlarmInfo, "HX", EMessageBoxButton_HX.OK);
                    return;
                }


            }
            await Task.Run(foo);
        }

        /// <summary>
        /// The NKSJNA3 group repeats the NKSJNA1 pattern: save buttons that confirm and call
        /// DistanceMeasure(null), followed by tip load, Choice and tip unload buttons.
        /// </summary>
        private async void btnNKSJNA3_JzGD_save_Click(object sender, RoutedEventArgs e)
        {

            async Task foo()
            {
                {
                    //用户确认
                    if (MessageBox_HX.ShowDialog("是否确定保存!", "确定", EMessageBoxButton_HX.YesNo) == false)

                    {
                        return;
                    }


                    // DistanceMeasure runs on its own StartNew task, and the awaited
                    // Task<HxResult> hands its value straight to result.
                    var result = await Task.Factory.StartNew(() => MethodAction.Instance.DistanceMeasure(null));
                    if (result.Result == ResultType.Failure)
                    {
                        MessageBox_HX.ShowDialog("机台探灵异常:" + result.AlarmInfo, "错误", EMessageBoxButton_HX.OK);
                        return;
                    }

                }
            }

            await Task.Run(foo);
        }

        /// <summary>
        /// NKSJNA3 tip pick-up with a default LoadTipsMParamWH, the same as the other
        /// *_Tip_Save_Click handlers.
        /// </summary>
        private async void btnNKSJNA3_Tip_Save_Click(object sender, RoutedEventArgs e)

        {
            async Task foo()
            {
                HxResult result = new HxResult();
                await Task.Factory.StartNew(() =>
                {
                    result = MethodAction.Instance.LoadTip(new LoadTipsMParamWH());
                });

                if (result.Result == ResultType.Software)
                {
                    MessageBox_HX.ShowDialog("拿Tip失败", "HX", EMessageBoxButton_HX.OK);
                    return;
                }
                if (result.Result == ResultType.Hardware)
                {
                    MessageBox_HX.ShowDialog("拿Tip失败" + result.AlarmInfo, "HX", EMessageBoxButton_HX.OK);
                    return;
                }



            }
            await Task.Run(foo);
        }

        /// <summary>
        /// The second NKSJNA3 save button: confirm, then DistanceMeasure(null), and report only a
        /// Failure.
        /// </summary>
        private async void btnNKSJNA3_MFjz_save_Click(object sender, RoutedEventArgs e)
        {

            async Task foo()
            {
                {
                    //用户确认
                    if (MessageBox_HX.ShowDialog("是否确定保存!", "确定", EMessageBoxButton_HX.YesNo) == false)

                    {
                        return;
                    }


                    var result = await Task.Factory.StartNew(() => MethodAction.Instance.DistanceMeasure(null));
                    if (result.Result == ResultType.Failure)
                    {
                        MessageBox_HX.ShowDialog("机台探灵异常:" + result.AlarmInfo, "错误", EMessageBoxButton_HX.OK);
                        return;
                    }

                }
            }

            await Task.Run(foo);
        }

        /// <summary>
        /// NKSJNA3 Choice button with a default ChoiceMParamWH, reporting "移动失败" on Software or
        /// Hardware failure.
        /// </summary>
        private async void btnNKSJNA3_Po_Azbd_Save_Click(object sender, RoutedEventArgs e)

        {
            async Task foo()
            {
                HxResult result = new HxResult();
                await Task.Factory.StartNew(() =>
                {
                    result = MethodAction.Instance.Choice(new ChoiceMParamWH());
                });

                if (result.Result == ResultType.Software)
                {
                    MessageBox_HX.ShowDialog("移动失败", "HX", EMessageBoxButton_HX.OK);
                    return;
                }
                if (result.Result == ResultType.Hardware)
                {
                    MessageBox_HX.ShowDialog("移动失败" + result.AlarmInfo, "HX", EMessageBoxButton_HX.OK);
                    return;
                }




            }
            await Task.Run(foo);

        }

        /// <summary>
        /// NKSJNA3 UnloadTip button with a default UnloadTipsMParamWH and "放Tip失败" messages.
        /// </summary>
        private async void btnNKSJNA3_Tip_zlw_Save_Click(object sender, RoutedEventArgs e)

        {
            async Task foo()
            {
                HxResult result = new HxResult();
                await Task.Factory.StartNew(() =>
                {
                    result = MethodAction.Instance.UnloadTip(new UnloadTipsMParamWH());
                });

                if (result.Result == ResultType.Software)
                {
                    MessageBox_HX.ShowDialog("放Tip失败", "HX", EMessageBoxButton_HX.OK);
                    return;
                }
                if (result.Result == ResultType.Hardware)
                {
                    MessageBox_HX.ShowDialog("放Tip失败" + result.AlarmInfo, "HX", EMessageBoxButton_HX.OK);
                    return;
                }


            }
            await Task.Run(foo);
        }

        /// <summary>
        /// The NKSJNA4 group follows the same four-part pattern; this save button confirms and then
        /// runs DistanceMeasure(null).
        /// </summary>
        private async void btnNKSJNA4_Jz_GD_save_Click(object sender, RoutedEventArgs e)
        {

            async Task foo()
            {
                {
                    //用户确认
                    if (MessageBox_HX.ShowDialog("是否确定保存!", "确定", EMessageBoxButton_HX.YesNo) == false)

                    {
                        return;
                    }


                    var result = await Task.Factory.StartNew(() => MethodAction.Instance.DistanceMeasure(null));
                    if (result.Result == ResultType.Failure)
                    {
                        MessageBox_HX.ShowDialog("机台探灵异常:" + result.AlarmInfo, "错误", EMessageBoxButton_HX.OK);
                        return;
                    }

                }
            }

            await Task.Run(foo);
        }

        /// <summary>
        /// NKSJNA4 tip pick-up; no 手动 mode check applies, unlike Button_Click_nuclearKeyEdg_1.
        /// </summary>
        private async void btnNKSJNA4_Tip_Save_Click(object sender, RoutedEventArgs e)

        {
            async Task foo()
            {
                HxResult result = new HxResult();
                await Task.Factory.StartNew(() =>
                {
                    result = MethodAction.Instance.LoadTip(new LoadTipsMParamWH());
                });

                if (result.Result == ResultType.Software)
                {
                    MessageBox_HX.ShowDialog("拿Tip失败", "HX", EMessageBoxButton_HX.OK);
                    return;
                }
                if (result.Result == ResultType.Hardware)
                {
                    MessageBox_HX.ShowDialog("拿Tip失败" + result.AlarmInfo, "HX", EMessageBoxButton_HX.OK);
                    return;
                }



            }
            await Task.Run(foo);
        }

        /// <summary>
        /// The second NKSJNA4 save button, with the same confirmation and Failure-only report as
        /// the other save handlers.
        /// </summary>
        private async void btnNKSJNA4_MFjz_save_Click(object sender, RoutedEventArgs e)
        {

            async Task foo()
            {
                {
                    //用户确认
                    if (MessageBox_HX.ShowDialog("是否确定保存!", "确定", EMessageBoxButton_HX.YesNo) == false)

                    {
                        return;
                    }


                    var result = await Task.Factory.StartNew(() => MethodAction.Instance.DistanceMeasure(null));
                    if (result.Result == ResultType.Failure)
                    {
                        MessageBox_HX.ShowDialog("机台探灵异常:" + result.AlarmInfo, "错误", EMessageBoxButton_HX.OK);
                        return;
                    }

                }
            }

            await Task.Run(foo);
        }

        private async void btnNKSJNA4_Po_Azbd_Save_Click(object sender, RoutedEventArgs e)

        {
            async Task foo()
            {
                HxResult result = new HxResult();
                await Task.Factory.StartNew(() =>
                {
                    result = MethodAction.Instance.Choice(new ChoiceMParamWH());
                });

                if (result.Result == ResultType.Software)
                {
                    MessageBox_HX.ShowDialog("移动失败", "HX", EMessageBoxButton_HX.OK);
                    return;
                }
                if (result.Result == ResultType.Hardware)
                {
                    MessageBox_HX.ShowDialog("移动失败" + result.AlarmInfo, "HX", EMessageBoxButton_HX.OK);
                    return;
                }




            }
            await Task.Run(foo);
        }

        /// <summary>
        /// NKSJNA4 UnloadTip button, with the same checks as btnNKSJNA1_Tip_zlw_Save_Click.
        /// </summary>
        private async void btnNKSJNA4_Tip_zlw_Save_Click(object sender, RoutedEventArgs e)

        {
            async Task foo()
            {
                HxResult result = new HxResult();
                await Task.Factory.StartNew(() =>
                {
                    result = MethodAction.Instance.UnloadTip(new UnloadTipsMParamWH());
                });

                if (result.Result == ResultType.Software)
                {
                    MessageBox_HX.ShowDialog("放Tip失败", "HX", EMessageBoxButton_HX.OK);
                    return;
                }
                if (result.Result == ResultType.Hardware)
                {
                    MessageBox_HX.ShowDialog("放Tip失败" + result.AlarmInfo, "HX", EMessageBoxButton_HX.OK);
                    return;
                }


            }
            // The click handler resumes after UnloadTip and any dialog have finished, since foo
            // returns Task.
            await Task.Run(foo);
        }


    }



}
