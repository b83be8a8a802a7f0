/*
 * Runs a three-pass gripper calibration from a button click and then writes the results. Each pass
 * opens the grip and moves the transport, loads a tip, and rotates to a point. It then records the
 * gripper coordinates into two dictionaries (grip points and tip-transfer points) and, if the
 * current rotation exceeds 10, runs the short-rail push-pin sequence under temporarily overridden
 * safe positions. Each pass ends by regripping and resetting the axes. After the passes, the
 * points are published to CPointList and CTransPointList, formatted, and written through
 * _deviceCalibration, and an optional X6Offset entry yields XOffset from live axis positions. If
 * the operator confirms, TestModeFlag is set in the axis XML, tips from the TipType list are
 * loaded and unloaded to announce Z spacing by voice, and the flag is rewritten.
 */
using DriverClass;
using DriverLib.Engine;
using DriverLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// X5部件校准
    /// </summary>
    public partial class DeviceCalibrationX5 : UserControl
    {
        /// <summary>
        /// The sender must be a Button, because its Tag later selects the rotation delta. Waits
        /// between steps mix awaited pool-thread tasks with fixed Thread.Sleep pauses, so the
        /// overall order of steps is strictly sequential.
        /// </summary>
        private async void CalibrationAxisPosition(object sender, RoutedEventArgs e)
        {
            // Keyed by pass index 0..2 and later published as CPointList. X comes from
            // AxisGrabUD.CurPos, but for passes 1 and 2 it is replaced by StationChannelX4.
            Dictionary<int, Point3D> posDic = new();
            // Uses the same keys as posDic and shares its X and Z, but Y comes from
            // YieldAxisGrabRotatetoPos instead of YieldStartAxisxPos. It is later published as
            // CTransPointList.
            Dictionary<int, Point3D> tipPosDic = new();
            // Runs three passes. Only pass 0 starts the guiding task and asks the operator to
            // confirm. Passes 1 and 2 rotate on channel 8 after a single-step wait.
            for (int index = 0; index < 3; index++)
            {
                // Builds an open-grip transport move from the text boxes. Convert.ToSingle throws
                // FormatException on non-numeric text, which ends the handler before any point is
                // stored.
                GripTransportMParam gripM = new GripTransportMParam();
                gripM.gripState = 0; //默认夹爪张开
                gripM.xAxisVal = Convert.ToSingle(XAxisTransport.Text);
                gripM.yAxisVal = 0.0f;
                gripM.zAxisVal = Convert.ToSingle(ZAxisTransport.Text);
                gripM.basezAxisVal = Convert.ToSingle(BaseZAxisTransport.Text);
                gripM.angleVal = Convert.ToSingle(AxisAngle.Text);
                gripM.squeezeVal = Convert.ToSingle(Squeeze.Text);
                gripM.spreadVal = Convert.ToSingle(Spread.Text);
                gripM.gripSpeed = Convert.ToSingle(GripSpeed.Text);
                // GripTransport runs on a pool thread and is awaited, so the tip load below starts
                // only after the transport call returns.
                await Task.Factory.StartNew(() => GripTransport(gripM, false));

                // Loads a tip on arm 2, with channel ids 1 and 5 placed in slots 0 and 4. Those
                // two slots take their Z from AxisZ1 and every other slot is 0.
                LoadTipsMParamWH loadTip = new LoadTipsMParamWH();
                loadTip.armId = 2;
                loadTip.channelCount = 1;
                loadTip.xAxisVal = Convert.ToSingle(XAxisTransport.Text);
                loadTip.yAxisVal = 0.0f;
                loadTip.zAxisVal = new float[] { Convert.ToSingle(AxisZ1.Text), 0f, 0f, 0f, Convert.ToSingle(AxisZ1.Text), 0f, 0f, 0f };
                loadTip.basezAxisVal = Convert.ToSingle(AxisZ1.Text);
                loadTip.channelCount = 1;
                loadTip.channelId = new int[] { 1, 0, 0, 0, 5, 0, 0, 0 };
                loadTip.loadModel = 1;
                await Task.Factory.StartNew(() => LoadingTips(loadTip, false));

                // The same point object is reused for RotatePoint later in the pass, with armId
                // switched to 1 and channelId set per pass.
                ChoiceMParamWH point = new ChoiceMParamWH();
                point.armId = 2;
                point.channelId = 1;
                point.xAxisVal = Convert.ToSingle(XAxisTransport.Text); // 左
                point.yAxisVal = 0.0f;
                point.zAxisVal = Convert.ToSingle(ZAxisTransport.Text); // 上下
                point.basezAxisVal = Convert.ToSingle(AxisZ1.Text);
                // This task is not awaited, so GuidingDevice (first pass only) runs alongside the
                // fixed 2000 ms pause that follows.
                Task.Run(() =>
                {
                    if (index == 0)
                        GuidingDevice(point);
                });

                // A fixed pause before the current positions are read into the dictionaries.
                Thread.Sleep(2000);
                #region 调节Gripper位置在45度角三个世界坐标值，角度修正及短轨延长线的夹爪位置
                {
                    //X
                    posDic.Add(index, new Point3D(0, 0, 0));
                    // Records the live AxisGrabUD position as X. Y and Z come from configured
                    // gripper values rather than from measured positions.
                    posDic[index].X = HXAxCore._config.CurrentAxisSet.AxisGrabUD.CurPos;
                    //Y
                    posDic[index].Y = HXAxCore._config.CurrentAxisSet.Gripper.YieldStartAxisxPos;
                    //Z
                    posDic[index].Z = HXAxCore._config.CurrentAxisSet.Gripper.YieldAxisYMovetoPos;

                    // The tip-transfer point is built from the same snapshot, so its X and Z match
                    // posDic at this moment.
                    tipPosDic.Add(index, new Point3D(0, 0, 0));
                    tipPosDic[index].X = HXAxCore._config.CurrentAxisSet.AxisGrabUD.CurPos;
                    tipPosDic[index].Y = HXAxCore._config.CurrentAxisSet.Gripper.YieldAxisGrabRotatetoPos;
                    tipPosDic[index].Z = HXAxCore._config.CurrentAxisSet.Gripper.YieldAxisYMovetoPos;

                    //旋转
                    if (index == 0)
                    {
                        // Pass 0 rotates on arm 1, channel 1, without the single-step wait used by
                        // the later passes.
                        point.armId = 1;
                        point.channelId = 1;
                        await Task.Factory.StartNew(() => RotatePoint(point));
                    }
                    else if (index == 1)
                    {
                        // Passes 1 and 2 overwrite the recorded grip X with StationChannelX4,
                        // while tipPosDic keeps the measured AxisGrabUD X.
                        posDic[index].X = HXAxCore._config.CurrentAxisSet.Gripper.StationChannelX4;
                        point.armId = 1;
                        point.channelId = 8;
                        FunIndexWait(WMStatusTypeEnum.SingleStep);
                        await Task.Factory.StartNew(() => RotatePoint(point));
                    }
                    else if (index == 2)
                    {
                        posDic[index].X = HXAxCore._config.CurrentAxisSet.Gripper.StationChannelX4;
                        point.armId = 1;
                        point.channelId = 8;
                        FunIndexWait(WMStatusTypeEnum.SingleStep);
                        await Task.Factory.StartNew(() => RotatePoint(point));
                    }

                    #region 20240327 按照流程图纠正校准的写法
                    // Moves the SetRotatePoint target to X=500, Y=100, then grips with value 5.5.
                    // The 1500 ms pause lets the grip settle before Z is raised.
                    HXAxCore._axesComp.MoveAbsSingleSync("SetRotatePoint", 500, 100, false);
                    HXAxCore._gripCompx5.Grip("SetRotatePoint", 1, 8, 5.5F, 1000);
                    Thread.Sleep(1500);
                    {
                        // 此时夹指针，X=500和Y=0位置防止撞机，先抬起Z到安全区
                        HXAxCore._axesComp.MoveAbsSingleSync("SetRotatePoint", 500, HXAxCore._config.CurrentAxisSet.Gripper.YieldAxisYMovetoPos, false, HXAxCore._config.CurrentAxisSet.Gripper.TransVel);
                        Thread.Sleep(100);
                        // Reads the rotation of axis set 1 as an absolute value, so negative
                        // angles count too. For example, -12 becomes 12 and enters the push-pin
                        // branch, while 8 skips it.
                        var curAngle = HXAxCore._axesComp.GetAxisSet(1).Gripper.CurRotate;
                        curAngle = Math.Abs(curAngle);
                        if (curAngle > 10)
                        {
                            // 移动到短轴换枪推针延长线上
                            HXAxCore._axesComp.MoveAbsSingleSync(HXAxCore._config.Arms[0].ShortChangeTarget, HXAxCore._config.CurrentAxisSet.Gripper.YieldStartAxisxPos, HXAxCore._config.CurrentAxisSet.Gripper.YieldAxisYMovetoPos, false);
#pragma warning disable CS8605 // 取消装箱可能为 null。
                            // The four axes of set 1 are fetched so that their SafePos and
                            // SafePos2 can be overridden for the push-pin moves and restored
                            // afterwards.
                            var ordVelX = (HXAxis)HXAxCore._axesComp.GetAxisSet(1).AxisGrabUD;
#pragma warning restore CS8605 // 取消装箱可能为 null。
                            var ordVelY = (HXAxis)HXAxCore._axesComp.GetAxisSet(1).AxisGrabFB;
                            var ordVelZ = (HXAxis)HXAxCore._axesComp.GetAxisSet(1).AxisChoiceChannelZ;
                            var ordVelS = (HXAxis)HXAxCore._axesComp.GetAxisSet(1).AxisChoiceChannelS;

                            // These saved values are written back once the push-pin sequence
                            // finishes, so the override applies only to the moves in between.
                            var oldVelx = ordVelX.SafePos;
                            var oldVelY = ordVelY.SafePos;
                            var oldVelZ = ordVelZ.SafePos;
                            var oldVelS = ordVelS.SafePos;

                            var oldVelx2 = ordVelX.SafePos2;
                            var oldVelY2 = ordVelY.SafePos2;
                            var oldVelZ2 = ordVelZ.SafePos2;
                            var oldVelS2 = ordVelS.SafePos2;

                            // X, Y and Z safe positions are set to the short-change coordinates.
                            // The rotation axis gets its own value on the following lines.
                            ordVelX.SafePos = HXAxCore._config.Arms[0].ShortChangeX;
                            ordVelY.SafePos = HXAxCore._config.Arms[0].ShortChangeY;
                            ordVelZ.SafePos = HXAxCore._config.Arms[0].ShortChangeZ;
                            // The delta is chosen by the button Tag: "0" gives 6.2, "-1" gives
                            // 8.4, "-4" gives 9.0, and any other value gives 0. A null Tag throws.
                            // For example, with RotateSafePosition 90 and Tag "-1", the S safe
                            // position becomes 98.4.
                            float theDelteAngle = (sender as Button).Tag.ToString().Equals("0") ? 6.2f : (sender as Button).Tag.ToString().Equals("-1") ? 8.4F : (sender as Button).Tag.ToString().Equals("-4") ? 9.0F : 0;
                            ordVelS.SafePos = HXAxCore._config.CurrentAxisSet.Gripper.RotateSafePosition + theDelteAngle;
                            ordVelX.SafePos2 = HXAxCore._config.Arms[0].ShortChangeX;
                            ordVelY.SafePos2 = HXAxCore._config.Arms[0].ShortChangeY;
                            ordVelZ.SafePos2 = HXAxCore._config.Arms[0].ShortChangeZ;
                            ordVelS.SafePos2 = HXAxCore._config.CurrentAxisSet.Gripper.RotateSafePosition + theDelteAngle;

                            #region 改动，推针用0000,558安全位置不执行
                            // The single-step wait comes before the short-change moves, and the
                            // DontWatch call below closes that section.
                            FunIndexWait(WMStatusTypeEnum.SingleStep);
                            HXAxCore._axesComp.MoveAbsSingleSync(HXAxCore._config.Arms[0].ShortChangeTarget, HXAxCore._config.Arms[0].ShortChangeX, HXAxCore._config.Arms[0].ShortChangeY, false);
                            HXAxCore._axesComp.MoveAbsSingleSync(HXAxCore._config.Arms[0].ShortChangeTarget, HXAxCore._config.Arms[0].ShortChangeX, HXAxCore._config.Arms[0].ShortChangeY, false);
                            HXAxCore._axesComp.MoveAbsSingleSync(HXAxCore._config.Arms[0].ShortChangeTarget, HXAxCore._config.Arms[0].ShortChangeX, HXAxCore._config.Arms[0].ShortChangeY, false);
                            HXAxCore._axesComp.MoveAbsSingleSync(HXAxCore._config.Arms[0].ShortChangeTarget, HXAxCore._config.Arms[0].ShortChangeX, HXAxCore._config.Arms[0].ShortChangeY, false);
                            HXAxCore._axesComp.MoveAbsSingleSync(HXAxCore._config.Arms[0].ShortChangeTarget, HXAxCore._config.Arms[0].ShortChangeX, HXAxCore._config.Arms[0].ShortChangeY, false);
                            // Rotation and the angle wait happen only when the machine type text
                            // does not end with the dual-station suffix. Otherwise the sequence
                            // goes straight to DontWatch.
                            if (!HXAxCore._appConfig.机械类型.EndsWith("双工位"))
                            {
                                //推针
                                HXAxCore._gripCompx5.Rotate("Gripper_Rotate_6", HXAxCore._config.Arms[0].ShortChangeTarget, HXAxCore._config.CurrentAxisSet.Gripper.RotateSafePosition + theDelteAngle, HXAxCore._config.CurrentAxisSet.Gripper.TransVel, HXAxCore._config.CurrentAxisSet.Gripper.StoratgeEffectorRev, false);
                                //等待角度在对应的值
                                do
                                {
                                    // Polls every 100 ms. Because the conditions are joined with
                                    // &&, the loop ends as soon as any one of axis sets 1, 3, 4, 6
                                    // or 8 is within 0.15 of the target angle.
                                    Thread.Sleep(100);
                                } while (Math.Abs(HXAxCore._axesComp.GetAxisSet(1).Gripper.CurRotate - (HXAxCore._config.CurrentAxisSet.Gripper.RotateSafePosition + theDelteAngle)) > 0.15F
                                    && Math.Abs(HXAxCore._axesComp.GetAxisSet(3).Gripper.CurRotate - (HXAxCore._config.CurrentAxisSet.Gripper.RotateSafePosition + theDelteAngle)) > 0.15F
                                    && Math.Abs(HXAxCore._axesComp.GetAxisSet(4).Gripper.CurRotate - (HXAxCore._config.CurrentAxisSet.Gripper.RotateSafePosition + theDelteAngle)) > 0.15F
                                    && Math.Abs(HXAxCore._axesComp.GetAxisSet(6).Gripper.CurRotate - (HXAxCore._config.CurrentAxisSet.Gripper.RotateSafePosition + theDelteAngle)) > 0.15F
                                    && Math.Abs(HXAxCore._axesComp.GetAxisSet(8).Gripper.CurRotate - (HXAxCore._config.CurrentAxisSet.Gripper.RotateSafePosition + theDelteAngle)) > 0.15F);
                            }
                            FunIndexWait(WMStatusTypeEnum.DontWatch);
                            #endregion
                            Thread.Sleep(1000);
                            // Restores the safe positions saved before the override, for all four
                            // axes and both SafePos fields.
                            ordVelX.SafePos = oldVelx;
                            ordVelY.SafePos = oldVelY;
                            ordVelZ.SafePos = oldVelZ;
                            ordVelS.SafePos = oldVelS;

                            ordVelX.SafePos2 = oldVelx2;
                            ordVelY.SafePos2 = oldVelY2;
                            ordVelZ.SafePos2 = oldVelZ2;
                            ordVelS.SafePos2 = oldVelS2;

                            // 夹指针, 防止回安全位置的时候撞机
                            HXAxCore._gripCompx5.Grip("SetRotatePoint", 1, 8, 0.2F, 1000);
                            // Gives the 0.2 grip time to complete before the move back to the safe
                            // height.
                            Thread.Sleep(500);
                            // 再移动到,X=500,Y=0,Z=安全高度
                            HXAxCore._axesComp.MoveAbsSingleSync("SetRotatePoint", 500, HXAxCore._config.CurrentAxisSet.Gripper.YieldAxisYMovetoPos, false, HXAxCore._config.CurrentAxisSet.Gripper.TransVel);
                            Thread.Sleep(1000);
                        }
                    }
                    #endregion
                }
                #endregion

                // Rebuilds the transport parameters from the text boxes, then switches them to a
                // closed grip whose squeeze comes from SetAxisGripV.
                gripM = new GripTransportMParam();
                gripM.gripState = 0; //默认夹爪张开
                gripM.xAxisVal = Convert.ToSingle(XAxisTransport.Text);
                gripM.yAxisVal = 0.0f;
                gripM.zAxisVal = Convert.ToSingle(ZAxisTransport.Text);
                gripM.basezAxisVal = Convert.ToSingle(BaseZAxisTransport.Text);
                gripM.angleVal = Convert.ToSingle(AxisAngle.Text);
                gripM.squeezeVal = Convert.ToSingle(Squeeze.Text);
                gripM.spreadVal = Convert.ToSingle(Spread.Text);
                gripM.gripSpeed = Convert.ToSingle(GripSpeed.Text);

                gripM.gripState = 1; //默认夹爪收紧夹取
                gripM.squeezeVal = Convert.ToSingle(SetAxisGripV.Text);
                // Awaited, so the following pauses start only after the closed-grip transport
                // returns.
                await Task.Factory.StartNew(() => GripTransport(gripM, false));

                Thread.Sleep(1500);
                // Only on pass 0: if the operator answers No, the handler returns immediately. No
                // reset runs, CPointList is not assigned, nothing is written, and posDic holds
                // only entry 0.
                if (index == 0)
                {
                    //1.6  夹枪推针 到0温馨提示
                    MessageBoxResult result1 = MessageBox.Show("请检查推手能否推走安装枪头;\r\n\r\n请注意，如果按No继续,则不会执行复位流程,请人工操作完复位流程,再使用此校准功能!\r\n请注意，如果按No或点击遮罩,则不会执行复位流程,请人工操作完复位流程,再使用此校准功能!", "警告", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result1 == MessageBoxResult.No)
                        return;
                }
                Thread.Sleep(2000);

                #region 设置
                // For virtual axes, the sensor state is simulated from SensorHomeType: ON gives 1
                // and anything else gives 0.
                if (HXAxCore._config.CurrentAxisSet.AxisChoiceChannelZ.IsVirtual == true)
                {
                    HXAxCore._config.CurrentAxisSet.AxisChoiceChannelZ.CurSensorState = HXAxCore._config.CurrentAxisSet.AxisChoiceChannelZ.SensorHomeType == InputBitType.ON ? 1 : 0;
                }

                if (HXAxCore._config.CurrentAxisSet.AxisChoiceChannelS.IsVirtual == true)
                {
                    HXAxCore._config.CurrentAxisSet.AxisChoiceChannelS.CurSensorState = HXAxCore._config.CurrentAxisSet.AxisChoiceChannelS.SensorHomeType == InputBitType.ON ? 1 : 0;
                }

                //复位流程
                if (HXAxCore._config.CurrentAxisSet.AxisGrabUD.IsVirtual)
                {
                    // State is 1 only when the translated lift-mode text equals the literal,
                    // otherwise 0. It is passed to the two simulated Move calls.
                    int state = PlatformChange.StringTranslation("升降方式") == "升减速" ? 1 : 0;

                    ((HXAxis)HXAxCore._config.CurrentAxisSet.AxisGrabUD).Move(1, 16, 0, 10, state);
                    ((HXAxis)HXAxCore._config.CurrentAxisSet.AxisGrabFB).Move(1, 16, 0, 10, state);
                    ((HXAxis)HXAxCore._config.CurrentAxisSet.Gripper).Gripper.IsGriped = 0;
                    ((HXAxis)HXAxCore._config.CurrentAxisSet.Gripper).Gripper.IsGriped2 = 0;
                    ((HXAxis)HXAxCore._config.CurrentAxisSet.Gripper).Gripper.IsGriped3 = 0;
                    ((HXAxis)HXAxCore._config.CurrentAxisSet.Gripper).Gripper.IsGriped4 = 0;
                    ((HXAxis)HXAxCore._config.CurrentAxisSet.Gripper).Gripper.IsGriped5 = 0;
                    ((HXAxis)HXAxCore._config.CurrentAxisSet.Gripper).Gripper.IsGriped6 = 0;
                    ((HXAxis)HXAxCore._config.CurrentAxisSet.Gripper).Gripper.IsGriped7 = 0;
                    ((HXAxis)HXAxCore._config.CurrentAxisSet.Gripper).Gripper.IsGriped8 = 0;

                    ((HXAxis)HXAxCore._config.CurrentAxisSet.AxisChoiceChannelZ).Gripper.GripState = 1;
                    ((HXAxis)HXAxCore._config.CurrentAxisSet.AxisChoiceChannelZ).Gripper.IsGriped = 0;
                    ((HXAxis)HXAxCore._config.CurrentAxisSet.AxisChoiceChannelZ).Gripper.IsGriped2 = 0;
                    ((HXAxis)HXAxCore._config.CurrentAxisSet.AxisChoiceChannelZ).Gripper.IsGriped3 = 0;
                    ((HXAxis)HXAxCore._config.CurrentAxisSet.AxisChoiceChannelZ).Gripper.IsGriped4 = 0;
                    ((HXAxis)HXAxCore._config.CurrentAxisSet.AxisChoiceChannelZ).Gripper.IsGriped5 = 0;
                    ((HXAxis)HXAxCore._config.CurrentAxisSet.AxisChoiceChannelZ).Gripper.IsGriped6 = 0;
                    ((HXAxis)HXAxCore._config.CurrentAxisSet.AxisChoiceChannelZ).Gripper.IsGriped7 = 0;
                    ((HXAxis)HXAxCore._config.CurrentAxisSet.AxisChoiceChannelZ).Gripper.IsGriped8 = 0;

                    ((HXAxis)HXAxCore._config.CurrentAxisSet.AxisChoiceChannelS).CurPos = 0f;
                    ((HXAxis)HXAxCore._config.CurrentAxisSet.AxisChoiceChannelS).Gripper.IsGriped = 0;
                    ((HXAxis)HXAxCore._config.CurrentAxisSet.AxisChoiceChannelS).Gripper.IsGriped2 = 0;
                    ((HXAxis)HXAxCore._config.CurrentAxisSet.AxisChoiceChannelS).Gripper.IsGriped3 = 0;
                    ((HXAxis)HXAxCore._config.CurrentAxisSet.AxisChoiceChannelS).Gripper.IsGriped4 = 0;
                    ((HXAxis)HXAxCore._config.CurrentAxisSet.AxisChoiceChannelS).Gripper.IsGriped5 = 0;
                    ((HXAxis)HXAxCore._config.CurrentAxisSet.AxisChoiceChannelS).Gripper.IsGriped6 = 0;
                    ((HXAxis)HXAxCore._config.CurrentAxisSet.AxisChoiceChannelS).Gripper.IsGriped7 = 0;
                    ((HXAxis)HXAxCore._config.CurrentAxisSet.AxisChoiceChannelS).Gripper.IsGriped8 = 0;
                }
                else
                {
                    // Real hardware is homed instead of having its state simulated. This runs at
                    // the end of every pass that is not cut short by the prompt.
                    HXAxCore._axesComp.Home("Servo_Home");
                }
                #endregion
            }

            // Reached only after all three passes, so both lists normally hold keys 0, 1 and 2.
            CPointList = posDic;

            CTransPointList = tipPosDic;

            // Each entry is formatted as "Dn:X,Y,Z;" with three decimals. For example, 12.5
            // becomes "12.500".
            string theD1 = string.Empty, theD2 = string.Empty, theD3 = string.Empty, theD4 = string.Empty;
            string theT1 = string.Empty, theT2 = string.Empty, theT3 = string.Empty, theT4 = string.Empty;

            if (posDic.Count >= 1)
            {
                theD1 = "D1:" + posDic[0].X.ToString("F3") + "," + posDic[0].Y.ToString("F3") + "," + posDic[0].Z.ToString("F3") + ";\r\n";
            }

            if (posDic.Count >= 2)
            {
                theD2 = "D2:" + posDic[1].X.ToString("F3") + "," + posDic[1].Y.ToString("F3") + "," + posDic[1].Z.ToString("F3") + ";\r\n";
            }

            if (posDic.Count >= 3)
            {
                theD3 = "D3:" + posDic[2].X.ToString("F3") + "," + posDic[2].Y.ToString("F3") + "," + posDic[2].Z.ToString("F3") + ";\r\n";
            }

            if (posDic.Count == 4)
            {
                theD4 = "D4:" + posDic[3].X.ToString("F3") + "," + posDic[3].Y.ToString("F3") + "," + posDic[3].Z.ToString("F3") + ";\r\n";
            }

            // This first box shows only the grip points, before anything is written.
            MessageBox.Show(theD1 + theD2 + theD3 + theD4);

            if (tipPosDic.Count >= 1)
            {
                theT1 = "D1:" + tipPosDic[0].X.ToString("F3") + "," + tipPosDic[0].Y.ToString("F3") + "," + tipPosDic[0].Z.ToString("F3") + ";\r\n";
            }

            if (tipPosDic.Count >= 2)
            {
                theT2 = "D2:" + tipPosDic[1].X.ToString("F3") + "," + tipPosDic[1].Y.ToString("F3") + "," + tipPosDic[1].Z.ToString("F3") + ";\r\n";
            }

            if (tipPosDic.Count >= 3)
            {
                theT3 = "D3:" + tipPosDic[2].X.ToString("F3") + "," + tipPosDic[2].Y.ToString("F3") + "," + tipPosDic[2].Z.ToString("F3") + ";\r\n";
            }

            if (tipPosDic.Count == 4)
            {
                theT4 = "D4:" + tipPosDic[3].X.ToString("F3") + "," + tipPosDic[3].Y.ToString("F3") + "," + tipPosDic[3].Z.ToString("F3") + ";\r\n";
            }

            // UnLoadTipPosition runs only if CalibrationAxisPosition returned true. Either failure
            // produces the same failure prefix with all the coordinates.
            var relt = HXAxCore._deviceCalibration.CalibrationAxisPosition(CPointList, 20, 40, 0, GuideM1, GuideM2);
            if (relt)
                relt = HXAxCore._deviceCalibration.UnLoadTipPosition(CTransPointList, 20, 40, 0, GuideM3, GuideM4);
            if (relt)
                MessageBox.Show(theD1 + theD2 + theD3 + theD4 + theT1 + theT2 + theT3 + theT4);
            else
                MessageBox.Show("校准写入失败" + "；" + theD1 + theD2 + theD3 + theD4 + theT1 + theT2 + theT3 + theT4);

            //10轴校准， 取枪尖偏移
            if (!string.IsNullOrEmpty(X6Offset.Text))
            {
                // X6Offset must hold at least two comma-separated numbers. Fewer throws
                // IndexOutOfRangeException, and non-numeric text throws FormatException.
                var points = X6Offset.Text.Split(',')
                    .Select(c => Convert.ToSingle(c))
                    .ToArray();
                // The target is compared with CurPos multiplied by 1000, so it must be given in
                // that scaled unit.
                Point xo = new(points[0], points[1]);
                var startTime = TimeTools.GetTimeMilliSeconds();
                while (true)
                {
                    // Polls for up to 3000 ms in 100 ms steps. If no match occurs in time, XOffset
                    // keeps its previous value.
                    if ((TimeTools.GetTimeMilliSeconds() - startTime) > 3000)
                        break;
                    // Both axes must be within 50 scaled units of the target.
                    if (Math.Abs(HXAxCore._axesComp.GetAxisSet(1).AxisGrabUD.CurPos * 1000 - xo.X) < 50 &&
                        Math.Abs(HXAxCore._axesComp.GetAxisSet(1).AxisGrabFB.CurPos * 1000 - xo.Y) < 50)
                    {
                        // XOffset is the current position minus the target, re-read from the text
                        // and the axes. For example, target 12300 with CurPos 12.345 gives 12345 -
                        // 12300 = 45.
                        HXAxCore._deviceCalibration.XOffset = new Point(-(Convert.ToSingle(X6Offset.Text.Split(',')[0]) - HXAxCore._axesComp.GetAxisSet(1).AxisGrabUD.CurPos * 1000),
                            -(Convert.ToSingle(X6Offset.Text.Split(',')[1]) - HXAxCore._axesComp.GetAxisSet(1).AxisGrabFB.CurPos * 1000));
                        break;
                    }

                    Thread.Sleep(100);
                }
            }

            //业务计算
            string measr = "X5-校准到的坐标：" + theD1 + theD2 + theD3 + theD4 + theT1 + theT2 + theT3 + theT4;

            string mess = "\n请人工确认枪尖位于枪头中心";
            string theMeg = measr + mess;
            // Cancel skips the tip-spacing run and leaves TestModeFlag untouched. OK sets the
            // flag, runs the run, and rewrites the flag at the end.
            var result = MessageBox.Show(theMeg, "警告", MessageBoxButton.OKCancel, MessageBoxImage.Question);
            if (result == MessageBoxResult.OK)
            {
                //20240510,开启测试模式进行各个位置的Z轴安全高度进行计算
                XmlHelper onlyXml = new XmlHelper();
                // TestModeFlag is set to "1" in the axis XML before the tip loop, and the write
                // after the loop replaces it.
                onlyXml.WriteXmlFileNode("/Config/Sys_AxisSet.xml", "Sys_AxisSet", "TestModeFlag", "1");
                HXAxCore._config.CurrentAxisSet.Gripper.TransVel = 50;
                var startTime = TimeTools.GetTimeMilliSeconds();
                WMPVoiceHelper.PlayVoiceTips($"开始贴枪尖之间的高度");
                // A value of 0 means there is no reference tip yet. The first measured tip sets
                // it, and each later tip announces previousZ - curZ. For example, 30.0 then 28.5
                // announces 1.5.
                var previousZ = 0.0f; //上一个Tip的Z值
                // The loop runs once per comma-separated entry of TipType.
                for (int index = 0; index < HXAxCore._config.CurrentAxisSet.TipType.Split(',').Length; index++)
                {
                    startTime = TimeTools.GetTimeMilliSeconds();
                    Thread.Sleep(500);
                    // The 3000 ms budget restarts at the top of each iteration.
                    if ((TimeTools.GetTimeMilliSeconds() - startTime) > 3000)
                        break; ;
                    // Cleared at the start of every iteration, before any skip checks.
                    previousIndexTips = 0; //重新找Tip

                    //2024-04-29   这里作用是计算tip头之间Z轴的取枪安全距离
                    float curZ = 0.0f;    //当前Tip的Z值
                    // Entries 0 to 16 are skipped. With 20 TipType entries, only indices 17, 18
                    // and 19 are processed.
                    if (index < 17)
                        continue;  //跳过

                    // TipType is split again on each iteration to fetch this entry.
                    string tipType = HXAxCore._config.CurrentAxisSet.TipType.Split(',')[index];
                    var modelPosDic = HXAxCore.ModelTipsInfoGet(tipType);
                    // Types starting with "20" are skipped by voice when the current tips info
                    // reports volume 1.
                    if (tipType.StartsWith("20"))
                    {
                        if (HXAxCore._currentTipsInfo.Volume == 1)
                        {
                            WMPVoiceHelper.PlayVoiceTips($"跳过{tipType}");
                            continue;  //跳过
                        }
                    }
                    // Entries with no model info are announced and skipped, so previousZ stays
                    // tied to the last measured tip.
                    if (modelPosDic == null)
                    {
                        WMPVoiceHelper.PlayVoiceTips($"跳过{tipType}");
                        continue;  //跳过
                    }
                    string model = index <= 15 ? modelPosDic.TipType4.Substring(2, 6) : modelPosDic.TipType4.Substring(2, 3);
                    model = "ESHGXT";
                    // The tip list passed is TipType4 with underscores turned into commas.
                    bool result1 = HXAxCore.LoadTipsInDeviceTeach(false, 1, 1, model, modelPosDic.TipType4.Replace('_', ','), null);
                    // A successful load pauses 2000 ms, and a failed one spins for about 2050 ms.
                    // Either way, Z is read about two seconds after the load call.
                    if (result1)
                    {
                        Thread.Sleep(2000);
                    }
                    else
                    {
                        //贴枪尖
                        var startTC = TimeTools.GetTimeMilliSeconds();
                        while ((TimeTools.GetTimeMilliSeconds() - startTC) <= 2050)
                        {
                            Thread.Sleep(1);
                        }
                    }
                    //取得Z值
                    if (previousZ == 0)
                    {
                        // Z is read from ChoiceChannelZ on axis set 1. A reading of exactly 0
                        // leaves the next tip treated as the first.
                        previousZ = HXAxCore._axesComp.GetAxisSet(1).AxisChoiceChannelZ.CurPos;
                    }
                    else
                    {
                        curZ = HXAxCore._axesComp.GetAxisSet(1).AxisChoiceChannelZ.CurPos;
                        WMPVoiceHelper.PlayVoiceTips($"{tipType}与上一个间隔{previousZ - curZ}毫米");
                        previousZ = curZ;
                    }

                    //取走
                    bool result2 = HXAxCore.UnLoadTipsInDeviceTeach(false, 1, 1, model, $" -{modelPosDic.TipType4.Replace('_', ',')}", null, "1");
                    if (result2)
                    {

                    }
                    else
                    {
                        //卸枪尖
                        var startTC = TimeTools.GetTimeMilliSeconds();
                        while ((TimeTools.GetTimeMilliSeconds() - startTC) <= 2050)
                        {
                            Thread.Sleep(1);
                        }
                    }


                    // Pauses before the voice prompt that closes each processed entry.
                    Thread.Sleep(2500);
                    WMPVoiceHelper.PlayVoiceTips("提示取枪结束,请继续!");
                }

                XmlHelper xml02 = new XmlHelper();
                // Writes "8999" when the cursor is off and both the warehouse and air-clean checks
                // return 0. Otherwise it writes "1".
                var resultSet = ((HXAxCore._appHelper.IsCursorOn() == false) && HXAxCore._appHelper.IsOpenWareHouse() == 0 && HXAxCore._appHelper.IsOpenAirClean() == 0) ? "8999" : "1";
                xml02.WriteXmlFileNode("/Config/Sys_AxisSet.xml", "Sys_AxisSet", "TestModeFlag", resultSet);
            }

            // Shown after both OK and Cancel, but not when the pass-0 prompt returned early.
            MessageBox.Show("校准结束，请检查贴Tip是否异常");
        }
    }
}
