/*
 * Runs one calibration move for this view. It reads the target X, Y, Z and R of the checked
 * position radio button, checks and parses them, then drives the main and gripper drivers through
 * a model-specific series of clearing moves before the final insert move. The arm combo box and
 * MethodAction.Instance.ModelSelect together choose between a path on one axis set and a combined
 * path on axis sets 1 and 2. Each clearing move runs only when the axis is away from its target,
 * and a failed step shows a message and ends the run. BtnMoveClick blocks a second run until the
 * finally block clears it.
 */
using DriverLib;
using DriverLib.Engine;
using DriverLibrary;
using MahApps.Metro.Controls;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibration.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibration : UserControl
    {
        #region 方法

        /// <summary>
        /// 移动校准
        /// </summary>
        async Task move_click()
        {
            // BtnMoveClick is true while another call is between setting it and its finally block.
            // This return sits outside the try, so the running call keeps ownership of the flag
            // and clears it itself.
            if (BtnMoveClick)
            {
                ShowMessageBoxs("轴组安全回路已启动!");
                return;
            }

            try
            {
                // mPos records which of the four positions was chosen. It matters again only on
                // the combined path, where it picks the Z target for the gripper alignment.
                int mPos = 0;
                float mX = 0.0f;
                float mY = 0.0f;
                float mZ = 0.0f;
                float mR = 0.0f;
                string tbX = "";
                string tby = "";
                string tbZ = "";
                string tbZR = "";

                // Only the first checked radio button is used. If none is checked, mPos stays 0
                // and the four texts stay at their initial values.
                if (rbPos1.IsChecked == true)
                {
                    mPos = 1;
                    tbX = tbXMovePos1.R_Value();
                    tby = tbYMovePos1.R_Value();
                    tbZ = tbZMovePos1.R_Value();
                    tbZR = tbRMovePos1.R_Value();
                }
                else if (rbPos2.IsChecked == true)
                {
                    mPos = 2;
                    tbX = tbXMovePos2.R_Value();
                    tby = tbYMovePos2.R_Value();
                    tbZ = tbZMovePos2.R_Value();
                    tbZR = tbRMovePos2.R_Value();
                }
                else if (rbPos3.IsChecked == true)
                {
                    mPos = 3;
                    tbX = tbXMovePos3.R_Value();
                    tby = tbYMovePos3.R_Value();
                    tbZ = tbZMovePos3.R_Value();
                    tbZR = tbRMovePos3.R_Value();
                }
                else if (rbPos4.IsChecked == true)
                {
                    mPos = 4;
                    tbX = tbXMovePos4.R_Value();
                    tby = tbYMovePos4.R_Value();
                    tbZ = tbZMovePos4.R_Value();
                    tbZR = tbRMovePos4.R_Value();
                }

                if (tbX.IsEmpty())
                {
                    ShowMessageBoxs("缺少X轴位置数值");
                    return;
                }
                if (tby.IsEmpty())
                {
                    ShowMessageBoxs("缺少Y轴位置数值");
                    return;
                }
                if (tbZ.IsEmpty())
                {
                    ShowMessageBoxs("缺少Z轴位置数值");
                    return;
                }
                // R is required only when the arm value is 2. For other arms an empty R passes
                // here and is left at 0 after parsing.
                if (idArmComboBox.Value() == 2 && tbZR.IsEmpty())
                {
                    ShowMessageBoxs("缺少R轴位置数值");
                    return;
                }

                // Text that does not parse is rejected before any move; an R left empty (allowed
                // above for arms other than 2) stays 0.
                if (!float.TryParse(tbX, out mX) || !float.TryParse(tby, out mY) || !float.TryParse(tbZ, out mZ)
                    || (!tbZR.IsEmpty() && !float.TryParse(tbZR, out mR)))
                {
                    ShowMessageBoxs("位置数值格式错误");
                    return;
                }

                bool result = false;
                // The flag is set only after input checks pass. The finally block clears it on
                // every exit from the try, including the early returns above.
                BtnMoveClick = true;
                // For models other than HS, YSU, TongDao, Robot and JSU, arm values 0 and 1 take this
                // single-axis-set path. For those five models only arm 0 does. Any higher value
                // goes to the combined path below, which uses axis sets 1 and 2.
                if (idArmComboBox.Value() < (MethodAction.Instance.ModelSelect != ModelType.HS && MethodAction.Instance.ModelSelect != ModelType.YSU && MethodAction.Instance.ModelSelect != ModelType.TongDao && MethodAction.Instance.ModelSelect != ModelType.Robot && MethodAction.Instance.ModelSelect != ModelType.JSU ? 2 : 1))
                {
                    // Axis set numbers start at 1, so arm value 0 uses set 1 and arm value 1 uses
                    // set 2. For example, with ModelSelect equal to Robot and arm 1, the threshold
                    // is 1 and 1 < 1 is false, so the call goes to the combined branch instead.
                    AxisSet axisSet = mainDriver.GetAxisSet(idArmComboBox.Value() + 1);
                    if (axisSet == null)
                    {
                        ShowMessageBoxs("校准失败!找不到对用轴组");
                        return;
                    }

                    if (MethodAction.Instance.ModelSelect == ModelType.Robot || MethodAction.Instance.ModelSelect == ModelType.JSU)
                    {
                        // First throws when no main-driver axis has this origin, and the catch
                        // below turns that into a failure message. The two-part test amounts to
                        // position > 0.01: Z at 0.005 or at any negative value is left as is,
                        // while Z at 0.5 is sent to 0.
                        float axisPos = mainDriver.Axes.First(w => w.Origin == axisSet.ZAxis).Position;
                        if (axisPos > 0 && Math.Abs(axisPos) > 0.01)
                        {
                            // This move runs synchronously on the calling thread, unlike the
                            // awaited StartNew moves further on.
                            result = SyncMoveAbs(mainDriver, axisSet.ZAxis, 0, 100, true);
                            if (!result)
                            {
                                ShowMessageBoxs("校准失败!Z轴归零失败");
                                return;
                            }
                        }
                    }
                    else if (MethodAction.Instance.ModelSelect == ModelType.YSU || MethodAction.Instance.ModelSelect == ModelType.HS || MethodAction.Instance.ModelSelect == ModelType.TongDao)
                    {
                        // The gripper and X positions are read once, here and below, before the Z
                        // move. The later comparisons use these saved values and do not re-read
                        // them after the moves.
                        HXAxis hXAxisGripper = gripperDriver.Axes.First(w => w.Origin == axisSet.Gripper);
                        float hXAxisGripperPos = hXAxisGripper.Position;
                        float hXAxisZPos = mainDriver.Axes.First(w => w.Origin == axisSet.ZAxis).Position;

                        if (hXAxisZPos > 0 && Math.Abs(hXAxisZPos) > 0.01)
                        {
                            result = SyncMoveAbs(mainDriver, axisSet.ZAxis, 0, 100, true);
                            if (!result)
                            {
                                ShowMessageBoxs("校准失败!Z轴归零失败");
                                return;
                            }
                        }

                        float hXAxisXPos = mainDriver.Axes.First(w => w.Origin == axisSet.XAxis).Position;

                        HXGripper gripper = gripperDriver.Grippers[axisSet.Gripper];
                        // A target X beyond the gripper's MaxStroke needs the gripper cleared
                        // first. If an object is reported in hand and the rotate axis is more than
                        // 0.1 from 0, the gripper goes to 0. Then X goes to LowerStroke and the
                        // gripper opens to UpperStroke, each only when not already within
                        // tolerance.
                        if (mX > gripper.MaxStroke)
                        {
                            // If the check itself fails, result is false and the release step is
                            // skipped. The X and gripper moves below still run, and each one
                            // overwrites result.
                            result = gripperDriver.CheckObjectInHand(axisSet.Gripper, false, out bool haveObject, true);
                            if (result && haveObject)
                            {
                                HXAxis hXAxis = gripperDriver.Axes.First(w => w.Origin == axisSet.Rotate);
                                if (Math.Abs(hXAxis.Position) > 0.1)
                                {
                                    result = SyncMoveAbs(gripperDriver, axisSet.Gripper, 0, 100, 30, 10);
                                    if (!result)
                                    {
                                        ShowMessageBoxs("校准失败!放夹爪不到指定位置");
                                        return;
                                    }
                                }
                            }

                            if (Math.Abs(hXAxisXPos - gripper.LowerStroke) > 0.01)
                            {
                                result = SyncMoveAbs(mainDriver, axisSet.XAxis, gripper.LowerStroke, 100, true);
                                if (!result)
                                {
                                    ShowMessageBoxs("校准失败!到X指定位置失败");
                                    return;
                                }
                            }

                            // hXAxisGripperPos was read before the possible gripper move above, so
                            // this compares UpperStroke against the starting gripper position.
                            if (Math.Abs(hXAxisGripperPos - gripper.UpperStroke) > 0.1)
                            {
                                result = AsyncMoveTo(gripperDriver, axisSet.Gripper, gripper.UpperStroke, 100, 0);
                                if (!result)
                                {
                                    ShowMessageBoxs("校准失败!到Z指定位置失败");
                                    return;
                                }
                            }
                        }
                    }

                    // Once clearing is done, each model branch does its own pre-move and insert.
                    // HS and the default branch report the insert result directly and do not
                    // return early on failure.
                    if (MethodAction.Instance.ModelSelect == ModelType.HS)
                    {
                        float axisPosMainZ = mainDriver.Axes.First(w => w.Origin == axisSet.ZAxis).Position;
                        // For HS, the reference distance comes from the first entry of
                        // axisSet.Axes. Z is moved first only when it is more than 0.01 above that
                        // axis's HomeToLimitDistance.
                        HXAxis axisMainR = mainDriver.GetAxis(axisSet.Axes[0]);

                        if (axisPosMainZ > axisMainR.HomeToLimitDistance && Math.Abs(axisPosMainZ - axisMainR.HomeToLimitDistance) > 0.01)
                        {
                            // The lambda runs on a task and is awaited. With WPF's synchronization
                            // context, the code after await resumes on the calling thread, so the
                            // message box calls stay on it.
                            result = await Task<bool>.Factory.StartNew(() => { return MoveMainDeviceTurningAxisZOrR(axisSet, axisMainR); });
                            if (!result)
                            {
                                ShowMessageBoxs("校准失败!到预约位置失败");
                                return;
                            }
                        }

                        result = await Task<bool>.Factory.StartNew(() => { return InsertMainDeviceTurnning(axisSet, mX, mY, mZ, mR); });
                        ShowMessageBoxs($"校准{(result == false ? "失败" : "成功")}!");
                    }
                    else if (MethodAction.Instance.ModelSelect == ModelType.TongDao)
                    {
                        // Entries of axisSet.Axes that mainDriver.GetAxis cannot resolve come back
                        // null and are dropped. The X pre-move runs only if at least one axis
                        // resolves.
                        List<HXAxis> axisHXList = (from item in axisSet.Axes select mainDriver.GetAxis(item)).ToList();
                        List<HXAxis> axisHXHome = axisHXList.FindAll(delegate (HXAxis a) { return a != null; });
                        if (axisHXHome.Count() > 0)
                        {
                            result = await Task<bool>.Factory.StartNew(() => { return MoveHXDeviceTurningAxisX(axisSet); });
                            if (!result)
                            {
                                ShowMessageBoxs("校准失败!到预约位置失败");
                                return;
                            }
                        }

                        result = await Task<bool>.Factory.StartNew(() => { return InsertHXDeviceTurnning(axisSet, mX, mY, mZ, mR); });
                        if (!result)
                        {
                            ShowMessageBoxs($"插入{(result == false ? "失败" : "成功")}!");
                            return;
                        }

                        // CheckSafeMoveZ is given only the Z axis of the selected channel with
                        // target mZ. Its flags choose one of three outcomes: move that channel's
                        // Z, lift to safeZPos, or nothing. With neither flag set, result keeps the
                        // insert's true value and success is shown.
                        zNbWrYowfP.CheckSafeMoveZ(new string[] { axisSet.ZAxes[channel.Value()] }, new float[] { mZ }, out bool moveZ, out var moveAxes, out bool liftZ, out float safeZPos);
                        if (moveZ)
                        {
                            // The channel index is read into a local before StartNew, so the
                            // lambda gets a plain int and does not read the control from the
                            // task's thread.
                            int channelIndex = channel.Value();
                            result = await Task<bool>.Factory.StartNew(() => { return MoveHXDeviceChannelZ(axisSet, channelIndex); });
                        }
                        else if (liftZ)
                        {
                            result = await Task<bool>.Factory.StartNew(() => { return MoveHXDeviceSafeZ(axisSet, safeZPos); });
                        }

                        ShowMessageBoxs($"校准{(result == false ? "失败" : "成功")}!");
                    }
                    else
                    {
                        float axisPlateZPos = mainDriver.Axes.First(w => w.Origin == axisSet.ZAxis).Position;
                        // The default model compares Z with the HomeToLimitDistance of the set's
                        // Rotate axis. Z at or within 0.01 above that distance needs no pre-move.
                        HXAxis axisPlateR = mainDriver.GetAxis(axisSet.Rotate);

                        if (axisPlateZPos > axisPlateR.HomeToLimitDistance && Math.Abs(axisPlateZPos - axisPlateR.HomeToLimitDistance) > 0.01)
                        {
                            result = await Task<bool>.Factory.StartNew(() => { return MovePlateFourAxisZOrR(axisSet, axisPlateR); });
                            if (!result)
                            {
                                ShowMessageBoxs("校准失败!到预约位置失败");
                                return;
                            }
                        }

                        result = await Task<bool>.Factory.StartNew(() => { return InsertPlateFourAxis(axisSet, mX, mY, mZ, mR); });
                        ShowMessageBoxs($"校准{(result == false ? "失败" : "成功")}!");
                    }
                }
                else
                {
                    // The combined path always uses axis set 1 for the layer moves and axis set 2
                    // for the insert, whatever the arm value is. A missing set stops the run
                    // before any motion.
                    AxisSet layerAxis = mainDriver.GetAxisSet(1);
                    if (layerAxis == null)
                    {
                        ShowMessageBoxs("校准失败!找不到对用轴组");
                        return;
                    }
                    AxisSet insertAxis = mainDriver.GetAxisSet(2);
                    if (insertAxis == null)
                    {
                        ShowMessageBoxs("校准失败!找不到对用轴组");
                        return;
                    }

                    if (MethodAction.Instance.ModelSelect == ModelType.HS)
                    {
                        List<HXAxis> hXAxesList = (from item in layerAxis.Axes select mainDriver.GetAxis(item)).ToList();
                        List<HXAxis> hXAxesHome = hXAxesList.FindAll(delegate (HXAxis a) { return a != null; });
                        if (hXAxesHome.Count() > 0)
                        {
                            // All resolved layer axes are sent to the first axis's
                            // HomeToLimitDistance in one synchronous call. For example, with three
                            // axes and a first distance of 50, the target array is {50, 50, 50}.
                            result = mainDriver.MoveAbsSingleSync((from item in hXAxesHome select item.Origin), Enumerable.Repeat(hXAxesHome[0].HomeToLimitDistance, hXAxesHome.Count()).ToArray(), 100, true);
                            if (!result)
                            {
                                ShowMessageBoxs("校准失败!Y轴回到限位位置失败");
                                return;
                            }
                        }
                    }
                    else if (MethodAction.Instance.ModelSelect == ModelType.TongDao)
                    {
                        List<HXAxis> hXAxesList = (from item in layerAxis.Axes select mainDriver.GetAxis(item)).ToList();
                        List<HXAxis> hXAxesHome = hXAxesList.FindAll(delegate (HXAxis a) { return a != null; });
                        if (hXAxesHome.Count() > 0)
                        {
                            // TongDao hands the whole layer set to HomeAxesmultiMove on a task and
                            // does not do the per-axis checks of the branches below.
                            result = await Task<bool>.Factory.StartNew(() => { return HomeAxesmultiMove(layerAxis); });
                            if (!result)
                            {
                                ShowMessageBoxs("校准失败!到预约位置失败");
                                return;
                            }
                        }
                    }
                    else if (MethodAction.Instance.ModelSelect == ModelType.Robot || MethodAction.Instance.ModelSelect == ModelType.JSU)
                    {
                        // Robot and JSU clear only the layer X axis. The default branch below
                        // clears X and then Y, each only when above 0.01.
                        float hxAxisX = mainDriver.Axes.First(w => w.Origin == layerAxis.XAxis).Position;
                        if (hxAxisX > 0 && Math.Abs(hxAxisX) > 0.01)
                        {
                            result = await Task<bool>.Factory.StartNew(() => { return MoveAxesmultiMove(layerAxis.XAxis); });
                            if (!result)
                            {
                                ShowMessageBoxs("校准失败!Y轴回到限位位置失败");
                                return;
                            }
                        }
                    }
                    else
                    {
                        float hxAxisX = mainDriver.Axes.First(w => w.Origin == layerAxis.XAxis).Position;
                        if (hxAxisX > 0 && Math.Abs(hxAxisX) > 0.01)
                        {
                            result = await Task<bool>.Factory.StartNew(() => { return MoveAxesmultiMove(layerAxis.XAxis); });
                            if (!result)
                            {
                                ShowMessageBoxs("校准失败!Y轴回到限位位置失败");
                                return;
                            }
                        }

                        float hxAxisY = mainDriver.Axes.First(w => w.Origin == layerAxis.YAxis).Position;
                        if (hxAxisY > 0 && Math.Abs(hxAxisY) > 0.01)
                        {
                            result = await Task<bool>.Factory.StartNew(() => { return MoveAxesmultiMove(layerAxis.YAxis); });
                            if (!result)
                            {
                                ShowMessageBoxs("校准失败!Y轴归零失败");
                                return;
                            }
                        }
                    }

                    // After the model-specific step, every model on the combined path lowers layer
                    // Z to its HomeToLimitDistance when Z sits more than 0.01 above it.
                    HXAxis hxAxis = mainDriver.Axes.First(w => w.Origin == layerAxis.ZAxis);
                    float hXZ = hxAxis.Position;
                    float hXZValue = hxAxis.HomeToLimitDistance;

                    if (hXZ > hXZValue && Math.Abs(hXZ - hXZValue) > 0.01)
                    {
                        result = await Task<bool>.Factory.StartNew(() => { return MoveRobotAxesmultiMove(layerAxis, hXZValue); });
                        if (!result)
                        {
                            ShowMessageBoxs("校准失败!Z轴归零失败");
                            return;
                        }
                    }

                    // Unless grab-hold is checked, the Z axis with the layer Z origin is looked up
                    // on gripperDriver, not mainDriver, and aligned. Positions 1 and 2 target its
                    // HomeToLimitDistance. Any other mPos targets its UpperStroke.
                    if (chkIsGrabHold.IsChecked != true)
                    {
                        HXAxis hxAxisz = gripperDriver.Axes.First(w => w.Origin == layerAxis.ZAxis);
                        float hxPositionInHand = hxAxisz.Position;
                        float zPositionFixx = (mPos == 1 || mPos == 2) ? hxAxisz.HomeToLimitDistance : hxAxisz.UpperStroke;

                        if (Math.Abs(hxPositionInHand - zPositionFixx) > 0.01)
                        {
                            result = await Task<bool>.Factory.StartNew(() => { return MoveRobotZandGripper(layerAxis, zPositionFixx); });
                            if (!result)
                            {
                                ShowMessageBoxs("校准失败!Z对位失败");
                                return;
                            }
                        }
                    }

                    // The order of the two insert-set steps depends on the model and list value.
                    // TongDao with list value 36 runs MoveJSUJigsoDriver before InsertJSUDriver.
                    // Every other case runs InsertJSUDriver first and InsertJSUJigsoDriver after
                    // it.
                    if (MethodAction.Instance.ModelSelect == ModelType.TongDao && listviewPlate.Value() == 36)
                    {
                        result = await Task<bool>.Factory.StartNew(() => { return MoveJSUJigsoDriver(insertAxis); });
                        if (!result)
                        {
                            ShowMessageBoxs("校准失败!旋转归位失败");
                            return;
                        }
                        result = await Task<bool>.Factory.StartNew(() => { return InsertJSUDriver(insertAxis, mX, mY, mZ, mR); });
                        if (!result)
                        {
                            ShowMessageBoxs("校准失败!吹气放下失败");
                            return;
                        }
                    }
                    else
                    {
                        result = await Task<bool>.Factory.StartNew(() => { return InsertJSUDriver(insertAxis, mX, mY, mZ, mR); });
                        if (!result)
                        {
                            ShowMessageBoxs("校准失败!吹气放下失败");
                            return;
                        }
                        result = await Task<bool>.Factory.StartNew(() => { return InsertJSUJigsoDriver(insertAxis); });
                        if (!result)
                        {
                            ShowMessageBoxs("校准失败!旋转归位失败");
                            return;
                        }
                    }

                    // The final move gets both axis sets and all four parsed targets. It runs only
                    // after every earlier step has returned true.
                    result = await Task<bool>.Factory.StartNew(() => { return InsertmRobotMultiMove(layerAxis, insertAxis, mX, mY, mZ, mR); });
                    if (!result)
                    {
                        ShowMessageBoxs("校准失败!到指定位置失败");
                        return;
                    }

                    ShowMessageBoxs($"校准{(result == false ? "失败" : "成功")}!");
                }
            }
            catch (Exception err)
            {
                // Any exception from the steps above ends the run with its message shown. This
                // includes First finding no matching axis.
                ShowMessageBoxs($"校准失败!{err.Message}");
            }
            finally
            {
                // Runs on every exit from the try, so a failed or finished run allows the next
                // click.
                BtnMoveClick = false;
            }
        }
        #endregion
    }
}
