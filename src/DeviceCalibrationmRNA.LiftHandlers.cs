/*
 * Handles clicks on a calibration control that jog, home and re-reference machine axes through
 * macLib and record the resulting base positions and aspirate home paths in mRNAParamEntity. Jog
 * and pick-up handlers move a lift axis, wait for it to stop, set the rotary axis (lift id plus
 * one) encoder positive, then rewrite the stored positions, switching operating state to 2 for the
 * move, 3 after the stop and 1 after the encoder step. OnHomeClick snapshots values into three
 * dictionaries that OnCancelClick reads back, so Cancel needs Home to have filled every channel
 * first. OnSaveClick persists the parameters, reloads the device and rebinds macLib,
 * mRNAParamEntity and mLiquidOperatinUtil to the reloaded objects.
 */
using PropertyChanged;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DriverTest.Common;
using System.Windows.Threading;
using System.Timers;
using static DriverLib.Engine.Machine;
using System;
using System.Threading.Tasks;

namespace DriverTest.UIView
{
    /// <summary>
    /// DeviceCalibrationmRNA.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceCalibrationmRNA : UserControl
    {
        /// <summary>
        /// Dispatches on the button Uid parsed as Int16, so a non-numeric Uid throws; Uid 4 and any
        /// other value do nothing.
        /// </summary>
        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            switch (Convert.ToInt16(btn.Uid.ToString()))
            {
                case 1:
                    await macLib.SetEncoderPositive(0 , true);
                    break;
                case 2:
                    // Jogs axis 0 one positive step, waits for the stop, then adds the step to the
                    // tracked base and pushes it as the actual position, e.g. base 1000 and step
                    // 50 give 1050.
                    await macLib.MoveRelative(0, mRNAParamEntity.ZJogSpeed, mRNAParamEntity.LiftAxisPositiveStep[0]);
                    await macLib.WaitForNodeToStop(0);
                    mRNAParamEntity.liftAxisCurrentBasePosition[0] += mRNAParamEntity.LiftAxisPositiveStep[0];
                    macLib.SetActualPos(0, (int)mRNAParamEntity.liftAxisCurrentBasePosition[0]);
                    break; 
                case 3:
                    // Jogs axis 0 one step in the negative direction and subtracts the step from
                    // the tracked current base.
                    await macLib.MoveRelative(0, mRNAParamEntity.ZJogSpeed, -mRNAParamEntity.LiftAxisPositiveStep[0]);
                    await macLib.WaitForNodeToStop(0);
                    mRNAParamEntity.liftAxisCurrentBasePosition[0] -= mRNAParamEntity.LiftAxisPositiveStep[0];
                    break;
                case 4:
                    break;
            }
        }

        /// <summary>
        /// Snapshot maps keyed by channel index, written by OnHomeClick (initeLeEncoderMap also by
        /// OnHomeRecipeClick) and read by OnCancelClick, where a missing key throws
        /// KeyNotFoundException.
        /// </summary>
        Dictionary<int, double> initialMaxEcRCoderMap = new Dictionary<int, double>();
        Dictionary<int, double> initeLeEncoderMap = new Dictionary<int, double>();   
        Dictionary<int, int> mOldHomeMap = new Dictionary<int, int>();    

        /// <summary>
        /// For each channel, sets that index's actual position to 32768, stores the encoder values
        /// multiplied by the current factors, saves the old aspirate home path, replaces it with
        /// the base path and resets the current base to the base position; initeLeEncoderMap gets
        /// the same ZAxis product for every channel.
        /// </summary>
        private async void OnHomeClick(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < mRNAParamEntity.ChannelNum; i++)
            {
                macLib.SetActualPos(i, 32768);
                initialMaxEcRCoderMap[i] = RotateEncoderAxis[i] * mRNAParamEntity.InitialMaxEcR;
                initeLeEncoderMap[i] = ZAxis * mRNAParamEntity.InitialMaxEcZ;
                mOldHomeMap[i] = mRNAParamEntity.aspirateHomePath[i];
                mRNAParamEntity.aspirateHomePath[i] = mRNAParamEntity.aspirateBasePath[i];
                mRNAParamEntity.liftAxisCurrentBasePosition[i] = mRNAParamEntity.liftAxisBasePosition[i];
            }
        }

        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            // Divides the stored products by the current factors, so the original values come back
            // only if InitialMaxEcR and InitialMaxEcZ are unchanged since Home; ZAxis is
            // overwritten each pass and ends with the last channel's value.
            for (int i = 0; i < mRNAParamEntity.ChannelNum; i++)
            {
                RotateEncoderAxis[i] = initialMaxEcRCoderMap[i] / mRNAParamEntity.InitialMaxEcR;
                ZAxis = initeLeEncoderMap[i] / mRNAParamEntity.InitialMaxEcZ;
                mRNAParamEntity.aspirateHomePath[i] = mOldHomeMap[i];
            }
        }

        private void OnSaveClick(object sender, RoutedEventArgs e)
        {    
            // The int casts truncate any fractional part toward zero before saving.
            mRNAParamEntity.InitialMaxEcR = (int)this.mRNAParamEntity.InitialMaxEcR;
            mRNAParamEntity.InitialMaxEcZ = (int)this.mRNAParamEntity.InitialMaxEcZ;
            FileOperationHelper.SaveParam(mRNAParamEntity);
            // Reloading creates new engine objects, so the following assignments rebind the
            // references that later clicks use.
            mDeviceManger.loadDevice(); 
            macLib = mDeviceManger.DriverEngine.GetMachineObject();
            mRNAParamEntity = macLib.mRNAParamEntity;
            mLiquidOperatinUtil.mRNAParamEntity = mRNAParamEntity;
        }

        private void OnDownTipClick(object sender, RoutedEventArgs e)
        {
            // The first comma-separated Uid field is the tip type: 0 picks the outer tip volume
            // table, any other value the inner one, both read at element 3.
            var btnUid = ((Button)sender).Uid;
            var resultArray = btnUid.Split(',');
            int tipType = int.Parse(resultArray[0]);
            int tipVol = (tipType == 0) ? mRNAParamEntity.OuterTipVolType[3] : mRNAParamEntity.InnerTipVolType[3];

            // Nothing is unloaded when CheckUnloadTips returns false.
            if (!CheckUnloadTips(mRNAParamEntity.RobotInfo.AxisIds[0])) return;
            // Runs one unload action per channel, each targeting a single channel id at a z value
            // of 2501.
            for(int i = 0; i < mRNAParamEntity.ChannelNum; i++)
            {
                var operateParam = new Dictionary<string, object>()
                {
                    {"robotId", mRNAParamEntity.RobotInfo.AxisIds[0] },
                    {"type", tipType },
                    {"tipVol", tipVol },
                    {"channelCount",1 },
                    {"zAxisVal",new float[]{2501} },
                    {"channelId",new int[] { i} }
                };
                new UnloadTipsAction(macLib).unloadTips(operateParam);
            }
        }

        private void OnUpTipClick(object sender, RoutedEventArgs e)
        {
            var btnUid = ((Button)sender).Uid;
            var resultArray = btnUid.Split(',');
            int tipType = int.Parse(resultArray[0]);
            int tipVol = (tipType == 0) ? mRNAParamEntity.OuterTipVolType[3] : mRNAParamEntity.InnerTipVolType[3];

            if (!CheckUnloadTips(mRNAParamEntity.RobotInfo.AxisIds[0])) return;

            // Loads tips on channels 0 to 5 in one action, each at a z value of 2190.
            var operateParam = new Dictionary<string, object>()
             {
                {"robotId", mRNAParamEntity.RobotInfo.AxisIds[0] },
                {"type", tipType },
                {"tipVol", tipVol },
                {"channelCount",6 },
                {"zAxisVal",new float[]{2190,2190,2190,2190,2190,2190} },
                {"channelId",new int[] {0,1,2,3,4,5} }
             };
            new mRNALoadTipsAction(macLib).loadTips(operateParam);
        }

        private async void OnPickUpClick(object sender, RoutedEventArgs e)
        {
            // The parameters from setUnloadTipsParam are narrowed to one channel, the one selected
            // in stripInfo, at z 2190.
            var unloadTipsMParamWH = macLib.setUnloadTipsParam(mRNAParamEntity.RobotInfo.AxisIds[0], 0, -1);
            unloadTipsMParamWH.channelCount = 1;
            unloadTipsMParamWH.zAxisVal = new float[] { 2190 };
            unloadTipsMParamWH.channelId = new int[] { stripInfo.selectedType };

            // The pick-up stops here when positiveStep returns true.
            if (mLiquidOperatinUtil.positiveStep(unloadTipsMParamWH.channelId)) return;
            int liftAxisId = unloadTipsMParamWH.uId;
            int rotaryAxisId = liftAxisId + 1;

            macLib.SetOperatingState(2);
            await macLib.MoveAbsolute(liftAxisId, mRNAParamEntity.ZJogSpeed, unloadTipsMParamWH.zAxisVal[0]);
            await macLib.WaitForNodeToStop(liftAxisId);
            macLib.SetOperatingState(3);

            await macLib.SetEncoderPositive(rotaryAxisId, true);
            macLib.SetOperatingState(1);

            // Records the base Z for the moved lift axis, then recomputes the selected channel's
            // aspirate home path from its rotary encoder reading.
            SetBaseZAxis(liftAxisId, unloadTipsMParamWH.zAxisVal, unloadTipsMParamWH.type);
            SetAspirateHomePath(rotaryAxisId, unloadTipsMParamWH.channelId, unloadTipsMParamWH.basezAxisVal, unloadTipsMParamWH.type);
        }
        private void OnLiftUpClick(object sender, RoutedEventArgs e)
        {
            var btnUid = ((Button)sender).Uid;
            var resultArray = btnUid.Split(',');
            // The Uid holds "lift,flag"; the second field must parse as an integer but only the
            // lift id drives the move, with -1 as the up direction; the task is started without
            // awaiting, so the handler returns before the move ends.
            int liftAxisId = int.Parse(resultArray[0]);
            int rotaryAxisId = liftAxisId + 1;
            int isUp = int.Parse(resultArray[1]);

            UpAndDownMechanism(liftAxisId, -1);
        }
        private void OnLiftDownClick(object sender, RoutedEventArgs e)
        {
            var btnUid = ((Button)sender).Uid;
            var resultArray = btnUid.Split(',');
            int liftAxisId = int.Parse(resultArray[0]);
            int rotaryAxisId = liftAxisId + 1;
            int isUp = int.Parse(resultArray[1]);

            UpAndDownMechanism(liftAxisId, 1);
        }

        /// <summary>
        /// Enables the lift node, homes it and waits for it to stop, then disables the node again.
        /// </summary>
        private async void ZAxisGotoHomeClick(object sender, RoutedEventArgs e)
        {
            int liftAxisId = int.Parse((((Button)sender).Uid));
            macLib.EnableNode(liftAxisId, true);
            macLib.SetOperatingState(3);
            await macLib.MoveHome(liftAxisId);
            await macLib.WaitForNodeToStop(liftAxisId); 
            macLib.EnableNode(liftAxisId, false);
        }

        async Task UpAndDownMechanism(int liftAxisId, int step)
        {
            int rotaryAxisId = liftAxisId + 1;
            // Runs the whole move sequence on a thread-pool thread and awaits its completion.
            Task<bool> runTask = Task.Run(async () =>
            {
                macLib.SetOperatingState(2);
                // Uses axis 0's step size for every lift axis, scaled by direction, e.g. step 50
                // with direction -1 gives -50.
                var steps = mRNAParamEntity.LiftAxisPositiveStep[0] * step;
                await macLib.MoveRelative(liftAxisId, mRNAParamEntity.ZJogSpeed, steps);
                await macLib.WaitForNodeToStop(liftAxisId);
                macLib.SetOperatingState(3);

                await macLib.SetEncoderPositive(rotaryAxisId, true);
                macLib.SetOperatingState(1);

                // Shifts both the base and the current base by the same steps, pushes the new
                // current base to the controller and resets that index's aspirate home path to its
                // base path.
                mRNAParamEntity.liftAxisBasePosition[liftAxisId] += steps;
                mRNAParamEntity.liftAxisCurrentBasePosition[liftAxisId] += steps;
                macLib.SetActualPos(liftAxisId, (int)mRNAParamEntity.liftAxisCurrentBasePosition[liftAxisId]);
                mRNAParamEntity.aspirateHomePath[liftAxisId] = mRNAParamEntity.aspirateBasePath[liftAxisId];

                return true;
            });
            await runTask;
        }

        public void SetAspirateHomePath(int rotaryAxisId, int[] channelIds, double basezAxisVal, int type)
        {
            foreach(int channelId in channelIds)
            {
                // Converts the encoder reading to an angle, e.g. 900 divided by an endRatio of 10
                // gives 90, which is added to the base path and truncated to int.
                double Angle = RotateEncoderAxis[channelId] / endRatio;
                mRNAParamEntity.aspirateHomePath[channelId] = (int)(mRNAParamEntity.aspirateBasePath[channelId] + Angle);
                // Sets the rotary axis from the current base stored at the rotary axis index, the
                // same value on every pass.
                macLib.SetActualPos(rotaryAxisId, (int)mRNAParamEntity.liftAxisCurrentBasePosition[rotaryAxisId]);
            }
        }

        public void SetBaseZAxis(int liftAxisId, float[] zAxisVal, int type)
        {
            // Only lift ids 0 and 2 record a value: 0 sets the no-tip base, 2 sets the base for
            // the given tip type; other ids change nothing.
            switch (liftAxisId)
            {
                case 0:
                    mRNAParamEntity.noTipBaseZAxis = zAxisVal[0];
                    break;
                case 2:
                    mRNAParamEntity.tipTypeBaseZAxis[type] = zAxisVal[0];
                    break;
            }
        }

        private void OnHomeRecipeClick(object sender, RoutedEventArgs e)
        {
            // The Uid holds "channel,angle"; the integer angle is scaled by endRatio and
            // subtracted from axis 0's current base, e.g. base 5000, angle 3 and endRatio 10 give
            // 4970.
            string value = ((Button)sender).Uid;
            string[] values = value.Split(',');
            int channelId = Convert.ToInt32(values[0]);
            double angle = Convert.ToInt32(values[1]) * endRatio;
            
            initeLeEncoderMap[channelId] = ZAxis * mRNAParamEntity.InitialMaxEcZ;
            var actualPos = (int)(mRNAParamEntity.liftAxisCurrentBasePosition[0] + -angle);
            macLib.SetActualPos(0, actualPos);
        }

        private void OnAspirateClick(object sender, RoutedEventArgs e)
        {
            int channelId = Convert.ToInt32(((Button)sender).Uid);
            // Positions axis 0 at its base plus 45 times endRatio, then gives the channel fixed
            // mixer settings before starting the mix.
            var actualPos = (int)(mRNAParamEntity.liftAxisBasePosition[0] + 45 * endRatio);
            macLib.SetActualPos(0, actualPos);

            mixerConfig.channelConfigList[channelId].isAspirate = 0;
            mixerConfig.channelConfigList[channelId].isDispense = 0;
            mixerConfig.channelConfigList[channelId].mixInspiratedVol = 50;
            mixerConfig.channelConfigList[channelId].mixRate = 30;
            mixerConfig.channelConfigList[channelId].mixCycle = 100;
            mixerConfig.channelConfigList[channelId].resultAcc = 4;

            mLiquidOperatinUtil.defaultMixLiquidForceE9(channelId);
        }
    }
}
