/*
 * Two button handlers each fill a move-state object with speed, distance, axis set and axis ids,
 * then run its steps on background tasks. Each step is awaited, so the UI thread stays free while
 * the step runs. A per-handler flag blocks re-entry until the whole sequence ends. After each
 * step, the fields the step may have written (IsOpt, Result, IsUnload) are read back on the UI
 * thread to pick the message shown.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverLibrary;
using DriverTest.UIBusiness.ViewUseCmd;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX5.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX5 : UserControl
    {
        /// <summary>
        /// Re-entry guards, one per handler. Each is set before the first await and cleared in
        /// finally, so both changes happen on the UI thread.
        /// </summary>
        private bool leftMoveRunning;
        private bool rightMoveRunning;

        /// <summary>
        /// Click handler run as async void: the UI thread is released during each await, and a
        /// click before the previous move ends is ignored.
        /// </summary>
        async void LeftMove1(object sender,RoutedEventArgs e)
        {
            if (leftMoveRunning)
            {
                return;
            }
            leftMoveRunning = true;
            try
            {
            LeftMoveState leftMoveState = new LeftMoveState();
            leftMoveState.Owner = this;
            leftMoveState.Speed = 100f;
            leftMoveState.Distance = 50;
            leftMoveState.IsOpt = false;
            // The cast throws InvalidCastException if the returned object is not an AxisSet; the
            // finally block still clears the guard.
            leftMoveState.AxisSet = (AxisSet)axesComp.GetAxisSet(1);
            await Task.Factory.StartNew(leftMoveState.RunFirstStep);
            // Read after the step completes, so a value the step assigned overrides the false set
            // before it.
            if (!leftMoveState.IsOpt)
            {
                MessageBox.Show("第一步完成");
            }
            else
            {
                MessageBox.Show("第一步完成（可选模式）");
            }
            leftMoveState.AxisIds = new int[2]{
                1,
                3
            };
            // Result and IsUnload are reset before the second step, so the checks below see only
            // what that step wrote.
            leftMoveState.Result = 0;
            leftMoveState.IsUnload = false;
            await Task.Factory.StartNew(leftMoveState.RunSecondStep);
            if ((leftMoveState.Result == 0))
            {
                MessageBox_HX.ShowDialog((leftMoveState.IsUnload ? "拔针" : "装针") + "完成",  ("提示"), EMessageBoxButton_HX.OK);
            }
            else
            {
                MessageBox_HX.ShowDialog("操作失败,请检查!",  ("提示"), EMessageBoxButton_HX.OK);
            }
            }
            finally
            {
                // An exception rethrown by an await still leaves the handler, but the button is
                // not locked for later clicks.
                leftMoveRunning = false;
            }
        }

        async void RightMove(object sender,RoutedEventArgs e)
        {
            if (rightMoveRunning)
            {
                return;
            }
            rightMoveRunning = true;
            try
            {
            RightMoveState rightMoveState = new RightMoveState();
            rightMoveState.Speed = 100f;
            rightMoveState.IsUnload = false;
            rightMoveState.Sender = sender;
            rightMoveState.Distance = 0;
            rightMoveState.AxisSet = (AxisSet)axesComp.GetAxisSet(2);
            rightMoveState.AxisIds = new int[2]{
                0,
                1
            };
            rightMoveState.Result = 0;
            // IsUnload is false from the assignment above, so the load step is the branch taken
            // here.
            bool isUnload = rightMoveState.IsUnload;
            if (!isUnload)
            {
                await Task.Factory.StartNew(rightMoveState.RunLoadStep);
            }
            else
            {
                await Task.Factory.StartNew(rightMoveState.RunUnloadStep);
            }
            // Zero counts as success; any other Result shows the failure message.
            if ((rightMoveState.Result == 0))
            {
                MessageBox.Show((rightMoveState.IsUnload ? "拔针" : "装针") + "完成",  ("提示"));
            }
            else
            {
                MessageBox.Show("操作失败,请检查!",  ("提示"));
            }
            }
            finally
            {
                rightMoveRunning = false;
            }
        }
    }
}
