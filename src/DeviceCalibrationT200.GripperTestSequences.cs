/*
 * Drives the T200 gripper test and calibration sequences for this calibration panel, mostly as
 * async void methods that await motion and gripper calls so the UI stays responsive. The shared
 * RunTask flag coordinates them: MaterialCalibration uses it to refuse a second start, StartTest
 * raises it, the sequences check it between steps and while polling, each sequence clears it when
 * it finishes normally, and AllTestStop clears it to abort. Each rack sequence homes the gripper
 * first, starts an API.MoveRackTo rack move and polls it, then runs a fixed list of absolute X/Y/Z
 * moves with open and close steps, and homes again.
 */
using DataRWDalDrive;
using DriverCommLib;
using DriverLib.Engine;
using DriverManager;
using DriverReg.UIControl;
using DriverTest.Common;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationT200.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationT200 : UserControl
    {
        /// <summary>
        /// Reloads the axis parameters through SetAxlePar_Loaded only when the port reports it has
        /// opened; a close event does nothing here.
        /// </summary>
        public async void DriverAxlePanelControl_ComOpenStateChangChanged(object sender, DriverReg.DeviceComm.ComOpenStateArgs e)
            {
            if(e.IsOpen)
                {
                SetAxlePar_Loaded();
                }        
            }

        /// <summary>
        /// 物料台校正
        /// </summary>
        private async void MaterialCalibration_Click(object sender, RoutedEventArgs e)
            {
            // Not awaited, so the handler returns at the sequence's first incomplete await and the
            // UI thread stays free.
            MaterialCalibration();          
            }
        /// <summary>
        /// Busy flag shared by every sequence in this class; true while a sequence runs, and set
        /// false by AllTestStop or a failed step to make running loops exit.
        /// </summary>
        bool RunTask;
        /// <summary>
        /// Runs up to 100 transport cycles, each made of four GripTransport moves that swap
        /// grippers 1 and 2 between a Y 563 / Z -2.2 target and a Y 31 / Z 178.5 target, all from
        /// source Y 147, Z 413.5.
        /// </summary>
        async void MaterialCalibration()
            {
            // A second click while a run is active is ignored rather than starting a parallel
            // motion sequence.
            if(RunTask)
                {
                return;
                }
            RunTask = true;
            HxResult result = new HxResult();
            GripTransportMParam param = null;
            for(int i = 0; i < 100; i++)
                {
                // Checked before each of the four moves, so a stop request takes effect at the
                // next move boundary, not in the middle of one; RunTask is already false in that
                // case, so the method just returns.
                if(!RunTask)
                    {
                    return;
                    }
                param = new GripTransportMParam();
                param.GripperNo = 1f;
                param.TargetY = 563f;
                param.SourceZ = 413.5f;
                param.SourceY = 147f;
                param.OffsetX = 0f;
                param.TargetZ = -2.2f;
                param.OpenMode = 1f;
                param.GripForce = 5f;
                param.Speed = 100f;
                param.SafeZ = 30f;
                result = new HxResult();
                // The blocking API call runs on a worker thread; the lambda writes into the
                // captured result, which is read only after the await completes.
                await Task.Factory.StartNew(() => { result = API.GripTransport(param); });
                if(result.Result != ResultType.SUCCESS)
                    {
                    // Any failed transport ends the whole run and clears the flag so a new run can
                    // start.
                    RunTask = false;
                    return;
                    }
                if(!RunTask)
                    {
                    return;
                    }
                // Second leg: gripper 2 goes to the Y 31, Z 178.5 position.
                param = new GripTransportMParam();
                param.GripperNo = 2f;
                param.TargetY = 31f;
                param.SourceZ = 413.5f;
                param.SourceY = 147f;
                param.OffsetX = 0f;
                param.TargetZ = 178.5f;
                param.OpenMode = 1f;
                param.GripForce = 5f;
                param.Speed = 100f;
                param.SafeZ = 30f;
                result = new HxResult();
                await Task.Factory.StartNew(() => { result = API.GripTransport(param); });
                if(result.Result != ResultType.SUCCESS)
                    {
                    RunTask = false;
                    return;
                    }
                if(!RunTask)
                    {
                    return;
                    }
                // Third leg: gripper 1 goes to the same Y 31, Z 178.5 position.
                param = new GripTransportMParam();
                param.GripperNo = 1f;
                param.TargetY = 31f;
                param.SourceZ = 413.5f;
                param.SourceY = 147f;
                param.OffsetX = 0f;
                param.TargetZ = 178.5f;
                param.OpenMode = 1f;
                param.GripForce = 5f;
                param.Speed = 100f;
                param.SafeZ = 30f;
                result = new HxResult();
                await Task.Factory.StartNew(() => { result = API.GripTransport(param); });
                if(result.Result != ResultType.SUCCESS)
                    {
                    RunTask = false;
                    return;
                    }
                if(!RunTask)
                    {
                    return;
                    }
                // Fourth leg: gripper 2 goes back to the Y 563, Z -2.2 position that gripper 1
                // used in the first leg.
                param = new GripTransportMParam();
                param.GripperNo = 2f;
                param.TargetY = 563f;
                param.SourceZ = 413.5f;
                param.SourceY = 147f;
                param.OffsetX = 0f;
                param.TargetZ = -2.2f;
                param.OpenMode = 1f;
                param.GripForce = 5f;
                param.Speed = 100f;
                param.SafeZ = 30f;
                result = new HxResult();
                await Task.Factory.StartNew(() => { result = API.GripTransport(param); });
                if(result.Result != ResultType.SUCCESS)
                    {
                    RunTask = false;
                    return;
                    }
                // Shows completed cycles; after the third full cycle i is 2, so the box shows "3".
                tbGripperCount.Text = string.Format("{0}", i + 1);
                }
            // Reached only when all 100 cycles succeed without a stop.
            RunTask = false;
            }
        /// <summary>
        /// Selects a test by Step: 0 CRA, 1 wide head, 2 finger opening, 3 super finger opening, 4
        /// door opening; any other value starts nothing.
        /// </summary>
        public void StartTest(int Step)
        {
           // The sequences below assume the T200 arm, so the arm type is switched first when a
           // different one is active.
           DriverRemoveArm.DriverArmType oldarmType = DriverAxlePanelControl.GetArmtype();
           if(oldarmType != DriverRemoveArm.DriverArmType.T200)
           {
              SwitchArmType(DriverRemoveArm.DriverArmType.T200);
           }
            // Raised before dispatch because the sequences' polling loops treat false as a stop
            // request.
            RunTask = true;
            switch(Step)
            {
                case 0:
                    StarT200SCRA();
                    break;
                case 1:
                    StarT200SWideHead();
                    break;
                case 2:
                    StarT200SFingerOpening();
                    break;
                // Step 3 runs the same T200SWideHead sequence as step 1.
                case 3:
                    StarT200SSupeSFingerOpening();
                    break; 
                case 4:
                    StarT200SDoorOpening();
                    break;
            }
            // The called sequences are async void and return at their first incomplete await, so
            // this runs while the chosen sequence is still moving.
            DriverAxlePanelControl.HideAllErrorType();
        }
        /// <summary>
        /// Button handler that only sends the gripper back to its zero point.
        /// </summary>
        private async void StarT200SoriginPoint(object sender, RoutedEventArgs e)
            {

            var param = new GripTransportMParam();
            await GripBackToZeroP();

            }

        /// <summary>
        /// CRA sequence: homes twice, moves the rack, then does one pick at Y 4.7 and a place at Y
        /// 729, Z -2.2, and homes again.
        /// </summary>
        private async void StarT200SCRA()
            {
            var param = new GripTransportMParam();
            await GripBackToZeroP();
            param = null;
            // Stores a fresh parameter object in the gripTransportMParam field, whose
            // tbGripperCount is copied into the rack-move parameters below.
            param = new GripTransportMParam();this.gripTransportMParam = param;
                param = new GripTransportMParam();
            await GripBackToZeroP();
            param = null;
            param = new GripTransportMParam();
            param = null;
            param = new GripTransportMParam();
            param.tbGripperCount = gripTransportMParam.tbGripperCount;
            param.bManipulatorID = 3;
            param.tTargetRail = 0;
            param.bSourceRackID = 8;
            param.bSourceWell = 1;
            param.bSourceGripHold = 0; //大小夹爪
            param.bTargetRackID = 3;
            param.bTargetWell = 1;
            param.bTargetGripHold = 0;
            param.bGripRow = 1;
            param.bGripColumn = 24;
			// The rack move is started without awaiting so the loop below can watch for a stop
			// request while it runs.
			var task = API.MoveRackTo(param);
            int cout = 0;
            bool ShowOpendoor = false;
            // Polls every 100 ms for at most 100 rounds, about 10 s, leaving early when the move
            // finishes or RunTask goes false.
            while(cout < 100)
                {
                if(RunTask == false)
                    {
                    break;
                    }
                await Task.Delay(100);
                if(task.IsCompleted)
                    {
                    break;
                    }
                cout++;
                if(ShowOpendoor == false)
                    {
                    // On the fifth unfinished poll, roughly 500 ms in, HideOpenCloseDoorLss is
                    // called once; ShowOpendoor keeps it from repeating.
                    if(cout == 5)
                        {
                        ShowOpendoor = true;
                        HideOpenCloseDoorLss();
                        continue;
                        }
                    }
                }
            // A stop during polling leaves without reading the move result or showing any message.
            if(!RunTask)
                {
                return;
                }
            result = task.Result;
            // A failed rack move shows the Strid20316 resource string and skips the gripper steps.
            if(result.Result != ResultType.SUCCESS)
                {
                MessageBox.Show(DriverTest.Common.Utils.GetResString("Strid20316"));
                return;
                }            
            try
                {
                int i = 0;
                // The counter stops at 1, so the move list runs exactly once.
                while(i < 1)
                    {
                    // Approach at X 500, Y 60, lower to Z 44.5 and open, then lower to Z 178.5 and
                    // slide to Y 4.7 before closing on the part.
                    await GripAbsMoveX(500);
                    await GripAbsMoveY(60f);
                    await GripAbsMoveZ(44.5f);
                    await GripOpen(1);
                    await GripAbsMoveZ(178.5f);
                    await GripAbsMoveY(4.7f);
                    await GripClose();
                    // Lift to Z 413.5, travel to Y 729, descend through Z 30 to Z -2.2, release,
                    // and back off to Z 30.
                    await GripAbsMoveZ(413.5f);
                    await GripAbsMoveY(729f);
                    await GripAbsMoveZ(30f);
                    await GripAbsMoveZ(-2.2f);
                    await GripOpen(1);
                    await GripAbsMoveZ(30f);
                    i++;
                    }
                // Resets the shared parameter object before homing so the next sequence starts
                // from new values.
                this.gripTransportMParam = null;
                gripTransportMParam = new GripTransportMParam();
                await GripBackToZeroP();
                RunTask = false;
                }
            catch(Exception ex)
                {
                // Exceptions from the move steps are logged and not rethrown.
                LogHelper.Error(ex.ToString());
                }               
            }
        /// <summary>
        /// T200序列卡爪开合阔头
        /// </summary>
        void StarT200SWideHead()
            {
            T200SWideHead();
            }
        /// <summary>
        /// Same flow as the CRA sequence with a single homing and no exception handling; the
        /// gripper closes at Y 563 instead of Y 4.7.
        /// </summary>
        async void T200SWideHead()
        {

            var param = new GripTransportMParam();
            await GripBackToZeroP();
            param = null;
            param = new GripTransportMParam(); this.gripTransportMParam = param;
            param = new GripTransportMParam();
			param.tbGripperCount = gripTransportMParam.tbGripperCount;
			param.bManipulatorID = 3;
			param.tTargetRail = 0;
			param.bSourceRackID = 8;
			param.bSourceWell = 1;
			param.bSourceGripHold = 0; //大小夹爪
			param.bTargetRackID = 3;
			param.bTargetWell = 1;
			param.bTargetGripHold = 0;
            param.bGripRow = 1;
            param.bGripColumn = 24;
            var task = API.MoveRackTo(param);
            int cout = 0;
            bool ShowOpendoor = false;
            // Same bounded polling as the CRA sequence: up to 100 × 100 ms, with a single
            // HideOpenCloseDoorLss call at the fifth poll.
            while(cout < 100)
            {
                if (RunTask == false)
                {
                    break;
                }
                await Task.Delay(100);
                if (task.IsCompleted)
                {
                    break;
                }
                cout++;
                if (ShowOpendoor == false)
                {
                    if (cout == 5)
                    {
                        ShowOpendoor = true;
                        HideOpenCloseDoorLss();
                        continue;
                    }
                }
            }
            if (!RunTask)
            {
                return;
            }
            result = task.Result;
            if (result.Result != ResultType.SUCCESS)
            {
                MessageBox.Show(DriverTest.Common.Utils.GetResString("Strid20316"));
                return;
            }
            // The loop variable rises only at the end of the body, so this runs exactly once.
            for (int i = 0; i < 1;)
            {
                await GripAbsMoveX(500);
                await GripAbsMoveY(60f);
                await GripAbsMoveZ(44.5f);
                await GripOpen(1);
                await GripAbsMoveZ(178.5f);
                // The closing position Y 563 is the only difference from the finger opening list
                // below.
                await GripAbsMoveY(563f);
                await GripClose();
                await GripAbsMoveZ(413.5f);
                await GripAbsMoveY(729f);
                await GripAbsMoveZ(30f);
                await GripAbsMoveZ(-2.2f);
                await GripOpen(1);
                await GripAbsMoveZ(30f);
                i++;
            }
            // Clears and replaces the shared parameters, then homes; RunTask is cleared only after
            // homing finishes.
            this.gripTransportMParam = null;
            gripTransportMParam = new GripTransportMParam();
            await GripBackToZeroP();
            RunTask = false;

        }
        /// <summary>
        ///T200S序列卡爪开合手指开合
        /// </summary>
        void StarT200SFingerOpening()
            {
            T200SFingerOpening();
            }
        /// <summary>
        /// Same steps as T200SWideHead except that the gripper closes at Y 4.7, matching the CRA
        /// pick position.
        /// </summary>
        async void T200SFingerOpening()
            {          
            var param = new GripTransportMParam();
            await GripBackToZeroP();
            param = null;
            param = new GripTransportMParam(); this.gripTransportMParam = param;
            param = new GripTransportMParam();
            param.tbGripperCount = gripTransportMParam.tbGripperCount;
            param.bManipulatorID = 3;
            param.tTargetRail = 0;
            param.bSourceRackID = 8;
            param.bSourceWell = 1;
            param.bSourceGripHold = 0; //大小夹爪
            param.bTargetRackID = 3;
            param.bTargetWell = 1;
            param.bTargetGripHold = 0;
            param.bGripRow = 1;
            param.bGripColumn = 24;
            var task = API.MoveRackTo(param);
            int cout = 0;
            bool ShowOpendoor = false;
            while(cout < 100)
            {
                if (RunTask == false)
                {
                    break;
                }
                await Task.Delay(100);
                if (task.IsCompleted)
                {
                    break;
                }
                cout++;
                if (ShowOpendoor == false)
                {
                    if (cout == 5)
                    {
                        ShowOpendoor = true;
                        HideOpenCloseDoorLss();
                        continue;
                    }
                }
            }
            if (!RunTask)
            {
                return;
            }
            result = task.Result;
            if (result.Result != ResultType.SUCCESS)
            {
                MessageBox.Show(DriverTest.Common.Utils.GetResString("Strid20316"));
                return;
            }
            // Runs once, as in the other sequences.
            for (int i = 0; i < 1;)
            {
                await GripAbsMoveX(500);
                await GripAbsMoveY(60f);
                await GripAbsMoveZ(44.5f);
                await GripOpen(1);
                await GripAbsMoveZ(178.5f);
                await GripAbsMoveY(4.7f);
                await GripClose();
                await GripAbsMoveZ(413.5f);
                await GripAbsMoveY(729f);
                await GripAbsMoveZ(30f);
                await GripAbsMoveZ(-2.2f);
                await GripOpen(1);
                await GripAbsMoveZ(30f);
                i++;
            }
            this.gripTransportMParam = null;
            gripTransportMParam = new GripTransportMParam();
            await GripBackToZeroP();
            RunTask = false;

        }
        /// <summary>
        /// T200序列卡爪开合超尖开合
        /// </summary>
        void StarT200SSupeSFingerOpening()
            {
            // Delegates to the wide head sequence, so steps 1 and 3 make the same moves.
            T200SWideHead();
            }
        /// <summary>
        /// T200序列开合门
        /// </summary>
        public async void StarT200SDoorOpening()
            {
            // Opens the door, calls HideOpenCloseDoorLss, waits 100 ms, closes it, then calls
            // ShowOpenCloseDoorLss.
            await OptOpenDoor();
            HideOpenCloseDoorLss();
            await Task.Delay(100);
            await OptCloseDoor();
            ShowOpenCloseDoorLss();
            // Marks the door test finished so StartTest-driven runs see the panel as idle.
            RunTask = false;
            }     
        /// <summary>
        /// Stop button handler for every sequence in this class.
        /// </summary>
        public void AllTestStop(object sender, RoutedEventArgs e)
        {
            // Cleared before the motor commands so each polling loop and MaterialCalibration exit
            // at their next check instead of issuing new moves.
            RunTask = false;
            // Axes 2, 1, 0, 5, 6, 7 and 3 in turn each get a jog stop, a decelerating stop and an
            // immediate stop, covering jogs and regular moves alike.
            MotManager.JogStop(2, 0);
            MotManager.MotorDecStop(2, 0);
            MotManager.ImmediateStop(2, 0);
            MotManager.JogStop(1, 0);
            MotManager.MotorDecStop(1, 0);
            MotManager.ImmediateStop(1, 0);
            MotManager.JogStop(0, 0);
            MotManager.MotorDecStop(0, 0);
            MotManager.ImmediateStop(0, 0);
            MotManager.JogStop(5, 0);
            MotManager.MotorDecStop(5, 0);
            MotManager.ImmediateStop(5, 0);
            MotManager.JogStop(6, 0);
            MotManager.MotorDecStop(6, 0);
            MotManager.ImmediateStop(6, 0);
            MotManager.JogStop(7, 0);
            MotManager.MotorDecStop(7, 0);
            MotManager.ImmediateStop(7, 0);
            MotManager.JogStop(3, 0);
            MotManager.MotorDecStop(3, 0);
            MotManager.ImmediateStop(3, 0);
        }
    }
}
