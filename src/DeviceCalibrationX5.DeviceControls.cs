/*
 * Handles the events of a calibration panel. On load, a background task builds the controllers for
 * axes, tips, grippers and gripper motors, and the button handlers then drive them. Most handlers
 * pick the axis set for the chosen head from AxisCollect at head.SelectedIndex + 1. The channel
 * list maps to tips counted from the end of the array. The handlers use _CRDequipment,
 * _EThidProbes, _GXIgrippers and _CalibrationMotors, which are only assigned once the load task
 * finishes; the handlers do not check _bLoaded before using them.
 */
using DriverLibrary;
using PropertyChanged;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DriverManager;
using System.Linq;
using DriverLib.Engine;
using System.Collections.Generic;
using DriverManager.HXGripper_HC;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationX5.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationX5 : UserControl
    {
        private async void DeviceCalibrationView_Loaded(object sender, RoutedEventArgs e)
        {
            // The controller creation runs inside Task.Run so the awaited factory calls happen off
            // the UI thread, and the handler awaits the whole task.
            await Task.Run(async () => 
            {
                var nums = MethodAction.Instance.GetAxesIds();
                // Each id is looked up by its AxesType value, and only its IocId is passed on to
                // the factory methods below.
                var cp_id = nums.FirstOrDefault(w => w.Id == (int)AxesType.CP);
                var sp_id = nums.FirstOrDefault(w => w.Id == (int)AxesType.SP);
                var sg_id = nums.FirstOrDefault(w => w.Id == (int)AxesType.SG);
                var gm_id = nums.FirstOrDefault(w => w.Id == (int)AxesType.GM);

                // The axes controller takes both the CP and SP ids, while the tips controller
                // takes the SP id alone.
                _CRDequipment = await MethodAction.Instance.CreateAxesMachineAsync(cp_id.IocId, sp_id.IocId);
                _EThidProbes = await MethodAction.Instance.CreateTipsMachineAsync(sp_id.IocId);
                _GXIgrippers = await MethodAction.Instance.CreateGrippersMachineAsync(sg_id.IocId, gm_id.IocId);

                _CalibrationMotors = await MethodAction.Instance.CreateGripperMotorMachineAsync();

                // The flag is set only after all four controllers have been assigned.
                _bLoaded = true;

            });
        }

        private void idBtnXYZPause_Click(object sender, RoutedEventArgs e)
        {
            bool bOK = true;
            // AxisCollect is indexed one above the head combo box index, so the first head (index
            // 0) reads entry 1.
            AxisSet axesIds = _CRDequipment.AxisCollect[(int)head.SelectedIndex + 1];

            // The button text holds the toggle state: pressing it while it reads "急停" pauses both
            // the XY and Z axis groups and relabels it "继续", and pressing it again resumes them
            // and restores the label.
            if (idBtnXYZPause.Content.ToString() == "急停")
            {
                idBtnXYZPause.Content = "继续";

                bOK &= _CRDequipment.PauseMove(axesIds.XYAxes);
                bOK &= _CRDequipment.PauseMove(axesIds.ZAxes);
            }
            else if (idBtnXYZPause.Content.ToString() == "继续")
            {
                idBtnXYZPause.Content = "急停";

                bOK &= _CRDequipment.ContinueMove(axesIds.XYAxes);
                bOK &= _CRDequipment.ContinueMove(axesIds.ZAxes);
            }
        }

        private void StopBtn_Click(object sender, RoutedEventArgs e)
        {
            // Stops the magnet X/Z axes on the axes controller and the gripper X/Z axes on the
            // gripper controller, in that order.
            _CRDequipment.StopMove(new string[] { AxisType.MagnetX.ToString(), AxisType.MagnetZ.ToString() });
            _GXIgrippers.StopMove(new string[] { AxisType.GripperX.ToString(), AxisType.GripperZ.ToString() });
        }

        private void TipPickUpBtn_Click(object sender, RoutedEventArgs e)
        {
            AxisSet axesIds = _CRDequipment.AxisCollect[head.SelectedIndex + 1];
            bool bOK = false;
            bool bMounted = false;

            if (channel.SelectedIndex < 0)
            {
                MessageBox.Show("");
                return;
            }

            // Channels count from the end of the tip array: with 8 tips, channel index 0 gives tip
            // 7 and channel index 7 gives tip 0.
            int index = axesIds.Tips.Length - channel.SelectedIndex - 1;
            bOK = _EThidProbes.PickUpTip(axesIds.Tips[index]);
            // A pick-up counts as successful only if the pick-up call, the mount check and the
            // reported mounted flag are all true.
            bOK &= _EThidProbes.CheckTipMound(axesIds.Tips[index], false, ref bMounted);
            bOK &= bMounted;

            if (bOK)
                MessageBox.Show("");
            else
                MessageBox.Show("");
        }

        private void TipCheckBtn_Click(object sender, RoutedEventArgs e)
        {
            AxisSet axesIds = _CRDequipment.AxisCollect[head.SelectedIndex + 1];
            bool bOK = false;
            bool bMounted = false;

            if (channel.SelectedIndex < 0)
            {
                MessageBox.Show("");
                return;
            }

            int index = axesIds.Tips.Length - channel.SelectedIndex - 1;
            bOK = _EThidProbes.CheckTipMound(axesIds.Tips[index], ref bMounted);

            if (bOK & bMounted)
                MessageBox.Show("");
            else
                MessageBox.Show("");
        }

        private void AlarmSignalTr(object sender, SignalChangedEventArgs e)
        { }

        private void MagnetUp_Click(object sender, EventArgs e)
        {
            MethodAction.Instance.MagentMove(true);
        }

        private void MagnetDown_Click(object sender, EventArgs e)
        {
            MethodAction.Instance.MagentMove(false);
        }

        private void channel_Selected(object sender, SelectionChangedEventArgs e)
        {
            if (channel.SelectedIndex < 0)
                return;

            // Stores a one-based channel number: selected index 2 gives ChannelCount 3.
            ChannelCount = int.Parse((channel.SelectedIndex + 1).ToString());
        }

        private void DeviceCalibrationView_Closing(object sender, CancelEventArgs e)
        {
            // Runs the unload handler with null arguments before the device is closed.
            UserControl_Unloaded(null, null);
            _bLoaded = true;
            MethodAction.Instance.CloseDevice();
        }

        private void GlobalSpeedBtn_Click(object sender, RoutedEventArgs e) 
        {
            float temp;
            // Accepts ratios greater than 0 and up to 100: 0 is rejected and 100 is accepted.
            if (float.TryParse(tbGlobalSpeed.Text, out temp) && temp <= 100 && temp>0)
            {
                MethodAction.Instance.SetSpeedRatio(temp);
            }
            else
            {
                MessageBox_HX.ShowDialog("无效的数值，合法参数值为0-100", "提示", EMessageBoxButton_HX.OK);
            }
        }

        private void LiquidDetectBtn_Click(object sender, RoutedEventArgs e)
        {
            HxResult result = new HxResult() { Information = "", Result = ResultType.Failed };
            AlarmCodeType[] alarms = null;
            try
            {
                // Only the first two Z axes and the first two tips of the head take part in
                // detection.
                int count = 2;
                AxisSet axesIds = _CRDequipment.AxisCollect[head.SelectedIndex + 1];
                if (axesIds == null)
                {
                    MessageBox.Show("");
                    return;
                }

                // First moves the head's XY to a fixed position. A failed move returns early,
                // which still runs the finally block and so shows the failure dialog.
                bool bOK = _CRDequipment.MoveXYAbsSync(axesIds.X, axesIds.Y, 447.2f, 423.5f, 100, true);
                if (!bOK)
                {
                    result.AlarmInfo = "";
                    return;
                }

                string[] zAxes = new string[count];
                Array.Copy(axesIds.ZAxes, 0, zAxes, 0, count);
                // Brings the two Z axes to 35 synchronously before the detection descent.
                bOK = _CRDequipment.MoveAbsSingleSync(zAxes, Enumerable.Repeat(35f, zAxes.Length).ToArray(), 100, true, 60);
                if (!bOK)
                {
                    result.AlarmInfo = "";
                    return;
                }

                // Each Z axis is prepared before the asynchronous move to 50 is started, so the
                // detection below runs while the axes are moving.
                zAxes.ToList().ForEach(PrepareZAxis);
                bOK = _CRDequipment.MoveAbsSingleAsync(zAxes, Enumerable.Repeat(50f, zAxes.Length).ToArray(), 0);
                if (!bOK)
                {
                    result.AlarmInfo = "";
                    return;
                }

                string[] tips = new string[count];
                Array.Copy(axesIds.Tips, 0, tips, 0, count);
                List<Func<object>> positionReaders = new List<Func<object>>();
                for (int i = 0; i < count; i++)
                {
                    string zAxis = axesIds.ZAxes[i];
                    // Copying the axis name into a loop-local variable makes each lambda capture
                    // its own axis; capturing i would leave every reader with the value the loop
                    // ends on.
                    positionReaders.Add(() => ReadZAxisPosition(zAxis));
                }

                // Only this call can set the result to Success. An exception is rethrown by the
                // catch, but the finally still shows the failure dialog first, because the result
                // is still Failed.
                bOK = _EThidProbes.SOPALiqDet(ref alarms, tips, 100, 10, false, positionReaders);
                result.Result = bOK ? ResultType.Success : ResultType.Failed;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (result.Result == ResultType.Success)
                {
                    MessageBox_HX.ShowDialog("", "提示", EMessageBoxButton_HX.OK);
                }
                else if (result.Result == ResultType.Stopped)
                {
                    MessageBox_HX.ShowDialog("", "提示", EMessageBoxButton_HX.OK);
                }
                else if (result.Result == ResultType.Failed)
                {
                    MessageBox_HX.ShowDialog("" + result.AlarmInfo, "提示", EMessageBoxButton_HX.OK);
                }
            }
        }


        //以下四个方法为X5移载特有
        //XY轴复位
        private void idBtnXYReset_Click(object sender, RoutedEventArgs e)
        {
            // The XY reset, Z reset and Z down buttons all act on motor entry 1, and the loading
            // button uses entry 0.
            HXAxis axis = _CalibrationMotors.AxisCollect[1];
            _CalibrationMotors.RunResetScrewByFro(axis, 60);
        }
        //Z轴复位
        private void idBtnZReset_Click(object sender, RoutedEventArgs e)
        {
            float reqFor = 90f;
            HXAxis axis = _CalibrationMotors.AxisCollect[1];
            _CalibrationMotors.RunResetUSBByFro(axis, reqFor);
        }
        //下去
        //Z轴下去
        private void idBtnZDown_Click(object sender, RoutedEventArgs e)
        {
            // The Z down move passes 10 as its target force and 100 as the last argument.
            float reqFor = 10f;
            HXAxis axis = _CalibrationMotors.AxisCollect[1];
            _CalibrationMotors.RunMoveToTargetUSB(axis, reqFor, 100);
        }
        //上料
        private void idBtnSlotUp_Click(object sender, RoutedEventArgs e)
        {
            // Runs the loading action on motor entry 0.
            HXAxis axis = _CalibrationMotors.AxisCollect[0];
            _CalibrationMotors.RunUpForBuckshot(axis);
        }
    }
}
