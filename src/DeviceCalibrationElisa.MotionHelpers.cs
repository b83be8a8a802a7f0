/*
 * Motion helpers for the calibration control chain axis, pipetting-channel and gripper calls into
 * short sequences. Each sequence stops at the first failed step and returns false, so later moves
 * never run after a failure.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using DriverLib.Engine;
using DriverLibrary;
using DriverTest.UIView.Common;
using PropertyChanged;

namespace DriverTest.UIView
{
    public partial class DeviceCalibrationElisa : UserControl
    {
        /// <summary>
        /// Moves to XY first and only then lowers Z and aspirates, so the channel descends at the
        /// target position.
        /// </summary>
        private bool MoveAndAspirate(AxisSet axisSet, int channelIndex, float x, float y, float z, float volume)
        {
            List<string> channels = new List<string> { axisSet.AxisChoiceChannelS[channelIndex] };
            bool result = nqvvPl6rFe.MoveToXY(axisSet.AxisX, axisSet.AxisY, x, y, 100, true);
            if (!result)
            {
                return false;
            }
            bool isSafe = false;
            List<int> conflicts = null;
            bool canAvoid = false;
            float[] avoidPositions = null;
            // One Z target per channel in the list, which here holds only the selected channel.
            float[] targets = Enumerable.Repeat(z, channels.Count).ToArray();
            // The boolean returned here is overwritten below, so only the ref outputs isSafe,
            // canAvoid and avoidPositions decide the branch.
            result = YIRvVobfIP.CheckSafeMoveZ(channels, targets, ref isSafe, ref conflicts, ref canAvoid, ref avoidPositions);
            if (isSafe)
            {
                result = YIRvVobfIP.MoveAbsZ(channels.ToArray(), targets, 100);
            }
            else if (canAvoid)
            {
                // The avoid positions are applied to every choice channel, not just the selected
                // one.
                result = YIRvVobfIP.MoveAbsZ(axisSet.AxisChoiceChannelS, avoidPositions, 100);
            }
            else
            {
                // The move is neither safe nor avoidable, so the sequence fails without moving Z.
                result = false;
            }
            if (!result)
            {
                return false;
            }
            AlarmCodeType alarm = default;
            // The alarm code filled in by Aspirate is not examined; only the boolean result is
            // returned.
            return YIRvVobfIP.Aspirate(ref alarm, axisSet.AxisChoiceChannelS[channelIndex], volume, false, true);
        }

        private bool MoveChannelsZ(AxisSet axisSet, float[] positions)
        {
            return YIRvVobfIP.MoveAbsZ(axisSet.AxisChoiceChannelS, positions, 100);
        }

        private bool MoveChannelZ(AxisSet axisSet, int channelIndex, float z)
        {
            return YIRvVobfIP.MoveAbsZ(axisSet.AxisChoiceChannelS[channelIndex], z, 100);
        }

        private HxResult RunHome()
        {
            HomeMParam param = new HomeMParam();
            return MethodAction.Instance.Home(param);
        }

        private bool IsSelectedArmTipBox(PositionCoord coord, int index)
        {
            // SelectedIndex is zero-based while ArmId is compared one higher, so index 0 matches
            // ArmId 1; index 3 requires Region "Tip3".
            return coord.ArmId == idArmComboBox.SelectedIndex + 1 && coord.Region == string.Format("{0}{1}", "Tip", index);
        }

        private int CheckTips(ref bool hasTip, int[] tipStates)
        {
            // Always checks tips on the first arm in ArmIds, whichever arm is selected.
            return MethodAction.Instance.ADPCheckTip(MethodAction.Instance.ArmIds[0], ref hasTip, tipStates);
        }

        private bool GrabAt(AxisSet axisSet, bool releaseFirst, float openPosition, float x, float y, float z, float gripPosition)
        {
            bool result;
            if (releaseFirst)
            {
                HXAxis grabAxis = grippersComp.GetAxisByType(axisSet.AxisGrab);
                // Releases by moving 8 past the current position, clamped to FsLimit: CurPos 50
                // gives 58, CurPos 95 with FsLimit 100 gives 100.
                float position = (grabAxis.CurPos + 8f > grabAxis.FsLimit) ? grabAxis.FsLimit : (grabAxis.CurPos + 8f);
                result = grippersComp.Grab(axisSet.Gripper, position, 100, 100f, 60);
                if (!result)
                {
                    return false;
                }
            }
            // The gripper opens before any XY or Z travel, so it is already open when it reaches
            // the target.
            result = grippersComp.MoveAbs(axisSet.Gripper, openPosition, 100, 0f, 60);
            if (!result)
            {
                return false;
            }
            result = nqvvPl6rFe.MoveToXY(axisSet.AxisX, axisSet.AxisY, x, y, 100, true);
            if (!result)
            {
                return false;
            }
            result = nqvvPl6rFe.MoveAbs(axisSet.AxisZ, z, 100, true, 60);
            if (!result)
            {
                return false;
            }
            return grippersComp.Grab(axisSet.Gripper, gripPosition, 100, 30f, 60);
        }
    }
}
