/*
 * Drives a nozzle gripper on a motion stage from the button handlers of a WPF control: it parks
 * the A and X axes, opens, closes and rotates the gripper, records where a nozzle sits, and runs a
 * transfer that aspirates and unloads tips. gunPositioning calls ChangeGrabFirm, stores the axis
 * positions in nozzlePositionDict and passes them to SavePositionHlp, which writes the QCode list
 * and a nozzle record to the config file. NozzleTrans_Btn_Click reads that QCode list back through
 * GetConfigParameter and picks a stored point, so a nozzle has to be positioned first. config_dict
 * and prenozzlefirmvalue carry state between these calls.
 */
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using DriverLib;
using DriverManager;
using DriverLibrary;
using System;
using System.Collections.Generic;
using DriverLib.Engine;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationX3
 : UserControl
    {
        /// <summary>
        /// Runs one fixed gripper sequence on a thread-pool task so the UI thread stays free: A and
        /// X go to their safe positions, then to the gripper start positions, the gripper gets mode
        /// 30 on item 1, the axes move to the rotate positions, item 1 is rotated with mode 20 and
        /// finally gripped with mode 20.
        /// </summary>
        private async void NozzleGrip_Btn_Click(object sender, RoutedEventArgs e)
        {
            // The awaited task completes when the lambda returns; because the handler is async
            // void, the click returns at once and nothing reports back to the caller.
            await Task.Factory.StartNew(() =>
            {
                try
                {
                    //先移动A Y 轴到取枪位安全位置
                    if (DriverComponents.AxesComp.MoveAbsSingleSync("A", DriverComponents.AxesComp.GetAxisSet(0).AxisGrabFB.SafePos
                        , 1, false, 1))
                    {
                        Console.WriteLine("AY YieldAxisGrabFrontRear SafePos OK");
                    }
                    // Each move's bool result only decides whether a line is logged; the next step
                    // runs whether the move succeeded or not, so every motion and gripper command
                    // is sent in turn.
                    if (DriverComponents.AxesComp.MoveAbsSingleSync("X", DriverComponents.AxesComp.GetAxisSet(0).AxisGrabUD.SafePos
                        , 1, false, 1))
                    {
                        Console.WriteLine("AX YieldAxisGrabUD SafePos OK");
                    }
                    //移动AY轴到夹爪安全位置
                    if (DriverComponents.AxesComp.MoveAbsSingleSync("A", DriverComponents.AxesComp.GetAxisSet(0).Gripper.YieldAxisxPos
                        , 1, false, 1))
                    {
                        Console.WriteLine("AY YieldAxisxPos OK");
                    }
                    //移动AX轴到夹爪安全位置
                    if (DriverComponents.AxesComp.MoveAbsSingleSync("X", DriverComponents.AxesComp.GetAxisSet(0).Gripper.YieldStartAxisxPos
                        , 1, false, 1))
                    {
                        Console.WriteLine("YieldStartAxisxPos OK");
                    }
                    //“张合 X” 状态设置1,  模式选择：20 张开，30 合紧，直接执行。 
                    DriverComponents.GrippersComp.GetGripperByType(DCmd.RegGripExecNozzleCode).Grip(DCmd.RegGripExecNozzleCode, 30, 1, 1f, 1);

                    //移动AY轴到夹爪移动位置
                    if (DriverComponents.AxesComp.MoveAbsSingleSync("A", DriverComponents.AxesComp.GetAxisSet(0).Gripper.YieldAxisYMovetoPos
                        , 1, false, 1))
                    {
                        Console.WriteLine("YieldAxisYMovetoPos OK");
                    }
                    //移动AX轴到夹爪移动位置
                    if (DriverComponents.AxesComp.MoveAbsSingleSync("X", DriverComponents.AxesComp.GetAxisSet(0).Gripper.YieldAxisGrabRotatetoPos
                        , 1, false, 1))
                    {
                        Console.WriteLine("YieldAxisGrabRotatetoPos OK");
                    }
                    //90度旋转 设置1， 模式选择：10 转正，20 旋转90°，直接执行。 
                    DriverComponents.GrippersComp.GetGripperByType(DCmd.RegGripExecNozzleCode).Rotate(DCmd.RegGripExecNozzleCode, 20, 1, 1, 1);

                    // Only this last grip result is acted on: true logs OK, false logs Fail and
                    // leaves the lambda, which also ends the task because no step follows.
                    if (DriverManager.DriverComponents.GrippersComp.GetGripperByType(DCmd.RegGripExecNozzleCode)
                   .Grip(DCmd.RegGripExecNozzleCode, 20, 1, 1f, 1))
                    {
                        Console.WriteLine("FinishFwExec OK");
                    }
                    else
                    {
                        Console.WriteLine("FinishFwExec Fail");
                        return;

                    }
                }
                catch (Exception ee)
                {
                    // Any exception from the driver calls ends the sequence here with no message,
                    // and the awaiting handler sees a normally completed task.
                    return;
                }

            });
        }

        private void NozzgleNoDisp_Btn_Click(object sender, RoutedEventArgs e)
        {
        }

        private void NozzgleNoDispBtnCancel(object sender, RoutedEventArgs e)
        {
        }

        private void NozzgleWash_Btn_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Follows the same approach path as NozzleGrip_Btn_Click but works on several gripper
        /// items: items 1 to 3 get mode 20 before the rotate position, items 4 to 6 are rotated
        /// with mode 20, and items 1 to 3 are then given mode 20 again with checked results.
        /// </summary>
        private async void SelectGripOpen_btn_Click(object sender, RoutedEventArgs e)
        {
            await Task.Factory.StartNew(() =>
            {
                try
                {
                    //先移动A Y 轴到取枪位安全位置
                    if (DriverComponents.AxesComp.MoveAbsSingleSync("A", DriverComponents.AxesComp.GetAxisSet(0).AxisGrabFB.SafePos
                        , 1, false, 1))
                    {
                        Console.WriteLine("AY YieldAxisGrabFrontRear SafePos OK");
                    }
                    if (DriverComponents.AxesComp.MoveAbsSingleSync("X", DriverComponents.AxesComp.GetAxisSet(0).AxisGrabUD.SafePos
                        , 1, false, 1))
                    {
                        Console.WriteLine("AX YieldAxisGrabUD SafePos OK");
                    }
                    //移动AY轴到夹爪安全位置
                    if (DriverComponents.AxesComp.MoveAbsSingleSync("A", DriverComponents.AxesComp.GetAxisSet(0).Gripper.YieldAxisxPos
                        , 1, false, 1))
                    {
                        Console.WriteLine("AY YieldAxisxPos OK");
                    }
                    //移动AX轴到夹爪安全位置
                    if (DriverComponents.AxesComp.MoveAbsSingleSync("X", DriverComponents.AxesComp.GetAxisSet(0).Gripper.YieldStartAxisxPos
                        , 1, false, 1))
                    {
                        Console.WriteLine("YieldStartAxisxPos OK");
                    }

                    // The first three grips are sent back to back with their results ignored; each
                    // call looks the gripper up again by DCmd.RegGripExecNozzleCode.
                    DriverComponents.GrippersComp.GetGripperByType(DCmd.RegGripExecNozzleCode).Grip(DCmd.RegGripExecNozzleCode, 20, 1, 1, 1);
                    DriverComponents.GrippersComp.GetGripperByType(DCmd.RegGripExecNozzleCode).Grip(DCmd.RegGripExecNozzleCode, 20, 2, 1, 1);
                    DriverComponents.GrippersComp.GetGripperByType(DCmd.RegGripExecNozzleCode).Grip(DCmd.RegGripExecNozzleCode, 20, 3, 1, 1);
                    //移动AY轴到夹爪移动位置
                    if (DriverComponents.AxesComp.MoveAbsSingleSync("A", DriverComponents.AxesComp.GetAxisSet(0).Gripper.YieldAxisYMovetoPos
                        , 1, false, 1))
                    {
                        Console.WriteLine("YieldAxisYMovetoPos OK");
                    }
                    //移动AX轴到夹爪移动位置
                    if (DriverComponents.AxesComp.MoveAbsSingleSync("X", DriverComponents.AxesComp.GetAxisSet(0).Gripper.YieldAxisGrabRotatetoPos
                        , 1, false, 1))
                    {
                        Console.WriteLine("YieldAxisGrabRotatetoPos OK");
                    }
                    //90度旋转 设置1， 模式选择：10 转正，20 旋转90°，直接执行。 
                    DriverComponents.GrippersComp.GetGripperByType(DCmd.RegGripExecNozzleCode).Rotate(DCmd.RegGripExecNozzleCode, 20, 4, 1, 1);
                    // Items 5 and 6 follow item 4 with the same mode 20 rotation, results
                    // unchecked.
                    DriverComponents.GrippersComp.GetGripperByType(DCmd.RegGripExecNozzleCode).Rotate(DCmd.RegGripExecNozzleCode, 20, 5, 1, 1);
                    DriverComponents.GrippersComp.GetGripperByType(DCmd.RegGripExecNozzleCode).Rotate(DCmd.RegGripExecNozzleCode, 20, 6, 1, 1);
                    // From here items 1, 2 and 3 are checked in order; the first one that returns
                    // false logs Fail and returns, so later items are not sent.
                    if (DriverManager.DriverComponents.GrippersComp.GetGripperByType(DCmd.RegGripExecNozzleCode)
                   .Grip(DCmd.RegGripExecNozzleCode, 20, 1, 1f, 1))
                    {
                        Console.WriteLine("FinishFwExec OK");
                    }
                    else
                    {
                        Console.WriteLine("FinishFwExec Fail");
                        return;

                    }
                    if (DriverManager.DriverComponents.GrippersComp.GetGripperByType(DCmd.RegGripExecNozzleCode)
                   .Grip(DCmd.RegGripExecNozzleCode, 20, 2, 1f, 1))
                    {
                        Console.WriteLine("FinishFwExec OK");
                    }
                    else
                    {
                        Console.WriteLine("FinishFwExec Fail");
                        return;

                    }
                    if (DriverManager.DriverComponents.GrippersComp.GetGripperByType(DCmd.RegGripExecNozzleCode)
                          .Grip(DCmd.RegGripExecNozzleCode, 20, 3, 1f, 1))
                    {
                        Console.WriteLine("FinishFwExec OK");
                    }
                    else
                    {
                        Console.WriteLine("FinishFwExec Fail");
                        return;

                    }
                }
                catch (Exception ee)
                {
                    return;
                }

            });
        }

        /// <summary>
        /// Text form of ChangeGrabFirm's third result, set in gunPositioning and written by
        /// SavePositionHlp as both Squeeze and Spread; with the mm = 0 call used there it is always
        /// "0".
        /// </summary>
        private string prenozzlefirmvalue;

        /// <summary>
        /// 枪定位
        /// </summary>
        private Dictionary<int, Point3D> nozzlePositionDict = new Dictionary<int, Point3D>();

        /// <summary>
        /// Records the current gripper axis position for one nozzle id and saves it with the code
        /// typed in txtQCode; it reads a control, so it has to run on the UI thread, and because
        /// ChangeGrabFirm contains no await the whole method runs synchronously there.
        /// </summary>
        async   Task gunPositioning(int nozzleId)
        {
            // An empty code stops the method before any axis moves, so nothing is stored or
            // written.
            var qCode = txtQCode.Text;
            if (string.IsNullOrEmpty(qCode))
            {
                MessageBox.Show("请输入QCode");
                return;

            }

            // With mm = 0 and item = 0, ChangeGrabFirm parks the axes, rotates with mode 10, skips
            // all three item branches and ends with Grip(code, nozzleId, 0, 1, 1); for nozzle 3
            // that is Grip(code, 3, 0, 1, 1).
            var ifconErr = await ChangeGrabFirm(0, 0, nozzleId); ;
            if (!ifconErr.Item1)
            {
                // ChangeGrabFirm never fills its message, so this box is empty text; its own boxes
                // have already shown which gripper step failed.
                MessageBox.Show(ifconErr.Item2);
                return;
            }
            else
            {
                // Item3 stays 0 on the mm = 0 path, so the stored text is "0".
                prenozzlefirmvalue = ifconErr.Item3.ToString();
                // Blocks the calling thread for 300 ms between the gripper steps and reading the
                // axis positions below.
                Thread.Sleep(300);
            }
            // The nozzle's position is where the gripper axes now stand: X, A (as Y) and Z.
            var axisSet = DriverComponents.AxesComp.GetAxisSet(0);
            // Assigning by key replaces any earlier point for the same nozzle id instead of
            // throwing, so positioning a nozzle twice keeps only the latest position.
            nozzlePositionDict[nozzleId] = new Point3D(DriverComponents.AxesComp.GetPosition(axisSet.XAxis), axisSet.AxisGrabFB.CurPos, axisSet.AxisGripZ.CurPos, 0f);
            Dictionary<int, string> codeidDict = new Dictionary<int, string>();

            // The code is filed under this nozzle, and only this nozzle's record is written.
            codeidDict.Add(nozzleId, txtQCode.Text);


            // The code and the point are keyed by the same nozzle id because SavePositionHlp
            // indexes qcodeDict with each position key and would throw KeyNotFoundException on a
            // mismatch.
            var ifcon = SavePositionHlp(codeidDict, new Dictionary<int, Point3D> { [nozzleId] = nozzlePositionDict[nozzleId] });

        }
        /// <summary>
        /// Moves the gripper into a working state and returns (success, message, position). mm = 0
        /// prepares the gripper at the rotate position and applies item-specific rotations; any
        /// other mm parks it again and reports the AxisGrabUD position. The method awaits nothing,
        /// so callers receive an already completed task.
        /// </summary>
        private async Task<Tuple<bool, string, double>> ChangeGrabFirm(int mm, int item
     , int lIndex = 0)
        {
            bool fRet = true;
            string strMsg = "";
            double dUdOrLrPos_NowLastNot1 = 0;

            // These three waiting moves run on both paths and their results are not checked; the
            // order A to safe, A to gripper position, then X keeps A clear before X moves.
            DriverComponents.AxesComp.MoveAbsSingleWait("A", DriverManager.DriverComponents.AxesComp.GetAxisSet(0).AxisGrabFB.SafePos, 1, true, 1);
            DriverComponents.AxesComp.MoveAbsSingleWait("A", DriverManager.DriverComponents.AxesComp.GetAxisSet(0).Gripper.YieldAxisxPos, 1, true, 1);
            DriverComponents.AxesComp.MoveAbsSingleWait("X", DriverManager.DriverComponents.AxesComp.GetAxisSet(0).Gripper.YieldStartAxisxPos, 1, true, 1);

            // A failed grip shows a box and marks the result false but does not stop the method;
            // the remaining moves and gripper commands still run.
            if (!DriverComponents.GrippersComp.GetGripperByType(DCmd.RegGripExecNozzleCode).Grip(DCmd.RegGripExecNozzleCode, 30, 1, 1, 1))
            {
                MessageBox.Show("所选自动枪打开错误");
                fRet = false;
            }


            // mm = 0 is the preparing path used by gunPositioning; NozzleTrans_Btn_Click passes mm
            // = 1 to take the else branch.
            if (mm == 0)
            {
                DriverComponents.AxesComp.MoveAbsSingleWait("A", DriverManager.DriverComponents.AxesComp.GetAxisSet(0).Gripper.YieldAxisYMovetoPos, 1, true, 1);
                DriverComponents.AxesComp.MoveAbsSingleWait("X", DriverManager.DriverComponents.AxesComp.GetAxisSet(0).Gripper.YieldAxisGrabRotatetoPos, 1, true, 1);
                // This mode 10 rotation of item 1 is sent on every mm = 0 call, whatever item is,
                // and its result is ignored.
                DriverComponents.GrippersComp.GetGripperByType(DCmd.RegGripExecNozzleCode).Rotate(DCmd.RegGripExecNozzleCode, 10, 1, 1, 1);

                // Item 1 is rotated with mode 10 once more, this time checked, and only if that
                // succeeds is mode 20 applied; a failure of either step sets the result false.
                if (item == 1)
                {
                    if (!DriverComponents.GrippersComp.GetGripperByType(DCmd.RegGripExecNozzleCode).Rotate(DCmd.RegGripExecNozzleCode, 10, 1, 1, 1))
                    {
                        MessageBox.Show("所选自动枪旋转正0度错误");
                        fRet = false;
                    }
                    else
                    {
                        if (!DriverComponents.GrippersComp.GetGripperByType(DCmd.RegGripExecNozzleCode).Rotate(DCmd.RegGripExecNozzleCode, 20, 1, 1, 1))
                        {
                            MessageBox.Show("所选自动枪旋转正90度错误");
                            fRet = false;
                        }
                    }
                }
                else if (item == 2)
                {
                    // Items 2 and 3 only get the mode 20 rotation on their own item number; any
                    // item outside 1 to 3, such as the 0 passed by gunPositioning, gets no extra
                    // rotation.
                    if (!DriverComponents.GrippersComp.GetGripperByType(DCmd.RegGripExecNozzleCode).Rotate(DCmd.RegGripExecNozzleCode, 20, 2, 1, 1))
                    {
                        MessageBox.Show("所选自动枪旋转正90度错误");
                        fRet = false;
                    }
                }
                else if (item == 3)
                {
                    if (!DriverComponents.GrippersComp.GetGripperByType(DCmd.RegGripExecNozzleCode).Rotate(DCmd.RegGripExecNozzleCode, 20, 3, 1, 1))
                    {
                        MessageBox.Show("所选自动枪旋转正90度错误");
                        fRet = false;
                    }
                }



                // lIndex becomes the second argument of Grip and item the third, the same places
                // where the calls above pass the mode and the item; its result is ignored.
                DriverComponents.GrippersComp.GetGripperByType(DCmd.RegGripExecNozzleCode).Grip(DCmd.RegGripExecNozzleCode, lIndex, item, 1, 1);
            }
            else
            {
                // The mm != 0 path parks the axes again and sends mode 30 to item 1 before
                // sampling the AxisGrabUD position.
                DriverComponents.AxesComp.MoveAbsSingleWait("A", DriverManager.DriverComponents.AxesComp.GetAxisSet(0).AxisGrabFB.SafePos, 1, true, 1);
                DriverComponents.AxesComp.MoveAbsSingleWait("X", DriverManager.DriverComponents.AxesComp.GetAxisSet(0).Gripper.YieldAxisxPos, 1, true, 1);
                DriverComponents.AxesComp.MoveAbsSingleWait("X", DriverManager.DriverComponents.AxesComp.GetAxisSet(0).Gripper.YieldStartAxisxPos, 1, true, 1);
                if (!DriverComponents.GrippersComp.GetGripperByType(DCmd.RegGripExecNozzleCode).Grip(DCmd.RegGripExecNozzleCode, 30, 1, 1, 1))
                {
                    MessageBox.Show("所选自动枪关闭错误");
                    fRet = false;
                }
                // This is the only place Item3 is set; NozzleTrans_Btn_Click adds it as the offset
                // to its 198 target.
                dUdOrLrPos_NowLastNot1 = DriverManager.DriverComponents.AxesComp.GetAxisSet(0).AxisGrabUD.CurPos;
            }

            // strMsg is never assigned, so Item2 is always empty; Item3 is 0 unless the mm != 0
            // branch ran.
            return Tuple.Create(fRet, strMsg, dUdOrLrPos_NowLastNot1);
        }
        /// <summary>
        /// Moves one axis to val + zz and waits: mm = 1 selects X and any other value selects A. On
        /// failure it returns false with a message carrying the target; on success it returns true
        /// with an empty message.
        /// </summary>
        private Tuple<bool, string> OpenUdLrMove(int mm, double val
                          , double zz = 0)
        {
            bool fRet = true;
            string strMsg = "";
            // Only exactly 1 selects X; NozzleTrans_Btn_Click passes num10, which is 0 there, so
            // its calls move A.
            if (mm == 1)
            {
                if (
                 DriverComponents.AxesComp.MoveAbsSingleWait("X",
                    (float)(val
                 + zz)
                  , 1, true, 1)
                  )
                {
                    Console.WriteLine("LRAxis位置传感器:FB PsrY-门子枪UD PsrX-仪器枪UD");


                }
                else
                {
                    // The target is the sum of both arguments, so val 198 with zz 2.5 moves to
                    // 200.5 and fails as "Position X move error 200.5".
                    strMsg = $"Position X move error {val + zz}";
                    return Tuple.Create(false, strMsg);
                }
            }
            else
            {
                //val as aangle
                if (

                  DriverComponents.AxesComp.MoveAbsSingleWait("A",
                     (float)(val
                  + zz)
                  , 1, true, 1)
                  )
                {
                    Console.WriteLine("LRAxis位置传感器:FB PsrY-门子枪UD PsrX-仪器枪UD");


                }
                else
                {
                    // Returning early leaves fRet unused on failure; the tuple built here is the
                    // only false result the method gives.
                    strMsg = $"Position YA move error {val + zz}";
                    return Tuple.Create(false, strMsg);
                }
            }
            return Tuple.Create(fRet, strMsg);
        }
        /// <summary>
        /// Runs a tip transfer for the nozzle whose code is in txtQCode: it looks the code up in
        /// the saved QCode list, drives X, Z and A to the stored point, aspirates, unloads tips and
        /// returns the gripper through ChangeGrabFirm(1, 0). The work runs on a thread-pool task.
        /// </summary>
        private async void NozzleTrans_Btn_Click(object sender, RoutedEventArgs e)
        {
            // Copied on the UI thread so the worker reads a snapshot, while gunPositioning can
            // still change nozzlePositionDict from later clicks.
            var nozzlePositionDictCopy = new Dictionary<int, Point3D>();
            foreach (var keyValuePair in nozzlePositionDict)
            {

                nozzlePositionDictCopy[keyValuePair.Key] = keyValuePair.Value;
            }
 
            int nCC = 0;
            // Read here because the text box belongs to the UI thread and the task below cannot
            // read it directly.
            var qCode = txtQCode.Text;
            await Task.Factory.StartNew(() =>
            {
                string result;
                // If the config file or its QCode entry is missing, nothing is matched, nCC stays
                // 0 and only the warning below appears.
                if (this.GetConfigParameter("QCode", out result))
                {
                    // Removing CR and splitting on LF turns the "code\r\n" entries written by
                    // SavePositionHlp into a plain list without empty items.
                    string[] arr = result.Replace("\r", "").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var kvp1 in nozzlePositionDictCopy)
                    {
                        var kvp2 =  arr;

                        // The test is the same for every key, so when qCode is listed nCC ends up
                        // as the last key from 1 to 6 met while walking the copy; with stored
                        // nozzles 2 and 5 it becomes 5, and a key outside 1 to 6 never sets it.
                        if (kvp1.Key == 1)
                        {
                            foreach (string i in kvp2)
                            {
                                if (i == qCode)
                                {
                                    nCC = 1;
                                }
                            }
                        }
                        else if (kvp1.Key == 2)
                        {
                            foreach (string i in kvp2)
                            {
                                if (i == qCode)
                                {
                                    nCC = 2;
                                }
                            }
                        }

                        else if (kvp1.Key == 3)
                        {
                            foreach (string i in kvp2)
                            {
                                if (i == qCode)
                                {
                                    nCC = 3;
                                }
                            }
                        }
                        else if (kvp1.Key == 4)
                        {
                            foreach (string i in kvp2)
                            {
                                if (i == qCode)
                                {
                                    nCC = 4;
                                }
                            }
                        }
                        else if (kvp1.Key == 5)
                        {
                            foreach (string i in kvp2)
                            {
                                if (i == qCode)
                                {
                                    nCC = 5;
                                }
                            }
                        }
                        else if (kvp1.Key == 6)
                        {
                            foreach (string i in kvp2)
                            {
                                if (i == qCode)
                                {
                                    nCC = 6;
                                }
                            }
                        }

                    }
                }

                // nCC stays 0 when no nozzle has been positioned or the code is not in the list;
                // any non-zero value is a key of the copy, so the lookups below find it.
                if (nCC == 0)
                {
                    // The warning is posted to the dispatcher so the box is shown on the UI thread
                    // rather than on the worker.
                    Dispatcher.BeginInvoke((ThreadStart)delegate ()
                    {
                        
                            MessageBox.Show("Warning:请先枪定位");
                    }, null);
                    return;
                }


                {
                    float num = 0f;
                    float num2 = 0f;
                    float num3 = 0f;
                    float num5 = 0f;
                    float num6 = 0f;
                    float num8 = 0f;
                    int num10 = 0;
                    float num11 = 0f;

                    // X goes to the stored X, the value read from the X axis when the nozzle was
                    // positioned.
                    DriverManager.DriverComponents.AxesComp.MoveAbsSingleWait("X", (float)nozzlePositionDictCopy[nCC].X, 1, true, 1);
                    Console.WriteLine("通道XY轴联动到达: posx:" + DriverManager.DriverComponents.AxesComp.GetAxisSet(0).AxisGrabUD.CurPos.ToString() + ";posy:" + DriverComponents.AxesComp.GetAxisSet(0).AxisGrabFB.CurPos.ToString());

         
                        // Both branches send Z to 0, so the stored Z does not change the motion
                        // here.
                        if (nozzlePositionDictCopy[nCC].Z > 0)
                        {
                            DriverComponents.AxesComp.MoveAbsSingleWait("Z", (float)(0),
                            1, true, 1);

                        }
                        else
                        {
                            DriverComponents.AxesComp.MoveAbsSingleWait("Z", (float)(0),
                            1, true, 1);
                        }
                        Console.WriteLine("通道X轴联动到达: posx:" + DriverManager.DriverComponents.AxesComp.GetAxisSet(0).AxisGrabUD.CurPos.ToString());

                        // A goes to the stored Y, which came from AxisGrabFB.CurPos when the
                        // nozzle was positioned.
                        DriverComponents.AxesComp.MoveAbsSingleWait("A", nozzlePositionDictCopy[nCC].Y, 1, true, 1);
                    Console.WriteLine("通道Z轴单动到达: posz:" + DriverComponents.AxesComp.GetAxisSet(0).AxisGrabFB.CurPos.ToString());

                    num = (float)64f;
                float num27 = (float)15f;
                float num28 = (float)1f;
                num2 = 9.825f;
                num6 = num28;
                num5 = num27;
                num5 = num27;
                num6 =   num28;
                    // Nozzles 2 and 5 get a base Z of 600 and all others 1000; this is later
                    // passed to the aspirate step as basezAxisVal.
                    num3 = (float)((nCC == 2 || nCC == 5) ? 600f : 1000f);
                    num11 = 0f;


                   
                        // The local function runs right away and replaces num, num2, num5 and num6
                        // with 64.2, 9.831, 15 and 1, sets num8 to -10 and num10 to 0; num3 and
                        // num11 keep the values set above.
                        Mm2LongHole();
                    void Mm2LongHole()
                    {
                        num = 64.2f;
                        num2 = 9.831f;
                        num5 = 15;
                        num6 = 1;
                        num8 = -10f;
                        num10 = 0;
                      
                    }
           
                    // num10 is 0, so both calls move A, first to 64.2 and then to 9.831, and a
                    // failure shows the target and ends the task.
                    var vt1 = OpenUdLrMove(num10, num);
                    if (!vt1.Item1)
                    {
                        MessageBox.Show(vt1.Item2);
                        return;
                    }
                    var vt2 = OpenUdLrMove(0, num2);
                    if (!vt2.Item1)
                    {
                        MessageBox.Show(vt2.Item2);
                        return;
                    }
                    // If the move to 414.5 fails, A is sent to 198 and X to 0 before the message,
                    // so the axes return toward their rest positions before the task ends.
                    if (DriverComponents.AxesComp.MoveAbsSingleWait("A", 414.5f, 1, true, 1))
                    {
                        Console.WriteLine("YieldAxisGrabFrontRearpOsition5");
                    }
                    else
                    {
                        DriverComponents.AxesComp.MoveAbsSingleWait("A", 198, 1, true, 1);
                        DriverComponents.AxesComp.MoveAbsSingleWait("X", (0), 1, true, 1);
                        string strMsg = $"YieldAxisGrabFrontRearpOsition5 error Reset";
                        MessageBox.Show(strMsg);
                        return;
                    }
                    // num8 is -10 at this point, so the negative branch runs and Z is sent to 0
                    // rather than to num8.
                    if (num8 != 0f)
                    {
                        Console.WriteLine("zAxisVal " + num8.ToString());
                        if (num8 >= 0f)
                        {
                            DriverComponents.AxesComp.MoveAbsSingleWait("Z", num8, 1, true, 1);
                        }
                        else
                        {
                            DriverComponents.AxesComp.MoveAbsSingleWait("Z", (0)
                            ,
                            1, true, 1);
                        }
                    }
                    // Traced values for this aspirate call: xAxisVal 15, yAxisVal 1, basezAxisVal
                    // 600 or 1000 by nozzle, one channel with zAxisVal -10 and pAxisVal 0, and an
                    // after-air step of 20 with no delay; mixing, surveying, knocking and extra
                    // liquid steps are off.
                    AspirateMParamWH aspirateMParamWH = new AspirateMParamWH();
                    aspirateMParamWH.armId = 1;
                    aspirateMParamWH.channelCount = 1;
                    aspirateMParamWH.xAxisVal = num5;
                    aspirateMParamWH.yAxisVal = num6;

                    aspirateMParamWH.channelId = new int[] { 1 };

                    aspirateMParamWH.basezAxisVal = num3;
                    aspirateMParamWH.zAxisVal = new float[]
                    {
                   num8
                    };
                    aspirateMParamWH.aspirateSpeed = 1f;
                    aspirateMParamWH.aspirateAcceleration = 1f;
                    aspirateMParamWH.aspirateDeceleration = 1f;
                    aspirateMParamWH.isBeforeAir = false;
                    aspirateMParamWH.beforeAirpAxisVal = 0f;
                    aspirateMParamWH.beforeAirDelay = 0;
                    aspirateMParamWH.isAfterAir = true;
                    aspirateMParamWH.afterAirpAxisVal = 20f;
                    aspirateMParamWH.afterAirDelay = 0;
                    aspirateMParamWH.isSurvey = false;
                    aspirateMParamWH.aspirateEnterSpeed = 0f;
                    aspirateMParamWH.aspirateOutSpeed = 0f;
                    aspirateMParamWH.isMix = false;
                    aspirateMParamWH.mixCount = 0;
                    aspirateMParamWH.mixvolume = 0f;
                    aspirateMParamWH.mixzAxisVal = 0f;
                    aspirateMParamWH.pAxisVal = new float[]
                    {
                    0f
                    };
                    aspirateMParamWH.isIncLiquidBefore = false;
                    aspirateMParamWH.IncLiquidBeforepAxisVal = 0f;
                    aspirateMParamWH.isIncLiquidAfter = false;
                    aspirateMParamWH.IncLiquidAfterpAxisVal = 0f;
                    aspirateMParamWH.aspirateDelay = 0;
                    aspirateMParamWH.isKnockWall = false;
                    aspirateMParamWH.knockDirection = 0;
                    aspirateMParamWH.knockWellzAxisVal = 0f;
                    aspirateMParamWH.knockWellxOryAxisVal = 0f;
                    aspirateMParamWH.knockSpeed = 0f;
                    aspirateMParamWH.knockWallDelay = 0;
                    HxActionManager hxActionManager1 = new HxActionManager();
                    // The aspirate step runs on a new HxActionManager; its outcome is not checked
                    // before the steps below.
                    hxActionManager1.AspirateExec(aspirateMParamWH);
                    // Z returns to 0 after aspirating, again because num8 is non-zero.
                    if (num8 != 0f)
                    {
                        DriverComponents.AxesComp.MoveAbsSingleWait("Z", ( 0)
                          , 1, true, 1);
                    }
                    // num11 is 0, so this sleep does not wait.
                    Thread.Sleep((int)num11);
                    // The unload uses x 64.2 and y 9.831, the same values Mm2LongHole gave num and
                    // num2, with zAxisVal taken from num5 (15).
                    UnloadTipsMParamWH unloadTipsMParamWH = new UnloadTipsMParamWH();
                    unloadTipsMParamWH.armId = 1;
                    unloadTipsMParamWH.channelCount = 1;
                    unloadTipsMParamWH.xAxisVal =64.2f;
                    unloadTipsMParamWH.yAxisVal = 9.831f;
                    unloadTipsMParamWH.channelCount = 1;
                    unloadTipsMParamWH.zAxisVal = new float[]
                    {num5}; 
                    new HxActionManager().UnloadTipsExec(unloadTipsMParamWH);
                    // A goes back to 414.5 and then to 198 through OpenUdLrMove with num10 = 0;
                    // neither result is checked.
                    DriverComponents.AxesComp.MoveAbsSingleWait("A", 414.5f, 1, true, 1);
                    OpenUdLrMove(num10, 198);
                    // ChangeGrabFirm awaits nothing, so its task is already complete and .Result
                    // returns at once without blocking the worker.
                    var vy1 = ChangeGrabFirm(1, 0).Result;
                    if (!vy1.Item1)
                    {
                        MessageBox.Show(vy1.Item2);
                        return;

                    }
                    else
                    {
                        // Item3 is the AxisGrabUD position sampled by ChangeGrabFirm, added to
                        // 198: a reading of 12 sends A to 210.
                        var vt4 = OpenUdLrMove(num10, 198, (float)vy1.Item3);

                        // A then moves to 12.604, and a failure shows the target and ends the
                        // task.
                        var vt3 = OpenUdLrMove(0, 12.604f);
                        if (!vt3.Item1)
                        {
                            MessageBox.Show(vt3.Item2);
                            return;
                        }
                        // num8 is -10 here, so this block always runs on the current path.
                        if (num8 != 0f)
                        {
                            AxisSet axisSet = new AxisSet();
                            axisSet.AxisGrabFB.CurPos =0;
                            axisSet.AxisGrabFB.CurPos = 0;
                            axisSet.AxisGrabFB.CurPos = (float)0;
                            // Builds the target through Sequencing from the current AxisGrabFB
                            // position and the values 317.806 and 0, then moves with
                            // MoveAbsBySync.
                            DriverManager.DriverComponents.AxesComp.MoveAbsBySync(DriverComponents.AxesComp.GetAxisSet(0).Sequencing(new float[]
                            {
                                    DriverComponents.AxesComp.GetAxisSet(0).AxisGrabFB.CurPos
                            }, new float[]
                            {
                                    317.806f,
                                    0
                            }), false, 1);
                            DriverManager.DriverComponents.AxesComp.MoveAbsBySync(DriverManager.DriverComponents.AxesComp.GetAxisSet(0).Sequencing(new float[]
                            {
                                axisSet.AxisGrabFB.CurPos
                            }, new float[]
                            {
                            }), false, 1);
                        }
                    }
                }
            });
        }
        /// <summary>
        /// Stores a setting in config_dict only, adding a new key or replacing an existing value;
        /// nothing is written to disk until SavePositionHlp runs.
        /// </summary>
        void SetConfigParameter(string key, string value)
        {
            bool flag = !this.config_dict.ContainsKey(key);
            if (flag)
            {
                this.config_dict.Add(key, value);
            }
            else
            {
                this.config_dict[key] = value;
            }
        }

        /// <summary>
        /// Looks the key up in config\configremark under the current directory, the file that
        /// SavePositionHlp writes.
        /// Lines are split on "&lt;==&gt;", the same separator that SavePositionHlp writes. If the
        /// file is missing or the key is absent, this returns false with an empty value.
        /// </summary>
        bool  GetConfigParameter(string key, out string value)
        {
            bool result;

            // fremark starts empty, so the lookup always reads ConfigRemarkPath.
            var fremark = "";
            if (string.IsNullOrEmpty(fremark))
            {
                fremark = ConfigRemarkPath;
            }
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            bool flag = File.Exists(fremark);
            bool flag2 = flag;
            if (flag2)
            {
                dictionary = WebRequestHelper_lh.GetDict(fremark, "<==>");
            }
            // When the file is missing the dictionary stays empty, so every key falls to the
            // not-found branch.
            bool flag3 = dictionary.ContainsKey(key);
            bool flag4 = flag3;
            if (flag4)
            {
                value = dictionary[key];
                result = true;
            }
            else
            {
                value = "";
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Builds one record of "key&lt;==&gt;value" lines and overwrites config\configremark under
        /// the current directory (ConfigRemarkPath). Any earlier content is lost. It returns true unless writing
        /// throws. The method contains no await, so it runs synchronously.
        /// </summary>
        private async Task<Tuple<bool, string>> SavePositionHlp(Dictionary<int, String> qcodeDict, Dictionary<int, Point3D> PositionDict)
        {
            // Collects the nozzle record lines; they are written before the config_dict settings.
            Dictionary<string, string> nozzleDict = new Dictionary<string, string>();
            string nozzlestr=string.Empty;
            // A missing file or entry leaves nozzlestr empty, so the code list starts from
            // nothing.
            GetConfigParameter("QCode", out nozzlestr);
            foreach(var itemv in qcodeDict) {
                // A code already in the list is not added again.
                if(nozzlestr.Replace("\r", "").Split('\n').Contains(itemv.Value))
                {
                    continue;
                }else
                {
                    // Each new code is appended with CRLF and the whole list is stored back in
                    // config_dict; with "A1\r\n" already listed, adding B2 gives "A1\r\nB2\r\n".
                    nozzlestr+=$"{itemv.Value}\r\n";
					SetConfigParameter("QCode", nozzlestr);
				}
			}

            // Each branch adds the same key names, so PositionDict may hold only one of the keys 1
            // to 6; a second would make Dictionary.Add throw ArgumentException. Keys outside 1 to
            // 6 add no lines, and every key used must also be in qcodeDict.
            foreach (var itemp in PositionDict)
        {
            if(itemp.Key == 1) {
                    // QmNo joins the text box content and the code stored for this key;
                    // gunPositioning passes the text box content as that code, so "Q7" becomes
                    // "Q7-Q7".
                    string text = this.txtQCode.Text + "-" + qcodeDict[itemp.Key];
					nozzleDict.Add("QmNo", text);
					nozzleDict.Add("PosX", itemp.Value.X.ToString());
					nozzleDict.Add("PosY", itemp.Value.Y.ToString());
					nozzleDict.Add("PosZ", itemp.Value.Z.ToString());
					// Speed, Rotate, the AWay and AReset values, Squeeze, Spread, XOffset, YReset1
					// and ZReset1 are written the same way for every nozzle; only YOffset,
					// XOffset1, YOffset1 and XReset1 differ by key.
					nozzleDict.Add("Speed", "400");
					nozzleDict.Add("Rotate", "180");
					nozzleDict.Add("AWay1Front", "474.5");
					nozzleDict.Add("AWay2Front", "424.5");
					nozzleDict.Add("AReset1BackFront", "414.5");
					nozzleDict.Add("AReset2XDir", "20");
					// Both lines carry prenozzlefirmvalue, which is "0" after gunPositioning.
					nozzleDict.Add("Squeeze", this.prenozzlefirmvalue);
					nozzleDict.Add("Spread", prenozzlefirmvalue);
					nozzleDict.Add("XOffset", 0.ToString());
					nozzleDict.Add("YOffset", (9.625f).ToString());
					nozzleDict.Add("XOffset1", (2.605f).ToString());
					nozzleDict.Add("YOffset1", (9.825f).ToString());
					nozzleDict.Add("XReset1", 64f.ToString());
					nozzleDict.Add("YReset1", (0).ToString());
					nozzleDict.Add("ZReset1", 0.ToString());

				}
    else if(itemp.Key == 2)
{
                    string text = this.txtQCode.Text + "-" + qcodeDict[itemp.Key];
					nozzleDict.Add("QmNo", text);
					nozzleDict.Add("PosX", itemp.Value.X.ToString());
					nozzleDict.Add("PosY", itemp.Value.Y.ToString());
					nozzleDict.Add("PosZ", itemp.Value.Z.ToString());
					nozzleDict.Add("Speed", "400");
					nozzleDict.Add("Rotate", "180");
					nozzleDict.Add("AWay1Front", "474.5");
					nozzleDict.Add("AWay2Front", "424.5");
					nozzleDict.Add("AReset1BackFront", "414.5");
					nozzleDict.Add("AReset2XDir", "20");
					nozzleDict.Add("Squeeze", this.prenozzlefirmvalue);
					nozzleDict.Add("Spread", prenozzlefirmvalue);
					nozzleDict.Add("XOffset", 0.ToString());
					nozzleDict.Add("YOffset", (9.96f).ToString());
					nozzleDict.Add("XOffset1", (-22.595f).ToString());
					nozzleDict.Add("YOffset1", (10.16f).ToString());
					nozzleDict.Add("XReset1", 43.8f.ToString());
					nozzleDict.Add("YReset1", (0).ToString());
					nozzleDict.Add("ZReset1", 0.ToString());
				}
    else if(itemp.Key == 3) 
             {
                    string text = this.txtQCode.Text + "-" + qcodeDict[itemp.Key];
					nozzleDict.Add("QmNo", text);
					nozzleDict.Add("PosX", itemp.Value.X.ToString());
					nozzleDict.Add("PosY", itemp.Value.Y.ToString());
					nozzleDict.Add("PosZ", itemp.Value.Z.ToString());
					nozzleDict.Add("Speed", "400");
					nozzleDict.Add("Rotate", "180");
					nozzleDict.Add("AWay1Front", "474.5");
					nozzleDict.Add("AWay2Front", "424.5");
					nozzleDict.Add("AReset1BackFront", "414.5");
					nozzleDict.Add("AReset2XDir", "20");
					nozzleDict.Add("Squeeze", this.prenozzlefirmvalue);
					nozzleDict.Add("Spread", prenozzlefirmvalue);
					nozzleDict.Add("XOffset", 0.ToString());
					nozzleDict.Add("YOffset", (9.8f).ToString());
					nozzleDict.Add("XOffset1", (-52.595f).ToString());
					nozzleDict.Add("YOffset1", (10f).ToString());
					nozzleDict.Add("XReset1", 13f.ToString());
					nozzleDict.Add("YReset1", (0).ToString());
					nozzleDict.Add("ZReset1", 0.ToString());
				}
    else if(itemp.Key ==4) 
             {
                    string text = this.txtQCode.Text + "-" + qcodeDict[itemp.Key];
					nozzleDict.Add("QmNo", text);
					nozzleDict.Add("PosX", itemp.Value.X.ToString());
					nozzleDict.Add("PosY", itemp.Value.Y.ToString());
					nozzleDict.Add("PosZ", itemp.Value.Z.ToString());
					nozzleDict.Add("Speed", "400");
					nozzleDict.Add("Rotate", "180");
					nozzleDict.Add("AWay1Front", "474.5");
					nozzleDict.Add("AWay2Front", "424.5");
					nozzleDict.Add("AReset1BackFront", "414.5");
					nozzleDict.Add("AReset2XDir", "20");
					nozzleDict.Add("Squeeze", this.prenozzlefirmvalue);
					nozzleDict.Add("Spread", prenozzlefirmvalue);
					nozzleDict.Add("XOffset", 0.ToString());
					nozzleDict.Add("YOffset", (9.8f).ToString());
					nozzleDict.Add("XOffset1", (-17.595f).ToString());
					nozzleDict.Add("YOffset1", (10f).ToString());
					nozzleDict.Add("XReset1", 49f.ToString());
					nozzleDict.Add("YReset1", (0).ToString());
					nozzleDict.Add("ZReset1", 0.ToString());
				}
    else if(itemp.Key == 5) {
                    string text = this.txtQCode.Text + "-" + qcodeDict[itemp.Key];
					nozzleDict.Add("QmNo", text);
					nozzleDict.Add("PosX", itemp.Value.X.ToString());
					nozzleDict.Add("PosY", itemp.Value.Y.ToString());
					nozzleDict.Add("PosZ", itemp.Value.Z.ToString());
					nozzleDict.Add("Speed", "400");
					nozzleDict.Add("Rotate", "180");
					nozzleDict.Add("AWay1Front", "474.5");
					nozzleDict.Add("AWay2Front", "424.5");
					nozzleDict.Add("AReset1BackFront", "414.5");
					nozzleDict.Add("AReset2XDir", "20");
					nozzleDict.Add("Squeeze", this.prenozzlefirmvalue);
					nozzleDict.Add("Spread",prenozzlefirmvalue);
					nozzleDict.Add("XOffset", 0.ToString());
					nozzleDict.Add("YOffset", (9.56f).ToString());
					nozzleDict.Add("XOffset1", (17.605f).ToString());
					nozzleDict.Add("YOffset1", (9.76f).ToString());
					nozzleDict.Add("XReset1", 81f.ToString());
					nozzleDict.Add("YReset1", (0).ToString());
					nozzleDict.Add("ZReset1", 0.ToString());
				}
    else if(itemp.Key == 6) {
                    string text = this.txtQCode.Text + "-" + qcodeDict[itemp.Key];
					nozzleDict.Add("QmNo", text);
					nozzleDict.Add("PosX", itemp.Value.X.ToString());
					nozzleDict.Add("PosY", itemp.Value.Y.ToString());
					nozzleDict.Add("PosZ", itemp.Value.Z.ToString());
					nozzleDict.Add("Speed", "400");
					nozzleDict.Add("Rotate", "180");
					nozzleDict.Add("AWay1Front", "474.5");
					nozzleDict.Add("AWay2Front", "424.5");
					nozzleDict.Add("AReset1BackFront", "414.5");
					nozzleDict.Add("AReset2XDir", "20");
					nozzleDict.Add("Squeeze", this.prenozzlefirmvalue);
					nozzleDict.Add("Spread", prenozzlefirmvalue);
					nozzleDict.Add("XOffset", 0.ToString());
					nozzleDict.Add("YOffset", (9f).ToString());
					nozzleDict.Add("XOffset1", (47.605f).ToString());
					nozzleDict.Add("YOffset1", (9.2f).ToString());
					nozzleDict.Add("XReset1", 111f.ToString());
					nozzleDict.Add("YReset1", (0).ToString());
					nozzleDict.Add("ZReset1", 0.ToString());
				}
        }

            // Each pair becomes one "key<==>value" CRLF line, the format GetConfigParameter parses
            // back.
            StringBuilder sb = new StringBuilder();

            // The record is written with the settings kept in config_dict, the QCode list among them.
            foreach (var data in nozzleDict.Concat(config_dict))
            {
                // Because Concat keeps duplicates, a key present in both nozzleDict and
                // config_dict is written twice.
                sb.Append(data.Key + "<==>" + data.Value + "\r\n");
            }

            // Writes the whole text at once, replacing the file, in a config folder made if missing.
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigRemarkPath));
            // This runs before the method returns, so the file is already written when
            // gunPositioning's call comes back.
            File.WriteAllText(ConfigRemarkPath, sb.ToString());
            // Any exception from creating the folder or writing the file leaves this line
            // unreached and ends up in the returned task instead.
            return Tuple.Create(true, string.Empty);
        }

        /// <summary>
        /// Returns the gripper axes toward their start: if A is at or below the gripper's
        /// YieldAxisxPos it is moved there first, then X goes to YieldAxisinitPos, each at its own
        /// axis speed. A failed move shows a box and stops.
        /// </summary>
        public void reSet()
        {
            // Uses GetAxisSet with no argument, while the other methods here pass index 0; posX
            // and posZ are read but not used below.
            var data1 = DriverComponents.AxesComp.GetAxisSet();

			var posX = data1.AxisGrabUD.CurPos;
			var posY = data1.AxisGrabFB.CurPos;
            var posZ = data1.AxisGripZ.CurPos;

			// The positions compared and targeted come from the gripper found by
			// DCmd.RegGripExecNozzleCode, not from GetAxisSet(0).Gripper.
			var data2 = DriverComponents.GrippersComp.GetGripperByType(DCmd.RegGripExecNozzleCode);

            // With posY 100 and YieldAxisxPos 150, A moves to 150 before X; with posY 200, A stays
            // where it is and only X moves.
            if (posY <= data2.YieldAxisxPos)
            {
                //先动Y轴
                if (DriverComponents.AxesComp.MoveAbsSingleWait("A",
                 Convert.ToSingle(data2.YieldAxisxPos)
                  , Convert.ToSingle(DriverComponents.AxesComp.GetAxisSet(0).AxisGrabFB.Speed)
                  , true, false, 1))
                {
                    Console.WriteLine("正在移动归零x");

                }
                else
                {
                    MessageBox.Show("单轴移动x异常,请重新归零");
                    return;
                }

            }
			// X moves to YieldAxisinitPos at the AxisGrabUD speed and the call waits for the
			// result.
			var vms = DriverComponents.AxesComp.MoveAbsSingleWait("X",
						   Convert.ToSingle(data2.YieldAxisinitPos)
						   , Convert.ToSingle(DriverComponents.AxesComp.GetAxisSet(0).AxisGrabUD.Speed)
						   , true, false, 1);
			// Success needs no further step; only the failure branch shows a box.
			if (vms)
			{
			}
			else
			{

				MessageBox.Show("单轴移动X1异常,请重新归零");
				return;

			}
		}
    }
}
