/*
 * Polls axis state from two device objects in a background loop and shows it on this calibration
 * page, and adds gripper homing helpers and step-matching checks. HardEventInfoWatch runs until
 * stopPolling is set. On each pass it copies each axis's Mpos and IsMoving into fields, through
 * ProcessAux for BGj5Yhub6n and ProcessAuxGripper for gaS53Q8PkS. It then sends
 * OutputEventInfoWatch to the UI thread, which formats those fields into text boxes, so the fields
 * are shared between the polling threads and the UI thread. The step checks compare a
 * PositionCoord with the current arm, plate-list and area selections.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLib.Engine;
using DriverLibrary;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationNucleicAcid_1.xaml 的交互逻辑
    /// </summary>
    //模块名称：校准-夹爪PCR旋涡振荡
    public partial class DeviceCalibrationNucleicAcid_1 : UserControl
    {
        #region 硬件事件实时监听
        /// <summary>
        /// 设备实时监控信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void HardEventInfoWatch()
        {
            // The outer catch logs any error that escapes the loop, such as an AggregateException
            // from Parallel.ForEach, and polling then ends for good.
            try
            {
                // The flag is read once per pass, so a stop takes effect only after the current
                // pass, including its UI update and sleep, has finished.
                while (!stopPolling)
                {
                    // A null object or a null Axes list only skips that set of axes for this pass,
                    // so the loop can start before the devices are assigned.
                    if (BGj5Yhub6n != null)
                        if (BGj5Yhub6n.Axes != null)
                            Parallel.ForEach(BGj5Yhub6n.Axes, item =>
                            {
                                // Axes are handled in parallel, and ProcessAux writes each
                                // recognised axis type to its own pair of fields.
                                ProcessAux(item);
                            });

                    if (gaS53Q8PkS != null)
                        if (gaS53Q8PkS.Axes != null)
                            Parallel.ForEach(gaS53Q8PkS.Axes, item =>
                            {
                                // Only the D1 and D2 axes of this object are shown. Any other axis
                                // types are ignored.
                                ProcessAuxGripper(item);
                            });
                    // A failure in the UI update is logged and the loop keeps going. A failure
                    // while reading axes ends the loop through the outer catch.
                    try
                    {
                        //实时更新状态
                        this.Dispatcher.Invoke(() => { this.OutputEventInfoWatch(); });
                    }
                    catch (Exception ex)
                    {
                        PrintEvenLogInfo($@"HardEventInfoWatch->{ex.Message}");
                    }

                    // Dispatcher.Invoke is synchronous, so each pass waits for the UI update and
                    // then pauses 100 ms, which gives at most about ten refreshes a second.
                    Thread.Sleep(100);
                }
            }
            catch (Exception ex)
            {
                PrintEvenLogInfo($@"HardEventInfoWatch->{ex.Message}");
            }
        }
        /// <summary>
        /// 滚动驱动设备内否滚动返回值
        /// </summary>
        /// <param name="obj"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessAux(HXAxis obj)
        {
            // The switch matches on the enum name as a string. An unlisted type hits default and
            // leaves every field unchanged.
            string condition = obj.Type.ToString();

            switch(condition)
            {
                // X has a single field, which both head views display.
                case "EMotor_X":
                    AxisPosX = obj.Mpos;
                    AxisIsMoveX = obj.IsMoving;
                    break;
                case "EMotor_Y":
                    AxisPosY1 = obj.Mpos;
                    AxisIsMoveY1 = obj.IsMoving;
                    break;
                case "EMotor_Z":
                    AxisPosZ1 = obj.Mpos;
                    AxisIsMoveZ1 = obj.IsMoving;
                    break;

                case "EMotor_S":
                    AxisPosS1 = obj.Mpos;
                    AxisIsMoveS1 = obj.IsMoving;
                    break;

                // A, B and C fill the second set of fields (Y2, Z2, S2), which is shown when the
                // head selection is not index 0.
                case "EMotor_A":
                    AxisPosY2 = obj.Mpos;
                    AxisIsMoveY2 = obj.IsMoving;
                    break;
                case "EMotor_B":
                    AxisPosZ2 = obj.Mpos;
                    AxisIsMoveZ2 = obj.IsMoving;
                    break;

                case "EMotor_C":
                    AxisPosS2 = obj.Mpos;
                    AxisIsMoveS2 = obj.IsMoving;
                    break;

                // D3 and D4 are read from BGj5Yhub6n, not from the gripper object, and fill the
                // gripper up/down and forward/back readouts.
                case "EMotor_D3":
                    AxisPosGrabUD = obj.Mpos;
                    AxisIsMoveGrabUD = obj.IsMoving;
                    break;
                case "EMotor_D4":
                    AxisPosGrabFB = obj.Mpos;
                    AxisIsMoveGrabFB = obj.IsMoving;
                    break;

                default:
                    return;
            }

        }
        /// <summary>
        /// 滚动驱动夹爪返回值
        /// </summary>
        /// <param name="obj"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessAuxGripper(HXAxis obj)
        {
            // Same string match as ProcessAux, applied to the gripper object's axes.
            string condition = obj.Type.ToString();

            switch (condition)
            {
                case "EMotor_D2":
                    AxisPosGrab = obj.Mpos;
                    AxisIsMoveGrab = obj.IsMoving;
                    break;
                case "EMotor_D1":
                    AxisPosGrabRotate = obj.Mpos;
                    AxisIsMoveGrabRotate = obj.IsMoving;
                    break;
                default:
                    return;
            }

        }
        //输出状态//部件i/o
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OutputEventInfoWatch()
        {
            // The connection status is whatever MethodAction.Instance.ToString() returns.
            tbConnectStatus.Text = MethodAction.Instance.ToString();

            // The first head (index 0) shows the Y1/Z1/S1 set; every other index, including -1
            // when nothing is selected, shows the Y2/Z2/S2 set. X is shared by both heads.
            if (head.SelectedIndex.ToString() == "0")
            {
                // "N2" gives two decimals with culture group separators, so 1234.5 is shown as
                // "1,234.50" under an English culture.
                tbXCurPos.Text = this.AxisPosX.ToString("N2");
                tbYCurPos.Text = AxisPosY1.ToString("N2");
                tbZCurPos.Text = AxisPosZ1.ToString("N2");
                tbDCurPos.Text = this.AxisPosS1.ToString("N2");
                tbXMoveStatus.Text = AxisIsMoveX ? "是" : "否";
                tbYMoveStatus.Text = AxisIsMoveY1 ? "是" : "否";
                tbZMoveStatus.Text = AxisIsMoveZ1 ? "是" : "否";
                tbDMoveStatus.Text = AxisIsMoveS1 ? "是" : "否";
            }
            else
            {
                tbXCurPos.Text = this.AxisPosX.ToString("N2");
                tbYCurPos.Text = this.AxisPosY2.ToString("N2");
                tbZCurPos.Text = AxisPosZ2.ToString("N2");
                tbDCurPos.Text = this.AxisPosS2.ToString("N2");
                tbXMoveStatus.Text = AxisIsMoveX ? "是" : "否";
                tbYMoveStatus.Text = AxisIsMoveY2 ? "是" : "否";
                tbZMoveStatus.Text = AxisIsMoveZ2 ? "是" : "否";
                tbDMoveStatus.Text = AxisIsMoveS2 ? "是" : "否";
            }

            // The gripper readouts are updated whatever head is selected.
            tbGrabCurPos.Text = this.AxisPosGrab.ToString("N2");

            tbGrabYCurPos.Text = AxisPosGrabFB.ToString("N2");
            tbGrabZCurPos.Text = AxisPosGrabUD.ToString("N2");
            tbGrabRCurPos.Text = AxisPosGrabRotate.ToString("N2");
        }

        #endregion

        #region 夹爪复位
        /// <summary>
        /// 夹爪旋转电机复位
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool GrabRotateReset()
        {
            // Homes EMotor_D1 through HomeParam with fixed arguments 0, 100, 30f and 60, and
            // returns the driver's bool result.
            return this.gaS53Q8PkS.HomeParam(AxisType.EMotor_D1.ToString(), 0, 100, 30f, 60);
        }
        /// <summary>
        /// 夹爪滚动复位
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool GrabCamReset()
        {
            // Like GrabRotateReset, but the second argument is EMotor_D0's Mpos read at call time,
            // and 100f replaces 30f.
            return this.gaS53Q8PkS.HomeParam(AxisType.EMotor_D1.ToString(),
                 this.gaS53Q8PkS.GetAxis(AxisType.EMotor_D0.ToString()).Mpos,
                100, 100f, 60);
        }
        /// <summary>
        /// 电机滚动复位
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool GrabRotateAngleReset()
        {
            // Sends EMotor_D1 through MoveAbsAutoHm with a fixed 0 as the second argument.
            return this.gaS53Q8PkS.MoveAbsAutoHm(AxisType.EMotor_D1.ToString(), 0, 100, 0, 60);
        }
        /// <summary>
        /// 夹爪复位
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool GrabCamAngleReset()
        {
            // Same call as GrabRotateAngleReset, but the second argument is EMotor_D0's current
            // Mpos.
            return this.gaS53Q8PkS.MoveAbsAutoHm(AxisType.EMotor_D1.ToString(),
                this.gaS53Q8PkS.GetAxis(AxisType.EMotor_D0.ToString()).Mpos,
                100, 0f, 60);
        }
        #endregion

        #region 单步调试
        /// <summary>
        /// 单步运行
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool StepRunning(Common.PositionCoord param)
        {
            // Both selections are zero-based, while NumberCH and the step label are one-based. Arm
            // index 0 and plate index 2 match NumberCH 1 and "Step3". With nothing selected, index
            // -1 gives 0 and "Step0".
            return param.NumberCH == idArmComboBox.SelectedIndex + 1 &&
                             param.stepId == "Step" + (listviewPlate.SelectedIndex + 1);
        }
        /// <summary>
        /// 抓
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool StepRunningGriped(Common.PositionCoord param)
        {
            // Adds a match on ArearVortex, which is compared directly with cmbArea's zero-based
            // index and has no +1 offset.
            return param.NumberCH == idArmComboBox.SelectedIndex + 1 &&
                             param.stepId == "Step" + (listviewPlate.SelectedIndex + 1) &&
                             ((param.ArearVortex == cmbArea.SelectedIndex));
        }
        /// <summary>
        /// 放
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool StepRunnngPlaced(Common.PositionCoord param)
        {
            // Same condition as StepRunningGriped: arm, step and area must all match.
            return param.NumberCH == idArmComboBox.SelectedIndex + 1 &&
                             param.stepId == "Step" + (listviewPlate.SelectedIndex + 1) &&
                             ((param.ArearVortex == cmbArea.SelectedIndex));
        }
        /// <summary>
        /// 旋涡复位
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetVortex(string mpos)
        {
            // Passes mpos with fixed arguments 20, 0 and 0 to BGj5Yhub6n.MoveAbs. Any result is
            // discarded, so a failed move is not reported here.
            this.BGj5Yhub6n.MoveAbs(mpos, 20, 0, 0);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsRunStepRegisterPos(Common.PositionCoord param)
        {
            // Same arm and step test as StepRunning, with no area check.
            return param.NumberCH == idArmComboBox.SelectedIndex + 1 &&
                  param.stepId == "Step" + (listviewPlate.SelectedIndex + 1);
        }

        #endregion
    }
}
