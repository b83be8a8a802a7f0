/*
 * Drives a two-head liquid-handling gantry from a WPF calibration and test panel, through driver
 * singletons for axes and pumps (idAxis), tips (tips1, tips2) and grippers (grips1, grips2).
 * Almost every click handler follows one pattern: it disables its sender with
 * UIHelper.Controls_Disable, reads the selected head, channel or arm and any typed values, issues
 * driver calls, and then restores the controls with UIHelper.Controls_Enable. Connecting and
 * setting the global speed run inside Task.Run. Any screen value they need is read on the UI
 * thread first. Step jogs save the axis's current position into an AxisPos property before moving,
 * and the Stop handler clears the jog flag and marks every move-finish flag. Plate names in
 * plateCollection and their taught points in listPositionCoord are saved together, and the name
 * list is written to plate.json through idAxis.WriteDict.
 */
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime;
using System.Windows;
using System.Windows.Controls;
using Alvator.HXStandard;
using DriverManager;
using DriverTest.UIView.Common;
using System.Threading.Tasks;

namespace DriverTest.UIView
{
    using TipTestKind = TipTestType;

    public partial class DeviceCalibrationHXFX : UserControl
    {
        public event EventHandler closeEvent;
        /// <summary>
        /// Plate names in list-view order. The save and delete handlers index this collection with
        /// listviewPlate.SelectedIndex, so the two must stay aligned. New names are inserted at
        /// index 0.
        /// </summary>
        public ObservableCollection<string> plateCollection = new ObservableCollection<string>();
        /// <summary>
        /// The axis and pump controller that takes nearly every motion, pump, dictionary and
        /// tracking call in this panel.
        /// </summary>
        DriverManager.AxesComp idAxis = DriverManager.AxesComp.Instance;
        /// <summary>
        /// The handlers use tips1 when head.SelectedIndex is 0 and tips2 otherwise. Both fields are
        /// initialised from TipsComp.Instance.
        /// </summary>
        private DriverManager.TipsComp tips1 = DriverManager.TipsComp.Instance;
        private DriverManager.TipsComp tips2 = DriverManager.TipsComp.Instance;
        /// <summary>
        /// The handlers use grips1 for head 0 and grips2 for the other head, except the open, close
        /// and forward/back handlers. Both fields are initialised from GrippersComp.Instance.
        /// </summary>
        private DriverManager.GrippersComp grips1 = DriverManager.GrippersComp.Instance;
        private DriverManager.GrippersComp grips2 = DriverManager.GrippersComp.Instance;

        private List<string> remX1 = new List<string>();
        private List<string> remY1 = new List<string>();
        private List<string> remZ1 = new List<string>();
        private List<string> remS1 = new List<string>();
        private List<string> remG = new List<string>();
        /// <summary>
        /// Taught coordinates, one entry per plate and site. The save handler appends entries for a
        /// new plate and renames the entries of an edited plate, then calls SavePositionConfig.
        /// </summary>
        private List<PositionCoord> listPositionCoord = new List<PositionCoord>();
        private string currentTeachingLabwareName;
        /// <summary>
        /// When true, the X and gripper-X jog buttons call the Compare...Position helpers instead
        /// of moving an axis.
        /// </summary>
        private bool bIsGrabHold = false;
        /// <summary>
        /// Set false after every single-step jog and by the Stop handler.
        /// </summary>
        private bool isContinuouslyJog;
        /// <summary>
        /// The AxisPos properties hold the position read from an axis just before a step jog. The
        /// number 2 or a suffix of 2 marks the head-2 axis.
        /// </summary>
        public float AxisPosX { get; set; }
        public float AxisPosX2 { get; set; }
        public float AxisPosY1 { get; set; }
        public float AxisPosY2 { get; set; }
        public float AxisPosZ1 { get; set; }
        public float AxisPosZ2 { get; set; }
        public float AxisPosS1 { get; set; }
        public float AxisPosS2 { get; set; }
        public float AxisPosGrab { get; set; }
        public float AxisPosGrab2 { get; set; }
        public float AxisPosGrabUD { get; set; }
        public float AxisPosGrabUD2 { get; set; }
        public float AxisPosGrabFB { get; set; }
        public float AxisPosGrabFB2 { get; set; }

        public float AxisPosGrabRotate { get; set; }
        public float AxisPosGrabRotate2 { get; set; }

        public float AxisPosPump1 { get; set; }
        public float AxisPosPump2 { get; set; }
        public float AxisPosPump3 { get; set; }
        public float AxisPosPump4 { get; set; }
        /// <summary>
        /// Set true before a gripper up/down jog is checked, and set false again when DogAndStop
        /// does not report 1.
        /// </summary>
        public bool AxisIsMoveX { get; set; }
        /// <summary>
        /// Set true when a Z-up or swap jog starts, and cleared only on the branch where the
        /// DogAndStop check refuses the move.
        /// </summary>
        private bool isHead1ZUpMoving = false;
        private bool isHead2ZUpMoving = false;
        private bool isHead2SwapMoving = false;
        private bool isHead1SwapMoving = false;
        /// <summary>
        /// The Stop handler sets all five of these flags to true.
        /// </summary>
        private bool moveXfinish = false;
        private bool moveYfinish = false;
        private bool moveZfinish = false;
        private bool moveSfinish = false;
        private bool moveGfinish = false;
        int nGripperCount = 0;
        private DriverManager.HXGripper_HC.HCMotorDriverBus grip1;
        private bool bIsGripInit = false;

        /// <summary>
        /// The debug checkbox toggles the pump debug-ignore flag on the axis controller.
        /// </summary>
        private void chkDebugMode_Checked(object sender, RoutedEventArgs e) =>
            idAxis.PumpIgnoreDebug = true;

        private void chkDebugMode_Unchecked(object sender, RoutedEventArgs e) =>
            idAxis.PumpIgnoreDebug = false;


        /// <summary>
        /// Connects the components in a fixed order: axes, tips1, tips2, grips1, grips2. Each
        /// Connect runs only if every earlier one returned true, so the first failure skips the
        /// rest and the failure text is shown. All of this runs on a worker thread so the window
        /// stays responsive.
        /// </summary>
        private async void btnConnectComponents_Click(object sender, RoutedEventArgs e)
        {
            var UIValue = UIHelper.Controls_Disable(sender);

            await Task.Run(() =>
            {
                bool bRet = idAxis.Connect("def");
                if (bRet)
                    bRet = tips1.Connect();
                if (bRet)
                    bRet = tips2.Connect();
                if (bRet)
                    bRet = grips1.Connect();
                if (bRet)
                    bRet = grips2.Connect();
                // The text block belongs to the UI thread, so the status is set through the
                // Dispatcher from inside the worker task.
                this.Dispatcher.Invoke(() =>
                {
                    tbConnectStatus.Text = bRet ? "连接成功！" : "连接失败！";
                });
            });
            // Runs back on the UI thread after the await, once every connection attempt has
            // finished.
            UIHelper.Controls_Enable(UIValue);
        }

        /// <summary>
        /// Runs synchronously on the UI thread. The tip and gripper components are disconnected
        /// only inside this branch, so nothing at all is disconnected when idAxis reports it is not
        /// connected.
        /// </summary>
        private void btnDisconnect_Click(object sender, RoutedEventArgs e)
        {
            var UIValue = UIHelper.Controls_Disable(sender);
            bool bRet = idAxis.IsConnect;
            if (bRet)
            {
                idAxis.Disconnect();
                tips1.Disconnect();
                tips2.Disconnect();
                grips1.Disconnect();
                grips2.Disconnect();
                tbConnectStatus.Text = "已断开";
            }
            UIHelper.Controls_Enable(UIValue);
        }

        private async void btnSetGlobalSpeed_Click(object sender, RoutedEventArgs e)
        {
            var UIValue = UIHelper.Controls_Disable(sender);
            // Parsed on the UI thread before the task starts. Text that is not a valid float
            // throws here, before any speed is sent.
            float speed = float.Parse(tbGlobalSpeed.Text);
            // The arm and channel are read here too: the task below cannot read the screen.
            int arm = idArmComboBox.SelectedIndex, channelIndex = channel.SelectedIndex;

            await Task.Run(() =>
            {
                // Applies the global speed to axis numbers 0 to 11.
                for (int i = 0; i < 12; i++)
                {
                    idAxis.SetGloableSpeedToAxis((short)i);
                }
                // The channel is sent 1-based: channel index 0 becomes channel 1 and index 7
                // becomes 8.
                idAxis.SetGloableChannelVelAndAccVel((short)arm, (short)ConvertHelper.ToUShort(channelIndex + 1), speed);

                // Tip channels 0 to 7 on both tip components get the same typed speed.
                for (int i = 0; i < 8; i++)
                {
                    tips1.SetGloableChannelVelAndAccVel((short)i, speed);
                    tips2.SetGloableChannelVelAndAccVel((short)i, speed);
                }
                // The grippers get a fixed constant speed, not the typed value.
                grips1.SetVel(ActivityConst.MovementSpeedGripperHorizontal);
                grips2.SetVel(ActivityConst.MovementSpeedGripperHorizontal);
            });
            UIHelper.Controls_Enable(UIValue);
        }

        /// <summary>
        /// Builds an XYZSMovement from the four typed coordinates of the selected arm and awaits it
        /// through run. The controls are re-enabled after the move finishes, or after a format
        /// error has been reported.
        /// </summary>
        private async void idBtnMoveTo_Click(object sender, RoutedEventArgs e)
        {
            var UIValue = UIHelper.Controls_Disable(sender);

            try
            {
            // Any arm index other than SYSConst.MANIPULATOR_HEAD1 is treated as head 2.
            if (idArmComboBox.SelectedIndex == SYSConst.MANIPULATOR_HEAD1)
            {
                float x = Convert.ToSingle(tbXMovePos1.Text);
                float y = Convert.ToSingle(tbYMovePos1.Text);
                float z = Convert.ToSingle(tbZMovePos1.Text);
                float s = Convert.ToSingle(tbRMovePos1.Text);
                // Head 1 fills the first four coordinate slots. For example, x=10, y=20, z=30,
                // s=40 gives (HEAD1_ONLY, 10, 20, 30, 40, 0, 0, 0, 0, ...).
                await run(new XYZSMovement(SingleRoute.HEAD1_ONLY, x, y, z, s, 0, 0, 0, 0, GridChannelType.COLUMN, 1));
            }
            else
            {
                float x = Convert.ToSingle(tbXMovePos2.Text);
                float y = Convert.ToSingle(tbYMovePos2.Text);
                float z = Convert.ToSingle(tbZMovePos2.Text);
                float s = Convert.ToSingle(tbRMovePos2.Text);
                // Head 2 shares the first slot for X but puts its y, z and s in slots five to
                // seven. The same inputs give (HEAD2_ONLY, 10, 0, 0, 0, 20, 30, 40, 0, ...).
                await run(new XYZSMovement(SingleRoute.HEAD2_ONLY, x, 0, 0, 0, y, z, s, 0, GridChannelType.COLUMN, 1));
            }
            }
            catch (FormatException)
            {
                MessageBox.Show("点位无法生成，请检查！");
            }
            UIHelper.Controls_Enable(UIValue);
        }

        /// <summary>
        /// Moves the selected pump plunger to the typed absolute position. The channel is 1-based,
        /// so channel index 2 drives pump channel 3. The text box is then reset to 0.00.
        /// </summary>
        private void btnDispense_Click(object sender, RoutedEventArgs e)
        {
            var UIValue = UIHelper.Controls_Disable(sender);
            float Pos = Convert.ToSingle(tbDDestPos.Text);
            idAxis.PumpMoveAbsolute((short)head.SelectedIndex, (short)ConvertHelper.ToUShort(channel.SelectedIndex + 1), Pos, ActivityConst.idMovementPumpSpeed);

            tbDDestPos.Text = "0.00";
            UIHelper.Controls_Enable(UIValue);
        }

        /// <summary>
        /// Makes the same absolute pump move as the dispense button, to the same typed target.
        /// </summary>
        private void btnAspirate_Click(object sender, RoutedEventArgs e)
        {
            var UIValue = UIHelper.Controls_Disable(sender);
            float Pos = Convert.ToSingle(tbDDestPos.Text);
            idAxis.PumpMoveAbsolute((short)head.SelectedIndex, (short)ConvertHelper.ToUShort(channel.SelectedIndex + 1), Pos, ActivityConst.idMovementPumpSpeed);
            tbDDestPos.Text = "0.00";
            UIHelper.Controls_Enable(UIValue);
        }

        /// <summary>
        /// Moves the plunger by the typed amount from where it stands, instead of to an absolute
        /// target.
        /// </summary>
        private void btnAddLiquid_Click(object sender, RoutedEventArgs e)
        {
            var UIValue = UIHelper.Controls_Disable(sender);
            float Pos = Convert.ToSingle(tbDDestPos.Text);
            idAxis.PumpMoveRelative((short)head.SelectedIndex, (short)ConvertHelper.ToUShort(channel.SelectedIndex + 1), Pos, ActivityConst.idMovementPumpSpeed);
            tbDDestPos.Text = "0.00";
            UIHelper.Controls_Enable(UIValue);
        }

        /// <summary>
        /// Runs the add-liquid routine on the tip of the selected head and channel, using that
        /// tip's configured height.
        /// </summary>
        private void btnATipEmpty_Click(object sender, RoutedEventArgs e)
        {
            var UIValue = UIHelper.Controls_Disable(sender);
            short slot = (short)channel.SelectedIndex;
            float tipZ = MachineInfoEntity.instance.Tips[(short)head.SelectedIndex][slot].TipHeight;
            // This constant is the pump target only while pump coordinates are ignored. Otherwise
            // the pump's configured maximum stroke replaces it.
            float pumpPos = ActivityConst.PumpTestAddLiquid;

            if (!idAxis.PumpIgnoreCoord)
            {
                // AxisPump holds four pumps per head, so the index is head*4+channel. For example,
                // head 1 with channel 2 gives AxisPump[6].
                pumpPos = MachineInfoEntity.instance.AxisPump[(short)(head.SelectedIndex * 4) + slot].MaxStroke;
            }

            if (head.SelectedIndex == 0)
            {
                // The liquid-ignore flag is cleared before AddLiquid on either head, so the
                // routine runs with liquid handling active.
                idAxis.PumpIgnoreLiquid = false;
                tips1.AddLiquid((short)slot, tipZ, ActivityConst.TestTipDelta, ActivityConst.TipsPumpMinVelMlPerSec, pumpPos, ActivityConst.MovementSpeedTipZVertical);
            }
            else
            {
                idAxis.PumpIgnoreLiquid = false;
                tips2.AddLiquid((short)slot, tipZ, ActivityConst.TestTipDelta, ActivityConst.TipsPumpMinVelMlPerSec, pumpPos, ActivityConst.MovementSpeedTipZVertical);
            }
            UIHelper.Controls_Enable(UIValue);
            // The completion box appears after the controls are re-enabled, and it blocks until it
            // is dismissed.
            MessageBox.Show("完成");
        }

        private void btnCheckTip_Click(object sender, RoutedEventArgs e)
        {
            var UIValue = UIHelper.Controls_Disable(sender);
            if (head.SelectedIndex == 0)
            {
                // Tips is indexed by head, then by channel, so head 0 reads Tips[0][channel].
                tips1.CheckTips(false, MachineInfoEntity.instance.Tips[0][(short)channel.SelectedIndex].TipHeight);
            }
            else
            {
                tips2.CheckTips(false, MachineInfoEntity.instance.Tips[1][(short)channel.SelectedIndex].TipHeight);
            }
            UIHelper.Controls_Enable(UIValue);
            MessageBox.Show("完成");
        }

        /// <summary>
        /// Drops the tip of the selected channel into its rack slot, using the S position taught
        /// for channel 1 of that head.
        /// </summary>
        private void btnDropDiti_Click(object sender, RoutedEventArgs e)
        {
            var UIValue = UIHelper.Controls_Disable(sender);
            DropTips tipsAdapter = DropTips.instance;
            // The tips1 connection is checked even when head 2 is selected. If either check fails,
            // no drop happens and no message is shown.
            if (idAxis.IsConnect && tips1.IsTipsConnect)
            {
                // These locals hide the head and channel combo boxes, which is why the boxes are
                // reached through this.
                short head = (short)this.head.SelectedIndex;
                short channel = (short)this.channel.SelectedIndex;
                (head == 0 ? tips1 : tips2).SetGloableChannelVelAndAccVel((short)channel, 2000F);
                if (head == 0)
                {
                    tipsAdapter.GantryDrop(tips1, StaticParam.TipRackS1[channel], StaticParam.AxisPositionS1[(int)PositionName.TIP1_CHANNEL1_XY], channel, MachineInfoEntity.instance.Tips[head][channel].TipHeight);
                }
                else
                {
                    tipsAdapter.GantryDrop(tips2, StaticParam.TipRackS2[channel], StaticParam.AxisPositionS2[(int)PositionName.TIP2_CHANNEL1_XY], channel, MachineInfoEntity.instance.Tips[head][channel].TipHeight);
                }
            }
            UIHelper.Controls_Enable(UIValue);
        }

        /// <summary>
        /// Steps the selected head's Z axis upward by the typed step. The move happens only when
        /// DogAndStop reports 1.
        /// </summary>
        private void btnZUp_Click(object sender, RoutedEventArgs e)
        {
            var UIValue = UIHelper.Controls_Disable(sender);
            short recvIsOrg = 0;
            // Step text that is not a valid number re-enables the controls and returns before any
            // axis call.
            if (!float.TryParse(tbZJogMoveStep.Text, out float delta))
            {
                UIHelper.Controls_Enable(UIValue);
                return;
            }
            if (head.SelectedIndex == 0)
            {
                // DogAndStop writes its result into recvIsOrg. Only the value 1 allows the jog;
                // any other value shows the message box and leaves the axis where it is.
                idAxis.DogAndStop(AxesComp.IDAxisHead1Z, ref recvIsOrg);
                if (recvIsOrg == 1)
                {
                    // The position is saved before JogMove, so AxisPosZ1 holds the starting point
                    // of this step.
                    AxisPosZ1 = idAxis.GetPos(AxesComp.IDAxisHead1Z);
                    // Direction 1 is used for up; the down handler passes 0.
                    idAxis.JogMove(AxesComp.IDAxisHead1Z, 1, delta, 0, ActivityConst.MovementSpeedVertical);
                    isContinuouslyJog = false;
                }
                else
                {
                    MessageBox.Show("已到达凹槽");
                }
            }
            else
            {
                idAxis.DogAndStop(AxesComp.IDAxisHead2Z, ref recvIsOrg);
                if (recvIsOrg == 1)
                {
                    AxisPosZ2 = idAxis.GetPos(AxesComp.IDAxisHead2Z);
                    idAxis.JogMove(AxesComp.IDAxisHead2Z, 1, delta, 0, ActivityConst.MovementSpeedVertical);
                    isContinuouslyJog = false;
                }
                else
                {
                    MessageBox.Show("已到达凹槽");
                }
            }
            UIHelper.Controls_Enable(UIValue);
        }

        /// <summary>
        /// Steps Z downward with no DogAndStop check. The only guard is a step value that parses.
        /// </summary>
        private void idBtnDown_Click(object sender, RoutedEventArgs e)
        {
            var UIValue = UIHelper.Controls_Disable(sender);
            if (!float.TryParse(tbZJogMoveStep.Text, out float delta))
            {
                UIHelper.Controls_Enable(UIValue);
                return;
            }
            if (head.SelectedIndex == 0)
            {
                AxisPosZ1 = idAxis.GetPos(AxesComp.IDAxisHead1Z);
                idAxis.JogMove(AxesComp.IDAxisHead1Z, 0, delta, 0, ActivityConst.MovementSpeedVertical);
                isContinuouslyJog = false;
            }
            else
            {
                AxisPosZ2 = idAxis.GetPos(AxesComp.IDAxisHead2Z);
                idAxis.JogMove(AxesComp.IDAxisHead2Z, 0, delta, 0, ActivityConst.MovementSpeedVertical);
                isContinuouslyJog = false;
            }
            UIHelper.Controls_Enable(UIValue);
        }

        /// <summary>
        /// Steps head 1's X axis in the negative direction, whichever head is selected. While
        /// bIsGrabHold is set, it runs the X comparison instead.
        /// </summary>
        private void btnXLeft_Click(object sender, RoutedEventArgs e)
        {
            var UIValue = UIHelper.Controls_Disable(sender);
            if (bIsGrabHold)
            {
                CompareAxisXPosition();
            }
            else
            {
                move(AxesComp.IDAxisHead1X, -1);
            }
            UIHelper.Controls_Enable(UIValue);
        }

        /// <summary>
        /// The mirror of the left button: +1 on head 1's X axis, or the comparison while
        /// bIsGrabHold is set.
        /// </summary>
        private void btnXRight_Click(object sender, RoutedEventArgs e)
        {
            var UIValue = UIHelper.Controls_Disable(sender);
            if (bIsGrabHold)
            {
                CompareAxisXPosition();
            }
            else
            {
                move(AxesComp.IDAxisHead1X,1);
            }
            UIHelper.Controls_Enable(UIValue);
        }

        /// <summary>
        /// Like btnZUp, but it first stores the current X text into the static taught X for
        /// TIP1_CHANNEL1_XY, which btnMovegripper later moves to.
        /// </summary>
        private void idBtnUpRight_Click(object sender, RoutedEventArgs e)
        {
            var UIValue = UIHelper.Controls_Disable(sender);
            DriverTest.UIView.Common.StaticParam.AxisPositionX1[(int)PositionName.TIP1_CHANNEL1_XY] = Convert.ToSingle(tbXCurPos.Text);
            short recvIsOrg = 0;
            // Uses Convert.ToSingle, so a non-numeric step throws here, after the X value has
            // already been stored.
            float delta = Convert.ToSingle(tbZJogMoveStep.Text);
            if (head.SelectedIndex == 0)
            {
                // The moving flag is raised before the check and lowered only on the refused path.
                isHead1ZUpMoving = true;
                idAxis.DogAndStop(AxesComp.IDAxisHead1Z, ref recvIsOrg);

                if (recvIsOrg == 1)
                {
                    AxisPosZ1 = idAxis.GetPos(AxesComp.IDAxisHead1Z);
                    idAxis.JogMove(AxesComp.IDAxisHead1Z, 1, delta, 0, ActivityConst.MovementSpeedVertical);
                }
                else
                {
                    isHead1ZUpMoving = false;
                    MessageBox.Show("已到达凹槽");
                }
            }
            else
            {
                isHead2ZUpMoving = true;
                idAxis.DogAndStop(AxesComp.IDAxisHead2Z, ref recvIsOrg);

                if (recvIsOrg == 1)
                {
                    AxisPosZ2 = idAxis.GetPos(AxesComp.IDAxisHead2Z);
                    idAxis.JogMove(AxesComp.IDAxisHead2Z, 1, delta, 0, ActivityConst.MovementSpeedVertical);
                }
                else
                {
                    isHead2ZUpMoving = false;
                    MessageBox.Show("已到达凹槽");
                }
            }
            UIHelper.Controls_Enable(UIValue);
        }

        /// <summary>
        /// Steps head 1's swap axis by -1 through move, whichever head is selected.
        /// </summary>
        private void btnSwapL_Click(object sender, RoutedEventArgs e)
        {
            var UIValue = UIHelper.Controls_Disable(sender);
            move(AxesComp.IDAxisHead1S,-1);
            UIHelper.Controls_Enable(UIValue);
        }

        /// <summary>
        /// Steps head 1's swap axis by +1 through move, whichever head is selected.
        /// </summary>
        private void btnSwapR_Click(object sender, RoutedEventArgs e)
        {

            var UIValue = UIHelper.Controls_Disable(sender);
            move(AxesComp.IDAxisHead1S,1);
            UIHelper.Controls_Enable(UIValue);
        }

        /// <summary>
        /// Stores the current swap text as head 2's taught S position, then raises Z by the step
        /// and, under a second condition, jogs the swap axis.
        /// </summary>
        private void btnSwapLeftDown_Click(object sender, RoutedEventArgs e)
        {
            var UIValue = UIHelper.Controls_Disable(sender);
            DriverTest.UIView.Common.StaticParam.AxisPositionS2[(int)PositionName.TIP2_CHANNEL1_XY] = Convert.ToSingle(tbDCurPos.Text);
            short recvIsOrg1 = 0;
            short recvIsOrg2 = 0;
            float delta = Convert.ToSingle(tbZJogMoveStep.Text);
            if (head.SelectedIndex == 0)
            {
                isHead1SwapMoving = true;
                // Both DogAndStop calls run before any move, so both results are known when the
                // branch is chosen.
                idAxis.DogAndStop(AxesComp.IDAxisHead1Z, ref recvIsOrg1);
                idAxis.DogAndStop(AxesComp.IDAxisHead1S, ref recvIsOrg2);
                // Z moves only when its check reports 1. The swap jog then runs only when the S
                // check reports 0, and it never runs if Z was refused.
                if (recvIsOrg1 == 1)
                {
                    AxisPosZ1 = idAxis.GetPos(AxesComp.IDAxisHead1Z);
                    idAxis.JogMove(AxesComp.IDAxisHead1Z, 1, delta, 0, ActivityConst.MovementSpeedVertical);
                    isContinuouslyJog = false;
                    if (recvIsOrg2 == 0)
                    { 
                        // The swap jog distance is the stored AxisPosS1 value, not the typed step.
                        // This handler does not update AxisPosS1 itself.
                        idAxis.JogMove(AxesComp.IDAxisHead1S, 1, AxisPosS1, 0, ActivityConst.MovementSpeedLeftRightTranslation);
                        isContinuouslyJog = false;
                    }
                }
                else
                {
                    isHead1SwapMoving = false;
                    MessageBox.Show("已到达凹槽");
                }
            }
            else
            {
                isHead2SwapMoving = true;
                idAxis.DogAndStop(AxesComp.IDAxisHead2Z, ref recvIsOrg1);
                idAxis.DogAndStop(AxesComp.IDAxisHead2S, ref recvIsOrg2);
                if (recvIsOrg1 == 1)
                {
                    AxisPosZ2 = idAxis.GetPos(AxesComp.IDAxisHead2Z);
                    idAxis.JogMove(AxesComp.IDAxisHead2Z, 1, delta, 0, ActivityConst.MovementSpeedVertical);
                    isContinuouslyJog = false;
                    if (recvIsOrg2 == 0)
                    {
                        idAxis.JogMove(AxesComp.IDAxisHead2S, 1, AxisPosS2, 0, ActivityConst.MovementSpeedLeftRightTranslation);
                        isContinuouslyJog = false;
                    }
                }
                else
                {
                    isHead2SwapMoving = false;
                    MessageBox.Show("已到达凹槽");
                }
            }
            UIHelper.Controls_Enable(UIValue);
        }

        /// <summary>
        /// Parks the selected head over its gripper position. The swap-tip arrival check comes
        /// first, then four absolute moves in order.
        /// </summary>
        private void btnMovegripper_Click(object sender, RoutedEventArgs e)
        {
            var UIValue = UIHelper.Controls_Disable(sender);
            if (head.SelectedIndex == 0)
            {
                bool isCome = idAxis.IsSwapTipCome1(out string msg);
                // The swap-tip arrival check is enforced unless the axes are set to ignore all
                // error codes. On failure the message is shown, the controls are enabled again and
                // no axis moves.
                if (!idAxis.IgnoreAllErrCode)
                {
                    if (!isCome)
                    {
                        MessageBox.Show(msg);
                        UIHelper.Controls_Enable(UIValue);
                        return;
                    }

                }
                // Z goes 300 units above the taught Z, so the X and S moves happen raised. For
                // example, a taught Z of 1200 gives a first target of 1500.
                idAxis.MoveAbsolute(AxesComp.IDAxisHead1Z, 1, StaticParam.AxisPositionZ1[(int)PositionName.TIP1_CHANNEL1_XY] + 300F, ActivityConst.MovementSpeedVertical);

                // X goes to the taught X for TIP1_CHANNEL1_XY. That value may have been just
                // stored by idBtnUpRight.
                idAxis.MoveAbsolute(AxesComp.IDAxisHead1X, 1, StaticParam.AxisPositionX1[(int)PositionName.TIP1_CHANNEL1_XY], ActivityConst.MovementSpeedLeftRightTranslation);
               
                    idAxis.MoveAbsolute(AxesComp.IDAxisHead1S, 1, StaticParam.AxisPositionS1[(int)PositionName.GRIP1_XY], ActivityConst.MovementSpeedLeftRightTranslation);
              
                // The last move lowers Z back to the taught Z, after the horizontal moves.
                idAxis.MoveAbsolute(AxesComp.IDAxisHead1Z, 1, StaticParam.AxisPositionZ1[(int)PositionName.TIP1_CHANNEL1_XY], ActivityConst.MovementSpeedVertical);
            }
            else
            {
                // The head-2 path mirrors the head-1 path, with head-2 axes, the head-2 arrival
                // check and the GRIP2_XY swap position.
                bool isCome = idAxis.IsSwapTipCome2(out string msg);
                if (!idAxis.IgnoreAllErrCode)
                {
                    if (!isCome)
                    {
                        MessageBox.Show(msg);
                        UIHelper.Controls_Enable(UIValue);
                        return;
                    }
                }
                idAxis.MoveAbsolute(AxesComp.IDAxisHead2Z, 1, StaticParam.AxisPositionZ2[(int)PositionName.TIP2_CHANNEL1_XY] + 300F, ActivityConst.MovementSpeedVertical);
                idAxis.MoveAbsolute(AxesComp.IDAxisHead2X, 1, StaticParam.AxisPositionX2[(int)PositionName.TIP2_CHANNEL1_XY], ActivityConst.MovementSpeedLeftRightTranslation);

                    idAxis.MoveAbsolute(AxesComp.IDAxisHead2S, 1, StaticParam.AxisPositionS2[(int)PositionName.GRIP2_XY], ActivityConst.MovementSpeedLeftRightTranslation);

                idAxis.MoveAbsolute(AxesComp.IDAxisHead2Z, 1, StaticParam.AxisPositionZ2[(int)PositionName.TIP2_CHANNEL1_XY], ActivityConst.MovementSpeedVertical);
            }
            UIHelper.Controls_Enable(UIValue);
        }

        /// <summary>
        /// Closes both grippers, whichever head is selected.
        /// </summary>
        private void btnGripClose_Click(object sender, RoutedEventArgs e)
        {
            var UIValue = UIHelper.Controls_Disable(sender);
            grips1.Close();
            grips2.Close();
            UIHelper.Controls_Enable(UIValue);
        }

        /// <summary>
        /// Opens both grippers, whichever head is selected.
        /// </summary>
        private void btnGripOpen_Click(object sender, RoutedEventArgs e)
        {
            var UIValue = UIHelper.Controls_Disable(sender);
            grips1.Open();
            grips2.Open();
            UIHelper.Controls_Enable(UIValue);
        }

        /// <summary>
        /// The clockwise button calls Downward on the selected head's gripper, and the
        /// counter-clockwise button below calls Upward.
        /// </summary>
        private void btnGripCWRotate_Click(object sender, RoutedEventArgs e)
        {
            var UIValue = UIHelper.Controls_Disable(sender);
            if (head.SelectedIndex == 0)
            {
                grips1.Downward();
            }
            else
            {
                grips2.Downward();
            }
            UIHelper.Controls_Enable(UIValue);
        }

        private void btnGripCCWRotate_Click(object sender, RoutedEventArgs e)
        {
            var UIValue = UIHelper.Controls_Disable(sender);
            if (head.SelectedIndex == 0)
            {
                grips1.Upward();
            }
            else
            {
                grips2.Upward();
            }
            UIHelper.Controls_Enable(UIValue);
        }

        /// <summary>
        /// The gripper is chosen by whether the selected channel belongs to head 1, not by the head
        /// combo box. This button calls Rearward.
        /// </summary>
        private void btnGripForward_Click(object sender, RoutedEventArgs e)
        {
            var UIValue = UIHelper.Controls_Disable(sender);
            if (NormalChannel.GetHead1Channel((short)channel.SelectedIndex))
            {
                grips1.Rearward();
            }
            else
            {
                grips2.Rearward();
            }
            UIHelper.Controls_Enable(UIValue);
        }

        /// <summary>
        /// This button calls Forward on the gripper of the head that owns the selected channel.
        /// </summary>
        private void btnGripBackward_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            if (NormalChannel.GetHead1Channel((short)channel.SelectedIndex))
            {
                grips1.Forward();
            }
            else
            {
                grips2.Forward();
            }
            UIHelper.Controls_Enable(UIValue1);
        }

        /// <summary>
        /// Moves the selected arm's gripper to the typed X, Y, Z, up/down and forward/back values.
        /// Unlike idBtnMoveTo, this handler catches no format error.
        /// </summary>
        private async void idBtnMoveGripper_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            if (idArmComboBox.SelectedIndex == 0)
            {
                float x = Convert.ToSingle(tbGrabXMovePos1.Text);
                float y = Convert.ToSingle(tbGrabYMovePos1.Text);
                float z = Convert.ToSingle(tbGrabZMovePos1.Text);
                float ud = Convert.ToSingle(tbGrabUDMovePos1.Text);
                float fb = Convert.ToSingle(tbGrabFBMovePos1.Text);
                // Head 1 passes ud and fb right after the route arguments.
                await run(new XYZSMovement(SingleRoute.HEAD1_ONLY, x, y, z, 0, 0, 0, 0, 0, GridChannelType.COLUMN, 1,ud,fb));
            }
            else
            {
                float x = Convert.ToSingle(tbGrabXMovePos2.Text);
                float y = Convert.ToSingle(tbGrabYMovePos2.Text);
                float z = Convert.ToSingle(tbGrabZMovePos2.Text);
                float ud = Convert.ToSingle(tbGrabUDMovePos2.Text);
                float fb = Convert.ToSingle(tbGrabFBMovePos2.Text);
                // Head 2 puts zeros in the head-1 ud and fb slots and passes its own values after
                // them.
                await run(new XYZSMovement(SingleRoute.HEAD2_ONLY, x, 0, 0, 0, y, z, 0, 0, GridChannelType.COLUMN, 1,0,0,ud, fb));
            }
            UIHelper.Controls_Enable(UIValue1);
        }

        /// <summary>
        /// Steps the selected head's gripper up/down axis upward by the gripper step. Like the Z-up
        /// jog, it moves only when DogAndStop reports 1.
        /// </summary>
        private void idBtnGripUp_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            float delta = Convert.ToSingle(tbGripJogMoveStep.Text);
            short recvIsOrg = 0;
            if (head.SelectedIndex == 0)
            {
                AxisIsMoveX = true;
                idAxis.DogAndStop(AxesComp.IDAxisHead1GripperUD, ref recvIsOrg);
                if (recvIsOrg == 1)
                {
                    AxisPosGrabUD = idAxis.GetPos(AxesComp.IDAxisHead1GripperUD);
                    idAxis.JogMove(AxesComp.IDAxisHead1GripperUD, 1, delta, 0, ActivityConst.MovementSpeedVertical);
                    isContinuouslyJog = false;
                }
                else
                {
                    AxisIsMoveX = false;
                    MessageBox.Show("已到达凹槽");
                }
            }
            else
            {
                AxisIsMoveX = true;
                idAxis.DogAndStop(AxesComp.IDAxisHead2GripperUD, ref recvIsOrg);
                if (recvIsOrg == 1)
                {
                    AxisPosGrabUD2 = idAxis.GetPos(AxesComp.IDAxisHead2GripperUD);
                    idAxis.JogMove(AxesComp.IDAxisHead2GripperUD, 1, delta, 0, ActivityConst.MovementSpeedVertical);
                    isContinuouslyJog = false;
                }
                else
                {
                    AxisIsMoveX = false;
                    MessageBox.Show("已到达凹槽");
                }
            }
            UIHelper.Controls_Enable(UIValue1);
        }

        /// <summary>
        /// Steps the gripper up/down axis downward with no DogAndStop check.
        /// </summary>
        private void idBtnGripDown_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            float delta = Convert.ToSingle(tbGripJogMoveStep.Text);
            if (head.SelectedIndex == 0)
            {
                AxisPosGrabUD = idAxis.GetPos(AxesComp.IDAxisHead1GripperUD);
                idAxis.JogMove(AxesComp.IDAxisHead1GripperUD, 0, delta, 0, ActivityConst.MovementSpeedVertical);
                isContinuouslyJog = false;
            }
            else
            {
                AxisPosGrabUD2 = idAxis.GetPos(AxesComp.IDAxisHead2GripperUD);
                idAxis.JogMove(AxesComp.IDAxisHead2GripperUD, 0, delta, 0, ActivityConst.MovementSpeedVertical);
                isContinuouslyJog = false;
            }
            UIHelper.Controls_Enable(UIValue1);
        }

        /// <summary>
        /// The gripper-left button passes +1 and the right button passes -1, which is the opposite
        /// of the sign used by the head X buttons.
        /// </summary>
        private void idBtnGripLeft_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            if (bIsGrabHold)
            {
                CompareAxisGrabXPosition();
            }
            else
            {
                moveX(AxesComp.IDAxisGrab,1);
            }
            UIHelper.Controls_Enable(UIValue1);
        }

        private void idBtnGripRight_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            if (bIsGrabHold)
            {
                CompareAxisGrabXPosition();
            }
            else
            {
                moveX(AxesComp.IDAxisGrab, -1);
            }
            UIHelper.Controls_Enable(UIValue1);
        }

        /// <summary>
        /// The rotate buttons step the shared rotate axis by -1 or +1 through moveXRotate,
        /// whichever head is selected.
        /// </summary>
        private void idBtnGripRotateLeft_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            moveXRotate(AxesComp.IDAxisNormalChannelRotate,-1);
            UIHelper.Controls_Enable(UIValue1);
        }

        private void idBtnGripRotateRight_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            moveXRotate(AxesComp.IDAxisNormalChannelRotate,1);
            UIHelper.Controls_Enable(UIValue1);
        }

        /// <summary>
        /// Steps the selected head's gripper forward/back axis in direction 1 at the left/right
        /// translation speed.
        /// </summary>
        private void idBtnForward_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            float delta = Convert.ToSingle(tbGripJogMoveStep.Text);
            if(head.SelectedIndex == 0)
            {
                AxisPosGrabFB = idAxis.GetPos(AxesComp.IDAxisHead1GripperFB);
                idAxis.JogMove(AxesComp.IDAxisHead1GripperFB, 1, delta, 0, ActivityConst.MovementSpeedLeftRightTranslation);
                isContinuouslyJog = false;
            } 
            else
            {
                AxisPosGrabFB2 = idAxis.GetPos(AxesComp.IDAxisHead2GripperFB);
                idAxis.JogMove(AxesComp.IDAxisHead2GripperFB, 1, delta, 0, ActivityConst.MovementSpeedLeftRightTranslation);
                isContinuouslyJog = false;
            }
            UIHelper.Controls_Enable(UIValue1);
        }

        /// <summary>
        /// Steps the gripper forward/back axis in direction 0, the opposite of idBtnForward.
        /// </summary>
        private void idBtnBack_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            float delta = Convert.ToSingle(tbGripJogMoveStep.Text);
            if (head.SelectedIndex == 0)
            {
                AxisPosGrabFB = idAxis.GetPos(AxesComp.IDAxisHead1GripperFB);
                idAxis.JogMove(AxesComp.IDAxisHead1GripperFB, 0, delta, 0, ActivityConst.MovementSpeedLeftRightTranslation);
                isContinuouslyJog = false;
            }
            else
            {
                AxisPosGrabFB2 = idAxis.GetPos(AxesComp.IDAxisHead2GripperFB);
                idAxis.JogMove(AxesComp.IDAxisHead2GripperFB, 0, delta, 0, ActivityConst.MovementSpeedLeftRightTranslation);
                isContinuouslyJog = false;
            }
            UIHelper.Controls_Enable(UIValue1);
        }

        /// <summary>
        /// Stops the X, Y, Z, gripper up/down and gripper forward/back axes of the selected arm,
        /// plus the rotate axis that both arms use.
        /// </summary>
        private void idBtnStop_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            if (idArmComboBox.SelectedIndex == 0)
            {
                idAxis.Stop(AxesComp.IDAxisHead1X);
                idAxis.Stop(AxesComp.IDAxisHead1Y);
                idAxis.Stop(AxesComp.IDAxisHead1Z);
                idAxis.Stop(AxesComp.IDAxisHead1GripperUD);
                idAxis.Stop(AxesComp.IDAxisHead1GripperFB);
                idAxis.Stop(AxesComp.IDAxisNormalChannelRotate);
            }
            else
            {
                idAxis.Stop(AxesComp.IDAxisHead2X);
                idAxis.Stop(AxesComp.IDAxisHead2Y);
                idAxis.Stop(AxesComp.IDAxisHead2Z);
                idAxis.Stop(AxesComp.IDAxisHead2GripperUD);
                idAxis.Stop(AxesComp.IDAxisHead2GripperFB);
                idAxis.Stop(AxesComp.IDAxisNormalChannelRotate);
            }
            // The jog and move-finish flags are reset for both arms, whichever arm was stopped.
            isContinuouslyJog = false;
            moveXfinish = true;
            moveYfinish = true;
            moveZfinish = true;
            moveSfinish = true;
            moveGfinish = true;
            UIHelper.Controls_Enable(UIValue1);
        }

        /// <summary>
        /// Zeroes every head-1 pump, whichever head is selected.
        /// </summary>
        private void btnPumpInitZero_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            idAxis.PumpsToZero(new PumpGroup(PumpRelativeRoute.HEAD_1_ALL));
            UIHelper.Controls_Enable(UIValue1);
        }

        /// <summary>
        /// Drives one head-1 pump to its end position. The head is fixed at 0, so only the channel
        /// combo box matters.
        /// </summary>
        private void btnPumpInitEnd_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            short head = (short)0;
            short channel = (short)this.channel.SelectedIndex;
            float endPos;

            if (idAxis.PumpIgnoreCoord)
            {
                endPos = ActivityConst.MaxPumpTestPosition;
            }
            else
            {
                // With head fixed at 0, the index is just the channel. For example, channel index
                // 3 reads AxisPump[3] and moves pump channel 4.
                endPos = MachineInfoEntity.instance.AxisPump[(short)(head * 4) + channel].MaxStroke;
            }
            idAxis.PumpMoveAbsolute(head, (short)ConvertHelper.ToUShort(channel + 1), endPos, ActivityConst.idMovementPumpSpeed);
            UIHelper.Controls_Enable(UIValue1);
        }

        private void btnSetPumpVel_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            uint head = 0;
            ushort channel = ConvertHelper.ToUShort(this.channel.SelectedIndex + 1);
            // The route value is head*HEAD_LEN plus the 1-based channel. With head 0, channel
            // index 2 gives route value 3.
            PumpGroup pumpList = new PumpGroup((PumpRelativeRoute)(head * (short)HeadDefine.HEAD_LEN + channel));
            idAxis.SetPumpLimitParams(pumpList, StaticParam.PUMP_VEL_START_AND_STOP, StaticParam.PUMP_VEL_WORK_MIN, StaticParam.PUMP_VEL_WORK_MAX, StaticParam.PUMP_ACC_UPWARD, StaticParam.PUMP_ACC_DROWNWARD);
            UIHelper.Controls_Enable(UIValue1);
        }

        /// <summary>
        /// Only disables and then re-enables its sender.
        /// </summary>
        private void btn_TraceInitChk_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            UIHelper.Controls_Enable(UIValue1);
        }

        /// <summary>
        /// Prepares liquid tracking: it initialises tracking, picks a check mode from two
        /// checkboxes, then writes position, velocity and Z tracking for every pump of the selected
        /// head.
        /// </summary>
        private void idBtnLiqTrackInitChk_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            idAxis.InitTracking();
            // If the dictionary has no such key, the null value converts to a duration of 0.
            float liqTraceTestDuration = Convert.ToSingle(GetDictItem("liqTraceTestDuration"));

            // Pitch checked alone gives check-only. Continuous jog checked, alone or with pitch,
            // gives pitch-and-check. Any other state, including an indeterminate checkbox, turns
            // verification off. Every mode only warns.
            if (chkPitchCheckAndApply.IsChecked == true && chkIsContinuouslyJog.IsChecked == false)
            {
                idAxis.WriteCoordinationCheckMode(VerificationMode.MODE_CHECK_ONLY, DetectReactionType.REACTION_WARN_ONLY);
            }
            else if (chkPitchCheckAndApply.IsChecked == false && chkIsContinuouslyJog.IsChecked == true)
            {
                idAxis.WriteCoordinationCheckMode(VerificationMode.MODE_PITCH_N_CHECK, DetectReactionType.REACTION_WARN_ONLY);
            }
            else if (chkPitchCheckAndApply.IsChecked == true && chkIsContinuouslyJog.IsChecked == true)
            {
                idAxis.WriteCoordinationCheckMode(VerificationMode.MODE_PITCH_N_CHECK, DetectReactionType.REACTION_WARN_ONLY);

            }
            else
            {
                idAxis.WriteCoordinationCheckMode(VerificationMode.MODE_VERIFIED_OFF, DetectReactionType.REACTION_WARN_ONLY);
            }
            idAxis.CheckTraceVelStart2End(2, 1, 0, 8.0F);
            idAxis.CheckTraceHeightStart2End(2, 1, 0, 8.0F, 8.0F);
            // Three separate groups are built, one for each of the three tracking writes below.
            PumpGroup pumpGroup1 = new PumpGroup(head.SelectedIndex == 0 ? PumpRelativeRoute.HEAD_1_ALL : PumpRelativeRoute.HEAD_2_ALL);
            PumpGroup pumpGroup2 = new PumpGroup(head.SelectedIndex == 0 ? PumpRelativeRoute.HEAD_1_ALL : PumpRelativeRoute.HEAD_2_ALL);
            PumpGroup pumpGroup3 = new PumpGroup(head.SelectedIndex == 0 ? PumpRelativeRoute.HEAD_1_ALL : PumpRelativeRoute.HEAD_2_ALL);
            idAxis.WritePumpPosTrackingParamMulti(pumpGroup1, liqTraceTestDuration);
            idAxis.WritePumpVelTrackingParamMulti(pumpGroup2, liqTraceTestDuration);
            idAxis.WriteZAxisTrackingParamMulti(pumpGroup3, liqTraceTestDuration);
            UIHelper.Controls_Enable(UIValue1);
        }

        /// <summary>
        /// Confirms the selected head's tips if needed, then starts its trace pump move with seven
        /// rates read from the device dictionary.
        /// </summary>
        private void idBtnMoveToLiqInit_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            // Already on the UI thread, so the Dispatcher call runs the lambda directly and
            // returns the index.
            short head = (short)this.Dispatcher.Invoke(() => { return this.head.SelectedIndex; });
            EnableTipAction(tips1, tips2, head);
            // A key missing from the dictionary gives null, which Convert.ToUInt32 turns into 0.
            uint startAndStopVel = Convert.ToUInt32(GetDictItem("startAndStopVel"));
            uint maxVel = Convert.ToUInt32(GetDictItem("maxVel"));
            uint minVel = Convert.ToUInt32(GetDictItem("minVel"));
            uint upAcc = Convert.ToUInt32(GetDictItem("upAcc"));
            uint downAcc = Convert.ToUInt32(GetDictItem("downAcc"));
            uint idleAcc = Convert.ToUInt32(GetDictItem("idleAcc"));
            uint usefullAcc = Convert.ToUInt32(GetDictItem("usefullAcc"));
            if (head == ManipulatorName.MANIPULATOR_HEAD1)
            {
                // minVel fills two argument positions and usefullAcc fills the last two.
                idAxis.TracePumpHead1Move(0, 2, startAndStopVel, minVel, maxVel, minVel, downAcc, upAcc, idleAcc, usefullAcc, usefullAcc);
            }
            else
            {
                idAxis.TracePumpHead2Move(0, 2, startAndStopVel, minVel, maxVel, minVel, downAcc, upAcc, idleAcc, usefullAcc, usefullAcc);
            }
            UIHelper.Controls_Enable(UIValue1);
        }

        /// <summary>
        /// Awaits a new LiqPumpMovement through run, the same call as idBtnLiqPumpTest_Click.
        /// </summary>
        private async void idBtnPumpAspirate_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            await run(new LiqPumpMovement());
            UIHelper.Controls_Enable(UIValue1);
        }

        private async void idBtnLiqPumpTest_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            await run(new LiqPumpMovement());

            UIHelper.Controls_Enable(UIValue1);
        }

        /// <summary>
        /// Runs one tip test, chosen by the test-type combo box, on the selected head and channel.
        /// </summary>
        private void idBtnTipTest_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            // The test is refused only when MoveEnable reads exactly "0". Any other value, null
            // included, lets it run.
            if (idAxis.GetDict("MoveEnable") == "0")
            {
                MessageBox.Show("不可运动！");
                UIHelper.Controls_Enable(UIValue1);
                return;
            }
            // The combo box index is cast straight to the enum. An index with no matching case
            // does nothing.
            TipTestType type = (TipTestType)TipTestType.SelectedIndex;
            switch (type)
            {
                case TipTestKind.jack:
                    {
                        Pumps pumpInst = new Pumps();
                        Axes axesInst = new Axes();
                        TipTestAction.JackTester(head.SelectedIndex, (short)channel.SelectedIndex, pumpInst, axesInst);
                    }
                    break;
                case TipTestKind.pickup:
                    {
                        if (head.SelectedIndex == 0)
                        {
                            // If tips are not confirmed, the blocking message box waits for the
                            // user, and then the tips are confirmed before the pickup test.
                            if (!tips1.IsTipsConfirm())
                            {
                                MessageBox.Show("缺少移液头吸头，请确认吸头是否安装后点击确定！");
                                this.tips1.ConfirmTips();
                            }
                            TipTestAction.PickupTester(head.SelectedIndex, (short)channel.SelectedIndex, tips1);
                        }
                        else
                        {
                            if (!tips2.IsTipsConfirm())
                            {
                                MessageBox.Show("缺少移液头吸头，请确认吸头是否安装后点击确定！");
                                this.tips2.ConfirmTips();
                            }
                            TipTestAction.PickupTester(head.SelectedIndex, (short)channel.SelectedIndex, tips2);
                        }
                    }
                    break;
                // The clean test has no action.
                case TipTestKind.clean:
                    break;
                case TipTestKind.move_tip_to_rack:
                    {
                        Axes axes = new Axes();
                        Tips ts = new Tips();
                        Pumps pump = new Pumps();
                        // Gives one rack slot per channel: channel n uses slot 2n, from 0 to 14.
                        uint[] tipRackS = new uint[] { 0, 2, 4, 6, 8, 10, 12, 14 };
                        // The head-1 swap positions are passed even when head 2 is selected.
                        TipTestAction.Move2TipBox(head.SelectedIndex, (short)channel.SelectedIndex, ts, StaticParam.AxisPositionS1, tipRackS, axes, pump);
                        
                    }
                    break;
            }
            UIHelper.Controls_Enable(UIValue1);
        }

        /// <summary>
        /// Flips the selected head's tip-test-ok flag: true becomes false, and false becomes true.
        /// </summary>
        private void idBtnTestTip_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            if (head.SelectedIndex == 0)
            {
                if (idAxis.IsTips1TestOk())
                    idAxis.SetTips1TestOk(false);
                else
                    idAxis.SetTips1TestOk(true);
            }
            else
            {
                if (idAxis.IsTips2TestOk())
                    idAxis.SetTips2TestOk(false);
                else
                    idAxis.SetTips2TestOk(true);
            }
            UIHelper.Controls_Enable(UIValue1);
        }

        /// <summary>
        /// Applies the global speed to the selected head's grab rotate axis, then homes it.
        /// </summary>
        private void idBtnGripGrabRotateHome_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            if (head.SelectedIndex == ManipulatorName.MANIPULATOR_HEAD1)
            {
                idAxis.SetGloableSpeedToAxis(head1Grab.Rotate.AxisNo);
                idAxis.Home(head1Grab.Rotate.AxisNo);
            }
            else
            {
                idAxis.SetGloableSpeedToAxis(head2Grab.Rotate.AxisNo);
                idAxis.Home(head2Grab.Rotate.AxisNo);
            }
            UIHelper.Controls_Enable(UIValue1);
        }

        private void idBtnGripGrabRotateMove_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            // The target comes from ConvertHelper.ToSingle, and the axis moves to it as an
            // absolute position at the global speed set just before.
            float destPos = ConvertHelper.ToSingle(tbGripGrabRotatePosition.Text);
            if (head.SelectedIndex == ManipulatorName.MANIPULATOR_HEAD1)
            {
                idAxis.SetGloableSpeedToAxis(head1Grab.Rotate.AxisNo);
                idAxis.MoveAbsolute(head1Grab.Rotate.AxisNo, 1U, destPos);
            }
            else
            {
                idAxis.SetGloableSpeedToAxis(head2Grab.Rotate.AxisNo);
                idAxis.MoveAbsolute(head2Grab.Rotate.AxisNo, 1U, destPos);
            }
            UIHelper.Controls_Enable(UIValue1);
        }

        /// <summary>
        /// Applies the global speed to the selected head's grip axis, then opens the grab.
        /// </summary>
        private void idBtnGripGrabOpen_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            if (head.SelectedIndex == ManipulatorName.MANIPULATOR_HEAD1)
            {
                idAxis.SetGloableSpeedToAxis(head1Grab.Grip.AxisNo);
                idAxis.GrabOpen(head1Grab);
            }
            else
            {
                idAxis.SetGloableSpeedToAxis(head2Grab.Grip.AxisNo);
                idAxis.GrabOpen(head2Grab);
            }
            UIHelper.Controls_Enable(UIValue1);
        }

        /// <summary>
        /// Applies the global speed to the selected head's grip axis, then closes the grab.
        /// </summary>
        private void idBtnGripGrabClose_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            if (head.SelectedIndex == ManipulatorName.MANIPULATOR_HEAD1)
            {
                idAxis.SetGloableSpeedToAxis(head1Grab.Grip.AxisNo);
                idAxis.GrabClose(head1Grab);
            }
            else
            {
                idAxis.SetGloableSpeedToAxis(head2Grab.Grip.AxisNo);
                idAxis.GrabClose(head2Grab);
            }
            UIHelper.Controls_Enable(UIValue1);

        }

        /// <summary>
        /// Splits a URI into class and method names. The split position is found before the head
        /// text is removed and the last character is dropped, and it is then shifted back by one.
        /// </summary>
        private MethodCall GetMethodCall(string uri)
        {
            // If the split code is absent, IndexOf returns -1, index becomes -2, and Substring
            // throws ArgumentOutOfRangeException.
            int index = uri.IndexOf(UriDefines.UriSplitCode);
            uri = uri.Replace(UriDefines.UriHead, "");
            uri = uri.Substring(0, uri.Length - 1);
            index--;
            // The character at the shifted index is skipped. The class name is the text before it
            // and the method name is the text after it.
            string className = uri.Substring(0, index);
            string methodName = uri.Substring(index + 1);
            return new MethodCall() { ClassName = className, MethodName = methodName };
        }

        /// <summary>
        /// Returns the dictionary value unchanged; a null value stays null. Callers turn null into
        /// 0 with Convert.
        /// </summary>
        private string GetDictItem(string key)
        {
            var value = idAxis.GetDict(key);
            if (value == null)
            {
                return null;
            }
            return value;
        }

        /// <summary>
        /// Confirms the tips of one head, tips1 for 0 and tips2 otherwise, and only when they are
        /// not already confirmed.
        /// </summary>
        private void EnableTipAction(DriverManager.TipsComp tips1, DriverManager.TipsComp tips2, short culumn_x)
        {
            if (culumn_x == 0)
            {
                if (tips1.IsTipsConfirm() == false)
                {
                    tips1.ConfirmTips();
                }
            }
            else
            {
                if (tips2.IsTipsConfirm() == false)
                {
                    tips2.ConfirmTips();
                }
            }
        }

        /// <summary>
        /// Cancels tip confirmation on both heads unless confirmFlag is true.
        /// </summary>
        private void DisableTipAction(bool confirmFlag, DriverManager.TipsComp tips1, DriverManager.TipsComp tips2)
        {
            if (confirmFlag == true)
            {
                return;
            }
            tips1.CancelConfirmTips();
            tips2.CancelConfirmTips();
        }

        /// <summary>
        /// Adds a new plate when nothing is selected, or renames the selected plate, then writes
        /// the name list to plate.json.
        /// </summary>
        private async void idBtnPlateSave_Click(object sender, RoutedEventArgs e)
        {
            var UIValue1 = UIHelper.Controls_Disable(sender);
            // The trimmed name is written back into the box, so the saved name and the shown name
            // match.
            tbPlate.Text = tbPlate.Text.Trim();
            string plateName = tbPlate.Text;
            // Duplicates are rejected only when adding. A rename can give the selected plate a
            // name that already exists.
            if (listviewPlate.SelectedIndex == -1 && plateCollection.Contains(plateName))
            {
                // With an async lambda, Dispatcher.Invoke returns its Task, and awaiting it waits
                // for the dialog to close.
                await Dispatcher.Invoke(async () =>
                {
                    await this.ShowMessageAsync("保存", "Name is duplicate. Please change Box Name.");
                });

                UIHelper.Controls_Enable(UIValue1);
                return;
            }
            // The completion dialog is shown before the name or coordinates are stored.
            await Dispatcher.Invoke(async () =>
            {
                await this.ShowMessageAsync("保存", "保存完成");

            });

            if (listviewPlate.SelectedIndex == -1 && !plateCollection.Contains(plateName))
            {
                // Inserting at 0 shifts every existing plate down one place in the list view.
                plateCollection.Insert(0, plateName);
                // The new plate gets its taught points at zero, so selecting and teaching it find
                // its entry in the position file.
                for (int site = 1; site <= DriverLib.Engine.MethodAction.Instance.SiteCount; site++)
                {
                    var coord = new PositionCoord { PlateName = plateName, SiteIndex = site, Remark = "labware" };
                    foreach (string key in new[] { "Pos1", "Pos2", "Pos3", "Pos4" })
                    {
                        // Each site gets four zero points. For example, with three sites a new
                        // plate adds three entries holding twelve points.
                        coord.Points.Add(key, new DriverLibrary.Point3D(0f, 0f, 0f, 0f));
                    }
                    listPositionCoord.Add(coord);
                }
                SavePositionConfig();
                idAxis.WriteDict(GetJsonString(), "plate.json");
                UIHelper.Controls_Enable(UIValue1);
                return;
            }
            // With a selection, that entry is renamed in place, with its taught points.
            string oldName = plateCollection[listviewPlate.SelectedIndex];
            listPositionCoord.Where(c => c.PlateName == oldName).ToList().ForEach(c => c.PlateName = plateName);
            SavePositionConfig();
            // The collection entry is replaced only after the renamed coordinates are saved.
            plateCollection[listviewPlate.SelectedIndex] = plateName;
            idAxis.WriteDict(GetJsonString(), "plate.json");
            UIHelper.Controls_Enable(UIValue1);
        }

        /// <summary>
        /// Deletes the selected plate name after an OK/Cancel confirmation.
        /// </summary>
        private void idBtnPlateDelete_Click(object sender, RoutedEventArgs e)
        {
            if (listviewPlate.SelectedItems.Count <= 0)
            {
                // Shown when nothing is selected. The button the user presses is ignored and
                // nothing is deleted.
                MessageBox.Show("已经没有板盒可以删除", "YES OR NO?", MessageBoxButton.OKCancel, MessageBoxImage.Warning);
                return;
            }
            int index = listviewPlate.SelectedIndex;
            if (index >= 0)
            {
                // The delete goes ahead only when the user answers OK. Cancel leaves everything
                // unchanged.
                MessageBoxResult messageBoxResult = MessageBox.Show($"Do you want to delete {plateCollection[index]}?", "YES OR NO?", MessageBoxButton.OKCancel, MessageBoxImage.Warning);

                if (messageBoxResult == MessageBoxResult.OK)
                {
                    // Only the name collection and plate.json change here. listPositionCoord is
                    // not edited and SavePositionConfig is not called.
                    plateCollection.RemoveAt(index);
                    // After a removal, the first remaining plate is selected. When none remain, no
                    // selection is set.
                    if (plateCollection.Count > 0)
                        listviewPlate.SelectedItem = plateCollection[0];
                    idAxis.WriteDict(GetJsonString(), "plate.json");
                    MessageBox.Show("Delete completed", "Delete");
                }
            }
        }
    }
}
