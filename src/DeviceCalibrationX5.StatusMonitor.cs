/*
 * Polls the axis lists of three drivers in a loop and copies each axis's position and moving flag
 * into the control's per-axis fields, chosen by the axis tag. Each pass reads Kir6exkpOl, then
 * tipDriver, then gripperDriver, so a later driver overwrites fields an earlier one set in the
 * same pass. The loop blocks its thread and repeats about every 100 ms plus the time of the pass
 * until statusLoopStopped is true. An exception while polling is logged and ends the loop, while
 * one from the dispatcher call is logged and polling goes on.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using DriverLib.Common;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX5.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX5 : UserControl
    {
        /// <summary>
        /// statusLoopStopped is checked only at the top of each pass, so setting it takes effect
        /// after the current pass and its 100 ms wait finish.
        /// </summary>
        private void StatusMonitorLoop()
        {
            try
            {
                while (!statusLoopStopped)
                {
                    // A null driver or null axis list skips that driver for this pass, and its
                    // fields keep their last values instead of being reset.
                    if (Kir6exkpOl != null && Kir6exkpOl.Axes != null)
                    {
                        // Parallel.ForEach handles the axes on several threads. Each tag writes
                        // its own pair of fields, so with distinct tags no two iterations write
                        // the same field. Tags other than Axis1 to Axis8 are ignored.
                        Parallel.ForEach(Kir6exkpOl.Axes, (e) =>
                        {
                            switch (e.AxisTag)
                            {
                                case "Axis1":
                                    AxisPosX = (float)e.AxisPos;
                                    AxisIsMoveX = (bool)e.AxisIsMove;
                                    break;
                                case "Axis2":
                                    AxisPosY1 = (float)e.AxisPos;
                                    AxisIsMoveY1 = (bool)e.AxisIsMove;
                                    break;
                                case "Axis3":
                                    AxisPosZ1 = (float)e.AxisPos;
                                    AxisIsMoveZ1 = (bool)e.AxisIsMove;
                                    break;
                                case "Axis4":
                                    AxisPosS1 = (float)e.AxisPos;
                                    AxisIsMoveS1 = (bool)e.AxisIsMove;
                                    break;
                                case "Axis5":
                                    AxisPosY2 = (float)e.AxisPos;
                                    AxisIsMoveY2 = (bool)e.AxisIsMove;
                                    break;
                                case "Axis6":
                                    AxisPosZ2 = (float)e.AxisPos;
                                    AxisIsMoveZ2 = (bool)e.AxisIsMove;
                                    break;
                                case "Axis7":
                                    AxisPosS2 = (float)e.AxisPos;
                                    AxisIsMoveS2 = (bool)e.AxisIsMove;
                                    break;
                                case "Axis8":
                                    // gripperDriver's Axis1 also writes these two fields later in
                                    // the same pass, and its values win whenever both drivers
                                    // report that axis.
                                    AxisPosGrab = (float)e.AxisPos;
                                    AxisIsMoveGrab = (bool)e.AxisIsMove;
                                    break;
                            }
                        });
                    }
                    if (tipDriver != null && tipDriver.Axes != null)
                    {
                        // Tip axes reuse the Z1 and Y1 fields written above. When the channel
                        // check matches, they replace the values from Kir6exkpOl's Axis3 and Axis2
                        // for this pass.
                        Parallel.ForEach(tipDriver.Axes, (e) =>
                        {
                            string name = e.GetAxisName();
                            switch (e.AxisTag)
                            {
                                case "Tip1":
                                    // The last character of the axis name is passed to
                                    // TipChangeDIndex and the result minus one is compared with
                                    // SelectedChannelIndex, so only the tip matching that value updates the
                                    // display. An empty name makes Substring throw, which reaches
                                    // the outer catch and ends the loop.
                                    if (SelectedChannelIndex == e.TipChangeDIndex(name.Substring(name.Length - 1, 1)) - 1)
                                    {
                                        AxisPosZ1 = (float)e.AxisPos;
                                        AxisIsMoveZ1 = (bool)e.AxisIsMove;
                                    }

                                    break;
                                case "Tip2":
                                    // Uses the same channel filter as Tip1, but this case feeds
                                    // the Y1 fields instead of Z1.
                                    if (SelectedChannelIndex == e.TipChangeDIndex(name.Substring(name.Length - 1, 1)) - 1)
                                    {
                                        AxisPosY1 = (float)e.AxisPos;
                                        AxisIsMoveY1 = (bool)e.AxisIsMove;
                                    }

                                    break;
                            }
                        });
                    }

                    if (gripperDriver != null && gripperDriver.Axes != null)
                    {
                        Parallel.ForEach(gripperDriver.Axes, (e) =>
                        {
                            switch (e.AxisTag)
                            {
                                case "Axis1":
                                    AxisPosGrab = (float)e.AxisPos;
                                    AxisIsMoveGrab = (bool)e.AxisIsMove;
                                    break;
                                case "Axis2":
                                    AxisPosGrabUD = (float)e.AxisPos;
                                    AxisIsMoveGrabUD = (bool)e.AxisIsMove;
                                    break;
                                case "Axis3":
                                    AxisPosGrabFB = (float)e.AxisPos;
                                    AxisIsMoveGrabFB = (bool)e.AxisIsMove;
                                    break;
                                case "Axis4":
                                    AxisPosGrabRotate = (float)e.AxisPos;
                                    AxisIsMoveGrabRotate = (bool)e.AxisIsMove;
                                    break;
                            }
                        });
                    }

                    
                    try
                    {
                        this.Dispatcher.Invoke(() =>
                        {
                        });
                    }
                    catch (Exception ex)
                    {
                        // A failure in the dispatcher call is caught here, so it is logged and the
                        // outer loop keeps polling.
                        LogHelper.WriteError("X5界面轴位置更新出错:" + ex.Message);
                    }
                    // 等待100毫秒
                    Task.Delay(100).Wait();
                }
            }
            catch (Exception ex)
            {
                // Any exception from the driver polling lands here. Only its message is logged,
                // and the method returns, so the monitoring stops.
                LogHelper.WriteError("X5界面轴位置更新出错:" + ex.Message);
            }
           
        }
    }
}
