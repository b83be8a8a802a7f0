/*
 * Polls motion axes and shows their state in the calibration view. TimerSubscribe repeatedly walks
 * the axes of JQE4tDlXet and xpI4xAduvj in parallel, and UpdateAxisState and UpdateGripperState
 * copy each axis's current position and a moving flag into fields chosen by axis type. Once those
 * updates finish, RefreshDisplay runs through the dispatcher and writes the fields into text
 * boxes, choosing the Y, Z and S fields by the selected head. These fields are the only state
 * shared between the polling loop and the display step. The other methods start moves of the Grab
 * axis, test a coordinate against the selected arm and plate, and pass a coordinate string on to
 * instructionParsing.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverTest.UIView.Common;
using System;
using System.Threading;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationT200 : UserControl
    {
        /// <summary>
        /// On dispatcher shutdown, the closing code runs with null sender and arguments.
        /// </summary>
        private void onDispatcherShutdownStarted(object e, EventArgs o)
        {
            window_Closing(null, null);
        }

        /// <summary>
        /// Polls the axes and gripper until StopPolling is set. Each cycle takes 100 ms plus the
        /// time to read the axes and refresh the display. An exception that escapes the inner catch
        /// is logged and ends polling for good.
        /// </summary>
        private void TimerSubscribe()
        {
            try
            {
                while (!StopPolling)
                {
                    // A missing object or a null Axes collection only skips that set, so the loop
                    // still refreshes and sleeps and the display keeps the last stored values.
                    if (null != JQE4tDlXet && JQE4tDlXet.Axes != null)
                        System.Threading.Tasks.Parallel.ForEach(JQE4tDlXet.Axes, UpdateAxisState);
                    if (null != xpI4xAduvj && xpI4xAduvj.Axes != null)
                        System.Threading.Tasks.Parallel.ForEach(xpI4xAduvj.Axes, UpdateGripperState);
                    try
                    {
                        // Invoke is synchronous, so the loop waits for the UI thread to finish
                        // RefreshDisplay before it sleeps. A failure here is logged, and polling
                        // goes on with the next cycle.
                        Dispatcher.Invoke(RefreshDisplay);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("timer Invoke error:" + e.ToString());
                    }
                    Thread.Sleep(100);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("timer error:" + e.ToString());
            }
        }

        private void UpdateAxisState(HXAxis e)
        {
            // Cases match the enum member's name as text, so any type that isn't listed falls to
            // default and leaves every field unchanged.
            switch (e.Type.ToString())
            {
                case nameof(AxisType.ZaxisUp):
                    AxisPosZ1 = e.PosCur;
                    // Any motion-card state other than Done counts as moving.
                    AxisIsMoveZ1 = e.MotiCard.State != AxisState.Done;
                    break;
                case nameof(AxisType.ZaxisDown):
                    AxisPosZ2 = e.PosCur;
                    AxisIsMoveZ2 = e.MotiCard.State != AxisState.Done;
                    break;
                case nameof(AxisType.Xaxis):
                    AxisPosX = e.PosCur;
                    AxisIsMoveX = e.MotiCard.State != AxisState.Done;
                    break;
                case nameof(AxisType.YaxisLeft):
                    AxisPosY1 = e.PosCur;
                    AxisIsMoveY1 = e.MotiCard.State != AxisState.Done;
                    // The YaxisLeft axis also writes the GrabFB readings, so if a GrabFB axis is
                    // present as well, both cases write the same two fields.
                    AxisPosGrabFB = e.PosCur;
                    AxisIsMoveGrabFB = e.MotiCard.State != AxisState.Done;
                    break;
                case nameof(AxisType.YaxisRight):
                    AxisPosY2 = e.PosCur;
                    AxisIsMoveY2 = e.MotiCard.State != AxisState.Done;
                    break;
                case nameof(AxisType.Pmove):
                    AxisPosS1 = e.PosCur;
                    AxisIsMoveS1 = e.MotiCard.State != AxisState.Done;
                    break;
                case nameof(DriverLibrary.AxisType.Smove):
                    AxisPosS2 = e.PosCur;
                    AxisIsMoveS2 = e.MotiCard.State != AxisState.Done;
                    break;
                case nameof(AxisType.GrabUD):
                    AxisPosGrabUD = e.PosCur;
                    AxisIsMoveGrabUD = e.MotiCard.State != AxisState.Done;
                    break;
                case nameof(AxisType.GrabFB):
                    AxisPosGrabFB = e.PosCur;
                    AxisIsMoveGrabFB = e.MotiCard.State != AxisState.Done;
                    break;
                default:
                    break;
            }
        }

        private void UpdateGripperState(HXAxis e)
        {
            // Only Grab and GrabRotate are read from this set, and any other axis type in it is
            // ignored.
            switch (e.Type.ToString())
            {
                case nameof(AxisType.Grab):
                    AxisPosGrab = e.PosCur;
                    AxisIsMoveGrab = e.MotiCard.State != AxisState.Done;
                    break;
                case nameof(AxisType.GrabRotate):
                    AxisPosGrabRotate = e.PosCur;
                    AxisIsMoveGrabRotate = e.MotiCard.State != AxisState.Done;
                    break;

                default:
                    break;
            }
        }

        private void RefreshDisplay()
        {
            bool isCheck = false;
            // The connection box shows whatever MethodAction.Instance returns from ToString.
            this.tbConnectStatus.Text = DriverLib.Engine.MethodAction.Instance.ToString();
            // Head "0" is the first head (axis set 1, taught as Y1/Z1), so the display shows Y1,
            // Z1 and S1; any other selection shows Y2, Z2 and S2. X and the gripper readings are
            // shared by both heads. A null SelectedItem throws here, and the polling loop's inner
            // catch logs it.
            isCheck = head.SelectedItem.ToString() == "0";
            if (isCheck)
            {
                // Positions use the format 0.00, so 3.14159 shows as 3.14.
                tbYCurPos.Text = AxisPosY1.ToString("0.00");
                tbZCurPos.Text = AxisPosZ1.ToString("0.00");
                tbDCurPos.Text = AxisPosS1.ToString("0.00");
                tbXCurPos.Text = AxisPosX.ToString("0.00");
                // The first status text appears while the flag is set, and the second appears once
                // the axis reports Done.
                this.tbXMoveStatus.Text = AxisIsMoveX ? "正在运动" : "静止";
                this.tbYMoveStatus.Text = AxisIsMoveY1 ? "正在运动" : "静止";
                this.tbZMoveStatus.Text = AxisIsMoveZ1 ? "正在运动" : "静止";
                this.tbDMoveStatus.Text = AxisIsMoveS1 ? "正在运动" : "静止";
            }
            else
            {
                tbXCurPos.Text = AxisPosX.ToString("0.00");
                tbYCurPos.Text = AxisPosY2.ToString("0.00");
                tbZCurPos.Text = AxisPosZ2.ToString("0.00");
                tbDCurPos.Text = AxisPosS2.ToString("0.00");
                this.tbXMoveStatus.Text = AxisIsMoveX ? "正在运动" : "静止";
                this.tbYMoveStatus.Text = AxisIsMoveY2 ? "正在运动" : "静止";
                this.tbZMoveStatus.Text = AxisIsMoveZ2 ? "正在运动" : "静止";
                this.tbDMoveStatus.Text = AxisIsMoveS2 ? "正在运动" : "静止";
            }
            // The gripper readings are written after either branch, whatever head is selected.
            tbGrabCurPos.Text = AxisPosGrab.ToString("0.00");
            tbGrabZCurPos.Text = AxisPosGrabUD.ToString("0.00");
            tbGrabYCurPos.Text = AxisPosGrabFB.ToString("0.00");
            tbGrabRCurPos.Text = AxisPosGrabRotate.ToString("0.00");
        }

        private bool MoveGrabHome()
        {
            bool IsRun = false;
            // Grab is sent to position 0 at velocity 100, with a timeout of 60 and PosOut 30, and
            // MoveAxisWithOutput's result is returned unchanged.
            IsRun = MoveAxisWithOutput(xpI4xAduvj, AxisType.Grab.ToString(), PosEN: 0, Vel: 100, delayTimeOut: 60, PosOut: 30f);
            return IsRun;
        }

        private bool MoveGrabToUpDown()
        {
            bool IsRun = false;
            // The target is the value GetAxisPosition returns for the GrabUD axis of xpI4xAduvj
            // rather than a fixed position, and PosOut is 100 here.
            IsRun = MoveAxisWithOutput(xpI4xAduvj, AxisType.Grab.ToString(), GetAxisPosition(xpI4xAduvj, AxisType.GrabUD.ToString()), Vel: 100, delayTimeOut: 60, PosOut: 100);
            return IsRun;
        }

        private bool MoveGrabHomeNoOutput()
        {
            bool IsRun = false;
            // This uses the same target of 0 as MoveGrabHome, but goes through MoveAxis with
            // PosOut 0.
            IsRun = MoveAxis(xpI4xAduvj, AxisType.Grab.ToString(), 0, Vel: 100, PosOut: 0f, delayTimeOut: 60);
            return IsRun;
        }

        private bool MoveGrabToFrontBack()
        {
            bool IsRun = false;
            // The target is the value GetAxisPosition returns for the GrabFB axis, passed to
            // MoveAxis with PosOut 0.
            IsRun = MoveAxis(xpI4xAduvj, AxisType.Grab.ToString(), GetAxisPosition(xpI4xAduvj, AxisType.GrabFB.ToString()), Vel: 100, PosOut: 0f, delayTimeOut: 60);
            return IsRun;
        }

        private bool MatchesSelectedPlate1(DriverTest.UIView.Common.PositionCoord posCoord)
        {
            // The zero-based combo index is shifted to match a one-based ArmType, and the plate is
            // matched by remark text. For example, arm index 1 with plate index 0 matches ArmType
            // 2 and Remark "Plate1". With nothing selected, both indexes are -1, which gives
            // ArmType 0 and "Plate0".
            return Convert.ToInt32(posCoord.ArmType) == Convert.ToInt32(idArmComboBox.SelectedIndex + 1)
                      && posCoord.Remark == ("Plate" + ((listviewPlate.SelectedIndex + 1)));
        }

        private void MoveToCoordinate(string coord)
        {
            // The coordinate string is passed with JQE4tDlXet and the fixed values 20, 0 and 0.
            instructionParsing(JQE4tDlXet, coord, 20.0f, 0f, 0f);
        }



    }
}
