/*
 * Sends reset, tip load, tip unload, tip choice and ultrasonic commands to the driver for the arm
 * picked in the head list, and reports each outcome in a message box. Each handler first checks
 * that an arm is selected and disables idBtnXYZHome. It then runs the blocking driver call on a
 * worker thread through Task.Factory.StartNew and maps the returned ResultType to a localized text
 * from languageDict. Finally it enables the button again. When DriverHXLib.GetDriverLib(true)
 * yields null, an HxResult_1ExtModel carrying RealRobotNull stands in, so the code after the await
 * reads a result object instead of meeting a null driver.
 */
using System;
using System.Threading.Tasks;
using HelperLib;
using DriverTest.DataUI;
using DriverLib.Engine;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationNucleicAcid_1:UserControl
    {
        
        /// <summary>
        /// Resets the selected arm. The driver gets a 1-based arm number: the first list entry
        /// (SelectedIndex 0) becomes armId 1. Every other handler in this file passes SelectedIndex
        /// unchanged.
        /// </summary>
        public async void idBtnInitialize_Click(object sender, RoutedEventArgs e)
        {
            if (head.SelectedIndex < 0)
            {
                MessageBox.Show(languageDict["no_select_arm"]);
                return;
            }

            // The button stays disabled while the reset runs and is enabled again after any dialog
            // is closed.
            idBtnXYZHome.IsEnabled = false;
            int armId = head.SelectedIndex + 1;
            // Overwritten inside the worker lambda, which assigns in both branches of its
            // conditional before the result is read.
            HxResult result = new DriverLib.Engine.HxResult();
            // The await returns to the UI thread's synchronization context, so the dialogs below
            // can be shown directly without dispatching.
            await Task.Factory.StartNew(() => { result = DriverHXLib.GetDriverLib(true) != null ? DriverHXLib.GetDriverLib(true).devDriverManager.RobotReset(armId) : new HxResult_1ExtModel(ResultType.RealRobotNull); });
            // Only these three results open a dialog here. Pass, RealRobotNull and any other value
            // end the handler silently.
            if (result.Result == ResultType.HandInAutoModel)
            {
                MessageBox_HX.ShowDialog(languageDict["plz_switch_to_manual"], languageDict["prompt"], EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.TipLoaded)
            {
                MessageBox_HX.ShowDialog(languageDict["tip_in_arm"], languageDict["prompt"], EMessageBoxButton_HX.OK);
            }
            else if (result.Result == ResultType.NG)
            {
                // AlarmInfo is joined straight onto the localized text, so any separator has to
                // come from one of the two strings.
                MessageBox_HX.ShowDialog(languageDict["init_failed"]+result.AlarmInfo, languageDict["prompt"], EMessageBoxButton_HX.OK);
            }

            idBtnXYZHome.IsEnabled = true;
            return;
        }

        
        /// <summary>
        /// Loads tips onto the arm at the 0-based SelectedIndex, passing false as the third LoadTip
        /// argument. LoadTipLazeHomeBtnClick follows the same flow with true.
        /// </summary>
        private async void LoadTipBtnClick(object sender, RoutedEventArgs e)
        {
            int armId = head.SelectedIndex;
            if (armId < 0)
            {
                MessageBox.Show(languageDict["plz_select_head"]);
                return;
            }

            // Handed to the driver, which decides when to call it. It forwards the index array it
            // receives to because_SettingShowList.F_2182.
            Action<int[]> refreshTipState = (curIndexArr) =>
            {
                because_SettingShowList.F_2182(curIndexArr);
            };

            idBtnXYZHome.IsEnabled = false;
            HxResult result = new HxResult();
            // Settings are read from the static LoadTipsParamsWH_Go.loadTipsParamsWH at call time
            // and converted by ConvertTestParams_1, so edits made before a click apply to that
            // click. A null driver or a null LoadTip return ends at ?? with RealRobotNull.
            await Task.Factory.StartNew(() => result = DriverHXLib.GetDriverLib(true)?.devDriverManager.LoadTip(ConvertTestParams_1.GetLoadTipsMParamWH(LoadTipsParamsWH_Go.loadTipsParamsWH), armId, false, refreshTipState) ?? new HxResult_1ExtModel(ResultType.RealRobotNull));
            // NextTask leaves early with the button enabled and no message. Without this check it
            // would reach the default case and show the fail text.
            if (result.Result == ResultType.NextTask)
            {
                idBtnXYZHome.IsEnabled = true;
                return;
            }

            // Known failures map to their own texts, and those with detail append AlarmInfo.
            // Unlisted values, for example an unexpected status, fall to fail plus AlarmInfo.
            switch (result.Result)
            {
                case ResultType.Pass:
                    break;
                case ResultType.RealRobotNull:
                    MessageBox.Show(languageDict["error_driver_invalid"]);
                    break;
                case ResultType.YZPipetteOffOriginal:
                    MessageBox.Show(languageDict["tract_not_back_to_zero"]);
                    break;
                case ResultType.XZPipetteOffOriginal:
                    MessageBox.Show(languageDict["pipette_not_back_to_zero"]);
                    break;
                case ResultType.HandInAutoModel:
                    MessageBox.Show(languageDict["error_manual"]);
                    break;
                case ResultType.ReadElcAreaForDiTi:
                    MessageBox.Show(languageDict["tip_area_elfc_error"] + result.AlarmInfo);
                    break;
                // Shows pls_check_sensor, while LoadTipLazeHomeBtnClick shows tip_holder_no_tip
                // for the same result.
                case ResultType.HandNoTips:
                    MessageBox.Show(languageDict["pls_check_sensor"]);
                    break;
                case ResultType.CheckTipLeakined:
                    MessageBox.Show(languageDict["error_tip_no_fit"] + result.AlarmInfo);
                    break;
                case ResultType.MotionControlFailed:
                    MessageBox.Show(languageDict["motion_fault"] + result.AlarmInfo);
                    break;
                case ResultType.MachineLocked:
                    MessageBox.Show(languageDict["instrument_lock"]);
                    break;
                default:
                    MessageBox.Show(languageDict["fail"] + result.AlarmInfo);
                    break;
            }

            // Reached on every path after the await except the NextTask return, which enables the
            // button itself.
            idBtnXYZHome.IsEnabled = true;
        }

        /// <summary>
        /// Same flow as LoadTipBtnClick, with true as the third LoadTip argument and a different
        /// HandNoTips text.
        /// </summary>
        private async void LoadTipLazeHomeBtnClick(object sender, RoutedEventArgs e)
        {
            int armId = head.SelectedIndex;
            if (armId < 0)
            {
                MessageBox.Show(languageDict["plz_select_head"]);
                return;
            }

            Action<int[]> refreshTipState = (curIndexArr) =>
            {
                because_SettingShowList.F_2182(curIndexArr);
            };

            idBtnXYZHome.IsEnabled = false;
            HxResult result = new HxResult();
            // Same parameters and callback as LoadTipBtnClick; only the boolean argument differs.
            await Task.Factory.StartNew(() => result = DriverHXLib.GetDriverLib(true)?.devDriverManager.LoadTip(ConvertTestParams_1.GetLoadTipsMParamWH(LoadTipsParamsWH_Go.loadTipsParamsWH), armId, true, refreshTipState) ?? new HxResult_1ExtModel(ResultType.RealRobotNull));
            if (result.Result == ResultType.NextTask)
            {
                idBtnXYZHome.IsEnabled = true;
                return;
            }

            switch (result.Result)
            {
                case ResultType.Pass:
                    break;
                case ResultType.RealRobotNull:
                    MessageBox.Show(languageDict["error_driver_invalid"]);
                    break;
                case ResultType.YZPipetteOffOriginal:
                    MessageBox.Show(languageDict["tract_not_back_to_zero"]);
                    break;
                case ResultType.XZPipetteOffOriginal:
                    MessageBox.Show(languageDict["pipette_not_back_to_zero"]);
                    break;
                case ResultType.HandInAutoModel:
                    MessageBox.Show(languageDict["error_manual"]);
                    break;
                case ResultType.ReadElcAreaForDiTi:
                    MessageBox.Show(languageDict["tip_area_elfc_error"] + result.AlarmInfo);
                    break;
                case ResultType.HandNoTips:
                    // The only case whose text differs from LoadTipBtnClick's switch.
                    MessageBox.Show(languageDict["tip_holder_no_tip"]);
                    break;
                case ResultType.CheckTipLeakined:
                    MessageBox.Show(languageDict["error_tip_no_fit"] + result.AlarmInfo);
                    break;
                case ResultType.MotionControlFailed:
                    MessageBox.Show(languageDict["motion_fault"] + result.AlarmInfo);
                    break;
                case ResultType.MachineLocked:
                    MessageBox.Show(languageDict["instrument_lock"]);
                    break;
                default:
                    MessageBox.Show(languageDict["fail"] + result.AlarmInfo);
                    break;
            }
            idBtnXYZHome.IsEnabled = true;
        }

        /// <summary>
        /// Unloads tips from the selected arm. Unlike the load handlers, it passes no progress
        /// callback and handles ArrivingLowerTipHome.
        /// </summary>
        private async void UnloadTipBtnClick(object sender, RoutedEventArgs e)
        {
            int armId = head.SelectedIndex;
            if (armId < 0)
            {
                MessageBox.Show(languageDict["plz_select_head"]);
                return;
            }

            // Refuses to unload while temporaryStorageTips is set, and asks the operator to clear
            // that choice first. The check reads the same settings the call below unloads with.
            if (UnloadTipsParamsWH_Go.unloadTipsParamsWH.temporaryStorageTips)
            {
                MessageBox.Show(languageDict["plz_cancel_tip_choice"]);
                return;
            }

            idBtnXYZHome.IsEnabled = false;
            HxResult result = new HxResult();
            // Uses the same unloadTipsParamsWH instance checked above. This handler has no
            // NextTask check, so NextTask reaches the default case.
            await Task.Factory.StartNew(() => result = DriverHXLib.GetDriverLib(true)?.devDriverManager.UnloadTip(ConvertTestParams_1.GetUnloadTipsMParamWH(UnloadTipsParamsWH_Go.unloadTipsParamsWH), armId) ?? new HxResult_1ExtModel(ResultType.RealRobotNull));

            switch (result.Result)
            {
                case ResultType.Pass:
                    break;
                case ResultType.RealRobotNull:
                    MessageBox.Show(languageDict["error_driver_invalid"]);
                    break;
                case ResultType.YZPipetteOffOriginal:
                    MessageBox.Show(languageDict["tract_not_back_to_zero"]);
                    break;
                case ResultType.XZPipetteOffOriginal:
                    MessageBox.Show(languageDict["pipette_not_back_to_zero"]);
                    break;
                case ResultType.HandInAutoModel:
                    MessageBox.Show(languageDict["error_manual"]);
                    break;
                case ResultType.ArrivingLowerTipHome:
                    MessageBox.Show(languageDict["tip_old_head_error"]);
                    break;
                case ResultType.CheckTipLeakined:
                    // The same CheckTipLeakined result that load reports as error_tip_no_fit is
                    // shown here as drop_tip_error with AlarmInfo.
                    MessageBox.Show(languageDict["drop_tip_error"] + result.AlarmInfo);
                    break;
                case ResultType.MotionControlFailed:
                    MessageBox.Show(languageDict["motion_fault"] + result.AlarmInfo);
                    break;
                case ResultType.MachineLocked:
                    MessageBox.Show(languageDict["instrument_lock"]);
                    break;
                default:
                    MessageBox.Show(languageDict["fail"] + result.AlarmInfo);
                    break;
            }
            idBtnXYZHome.IsEnabled = true;
        }

        
        /// <summary>
        /// Sends ChoiceTip for the selected arm with settings from
        /// ChoiceTipsParamsWH_Go.choiceTipsParamsWH, converted at call time.
        /// </summary>
        private async void ChoiceTipBtnClick(object sender, RoutedEventArgs e)
        {
            int armId = head.SelectedIndex;
            if (armId < 0)
            {
                MessageBox.Show(languageDict["plz_select_head"]);
                return;
            }

            idBtnXYZHome.IsEnabled = false;
            HxResult result = new HxResult();
            // A null driver or a null ChoiceTip return becomes RealRobotNull. No NextTask check
            // follows, so that value reaches the default fail text.
            await Task.Factory.StartNew(() => result = DriverHXLib.GetDriverLib(true)?.devDriverManager.ChoiceTip(ConvertTestParams_1.GetChoiceTipsMParamWH(ChoiceTipsParamsWH_Go.choiceTipsParamsWH), armId) ?? new HxResult_1ExtModel(ResultType.RealRobotNull));

            switch (result.Result)
            {
                case ResultType.Pass:
                    break;
                case ResultType.RealRobotNull:
                    MessageBox.Show(languageDict["error_driver_invalid"]);
                    break;
                case ResultType.YZPipetteOffOriginal:
                    MessageBox.Show(languageDict["tract_not_back_to_zero"]);
                    break;
                case ResultType.XZPipetteOffOriginal:
                    MessageBox.Show(languageDict["pipette_not_back_to_zero"]);
                    break;
                case ResultType.HandInAutoModel:
                    MessageBox.Show(languageDict["error_manual"]);
                    break;
                case ResultType.ArrivingLowerTipHome:
                    MessageBox.Show(languageDict["tip_old_head_error"]);
                    break;
                case ResultType.CheckTipLeakined:
                    // Unlike the load handlers, this CheckTipLeakined text has no AlarmInfo
                    // appended.
                    MessageBox.Show(languageDict["error_tip_no_fit"]);
                    break;
                case ResultType.MotionControlFailed:
                    MessageBox.Show(languageDict["motion_fault"] + result.AlarmInfo);
                    break;
                case ResultType.MachineLocked:
                    MessageBox.Show(languageDict["instrument_lock"]);
                    break;
                default:
                    MessageBox.Show(languageDict["fail"] + result.AlarmInfo);
                    break;
            }
            idBtnXYZHome.IsEnabled = true;
        }

        /// <summary>
        /// Requires an arm selection, then runs UltrasonicDivide with the ultrasonicParam field
        /// converted by ConvertTestParams_1.
        /// </summary>
        private async void Ultrasonic_Click(object sender, RoutedEventArgs e)
        {
            int armId = head.SelectedIndex;
            if (armId < 0)
            {
                MessageBox.Show(languageDict["no_select_arm"]);
                return;
            }

            HxResult result = new HxResult();
            idBtnXYZHome.IsEnabled = false;
            // Parameters come from the instance field ultrasonicParam rather than a static holder,
            // and are converted on the worker thread when the task runs.
            await Task.Factory.StartNew(() => result = DriverHXLib.GetDriverLib(true)?.devDriverManager.UltrasonicDivide(ConvertTestParams_1.GetUltrasonicMParamWH(ultrasonicParam)) ?? new HxResult_1ExtModel(ResultType.RealRobotNull));
            // NextTask returns early with the button enabled, as in the load handlers.
            if (result.Result == ResultType.NextTask)
            {
                idBtnXYZHome.IsEnabled = true;
                return;
            }

            switch (result.Result)
            {
                case ResultType.Pass:
                    break;
                case ResultType.RealRobotNull:
                    MessageBox.Show(languageDict["error_driver_invalid"]);
                    break;
                case ResultType.YZPipetteOffOriginal:
                    MessageBox.Show(languageDict["tract_not_back_to_zero"]);
                    break;
                case ResultType.XZPipetteOffOriginal:
                    MessageBox.Show(languageDict["pipette_not_back_to_zero"]);
                    break;
                case ResultType.HandInAutoModel:
                    MessageBox.Show(languageDict["error_manual"]);
                    break;
                case ResultType.ArrivingLowerTipHome:
                    MessageBox.Show(languageDict["tip_old_head_error"]);
                    break;
                case ResultType.CheckTipLeakined:
                    MessageBox.Show(languageDict["error_tip_no_fit"]);
                    break;
                case ResultType.MotionControlFailed:
                    MessageBox.Show(languageDict["motion_fault"] + result.AlarmInfo);
                    break;
                case ResultType.MachineLocked:
                    // MachineLocked is reported as right_door_opened with AlarmInfo, not the
                    // instrument_lock text the tip handlers use.
                    MessageBox.Show(languageDict["right_door_opened"] + result.AlarmInfo);
                    break;
                default:
                    // Unlisted results show detect_failed plus AlarmInfo instead of the generic
                    // fail text.
                    MessageBox.Show(languageDict["detect_failed"] + result.AlarmInfo);
                    break;
            }
            // Enables the button on every path after the await except the NextTask return, which
            // does so itself.
            idBtnXYZHome.IsEnabled = true;
        }

    }
}
