/*
 * Button handlers for a calibration control that drive gripper transfers, tip loading and
 * unloading, coating and axis moves. Each handler hands one blocking call on
 * MethodAction.Instance, idAxis or grips1 to a thread-pool task and awaits it, so the UI thread
 * stays responsive while hardware moves. The paired handlers start a second operation only when
 * the first returns HxResult.OK. The parameter objects, axis names and text boxes they read are
 * members of the partial class.
 */
using DataRWDalDrive;
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using MahApps.Metro.Controls;
using Newtonsoft.Json;
using PropertyChanged;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationHXFX.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationHXFX : UserControl
    {
        /// <summary>
        /// 夹爪 转入转出
        /// </summary>
        private async void tb_button_Transfer_st_Click(object sender, RoutedEventArgs e)
        {
            HxResult hr = HxResult.OK;
            // The awaited result replaces the initial OK, but this handler reports nothing on
            // failure.
            hr = await Task<HxResult>.Factory.StartNew(
                () => MethodAction.Instance.Transfer(GripTransportMParam));
        }

        /// <summary>
        /// 装针
        /// </summary>
        private async void Button_Click_5(object sender, RoutedEventArgs e)
        {
            HxResult hr = HxResult.OK;

            // Loads a tip using the LoadX parameters, with the same single-task pattern as the
            // transfer handler.
            hr = await Task<HxResult>.Factory.StartNew(
                () => MethodAction.Instance.LoadTip(LoadX));
        }

        /// <summary>
        /// 点胶
        /// </summary>
        private async void Button_Click_6(object sender, RoutedEventArgs e)
        {
            HxResult hr = HxResult.OK;

            // Runs a coating operation using the Coating parameters.
            hr = await Task<HxResult>.Factory.StartNew(
                () => MethodAction.Instance.Coating(Coating));
        }

        /// <summary>
        /// 卸针
        /// </summary>
        private async void Button_Click_7(object sender, RoutedEventArgs e)
        {
            HxResult hr = HxResult.OK;

            // Unloads a tip using the UnloadX parameters.
            hr = await Task<HxResult>.Factory.StartNew(
                () => MethodAction.Instance.UnloadTip(UnloadX));
        }

        /// <summary>
        /// 正转反转1~4
        /// </summary>
        private async void Button_Click_Rot1(object sender, RoutedEventArgs e)
        {
            HxResult hr = HxResult.OK;

            hr = await Task<HxResult>.Factory.StartNew(
                () => MethodAction.Instance.Transfer(AGripParam1));
            // The second transfer runs only after the first one succeeds. It runs after the await,
            // back on the UI context rather than in a task, so the window blocks until it returns.
            if (hr == HxResult.OK)
                MethodAction.Instance.Transfer(AGripParam2);
            else
                MessageBox.Show("第一个夹爪调整角度失败");
        }

        /// <summary>
        /// 装针/卸针 1~2
        /// </summary>
        private async void Button_Click_Rot2(object sender, RoutedEventArgs e)
        {
            HxResult hr = HxResult.OK;

            hr = await Task<HxResult>.Factory.StartNew(
                () => MethodAction.Instance.LoadTip(Rot2_1Param));

            // Unloading with Rot2_2Param follows only a successful load with Rot2_1Param. Like the
            // rotation pair, this second call runs on the UI thread.
            if (hr == HxResult.OK)
                MethodAction.Instance.UnloadTip(Rot2_2Param);
            else
                MessageBox.Show("装针失败,请检查端口配置和爪子是否吸住");
        }

        /// <summary>
        /// 正转反转3~6
        /// </summary>
        private async void Button_Click_Rot3(object sender, RoutedEventArgs e)
        {
            HxResult hr = HxResult.OK;

            hr = await Task<HxResult>.Factory.StartNew(
                () => MethodAction.Instance.Transfer(AGripParam3));
            // Same two-step pattern as the first rotation handler, using AGripParam3 and then
            // AGripParam4 for the second gripper.
            if (hr == HxResult.OK)
                MethodAction.Instance.Transfer(AGripParam4);
            else
                MessageBox.Show("第二个夹爪调整角度失败");
        }

        /// <summary>
        /// 装针/卸针 3~4
        /// </summary>
        private async void Button_Click_Rot3_4(object sender, RoutedEventArgs e)
        {
            HxResult hr = HxResult.OK;

            hr = await Task<HxResult>.Factory.StartNew(
                () => MethodAction.Instance.LoadTip(Rot3_1Param));

            // Load with Rot3_1Param and then unload with Rot3_2Param. The unload is skipped and a
            // message is shown when the load fails.
            if (hr == HxResult.OK)
                MethodAction.Instance.UnloadTip(Rot3_2Param);
            else
                MessageBox.Show("装针失败,请检查端口配置和爪子是否吸住");
        }

        /// <summary>
        /// 原点选择
        /// </summary>
        private async void Button_Click_8(object sender, RoutedEventArgs e)
        {
            HxResult hr = HxResult.OK;

            // Runs an origin selection using ChoiceParam.
            hr = await Task<HxResult>.Factory.StartNew(
                () => MethodAction.Instance.Choice(ChoiceParam));
        }

        /// <summary>
        /// XY绝对移动
        /// </summary>
        private async void Button_Click_9(object sender, RoutedEventArgs e)
        {
            bool bRet = false;
            // The gripper head's X and Y targets are its destination boxes, read before the task;
            // text that is not a number moves nothing.
            if (!float.TryParse(tbXDestPos.Text, out XMoveDistance) || !float.TryParse(tbGrabYDestPos.Text, out YMoveDistance))
            {
                MessageBox.Show("目标位置格式错误");
                return;
            }
            // Moves AxisX and AxisGrabFB together to the parsed targets. When an axis is not
            // configured, the null-conditional passes a null name to MoveToXY.
            bRet = await Task<bool>.Factory.StartNew(
                                () => idAxis.MoveToXY(DevService.ActiveAxis.AxisX?.Name, DevService.ActiveAxis.AxisGrabFB?.Name, XMoveDistance, YMoveDistance, 30, true));
        }

        /// <summary>
        /// Z绝对移动
        /// </summary>
        private async void Button_Click_10(object sender, RoutedEventArgs e)
        {
            bool bRet = false;
            // A Z target that is not a number shows the format message and starts no move.
            if (!float.TryParse(tbGrabZDestPos.Text, out ZMoveDistance))
            {
                MessageBox.Show("目标位置格式错误");
                return;
            }
            // Moves only the AxisGrabUD axis to the parsed absolute Z target.
            bRet = await Task<bool>.Factory.StartNew(
                () => idAxis.MoveAbsSingleSync(DevService.ActiveAxis.AxisGrabUD?.Name, ZMoveDistance, 30, true));
        }

        /// <summary>
        /// 张开夹爪，XY移动，再夹紧
        /// </summary>
        private async Task<bool> GripMoveToXY(AxisSet axisSet, float x, float y, float gripPos)
        {
            bool bRet = false;
            // bRet is written inside the task and read after the await. Each step returns early on
            // failure, leaving bRet false, so the XY move needs an opened gripper and the final
            // close needs a completed move. For example, if MoveToXY fails, the gripper stays open
            // and the method returns false.
            await Task.Factory.StartNew(() =>
            {
                bRet = grips1.Grip(axisSet.Gripper, 0f, 100, 100f, 60);
                if (!bRet)
                    return;
                bRet = idAxis.MoveToXY(axisSet.AxisX, axisSet.AxisGrabFB, x, y, 100, true);
                if (!bRet)
                    return;
                // Closes the gripper to gripPos. The first Grip call passes 0f as the position,
                // while this one passes the caller's value.
                bRet = grips1.Grip(axisSet.Gripper, gripPos, 100, 30f, 60);
            });
            return bRet;
        }

        /// <summary>
        /// 夹爪老化
        /// </summary>
        private async void tb_button_StagingAging_Click(object sender, RoutedEventArgs e)
        {
            // hr is captured by the loop body and persists across iterations; every step updates
            // it, so a failed step skips every later step in this and all following cycles.
            HxResult hr = HxResult.OK;
            // Each pass of the body does the following: move to SafePose, move XY to (20, 10),
            // pick up with GripTransportMParam, lower the up-down axis to 55, release with
            // GripArgsParam, and return to SafePose. The axis calls return bool, and a false
            // result becomes an HxResult whose Result is ResultType.Fail, which stops the chain.
            await Task<HxResult>.Factory.StartNew(
                () => templateHelper.ExcuteAgingLogic("夹爪老化", () =>
                {
                    //夹爪取前位置
                    if (hr == HxResult.OK)
                        hr = MethodAction.Instance.Transfer(SafePose);
                    //XY安全位置
                    if (hr == HxResult.OK)
                        hr = idAxis.MoveToXY(DevService.ActiveAxis.AxisX?.Name, DevService.ActiveAxis.AxisGrabFB?.Name, 20, 10, 30, true) ? HxResult.OK : new HxResult() { Result = ResultType.Fail };
                    //夹起
                    if (hr == HxResult.OK)
                        hr = MethodAction.Instance.Transfer(GripTransportMParam);
                    //下探
                    if (hr == HxResult.OK)
                        hr = idAxis.MoveAbsSingleSync(DevService.ActiveAxis.AxisGrabUD?.Name, 55, 20, true) ? HxResult.OK : new HxResult() { Result = ResultType.Fail };
                    //放下
                    if (hr == HxResult.OK)
                        hr = MethodAction.Instance.Transfer(GripArgsParam);
                    //回安全位置
                    if (hr == HxResult.OK)
                        hr = MethodAction.Instance.Transfer(SafePose);

                })
               );
        }

        /// <summary>
        /// 停止移动
        /// </summary>
        private async void Button_Click_11(object sender, RoutedEventArgs e)
        {
            // The axis name is read on the UI thread before the task starts, so the background
            // call stops the axis selected at click time. If no axis is selected, the array holds
            // a single null name.
            string axisName = StopMoveAxis?.Name;
            await Task.Factory.StartNew(() => idAxis.StopMove(new string[] { axisName }));
        }
    }
}
