/*
 * Runs a carrier-position calibration for the nine-channel grabber after the operator confirms,
 * and handles one pending channel per click. It first checks that every Z grab axis is near a safe
 * position and drives all nine FB axes to 0. It then takes the first positive id from the
 * optimizer's channel list, measures it, and walks a point around that measurement in 0.1 steps,
 * storing offsets through dealXYR whenever the point has moved far enough. The offsets collect in
 * the grab manager's per-channel and per-carrier-type tables, which are then shown, logged and
 * written into the machine config. Operator steps are awaited through Done and Wait, and the
 * channel's list entry is set to 0 so the next click moves on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using HY.Pipelines.Device.Model;
using HY.Pipelines.Logging;
using DriverManager;
using DriverLib.Engine;
using System.Windows.Threading;
using DriverLibrary;
using DataRWDalDrive;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using PropertyChanged;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationSH.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationSH : UserControl
    {
        /// <summary>
        /// 载具校正下载并抓手校准(上海二期)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        async void CarrierCalibratePos_Click(object sender, RoutedEventArgs e)
        {
            
            // Nothing runs unless the operator answers OK; Cancel leaves every axis and table
            // untouched.
            MessageBoxResult messageBoxResult = MessageBox.Show(CarrierCalibratePosName.Text + "," + "正在下载确定吗？", "提示", MessageBoxButton.OKCancel);
            if (messageBoxResult == MessageBoxResult.OK)
            {
                // The id box must hold a whole number; otherwise the run does not start.
                int carrierTypeId;
                if (!int.TryParse(CarrierCalibratePosId.Text.Trim(), out carrierTypeId))
                {
                    MessageBox.Show("载具ID无效");
                    return;
                }
                string carrierPosName = CarrierCalibratePosName.Text.Trim();
                // This text only decides whether the run starts; the channel actually calibrated
                // comes from the optimizer list and is later written back into this box.
                string channelText = ChannelChoicePos.Text.ToString();
                if (!string.IsNullOrEmpty(channelText))
                {
                    // Only the nine-channel choice (index 0) does any work; any other selection
                    // falls through and nothing happens. nineRuner starts empty and is read by
                    // loop index i after each measurement, so the measurement call must have added
                    // key i or the Dictionary indexer throws KeyNotFoundException.
                    Dictionary<int, Point3D> nineRuner = null;
                    if (ChannelChoicePos.SelectedIndex == 0) //九通道
                    {
                        nineRuner = new Dictionary<int, Point3D>();
                        // All nine Z grab axes are checked before anything moves: each must be
                        // within 10 of SafePos or SafePos2, and the first one outside both aborts
                        // the click. Example: CurPos 95 with SafePos 100 passes (difference 5);
                        // CurPos 85 fails unless SafePos2 is within 10.
                        for (int i = 1; i <= 9; i++)
                        {
                            DriverLibrary.HXAxis z = aoGpYJuEsY.GetAxisSet(i).AxisGrabUD;
                            if (Math.Abs(z.CurPos - z.SafePos) < 10 || Math.Abs(z.CurPos - z.SafePos2) < 10)
                            {

                            }
                            else
                            {
                                MessageBox.Show($"请先将Z抓手移到安全点!");
                                return;
                            }



                        }
                        // Reached only when all nine passed; the FB axes of sets 1 to 9 are driven
                        // to position 0 one after another.
                        for (int i = 1; i <= 9; i++)
                        {
                            aoGpYJuEsY.GetAxisSet(i).AxisGrabFB.MoveAbsSingleSync("grabZAxis", 0, 500, false, 1000);
                        }

                        // rev and dis collect the channel id and loop index of each final
                        // calibration; their only use is the counts printed in the console trace.
                        List<int> rev = new List<int>();
                        List<int> dis = new List<int>();
                        // Index 0 of CalibrationChannelNums is never read, and ids of 0 or below
                        // are skipped as done. Because the body ends with a break, one click
                        // calibrates only the first pending entry.
                        for (int i = 1; i < DriverRunEngine.Instance.CarrierOptimizeMgr.CalibrationChannelNums.Count; i++)
                        {
                            int channelId = DriverRunEngine.Instance.CarrierOptimizeMgr.CalibrationChannelNums[i];
                            if (channelId <= 0)
                                continue;
                            ChannelChoicePos.Text = channelId.ToString();
                            // nineRuner[i] is read right after this call, so the measurement must
                            // leave an entry under the loop index, not under channelId.
                            await DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.MeaureFirstMoveWithPosName(channelId, carrierPosName, nineRuner);

                            // Xy is the point the search below moves; refXy is never reassigned
                            // and is the centre for both the offset limits and the distance test.
                            Point3D Xy = nineRuner[i].Clone();
                            Point3D refXy = Xy.Clone();
                            // stepX is the total X advance of the current sweep; while it is
                            // nonzero the Y sweep branch below cannot run.
                            float stepX = 0;
                            // Lets the Y restart branch run only once per channel.
                            var isFirst = true;

                            // The channel offset starts from a new object so the additions in the
                            // final loop begin from its initial values.
                            DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierPosXYOffset[channelId] = new XYRObject();

                            // Counts Y steps in the current sweep; the limit is maxYoffset / step
                            // = 10 / 0.1 = 100.
                            int decreaseY = 0; // 记录逐步减小的 Y 值
                            // When set, the next pass enters the storing block without the
                            // distance test; it is set after an operator round whose dealXYR
                            // failed.
                            var skipDetection = false;
                            while (true)
                            {
                                // On the first pass Xy equals the measured point and the centre,
                                // so both distances are 0 and the block is skipped. It fires once
                                // Xy is at least 2 away from both nineRuner[i] and refXy, or when
                                // skipDetection is set.
                                if (skipDetection ||
                                (DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CalculateDistance(Xy, nineRuner[i].Clone()) >= 2 &&
                                    DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CalculateDistance(Xy, refXy) >= 2))
                                {
                                    // Clearing both counters reopens the Y sweep branch for the
                                    // next pass.
                                    decreaseY = 0; // 重置递减限制
                                    stepX = 0;
                                    // Y is passed before X. ret decides later whether the operator
                                    // round reports results or retries.
                                    bool ret = dealXYR(qWip3wMEKt, Xy.Y, Xy.X,channelId); //存偏移

                                    if (ret)
                                        skipDetection = false;

                                    // A failed measurement ends the search; the code after the
                                    // loop still writes Xy into nineRuner[i] and runs the parking
                                    // and offset steps.
                                    bool ok = await DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.MeaureFirstMoveWithPosName(channelId, carrierPosName, nineRuner);
                                    if (!ok)
                                        break;
                                    // Being within 1.5 of the fresh measurement counts as the
                                    // final calibration; anything farther goes to the operator
                                    // round in the else branch.
                                    if (DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CalculateDistance(Xy, nineRuner[i].Clone()) <= 1.5f) //最后一次校准
                                    {
                                        rev.Add(channelId);
                                        dis.Add(i);
                                        Console.WriteLine($"yxtestios87 {i}  {rev.Count(t => t == channelId)} {dis.Count(t => t == i)}   {DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CalculateDistance(Xy, refXy) }");
                                        HXAxis z = aoGpYJuEsY.GetAxisSet(channelId).AxisGrabUD;

                                        bool flag = false; ;
                                        int ssss = 0;
                                        // This loop ends only through the check below: more than
                                        // 12 passes (at least 13), a successful last measurement
                                        // and a distance of at most 1.5.
                                        while (true)
                                        {
                                            ssss++;
                                            flag = await DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.MeaureFirstMoveWithPosName(channelId, carrierPosName, nineRuner);

                                            // Each pass builds a new offset from Xy plus the
                                            // stored channel X and Y, with R set to 0. The same
                                            // object then becomes both the channel offset and the
                                            // carrier-type offset.
                                            XYRObject xyrObject = new XYRObject();
                                            xyrObject.X = Xy.X + DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierPosXYOffset[channelId].X;
                                            xyrObject.Y = Xy.Y + DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierPosXYOffset[channelId].Y;
                                            xyrObject.R = 0;
                                            DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierPosXYOffset[channelId] = xyrObject;
                                            DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierCalibratePosOffset[carrierTypeId] = xyrObject;


                                            if ((ssss > 12 && flag && DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CalculateDistance(Xy, nineRuner[i].Clone()) <= 1.5f))
                                            {

                                                Console.WriteLine($"yxtestios87 ok {channelId}={carrierPosName}=");


                                                // Z is moved to SafePos only if it is not already
                                                // within 5 of SafePos or SafePos2, a tighter window
                                                // than the 10 used in the pre-check.
                                                if (Math.Abs(z.CurPos - z.SafePos) < 5 || Math.Abs(z.CurPos - z.SafePos2) < 5)
                                                {

                                                }
                                                else
                                                    aoGpYJuEsY.GetAxisSet(channelId).AxisGrabUD.MoveAbsSingleSync("grabZAxis", z.SafePos, 5000, false, 1000);

                                                // Parks the gripper X, Y and rotary axes at their
                                                // yield positions, then the choice-channel Z and S
                                                // axes at their safe positions. The same parking
                                                // follows the search loop.
                                                aoGpYJuEsY.GetAxisSet(channelId).Gripper.MoveAbsSingleSync("GripperXAxis", aoGpYJuEsY.GetAxisSet(channelId).Gripper.YieldStartAxisxPos, 500, false);
                                                aoGpYJuEsY.GetAxisSet(channelId).Gripper.MoveAbsSingleSync("GripperYAxis", aoGpYJuEsY.GetAxisSet(channelId).Gripper.YieldAxisYMovetoPos, 500, false);


                                                aoGpYJuEsY.GetAxisSet(channelId).Gripper.Rotate("GripperRotaryAxis", aoGpYJuEsY.GetAxisSet(channelId).Gripper.YieldAxisGrabRotatetoPos, 500, false);
                                                aoGpYJuEsY.GetAxisSet(channelId).AxisChoiceChannelZ.MoveAbsSingleSync("choiceChannelZAxis", aoGpYJuEsY.GetAxisSet(channelId).AxisChoiceChannelZ.SafePos, 500, false);
                                                aoGpYJuEsY.AxisSafeFind(aoGpYJuEsY.GetAxisSet(channelId).AxisChoiceChannelS[0]).MoveAbsSingleSync("choiceChannelSAxis", aoGpYJuEsY.AxisSafeFind(aoGpYJuEsY.GetAxisSet(channelId).AxisChoiceChannelS[0]).SafePos, 500, false);
                                                break;
                                            }
                                        }



                                        // Leaves the search loop once the final calibration has
                                        // parked the axes.
                                        break;
                                    }
                                    else
                                    {
                                        // Two operator prompts in sequence: each awaited Wait()
                                        // holds the method, so the second prompt appears only
                                        // after the first step is done.
                                        Done(new string[] { "取Tip,安装校准工装(OK)" }, MboxCallback_InstallXinZDTip);
                                        await Wait();
                                        Done(new string[] { "已经取走Tip，移除校准工装(OK)" }, MboxCallback_Xinhui_CarrierPosCalibrating_ALL);
                                        await Wait();


                                        // Re-measures the channel after the operator steps, before
                                        // the offsets are reported.
                                        bool ok0 = await DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.MeaureFirstMoveWithPosName(channelId, carrierPosName, nineRuner);

                                        if (ret)
                                        {
                                            XYRObject carrierAllCaliration = DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierCalibratePosOffset[carrierTypeId];
                                            XYRObject carrierCaliration = DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierPosXYOffset[channelId];
                                            // The channel-only correction is the channel offset
                                            // minus the carrier-type offset, per component.
                                            // Example: channel (1.2, -0.4, 0) and carrier (1.0,
                                            // -0.5, 0) give (0.2, 0.1, 0).
                                            XYRObject carrierChannel = new XYRObject()
                                            {
                                                X = carrierCaliration.X - carrierAllCaliration.X,
                                                Y = carrierCaliration.Y - carrierAllCaliration.Y,
                                                R = carrierCaliration.R - carrierAllCaliration.R
                                            };
                                            MessageBox.Show("通道" + channelId + "校准完成，XYR" + carrierCaliration.ToString() + ",通道校准数据" + carrierChannel.ToString());
                                            Console.WriteLine($"通道{channelId}校准完成，XYR" + carrierCaliration.ToString() + ",通道校准数据" + carrierChannel.ToString());
                                            // For loop indices 1, 2, 3 and 6, a partner channel
                                            // (4, 4, 5 and 9) also gets its offset stored from its
                                            // nineRuner point. Its difference from the
                                            // carrier-type offset goes into the result string.
                                            // These tests use i, not channelId; other indices
                                            // leave carrierPosCalibrationRetStr as it was, and
                                            // nineRuner must hold the partner key.
                                            if (i == 1)
                                            {
                                                Point3D Xy1 = nineRuner[4].Clone();
                                                bool ret2 = dealXYR(qWip3wMEKt, Xy1.Y, Xy1.X, 4); //存偏移

                                                XYRObject carrierAllCaliration1 = new XYRObject()
                                                {
                                                    X = DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierPosXYOffset[4].X - DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierCalibratePosOffset[carrierTypeId].X,
                                                    Y = DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierPosXYOffset[4].Y - DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierCalibratePosOffset[carrierTypeId].Y,
                                                    R = DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierPosXYOffset[4].R - DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierCalibratePosOffset[carrierTypeId].R
                                                };

                                                carrierPosCalibrationRetStr = $"载具:{carrierPosName} {channelId} 引导校准完成，XYR={carrierCaliration.ToString()}; 通道1校准数据={carrierChannel.ToString()}; 通道4校准数据={carrierAllCaliration1.ToString()}";
                                            }
                                            if (i == 2)
                                            {
                                                Point3D Xy1 = nineRuner[4].Clone();
                                                bool ret2 = dealXYR(qWip3wMEKt, Xy1.Y, Xy1.X, 4); //存偏移

                                                XYRObject carrierAllCaliration1 = new XYRObject()
                                                {
                                                    X = DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierPosXYOffset[4].X - DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierCalibratePosOffset[carrierTypeId].X,
                                                    Y = DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierPosXYOffset[4].Y - DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierCalibratePosOffset[carrierTypeId].Y,
                                                    R = DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierPosXYOffset[4].R - DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierCalibratePosOffset[carrierTypeId].R
                                                };

                                                carrierPosCalibrationRetStr = $"载具:{carrierPosName} {channelId} 引导校准完成，XYR={carrierCaliration.ToString()}; 通道2校准数据={carrierChannel.ToString()}; 通道4校准数据={carrierAllCaliration1.ToString()}";
                                            }
                                            if (i == 3)
                                            {
                                                Point3D Xy1 = nineRuner[5].Clone();
                                                bool ret2 = dealXYR(qWip3wMEKt, Xy1.Y, Xy1.X, 5); //存偏移

                                                XYRObject carrierAllCaliration1 = new XYRObject()
                                                {
                                                    X = DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierPosXYOffset[5].X - DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierCalibratePosOffset[carrierTypeId].X,
                                                    Y = DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierPosXYOffset[5].Y - DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierCalibratePosOffset[carrierTypeId].Y,
                                                    R = DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierPosXYOffset[5].R - DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierCalibratePosOffset[carrierTypeId].R
                                                };

                                                carrierPosCalibrationRetStr = $"载具:{carrierPosName} {channelId} 引导校准完成，XYR={carrierCaliration.ToString()}; 通道3校准数据={carrierChannel.ToString()}; 通道5校准数据={carrierAllCaliration1.ToString()}";
                                            }
                                            if (i == 6)
                                            {
                                                Point3D Xy1 = nineRuner[9].Clone();
                                                bool ret2 = dealXYR(qWip3wMEKt, Xy1.Y, Xy1.X, 9); //存偏移

                                                XYRObject carrierAllCaliration1 = new XYRObject()
                                                {
                                                    X = DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierPosXYOffset[9].X - DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierCalibratePosOffset[carrierTypeId].X,
                                                    Y = DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierPosXYOffset[9].Y - DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierCalibratePosOffset[carrierTypeId].Y,
                                                    R = DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierPosXYOffset[9].R - DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierCalibratePosOffset[carrierTypeId].R
                                                };

                                                carrierPosCalibrationRetStr = $"载具:{carrierPosName} {channelId} 引导校准完成，XYR={carrierCaliration.ToString()}; 通道6校准数据={carrierChannel.ToString()}; 通道9校准数据={carrierAllCaliration1.ToString()}";
                                            }

                                            // Logs this channel's offset together with the grab
                                            // manager's summary string.
                                            Console.WriteLine($"载具:{carrierPosName} {channelId} 引导校准完成，XYR={carrierCaliration.ToString()}; 汇总={DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.GetShortCarrierPosCalibrationRetStr()}");

                                            // A reported result ends the search for this channel.
                                            break;
                                        }

                                        // Reached when dealXYR failed. After the pause the next
                                        // pass stores again without the distance test, while the
                                        // search step below still moves Xy.
                                        await Task.Delay(500); // 多等待一点时间，确保数据更新

                                        skipDetection = true; // 跳过距离检测
                                    }
                                }

                                // The search window is 2 in X and 10 in Y around refXy, moved in
                                // 0.1 steps with a 350 ms pause after each pass.
                                float maxXoffset = 2.0f; // X 最大操作距离
                                float maxYoffset = 10.0f; // Y 最大操作距离
                                float step = 0.1f;       // 每次调整的步长
                                const int detectionDelay = 350; // 每次检测后等待时间（单位：毫秒）

                                // Y sweep: runs while fewer than 100 steps are taken, X has not
                                // advanced and X is within 2 of the centre. It pins X to refXy.X
                                // and lowers Y by 0.1. Example: refXy.Y 50 gives 49.9, 49.8, … and
                                // about 40 after 100 steps.
                                if (decreaseY < maxYoffset / step && stepX == 0 && Xy.X - refXy.X <= maxXoffset)
                                {
                                    Xy.X = refXy.X;

                                    // 逐步减小 Y
                                    Xy.Y -= step;
                                    decreaseY++;
                                }
                                else if (isFirst)
                                {
                                    // Runs once after the first sweep is used up. The next pass
                                    // goes back into the Y sweep, which pins X to refXy.X again,
                                    // so the 2 back-off does not last and the result is a second
                                    // sweep from refXy.Y + 10 down to about refXy.Y. Example:
                                    // refXy.Y 50 restarts at 60.
                                    decreaseY = 0; // 重置递减限制

                                    Xy.X -= 2; // X 回退 2
                                    Xy.Y = refXy.Y + 10; // 重置 Y

                                    isFirst = false;
                                }
                                else if (Xy.X - refXy.X <= maxXoffset)
                                {
                                    // X sweep: Y is held at the centre and X rises 0.1 per pass.
                                    // The window test comes before the step, so X ends just past
                                    // refXy.X + 2, after about 20 passes.
                                    decreaseY = 0; // 重置递减限制
                                    Xy.Y = refXy.Y; // 保持 Y 为参考值

                                    // 逐步增加 X
                                    Xy.X += step;
                                    stepX += step; // 累计 X 的调整量
                                }
                                else
                                {
                                    // Reached when neither sweep may run and X is past its window;
                                    // the search stops without a final calibration.
                                    break; // 如果超出范围，退出循环
                                }

                                // 每次调整后等待检测延迟
                                await Task.Delay(detectionDelay);
                            }


                            // Xy is written back into nineRuner[i] however the loop ended, and
                            // those values are what SetGripperGrabConnectionStr receives below.
                            nineRuner[i].X = (float)Xy.X;
                            nineRuner[i].Y = (float)Xy.Y;
                            nineRuner[i].Z = (float)Xy.Z;

                            aoGpYJuEsY.GetAxisSet(channelId).Gripper.Rotate("GripperRotaryAxis", aoGpYJuEsY.GetAxisSet(channelId).Gripper.YieldAxisGrabRotatetoPos, 500, false);
                            aoGpYJuEsY.GetAxisSet(channelId).AxisChoiceChannelZ.MoveAbsSingleSync("choiceChannelZAxis", aoGpYJuEsY.GetAxisSet(channelId).AxisChoiceChannelZ.SafePos, 500, false);
                            aoGpYJuEsY.AxisSafeFind(aoGpYJuEsY.GetAxisSet(channelId).AxisChoiceChannelS[0]).MoveAbsSingleSync("choiceChannelSAxis", aoGpYJuEsY.AxisSafeFind(aoGpYJuEsY.GetAxisSet(channelId).AxisChoiceChannelS[0]).SafePos, 500, false);
                            // Indices 1 to 6 use point 4 and indices 7 and up use point 9. Since i
                            // starts at 1, the nineRuner[i] default is always replaced. Example: i
                            // = 3 stores point 4 as the offset of channel 4.
                            Point3D Xy2 = nineRuner[i];
                            if (i >= 1 && i <= 6)
                            {
                                Xy2 = nineRuner[4];
                            }
                            if (i >= 7)
                            {
                                Xy2 = nineRuner[9];
                            }
                            // Matches the point chosen above: channel 4, or channel 9 for indices
                            // 7 and up.
                            int channelsss = 4;
                            if (i >= 7)
                                channelsss = 9;
                            dealXYR(qWip3wMEKt, Xy2.Y, Xy2.X, channelsss); //存偏移

                            Console.WriteLine($"优化载盘通道{i}开启校准 结束");
                            // Zero marks the entry done, so the next click skips it and takes the
                            // next pending entry.
                            DriverRunEngine.Instance.CarrierOptimizeMgr.CalibrationChannelNums[i] = 0;

                            // Only the ninth entry passes the whole nineRuner table on to build
                            // the grab connection string.
                            if (i == 9)
                            {
                                SetGripperGrabConnectionStr(nineRuner);

                                Console.WriteLine($"优化载盘通道{i}开启校准 结束 10");
                            }

                            // Ends the channel loop after one channel, so each click handles a
                            // single entry.
                            break;
                        }

                        // Shows the carrier-type offset that the final loop or the earlier result
                        // step left in the table.
                        OnceRID.Text = $"({DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierCalibratePosOffset[carrierTypeId].X}, {DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierCalibratePosOffset[carrierTypeId].Y}, {DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierCalibratePosOffset[carrierTypeId].R})";
                        Logger.PrintLog(LogLevel.Info, "载具校准点位:" + carrierTypeId + AxisX.Text + AxisY.Text + RAxis.Text);
                        Logger.PrintLog(LogLevel.Info, "通道校准点位一:()>>" + DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierPosXYOffset[1].X + "x" + DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierPosXYOffset[1].Y + "y" + DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierPosXYOffset[1].R + "r");

                        // Puts both offset tables into the wash config and saves it. With no
                        // machine config the tables stay only in the grab manager and the operator
                        // sees a failure message.
                        if (DriverRunEngine.Instance.Configer.MachineConfig != null)
                        {
                            DriverRunEngine.Instance.Configer.MachineConfig.WashConfig.WashBinaCalibratePos = DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierCalibratePosOffset;
                            DriverRunEngine.Instance.Configer.MachineConfig.WashConfig.WashChannelCaliratePos = DriverRunEngine.Instance.NineRunMgr.WashBoardGrabMgr.CarrierPosXYOffset;
                            DriverRunEngine.Instance.Configer.ConfigMachineSave();
                        }
                        else
                        {
                            MessageBox.Show("获取机台数据失败");
                        }
                    }
                }
            }
        }
    }
}
