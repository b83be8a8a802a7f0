/*
 * A background loop polls two axis collections, copies each axis's position and moving flag into
 * per-axis fields, then hands off to the UI thread to write those fields into text boxes. It
 * pauses 100 ms between passes until isStatusPollStop is set. The AxisPos and AxisIsMove fields
 * are the shared state: worker threads write them during the parallel pass, and the dispatcher
 * reads them afterwards. Unloading the control runs the same shutdown path as closing the window.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverTest.UIView.Common;
using PropertyChanged;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationLite.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationLite : UserControl
    {
        private void DeviceCalibration_Unloaded(object sender, EventArgs e)
        {
            // Unloading reuses the window-closing handler, which here receives a null sender and
            // null event args.
            wnd_Closing(null, null);
        }

        /// <summary>
        /// Runs off the UI thread until isStatusPollStop is set. Each pass takes the 100 ms wait plus
        /// read and UI time, so it runs slightly under ten times a second.
        /// </summary>
        private void TaskActionFb()
        {
            try
            {
                // The flag is checked only at the top of each pass, so a stop request takes effect
                // after the current reads, UI update and delay finish.
                while (!isStatusPollStop)
                {
                    {
                        // A group is skipped if either the object or its Axes is null; the other
                        // group and the UI update still run that pass.
                        if (rBY2Jbotao != null && rBY2Jbotao.Axes != null)
                            Parallel.ForEach(rBY2Jbotao.Axes, AxisAction);
                    }
                    {
                        // The second collection goes through GripperAction, which reacts only to
                        // the grab and grab-rotate axis types.
                        if (fOa2XGCMOl != null && fOa2XGCMOl.Axes != null)
                            Parallel.ForEach(fOa2XGCMOl.Axes, GripperAction);
                    }
                    // This inner catch logs a UI update failure and keeps polling. An exception
                    // from either parallel read is not caught here, so it reaches the outer catch
                    // and ends the loop.
                    try
                    {
                        // Invoke blocks this worker until TaskAction returns on the UI thread, so
                        // the next poll never overlaps a UI update.
                        Dispatcher.Invoke(new Action(TaskAction));
                    }
                    catch (Exception ex)
                    {
                        log.Error("[DeviceCalibrationLite]" + ex.ToString());
                    }
                    // This blocks the worker thread itself for 100 ms, not the UI thread.
                    Task.Delay(100).Wait();
                }
            }
            catch (Exception ex)
            {
                log.Error("[DeviceCalibrationLite]" + ex.ToString());
            }
        }

        /// <summary>
        /// Each axis is matched on its AxisType and writes only its own pair of fields. Types not
        /// listed here, including the grab and grab-rotate types, are ignored. The position is cast
        /// to float before it is stored.
        /// </summary>
        private void AxisAction(HXAxis _coord)
        {                
                switch (_coord.AxisType)
                {
                    case AxisType.AxisX:
                        AxisPosX = (float)_coord.AxisPos;
                        AxisIsMoveX = _coord.IsMove;
                        break;
                    case AxisType.AxisY1:
                        AxisPosY1 = (float)_coord.AxisPos;
                        AxisIsMoveY1 = _coord.IsMove;
                        break;
                    case AxisType.AxisZ1:
                        AxisPosZ1 = (float)_coord.AxisPos;
                        AxisIsMoveZ1 = _coord.IsMove;
                        break;
                    case AxisType.AxisS1:
                        AxisPosS1 = (float)_coord.AxisPos;
                        AxisIsMoveS1 = _coord.IsMove;
                        break;
                    case AxisType.AxisY2:
                        AxisPosY2 = (float)_coord.AxisPos;
                        AxisIsMoveY2 = _coord.IsMove;
                        break;
                    case AxisType.AxisZ2:
                        AxisPosZ2 = (float)_coord.AxisPos;
                        AxisIsMoveZ2 = _coord.IsMove;
                        break;
                    case AxisType.AxisS2:
                        AxisPosS2 = (float)_coord.AxisPos;
                        AxisIsMoveS2 = _coord.IsMove;
                        break;
                    case AxisType.AxisGrabUD:
                        AxisPosGrabUD = (float)_coord.AxisPos;
                        AxisIsMoveGrabUD = _coord.IsMove;
                        break;
                    case AxisType.AxisGrabFB:
                        AxisPosGrabFB = (float)_coord.AxisPos;
                        AxisIsMoveGrabFB = _coord.IsMove;
                        break;
                }            
        }

        /// <summary>
        /// Only the grab and grab-rotate types are stored here; any other axis type in this
        /// collection is ignored.
        /// </summary>
        private void GripperAction(HXAxis _coord)
        {
            switch (_coord.AxisType)
            {
                case AxisType.AxisGrab:
                    AxisPosGrab = (float)_coord.AxisPos;
                    AxisIsMoveGrab = _coord.IsMove;
                    break;
                case AxisType.AxisGrabRotate:
                    AxisPosGrabRotate = (float)_coord.AxisPos;
                    AxisIsMoveGrabRotate = _coord.IsMove;
                    break;
            }
        }

        //Task Action
        private void TaskAction()
        {
            // Writes MethodAction.Instance's ToString() text as the connection status on each
            // pass.
            tbConnectStatus.Text = MethodAction.Instance.ToString();
            tbXCurPos.Text = AxisPosX.ToString(defaultFormat);

            // The first head (index 0) shows its Y1/Z1/S1; any other index shows the Y2/Z2/S2
            // set. X is shared by both heads.
            if (head.SelectedIndex == 0) {
                tbZCurPos.Text = AxisPosZ1.ToString(defaultFormat);
                tbYCurPos.Text = AxisPosY1.ToString(defaultFormat);
                tbDCurPos.Text = AxisPosS1.ToString(defaultFormat);
                tbXMoveStatus.Text = AxisIsMoveX ? "Moving" : "Stop";
                tbYMoveStatus.Text = AxisIsMoveY1 ? "Moving" : "Stop";
                tbZMoveStatus.Text = AxisIsMoveZ1 ? "Moving" : "Stop";
                tbDMoveStatus.Text = AxisIsMoveS1 ? "Moving" : "Stop";
            }
            else
            {
                tbZCurPos.Text = AxisPosZ2.ToString(defaultFormat);
                tbYCurPos.Text = AxisPosY2.ToString(defaultFormat);
                tbDCurPos.Text = AxisPosS2.ToString(defaultFormat);
                tbXMoveStatus.Text = AxisIsMoveX ? "Moving" : "Stop";
                tbYMoveStatus.Text = AxisIsMoveY2 ? "Moving" : "Stop";
                tbZMoveStatus.Text = AxisIsMoveZ2 ? "Moving" : "Stop";
                tbDMoveStatus.Text = AxisIsMoveS2 ? "Moving" : "Stop";
            }

            // The gripper positions are shown whichever head is selected, and every position uses
            // the same defaultFormat string.
            tbGrabCurPos.Text = AxisPosGrab.ToString(defaultFormat);
            tbGrabZCurPos.Text = AxisPosGrabUD.ToString(defaultFormat);
            tbGrabYCurPos.Text = AxisPosGrabFB.ToString(defaultFormat);
            tbGrabRCurPos.Text = AxisPosGrabRotate.ToString(defaultFormat);
        }
    }
}
