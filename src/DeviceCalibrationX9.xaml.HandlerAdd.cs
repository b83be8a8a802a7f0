/*
 * Button handlers for calibration that drive axes through tipsComp. Target positions and speeds
 * come from tipsComp.AxisChoiceChannelS and channelComp.AxisChannelS, indexed by fixed numbers or
 * by fields such as btsAxisCalibLeftRPos. Several handlers first raise Z to a height built from
 * FsLimit and CurPos. Tip checks through ADPCheckTip write into MethodAction.Instance.hasTips[0]
 * and, in one handler, into the 2x2 Rects of the first rack area. The grab handlers branch on the
 * first radio in idCalibRadios1, and some of their motion sequences stop at the first call that
 * returns false.
 */
using System;
using System.Linq;
using System.Windows;
using DriverLib.Engine;
using System.Windows.Controls;
using System.Linq.Expressions;
using DriverLibrary;
using System.Windows.Threading;
using DriverManager;
using DriverLibrary.Config;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationX9 
    {

        /// <summary>
        /// Moves the axis at index 0 to the Data of the entry at btsAxisCalibLeftRPos, at the speed
        /// held in channelComp at btsAxisCalibLeftRSpeed.
        /// </summary>
        private void btnAxisCalibLeft_Click(object sender, RoutedEventArgs e)
        {
            bool ret;
            AxisSet a = tipsComp.AxisChoiceChannelS[0];
            float pos = tipsComp.AxisChoiceChannelS[btsAxisCalibLeftRPos].Data;
            int speed = channelComp.AxisChannelS[btsAxisCalibLeftRSpeed].Data;
            ret = tipsComp.MoveAbsZ(a.Name, pos, speed);
        }
        private void btnAxisCalibGet_Click(object sender, RoutedEventArgs e)
        {
            // Copies each axis's current position into the entry at the same index in
            // channelComp.AxisChannelS, so AxisChannelS needs at least as many entries as
            // AxisChoiceChannelS.
            for (int i = 0; i < tipsComp.AxisChoiceChannelS.Count; i++)
            {
                channelComp.AxisChannelS[i].Data = tipsComp.AxisChoiceChannelS[i].CurPos;
            }
        }
        private void btnAxisCalibSetUp_Click(object sender, RoutedEventArgs e)
        {
            float height, speed;
            bool ret;
            // The target is axis 3's FsLimit minus 8, but never less than its CurPos plus 8: with
            // FsLimit 200 and CurPos 195 it is max(192, 203) = 203; with CurPos 100 it stays 192.
            height = tipsComp.AxisChoiceChannelS[3].FsLimit - 8;
            height = Math.Max(height, tipsComp.AxisChoiceChannelS[3].CurPos + 8);
            speed = channelComp.AxisChannelS[btsTipsCalibHeight].Data;
            // The axis that moves is the one at btnArm1Pos, while the height comes from axis 3;
            // 100 is passed as the fourth argument.
            ret = tipsComp.MoveAbsZ(tipsComp.AxisChoiceChannelS[btnArm1Pos].Name, height, speed, 100);
        }
        private void btnAxisCalibSetDown_Click(object sender, RoutedEventArgs e)
        {
            float height, speed;
            bool ret;
            height = tipsComp.AxisChoiceChannelS[3].CurPos;
            speed = channelComp.AxisChannelS[btsTipsCalibHeight].Data;
            // Sends the axis at btnArm1Pos to axis 3's current position, with the same speed
            // source as the Up handler.
            ret = tipsComp.MoveAbsZ(tipsComp.AxisChoiceChannelS[btnArm1Pos].Name, height, speed, 100);
        }

        private void btnTipCalibSetUp_Click(object sender, RoutedEventArgs e)
        {
            // SelectedIndex is zero-based and ArmId is matched one-based, so the first arm gives
            // 1, and no selection (-1) gives 0. The region key joins the two texts, for example
            // "A" and "1" give "A1".
            int id = idArmComboBox.SelectedIndex + 1;
            // Find returns null when no entry matches the arm id and region text; nothing then
            // moves.
            AxisSet a = tipsComp.AxisChoiceChannelS.Find(x => x.ArmId == id && x.Region == TxtChoiceCombBox1.Text + TxtYhPosition.Text); ;
            if (a == null)
            {
                return;
            }
            // Looks up the same entry a second time, here for its stored Data, which is the final
            // target.
            float pos = tipsComp.AxisChoiceChannelS.Find(x => x.ArmId == id && x.Region == TxtChoiceCombBox1.Text + TxtYhPosition.Text).Data;
            int speed = channelComp.AxisChannelS[btsTipsCalibHeight].Data;
            float height = tipsComp.AxisChoiceChannelS[3].FsLimit - 8;
            height = Math.Max(height, tipsComp.AxisChoiceChannelS[3].CurPos + 8);
            // First raises the chosen axis to the height worked out from axis 3, passing 100 and
            // 60. The move to the stored position then runs through FuncIfTimeoutMS with 60.
            tipsComp.MoveAbsZ(a.Name, height, 100, 60);
            FuncIfTimeoutMS(() => tipsComp.MoveAbsZ(a.Name, pos, speed), 60);
        }

        private void btnTipCalibTip_Click(object sender, RoutedEventArgs e)
        {
            // The rest runs only if moving axis 0 to the value picked by btcTCalibTipsChannel
            // returns true.
            if (tipsComp.MoveAbsZ(tipsComp.AxisChoiceChannelS[0].Name, selChannelAxisByEditId(btcTCalibTipsChannel).Data))
            {
                bool ret;
                int me;
                TipsComp tipsComps = tipsComp;
                // Moves the axis at btsAxisCalibLeftRPos to its own stored Data, then moves axis 5
                // to the Data of the entry at btnArmServoPos.
                ret = tipsComps.MoveAbsZ(tipsComp.AxisChoiceChannelS[btsAxisCalibLeftRPos].Name, tipsComps.AxisChoiceChannelS[btsAxisCalibLeftRPos].Data);
                ret = tipsComps.MoveAbsZ(tipsComp.AxisChoiceChannelS[5].Name, tipsComp.AxisChoiceChannelS[btnArmServoPos].Data);
                AxisSet armAxis = tipsComps.AxisChoiceChannelS[btsAxisCalibLeftRPos];
                bool hasTips = false;
                int[] results = new int[4];
                // Checks tips on the arm of that axis, filling hasTips and four result values. A
                // nonzero return leaves before any shared state is written.
                me = tipsComps.ADPCheckTip(armAxis.ArmId, ref hasTips, results);
                if (me != 0)
                {
                    return;
                }

                // Stores the tip flag for arm slot 0 and records axis 3's current position as its
                // Data.
                MethodAction.Instance.hasTips[0] = hasTips;
                tipsComp.AxisChoiceChannelS[3].Data = tipsComp.AxisChoiceChannelS[3].CurPos;
                // The four results fill the 2x2 rects row by row: results[0] goes to [0,0],
                // results[1] to [0,1], results[2] to [1,0] and results[3] to [1,1].
                MethodAction.Instance.mccTipManagerX9.mccRackX6List[0].mccRackAreaList[0].Rects[0, 0].Data = results[0];
                MethodAction.Instance.mccTipManagerX9.mccRackX6List[0].mccRackAreaList[0].Rects[0, 1].Data = results[1];
                MethodAction.Instance.mccTipManagerX9.mccRackX6List[0].mccRackAreaList[0].Rects[1, 0].Data = results[2];
                MethodAction.Instance.mccTipManagerX9.mccRackX6List[0].mccRackAreaList[0].Rects[1, 1].Data = results[3];
            };
        }

        private void btnAxisCalibretreat_Click(object sender, RoutedEventArgs e)
        {
            bool ret;

            // Sends axis 0 to 0, then returns axis 5 to its stored Data.
            ret = tipsComp.MoveAbsZ(tipsComp.AxisChoiceChannelS[0].Name, 0);
            ret = tipsComp.MoveAbsZ(tipsComp.AxisChoiceChannelS[5].Name, tipsComp.AxisChoiceChannelS[5].Data);
        }

        private void btnGrabCalib1a_Click(object sender, RoutedEventArgs e)
        {
          bool ret1;
            int merr;
            // The axis at btnGrabCalib1APos is gripped, and entries 9, 10 and 11 serve as the X, Y
            // and Z of the block move.
            AxisSet[] axes = new AxisSet[4] { tipsComp.AxisChoiceChannelS[btnGrabCalib1APos], tipsComp.AxisChoiceChannelS[9], tipsComp.AxisChoiceChannelS[10], tipsComp.AxisChoiceChannelS[11] };
            float pos = channelComp.AxisChannelS[btcGrabCalib1A].Data;
            int speed = selChannelAxisByEditId(btcGrabCalib1VAxle).Data;
            // A single speed, taken from the entry at btcGrabCalib1VAxle, is used for the grip and
            // for the X/Y and Z moves.
            ret1 = tipsComp.Grip(axes[0].Name, pos, 100, speed);

            float[] pos2 = new float[3] { selChannelAxisByEditId(btcBlockCalibX).Data, selChannelAxisByEditId(btcBlockCalibY).Data, selChannelAxisByEditId(btcBlockCalibZ).Data };

            bool ret = tipsComp.MoveToXY(axes[1].Name, axes[2].Name, pos2[0], pos2[1], speed, true);
            bool ret2 = tipsComp.MoveAbsSingleSync(axes[3].Name, pos2[2], speed, true);
            // hasTips[0] is passed by ref as an array element, so ADPCheckTip writes the shared
            // flag in place.
            merr = MethodAction.Instance.ADPCheckTip(MethodAction.Instance.ArmIds[0], ref MethodAction.Instance.hasTips[0]);

        }
        private void btnGrabCalib1b_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so the cast throws InvalidOperationException if the
            // radio's state is null.
            bool pickUp = (bool)(idCalibRadios1[0].IsChecked);
            float height, speed;


            height = selChannelAxisByEditId(btsBlockCalibHeight).Data;
            speed = channelComp.AxisChannelS[btsTipsCalibHeight].Data;
            if (pickUp)
            {
                // In pick-up mode the height is CurPos plus 8, capped at FsLimit: with CurPos 95
                // and FsLimit 100 it becomes 100, and with CurPos 50 it becomes 58.
                if (tipsComp.AxisChoiceChannelS[0].CurPos + 8 > tipsComp.AxisChoiceChannelS[0].FsLimit)
                {
                    height = tipsComp.AxisChoiceChannelS[0].FsLimit;
                }
                else
                {
                    height = tipsComp.AxisChoiceChannelS[0].CurPos + 8;
                }

                // Pick-up order: grip axis 0 closes to 0, then Z rises to that height, and the
                // sequence stops if either returns false. After that the FB_h axis goes to 0 and
                // then to 90.
                bool ret = tipsComp.Grip(tipsComp.AxisGrabChannelS[0].Name, 0, 100, 100, 60);
                if (!ret)
                {
                    return;
                }
                ret = tipsComp.MoveAbsSingleSync(tipsComp.AxisChoiceChannelS[0].Name, height, 100, true);
                if (!ret)
                {
                    return;
                }
                tipsComp.MoveAbsSingleSync(tipsComp.AxisChoiceChannelS[btnGrabCalibgrab_FB_h].Name, 0, 100, true);
                tipsComp.MoveAbsSingleSync(tipsComp.AxisChoiceChannelS[btnGrabCalibgrab_FB_h].Name, 90, speed);

                // Repeats the Z move when the current position does not exactly equal the target.
                if (height != tipsComp.AxisChoiceChannelS[0].CurPos)
                {
                    tipsComp.MoveAbsSingleSync(tipsComp.AxisChoiceChannelS[0].Name, height, 100, true);
                }

            }
            else
            {
                // Put-down order: grab axis 0 goes to its stored Data, FB_h to 0, grab axis 1
                // rotates to 0, grab axis 4 grips to 0, axis 5 returns to the Data saved in x, and
                // axis 0 goes to 0. It stops at the first move that returns false.
                tipsComp.MoveAbsSingleSync(tipsComp.AxisGrabChannelS[0].Name, tipsComp.AxisGrabChannelS[0].Data, 100, true, 60);

                float x = tipsComp.AxisChoiceChannelS[5].Data;
                bool ret = tipsComp.MoveAbsSingleSync(tipsComp.AxisChoiceChannelS[btnGrabCalibgrab_FB_h].Name, 0, speed, true);
                if (!ret)
                {
                    return;
                }
                ret = tipsComp.Rotate(tipsComp.AxisGrabChannelS[1].Name, 0, 100, 100, 60);
                if (!ret)
                {
                    return;
                }
                ret = tipsComp.Grip(tipsComp.AxisGrabChannelS[4].Name, 0, 100, 100, 60);
                if (!ret)
                {
                    return;
                }
                ret = tipsComp.MoveAbsZ(tipsComp.AxisChoiceChannelS[5].Name, x, speed, 30000);
                if (!ret)
                {
                    return;
                }
                ret = tipsComp.MoveAbsZ(tipsComp.AxisChoiceChannelS[0].Name, 0, 100, 60);
                if (!ret)
                {
                    return;
                }
                int me = MethodAction.Instance.ADPCheckTip(MethodAction.Instance.ArmIds[0], ref MethodAction.Instance.hasTips[0], null);
                if (me != 0)
                {
                    return;
                }
            }

            // Runs after either branch unless it returned early, so a successful put-down checks
            // tips twice.
            int me1 = MethodAction.Instance.ADPCheckTip(MethodAction.Instance.ArmIds[0], ref MethodAction.Instance.hasTips[0], null);
        }
        private void btnGrabCalib1c_Click(object sender, RoutedEventArgs e)
        {
            bool pickUp = (bool)(idCalibRadios1[0].IsChecked);
            float height = selChannelAxisByEditId(btnGrabCalibB1stHeight).Data;
            float height2 = selChannelAxisByEditId(btnGrabCalibB2ndHeight).Data;
            float pitch1 = selChannelAxisByEditId(btnGrabCalibB12Pitch).Data;
            float speed1 = selChannelAxisByEditId(btnGrabCalibB1Speed).Data;
            float speed2 = selChannelAxisByEditId(btnGrabCalibB2Speed).Data;
            // The iteration count sets how many down-and-up cycles run below.
            int count = selChannelAxisByEditId(btnGrabCalibIterationTimes).Data;
            if (pickUp)
            {
                tipsComp.MoveAbsSingleSync(tipsComp.AxisGrabChannelS[0].Name, tipsComp.AxisGrabChannelS[0].Data, 100, true);
                tipsComp.MoveAbsSingleSync(tipsComp.AxisChoiceChannelS[0].Name, height, speed1, true);
                // Each cycle moves Z to height2 and back to height at speed2. A count of 3 gives
                // six moves ending at height, and a count of 0 or less gives none.
                for (int i = 1; i <= count; i++)
                {
                    tipsComp.MoveAbsSingleSync(tipsComp.AxisChoiceChannelS[0].Name, height2, speed2, true);
                    tipsComp.MoveAbsSingleSync(tipsComp.AxisChoiceChannelS[0].Name, height, speed2, true);
                }
                if (height != tipsComp.AxisChoiceChannelS[0].CurPos)
                {
                    tipsComp.MoveAbsSingleSync(tipsComp.AxisChoiceChannelS[0].Name, height, 100, true);
                }

            }
            else
            {
                // The Axis is cast to HXAxis, which throws if it is another type, and its FsLimit
                // is set to 220 before the move to 220.
                AxisSet axis = map_Gripper.GetAxisByType("GRAB_FB");
                ((HXAxis)(axis.Axis)).FsLimit = 220;
                tipsComp.MoveAbsSingleSync(axis.Name, 220, 100, true);
                tipsComp.Rotate(tipsComp.AxisGrabChannelS[1].Name, 0, 100, 100, 60);
                tipsComp.Grip(tipsComp.AxisGrabChannelS[4].Name, 0, 100, 100, 60);
                float h = tipsComp.AxisChoiceChannelS[0].Data;
                float v = tipsComp.AxisChoiceChannelS[0].CurPos;
                // When Z is within 4 of height2, waits until Z is above height2. The condition
                // reads the current position each time it is checked.
                if (v + 4 > height2)
                {
                    TaskWaitToCancel(() => { return tipsComp.AxisChoiceChannelS[0].CurPos > height2; });
                }
                // Lowers Z to 4 below the first height (for example, 50 gives 46). Grab axis 3
                // then returns to its stored Data before the tip check.
                tipsComp.MoveAbsSingleSync(tipsComp.AxisChoiceChannelS[0].Name, height - 4, 100, true);
                tipsComp.MoveAbsSingleSync(tipsComp.AxisGrabChannelS[3].Name, tipsComp.AxisGrabChannelS[3].Data, 100, true);
                int me = MethodAction.Instance.ADPCheckTip(MethodAction.Instance.ArmIds[0], ref MethodAction.Instance.hasTips[0], null);
                if (me != 0)
                {
                    return;
                }
            }
        }
    }
}
