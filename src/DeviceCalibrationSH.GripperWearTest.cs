/*
 * Runs a repeated gripper transport test as a toggle: a call while IsEnable is set only clears it,
 * and a call while it is clear sets it and starts up to 100 passes. Each pass sends four grip
 * transport moves in a fixed order through qWip3wMEKt.RD_GripTransport on a worker task and stops
 * at the first non-success result. Between moves the loop rechecks IsEnable and compares its run
 * number with m_runId, so a stop request or a newer run ends it at the next check.
 */
using DriverLib.Engine;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using PropertyChanged;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibration.xaml 的交互逻辑
    /// </summary>
    /// 
    public partial class DeviceCalibrationSH : UserControl
    {
        /// <summary>
        /// Counts started runs, so a running loop can tell whether it is still the newest one.
        /// </summary>
        private int m_runId;

        #region 主方法
        public async void OnRunAsync()
        {
            if (IsEnable)
            {
                // Clearing the flag is the whole stop action; the running loop sees it at its next
                // check and is not interrupted mid-move.
                IsEnable = false;
            }
            else
            {
                IsEnable = true;
                // For example, if m_runId is 3, this run becomes 4, and an older loop still
                // holding 3 fails its check and returns.
                int runId = ++m_runId;
                HxResult result = new HxResult();
                GripTransportMParam parameter = null;

                for (int i = 0; i < 100; i++)
                {
                    // Checked before every move, so after a stop at most the move already in
                    // progress completes.
                    if (!IsEnable || runId != m_runId)
                    {
                        return;
                    }

                    // Move one of four is GripMode 1 at X 563, R -2.2; the next three alternate
                    // GripMode and X, pairing R -2.2 with X 563 and R 178.5 with X 31.
                    parameter = new GripTransportMParam();
                    parameter.GripMode = 1f;
                    parameter.X = 563f;
                    parameter.Y = 413.5f;
                    parameter.Z = 147f;
                    parameter.U = 0f;
                    parameter.R = -2.2f;
                    parameter.GripForce = 1f;
                    parameter.GripTime = 5f;
                    parameter.Speed = 100f;
                    parameter.Acc = 30f;
                    // Reset before each call so the check below reads only what this call's
                    // callback set, not an earlier success.
                    result = new HxResult();
                    // The callback writes result; running the call on a worker task keeps the UI
                    // thread free while the move runs.
                    await Task.Run(() => { qWip3wMEKt.RD_GripTransport(parameter, new Action<HxResult>(r => result = r)); });
                    // Any non-success ends the test here and skips the flag reset at the end.
                    if (result.Result != ResultType.Success)
                    {
                        return;
                    }

                    if (!IsEnable || runId != m_runId)
                    {
                        return;
                    }

                    parameter = new GripTransportMParam();
                    parameter.GripMode = 2f;
                    parameter.X = 31f;
                    parameter.Y = 413.5f;
                    parameter.Z = 147f;
                    parameter.U = 0f;
                    parameter.R = 178.5f;
                    parameter.GripForce = 1f;
                    parameter.GripTime = 5f;
                    parameter.Speed = 100f;
                    parameter.Acc = 30f;
                    result = new HxResult();
                    await Task.Run(() => { qWip3wMEKt.RD_GripTransport(parameter, new Action<HxResult>(r => result = r)); });
                    if (result.Result != ResultType.Success)
                    {
                        return;
                    }

                    if (!IsEnable || runId != m_runId)
                    {
                        return;
                    }

                    parameter = new GripTransportMParam();
                    parameter.GripMode = 1f;
                    parameter.X = 31f;
                    parameter.Y = 413.5f;
                    parameter.Z = 147f;
                    parameter.U = 0f;
                    parameter.R = 178.5f;
                    parameter.GripForce = 1f;
                    parameter.GripTime = 5f;
                    parameter.Speed = 100f;
                    parameter.Acc = 30f;
                    result = new HxResult();
                    await Task.Run(() => { qWip3wMEKt.RD_GripTransport(parameter, new Action<HxResult>(r => result = r)); });
                    if (result.Result != ResultType.Success)
                    {
                        return;
                    }

                    if (!IsEnable || runId != m_runId)
                    {
                        return;
                    }

                    parameter = new GripTransportMParam();
                    parameter.GripMode = 2f;
                    parameter.X = 563f;
                    parameter.Y = 413.5f;
                    parameter.Z = 147f;
                    parameter.U = 0f;
                    parameter.R = -2.2f;
                    parameter.GripForce = 1f;
                    parameter.GripTime = 5f;
                    parameter.Speed = 100f;
                    parameter.Acc = 30f;
                    result = new HxResult();
                    await Task.Run(() => { qWip3wMEKt.RD_GripTransport(parameter, new Action<HxResult>(r => result = r)); });
                    if (result.Result != ResultType.Success)
                    {
                        return;
                    }

                    // Updated only after all four moves of a pass succeed; i + 1 makes the first
                    // complete pass show 1.
                    tbGripperCount.Text = string.Format("夹爪机构倍磨测试-已执行{0}次", i + 1);
                }
            }
            // Reached after the stop branch or after all 100 passes; the returns above skip it.
            IsEnable = false;
        }
        #endregion
    }
}
