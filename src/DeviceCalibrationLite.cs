/*
 * Runs instrument actions for a calibration control through the shared MethodAction singleton:
 * homing, a liquid check on the first arm, tip loading and unloading, and gripper transfers. The
 * three transfer methods share one pattern. Each reads the arm from idArmComboBox and stops unless
 * GetPositionCoord places the taught position in the MACHINE region. It then fills a
 * GripTransportMParam with two station ids and two manual-teaching types and reports the Transfer
 * result in a message box. The small public methods forward to private helpers of this class and
 * return their bool unchanged.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverTest.UIView.Common;
using PropertyChanged;
using Series3DataRWController.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationLite : UserControl
    {
        // Core actions
        private void Home()
        {
            MethodAction machine = MethodAction.Instance;
            // The param is built outside the try, so only errors thrown by Home itself are caught
            // and shown as "Home Action Error".
            HomeMParam param = new HomeMParam(machine, "Home");

            try
            {
                machine.Home(param);
            }
            catch (Exception ex)
            {
                //show err msg
                System.Windows.MessageBox.Show("Home Action Error: " + ex.Message);
            }
        }

        private void DetectLiquid()
        {
            MethodAction machine = MethodAction.Instance;

            try
            {
                // Starts as true, but ADPCheckTip receives it by ref, so the branch below reads
                // whatever value the check leaves in it.
                bool triggered = true;
                long[] idArms = new long[1];
                // Uses the first arm known to MethodAction, not the arm chosen in idArmComboBox as
                // the gripper methods do.
                idArms[0] = MethodAction.Instance.ArmIds[0];
                int res = machine.ADPCheckTip(idArms[0], ref triggered, null);
                // The reset runs after every check that returns, whatever res holds; if
                // ADPCheckTip throws, the reset is skipped and the catch shows only the exception
                // message.
                machine.ADPReset(idArms[0]);

                // Only a zero check result reaches the triggered branches.
                if (res == 0)
                {
                    if (triggered)
                    {
                        MessageBox.Show("Liquid Detected! Position go below liquid level!\nPlease offset the position, in some largest well of selected plate or holder.");
                    }
                    else
                    {
                        MessageBox.Show("Liquid Not Detected! Position go above liquid level!\nPlease offset the position, in some largest well of selected plate or holder.");
                    }
                }
                else
                {
                    // Any non-zero res is shown as a raw code, so a return of 3 gives
                    // "DetectLiquid error! error code=3".
                    MessageBox.Show("DetectLiquid error! error code=" + res);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void GripInitVirtual()
        {
            // SelectedIndex is zero-based, so the first combo entry gives arm id 1; with nothing
            // selected WPF reports -1 and the id becomes 0.
            int selIdArm = idArmComboBox.SelectedIndex + 1;
            // The run stops before any transfer is built if the position read for station 1524
            // lies outside the MACHINE region; the same id then becomes the first entry of
            // StationIds.
            if (GetPositionCoord(selIdArm, "Installing Position", 1524, fsLimit).Region != RegionTag.MACHINE)
            {
                MessageBox.Show("Position of Installing Position is invalid! Gripper can not be initialized. Please measure it again.");
                return;
            }

            // Differs from GripInitAuto only in the fifth constructor argument, true here and
            // false there, and in skipping the end-effector check.
            GripTransportMParam param = new GripTransportMParam(MethodAction.Instance, "GripTransport", true, 0, true, true);
            long[] stationIds = new long[2];
            stationIds[0] = 1524;
            stationIds[1] = 1474;
            param.StationIds = stationIds;
            // The arm array holds the single combo-selected arm, while the station and
            // manual-teaching arrays hold two entries each, one per station.
            param.ArmIds = new long[] { selIdArm };
            param.SelectedIdType = "GrippersComp";
            param.SelectedId = "hotelGripper";
            long[] manualTeachingIds = new long[2];
            manualTeachingIds[0] = (long)StationType.MANUAL_TEACHING;
            manualTeachingIds[1] = (long)StationType.MANUAL_TEACHING;
            param.ManualTeachingIds = manualTeachingIds;

            // The transfer result replaces this default, so the default only matters if
            // Transfer is changed not to return one.
            HxResult result = new HxResult();
            result = MethodAction.Instance.Transfer(param);

            if (result.Result == ResultType.Pass)
            {
                MessageBox.Show("Gripper Initialized!");
            }
            else
            {
                MessageBox.Show("Failed to Initialize Gripper!");
            }
        }
        private bool GripInitAuto()
        {
            int selIdArm = idArmComboBox.SelectedIndex + 1;
            if (GetPositionCoord(selIdArm, "Installing Position", 1524, fsLimit).Region != RegionTag.MACHINE)
            {
                MessageBox.Show("Position of Installing Position is invalid! Gripper can not be initialized. Please measure it again.");
                return false;
            }

            // if EndEffector is still there, unload it.
            if (EndEffectorCtrllerAll.Instance[0].GetEffectorExist())
            {
                // Only the first entry of EndEffectorCtrllerAll is checked. The position check has
                // already run by this point, so a failed check leaves any mounted effector in
                // place.
                handleEndEffector();
            }

            GripTransportMParam param = new GripTransportMParam(MethodAction.Instance, "GripTransport", true, 0, false, true);
            long[] stationIds = new long[2];
            stationIds[0] = 1524;
            stationIds[1] = 1474;
            param.StationIds = stationIds;
            param.ArmIds = new long[] { selIdArm };
            param.SelectedIdType = "GrippersComp";
            param.SelectedId = "hotelGripper";
            long[] manualTeachingIds = new long[2];
            manualTeachingIds[0] = (long)StationType.MANUAL_TEACHING;
            manualTeachingIds[1] = (long)StationType.MANUAL_TEACHING;
            param.ManualTeachingIds = manualTeachingIds;

            HxResult result = new HxResult();
            result = MethodAction.Instance.Transfer(param);

            if (result.Result == ResultType.Pass)
            {
                MessageBox.Show("Gripper Initialized!");
                // Only ResultType.Pass returns true; every other result type is reported as a
                // failure and returns false.
                return true;
            }
            else
            {
                MessageBox.Show("Failed to Initialize Gripper!");
                return false;
            }
        }
        public void LoadTips()
        {
            MethodAction machine = MethodAction.Instance;

            // Like UnloadTips, this method has no try/catch, so an exception from the machine call
            // reaches the caller, and nothing is shown to the user here.
            LoadTipsMParamWH LTTransInParam = new LoadTipsMParamWH(machine, "LoadTips");
            long[] idArms = new long[1];
            idArms[0] = MethodAction.Instance.ArmIds[0];
            LTTransInParam.IdArms = idArms;
            string[] tipMountModes = new string[1];
            // The mount-mode array is parallel to IdArms, so each holds one entry for the first
            // arm.
            tipMountModes[0] = "MODE_1";
            LTTransInParam.TipMountModes = tipMountModes;
            machine.LoadTip(LTTransInParam);
        }
        public void UnloadTips()
        {
            MethodAction machine = MethodAction.Instance;
            UnloadTipsMParamWH UTTransInParam = new UnloadTipsMParamWH(machine, "UnloadTips");
            long[] idArms = new long[1];
            idArms[0] = MethodAction.Instance.ArmIds[0];
            UTTransInParam.IdArms = idArms;
            UTTransInParam.TransportType = ManageStateType.MANUAL_OFF_LINE;
            machine.UnloadTip(UTTransInParam);
        }
        public bool RotateTips(float angle)
        {
            bool res = rotateTips(angle);
            return res;
        }
        public bool GripTips(float width)
        {
            return GrippersReady(width);
        }
        public bool MoveInside()
        {
            // MoveInside and MoveHome share initPos and differ only in the flag passed, false here
            // and true in MoveHome.
            return initPos(false);
        }
        public bool MoveHome()
        {
            return initPos(true);
        }
        public bool TransferPlate()
        {
            int selIdArm = idArmComboBox.SelectedIndex + 1;
            // Unlike the gripper initialisers, this checks station 1474, the second entry in
            // StationIds, before transferring.
            if (GetPositionCoord(selIdArm, "HotelEdge1A1Position", 1474, fsLimit).Region != RegionTag.MACHINE)
            {
                MessageBox.Show("Position of EquipmentPlatePickLocation is invalid! Hotel can not. Please measure it again.");
                return false;
            }

            // The third constructor argument is false here, while both gripper initialisers pass
            // true.
            GripTransportMParam param = new GripTransportMParam(MethodAction.Instance, "GripTransport", false, 0, true, true);
            long[] stationIds = new long[2];
            stationIds[0] = 1524;
            stationIds[1] = 1474;
            param.StationIds = stationIds;
            param.ArmIds = new long[] { selIdArm };
            param.SelectedIdType = "GrippersComp";
            param.SelectedId = "hotelGripper";
            long[] manualTeachingIds = new long[2];
            manualTeachingIds[0] = (long)StationType.MANUAL_TEACHING;
            manualTeachingIds[1] = (long)StationType.MANUAL_TEACHING;
            param.ManualTeachingIds = manualTeachingIds;

            HxResult result = new HxResult();
            result = MethodAction.Instance.Transfer(param);

            if (result.Result == ResultType.Pass)
            {
                // The bool returned alongside each message lets a caller chain further steps only
                // after a passing transfer.
                MessageBox.Show("TransferPlate succeed!");
                return true;
            }
            else
            {
                MessageBox.Show("TransferPlate fail!");
                return false;
            }
        }
    }
}
