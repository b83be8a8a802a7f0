/*
 * Runs a background polling loop that reads each axis of three axis groups in parallel, copies its
 * current world position (as float) and moving flag into per-axis properties, and then has the UI
 * thread run ShowAxisStatus. Each pass sleeps 100 ms and repeats until UuT9gKqpZS is true. The
 * properties are written from worker threads and read on the UI thread, so they are the state the
 * two sides share.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using PropertyChanged;
using DriverLibrary;
using DriverManager;
using System.Threading;
using System.Threading.Tasks;
using MahApps.Metro.Controls;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationNucleicAcid_2 : UserControl
    {
        /// <summary>
        /// Has an event-handler shape, but discards both arguments and calls MTt9G6TWrI with two
        /// nulls.
        /// </summary>
        private void ForwardToHandler(object e, EventArgs o)
        {
            MTt9G6TWrI(null, null);
        }

        #region  定时刷新  线程回调

        // 设备刷新数据线程
        private void ThreadCb()
        {
            try
            {
                // The flag is only read here, so the loop stops at most one pass plus a 100 ms
                // sleep after it is set.
                while (!UuT9gKqpZS)
                {
                    // Each Parallel.ForEach blocks until its group is done, so the three groups
                    // run one after another; within a pass, values written by UpdateTipsComp land
                    // after those written by UpdateAxisComp.
                    if (YFD9Q36vou != null && YFD9Q36vou.Axes != null)
                        Parallel.ForEach(YFD9Q36vou.Axes, axis => UpdateAxisComp(axis));

                    if (gFt9smQaQn != null && gFt9smQaQn.Axes != null)
                        Parallel.ForEach(gFt9smQaQn.Axes, axis => UpdateTipsComp(axis));

                    if (Rrl9HMbCNQ != null && Rrl9HMbCNQ.Axes != null)
                        Parallel.ForEach(Rrl9HMbCNQ.Axes, axis => UpdateGripperComp(axis));

                    try
                    {
                        // Invoke waits for ShowAxisStatus to finish, so the next poll cannot start
                        // while the UI is still drawing the previous values.
                        Dispatcher.Invoke(new Action(ShowAxisStatus));
                    }
                    catch (Exception e)
                    {
                        // Logging here keeps the loop alive when the UI update fails.
                        WriteLog($"[Ex360MainWindow threadcb -> 刷新UI数据] ---> 错误: {e.Message}");
                    }

                    Thread.Sleep(100);
                }
            }
            catch (Exception ex)
            {
                // Reached when a poll throws, including exceptions wrapped by Parallel.ForEach.
                // The loop is outside this try, so polling ends after the log entry.
                WriteLog($"[Ex360MainWindow threadcb] ---> 错误: {ex.Message}");
            }
        }
        #endregion

        #region    OnAxisPropertyChanged

        void UpdateAxisComp(HXAxis e)
        {
            // Axes are told apart by the 32-bit hash of their name; a name with no matching case
            // is ignored.
            uint hashName = HashHelper.Hash32(e.GetName());
            switch (hashName)
            {
                case 3984524708:
                    AxisPosX = (float)e.GetWorldPositionCur();
                    AxisIsMoveX = e.GetAxisIsMove();
                    break;
                case 2012745330:
                    AxisPosY1 = (float)e.GetWorldPositionCur();
                    AxisIsMoveY1 = e.GetAxisIsMove();
                    break;
                case 1995967711:
                    AxisPosY2 = (float)e.GetWorldPositionCur();
                    AxisIsMoveY2 = e.GetAxisIsMove();
                    break;
                case 4092184348:
                    AxisPosS1 = (float)e.GetWorldPositionCur();
                    AxisIsMoveS1 = e.GetAxisIsMove();
                    break;
                case 4244315752:
                    AxisPosZ2 = (float)e.GetWorldPositionCur();
                    AxisIsMoveZ2 = e.GetAxisIsMove();
                    break;
                case 4142517205:
                    AxisPosS2 = (float)e.GetWorldPositionCur();
                    AxisIsMoveS2 = e.GetAxisIsMove();
                    break;
                case 2678643127:
                    AxisPosGrabUD = (float)e.GetWorldPositionCur();
                    AxisIsMoveGrabUD = e.GetAxisIsMove();
                    break;
                case 3413754054:
                    AxisPosGrabFB = (float)e.GetWorldPositionCur();
                    AxisIsMoveGrabFB = e.GetAxisIsMove();
                    break;
                default:
                    break;
            }
        }

        void UpdateTipsComp(HXAxis e)
        {
            string name = e.GetName();
            uint hashName = HashHelper.Hash32(name);
            switch (hashName)
            {
                case 77540764:
                case 144651240:
                case 161428859:
                case 178206478:
                case 194984097:
                case 228539335:
                case 245316954:
                case 262094573:
                    // Of the eight axes in each group, only the one whose trailing digit equals
                    // q8ODvVn8Qe is shown. For example, a name ending in "3" updates the
                    // properties only when q8ODvVn8Qe is 3. A name that does not end in a digit
                    // makes int.Parse throw, which stops the polling loop.
                    if (q8ODvVn8Qe == int.Parse(name.Substring(name.Length - 1)))
                    {
                        AxisPosZ1 = (float)e.GetWorldPositionCur();
                        AxisIsMoveZ1 = e.GetAxisIsMove();
                    }
                    break;
                case 2040963472:
                case 2057741091:
                case 2074518710:
                case 2091296329:
                case 2108073948:
                case 2141629186:
                case 2158406805:
                case 2259072519:
                    if (q8ODvVn8Qe == int.Parse(name.Substring(name.Length - 1)))
                    {
                        // The same AxisPosY1 and AxisIsMoveY1 that UpdateAxisComp sets; this later
                        // write wins in a pass where both match.
                        AxisPosY1 = (float)e.GetWorldPositionCur();
                        AxisIsMoveY1 = e.GetAxisIsMove();
                    }
                    break;
                default:
                    break;
            }
        }

        void UpdateGripperComp(HXAxis e)
        {
            string name = e.GetName();
            // These names are matched as exact, case-sensitive strings rather than by hash.
            if (name == "DeviceCalibration_Grab_LR")
            {
                AxisPosGrab = (float)e.GetWorldPositionCur();
                AxisIsMoveGrab = e.GetAxisIsMove();
            }
            else if (name == "DeviceCalibration_Grab_Rotate")
            {
                AxisPosGrabRotate = (float)e.GetWorldPositionCur();
                AxisIsMoveGrabRotate = e.GetAxisIsMove();
            }
        }

        #endregion

    }
}
