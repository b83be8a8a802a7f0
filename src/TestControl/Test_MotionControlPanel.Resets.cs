/*
 * Click handlers for a test panel that send alarm-reset commands through the MethodAction
 * singleton and report the outcome in a dialog. Each handler runs the blocking reset call inside a
 * thread-pool task, awaits it so the UI stays responsive, then reads the captured HxResult back on
 * the UI thread. Tip lists are built with Enumerable.Range starting at 1, sized either by a fixed
 * count or by the view model's TipsAll collection, and chosen according to ADPStructure.
 */
using DriverLib.Engine;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView.TestControl
{
    public partial class Test_MotionControlPanel : UserControl
    {
        /// <summary>
        /// Resets the Y alarm on ArmIds[0] and, only if that returns OK, the C alarm on ArmIds[1].
        /// With a Double structure the Y reset covers tips 1..8; otherwise it covers
        /// 1..TipsAll.Count.
        /// </summary>
        private async void Button_ArmBclampReleaseHoming(object sender, RoutedEventArgs e)
        {
            HxResult result = null;
            // The lambda writes the outer result variable; awaiting the task guarantees the
            // assignment has finished before result is read below.
            await Task.Run(() => result = MethodAction.Instance.ADPYAlarmReset(MethodAction.Instance.ArmIds[0], Enumerable.Range(1, 
                MethodAction.Instance.ADPStructure == ADPStructureType.Double ? 8 : viewModel.TipsAll.Count).ToArray()));
            // This second reset runs directly on the UI thread, outside the task; its AlarmInfo is
            // placed in front of the Y reset's AlarmInfo in one message.
            if (result.Result == ResultType.OK) MessageBox_HX.ShowDialog($"{MethodAction.Instance.ADPCAlarmReset(MethodAction.Instance.ArmIds[1], Enumerable.Range(1, viewModel.TipsAll.Count).ToArray()).AlarmInfo}{result.AlarmInfo}");
            else MessageBox_HX.ShowDialog(result.AlarmInfo);
        }
        /// <summary>
        /// Double and Up structures first reset only tip 1; other structures reset every tip in one
        /// call.
        /// </summary>
        private async void Button_ADPZReset(object sender, RoutedEventArgs e)
        {
            HxResult result =null;
            await Task.Run(() =>
            {
                result = MethodAction.Instance.ADPZAlarmReset(MethodAction.Instance.ArmIds[0],
                    MethodAction.Instance.ADPStructure == ADPStructureType.Double || MethodAction.Instance.ADPStructure == ADPStructureType.Up
                        ? new int[] { 1 }
                        : Enumerable.Range(1,viewModel.TipsAll.Count).ToArray());
                // For Double or Down, a successful first call is followed by a full-range reset,
                // e.g. Double with 16 tips sends {1} then 1..16. Its result replaces the first, so
                // the dialog reports only the last call.
                if (result.Result == ResultType.OK && (MethodAction.Instance.ADPStructure == ADPStructureType.Double || MethodAction.Instance.ADPStructure == ADPStructureType.Down))
                {
                    result = MethodAction.Instance.ADPZAlarmReset(MethodAction.Instance.ArmIds[0], Enumerable.Range(1, viewModel.TipsAll.Count).ToArray());
                }
            });
            if (result.Result == ResultType.OK  ) MessageBox_HX.ShowDialog(result.AlarmInfo);
            else MessageBox_HX.ShowDialog(result.AlarmInfo);
        }

        /// <summary>
        /// Always resets tips 1..8, whatever ADPStructure or TipsAll hold.
        /// </summary>
        private async void Button_ADPZ8DownReset(object sender, RoutedEventArgs e)
        {
            HxResult result =null;
            await Task.Run(() =>
            {
                result = MethodAction.Instance.ADPZAlarmReset(MethodAction.Instance.ArmIds[0],
                   Enumerable.Range(1, 8).ToArray());
            });
            if (result.Result == ResultType.OK  ) MessageBox_HX.ShowDialog(result.AlarmInfo);
            else MessageBox_HX.ShowDialog(result.AlarmInfo);
        }
        private async void Button_ADPZReset9_16(object sender, RoutedEventArgs e)
        {
            HxResult result = null;
            await Task.Run(() =>
            {
                // Double, Down and Up9_16 send 1..TipsAll.Count; any other structure passes null
                // as the tip list.
                result = MethodAction.Instance.ADPZAlarmReset(MethodAction.Instance.ArmIds[0],
                    MethodAction.Instance.ADPStructure == ADPStructureType.Double || MethodAction.Instance.ADPStructure == ADPStructureType.Down||MethodAction.Instance.ADPStructure == ADPStructureType.Up9_16

                        ? Enumerable.Range(1, viewModel.TipsAll.Count).ToArray()
                        : null); 
                
                
            });
            if (result.Result == ResultType.OK ) MessageBox_HX.ShowDialog(result.AlarmInfo);
            else MessageBox_HX.ShowDialog(result.AlarmInfo);            
            
            
        }

        /// <summary>
        /// Uses the same tip selection as the handler above but sends an S reset. A dialog appears
        /// only for Timeout, Stop or Error; an OK result shows nothing.
        /// </summary>
        private async void Button_ADPSReset(object sender, RoutedEventArgs e)
        {
            HxResult result = new HxResult();
            await Task.Factory.StartNew(() =>
            {
                result = MethodAction.Instance.ADPSAlarmReset(MethodAction.Instance.ArmIds[0],
                    MethodAction.Instance.ADPStructure == ADPStructureType.Double || MethodAction.Instance.ADPStructure == ADPStructureType.Down || MethodAction.Instance.ADPStructure == ADPStructureType.Up9_16
                        ? Enumerable.Range(1, viewModel.TipsAll.Count).ToArray()
                        : null);
            });
            if (result.Result == ResultType.Timeout) MessageBox_HX.ShowDialog("", "", EMessageBoxButton_HX.OK);
            else if (result.Result == ResultType.Stop) MessageBox_HX.ShowDialog("", "", EMessageBoxButton_HX.OK);
            else if (result.Result == ResultType.Error) MessageBox_HX.ShowDialog("" + result.AlarmInfo, "", EMessageBoxButton_HX.OK);
        }

        /// <summary>
        /// Resets the gripper X axis on ArmIds[0] and shows AlarmInfo whatever the result type.
        /// </summary>
        private async void Button_GripperXAlarmReset(object sender, RoutedEventArgs e)
        {
            HxResult result = null;
            await Task.Run(() => result = MethodAction.Instance.GripperXAlarmReset(MethodAction.Instance.ArmIds[0]));
            MessageBox_HX.ShowDialog(result.AlarmInfo);
        }
        /// <summary>
        /// Same flow as the X handler, for the gripper Y axis.
        /// </summary>
        private async void Button_GripperYAlarmReset(object sender, RoutedEventArgs e)
        {
            HxResult result = null;                                                                        
            await Task.Run(() => result = MethodAction.Instance.GripperYAlarmReset(MethodAction.Instance.ArmIds[0]));
            MessageBox_HX.ShowDialog(result.AlarmInfo);
        }
    }
}
