/*
 * Runs the hardware test buttons of a calibration view: liquid-level detection and tip dropping on
 * the selected head, gripper homing and a gripper move, plus cleanup when the control unloads. The
 * head combo box index plus one picks the axis set that the liquid detection and tip drop handlers
 * use. Liquid detection runs a fixed sequence: homing, a waited Z move, per-axis preparation, an
 * unwaited Z move, then detection given Z position readers. Results go to the log, or to a dialog
 * for liquid detection.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverTest.UIView.Common;
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationNucleicAcid_1 : UserControl
    {
        /// <summary>
        /// On unload, calls the stop handler with null sender and args, sets stopPolling, then
        /// stops MethodAction.Instance, in that order.
        /// </summary>
        void HxUserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            btnStop_Click(null, null);
            stopPolling = true;
            MethodAction.Instance.Stop();
        }

        private void btLiquidDetect_Click(object sender, RoutedEventArgs e)
        {
            // Starts as Fail, so every early return below, including the missing axis set, ends in
            // the failure dialog from the finally block; only a completed detection call that
            // returns true makes it Success.
            HxResult hxResult = new HxResult() { Information = "", Result = ResultType.Fail };
            AlarmCodeType[] alarmCodes = null;
            try
            {
                // Only the first two Z and pipette axes of the set take part; both ID arrays are
                // copied down to this count.
                int axisCount = 2;
                AxisSet axisSet = (AxisSet)BGj5Yhub6n.GetAxisSet((head.SelectedIndex + 1));
                if (axisSet == null)
                {
                    LogRecord.AddLog("硬件配置文件与软件不匹配！");
                    return;
                }
                bool result = BGj5Yhub6n.HomeSingleSync(axisSet.M3, axisSet.M6, 447.2f, 423.5f, 100, true);
                if (!result)
                {
                    hxResult.AlarmInfo = "Z轴回零失败";
                    return;
                }
                string[] axisIDs = new string[axisCount];
                Array.Copy(axisSet.ZAxisIDs, 0, axisIDs, 0, axisCount);
                // Moves both Z axes to 35 and waits, then, after PrepareAxis on each, starts a
                // move to 50 without waiting, so detection starts while they may still be moving.
                result = BGj5Yhub6n.MoveAbsSingleSync(axisIDs, Enumerable.Repeat(35f, axisIDs.Length).ToArray(), 100, true, 60);
                if (!result)
                {
                    hxResult.AlarmInfo = "Z轴移动失败";
                    return;
                }
                axisIDs.ToList().ForEach(PrepareAxis);
                result = BGj5Yhub6n.MoveAbsSingleAsync(axisIDs, Enumerable.Repeat(50f, axisIDs.Length).ToArray(), 0);
                if (!result)
                {
                    hxResult.AlarmInfo = "Z轴异步移动失败";
                    return;
                }
                string[] pipetteAxisIDs = new string[axisCount];
                Array.Copy(axisSet.PAxisIDs, 0, pipetteAxisIDs, 0, axisCount);
                List<Func<object>> positionReaders = new List<Func<object>>();
                for (int i = 0; i < axisCount; i++)
                {
                    // The ID is copied into a loop-local variable so each lambda reads its own
                    // axis; a lambda capturing i would see i as 2 once the loop ends.
                    string axisID = axisSet.ZAxisIDs[i];
                    positionReaders.Add(() => ReadAxisPosition(axisID));
                }
                // Passes one Z position reader per pipette axis, in the same order; alarmCodes is
                // passed by reference.
                result = tipDriver.SOPALiqDet(ref alarmCodes, pipetteAxisIDs, 100, 10, false, positionReaders);
                hxResult.Result = result ? ResultType.Success : ResultType.Fail;
            }
            finally
            {
                // Runs even when a call throws, so a dialog shows before the exception propagates;
                // AlarmInfo is still empty when the axis set lookup failed.
                if (hxResult.Result == ResultType.Success)
                {
                    MessageBox_HX.ShowDialog("液面探测完成", "提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Stop)
                {
                    MessageBox_HX.ShowDialog("液面探测已停止", "提示", EMessageBoxButton_HX.OK);
                }
                else if (hxResult.Result == ResultType.Fail)
                {
                    MessageBox_HX.ShowDialog("液面探测失败：" + hxResult.AlarmInfo, "提示", EMessageBoxButton_HX.OK);
                }
            }
        }

        private void btDropTips_Click(object sender, RoutedEventArgs e)
        {
            AxisSet axisSet = (AxisSet)BGj5Yhub6n.GetAxisSet((head.SelectedIndex + 1));
            // Drops tips through the M1 axis of the selected head's axis set.
            bool result = tipDriver.DropTips(axisSet.M1);
            if (result)
            {
                LogRecord.AddLog("DropTips成功！");
            }
            else
            {
                LogRecord.AddLog("DropTips失败！");
            }
        }

        private void btGrippersHome_Click(object sender, RoutedEventArgs e)
        {
            bool result = gaS53Q8PkS.GrippersHome("GA8", 60);
            LogRecord.AddLog("GrippersHome测试" + (result ? "成功" : "失败"));
        }

        private void btGrabMove_Click(object sender, RoutedEventArgs e)
        {
            // An empty target box skips everything and logs the message at the end.
            if (tbGrabDestPos.Text.Length > 0)
            {
                float destPos;
                if (!float.TryParse(tbGrabDestPos.Text, out destPos))
                {
                    LogRecord.AddLog("目标位置格式错误！");
                    return;
                }
                HXAxis axis = gaS53Q8PkS.GetAxis(AxisType.AX8.ToString());
                bool flag = false;
                int force;
                if (!int.TryParse(tbGrabForce.Text, out force))
                {
                    LogRecord.AddLog("夹爪力度格式错误！");
                    return;
                }
                // Clamps force into 20 to 100: 150 becomes 100 and 5 becomes 20.
                if (force > 100)
                {
                    force = 100;
                }
                else if (force < 20)
                {
                    force = 20;
                }
                // Targets below the software positive limit use the clamped force and 5; at or
                // beyond it the move uses force 100 and 10, ignoring the entered force.
                if (destPos < axis.SoftwarePositiveLimit)
                {
                    flag = gaS53Q8PkS.MoveAbsSingleSync("GA8", destPos, 100, force, 5);
                }
                else
                {
                    flag = gaS53Q8PkS.MoveAbsSingleSync("GA8", destPos, 100, 100f, 10);
                }
                LogRecord.AddLog($"cesi:{(flag ? "成功" : "失败")}");
                return;
            }
            LogRecord.AddLog("目标位置为空！");
        }

        private void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void head_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Re-reads positions whenever another head is chosen.
            RefreshPositions();
        }
    }

}
