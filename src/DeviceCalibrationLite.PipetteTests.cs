/*
 * Button handlers for a calibration view. Each handler maps the selected entry of `head` to an
 * `AxisSet` in `rBY2Jbotao`, using `SelectedIndex + 1`, and then pauses or resumes axes,
 * aspirates, dispenses or checks tips through `tipsComp`. Other handlers move or reset axes of
 * `kDPwRnDB4n` or hand the Z calibration to `WorkFlowCore`. The serial-number scan and its stop
 * and resume buttons share only the static `MethodAction.Instance.QuitSignal` flag: start and
 * resume clear it, stop sets it.
 */
namespace DriverTest.UIView
{
using DriverLib.Engine;
using DriverManager;
using DriverManager.HXGripper_HC;
using DriverLibrary;
using Microsoft.Win32;
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Timers;
using Pipeline;
using System.Runtime.InteropServices;
using System.Windows.Controls.Primitives;
using MessageBox = System.Windows.MessageBox;
using DataRWDalDrive;

    public partial class DeviceCalibrationLite : UserControl
    {
    /// <summary>
    /// The button caption holds the state. "启动" (start) resumes X, Y, Z and P and changes the
    /// caption to "暂停" (pause); "暂停" pauses them and changes it back. The caption changes before
    /// the driver calls, so it flips even when a call fails.
    /// </summary>
    private void Btn_XYZMoveClick(object sender, RoutedEventArgs e)
        {
            var success = true;
            // The head list is zero-based and the lookup is offset by one, so `SelectedIndex` 0
            // reads `rBY2Jbotao[1]`.
            var axisSet = (AxisSet)rBY2Jbotao[this.head.SelectedIndex + 1];
            var isStart = this.idBtnXYZPause.Content.ToString() == "启动";
            if (isStart)
            {
                this.idBtnXYZPause.Content = "暂停";
                // The non-short-circuit `&=` still makes every axis call after one fails, and any
                // single failure raises the message.
                success &= rBY2Jbotao.Resume(axisSet.X);
                success &= rBY2Jbotao.Resume(axisSet.Y);
                success &= rBY2Jbotao.Resume(axisSet.Z);
                success &= rBY2Jbotao.Resume(axisSet.P);
                if (!success)
                {
                    MessageBox.Show("轴暂停或恢复失败！");
                }
                return;
            }
            // With any other caption, `success` stays true and the handler returns silently
            // without touching an axis.
            var isValid = this.idBtnXYZPause.Content.ToString() == "暂停";
            if (isValid)
            {
                this.idBtnXYZPause.Content = "启动";
                success &= rBY2Jbotao.Pause(axisSet.X);
                success &= rBY2Jbotao.Pause(axisSet.Y);
                success &= rBY2Jbotao.Pause(axisSet.Z);
                success &= rBY2Jbotao.Pause(axisSet.P);
            }
            if (!success)
            {
                MessageBox.Show("轴暂停或恢复失败！");
            }
        }

        /// <summary>
        /// Same toggle for P2 and Z2, but it reads and writes the caption of `sender`, so it acts
        /// on whichever button raised the event.
        /// </summary>
        private void Btn_PipettePauseClick(object sender, RoutedEventArgs e)
        {
            var success = true;
            var axisSet = (AxisSet)rBY2Jbotao[this.head.SelectedIndex + 1];
            var isStart = ((ContentControl)sender).Content.ToString() == "启动";
            if (isStart)
            {
                ((ContentControl)sender).Content = "暂停";
                success &= rBY2Jbotao.Resume(axisSet.P2);
                success &= rBY2Jbotao.Resume(axisSet.Z2);
                if (!success)
                {
                    MessageBox.Show("轴暂停或恢复失败！");
                }
                return;
            }
            var isValid = ((ContentControl)sender).Content.ToString() == "暂停";
            if (isValid)
            {
                ((ContentControl)sender).Content = "启动";
                success &= rBY2Jbotao.Pause(axisSet.P2);
                success &= rBY2Jbotao.Pause(axisSet.Z2);
            }
            if (!success)
            {
                MessageBox.Show("轴暂停或恢复失败！");
            }
        }

        private void Btn_AxisLookupClick(object sender, RoutedEventArgs e)
        {
            // Axes are named by the `AxisType` enum's `ToString()`. X and Y stop on `rBY2Jbotao`,
            // while C and D stop on `fOa2XGCMOl`.
            rBY2Jbotao.StopMove(new[]
            {
                AxisType.X.ToString(),
                AxisType.Y.ToString()
            });
            fOa2XGCMOl.StopMove(new[]
            {
                AxisType.C.ToString(),
                AxisType.D.ToString()
            });
        }

        private void Btn_AspirateClick(object sender, RoutedEventArgs e)
        {
            // Aspiration runs only while the volume checkbox is ticked; an unticked or
            // indeterminate box returns with no log entry.
            if (this.chkLiquidVolume.IsChecked != true)
            {
                return;
            }
            if (string.IsNullOrEmpty(this.txtLiquidVolume.Text))
            {
                Log.Info("请输入进液量");
                return;
            }
            var axisSet = (AxisSet)rBY2Jbotao[this.head.SelectedIndex + 1];
            // `float.Parse` throws on non-numeric text, and nothing here catches it. For example,
            // "12.5" gives 12.5f.
            var volume = float.Parse(this.txtLiquidVolume.Text);
            // `alarmCode` starts at the enum default and is passed by ref, but this handler never
            // reads it back.
            var alarmCode = default(AlarmCodeType);
            var success = tipsComp.Aspirate(ref alarmCode, axisSet.P, volume, false, true);
            if (success)
            {
                Log.Info("取头点吸液");
            }
            else
            {
                Log.Info("取头点吸液失败");
            }
        }

        private void Btn_DispenseClick(object sender, RoutedEventArgs e)
        {
            // Same guards as aspiration, so the same text box supplies both volumes.
            if (this.chkLiquidVolume.IsChecked != true)
            {
                return;
            }
            if (string.IsNullOrEmpty(this.txtLiquidVolume.Text))
            {
                Log.Info("请输入进液量");
                return;
            }
            var axisSet = (AxisSet)rBY2Jbotao[this.head.SelectedIndex + 1];
            var volume = float.Parse(this.txtLiquidVolume.Text);
            var alarmCode = default(AlarmCodeType);
            var success = tipsComp.Dispense(ref alarmCode, axisSet.P, volume, 0f, false);
            if (success)
            {
                Log.Info("取头点吐液");
            }
            else
            {
                Log.Info("取头点吐液失败");
            }
        }

        private void Btn_InitClick(object sender, RoutedEventArgs e)
        {
            var axisSet = (AxisSet)rBY2Jbotao[this.head.SelectedIndex + 1];
            var mounted = false;
            var opened = tipsComp.OpenZSensor(axisSet.P);
            var checkedOk = tipsComp.CheckTipMound(axisSet.P, false, ref mounted);
            // Both driver calls have already run before this test, so the result depends on all
            // three values: the sensor opened, the check succeeded and a tip was reported mounted.
            if (opened & checkedOk & mounted)
            {
                Log.Info("初始化成功");
            }
            else
            {
                Log.Info("初始化失败.");
            }
        }

        private void Btn_CheckTipClick(object sender, RoutedEventArgs e)
        {
            var axisSet = (AxisSet)rBY2Jbotao[this.head.SelectedIndex + 1];
            var mounted = false;
            // Uses the `CheckTipMound` overload without the boolean argument that the init handler
            // passes.
            var checkedOk = tipsComp.CheckTipMound(axisSet.P, ref mounted);
            if (checkedOk & mounted)
            {
                Log.Info("体积检查成功");
            }
            else
            {
                Log.Info("体积检查失败");
            }
        }

        private async void Btn_CheckTipClick1(object sender, RoutedEventArgs e)
        {
            var axisSet = (AxisSet)rBY2Jbotao[this.head.SelectedIndex + 1];
            var opened = tipsComp.OpenZSensor(axisSet.P);
            // `flag` is set synchronously by the call and appears in both the success and the
            // warning log lines.
            var found = await tipsComp.CheckTipOffSearch(axisSet.P, false, out _, out var flag);
            if (opened & found)
            {
                Log.Info($"点{axisSet}体积检查变化量:{flag},结果符合预期.");
            }
            else
            {
                Log.Warn($"点{axisSet}体积检查变化量:{flag},结果不符合预期.");
            }
        }

        private void Btn_PipetteMove1(object sender, RoutedEventArgs e)
        {
            // The three move buttons all target `AxisCollect[1]`: an absolute move to 60, a
            // relative move of 90, and a relative move of 10 with an extra argument of 100.
            var mc = kDPwRnDB4n.AxisCollect[1];
            var i = kDPwRnDB4n.MoveAbsolute(mc, 60);
        }

        private void Btn_PipetteMove2(object sender, RoutedEventArgs e)
        {
            var mc = kDPwRnDB4n.AxisCollect[1];
            float pos = 90;
            var i = kDPwRnDB4n.MoveRelative(mc, pos);

        }

        private void Btn_PipetteMove3(object sender, RoutedEventArgs e)
        {
            var mc = kDPwRnDB4n.AxisCollect[1];
            float pos = 10;
            var i = kDPwRnDB4n.MoveRelative(mc, pos, 100);
        }


        private void Btn_PipetteReset(object sender, RoutedEventArgs e)
        {
            // Reset targets `AxisCollect[0]`, a different element from the one the move buttons
            // drive.
            var mc = kDPwRnDB4n.AxisCollect[0];
            var i = kDPwRnDB4n.Reset(mc);
        }

        private async void Btn_PipetteCalibrationClick(object sender, RoutedEventArgs e)
        {
            // The three texts go to `CalibrateZ` unparsed, so this handler does no validation; the
            // head number passed is one-based like the `AxisSet` lookup.
            var stepsText = steps2mm.Text;
            var thresholdText = LiquidThreshold.Text;
            var threshold2Text = LiquidThreshold2.Text;

            await WorkFlowCore.CalibrateZ(this.tipsComp, this.rBY2Jbotao, this.kDPwRnDB4n, this.head.SelectedIndex + 1, stepsText, thresholdText, threshold2Text);
        }


        private async void btnStartSnChangeClick(object sender, RoutedEventArgs e)
        {
            
            // Cleared before the scan starts, so a flag left true by an earlier stop is reset
            // here.
            DriverLib.Engine.MethodAction.Instance.QuitSignal = false; 
            var period = nO_QueryPeriod.Text;
            // An empty period falls back to "2000". Bad text reaches `int.Parse` inside the try,
            // so it is logged and reported as a failed scan rather than crashing.
            if (string.IsNullOrEmpty(period))
                period = "2000";
            try
            {
                RtInfo("扫描软件版本启动");
                await WorkFlowCore.CheckSerialNumber(int.Parse(period), true);
                RtInfo("扫描软件版本结束");
            }
            catch (Exception exception)
            {
                Log.Response("版本改变查询失败：", exception);
                RtInfo("版本改变查询失败");
            }
        }

        private void OnSignalChanged(object sender, SignalChangedEventArgs e)
        {
        }

        private void Btn_StartSnChangeStopClick(object sender, EventArgs e)
        {
            // Setting the flag to true is the only way this view signals the running scan.
            DriverLib.Engine.MethodAction.Instance.QuitSignal = true;

        }

        private void Btn_StartSnChangeResumeClick(object sender, EventArgs e)
        {
            // Resuming only clears the flag; it does not restart a scan that has already finished.
            DriverLib.Engine.MethodAction.Instance.QuitSignal = false;
        }
    }
}
