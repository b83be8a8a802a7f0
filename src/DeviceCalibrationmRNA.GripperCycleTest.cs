/*
 * Runs a repeatable gripper cycle test as a toggle: one call starts the run, and a second call
 * while it runs asks it to stop. Each of up to 100 cycles sends four VisualPicking commands that
 * alternate action values 1 and 2 between X 101.5 and X 197.5, with every other setting fixed. The
 * isGripperTesting field is the only state shared between a running call and a stop call. It is
 * checked before each move, so a stop takes effect between moves, not during one.
 */
using DriverLib.Engine;
using PropertyChanged;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationmRNA.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationmRNA : UserControl
    {
        /// <summary>
        /// A second call clears the flag and returns at once. The first call sees the cleared flag
        /// at its next check and returns, so the shown count stays at the last completed cycle.
        /// </summary>
        private async Task RunGripperCycleTest()
        {
            if (isGripperTesting)
            {
                isGripperTesting = false;
            }
            else
            {
                isGripperTesting = true;
                HxResult gripResult = new HxResult();
                GripTransportMParam gripParam = null;
                // Counting starts at 0, so the displayed count runs from 1 to 100.
                for (int cycle = 0; cycle < 100; cycle++)
                {
                    if (!isGripperTesting)
                    {
                        return;
                    }
                    // First move uses action value 1 at X 101.5. Y, Z and the remaining settings
                    // are the same in all four moves; only the action and X change.
                    gripParam = new GripTransportMParam();
                    SetGripAction(gripParam, 1f);
                    SetGripPositionZ(gripParam, 10.5f);
                    SetGripPositionX(gripParam, 101.5f);
                    SetGripPositionY(gripParam, 43f);
                    SetGripOffset(gripParam, 0f);
                    SetGripOpenWidth(gripParam, 90f);
                    SetGripForce(gripParam, 5f);
                    SetGripMode(gripParam, 3f);
                    SetGripSpeed(gripParam, 100f);
                    SetGripHeight(gripParam, 25f);
                    gripResult = new HxResult();
                    // The blocking driver call runs on a pool thread. The lambda reads gripParam
                    // when it runs, and awaiting here before gripParam is reassigned keeps each
                    // call on the parameters built just above it.
                    await Task.Factory.StartNew(() =>
                    {
                        gripResult = DeviceCalibrationmRNA.SingletonDriveControl.VisualPicking(gripParam);
                    });
                    // Any result other than Success ends the whole test with the flag cleared, so
                    // the next call starts a new run instead of acting as a stop.
                    if (gripResult.Result != ResultType.Success)
                    {
                        isGripperTesting = false;
                        return;
                    }
                    if (!isGripperTesting)
                    {
                        return;
                    }
                    // Second move uses action value 2 at X 197.5.
                    gripParam = new GripTransportMParam();
                    SetGripAction(gripParam, 2f);
                    SetGripPositionZ(gripParam, 10.5f);
                    SetGripPositionX(gripParam, 197.5f);
                    SetGripPositionY(gripParam, 43f);
                    SetGripOffset(gripParam, 0f);
                    SetGripOpenWidth(gripParam, 90f);
                    SetGripForce(gripParam, 5f);
                    SetGripMode(gripParam, 3f);
                    SetGripSpeed(gripParam, 100f);
                    SetGripHeight(gripParam, 25f);
                    gripResult = new HxResult();
                    await Task.Factory.StartNew(() =>
                    {
                        gripResult = DeviceCalibrationmRNA.SingletonDriveControl.VisualPicking(gripParam);
                    });
                    if (gripResult.Result != ResultType.Success)
                    {
                        isGripperTesting = false;
                        return;
                    }
                    if (!isGripperTesting)
                    {
                        return;
                    }
                    // Third move uses action value 1 again, now at X 197.5.
                    gripParam = new GripTransportMParam();
                    SetGripAction(gripParam, 1f);
                    SetGripPositionZ(gripParam, 10.5f);
                    SetGripPositionX(gripParam, 197.5f);
                    SetGripPositionY(gripParam, 43f);
                    SetGripOffset(gripParam, 0f);
                    SetGripOpenWidth(gripParam, 90f);
                    SetGripForce(gripParam, 5f);
                    SetGripMode(gripParam, 3f);
                    SetGripSpeed(gripParam, 100f);
                    SetGripHeight(gripParam, 25f);
                    gripResult = new HxResult();
                    await Task.Factory.StartNew(() =>
                    {
                        gripResult = DeviceCalibrationmRNA.SingletonDriveControl.VisualPicking(gripParam);
                    });
                    if (gripResult.Result != ResultType.Success)
                    {
                        isGripperTesting = false;
                        return;
                    }
                    if (!isGripperTesting)
                    {
                        return;
                    }
                    // Fourth move uses action value 2 back at X 101.5, the X of the first move.
                    gripParam = new GripTransportMParam();
                    SetGripAction(gripParam, 2f);
                    SetGripPositionZ(gripParam, 10.5f);
                    SetGripPositionX(gripParam, 101.5f);
                    SetGripPositionY(gripParam, 43f);
                    SetGripOffset(gripParam, 0f);
                    SetGripOpenWidth(gripParam, 90f);
                    SetGripForce(gripParam, 5f);
                    SetGripMode(gripParam, 3f);
                    SetGripSpeed(gripParam, 100f);
                    SetGripHeight(gripParam, 25f);
                    gripResult = new HxResult();
                    await Task.Factory.StartNew(() =>
                    {
                        gripResult = DeviceCalibrationmRNA.SingletonDriveControl.VisualPicking(gripParam);
                    });
                    if (gripResult.Result != ResultType.Success)
                    {
                        isGripperTesting = false;
                        return;
                    }
                    // Reached only after all four moves succeed. The await resumes on the caller's
                    // context, so a run started from the UI thread updates the text block there;
                    // after the first full cycle it shows "1".
                    tbGripperCount.Text = string.Format("{0}", cycle + 1);
                }
            }
            // The flag is cleared here after all 100 cycles finish, and by a failed move above; a
            // stop has cleared it already.
            isGripperTesting = false;
        }
    }
}
