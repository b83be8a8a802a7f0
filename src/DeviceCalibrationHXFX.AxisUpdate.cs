/*
 * Polls the motion axes on a background loop and copies each axis's moving flag and feedback
 * position into the control's properties, then has the UI thread show them. updateMsg runs until
 * stopStatusPoll is set. Each pass hands every non-null axis collection to Parallel.ForEach with
 * an updater that matches axes by their Property string. After that it calls ShowCurrentPositions
 * through the Dispatcher. The Update button instead calls RefreshArmAxisPosition directly.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLibrary;
using DriverManager;
using MahApps.Metro.Controls;
using Newtonsoft.Json;
using PropertyChanged;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationHXFX.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationHXFX : UserControl
    {
        #region 事件
        /// <summary>
        /// Passes nulls for sender and event args, so RefreshArmAxisPosition must not rely on
        /// either.
        /// </summary>
        private void Update_Click(object sender, EventArgs o)
        {
            RefreshArmAxisPosition(null, null);
        }
        #endregion
        #region 内部方法
        /// <summary>
        /// Meant to run off the UI thread: it blocks in a loop and sleeps between passes.
        /// </summary>
        private void updateMsg()
        {
            try
            {

                // The loop checks stopStatusPoll only at the start of each pass, so a stop request
                // takes effect after the current pass finishes.
                while (!stopStatusPoll)
                {
                    //轴的最新数值 
                    if (idAxis != null && idAxis.Axes != null)
                        Parallel.ForEach<HXAxis>(idAxis.Axes, updateAxis);
                    // Parallel.ForEach returns only when every axis in the collection is done, so
                    // the collections run one after another. The tip collections run after idAxis,
                    // so a matching tip overwrites the Z1 values written from Hx_JGS_Z1 in the
                    // same pass. If both tip collections match, tips2 writes last.
                    if (tips1 != null && tips1.Axes != null)
                        Parallel.ForEach<HXAxis>(tips1.Axes, updateTipAxis);
                    if (tips2 != null && tips2.Axes != null)
                        Parallel.ForEach<HXAxis>(tips2.Axes, updateTipAxis);
                    if (grips1 != null && grips1.Axes != null)
                        Parallel.ForEach<HXAxis>(grips1.Axes, updateGrips1Axis);
                    if (grips2 != null && grips2.Axes != null)
                        Parallel.ForEach<HXAxis>(grips2.Axes, updateGrips2Axis);
                    try
                    {
                        // Invoke is synchronous: the loop waits for ShowCurrentPositions to finish
                        // on the UI thread before it sleeps. A failure there is logged, and
                        // polling continues.
                        this.Dispatcher.Invoke(new Action(ShowCurrentPositions));
                    }
                    catch (Exception exc)
                    {
                        CommentFuncs.MessageLog("case 结束" + CommentFuncs.ReturnExceptionString(exc));
                    }
                    // Sets the pass rate at roughly 100 ms between passes, plus the time each pass
                    // takes.
                    Thread.Sleep(100);
                }
            }
            catch (Exception error)
            {
                // Any other exception ends polling for good, including an AggregateException
                // thrown out of Parallel.ForEach when an updater fails.
                CommentFuncs.MessageLog("updateMsg" + CommentFuncs.ReturnExceptionString(error));
            }
        }

        /// <summary>
        /// Called concurrently for different axes of the same collection. Each case writes its own
        /// pair of properties. Unknown names are ignored.
        /// </summary>
        private void updateAxis(HXAxis e)
        {
            string name = e.Property;
            switch (name)
            {
                case CommEnum.Hx_JGS_X:
                    // An axis counts as moving if it is moving in either direction. Position comes
                    // from the feedback value.
                    AxisIsMoveX = e.IsPositiveMoving || e.IsNegativeMoving;
                    AxisPosX = e.PositionFb;
                    break;
                case CommEnum.Hx_JGS_Y1:
                    AxisIsMoveY1 = e.IsPositiveMoving || e.IsNegativeMoving;
                    AxisPosY1 = e.PositionFb;
                    break;
                case CommEnum.Hx_JGS_Y2:
                    AxisIsMoveY2 = e.IsPositiveMoving || e.IsNegativeMoving;
                    AxisPosY2 = e.PositionFb;
                    break;
                case CommEnum.Hx_JGS_Z1:
                    AxisIsMoveZ1 = e.IsPositiveMoving || e.IsNegativeMoving;
                    AxisPosZ1 = e.PositionFb;
                    break;
                case CommEnum.Hx_JGS_Grab_Fband:
                    AxisIsMoveGrabFB = e.IsPositiveMoving || e.IsNegativeMoving;
                    AxisPosGrabFB = e.PositionFb;
                    break;
                case CommEnum.Hx_Lqhd_X:
                    AxisIsMoveX2 = e.IsPositiveMoving || e.IsNegativeMoving;
                    AxisPosX2 = e.PositionFb;
                    break;
                case CommEnum.Hx_Lqhd_Z:
                    AxisIsMoveZ2 = e.IsPositiveMoving || e.IsNegativeMoving;
                    AxisPosZ2 = e.PositionFb;
                    break;
                case CommEnum.Hx_Lqhd_S:
                    AxisIsMoveS1 = e.IsPositiveMoving || e.IsNegativeMoving;
                    AxisPosS1 = e.PositionFb;
                    break;
                case CommEnum.Hx_Lqhd_Spx:
                    AxisIsMoveS2 = e.IsPositiveMoving || e.IsNegativeMoving;
                    AxisPosS2 = e.PositionFb;
                    break;
                case CommEnum.Hx_Stjj:
                    AxisIsMoveGrabUD = e.IsPositiveMoving || e.IsNegativeMoving;
                    AxisPosGrabUD = e.PositionFb;
                    break;
                case CommEnum.Hx_Bb1:
                    AxisIsMovePump1 = e.IsPositiveMoving || e.IsNegativeMoving;
                    AxisPosPump1 = e.PositionFb;
                    break;
                case CommEnum.Hx_Bb2:
                    AxisIsMovePump2 = e.IsPositiveMoving || e.IsNegativeMoving;
                    AxisPosPump2 = e.PositionFb;
                    break;
                case CommEnum.Hx_Bb3:
                    AxisIsMovePump3 = e.IsPositiveMoving || e.IsNegativeMoving;
                    AxisPosPump3 = e.PositionFb;
                    break;
                case CommEnum.Hx_Bb4:
                    AxisIsMovePump4 = e.IsPositiveMoving || e.IsNegativeMoving;
                    AxisPosPump4 = e.PositionFb;
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Shows only the tip on the selected channel, and does so through the Z1 properties.
        /// </summary>
        private void updateTipAxis(HXAxis e)
        {
            string name = e.Property;
            switch (name)
            {
                case CommEnum.Hx_Tip1:
                case CommEnum.Hx_Tip2:
                case CommEnum.Hx_Tip3:
                case CommEnum.Hx_Tip4:
                case CommEnum.Hx_Tip5:
                case CommEnum.Hx_Tip6:
                case CommEnum.Hx_Tip7:
                case CommEnum.Hx_Tip8:
                    // Reads just the last character of the name as the channel number. For
                    // example, a name ending in "3" matches when selectedChannel is 3. A non-digit
                    // last character makes Convert throw, which stops the polling loop.
                    if (selectedChannel == Convert.ToInt32(name.Substring(name.Length - 1)))
                    {
                        AxisPosZ1 = e.PositionFb;
                        AxisIsMoveZ1 = e.IsPositiveMoving || e.IsNegativeMoving;
                    }
                    break;
                default: break;
            }
        }

        #endregion
    }
}
