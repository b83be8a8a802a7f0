/*
 * Runs a tip-waste calibration check: CheckTipWasteDeposit first drives arm 2 through a sweep of
 * positions, then calls 清水, then fails if Config.TipTestType is 0. The sweep steps the arm down in
 * 9-unit steps from 600.7, waits, then steps up from 419.5, pausing and calling
 * Coordinate_SeparatedAndreset on the first arm id after each upward move. A 30-step variant first
 * calls ArmPNNoRing, and on a failed move calls 复位 and shows a message before returning the
 * passed-in result.
 */
using DriverLib.Engine;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls.Dialogs;
using HG_RGBA64_4444;

using HR;
using System.Threading.Tasks;

using JsonFamily;
using UltrasonicCleaningMachine.GUIDrivcs;

using DriverLibrary.CSharpHelper;
using static System.Runtime.CompilerServices.RuntimeHelpers;
using static System.Net.WebRequestMethods;
using CPF2AutomaticAdjustmentProcess;
using System.Windows.Controls.WpfPropertyGrid;
using System.Linq.Expressions;

namespace DriverTest.UIView
{
    [PropertyChanged.AddINotifyPropertyChangedInterface]
    public partial class DeviceCalibrationmRNA : UserControl
    {


        //吸头标定
        private async Task<Boolean> CheckTipWasteDeposit()
        {
            // The sweep must pass before 清水 runs; a failed move ends the check with false.
            var 标志1 = await TipWasteDepositBeginDiffAsync(new DriverLib.Engine.HxResult());
            if (标志1 == false)
            {
                return false;
            }
            try
            {
                var 标志 = await 清水(new HxResult());
                if (标志 == false)
                {
                    return false;
                }
                // Even when both steps passed, a TipTestType of 0 shows a message and fails the
                // check.
                if (Config.TipTestType == 0)
                {
                    MessageBox.Show(Statics.GetString(15064));
                    return false;
                }
                return true;

            }
            catch (Exception ex)
            {
                // default for Boolean is false, so an exception from 清水 or the config check also
                // reports failure.
                return default;
            }
        }
        private async Task<Boolean> TipWasteDepositBeginDiffAsync(DriverLib.Engine.HxResult result)
        {
            int flag;
            for (int i = 0; i < 10; i++)
            {
                // Ten downward targets: 600.7, 591.7, down to 519.7 at i = 9; a failed move
                // returns false without a reset.
                var res = await ArmMove(2, 600.7f - i * 9, true);
                if (res.Result != ResultType.Passed)
                {
                    return false;
                }
            }
            await Task.Delay(2000);
            flag = 0;
            for (int i = 0; i < 10; i++)
            {
                // flag counts upward steps, giving targets 419.5, 428.5, up to 500.5 at flag = 9.
                var res = await ArmMove(2, 419.5 + flag * 9, true);
                if (res.Result != ResultType.Passed)
                {
                    return false;
                }
                await Task.Delay(2000);
                int[] armIds = MethodAction.Instance.ArmIds;
                // Only armIds[0] is used, so ArmIds needs at least one entry.
                await CoordinateSeparated.Coordinate_SeparatedAndreset(armIds[0]);

                flag = flag + 1;
            }
            return true;
        }
        private async Task<DriverLib.Engine.HxResult> TipWasteDepositBeginDiffAsync1(DriverLib.Engine.HxResult result)
        {
            int flag;
            await ArmPNNoRing(9, 4);
            for (int i = 0; i < 30; i++)
            {
                // Thirty steps reach down to 600.7 - 29 * 9 = 339.7.
                var res = await ArmMove(2, 600.7f - i * 9, true);
                if (res.Result != ResultType.Passed)
                {
                    await 复位(result);
                    // The message gives the step as 1-based, so i = 0 shows as 1.
                    MessageBox.Show($"机械臂 {i + 1}.{Statics.GetString(13080)}");
                    return result;
                }
            }
            await Task.Delay(2000);
            flag = 0;
            for (int i = 0; i < 30; i++)
            {
                // Upward targets run to 419.5 + 29 * 9 = 680.5.
                var res = await ArmMove(2, 419.5 + flag * 9, true);
                if (res.Result != ResultType.Passed)
                {
                    await 复位(result);
                    MessageBox.Show($"机械臂 {i + 1}.{Statics.GetString(13080)}");
                    return result;
                }
                await Task.Delay(2000);
                int[] armIds = MethodAction.Instance.ArmIds;
                await CoordinateSeparated.Coordinate_SeparatedAndreset(armIds[0]);

                flag = flag + 1;
            }
            return result;
        }


    }
}
