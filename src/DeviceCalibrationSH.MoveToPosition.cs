/*
 * Moves a motion device to one of four calibration points typed into the form and reports each
 * outcome through DandDMessage. AsyncDeviceCalibration reads the X/Y/Z/R text of the chosen point,
 * validates and parses it, sets IsRun, then branches on the arm picked in idArmComboBox. Index 0
 * clears the common Z axis and, for large X targets, the gripper, before moving angle, X/Y and Z
 * axes. Any other index drives axis set 1 through a Z limit, the effector, X/Y and Z moves, and a
 * final cylinder step. A failed step ends the sequence, and motion helpers run through
 * Task.Factory.StartNew while the UI thread awaits them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLibrary;
using PropertyChanged;

namespace DriverTest.UIView
{
    /// <summary>
    ///  用户控件(标定)
    /// </summary>
    public partial class DeviceCalibrationSH : UserControl
    {
        /// <summary>
        /// 标定
        /// </summary>
        private async void AsyncDeviceCalibration()
        {
            // IsRun acts as a busy flag; this return happens before the try, so the finally below
            // does not clear the flag of a run that is still going.
            if (IsRun)
            {
                DandDMessage("程序运行中,请先退出程序!");
                return;
            }

            try
            {
                // isChooseFourPoints records which point was picked, from 1 to 4; when no radio
                // button is checked it stays 0 and all four strings stay empty.
                int isChooseFourPoints = 0;
                float posX = 0f;
                float posY = 0f;
                float posZ = 0f;
                float posR = 0f;
                string x = "";
                string y = "";
                string z = "";
                string r = "";
                // Only the first checked radio button is used, tested in order from point 1 to
                // point 4.
                if (rbPos1.IsChecked == true)
                {
                    isChooseFourPoints = 1;
                    x = tbXMovePos1.Text;
                    y = tbYMovePos1.Text;
                    z = tbZMovePos1.Text;
                    r = tbRMovePos1.Text;
                }
                else if (rbPos2.IsChecked == true)
                {
                    isChooseFourPoints = 2;
                    x = tbXMovePos2.Text;
                    y = tbYMovePos2.Text;
                    z = tbZMovePos2.Text;
                    r = tbRMovePos2.Text;
                }
                else if (rbPos3.IsChecked == true)
                {
                    isChooseFourPoints = 3;
                    x = tbXMovePos3.Text;
                    y = tbYMovePos3.Text;
                    z = tbZMovePos3.Text;
                    r = tbRMovePos3.Text;
                }
                else if (rbPos4.IsChecked == true)
                {
                    isChooseFourPoints = 4;
                    x = tbXMovePos4.Text;
                    y = tbYMovePos4.Text;
                    z = tbZMovePos4.Text;
                    r = tbRMovePos4.Text;
                }

                // Emptiness is checked before parsing so each axis gets its own message; with no
                // point chosen, the X message is the one shown.
                if (string.IsNullOrEmpty(x))
                {
                    DandDMessage("X轴移动坐标为空!");
                    return;
                }

                if (string.IsNullOrEmpty(y))
                {
                    DandDMessage("Y轴移动坐标为空!");
                    return;
                }

                if (string.IsNullOrEmpty(z))
                {
                    DandDMessage("Z轴移动坐标为空!");
                    return;
                }

                // An R value is required only for arm index 2; for other arms an empty R is
                // accepted.
                if (idArmComboBox.SelectedIndex == 2)
                {
                    if (string.IsNullOrEmpty(r))
                    {
                        DandDMessage("R轴移动坐标为空!");
                        return;
                    }
                }

                // Text that fails to parse stops the move; an empty R leaves posR at 0.
                if (!float.TryParse(x, out posX) || !float.TryParse(y, out posY) || !float.TryParse(z, out posZ)
                    || (!float.TryParse(r, out posR) && !string.IsNullOrEmpty(r)))
                {
                    DandDMessage("移动坐标格式错误!");
                    return;
                }

                // IsRun is set only after validation, so input errors return before the control is
                // marked busy.
                bool isOk = false;
                IsRun = true;

                // SelectedIndex 0, or -1 when nothing is selected, takes the single-arm path;
                // GetAxisSet receives SelectedIndex + 1, so index 0 uses axis set 1.
                if (idArmComboBox.SelectedIndex < 1)
                {
                    AxisSet curAxisSet = (AxisSet)aoGpYJuEsY.GetAxisSet(idArmComboBox.SelectedIndex + 1);
                    if (curAxisSet == null)
                    {
                        DandDMessage("抓放构不确定!");
                        return;
                    }

                    // First throws when no axis has the effector's name; that exception reaches
                    // the catch below and is shown as a calibration failure.
                    HXAxis effectorAxis = qWip3wMEKt.Axes.First(U => U.Name == curAxisSet.EffectorName);
                    float effectorPos = effectorAxis.GetBasePos();

                    //先复位公共轴
                    float commonZPos = aoGpYJuEsY.Axes.First(U => U.Name == curAxisSet.CommonZAxisName).GetBasePos();
                    // Because commonZPos must also be positive, this amounts to commonZPos > 0.01:
                    // a reading of 0.005 is left alone, 5.0 is driven back to 0, and negative
                    // readings are not moved.
                    if (commonZPos > 0 && Math.Abs(commonZPos) > 0.01)
                    {
                        isOk = RunBySpeed(aoGpYJuEsY, curAxisSet.CommonZAxisName, 0f, 100, true, 60);
                        if (!isOk)
                        {
                            DandDMessage("Z轴复位失败！");
                            return;
                        }
                    }

                    float rotatePos = aoGpYJuEsY.Axes.First(U => U.Name == curAxisSet.RZAxisName).GetBasePos();
                    HXGripper gripper = (HXGripper)qWip3wMEKt.GetGripper(curAxisSet.EffectorName);

                    // The gripper is cleared and reset only when the X target exceeds the
                    // gripper's GetUnitLengthFromMotor value; smaller X targets go straight to the
                    // angle and X/Y moves.
                    if (posX > gripper.GetUnitLengthFromMotor())
                    {
                        // The held-object step runs only when the check call succeeds and reports
                        // an object; a failed check continues to the rotation reset without a
                        // message.
                        isOk = qWip3wMEKt.CheckObjectInHand(curAxisSet.EffectorName, false, out bool hasObject, true);
                        //是否有料
                        if (isOk && hasObject)
                        {
                            //取出夹爪上的料
                            HXAxis getGripAxis = qWip3wMEKt.Axes.First(F => F.Name.Contains(curAxisSet.EffectorName));
                            if (Math.Abs(getGripAxis.GetBasePos()) > 0.1)
                            {
                                isOk = RunBySpeedAndLag(qWip3wMEKt, curAxisSet.EffectorName, 0f, 100, 30f, 10);
                                if (!isOk)
                                {
                                    DandDMessage("夹爪取料失败！");
                                    return;
                                }
                            }
                        }

                        // Rotation is reset only when it differs from the gripper's rotate reset
                        // position by more than 0.01; the effector reset below uses a wider 0.1
                        // tolerance.
                        if (Math.Abs(rotatePos - gripper.GetRotateResetPos()) > 0.01)
                        {
                            isOk = RunBySpeed(aoGpYJuEsY, curAxisSet.RZAxisName, gripper.GetRotateResetPos(), 100, true, 60);
                            if (!isOk)
                            {
                                DandDMessage("夹爪平移失败！");
                                return;
                            }
                        }
                        //夹爪复位
                        if (Math.Abs(effectorPos - gripper.GetResetPos()) > 0.1)
                        {
                            isOk = RunBySpeedAndLag(qWip3wMEKt, curAxisSet.EffectorName, gripper.GetResetPos(), 100, 0f, 60);
                            if (!isOk)
                            {
                                DandDMessage("夹爪复位失败！");
                                return;
                            }
                        }
                    }

                    // Each axis name of the set is resolved on aoGpYJuEsY; the angle move runs
                    // only if at least one is an RAxis, and it uses posR, which is 0 when R was
                    // left empty.
                    List<HXAxis> axes = curAxisSet.ToAxisNameList().Select(o => aoGpYJuEsY.AxisSafeFind(o)).ToList();
                    List<HXAxis> rAxes = axes.FindAll(o => o.Type == HXAxisType.RAxis);
                    if (rAxes.Count > 0)
                    {
                        // The helper runs on a worker thread through StartNew; the await returns
                        // to the UI thread, where DandDMessage and the control reads below run.
                        isOk = await Task.Factory.StartNew(() =>
                        {
                            return TaskRunByDirForAng(curAxisSet.ToAxisNameArray(), posR);
                        });
                        if (!isOk)
                        {
                            DandDMessage("有角度轴复位失败！");
                            return;
                        }
                    }
                    isOk = await Task.Factory.StartNew(() =>
                     {
                         return TaskRunNotSafeArea(curAxisSet.ToAxisNameArray(), posX, posY);
                     });

                    if (!isOk)
                    {
                        DandDMessage("X Y轴移动" + ((isOk) ? "完成" : "失败"));
                        return;
                    }

                    //移动固定高度
                    OqcpK8h2XZ.CheckSafeMoveZ(new string[] { curAxisSet.ZAxisNames[this.channel.SelectedIndex] }, new float[] { posZ }, out bool cancel, out List<int> cancelAxes, out bool isChangeOther, out DriverManager.TipsComp device);

                    // CheckSafeMoveZ is given only the Z axis chosen by channel.SelectedIndex;
                    // when it sets cancel, that axis moves alone through the returned device at
                    // speed 50, and when it sets isChangeOther, TaskRunByDirForAxisName runs over
                    // the whole set.
                    if (cancel)
                    {
                        //单独执行Z轴
                        int channelIndex = this.channel.SelectedIndex;
                        Func<bool> func = () =>
                        {
                            //获取对应抓放构的Z轴
                            HXAxis ar = device.AxisSafeFind(curAxisSet.ZAxisNames[channelIndex]);
                            device.SetAxisParams(ar, SetMoveParam.Speed, 50);
                            var b = device.RunToCoordAxis(ar, posZ, false).ChkOK();
                            return b;

                        };
                        isOk = await Task.Factory.StartNew(func);
                    }
                    else if (isChangeOther)
                    {
                        isOk = await Task.Factory.StartNew(() =>
                        {
                            return TaskRunByDirForAxisName(curAxisSet.ToAxisNameArray());
                        });
                    }
                    // When neither flag was set, no Z move is made and isOk still holds the
                    // successful X/Y result.
                    DandDMessage("标定" + ((isOk) ? "完成" : "失败"));
                }
                else
                {
                    // Any other arm index uses the fixed axis sets 1 and 2; both must exist,
                    // though the moves below drive only set 1.
                    AxisSet axisSet = (AxisSet)aoGpYJuEsY.GetAxisSet(1);
                    if (axisSet == null)
                    {
                        DandDMessage("抓放构不确定!");
                        return;
                    }
                    AxisSet putAxisSet = (AxisSet)aoGpYJuEsY.GetAxisSet(2);
                    if (putAxisSet == null)
                    {
                        DandDMessage("抓放构不确定!");
                        return;
                    }

                    List<HXAxis> axes = axisSet.ToAxisNameList().Select(o => aoGpYJuEsY.AxisSafeFind(o)).ToList();
                    List<HXAxis> rAxes = axes.FindAll(o => o.Type == HXAxisType.RAxis);
                    // As in the single-arm path, angle axes are moved to posR first when set 1 has
                    // any.
                    if (rAxes.Count > 0)
                    {
                        isOk = await Task.Factory.StartNew(() =>
                        {
                            return TaskRunByDirForAng(axisSet.ToAxisNameArray(), posR);
                        });
                        if (!isOk)
                        {
                            DandDMessage("有角度轴复位失败！");
                            return;
                        }
                    }

                    HXAxis commomZ = aoGpYJuEsY.Axes.First(U => axisSet.CommonZAxisName == U.Name);
                    float commonZPos = commomZ.GetBasePos();
                    float zLimit = commomZ.GetUnitLengthFromMotor();

                    // The common Z is only lowered, never raised: it moves to zLimit at speed 300
                    // when it sits above it by more than 0.01. With zLimit 10, a reading of 10.005
                    // stays and 12 moves to 10.
                    if (commonZPos > zLimit && Math.Abs(commonZPos - zLimit) > 0.01)
                    {
                        isOk = await Task.Factory.StartNew(() =>
                        {
                            return TaskRunBySpeed(new string[] { axisSet.CommonZAxisName }, zLimit, 300);
                        });
                        if (!isOk)
                        {
                            DandDMessage("Z轴复位失败！");
                            return;
                        }
                    }

                    //取料
                    if (chkIsGrabHold.IsChecked != true)
                    {
                        HXAxis hxaxis = qWip3wMEKt.Axes.First(U => U.Name == axisSet.EffectorName);
                        float getI = hxaxis.GetBasePos();
                        // Points 1 and 2 drive the effector to its GetUnitLengthFromMotor value,
                        // points 3 and 4 to its reset position; with point 3, a reset position of
                        // 0 and a reading of 5, it moves to 0.
                        float i_p = (isChooseFourPoints == 1 || isChooseFourPoints == 2) ? hxaxis.GetUnitLengthFromMotor() : hxaxis.GetResetPos();
                        if (Math.Abs(getI - i_p) > .01)
                        {
                            isOk = await Task.Factory.StartNew(() =>
                            {
                                return TaskRunBySpeed(new string[] { axisSet.EffectorName }, i_p, 300);
                            });
                            if (!isOk)
                            {
                                DandDMessage("抓手回复异常");
                                return;
                            }
                        }

                    }

                    //托盘放料
                    if (listviewPlate.SelectedIndex == 36)
                    {
                        isOk = await Task.Factory.StartNew(() =>
                        {
                            return TaskRunNotSafeArea(axisSet.ToAxisNameArray(), posX, posY);
                        });
                        if (!isOk)
                        {
                            DandDMessage("标定位置定位失败!");
                            return;
                        }

                        isOk = await Task.Factory.StartNew(() =>
                        {
                            return TaskRunBySpeed(axisSet.ZAxisNames, posZ, 300);
                        });
                        if (!isOk)
                        {
                            DandDMessage("托盘上空50mm失败!");
                            return;
                        }
                    }
                    else
                    {
                        //移动到Z轴
                        isOk = await Task.Factory.StartNew(() =>
                        {
                            return TaskRunBySpeed(axisSet.ZAxisNames, posZ, 300);
                        });
                        if (!isOk)
                        {
                            DandDMessage("托盘上空50mm失败!");
                            return;
                        }

                        isOk = await Task.Factory.StartNew(() =>
                        {
                            return TaskRunNotSafeArea(axisSet.ToAxisNameArray(), posX, posY);
                        });
                        if (!isOk)
                        {
                            DandDMessage("标定位置定位失败!");
                            return;
                        }
                    }

                    //针气抬起
                    isOk = await Task.Factory.StartNew(() =>
                    {
                        // The cylinder call with true is the last step and runs only after both
                        // the Z and X/Y moves succeeded.
                        return TaskCtrlLpushCylinder(true);
                    });
                    if (!isOk)
                    {
                        DandDMessage("针气抬起失败!");
                        return;
                    }

                    DandDMessage("标定" + ((isOk) ? "完成" : "失败"));
                }
            }
            catch (Exception ex)
            {
                // Exceptions from any step, such as a name not found by First, are shown here with
                // their message appended.
                DandDMessage("标定失败!" + ex.Message);
            }
            finally
            {
                // Clears the busy flag on every exit path, including the early returns and any
                // exception.
                IsRun = false;
            }
        }

    }
  
}
