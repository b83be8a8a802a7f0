/*
 * Polls the motion axes of three axis groups about every 100 ms on a background loop and copies
 * each axis's position and busy flag into this control's fields. A separate display step then runs
 * on the UI thread. Each group is handled by its own processor, run in parallel over that group's
 * axes. Tip axes are applied only when their trailing channel digit matches the selected channel.
 */
using DriverLibrary;
using DriverManager;
using DriverTest.Utilss;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{ 
    /// <summary>
    /// Device_CalibrationT400.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT400 : UserControl
    {
        /// <summary>
        /// 吸头Z轴名称
        /// </summary>
        private static readonly string[] TipZAxisSigns = { "", "", "", "", "", "", "", "" };
        /// <summary>
        /// 吸头Y轴名称
        /// </summary>
        private static readonly string[] TipYAxisSigns = { "", "", "", "", "", "", "", "" };

        #region Action
        /// <summary>
        /// Hands off to the closing handler with no sender or event arguments.
        /// </summary>
        private void OnAction(object sender, EventArgs args)
        {
            OnClosing(null, null);
        }
        
        #endregion

        #region Task Handle
        private void UpdateStatus()
        {
            try
            {
                // Repeats until isClosing is set, so the loop must run on its own thread, not the
                // UI thread.
                while (!isClosing)
                {
                    if (this.dkurBmwqcS != null)
                    {
                        if (this.dkurBmwqcS.Axes != null)
                        {
                            // Parallel.ForEach returns only after every axis is processed, so the
                            // three groups are read one after another.
                            Parallel.ForEach<HXAxis>(dkurBmwqcS.Axes, Axis_Processor);
                        }
                    }
                    if (this.eAcr8jBqpV != null)
                    {
                        if (this.eAcr8jBqpV.Axes != null)
                        {
                            // Runs after the axis pass, so the selected tip's Y value overwrites
                            // the Y1 value that Axis_Processor just wrote.
                            Parallel.ForEach<HXAxis>(eAcr8jBqpV.Axes, Tips_Processor);
                        }

                    }
                    if (this.I21rOOogjK != null)
                    {
                        if (this.I21rOOogjK.Axes != null)
                        {
                            Parallel.ForEach<HXAxis>(I21rOOogjK.Axes, Gripper_Processor);
                        }
                    }

                    try
                    {
                        // Invoke is synchronous, so polling pauses until ShowAxisStatus finishes
                        // on the UI thread. A failure here is reported and the loop continues.
                        this.Dispatcher.Invoke(new Action(ShowAxisStatus));
                    }
                    catch (Exception ex)
                    {
                        AlertHandy.ShowMessageError("ss" + ex.Message);
                    }

                    Thread.Sleep(100);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the processors ends polling for good, because the catch sits
                // outside the loop.
                AlertHandy.ShowMessageError("1w" + ex.Message);
            }
        }

        private void Axis_Processor(HXAxis e)
        {
            // Each name updates at most one pair of fields, so parallel calls for different axes
            // write different fields.
            string axisSign = e.AxisName;
            if ("X" == axisSign) {
                AxisPosX = e.GetCurrentPosition();
                AxisIsMoveX = e.GetIsBusy();
            }
            if ("Y1" == axisSign) {
                AxisPosY1 = e.GetCurrentPosition();
                AxisIsMoveY1 = e.GetIsBusy();
            }
            if ("S1" == axisSign) {
                AxisPosS1 = e.GetCurrentPosition();
                AxisIsMoveS1 = e.GetIsBusy();
            }
            if ("Y2" == axisSign) {
                AxisPosY2 = e.GetCurrentPosition();
                AxisIsMoveY2 = e.GetIsBusy();
            }
            if ("Z2" == axisSign) {
                AxisPosZ2 = e.GetCurrentPosition();
                AxisIsMoveZ2 = e.GetIsBusy();
            }
            if ("S2" == axisSign) {
                AxisPosS2 = e.GetCurrentPosition();
                AxisIsMoveS2 = e.GetIsBusy();
            }
            if ("GrabUD" == axisSign) {
                AxisPosGrabUD = e.GetCurrentPosition();
                AxisIsMoveGrabUD = e.GetIsBusy();
            }
            if ("GrabFB" == axisSign) {
                AxisPosGrabFB = e.GetCurrentPosition();
                AxisIsMoveGrabFB = e.GetIsBusy();
            }
        }

        private void Tips_Processor(HXAxis e)
        {
            string axisSign = e.AxisName;
            if (TipZAxisSigns.Contains(axisSign))
            {
                // The last character of the name must be a digit. For example, a name ending in
                // "3" is applied only when selectedChannel is 3. Otherwise int.Parse throws, which
                // stops the polling loop.
                bool isCurrentTip = selectedChannel == int.Parse(e.AxisName.Substring(e.AxisName.Length - 1));
                if (isCurrentTip)
                {
                    AxisPosZ1 = e.GetCurrentPosition();
                    AxisIsMoveZ1 = e.GetIsBusy();
                }
            }
            else if (TipYAxisSigns.Contains(axisSign))
            {
                bool isCurrentTip = selectedChannel == int.Parse(e.AxisName.Substring(e.AxisName.Length - 1));
                if (isCurrentTip)
                {
                    // Shares the Y1 fields with the main axis group.
                    AxisPosY1 = e.GetCurrentPosition();
                    AxisIsMoveY1 = e.GetIsBusy();
                }
            }
        }
        
        private void Gripper_Processor(HXAxis e)
        {
            string axisSign = e.AxisName;

            // Other gripper axis names are ignored.
            if ("Grab" == axisSign)
            {
                AxisPosGrab = e.GetCurrentPosition();
                AxisIsMoveGrab = e.GetIsBusy();
            }
            if ("GrabRotate" == axisSign)
            {
                AxisPosGrabRotate = e.GetCurrentPosition();
                AxisIsMoveGrabRotate = e.GetIsBusy();
            }
        }
        #endregion
    }
}
