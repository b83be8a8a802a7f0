/*
 * Drives the arm chosen in idArmComboBox to a stored tip position and runs a gripper sequence
 * there, in each of three handlers and always on a background task. Each handler finds a
 * PositionCoord by arm id and region in listPositionCoord. It moves over that point through the
 * safe-Z routine, makes an extra XYZ move when EnableTMotor is set, and runs ADPYMoveForward. It
 * then runs gripper steps, retracts Axis3 and returns to the same point. A failed step stops
 * everything after it. ExecuteMoveCalibrationGuaDuo also checks the device MAC first and clears
 * the busy and popup flags after awaiting the task, while the other two start the task and return
 * at once.
 */
using DataRWDalDrive;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using DriverTest.UIView.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationHXFX.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationHXFX : UserControl
    {
        /// <summary>
        /// Command handler whose obj argument is not read. It checks the coordinate and then the
        /// device before any motion starts, so a bad selection or a missing device only shows a
        /// toast and moves nothing. It is the only handler that awaits the sequence and clears the
        /// flags afterwards.
        /// </summary>
        private async void ExecuteMoveCalibrationGuaDuo(object obj)
        {
            // With nothing selected, SelectedIndex is -1 and armId becomes 0. Otherwise the
            // zero-based index becomes a one-based arm id, so the first entry gives 1.
            int armId = (this.idArmComboBox.SelectedIndex < 0) ? 0 : (this.idArmComboBox.SelectedIndex + 1);
            // The region pads id to two digits: id 7 looks for "Tip07" and id 12 looks for
            // "Tip12". Arm and region must both match, and Find returns the first match or null.
            PositionCoord coord = listPositionCoord.Find((PositionCoord e) => e.ArmId == armId && e.Region == $"{ "Tip" + id.ToString("D2")}");
            if (coord == null)
            {
                UIHelper.ShowToastMsg("无效的坐标!");
                return;
            }

            // An idnew of -1 means no override, so id is used; any other idnew wins. For example,
            // id 5 with idnew -1 gives "5", and with idnew 12 gives "12". Unlike the region name,
            // this string is not padded.
            string ID = (idnew == -1) ? id.ToString() : idnew.ToString();
            // FirstOrDefault returns null when no entry has this Id, and the handler then reports
            // it before any motion starts.
            var macEntry = ListCoord_Mac.Where(b => b.Id == ID).FirstOrDefault();
            if (macEntry == null)
            {
                UIHelper.ShowToastMsg("未找到设备MAC地址!");
                return;
            }
            string macAddres = macEntry.DeviceMac;

            // The device check runs first with the MAC found above and, only if that fails, again
            // without it. The sequence goes ahead if either attempt succeeds; otherwise the toast
            // shows the second attempt's remarks.
            var remarks = DeviceCoordinateConfiguration.HasMacDeviceStatic("ADP" + ID, ref DriverFactory.allUserVariables, macAddres);
            if (remarks.Status == false)
                remarks = DeviceCoordinateConfiguration.HasMacDeviceStatic("ADP" + ID, ref DriverFactory.allUserVariables);
            if (remarks.Status == false)
            {
                UIHelper.ShowToastMsg(remarks.Remarks);
                return;
            }

            // The motion runs on a thread-pool task so the window stays responsive, and the lambda
            // works on the coord found above.
            var currentTask = Task.Factory.StartNew(() =>
            {
                try
                {
                    bool status = false;
                    // The axis set is looked up by this name string and cast to MotionSet. Its
                    // XAxisZAxisYAxis set supplies the Axis1, Axis2 and Axis3 ids used in every
                    // later step.
                    MotionSet axisSet = (MotionSet)DriverFactory.allUserVariables.Axis.FindAxis("X轴,Y轴,Z轴");
                    AxisSet axisSet1 = axisSet.XAxisZAxisYAxis;
                    HXAxis mHXAxis = (HXAxis)DriverFactory.axis.GetAxis(axisSet1.Axis1);
                    // The first move goes to the stored X, Y and Z through the safe-Z routine. If
                    // it fails, the service's ErrorStatus remarks are shown and no other axis
                    // moves.
                    status = DriverFactory.currentDevice.M_DeviceService.AxisPosMoveToSafeZ(
                        new List<float>() { coord.X, coord.Y, coord.Z },//坐标值
                        100,//速度百分比
                        100,//加速度百分比
                        30,//安全Z的偏移坐标
                        60);//超时时间，单轴超时时间
                    if (status == false)
                    {
                        UIHelper.ShowToastMsg(DriverFactory.currentDevice.M_DeviceService.ErrorStatus.Remarks);
                        return;
                    }

                    // Runs only when EnableTMotor is set. The XYZ axis group moves with coord.X as
                    // target and Axis2's safety coordinate plus 8 as the fifth argument, so a
                    // safety coordinate of 12 passes 20. The error text comes from machineBase's
                    // service, which ran this move, not from currentDevice's.
                    if (EnableTMotor)
                    {
                        mHXAxis = (HXAxis)DriverFactory.axis.GetAxis(axisSet1.Axis2);
                        status = DriverFactory.machineBase.M_DeviceService.AxisMove(DriverFactory.axis.XYZAxisName, coord.X, true, 100, mHXAxis.SafetyCoordinate + 8, 80);
                        if (status == false)
                        {
                            UIHelper.ShowToastMsg(DriverFactory.machineBase.M_DeviceService.ErrorStatus.Remarks);
                            return;
                        }
                    }
                    mHXAxis = (HXAxis)DriverFactory.axis.GetAxis(axisSet1.Axis3);
                    // Passes the coordinate's arm id and Axis3's safety coordinate plus 8. A false
                    // result ends the sequence with no toast, unlike every other step in this
                    // handler.
                    status = DriverFactory.ADPYMoveForward(coord.ArmId, 100, mHXAxis.SafetyCoordinate + 8);
                    if (status == false)
                        return;

                    // The three gripper steps run in order, each with arguments 3 and 30. The
                    // first result that is not OK shows the device alarm text and skips the
                    // remaining steps, including the retract and return moves.
                    HxResult result = HxResult.OK;
                    //开始滴液
                    result = DriverFactory.methodAction.GripperZDown(3, 30);
                    if (result != HxResult.OK)
                    {
                        UIHelper.ShowToastMsg(DriverFactory.currentDevice.GetGetDeviceAlarm());
                        return;
                    }

                    result = DriverFactory.methodAction.GripperOpen(3, 30);
                    if (result != HxResult.OK)
                    {
                        UIHelper.ShowToastMsg(DriverFactory.currentDevice.GetGetDeviceAlarm());
                        return;
                    }

                    result = DriverFactory.methodAction.GripperYMoveForward(3, 30);
                    if (result != HxResult.OK)
                    {
                        UIHelper.ShowToastMsg(DriverFactory.currentDevice.GetGetDeviceAlarm());
                        return;
                    }
                    mHXAxis = (HXAxis)DriverFactory.axis.GetAxis(axisSet1.Axis3);
                    // Retract target is Axis3's current coordinate plus 8, but never below its
                    // safety coordinate. For example, with coordinate 5 and safety 20, the target
                    // is 20. The results of this move and the next are checked before the final
                    // move.
                    float MAXX = mHXAxis.Coordinate + 8;
                    float MINX = mHXAxis.SafetyCoordinate;
                    status = DriverFactory.machineBase.M_DeviceService.AxisMove(mHXAxis.Name, MAXX > mHXAxis.SafetyCoordinate ? MAXX : MINX, true, 100, 100, 60);
                    if (status == false)
                    {
                        UIHelper.ShowToastMsg(DriverFactory.machineBase.M_DeviceService.ErrorStatus.Remarks);
                        return;
                    }
                    // The second optional move uses the same XYZ axis name but targets Axis2's
                    // current coordinate, read after the gripper steps, instead of coord.X.
                    if (EnableTMotor)
                    {
                        mHXAxis = (HXAxis)DriverFactory.axis.GetAxis(axisSet1.Axis2);
                        status = DriverFactory.machineBase.M_DeviceService.AxisMove(DriverFactory.axis.XYZAxisName, mHXAxis.Coordinate, true, 100, mHXAxis.SafetyCoordinate + 8, 80);
                        if (status == false)
                        {
                            UIHelper.ShowToastMsg(DriverFactory.machineBase.M_DeviceService.ErrorStatus.Remarks);
                            return;
                        }
                    }
                    mHXAxis = (HXAxis)DriverFactory.axis.GetAxis(axisSet1.Axis1);
                    // The final move returns to the same stored X, Y and Z as the first move, so a
                    // successful run ends over the calibration point it started from.
                    status = DriverFactory.currentDevice.M_DeviceService.AxisPosMoveToSafeZ(
                          new List<float>() { coord.X, coord.Y, coord.Z },//坐标值
                          100,//速度百分比
                          100,//加速度百分比
                          30,//安全Z的偏移坐标
                          60);//超时时间，单轴超时时间
                    if (status == false)
                    {
                        UIHelper.ShowToastMsg(DriverFactory.currentDevice.M_DeviceService.ErrorStatus.Remarks);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception in the sequence is logged under "DeviceCalibration" with no
                    // toast. Because it is caught here, the task still completes, the await below
                    // does not throw, and the flags are still cleared.
                    DataRecord.Instance.WriteError("DeviceCalibration", ex, "");
                }
            });
            // Waits, without blocking the window, for the background sequence to end, so the
            // IsBusy and IsBoolPopup reset below runs once the motion has stopped.
            await currentTask;
            if (currentTask.Status != TaskStatus.Running)
            {
                // IsBusy is cleared directly, while IsBoolPopup is set through Dispatcher.Invoke
                // so that change runs on the control's thread.
                DriverFactory.machineBase.IsBusy = false;
                Dispatcher.Invoke(() => { IsBoolPopup = false; });
            }
        }

        /// <summary>
        /// Runs the same motion sequence as ExecuteMoveCalibrationGuaDuo without the MAC check, the
        /// try block or the await. The task starts and the method returns, so IsBusy and
        /// IsBoolPopup are not touched. An exception in any step leaves task t faulted, and this
        /// method does not log it.
        /// </summary>
        private void ExecuteMoveCalibration()
        {
            // The arm id is SelectedIndex + 1 with no guard, which still gives 0 when nothing is
            // selected. The region is Tip followed by id without padding, so id 7 is appended as
            // "7", not "07".
            PositionCoord position = listPositionCoord.Find((PositionCoord e) => e.ArmId == this.idArmComboBox.SelectedIndex + 1 && e.Region == $"{Tip + id}");
            if (position == null)
            {
                UIHelper.ShowToastMsg("无效的坐标!");
                return;
            }
            var t = Task.Factory.StartNew(() =>
            {
                bool status = false;
                MotionSet axisSet = (MotionSet)DriverFactory.allUserVariables.Axis.FindAxis("X轴,Y轴,Z轴");
                AxisSet axisSet1 = axisSet.XAxisZAxisYAxis;
                HXAxis mHXAxis = (HXAxis)DriverFactory.axis.GetAxis(axisSet1.Axis1);
                status = DriverFactory.currentDevice.M_DeviceService.AxisPosMoveToSafeZ(
                    new List<float>() { position.X, position.Y, position.Z },//坐标值
                    100,//速度百分比
                    100,//加速度百分比
                    30,//安全Z的偏移坐标
                    60);//超时时间，单轴超时时间
                if (status == false)
                {
                    UIHelper.ShowToastMsg(DriverFactory.currentDevice.M_DeviceService.ErrorStatus.Remarks);
                    return;
                }

                // The same optional XYZ pre-move as in the first handler, with position.X as
                // target.
                if (EnableTMotor)
                {
                    mHXAxis = (HXAxis)DriverFactory.axis.GetAxis(axisSet1.Axis2);
                    status = DriverFactory.machineBase.M_DeviceService.AxisMove(DriverFactory.axis.XYZAxisName, position.X, true, 100, mHXAxis.SafetyCoordinate + 8, 80);
                    if (status == false)
                    {
                        UIHelper.ShowToastMsg(DriverFactory.machineBase.M_DeviceService.ErrorStatus.Remarks);
                        return;
                    }
                }
                mHXAxis = (HXAxis)DriverFactory.axis.GetAxis(axisSet1.Axis3);
                // A false result ends the task silently, as in the first handler.
                status = DriverFactory.ADPYMoveForward(position.ArmId, 100, mHXAxis.SafetyCoordinate + 8);
                if (status == false)
                    return;

                HxResult result = HxResult.OK;
                //开始滴液
                result = DriverFactory.methodAction.GripperZDown(3, 30);
                if (result != HxResult.OK)
                {
                    UIHelper.ShowToastMsg(DriverFactory.currentDevice.GetGetDeviceAlarm());
                    return;
                }

                result = DriverFactory.methodAction.GripperOpen(3, 30);
                if (result != HxResult.OK)
                {
                    UIHelper.ShowToastMsg(DriverFactory.currentDevice.GetGetDeviceAlarm());
                    return;
                }

                result = DriverFactory.methodAction.GripperYMoveForward(3, 30);
                if (result != HxResult.OK)
                {
                    UIHelper.ShowToastMsg(DriverFactory.currentDevice.GetGetDeviceAlarm());
                    return;
                }
                mHXAxis = (HXAxis)DriverFactory.axis.GetAxis(axisSet1.Axis3);
                // The same clamp applies to Axis3's retract target. With coordinate 30 and safety
                // coordinate 20, MAXX is 38 and is used; with coordinate 10, MAXX is 18 and the
                // target falls back to 20.
                float MAXX = mHXAxis.Coordinate + 8;
                float MINX = mHXAxis.SafetyCoordinate;
                status = DriverFactory.machineBase.M_DeviceService.AxisMove(mHXAxis.Name, MAXX > mHXAxis.SafetyCoordinate ? MAXX : MINX, true, 100, 100, 60);
                if (status == false)
                {
                    UIHelper.ShowToastMsg(DriverFactory.machineBase.M_DeviceService.ErrorStatus.Remarks);
                    return;
                }
                if (EnableTMotor)
                {
                    mHXAxis = (HXAxis)DriverFactory.axis.GetAxis(axisSet1.Axis2);
                    status = DriverFactory.machineBase.M_DeviceService.AxisMove(DriverFactory.axis.XYZAxisName, mHXAxis.Coordinate, true, 100, mHXAxis.SafetyCoordinate + 8, 80);
                    if (status == false)
                    {
                        UIHelper.ShowToastMsg(DriverFactory.machineBase.M_DeviceService.ErrorStatus.Remarks);
                        return;
                    }
                }
                mHXAxis = (HXAxis)DriverFactory.axis.GetAxis(axisSet1.Axis1);
                // Return move to the stored position. The task then ends without clearing any busy
                // or popup flag.
                status = DriverFactory.currentDevice.M_DeviceService.AxisPosMoveToSafeZ(
                      new List<float>() { position.X, position.Y, position.Z },//坐标值
                      100,//速度百分比
                      100,//加速度百分比
                      30,//安全Z的偏移坐标
                      60);//超时时间，单轴超时时间
                if (status == false)
                {
                    UIHelper.ShowToastMsg(DriverFactory.currentDevice.M_DeviceService.ErrorStatus.Remarks);
                    return;
                }

            });
        }

        /// <summary>
        /// Variant that skips GripperZDown and GripperYMoveForward and runs only GripperOpen
        /// between the arm move and the retract. Like ExecuteMoveCalibration, it starts the task
        /// without a MAC check and returns at once, but its task body sits in a try block that logs
        /// exceptions.
        /// </summary>
        private void ExecuteMoveCalibrationTest()
        {
            // Uses the same unpadded region and unguarded arm id as ExecuteMoveCalibration.
            PositionCoord position = listPositionCoord.Find((PositionCoord e) => e.ArmId == this.idArmComboBox.SelectedIndex + 1 && e.Region == $"{Tip + id}");
            if (position == null)
            {
                UIHelper.ShowToastMsg("无效的坐标!");
                return;
            }

            var t = Task.Factory.StartNew(() =>
            {
                try
                {
                    bool status = false;
                    MotionSet axisSet = (MotionSet)DriverFactory.allUserVariables.Axis.FindAxis("X轴,Y轴,Z轴");
                    AxisSet axisSet1 = axisSet.XAxisZAxisYAxis;
                    HXAxis mHXAxis = (HXAxis)DriverFactory.axis.GetAxis(axisSet1.Axis1);
                    status = DriverFactory.currentDevice.M_DeviceService.AxisPosMoveToSafeZ(
                        new List<float>() { position.X, position.Y, position.Z },//坐标值
                        100,//速度百分比
                        100,//加速度百分比
                        30,//安全Z的偏移坐标
                        60);//超时时间，单轴超时时间
                    if (status == false)
                    {
                        UIHelper.ShowToastMsg(DriverFactory.currentDevice.M_DeviceService.ErrorStatus.Remarks);
                        return;
                    }

                    if (EnableTMotor)
                    {
                        mHXAxis = (HXAxis)DriverFactory.axis.GetAxis(axisSet1.Axis2);
                        status = DriverFactory.machineBase.M_DeviceService.AxisMove(DriverFactory.axis.XYZAxisName, position.X, true, 100, mHXAxis.SafetyCoordinate + 8, 80);
                        if (status == false)
                        {
                            UIHelper.ShowToastMsg(DriverFactory.machineBase.M_DeviceService.ErrorStatus.Remarks);
                            return;
                        }
                    }
                    mHXAxis = (HXAxis)DriverFactory.axis.GetAxis(axisSet1.Axis3);
                    status = DriverFactory.ADPYMoveForward(position.ArmId, 100, mHXAxis.SafetyCoordinate + 8);
                    if (status == false)
                        return;

                    HxResult result = HxResult.OK;

                    // GripperOpen is the only gripper step here. On failure the alarm text is
                    // shown and neither the retract nor the return move runs.
                    result = DriverFactory.methodAction.GripperOpen(3, 30);
                    if (result != HxResult.OK)
                    {
                        UIHelper.ShowToastMsg(DriverFactory.currentDevice.GetGetDeviceAlarm());
                        return;
                    }
                    mHXAxis = (HXAxis)DriverFactory.axis.GetAxis(axisSet1.Axis3);
                    float MAXX = mHXAxis.Coordinate + 8;
                    float MINX = mHXAxis.SafetyCoordinate;
                    status = DriverFactory.machineBase.M_DeviceService.AxisMove(mHXAxis.Name, MAXX > mHXAxis.SafetyCoordinate ? MAXX : MINX, true, 100, 100, 60);
                    if (status == false)
                    {
                        UIHelper.ShowToastMsg(DriverFactory.machineBase.M_DeviceService.ErrorStatus.Remarks);
                        return;
                    }
                    if (EnableTMotor)
                    {
                        mHXAxis = (HXAxis)DriverFactory.axis.GetAxis(axisSet1.Axis2);
                        // The target is Axis2's current coordinate, read after GripperOpen and the
                        // Axis3 retract.
                        status = DriverFactory.machineBase.M_DeviceService.AxisMove(DriverFactory.axis.XYZAxisName, mHXAxis.Coordinate, true, 100, mHXAxis.SafetyCoordinate + 8, 80);
                        if (status == false)
                        {
                            UIHelper.ShowToastMsg(DriverFactory.machineBase.M_DeviceService.ErrorStatus.Remarks);
                            return;
                        }
                    }
                    mHXAxis = (HXAxis)DriverFactory.axis.GetAxis(axisSet1.Axis1);
                    status = DriverFactory.currentDevice.M_DeviceService.AxisPosMoveToSafeZ(
                      new List<float>() { position.X, position.Y, position.Z },//坐标值
                      100,//速度百分比
                      100,//加速度百分比
                      30,//安全Z的偏移坐标
                      60);//超时时间，单轴超时时间
                    if (status == false)
                    {
                        UIHelper.ShowToastMsg(DriverFactory.currentDevice.M_DeviceService.ErrorStatus.Remarks);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and swallowed. The caller has already returned, so
                    // nothing else learns of the failure.
                    DataRecord.Instance.WriteError("DeviceCalibration", ex, "");
                }
            });
        }
    }
}
