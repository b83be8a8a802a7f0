/*
 * Button handlers on the calibration control that drive the instrument directly. The slot handler
 * checks the typed slot against Dic, moves the X axis to that slot's stored X, records a file name
 * from WarehousePos and the slot, then runs MouseLeftButtonDownBad on a background task. The other
 * handlers use hard-coded parameter sets to run a gripper transport, an aspirate/load/unload
 * sequence, or a gripper rotation on a thread-pool task, so the UI thread stays free while they
 * run. The M0–M3 handlers call their missions directly on the UI thread.
 */
using DriverLib.Engine;
using DriverLibrary;
using DriverManager;
using PropertyChanged;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static DriverLib.Engine.DeviceManager;
using static DriverManager.DriverManager;

namespace DriverTest.UIView
{
    public partial class DeviceCalibration : UserControl
    {
        /// <summary>
        /// Validates the slot before any motion, so a bad entry never moves the X axis.
        /// </summary>
        private async void BtnMoveSlot_Click(object sender, RoutedEventArgs e)
        {
            // An empty or non-numeric box, or a slot with no entry in Dic, asks for the slot again.
            if (!int.TryParse(txtSlot.Text, out int slot) || !Dic.ContainsKey(slot))
            {
                MessageBox.Show("请输入库位");
                return;
            }
            // The axis is looked up by its type string on every click.
            var axis = _DriverManager.AxesCompHandle.GetAxisByType("X轴");

            // The earlier ContainsKey check means this lookup always finds exactly one entry.
            var pos = Dic.Where(a => a.Key == Convert.ToInt32(txtSlot.Text)).First().Value;
            // Moves the axis named by AxisGrabUD of axis set 0 to the slot's X and waits for it to
            // finish. On failure the handler stops before recordFileName is changed.
            if (!axis.MoveAbsSingleSync(axis.GetAxisSet(0).AxisGrabUD.Name, pos.X))
            {
                MessageBox.Show("X平台移动失败");
                return;
            }
            // The prefix depends on WarehousePos and the suffix is the slot key. For example,
            // WarehousePos 0 and slot 5 give "上床位5".
            recordFileName = (WarehousePos == 0 ? "上床位" : "下床位") + Dic.Where(a => a.Key == Convert.ToInt32(txtSlot.Text)).First().Key;

            // Awaiting the task resumes the handler on the UI thread. A synthetic primary-device
            // event with timestamp 0 and the slot position cast to Point3D are passed to the
            // "Dual" path.
            await System.Threading.Tasks.Task.Factory.StartNew(() => {
                MouseLeftButtonDownBad(new System.Windows.Input.MouseEventArgs(System.Windows.Input.Mouse.PrimaryDevice, 0), "Dual", (Point3D)pos);
            });
        }

        /// <summary>
        /// Runs one gripper transport with fixed coordinates, speed and grip force, all inside a
        /// background task.
        /// </summary>
        private async void BtnYPlateCalswait_Click(object sender, RoutedEventArgs e)
        {
            await System.Threading.Tasks.Task.Factory.StartNew(() => {
                GripTransportMParam gripTransportMParam = new GripTransportMParam();
                gripTransportMParam.gripState              = 1;
                gripTransportMParam.xAxisVal               = 458.181f;
                gripTransportMParam.yAxisVal               = 50.82f;
                gripTransportMParam.zAxisVal               = 60f;
                gripTransportMParam.basezAxisVal           = 99.70f;
                gripTransportMParam.angleVal               = 0.07f;
                // Integer division gives (233 - 30) / 2 = 101.
                gripTransportMParam.squeezeVal             = (233 - 30) / 2; //夹爪的夹紧力
                gripTransportMParam.spreadVal              = -1;             //打开模组
                gripTransportMParam.gripSpeed              = 30;             //夹爪的运行速度

                // The dual gripper is rotated to 2.14 before the transport starts, because both
                // calls run in order on the same task. The return value of Rotate is not read.
                _DriverManager.GrippersCompHandle.Rotate(_DriverManager.GrippersCompHandle.GetGripperByType("双夹爪").Name, 2.14f, 1);

                _DeviceManager.GripObject.GripTransportAction(gripTransportMParam);
            });
        }

        /// <summary>
        /// Runs a grip, then a fixed aspirate, load, get-tip and push-tip sequence.
        /// </summary>
        private async void BtnYPlateCalstart_Click(object sender, RoutedEventArgs e)
        {
            // The grip targets 2 below the gripper's YieldStartAxisxPos. If Grip returns false,
            // nothing else in the sequence runs.
            if (!_DriverManager.GrippersCompHandle.Grip(_DriverManager.GrippersCompHandle.GetGripperByType("双夹爪").Name, _DriverManager.GrippersCompHandle.GetGripperByType("双夹爪").YieldStartAxisxPos - 2f, 0)) return;
            await System.Threading.Tasks.Task.Factory.StartNew(() => {
                AspirateMParamWH grip = new AspirateMParamWH()
                {
                    armId = 0,
                    channelCount = 1,

                    channelId = new int[] { 98 },
                    isBeforeAir = true,
                    beforeAirpAxisVal = 40,
                    beforeAirDelay = 500,
                    isAfterAir = false,
                    afterAirpAxisVal = 60,
                    afterAirDelay = 500,

                    isSurvey = false,

                    xAxisVal = 400.45f,
                    yAxisVal = 53.35f,
                    zAxisVal = new float[] { 116f },

                    basezAxisVal = 126.00f,

                    aspirateSpeed = 20,
                    aspirateAcceleration = 50,
                    aspirateDeceleration = 50,
                    mixzAxisVal = 0,
                    aspirateEnterSpeed = 40,
                    aspirateOutSpeed = 40,

                    isMix = true,
                    mixvolume = 0,
                    mixCount = 0,
                    mixSpeed = 0,

                    isIncLiquidBefore = false,
                    IncLiquidBeforepAxisVal = 0,
                    isIncLiquidAfter = false,
                    IncLiquidAfterpAxisVal = 0,

                    aspirateDelay = 0,

                    isKnockWall = false,
                    knockDirection = 1,
                    knockWellzAxisVal = 0,
                    knockWellxOryAxisVal = 0,
                    knockSpeed = 0,
                    knockWallDelay = 0
                };

                // Aspirates on channel 98 with air before the liquid and mixing switched on.
                _DeviceManager.AspirateObject.AspirateAction(grip, true);

                // Uses channel 0 and a base Z of 146, unlike the aspirate step.
                LoadTipsMParamWH loadMParamWH = new LoadTipsMParamWH
                {
                    armId = 0,
                    channelCount = 1,
                    channelId = new int[] { 0 },
                    zAxisVal = new float[] { 116f },
                    basezAxisVal = 146.00f
                };
                // The steps run strictly one after another on the one task. Their return values
                // are not read, so each step runs whatever the one before it returned.
                _DeviceManager.LoadObject.modelPutPlateAction(loadMParamWH, 1);


                UnloadTipsMParamWH unloadMParamWH = new UnloadTipsMParamWH
                {
                    armId = 0,
                    channelCount = 1,
                    xAxisVal = 400.45f,
                    yAxisVal = 53.35f,
                    zAxisVal = new float[] { 129f },
                    basezAxisVal = 146f
                };

                _DeviceManager.UnloadObject.modelGetTipAction(unloadMParamWH);


                // Uses the same X, Y and Z as the get-tip step; only basezAxisVal changes, from
                // 146 to 141.
                unloadMParamWH = new UnloadTipsMParamWH
                {
                    armId = 0,
                    channelCount = 1,
                    xAxisVal = 400.45f,
                    yAxisVal = 53.35f,
                    zAxisVal = new float[] { 129f },
                    basezAxisVal = 141f
                };

                _DeviceManager.UnloadObject.modelPushTipAction(unloadMParamWH);
            });
        }

        /// <summary>
        /// Rotates the dual gripper to 64 on a background task.
        /// </summary>
        private async void btnYPlateCalstop_Click(object sender, RoutedEventArgs e)
        {
            await System.Threading.Tasks.Task.Factory.StartNew(() => {
                _DriverManager.GrippersCompHandle.Rotate(_DriverManager.GrippersCompHandle.GetGripperByType("双夹爪").Name, 64, 1);
            });
        }

        /// <summary>
        /// Unlike the handlers above, this call runs on the UI thread, so the window waits until
        /// CallM3Mission returns.
        /// </summary>
        private void CallM3_Click(object sender, RoutedEventArgs e)
        {
            _DeviceManager.GripRotCaliObject.CallM3Mission();
        }

        private void CallM0_Click(object sender, RoutedEventArgs e)
        {
            _DeviceManager.GripRotCaliObject.CallM0Mission();
        }

        private void CallM1_Click(object sender, RoutedEventArgs e)
        {
            _DeviceManager.GripRotCaliObject.CallM1Mission();
        }

        private void CallM2_Click(object sender, RoutedEventArgs e)
        {
            _DeviceManager.GripRotCaliObject.CallM2Mission();
        }
    }
}
